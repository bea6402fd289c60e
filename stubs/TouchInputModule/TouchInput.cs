// Working replacement for the touch library that the pads use, written from its callers: actions
// registered with a screen rect and a zIndex; TouchInput.Down, Move and Up feed a finger in the
// host's place. A touch that begins goes to the action with the highest zIndex whose rect holds
// it, and that finger's moves and end go to the same action.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TouchInputModule
{
    public class RectTI
    {
        float x, y, width, height;

        public RectTI(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        internal bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    public class TouchTI
    {
        public Vector2 position { get; internal set; }
        // The change since this finger's last report.
        public Vector2 deltaPosition { get; internal set; }
    }

    public abstract class TouchAbstractActionTI
    {
        internal RectTI frame;

        public string name;
        public uint zIndex;
        public event Action<TouchTI> onEnteredEvent;
        public event Action<TouchTI> onMovedEvent;
        public event Action<TouchAbstractActionTI> onEndedEvent;

        protected TouchAbstractActionTI(RectTI frame)
        {
            this.frame = frame;
        }

        internal void Enter(TouchTI touch) { onEnteredEvent?.Invoke(touch); }
        internal void Move(TouchTI touch) { onMovedEvent?.Invoke(touch); }
        internal void End() { onEndedEvent?.Invoke(this); }
    }

    public class TouchAnywhereActionTI : TouchAbstractActionTI
    {
        public TouchAnywhereActionTI(RectTI frame) : base(frame)
        {
        }
    }

    public class TouchRotationAnywhereTI : TouchAbstractActionTI
    {
        public TouchRotationAnywhereTI(RectTI frame) : base(frame)
        {
        }
    }

    public static class TouchInput
    {
        static List<TouchAbstractActionTI> actions = new List<TouchAbstractActionTI>();
        static Dictionary<int, (TouchAbstractActionTI action, TouchTI touch)> fingers = new Dictionary<int, (TouchAbstractActionTI, TouchTI)>();

        public static void AddActionSimulator(TouchAbstractActionTI action)
        {
            actions.Add(action);
        }

        public static void RemoveActionSimulator(TouchAbstractActionTI action)
        {
            actions.Remove(action);
        }

        public static void Down(int finger, Vector2 position)
        {
            TouchAbstractActionTI best = null;
            foreach (TouchAbstractActionTI action in actions)
            {
                if (action.frame.Contains(position) && (best == null || action.zIndex > best.zIndex))
                {
                    best = action;
                }
            }
            if (best != null)
            {
                TouchTI touch = new TouchTI { position = position };
                fingers[finger] = (best, touch);
                best.Enter(touch);
            }
        }

        public static void Move(int finger, Vector2 position)
        {
            if (fingers.TryGetValue(finger, out var held))
            {
                held.touch.deltaPosition = position - held.touch.position;
                held.touch.position = position;
                held.action.Move(held.touch);
            }
        }

        public static void Up(int finger)
        {
            if (fingers.Remove(finger, out var held))
            {
                held.action.End();
            }
        }

        // Lifts every finger; the actions stay until their owners remove them.
        public static void Reset()
        {
            fingers.Clear();
        }
    }
}
