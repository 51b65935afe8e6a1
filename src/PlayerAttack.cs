/*
 * Passes each Enemy-tagged object that enters this trigger to the assigned player's damage method;
 * other objects are ignored.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    public Player player;

	private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.CompareTag("Enemy"))
        {
            player.PlayerDamage(collider.gameObject);
        }
    }
}
