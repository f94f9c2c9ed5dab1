/*
 * Generates a random two-number formula, renders its operator symbol and checks an answer against
 * it. GenerateNumbers must run before ValidateResult or GetOperationSymbol, since both read the
 * operation and operands it stores.
 */
using UnityEngine;
using UnityEngine.UI;

public enum Operation { Add, Subtract, Multiply, Divide }

public class Math : MonoBehaviour
{
    public int max = 9;
    [HideInInspector]
    public int a, b;
    [HideInInspector]
    public Operation currentOperation;
    public int min;

    private void Awake()
    {
        The.math = this;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void GenerateNumbers()
    {
        // Random.Range with ints excludes its upper bound, so 0 to 3 covers all four operations.
        currentOperation = (Operation)Random.Range(0, 4);

        switch (currentOperation)
        {
            case Operation.Add:
            case Operation.Multiply:
                a = Random.Range(min, max);
                b = Random.Range(min, max);
                break;
            case Operation.Subtract:
                a = Random.Range(min, max);
                // b is drawn from min up to a inclusive, so a minus b is never negative.
                b = Random.Range(min, a + 1);
                break;
            case Operation.Divide:
                // The dividend is built as divisor times quotient so division is exact: b = 3 and
                // quotient 4 give a = 12, and 12 ÷ 3 = 4. b starts at 1 so it is never zero.
                b = Random.Range(1, max);
                int quotient = Random.Range(min, max);
                a = b * quotient;
                break;
        }
    }

    public bool ValidateResult(int num)
    {
        int result = 0;
        switch (currentOperation)
        {
            case Operation.Add:
                result = a + b;
                break;
            case Operation.Subtract:
                result = a - b;
                break;
            case Operation.Multiply:
                result = a * b;
                break;
            case Operation.Divide:
                result = a / b;
                break;
        }
        return result == num;
    }

    public string GetOperationSymbol()
    {
        switch (currentOperation)
        {
            case Operation.Add:
                return "+";
            case Operation.Subtract:
                return "-";
            case Operation.Multiply:
                return "×";
            case Operation.Divide:
                return "÷";
            default:
                return "+";
        }
    }
}
