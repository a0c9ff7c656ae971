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
    /// Moves its transform by its velocity each frame, up to where its solid box would start to overlap
    /// another solid box.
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
            return Math.Abs(distance.x) * 2 < Sizes().x + _other.Sizes().x
                && Math.Abs(distance.y) * 2 < Sizes().y + _other.Sizes().y;
        }

        internal Vector3 Sizes()
        {
            return new Vector3(Math.Abs(size.x * transform.localScale.x), Math.Abs(size.y * transform.localScale.y));
        }
    }

    /// <summary>
    /// Moves the bodies, each axis on its own so that they slide along solid boxes, then sends
    /// OnTriggerEnter2D when two boxes, one a trigger, start to overlap.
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
                    Move(body, new Vector3(body.velocity.x * _deltaTime, 0));
                    Move(body, new Vector3(0, body.velocity.y * _deltaTime));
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

        /// <summary>
        /// Moves the body along one axis, stopping its solid box at the nearest solid box that it
        /// would start to overlap; boxes that it overlaps already don't hold it back.
        /// </summary>
        static void Move(Rigidbody2D _body, Vector3 _move)
        {
            BoxCollider2D box = _body.GetComponent<BoxCollider2D>();
            Vector3 start = _body.transform.position;
            BoxCollider2D[] solids = box == null || box.isTrigger || !box.isRunning ? new BoxCollider2D[0]
                : Array.FindAll(Host.Live<BoxCollider2D>(), _other => _other != box && _other.isRunning && !_other.isTrigger && !box.Overlaps(_other));
            _body.transform.position = start + _move;
            foreach (BoxCollider2D other in solids)
            {
                if (box.Overlaps(other))
                {
                    // A hair apart, so that rounding leaves the boxes touching but not overlapping.
                    Vector3 reach = (box.Sizes() + other.Sizes()) * 0.5f + new Vector3(1e-4f, 1e-4f);
                    Vector3 contact = new Vector3(
                        _move.x == 0 ? start.x : other.transform.position.x - Math.Sign(_move.x) * reach.x,
                        _move.y == 0 ? start.y : other.transform.position.y - Math.Sign(_move.y) * reach.y,
                        start.z);
                    if ((contact - start).magnitude < (_body.transform.position - start).magnitude)
                    {
                        _body.transform.position = contact;
                    }
                }
            }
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
