// Stand-in for the Unity engine: animation, rendering, 2D physics and the camera, as far as the
// scripts use them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Every state is a one-second placeholder clip.
    /// </summary>
    public class Animator : Behaviour
    {
        internal float m_Time;
        string m_State;
        Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        /// <summary>
        /// Restarts the clip of that state.
        /// </summary>
        public void Play(string _state)
        {
            m_State = _state;
            m_Time = 0;
        }

        /// <summary>
        /// The time since Play over the one-second clip; it keeps growing past 1.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int _layer)
        {
            return new AnimatorStateInfo { normalizedTime = m_Time };
        }

        public void SetBool(string _name, bool _value)
        {
            m_Bools[_name] = _value;
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    /// <summary>
    /// Drawn while enabled.
    /// </summary>
    public class SpriteRenderer : Behaviour
    {
    }

    /// <summary>
    /// Moves its transform by its velocity each frame.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    /// <summary>
    /// The box is position ± size × localScale / 2.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D _other)
        {
            Vector3 distance = transform.position - _other.transform.position;
            return Math.Abs(distance.x) * 2 < HalfSizes().x + _other.HalfSizes().x
                && Math.Abs(distance.y) * 2 < HalfSizes().y + _other.HalfSizes().y;
        }

        Vector2 HalfSizes()
        {
            return new Vector2(Math.Abs(size.x * transform.localScale.x), Math.Abs(size.y * transform.localScale.y));
        }
    }

    /// <summary>
    /// Moves the bodies, then sends OnTriggerEnter2D when two boxes, one a trigger, start to overlap.
    /// </summary>
    static class Physics2D
    {
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> s_Touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Step(float _deltaTime)
        {
            foreach (Rigidbody2D body in Host.Live<Rigidbody2D>())
            {
                if (body.gameObject.activeInHierarchy && !body.gameObject.m_IsDestroyed)
                {
                    body.transform.position += new Vector3(body.velocity.x, body.velocity.y) * _deltaTime;
                }
            }

            List<BoxCollider2D> boxes = new List<BoxCollider2D>(Array.FindAll(Host.Live<BoxCollider2D>(), _box => _box.isRunning));
            HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].Overlaps(boxes[j]))
                    {
                        touching.Add((boxes[i], boxes[j]));
                        if (!s_Touching.Contains((boxes[i], boxes[j])))
                        {
                            Enter(boxes[i], boxes[j]);
                            Enter(boxes[j], boxes[i]);
                        }
                    }
                }
            }
            s_Touching = touching;
        }

        static void Enter(Collider2D _collider, Collider2D _other)
        {
            foreach (Component component in _collider.gameObject.components)
            {
                if (component is MonoBehaviour behaviour && behaviour.isRunning)
                {
                    behaviour.Send("OnTriggerEnter2D", _other);
                }
            }
        }
    }

    /// <summary>
    /// An orthographic camera five units high on each side of its position, on a 1920 × 1080 screen.
    /// </summary>
    public class Camera : Behaviour
    {
        const float k_PixelsPerUnit = 1080 / 10f;

        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 WorldToScreenPoint(Vector3 _position)
        {
            Vector3 screen = (_position - transform.position) * k_PixelsPerUnit + new Vector3(1920 / 2f, 1080 / 2f);
            return new Vector3(screen.x, screen.y);
        }
    }
}
