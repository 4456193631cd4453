using System.Linq;
using UnityEngine;
using Xunit;

public class MagicTests
{
	// The road start, the signpost read, the staff (and pearls, agrimony) picked up on the way and equipped.
	static void ToPearls()
	{
		Play.Scene(1);
		Play.WalkTo("Signpost");
		Play.Click("Okay");
		Play.WalkTo("Pearl (pickup)");
		Play.Press("Inventory");
		Play.ClickIcon("Oak Staff");
		Play.Press("Inventory");
	}

	// Given as the spell vendor gives it: a copy added to the book.
	static void Learn(string spell) { Assert.True(Play.Player.SpellAdd((GameObject)Object.Instantiate(Scenes.Spells[spell]))); }

	// Spellbook -> the spell's icon -> the book's slot button (drawn after the HUD's) -> Close.
	static void Bind(string spell, string slot)
	{
		Play.Press("Spellbook");
		Play.ClickIcon(spell);
		Play.Click(slot, GUI.Drawn.Count(c => c.Kind == "Button" && c.Text == slot));
		Play.Click("Close");
	}

	// Fire1 for one frame; then the cast's hold passes.
	static void Fire(float hold = 0.6f) { Input.SetButton("Fire1", true); Engine.Frame(); Input.SetButton("Fire1", false); Play.Wait(hold); }

	static GameObject Burning() { return Scenes.Spells["Fire Field"].GetComponent<Spell_FireField>().fireFieldObject.GetComponent<AttackCollider>().StatusEffects[0]; }

	[Fact]
	public void SpellBookBindsSlotsAndHotkeysAndHudPickTheQuickSpell()
	{
		Play.Scene(1);
		Learn("Stoneskin");
		Learn("Cure");
		Bind("Stoneskin", "2");
		Bind("Cure", "5");
		Controls c = Play.Player;
		Assert.Equal("Stoneskin", c.QuickSpell2.SpellName);
		Assert.Equal("Cure", c.QuickSpell5.SpellName);
		Assert.False(c.Spellbook_windowOpen);
		Assert.Equal("Heal", c.QuickSpell.SpellName);
		Play.Press("hotkey_5");
		Assert.Equal("Cure", c.QuickSpell.SpellName);
		Play.Click("2");
		Assert.Equal("Stoneskin", c.QuickSpell.SpellName);
	}

	[Fact]
	public void BaseSpellsHealBuffTeleportAndCureSpendManaAndReagents()
	{
		ToPearls();
		Controls c = Play.Player;
		c.stat_intelligence = 20;
		c.health = 50;
		Play.Wait(0.1f);
		float mana = c.mana + 0.02f; // what a frame's regeneration gives back before the cast
		Fire(0); // Heal, the hero's first quick spell: level * (5..15) * intelligence / 10, mana 10 less a fifth
		Assert.InRange(c.health, 60f, 82f);
		Assert.Equal(8f, mana - c.mana, 0.3f);
		Play.Wait(0.32f); // the hold: cast time 0.5 less two fifths
		Assert.False(c.bAttacking);

		Learn("Stoneskin");
		Bind("Stoneskin", "2");
		Play.Press("hotkey_2");
		int strength = c.stat_strength;
		Fire();
		StatusEffect buff = c.ActiveSpellBuffs.Last().GetComponent<StatusEffect>();
		Assert.Equal("Stoneskin", buff.statusName);
		Assert.Same(Play.Avatar.transform, buff.transform.parent);
		Assert.Equal(strength + 2, c.stat_strength);

		// Venom as the spitter's shot leaves it: Cure ends it, so the slow is undone and the damage stops; the buff stays.
		float speed = c.speed;
		GameObject venom = (GameObject)Object.Instantiate(Play.Find("Spitter").GetComponent<EnemyAI>().projectile.GetComponent<Projectile_blob>().StatusEffects[0]);
		venom.transform.parent = Play.Avatar.transform;
		Play.Wait(0.1f);
		Assert.Equal(speed - 1, c.speed);
		Learn("Cure");
		Bind("Cure", "3");
		Play.Press("hotkey_3");
		Fire();
		Assert.False(venom);
		Assert.Equal(speed, c.speed);
		float health = c.health;
		Play.Wait(1.5f);
		Assert.True(c.health >= health);
		Assert.True(buff);

		Learn("Blink");
		Bind("Blink", "4");
		Play.Press("hotkey_4");
		int pearls = c.Reagent_Pearl;
		float x = Play.Avatar.transform.position.x;
		Fire(); // walked screen-right (-x): the jump goes on 20 that way
		Assert.Equal(x - 20, Play.Avatar.transform.position.x, 1);
		Assert.Equal(pearls - 1, c.Reagent_Pearl);
		Assert.Equal(4, c.Inventory.First(i => i && i.GetComponent<Item>().itemName == "Pearl").GetComponent<Item>().Amount);

		Assert.Empty(Engine.Errors);
	}

	// The world with the staff in hand (setup), the spell learnt, put in its slot through the book, picked
	// by its hotkey and cast: what the cast made.
	static GameObject[] Cast(string spell, string slot)
	{
		if (!Play.Player.Inventory_Weapon)
		{
			GameObject staff = (GameObject)Object.Instantiate(Scenes.Items["Oak Staff"]);
			Play.Player.InventoryAdd(staff);
			staff.GetComponent<Item>().Equip();
		}
		Learn(spell);
		Bind(spell, slot);
		Play.Press("hotkey_" + slot);
		var before = Engine.SceneObjects.ToList();
		Fire(0);
		return Engine.SceneObjects.Except(before).Where(g => !g.name.StartsWith("FX_")).ToArray();
	}

