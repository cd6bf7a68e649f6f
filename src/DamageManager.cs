using UnityEngine;

/// <summary>
/// Sits on each enemy. Damage lowers its hit points; at 0 the enemy dies, counts one kill and its
/// object is destroyed.
/// </summary>
public class DamageManager : MonoBehaviour
{
    /// <summary>
    /// Static, so CustomContoller resets it when a level starts.
    /// </summary>
    public static int KillMen;
    public int hitPoints = 100;

    public void ApplyDamage(int damage)
    {
        hitPoints -= damage;
        if (hitPoints <= 0)
        {
            KillMen++;
            Destroy(gameObject);
        }
    }
}
