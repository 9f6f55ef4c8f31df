// Stand-in for Unity's Standard Assets (UnityStandardAssets): the on-screen buttons and axes of
// CrossPlatformInput, which the example presses and holds, and the third-person controller that
// turns the Vertical axis into the Animator's "Forward".
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        /// <summary>The buttons that the example pressed, down for the next frame only.</summary>
        public static HashSet<string> pressed = new HashSet<string>();
        /// <summary>The axes that the example holds, at their values.</summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> down = new HashSet<string>();

        public static bool GetButtonDown(string name) { return down.Contains(name); }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float value) ? value : 0; }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<string>();
        }
    }
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonUserControl : MonoBehaviour
    {
        public bool walk;

        void Update()
        {
            GetComponent<Animator>().SetFloat("Forward", CrossPlatformInputManager.GetAxis("Vertical") * (walk ? 0.5f : 1));
        }
    }

    public class ThirdPersonCharacter : MonoBehaviour { }
}
