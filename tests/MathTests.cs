/*
 * Tests the Math component on its own, each test in a scene made by AddMath. GenerateNumbers runs
 * many times with a narrow range to check the limits for each operation. ValidateResult and
 * GetOperationSymbol are checked with fixed values for all four operations. Parallel test runs are
 * switched off because Player's behaviour list, Time and Application are static and shared with
 * GameTests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MathTests
{
    private static Math AddMath()
    {
        Player.NewScene();
        // No frame is played, so Awake has run but Start has not.
        return new GameObject().AddComponent<Math>();
    }

    [Fact]
    public void GenerateNumbersKeepsEachOperationsRules()
    {
        Math math = AddMath();
        math.min = 2;
        math.max = 6;
        HashSet<Operation> seen = new HashSet<Operation>();
        HashSet<int> operands = new HashSet<int>();
        // 2000 draws make it all but certain that every operation and every value in range
        // appears.
        for (int i = 0; i < 2000; i++)
        {
            math.GenerateNumbers();
            seen.Add(math.currentOperation);
            switch (math.currentOperation)
            {
                case Operation.Add:
                case Operation.Multiply:
                    operands.Add(math.a);
                    operands.Add(math.b);
                    break;
                case Operation.Subtract:
                    // For subtraction, a minus b must lie between 0 and 3.
                    Assert.InRange(math.a - math.b, 0, 3);
                    break;
                case Operation.Divide:
                    Assert.InRange(math.b, 1, 5);
                    Assert.Equal(0, math.a % math.b);
                    Assert.InRange(math.a / math.b, 2, 5);
                    break;
            }
        }
        Assert.Equal(4, seen.Count);
        // Exactly 2 to 5 must appear, so the max of 6 never does.
        Assert.Equal(new[] { 2, 3, 4, 5 }, operands.Order());
    }

    [Theory]
    [InlineData(Operation.Add, 7, 3, 10, "+")]
    [InlineData(Operation.Subtract, 7, 3, 4, "-")]
    [InlineData(Operation.Multiply, 7, 3, 21, "×")]
    [InlineData(Operation.Divide, 21, 3, 7, "÷")]
    public void ValidateResultTakesOnlyTheAnswer(Operation operation, int a, int b, int answer, string symbol)
    {
        Math math = AddMath();
        math.currentOperation = operation;
        math.a = a;
        math.b = b;
        Assert.True(math.ValidateResult(answer));
        // Any number other than the answer, here one more, must be rejected.
        Assert.False(math.ValidateResult(answer + 1));
        Assert.Equal(symbol, math.GetOperationSymbol());
    }
}
