/*
 * Holds the player's flags. Boost sets isBoosting and a coroutine clears it boostTime seconds
 * later, so a second Boost within that time ends with the first one's timer. Bomb deactivates
 * enemies, whose OnDisable updates the mode, and StopAllPlayerFunctions turns boosting and
 * shooting off.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The player's boost, bomb and shooting state.
/// </summary>
public class Player : MonoSingleton<Player>
{
    public bool isBoosting = false;
    public bool canShoot = true;
    public float boostTime = 1.0f;

    public void Boost()
    {
        isBoosting = true;
        StartCoroutine(EndBoost());
    }

    IEnumerator EndBoost()
    {
        yield return new WaitForSeconds(boostTime);
        isBoosting = false;
    }

    // Despawns every active enemy.
    public void Bomb()
    {
        foreach (BasicEnemy enemy in FindObjectsOfType<BasicEnemy>())
        {
            enemy.gameObject.SetActive(false);
        }
    }

    public void StopAllPlayerFunctions()
    {
        isBoosting = false;
        canShoot = false;
    }
}
