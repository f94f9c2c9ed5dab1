// A plain stand-in for the Unity engine's UI, which can't be had here: only what src/ calls.
namespace UnityEngine.UI
{
    public class Text
    {
        public string text = "";
        public bool enabled = true;
    }

    /// <summary>
    /// Its text is shown by its text component.
    /// </summary>
    public class InputField
    {
        public Text textComponent;

        public bool isFocused { get; private set; }

        public string text
        {
            get { return textComponent.text; }
            set { textComponent.text = value; }
        }

        public void SetTextWithoutNotify(string input)
        {
            text = input;
        }

        public void Select()
        {
        }

        public void ActivateInputField()
        {
            isFocused = true;
        }
    }

    public class Slider
    {
        public float value;
    }
}
