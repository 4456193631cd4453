/*
 * Spends mana from the Player-tagged object's Controls to spawn ExplosionObject at the
 * AvatarContainer, scales it to five times its size within a few frames, and destroys it after
 * Lifetime seconds. CastSpell runs the mana check and the cast timing, and starts
 * LerpExplosionScale as its own coroutine.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Spell_Explosion : Spell
{
    public GameObject Playa;
    public float Lifetime;

    public Spell_Explosion() { }

    public void Start()
    {
        Playa = GameObject.Find("AvatarContainer");
    }

    /// <summary>
    /// Mana cost and cast delay both drop by stat_intelligence percent: ManaCost 20 with
    /// intelligence 25 costs 20 - 5 = 15. The spell name is shown before the mana check, so it
    /// appears even when the cast fails.
    /// </summary>
    public override IEnumerator CastSpell()
    {
        var playa = GameObject.FindGameObjectWithTag("Player");
        var playaControls = (Controls)playa.GetComponent(typeof(Controls));
        StartCoroutine(playaControls.DrawStatusUpdate("*" + SpellName + "*"));
        var manaCostt = ManaCost - ManaCost * (playaControls.stat_intelligence / 100f);

        if (playaControls.mana >= manaCostt)
        {
            playaControls.mana = playaControls.mana - manaCostt;
            var castFx = (GameObject)
                Object.Instantiate(FX_spellCast, playa.transform.position, transform.rotation);
            castFx.transform.parent = playa.transform;
            Destroy(castFx, 0.5f);

            // Looked up again on every cast, replacing the reference found in Start.
            Playa = GameObject.Find("AvatarContainer");

            var explosion = (GameObject)Instantiate(ExplosionObject, Playa.transform.position, ExplosionObject.transform.rotation);
            if (explosion != null)
            {
                StartCoroutine(
                    LerpExplosionScale(explosion, explosion.transform.localScale, explosion.transform.localScale * 5, 20)
                );
            }

            // A destroyed object compares equal to null, which ends LerpExplosionScale early if
            // Lifetime runs out before the growth finishes.
            Destroy(explosion, Lifetime);

            playaControls.bAttacking = true;
            yield return new WaitForSeconds(
                CastSpeed - CastSpeed * (playaControls.stat_intelligence / 100f)
            );

            playaControls.bAttacking = false;
        }
        else
        {
            StartCoroutine(playaControls.DrawStatusUpdate("Not enough mana"));
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // Grows this spell object, not the explosion, by one unit of scale per second on every
        // axis, with no limit.
        transform.localScale +=
            new Vector3(Time.deltaTime, Time.deltaTime, Time.deltaTime);
    }

    public IEnumerator LerpExplosionScale(
        GameObject explosion,
        Vector3 size1,
        Vector3 size2,
        int rate
    )
    {
        // With rate 20 at 60 frames per second, t gains about 0.33 a frame and passes 1 after
        // three frames. Mathf.Lerp clamps t, so the last step lands exactly on size2.
        var t = 0f;
        while (t < 1.0)
        {
            if (explosion == null)
            {
                yield break;
            }

            t += Time.deltaTime * rate;
            explosion.transform.localScale = new Vector3(
                Mathf.Lerp(size1.x, size2.x, t),
                explosion.transform.localScale.y,
                explosion.transform.localScale.z
            );
            explosion.transform.localScale = new Vector3(
                explosion.transform.localScale.x,
                Mathf.Lerp(size1.y, size2.y, t),
                explosion.transform.localScale.z
            );
            var scale = explosion.transform.localScale;
            scale.z = Mathf.Lerp(size1.z, size2.z, t);
            explosion.transform.localScale = scale;

            yield return null;
        }
    }
}
