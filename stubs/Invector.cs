// Stand-in for the Invector AI package: an enemy's detection ranges, health and sensed targets.
using System.Collections.Generic;
using UnityEngine;

namespace Invector
{
    public class v_AIMotor : MonoBehaviour
    {
        public float minDetectDistance = 10f, maxDetectDistance = 20f, distanceToLostTarget = 30f;
    }

    public class v_SpriteHealth : MonoBehaviour
    {
        public float currentHealth = 100f;
        public void DamageOnBullet(float damage) { currentHealth -= damage; }
        public void DamageOnCar(float damage) { currentHealth -= damage; }
    }

    public class v_AISphereSensor : MonoBehaviour
    {
        public List<Transform> targetsInArea = new List<Transform>();
    }

    [System.Serializable]
    public class HitEffect { }
}