	[Fact]
	public void SpellKindsMakeBoltsBlastFlamesWallCompanionAndFood()
	{
		Play.Scene(1);
		Vector3 at = Play.Avatar.transform.position; // lastMoveKey starts "right": screen right is -x
		Input.SetMouse(Screen.width, Screen.height / 2); // the pointer at the right edge
		float mana = Play.Player.mana;
		GameObject bolt = Cast("Energy Beam", "2").Single(g => g.name == "Energy Bolt(Clone)");
		Vector3 v = bolt.GetComponent<Rigidbody>().velocity;
		Assert.True(v.x < -19 && Mathf.Abs(v.z) < 1, "bolt flies " + v);
		Play.Wait(0.6f);
		Assert.False(bolt);

		GameObject blast = Cast("Explosion", "3").Single(g => g.name == "Fire Burst(Clone)");
		Assert.InRange(blast.transform.localScale.x, 1.1f, 4.9f); // from the prefab's 1 ...
		Play.Wait(0.1f);
		Assert.Equal(5f, blast.transform.localScale.x, 3); // ... to five times it
		Play.Wait(1f);
		Assert.False(blast);

		GameObject[] flames = Cast("Fire Field", "4");
		Assert.Equal(3, flames.Length);
		Play.Wait(0.6f);
		Assert.Equal(new[] { -2f, 0f, 2f }, flames.Select(f => f.transform.position - at).OrderBy(d => d.z).Select(d => { Assert.Equal(-8f, d.x, 3); return d.z; }));

		GameObject wall = Cast("Stone Wall", "5").Single();
		Assert.Equal(at + new Vector3(-8, 0, -2), wall.transform.position);
		Assert.Equal(90f, wall.transform.eulerAngles.y, 1);
		Play.Wait(0.6f);

		EnemyAI wolf = Cast("Summon Wolf", "6").Select(g => g.GetComponent<EnemyAI>()).Single(ai => ai);
		Assert.True(wolf.bFriendlyAI);
		Play.Wait(0.6f);

		GameObject food = Cast("Create Food", "7").Single(g => g.name == "Bread Loaf(Clone)");
		Assert.Equal(at + new Vector3(-5, 4, 0), food.transform.position);
		Assert.True(Play.Player.mana < mana - 60, "six casts paid");
		Play.Wait(0.6f);
		Play.Player.mana = 100;
		Play.Press("hotkey_3"); // the player's blast passes the companion by
		Fire(1.2f);
		Assert.Equal(wolf.healthMax, wolf.health);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StatusEffectsTickChangeSpeedAndUndoStats()
	{
		Play.Scene(1);
		Controls c = Play.Player;
		int strength = c.stat_strength, dexterity = c.stat_dexterity;
		float speed = c.speed;
		// A lowered stat comes back on expiry as a raised one does.
		((Spell)Scenes.Spells["Stoneskin"].GetComponent(typeof(Spell))).StatusEffect_buff.GetComponent<StatusEffect>().StatChange_dexterity = -1;
		Cast("Stoneskin", "2");
		Play.Wait(0.1f);
		Assert.Equal(strength + 2, c.stat_strength);
		Assert.Equal(dexterity - 1, c.stat_dexterity);
		c.health = 100;
		Play.Wait(3f); // heals 2 a second
		Assert.InRange(c.health, 105f, 110f);

		Play.Wait(7.5f); // Stoneskin's 10 seconds are over
		Assert.Equal(strength, c.stat_strength);
		Assert.Equal(dexterity, c.stat_dexterity);

		// Venom as a spitter's shot leaves it: slower, and 1 a second of damage, for 3 seconds.
		GameObject venom = Play.Find("Spitter").GetComponent<EnemyAI>().projectile.GetComponent<Projectile_blob>().StatusEffects[0];
		GameObject slow = (GameObject)Object.Instantiate(venom);
		slow.transform.parent = Play.Avatar.transform;
		c.health = 100;
		Play.Wait(0.1f);
		Assert.Equal(speed - 1, c.speed);
		// Burning as a flame leaves it on a slime: 3 a second.
		EnemyAI slime = Play.Find("Slime").GetComponent<EnemyAI>();
		GameObject burn = (GameObject)Object.Instantiate(Burning());
		burn.transform.parent = slime.transform;
		Play.Wait(3.2f);
		Assert.Equal(speed, c.speed);
		Assert.False(slow);
		Assert.InRange(c.health, 98.5f, 101f); // 3.2 regained, 3 lost
		Assert.Equal(slime.healthMax - 9, slime.health);

		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CastsRefusedWithoutManaOrReagentOrWhenTheBuffIsOn()
	{
		Play.Scene(1);
		Controls c = Play.Player;
		Cast("Stoneskin", "2");
		Play.Wait(0.6f);
		Fire(0);
		Assert.StartsWith(" - Effect already active", c.CenterScreenLog);

		c.mana = 0;
		Play.Press("hotkey_1");
		Fire(0);
		Assert.StartsWith("Not enough mana", c.CenterScreenLog);
		Assert.True(c.bAttacking); // held for the cast time all the same
		Play.Wait(0.6f);
		Assert.False(c.bAttacking);

		// Blink's pearl is checked after its mana is taken, and that mana is not given back.
		c.mana = 100;
		float x = Play.Avatar.transform.position.x;
		Cast("Blink", "3");
		Assert.StartsWith(" - Not enough Pearls", c.CenterScreenLog);
		Assert.Equal(85.2f, c.mana, 0.1f);
		Assert.Equal(x, Play.Avatar.transform.position.x);
	}
}
