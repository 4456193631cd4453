/// <summary>
/// Tracks hit points for a breakable object and runs what happens when it is hit or destroyed.
/// Start finds the object named "AvatarContainer", and ApplyDamage reads and raises that object's
/// Controls skill values, so Start must run before any damage arrives. For the Harvesting, Mining
/// and Lumberjacking skills, a hit raises the player's matching skill and counts as one damage. A
/// lethal hit spawns death effects and the Lewt prefabs, then destroys this object and possibly its
/// parent. Any other hit spawns an impact effect and subtracts the damage.
/// </summary>
[System.Serializable]
public class Damageable : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Remaining hit points; ApplyDamage lowers it only on a hit that does not kill.
    /// </summary>
    public int health;

    public UnityEngine.GameObject FX_Death;
    public UnityEngine.GameObject[] Lewt;
    public float DeathFX_DestroyTime;
    public float FX_Impact_DestroyTime;
    public UnityEngine.GameObject FX_Impact;
    /// <summary>
    /// Compared against "Harvesting", "Mining" and "Lumberjacking" in ApplyDamage; any other value
    /// leaves the damage amount unchanged.
    /// </summary>
    public string AssociatedSkill;
    public bool bRandomLoot;
    public bool bDestroyParentObj = true;
    /// <summary>
    /// Holds the most recently spawned loot instance; each new spawn overwrites it.
    /// </summary>
    UnityEngine.GameObject drop;

    UnityEngine.GameObject Player;
    
    
    public Damageable()
    {
        // Both effect lifetimes default to 2 seconds.
        this.DeathFX_DestroyTime = 2;
        this.FX_Impact_DestroyTime = 2;
    }
    
    public virtual void Start()
    {
        this.Player = UnityEngine.GameObject.Find("AvatarContainer");
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void ApplyDamage(int amount)
    {
        // Skill gain shrinks as the skill rises: 0.025 / max(1, skill), so a skill of 0.5 gains
        // 0.025 and a skill of 5 gains 0.005.
        if(this.AssociatedSkill == "Harvesting")
        {
            ((Controls)(this.Player.GetComponent(typeof(Controls)))).skill_Harvesting = ((Controls)(this.Player.GetComponent(typeof(Controls)))).skill_Harvesting + (0.025f / UnityEngine.Mathf.Max(1, ((Controls)(this.Player.GetComponent(typeof(Controls)))).skill_Harvesting));
            amount = 1;
        }
        // Mining counts only when the equipped weapon's Item skill is "skill_2hmaces". Each
        // counted hit also spawns Lewt[0] at an offset of (0, 4, 4).
        if(this.AssociatedSkill == "Mining" && ((Controls)(this.Player.GetComponent(typeof(Controls)))).Inventory_Weapon && ((Item)((Controls)(this.Player.GetComponent(typeof(Controls)))).Inventory_Weapon.GetComponent(typeof(Item))).Skill == "skill_2hmaces")
        {
            ((Controls)(this.Player.GetComponent(typeof(Controls)))).skill_Mining = ((Controls)(this.Player.GetComponent(typeof(Controls)))).skill_Mining + (0.025f / UnityEngine.Mathf.Max(1, ((Controls)(this.Player.GetComponent(typeof(Controls)))).skill_Mining));
            amount = 1;
            this.drop = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.Lewt[0], this.transform.position + new UnityEngine.Vector3(0, 4, 4), this.transform.rotation)));
        }
        // Works like Mining, but it needs "skill_axes" and raises skill_Lumberjacking.
        if(this.AssociatedSkill == "Lumberjacking" && ((Controls)(this.Player.GetComponent(typeof(Controls)))).Inventory_Weapon && ((Item)((Controls)(this.Player.GetComponent(typeof(Controls)))).Inventory_Weapon.GetComponent(typeof(Item))).Skill == "skill_axes")
        {
            ((Controls)(this.Player.GetComponent(typeof(Controls)))).skill_Lumberjacking = ((Controls)(this.Player.GetComponent(typeof(Controls)))).skill_Lumberjacking + (0.025f / UnityEngine.Mathf.Max(1, ((Controls)(this.Player.GetComponent(typeof(Controls)))).skill_Lumberjacking));
            amount = 1;
            this.drop = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.Lewt[0], this.transform.position + new UnityEngine.Vector3(0, 4, 4), this.transform.rotation)));
        }
        // A hit that brings health to zero or below is lethal; with health 1 and amount 1, this
        // branch runs.
        if((this.health - amount) <= 0)
        {
            UnityEngine.GameObject deathFX = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.FX_Death, this.transform.position, this.transform.rotation)));
            UnityEngine.Object.Destroy(deathFX, this.DeathFX_DestroyTime);
            {
                int i = 0;
                for (; i < UnityScript.Lang.Extensions.get_length(this.Lewt); i++)
                {
                    if(this.bRandomLoot)
                    {
                        // Each entry is rolled on its own with a 50% chance, so any number of
                        // drops from zero to all can appear.
                        if((UnityEngine.Random.value <= 0.5f) && this.Lewt[i])
                        {
                            this.drop = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.Lewt[i], this.transform.position + new UnityEngine.Vector3(0, 2, 0), this.transform.rotation)));
                            // Upward velocity grows with the index, at 1.2 units per step.
                            this.drop.transform.rigidbody.velocity = this.drop.transform.rigidbody.velocity + new UnityEngine.Vector3(0, 1.2f * i, 0);
                        }
                    }
                    else
                    {
                        if(this.Lewt[i])
                        {
                            // Drops are stacked upward by index; entry 2 spawns 6 units above the
                            // object and gets an extra 2.4 upward velocity.
                            this.drop = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.Lewt[i], this.transform.position + new UnityEngine.Vector3(0, 3 * i, 0), this.transform.rotation)));
                            this.drop.transform.rigidbody.velocity = this.drop.transform.rigidbody.velocity + new UnityEngine.Vector3(0, 1.2f * i, 0);
                        }
                    }
                }
            }
            // The parent is removed only when it exists, bDestroyParentObj is set and it has a
            // Collider. Its collider is switched to a trigger before the parent is queued for
            // destruction.
            if(this.transform.parent && this.bDestroyParentObj && ((UnityEngine.Collider)this.transform.parent.GetComponent(typeof(UnityEngine.Collider))))
            {
                ((UnityEngine.Collider)(this.transform.parent.gameObject.GetComponent(typeof(UnityEngine.Collider)))).isTrigger = true;
                UnityEngine.Object.Destroy(this.transform.parent.gameObject);
            }
            UnityEngine.Object.Destroy(this.gameObject);
        }
        else
        {
            UnityEngine.GameObject impactFX = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.FX_Impact, this.transform.position, this.transform.rotation)));
            UnityEngine.Object.Destroy(impactFX, this.FX_Impact_DestroyTime);
            // Health only goes down here, after a hit that does not kill.
            this.health = this.health - amount;
        }
    }
    
    public virtual void Main()
    {
    }
}
