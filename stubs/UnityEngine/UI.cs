// Stand-in for UnityEngine.UI: Text, Image, Button, Dropdown and InputField keep what the scripts
// set; a Button's onClick and a Dropdown's new value fire their events. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Dropdown : MonoBehaviour
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public Sprite image;
        }

        public class DropdownEvent : UnityEvent<int>
        {
        }

        int current;

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();

        /// <summary>
        /// A new value fires onValueChanged.
        /// </summary>
        public int value
        {
            get { return current; }
            set
            {
                int v = Mathf.Clamp(value, 0, Math.Max(0, options.Count - 1));
                if (v == current)
                    return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }

        /// <summary>
        /// The caption is the chosen option's text; nothing is drawn, so there is nothing to redo.
        /// </summary>
        public void RefreshShownValue()
        {
        }
    }
}
