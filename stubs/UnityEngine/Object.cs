// Stand-in for the Unity engine: the base object, its cloning and deferred destruction, assets and
// the attributes that the scripts carry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of game objects, components and assets.
    /// </summary>
    public class Object
    {
        const BindingFlags k_Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// Clones the original's object under the parent, keeping its local position.
        /// </summary>
        public static T Instantiate<T>(T _original, Transform _parent) where T : Object
        {
            T clone = Clone(_original);
            GameObjectOf(clone).transform.parent = _parent;
            return clone;
        }

        /// <summary>
        /// Clones the original's object at the top of the scene, at the given world position.
        /// </summary>
        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation) where T : Object
        {
            T clone = Clone(_original);
            GameObject gameObject = GameObjectOf(clone);
            gameObject.transform.position = _position;
            gameObject.Wake();
            return clone;
        }

        /// <summary>
        /// Marks the object and its children; they get no more callbacks and leave at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject _object)
        {
            _object.MarkDestroyed();
        }

        /// <summary>
        /// The first live component of that type on an active object, or null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (GameObject gameObject in GameObject.s_Live)
            {
                T component = gameObject.GetComponent<T>();
                if (component != null && gameObject.activeInHierarchy && !gameObject.m_IsDestroyed)
                {
                    return component;
                }
            }
            return null;
        }

        static GameObject GameObjectOf(Object _object)
        {
            return _object as GameObject ?? ((Component)_object).gameObject;
        }

        /// <summary>
        /// Copies the whole hierarchy; references into it are pointed at the copies, others are kept.
        /// </summary>
        static T Clone<T>(T _original) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObjectOf(_original).CloneTree(copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, copies);
                }
            }
            return (T)copies[_original];
        }

        static void CopyFields(object _from, object _to, Dictionary<Object, Object> _copies)
        {
            for (Type type = _from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(k_Fields))
                {
                    if (!field.IsDefined(typeof(NonSerializedAttribute)))
                    {
                        field.SetValue(_to, CopyValue(field.GetValue(_from), _copies));
                    }
                }
            }
        }

        static object CopyValue(object _value, Dictionary<Object, Object> _copies)
        {
            if (_value is Object original && _copies.TryGetValue(original, out Object copy))
            {
                return copy;
            }
            if (_value is IList list && _value.GetType().IsGenericType)
            {
                IList copiedList = (IList)Activator.CreateInstance(_value.GetType());
                foreach (object item in list)
                {
                    copiedList.Add(CopyValue(item, _copies));
                }
                return copiedList;
            }
            return _value;
        }

        /// <summary>
        /// Gives each serialized List field that is still null an empty list, as the serializer does.
        /// </summary>
        internal static void FillLists(object _object)
        {
            for (Type type = _object.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(k_Fields))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
                    if (serialized && field.GetValue(_object) == null && field.FieldType.IsGenericType
                        && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        field.SetValue(_object, Activator.CreateInstance(field.FieldType));
                    }
                }
            }
        }
    }

    /// <summary>
    /// A data asset.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            T asset = new T();
            FillLists(asset);
            return asset;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
