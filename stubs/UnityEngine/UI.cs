// Stand-in for the Unity engine (not the engine): the UI components, scene loading and UI
// raycasting that the game's scripts call. No UI is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Button : Behaviour
    {
    }

    public class Slider : Behaviour
    {
        public float value { get; set; }
    }

    public class Dropdown : Behaviour
    {
        public int value { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    /// <summary>
    /// Scenes are not written: a load makes that build index the active scene.
    /// </summary>
    public static class SceneManager
    {
        internal static int activeIndex;

        public static void LoadScene(int sceneBuildIndex) => activeIndex = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = activeIndex };
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>
        /// No UI is drawn, so no element is ever under the pointer.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
        }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
    }
}
