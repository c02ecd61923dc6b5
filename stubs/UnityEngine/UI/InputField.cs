// Stand-in for Unity's UI InputField (UnityEngine.UI): the typed text, shown in its text component. Typing is
// the host's part: the example or a test sets text as the keyboard would.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        string m_Text = "";
        public Text textComponent;

        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? "";
                if (textComponent != null) textComponent.text = m_Text;
            }
        }
    }
}
