// Stand-in for the Standard Assets' cross-platform input: the on-screen virtual buttons.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, int> pressedInFrame = new Dictionary<string, int>();

        /// <summary>Presses the button for the frame now running, or the next one between frames.</summary>
        public static void SetButtonDown(string name) { pressedInFrame[name] = Time.frameCount; }

        public static bool GetButtonDown(string name)
        {
            return pressedInFrame.TryGetValue(name, out int frame) && frame == Time.frameCount;
        }
    }
}
