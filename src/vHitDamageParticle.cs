/*
 * Reacts to collisions on this enemy: a "bullet" hit raises the AI motor's detection ranges to 60,
 * deals 20 bullet damage and adds mainplayer to the sphere sensor's targets; a Player-tagged,
 * layer-0 body deals 50 car damage while RCCCarChange.selectScreen is set.
 */
using System.Collections.Generic;
using Invector;
using UnityEngine;

public class vHitDamageParticle : MonoBehaviour
{
    public v_AIMotor aiMotor;

    public GameObject defaultHitEffect;

    public List<HitEffect> customHitEffects = new List<HitEffect>();

    public v_SpriteHealth healthEnemy;

    public v_AISphereSensor sphereSensor;

    public Transform mainplayer;
    
    private void Start()
    {
        Debug.Log(aiMotor);
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag == "bullet")
        {
            aiMotor.minDetectDistance = 60f;
            aiMotor.maxDetectDistance = 60f;
            aiMotor.distanceToLostTarget = 60f;
            healthEnemy.DamageOnBullet(20f);
            sphereSensor.targetsInArea.Add(mainplayer);
        }
        
        // Runs independently of the bullet check, so one collision can apply both kinds of damage.
        if (RCCCarChange.selectScreen && col.gameObject.CompareTag("Player") && col.gameObject.layer == 0)
        {
            healthEnemy.DamageOnCar(50f);
            Debug.Log("Enmey Health");
        }
    }
}
