/*
 * Builds the gameplay scene and hits the enemy by sending it OnCollisionEnter, checking that
 * firing spawns bullets at the muzzle, that a bullet alerts and hurts the enemy, and that only a
 * driven car on layer 0 rams it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : SceneTest
{
    static vHitDamageParticle Strike(GameObject other)
    {
        GameObject.Find("Enemy").SendMessage("OnCollisionEnter", new Collision(other));
        return GameObject.Find("Enemy").GetComponent<vHitDamageParticle>();
    }

    [Fact]
    public void FiringSpawnsABulletAtTheMuzzle()
    {
        BuutonFunctionHandler handler = Program.StartGameplay("Car");
        handler.GetComponent<FireBullets>().OnFireButtonDown();
        handler.GetComponent<FireBullets>().OnFireButtonDown();
        Assert.Equal("shoot", handler.player.GetComponent<Animator>().state);
        Transform[] bullets = Object.FindObjectsOfType<Transform>().Where(t => t.tag == "bullet").ToArray();
        Assert.Equal(2, bullets.Length);
        Assert.All(bullets, b => Assert.True(b.parent == null && b.position.Equals(handler.player.transform.GetChild(1).position)));
    }

    [Fact]
    public void ABulletAlertsAndHurtsTheEnemy()
    {
        BuutonFunctionHandler handler = Program.StartGameplay("Car");
        vHitDamageParticle enemy = Strike(handler.GetComponent<FireBullets>().playerBullet);
        // Each bullet costs 20 health, 100 to 80 to 60, and lifts all three detection ranges to
        // 60.
        Assert.Equal(new[] { 60f, 60f, 60f }, new[] { enemy.aiMotor.minDetectDistance, enemy.aiMotor.maxDetectDistance, enemy.aiMotor.distanceToLostTarget });
        Assert.Equal(80f, enemy.healthEnemy.currentHealth);
        Assert.Contains(handler.player.transform, enemy.sphereSensor.targetsInArea);
        Strike(handler.GetComponent<FireBullets>().playerBullet);
        Assert.Equal(60f, enemy.healthEnemy.currentHealth);
    }

    [Fact]
    public void OnlyADrivenCarOnTheDefaultLayerRamsTheEnemy()
    {
        BuutonFunctionHandler handler = Program.StartGameplay("Car");
        GameObject car = handler.rccCarControllerV2.gameObject;
        handler.CarSelectButton();
        vHitDamageParticle enemy = Strike(car);
        Assert.Equal(50f, enemy.healthEnemy.currentHealth);
        // A ram takes 50 health; the later strikes, on layer 8, by a plain object and by the car
        // after leaving, are expected to change nothing, and no strike here lifts
        // maxDetectDistance above its default 20.
        car.layer = 8;
        Strike(car);
        car.layer = 0;
        Strike(new GameObject("Rock"));
        handler.PlayerSelect();
        Strike(car);
        Assert.Equal(50f, enemy.healthEnemy.currentHealth);
        Assert.Equal(20f, enemy.aiMotor.maxDetectDistance);
    }
}
