// Stand-in for Rewired (Rewired): ReInput.players and Player, whose axes and buttons the host sets.
using System;
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        static readonly PlayerHelper helper = new PlayerHelper();

        public static PlayerHelper players
        {
            get { return helper; }
        }

        /// <summary>The players by name. GetPlayer makes the named player on first use, so the host can set its input.</summary>
        public sealed class PlayerHelper
        {
            readonly Dictionary<string, Player> byName = new Dictionary<string, Player>();

            static PlayerHelper()
            {
                UnityEngine.Host.Resetting += OnResetting;
                UnityEngine.Host.Tick += OnTick;
            }

            internal PlayerHelper()
            {
            }

            public Player GetPlayer(string name)
            {
                Player p;
                if (!byName.TryGetValue(name, out p))
                {
                    p = new Player(name, byName.Count);
                    byName.Add(name, p);
                }
                return p;
            }

            static void OnResetting()
            {
                helper.byName.Clear();
            }

            static void OnTick(float scaledDeltaTime, float unscaledDeltaTime)
            {
                foreach (Player p in helper.byName.Values)
                {
                    p.EndOfFrame();
                }
            }
        }
    }

    /// <summary>
    /// One player's input. The host sets it with SetAxis(name, value) and SetButton(name, held);
    /// the game reads GetAxis, GetButton and GetButtonDown. GetButtonDown is true in one frame per press:
    /// the first frame that reads it after the press (at the latest the frame after the press).
    /// </summary>
    public sealed class Player
    {
        readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        readonly Dictionary<string, ButtonState> buttons = new Dictionary<string, ButtonState>();

        sealed class ButtonState
        {
            public bool held;
            public bool pressPending;   // went down, not yet bound to a frame
            public int pressFrame;      // Time.frameCount when it went down
            public int downFrame = int.MinValue; // the frame in which GetButtonDown answers true
        }

        internal Player(string name, int id)
        {
            this.name = name;
            this.id = id;
        }

        public string name { get; private set; }

        public int id { get; private set; }

        public float GetAxis(string actionName)
        {
            float v;
            return axes.TryGetValue(actionName, out v) ? v : 0f;
        }

        public bool GetButton(string actionName)
        {
            ButtonState b;
            return buttons.TryGetValue(actionName, out b) && b.held;
        }

        public bool GetButtonDown(string actionName)
        {
            ButtonState b;
            if (!buttons.TryGetValue(actionName, out b))
            {
                return false;
            }
            int frame = UnityEngine.Time.frameCount;
            if (b.pressPending)
            {
                b.pressPending = false;
                b.downFrame = frame;
            }
            return b.downFrame == frame;
        }

        /// <summary>The host's side: sets an axis (e.g. "moveX", -1..1).</summary>
        public void SetAxis(string actionName, float value)
        {
            axes[actionName] = value;
        }

        /// <summary>The host's side: holds or releases a button (e.g. "BtnA").</summary>
        public void SetButton(string actionName, bool held)
        {
            ButtonState b;
            if (!buttons.TryGetValue(actionName, out b))
            {
                b = new ButtonState();
                buttons.Add(actionName, b);
            }
            if (held && !b.held)
            {
                b.pressPending = true;
                b.pressFrame = UnityEngine.Time.frameCount;
            }
            b.held = held;
        }

        /// <summary>A press nobody read expires after the frame that follows it.</summary>
        internal void EndOfFrame()
        {
            int frame = UnityEngine.Time.frameCount;
            foreach (ButtonState b in buttons.Values)
            {
                if (b.pressPending && frame > b.pressFrame)
                {
                    b.pressPending = false;
                }
            }
        }
    }
}
