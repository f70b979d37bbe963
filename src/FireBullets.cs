/*
 * Plays the shoot animation, spawns a bullet at the player's second child, then detaches it from
 * the player.
 */
using UnityEngine;

public class FireBullets : MonoBehaviour
{
    public GameObject mainplayer;
    public GameObject playerBullet;
    
    public void OnFireButtonDown()
    {
        mainplayer.GetComponent<Animator>().Play("shoot");
        GameObject bullet = Instantiate(playerBullet, mainplayer.transform.GetChild(1));
        bullet.transform.parent = null;
    }
}
