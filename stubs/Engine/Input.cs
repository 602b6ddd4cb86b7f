// Stand-in for UnityEngine.Input, Touch, KeyCode and iPhoneKeyboard: the phone's keys, touches, mouse, tilt and on-screen
// keyboard, fed by the host. What the host presses or touches holds for the coming frame and ends with it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool mouseDown;
        static Touch[] current = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        /// <summary>The phone's tilt, as gravity in g along the screen's axes, held in landscape: in the frame of a horizontal
        /// key it tips to that side (D, right: y -1; A, left: y 1), else it lies flat (0).</summary>
        public static Vector3 acceleration { get { return new Vector3(0, -GetAxis("Horizontal"), 0); } }
        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }

        public static Touch GetTouch(int index) { return current[index]; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        // The input manager's default key axes, unsmoothed.
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return Held(KeyCode.D, KeyCode.RightArrow) - Held(KeyCode.A, KeyCode.LeftArrow);
                case "Vertical": return Held(KeyCode.W, KeyCode.UpArrow) - Held(KeyCode.S, KeyCode.DownArrow);
                default: throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            }
        }

        static float Held(KeyCode a, KeyCode b) { return keysDown.Contains(a) || keysDown.Contains(b) ? 1f : 0f; }

        /// <summary>Host: the key goes down in the coming frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        /// <summary>Host: the left mouse button goes down at this screen point in the coming frame (the pointer stays there).</summary>
        public static void PressMouse(Vector2 position) { mousePosition = position; mouseDown = true; }

        /// <summary>Host: the fingers on the screen in the coming frame.</summary>
        public static void SetTouches(params Touch[] fingers) { current = fingers ?? new Touch[0]; }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown = false;
            current = new Touch[0];
        }
    }

    public struct Touch
    {
        /// <summary>Host: a finger at a screen point (pixels, origin bottom left).</summary>
        public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }

        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    public enum TouchPhase { Began, Moved, Ended }

    // Unity's numbering. Escape is also the Android back key.
    public enum KeyCode
    {
        Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }

    /// <summary>The on-screen keyboard: one open at a time; it is done when the host types into it.</summary>
    public sealed class iPhoneKeyboard
    {
        static iPhoneKeyboard open;
        iPhoneKeyboardType type;

        public string text { get; private set; }
        public bool done { get; private set; }

        public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType)
        {
            return open = new iPhoneKeyboard { text = text ?? "", type = keyboardType };
        }

        /// <summary>Host: the open keyboard's text becomes this (digits only on a number pad) and the user presses Done.
        /// False when no keyboard is open.</summary>
        public static bool Type(string typed)
        {
            if (open == null) return false;
            open.text = open.type == iPhoneKeyboardType.NumberPad ? new string(typed.Where(char.IsDigit).ToArray()) : typed;
            open.done = true;
            open = null;
            return true;
        }
    }

    public enum iPhoneKeyboardType { Default, NumberPad }
}
