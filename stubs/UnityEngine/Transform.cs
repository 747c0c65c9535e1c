// Stand-in for the Unity engine: position and rotation about z, through a hierarchy of parents.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal float localAngle;
        public Vector3 localPosition;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        internal void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 world = position;
            float angle = worldAngle;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                eulerAngles = new Vector3(0, 0, angle);
            }
        }

        float worldAngle => localAngle + (parentTransform is null ? 0 : parentTransform.worldAngle);

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, ((worldAngle % 360) + 360) % 360);
            set => localAngle = value.z - (parentTransform is null ? 0 : parentTransform.worldAngle);
        }

        /// <summary>
        /// Only position and the summed z angle are applied; Unity's TransformPoint also applies
        /// scale, which this stub lacks.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point) => position + Rotate(point, worldAngle);

        public Vector3 InverseTransformPoint(Vector3 point) => Rotate(point - position, -worldAngle);

        static Vector3 Rotate(Vector3 v, float degrees)
        {
            double radians = degrees * Math.PI / 180;
            float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }
}
