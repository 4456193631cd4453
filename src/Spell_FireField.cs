/*
 * Spends the player's mana to send three fire field clones outward along the last movement
 * direction. Each clone slides from the player's position to a point eight units away and is
 * destroyed after 15 seconds. CastSpell picks the offsets from lastMoveKey, spawns each clone at
 * its end point and starts a LerpFlameMovement coroutine for it. It then keeps bAttacking true for
 * the reduced cast delay. The three clones sit two units apart across the direction of travel.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Spell_FireField : Spell
{
    /// <summary>
    /// Prefab cloned three times per successful cast.
    /// </summary>
    public GameObject fireFieldObject;

    public void Start() { }

    /// <summary>
    /// Moves only x and z toward pos2. The y value stays at the clone's spawn height, which equals
    /// the player's height because every offset used has y set to 0.
    /// </summary>
    public IEnumerator LerpFlameMovement(
        GameObject flame,
        Vector3 pos1,
        Vector3 pos2,
        int rate
    )
    {
        var t = 0f;
        // With rate 4 at 60 frames per second, t gains about 0.067 a frame, so the slide takes
        // about 15 frames, roughly a quarter of a second. Mathf.Lerp clamps t above 1, which
        // leaves the clone exactly at pos2.
        while (t < 1.0)
        {
            t += Time.deltaTime * rate;
            // On the first frame this pulls the freshly spawned clone back to near pos1, so it is
            // seen travelling outward instead of appearing at its end point.
            flame.transform.position = new Vector3(
                Mathf.Lerp(pos1.x, pos2.x, t),
                flame.transform.position.y,
                flame.transform.position.z
            );
            flame.transform.position = new Vector3(
                flame.transform.position.x,
                flame.transform.position.y,
                Mathf.Lerp(pos1.z, pos2.z, t)
            );
            yield return null;
        }
    }

    /// <summary>
    /// Mana cost and cast delay both drop by stat_intelligence percent; with ManaCost 30 and
    /// intelligence 10 the cost is 30 - 3 = 27. The spell name is announced before the mana check,
    /// so it also shows on a failed cast.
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
            // These stay null when lastMoveKey matches none of the four directions; in that case
            // no flames appear, even though the mana has already been deducted.
            GameObject fieldClone = null,
                fieldClone1 = null,
                fieldClone2 = null;

            // Only one of the four branches can run, since each compares against a different
            // string. "right" sends the flames toward negative x, with the three lanes at z
            // offsets -2, 0 and 2.
            if (playaControls.lastMoveKey == "right")
            {
                fieldClone = (GameObject)
                    Instantiate(
                        fireFieldObject,
                        playa.transform.position + new Vector3(-8f, 0f, -2f),
                        transform.rotation
                    );
                // playa.transform.position is a Vector3 struct read at cast time, so the slide
                // path stays fixed even if the player moves while the flames travel.
                StartCoroutine(
                    LerpFlameMovement(
                        fieldClone,
                        playa.transform.position,
                        playa.transform.position + new Vector3(-8f, 0f, -2f),
                        4
                    )
                );

                fieldClone1 = (GameObject)
                    Instantiate(
                        fireFieldObject,
                        playa.transform.position + new Vector3(-8f, 0f, 0f),
                        transform.rotation
                    );
                StartCoroutine(
                    LerpFlameMovement(
                        fieldClone1,
                        playa.transform.position,
                        playa.transform.position + new Vector3(-8f, 0f, 0f),
                        4
                    )
                );

                fieldClone2 = (GameObject)
                    Instantiate(
                        fireFieldObject,
                        playa.transform.position + new Vector3(-8f, 0f, 2f),
                        transform.rotation
                    );
                StartCoroutine(
                    LerpFlameMovement(
                        fieldClone2,
                        playa.transform.position,
                        playa.transform.position + new Vector3(-8f, 0f, 2f),
                        4
                    )
                );
            }

            // "left" mirrors "right" and sends the flames toward positive x, using the same three
            // z lanes.
            if (playaControls.lastMoveKey == "left")
            {
                fieldClone = (GameObject)
                    Instantiate(
                        fireFieldObject,
                        playa.transform.position + new Vector3(8f, 0f, -2f),
                        transform.rotation
                    );
                StartCoroutine(
                    LerpFlameMovement(
                        fieldClone,
                        playa.transform.position,
                        playa.transform.position + new Vector3(8f, 0f, -2f),
                        4
                    )
                );

                fieldClone1 = (GameObject)
                    Instantiate(
                        fireFieldObject,
                        playa.transform.position + new Vector3(8f, 0f, 0f),
                        transform.rotation
                    );
                StartCoroutine(
                    LerpFlameMovement(
                        fieldClone1,
                        playa.transform.position,
                        playa.transform.position + new Vector3(8f, 0f, 0f),
                        4
                    )
                );

                fieldClone2 = (GameObject)
                    Instantiate(
                        fireFieldObject,
                        playa.transform.position + new Vector3(8f, 0f, 2f),
                        transform.rotation
                    );
                StartCoroutine(
                    LerpFlameMovement(
                        fieldClone2,
                        playa.transform.position,
                        playa.transform.position + new Vector3(8f, 0f, 2f),
                        4
                    )
                );
            }

            // "up" sends the flames toward negative z, with lanes at x offsets -2, 0 and 2.
            if (playaControls.lastMoveKey == "up")
            {
                fieldClone = (GameObject)
                    Instantiate(
                        fireFieldObject,
                        playa.transform.position + new Vector3(-2f, 0f, -8f),
                        transform.rotation
                    );
                StartCoroutine(
                    LerpFlameMovement(
                        fieldClone,
                        playa.transform.position,
                        playa.transform.position + new Vector3(-2f, 0f, -8f),
                        4
                    )
                );

                fieldClone1 = (GameObject)
                    Instantiate(
                        fireFieldObject,
                        playa.transform.position + new Vector3(0f, 0f, -8f),
                        transform.rotation
                    );
                StartCoroutine(
                    LerpFlameMovement(
                        fieldClone1,
                        playa.transform.position,
                        playa.transform.position + new Vector3(0f, 0f, -8f),
                        4
                    )
                );

                fieldClone2 = (GameObject)
                    Instantiate(
                        fireFieldObject,
                        playa.transform.position + new Vector3(2f, 0f, -8f),
                        transform.rotation
                    );
                StartCoroutine(
                    LerpFlameMovement(
                        fieldClone2,
                        playa.transform.position,
                        playa.transform.position + new Vector3(2f, 0f, -8f),
                        4
                    )
                );
            }

            // "down" mirrors "up" and sends the flames toward positive z, using the same three x
            // lanes.
            if (playaControls.lastMoveKey == "down")
            {
                fieldClone = (GameObject)
                    Instantiate(
                        fireFieldObject,
                        playa.transform.position + new Vector3(-2f, 0f, 8f),
                        transform.rotation
                    );
                StartCoroutine(
                    LerpFlameMovement(
                        fieldClone,
                        playa.transform.position,
                        playa.transform.position + new Vector3(-2f, 0f, 8f),
                        4
                    )
                );

                fieldClone1 = (GameObject)
                    Instantiate(
                        fireFieldObject,
                        playa.transform.position + new Vector3(0f, 0f, 8f),
                        transform.rotation
                    );
                StartCoroutine(
                    LerpFlameMovement(
                        fieldClone1,
                        playa.transform.position,
                        playa.transform.position + new Vector3(0f, 0f, 8f),
                        4
                    )
                );

                fieldClone2 = (GameObject)
                    Instantiate(
                        fireFieldObject,
                        playa.transform.position + new Vector3(2f, 0f, 8f),
                        transform.rotation
                    );
                StartCoroutine(
                    LerpFlameMovement(
                        fieldClone2,
                        playa.transform.position,
                        playa.transform.position + new Vector3(2f, 0f, 8f),
                        4
                    )
                );
            }

            // The 15 second lifetime lasts long past the quarter-second slide, so each clone rests
            // at its end point for nearly all of that time.
            Destroy(fieldClone, 15f);
            Destroy(fieldClone1, 15f);
            Destroy(fieldClone2, 15f);

            // Raised only after the flames are spawned and lowered again once the reduced cast
            // delay has passed.
            playaControls.bAttacking = true;

            // Parented to the player so the half-second cast effect follows them as they move.
            var castFx = (GameObject)
                Object.Instantiate(FX_spellCast, playa.transform.position, transform.rotation);
            castFx.transform.parent = playa.transform;
            Destroy(castFx, 0.5f);

            // For example, CastSpeed 1 with intelligence 10 waits 1 - 0.1 = 0.9 seconds.
            yield return new WaitForSeconds(
                CastSpeed - CastSpeed * (playaControls.stat_intelligence / 100f)
            );

            playaControls.bAttacking = false;
        }
        else
        {
            // Nothing is spent or spawned on this path, and bAttacking is left unchanged.
            StartCoroutine(playaControls.DrawStatusUpdate("Not enough mana"));
        }
    }
}
