// Stand-in for Unity's UI and events (UnityEngine.UI.Image, UnityEvent) and for TextMeshPro's
// text and input field: they keep what would be on screen for the host to print.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    /// <summary>
    /// While selected, takes the typed characters (a backspace removes one) and ends the edit on
    /// Return, raising onEndEdit with the text.
    /// </summary>
    public class TMP_InputField : MonoBehaviour
    {
        public class SubmitEvent : UnityEngine.Events.UnityEvent<string>
        {
        }

        public string text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();
        public bool isFocused;

        public void Select() => isFocused = true;

        public void DeactivateInputField() => isFocused = false;

        void Update()
        {
            if (!isFocused)
            {
                return;
            }
            foreach (char c in Input.inputString)
            {
                if (c == '\b')
                {
                    text = text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
                }
                else if (c != '\n' && c != '\r')
                {
                    text += c;
                }
            }
            if (Input.GetKeyDown(KeyCode.Return))
            {
                isFocused = false;
                onEndEdit.Invoke(text);
            }
        }
    }
}
