// Stand-in for Unity's UI, events, event system and scene manager (UnityEngine.UI, .Events,
// .EventSystems, .SceneManagement), which no registry serves. A click reaches them through Host.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    // What a click on counts as a click on the UI.
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        // True while the last click or hover was on a UI object.
        public bool IsPointerOverGameObject() { return Host.pointerOverUI; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.RemoveAll(c => c == call); }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                try { call(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : UIBehaviour
    {
        public string text = "";
    }

    public class Image : UIBehaviour
    {
        float fill = 1f;
        public Color color = Color.white;

        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
    }

    public class Slider : UIBehaviour
    {
        public float maxValue = 1f;
        public float value;
    }

    public class Button : UIBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // The scene is swapped at the end of the frame.
        public static void LoadScene(string sceneName) { Host.LoadLater(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Host.sceneName }; }
    }
}
