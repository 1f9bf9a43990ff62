// Stand-in for the Unity engine: the UI parts the screens use, and their click events.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action m_Calls;

        public void AddListener(Action call)
        {
            m_Calls += call;
        }

        public void Invoke()
        {
            m_Calls?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            float step = Time.deltaTime / duration;
            color.a = Math.Abs(alpha - color.a) <= step ? alpha : color.a + Math.Sign(alpha - color.a) * step;
        }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();

        // A click reaches the button only while it is enabled and active; the host calls this.
        public bool Click()
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                return false;
            }
            try
            {
                onClick.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            return true;
        }
    }
}
