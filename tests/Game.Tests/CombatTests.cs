using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
	static Controls P { get { return Play.Player; } }
	static EnemyAI AI(GameObject g) { return (EnemyAI)g.GetComponent(typeof(EnemyAI)); }
	static EnemyAI Nearest(string name) { return Engine.SceneObjects.Where(g => g.name == name && g.GetComponent(typeof(EnemyAI))).OrderBy(g => Vector3.Distance(g.transform.position, Play.Avatar.transform.position)).Select(AI).First(); }

	// Past the sign, picking up what lies on the road up to `upTo`, then each named item equipped from the inventory.
	static void Arm(string upTo, params string[] equip)
	{
		Play.Scene(1);
		Play.WalkTo("Signpost");
		Play.Click("Okay");
		Play.WalkTo(upTo + " (pickup)");
		Play.Press("Inventory");
		foreach (string item in equip) Play.ClickIcon(item);
		Play.Press("Fire3");
	}

	// Stands at the spot until the player is hurt; returns the damage of that hit.
	static float HurtAt(Vector3 at)
	{
		Play.Avatar.transform.position = at;
		float before = P.health;
		for (int i = 0; i < 500 && P.health >= before; i++) Engine.Frame();
		Assert.True(P.health < before, "not hurt at " + at);
		return before - P.health;
	}

	// Walks up to the enemy and swings (Fire1 held) until it dies, at most ten tries.
	static void Fight(EnemyAI enemy)
	{
		for (int i = 0; i < 10 && !enemy.bDead; i++)
		{
			Play.Swing(enemy.transform.position);
		}
	}

	[Fact]
	public void MeleeKillsAnEnemyForExperienceLootAndQuest()
	{
		Arm("Iron Sword", "Iron Sword");
		Quest quest = (Quest)Engine.SceneObjects.First(g => g.name == "Quest: Slime Trouble").GetComponent(typeof(Quest));
		quest.gameObject.SetActive(true); // as the Elder's "Is there work for me?" does
		Engine.Frame();
		Play.WalkTo(new Vector3(-146, 1, Scenes.LineZ));
		EnemyAI slime = Nearest("Slime");
		float xp = P.experience;
		Fight(slime);
		Assert.True(slime.bDead);
		Assert.True(P.experience >= xp + slime.exp);
		Assert.True(Play.Shows("+" + slime.exp + "xp"));
		ColliderTriggerContainer corpse = (ColliderTriggerContainer)slime.GetComponent(typeof(ColliderTriggerContainer));
		Assert.True(corpse.enabled);
		Assert.Equal(slime.coins, ((Item)corpse.Inventory[0].GetComponent(typeof(Item))).Amount);
		Assert.Equal(1, quest.KillCount);
		int coins = P.coins;
		Play.WalkTo(slime.transform.position, 1f);
		Play.Press("Activate");
		Play.Click("Take All ('R')");
		Assert.Equal(coins + slime.coins, P.coins);
	}

	[Fact]
	public void BowShootsAnArrowAtThePointer()
	{
		Arm("Arrows", "Hunting Bow", "Arrows");
		Play.WalkTo(new Vector3(-140, 1, Scenes.LineZ));
		EnemyAI slime = Nearest("Slime");
		Vector3 aim = P.cam.WorldToScreenPoint(slime.transform.position);
		Input.SetMouse(aim.x, aim.y);
		float xp = P.experience;
		Play.Press("Fire1");
		Play.Wait(0.5f);
		Assert.Equal(19, ((Item)P.Inventory_Ammo.GetComponent(typeof(Item))).Amount);
		Assert.True(P.skill_archery > 0);
		Assert.True(slime.health < slime.healthMax);
		Assert.True(P.experience > xp);
		// The quiver is shot empty, one arrow a second (stat_bowSpeed): its last arrow flies too.
		Item ammo = (Item)P.Inventory_Ammo.GetComponent(typeof(Item));
		for (int i = 0; i < 25 && ammo.Amount > 0; i++) { Play.Press("Fire1"); Play.Wait(P.stat_bowSpeed); }
		Assert.Equal(0, ammo.Amount);
	}

	[Fact]
	public void HitsThroughArmourKillThePlayerWhoIsRessurectedForGold()
	{
		Play.Scene(1);
		P.armorAmount = 500; // armour worn: half of each hit is taken off
		P.coins = 100;
		float hurt = HurtAt(new Vector3(-146, 1, Scenes.LineZ));
		Assert.Equal(Nearest("Slime").damage * 0.5f, hurt, 1);
		P.health = 1;
		for (int i = 0; i < 500 && !P.bDead; i++) Engine.Frame();
		Assert.True(P.bDead);
		Play.Wait(2.5f);
		Assert.True(Play.Shows("You have died."));
		Assert.Contains(Engine.SceneObjects, g => g.name == "Gravestone(Clone)");
		Assert.Equal(P.music_Death, Play.Find("LevelMusic").audio.clip);
		Play.Click("Ressurect for 20 gold.");
		Assert.False(P.bDead);
		Assert.Equal(80, P.coins);
		Assert.Equal(P.healthMax, P.health);
		Vector3 spot = GameObject.FindGameObjectsWithTag("RessurectSpot").Select(g => g.transform.position).OrderBy(v => Vector3.Distance(v, new Vector3(-146, 1, Scenes.LineZ))).First();
		Assert.Equal(spot, Play.Avatar.transform.position);
	}

	[Fact]
	public void EnemyWandersThenChasesAndHitsAtItsAttackSpeed()
	{
		Play.Scene(1);
		EnemyAI slime = AI(Engine.SceneObjects.First(g => g.name == "Slime" && !g.GetComponent(typeof(SnailSlime))));
		Vector3 home = slime.transform.position;
		Play.Wait(15);
		Assert.NotEqual(home, slime.transform.position);
		Play.Avatar.transform.position = slime.transform.position + new Vector3(5, 0, 0);
		Play.Wait(1);
		Assert.True(Vector3.Distance(slime.transform.position, Play.Avatar.transform.position) < 4.5f);
		int hits = 0;
		for (int i = 0; i < 250; i++)
		{
			float before = P.health;
			Engine.Frame();
			if (before - P.health >= slime.damage - 0.1f) hits++;
		}
		Assert.InRange(hits, 4, 6); // the touch, then one a second
	}

	// Each shooter alone in reach of the player: the blob, the turret's homing orb, the boss's
	// ring, the spitter (EnemyAI; last, as its venom slows and burns on).
	[Fact]
	public void RangedAttacksHurtThePlayer()
	{
		Play.Scene(1);
		float full = P.health = P.healthMax;
		Assert.Equal(5f, HurtAt(new Vector3(-185, 1, 20)), 1);
		P.health = full;
		Play.Avatar.transform.position = new Vector3(-215, 1, 50); // beyond the orbs' reach while the turret turns
		Play.Wait(25);
		Assert.Equal(4f, HurtAt(new Vector3(-215, 1, 20)), 1);
		P.health = full;
		Assert.Equal(8f, HurtAt(new Vector3(-260, 1, 21)), 1);
		P.health = full;
		Assert.Equal(3f, HurtAt(new Vector3(-200, 1, 20)), 1);
	}

	[Fact]
	public void SpawnerReleasesAWaveOneASecondWhenThePlayerIsNearAndInSight()
	{
		Play.Scene(1);
		System.Func<int> spawned = () => Engine.SceneObjects.Count(g => g.name == "Slime(Clone)");
		Play.Avatar.transform.position = new Vector3(-172, 1, 18);
		Play.Wait(2);
		Assert.Equal(0, spawned());
		// A stone wall (as the spell raises one) between the nest and the player holds the wave back until it falls.
		GameObject wall = (GameObject)Object.Instantiate(((Spell_Stonewall)Scenes.Spells["Stone Wall"].GetComponent(typeof(Spell_Stonewall))).stoneWallObject, new Vector3(-172, 1, 8), Quaternion.identity);
		Play.WalkTo(new Vector3(-172, 1, 12));
		Play.Wait(0.5f);
		Assert.Equal(0, spawned());
		Object.Destroy(wall);
		Play.Wait(0.5f);
		Assert.Equal(1, spawned());
		Play.Wait(1);
		Assert.Equal(2, spawned());
		Play.Wait(3);
		Assert.Equal(2, spawned());
	}

	// Faces up (screen up is -z) toward the resource just north of the spot and swings until it is gone.
	static void SwingUpAt(string resource)
	{
		GameObject r = Play.Find(resource);
		Play.WalkTo(new Vector3(r.transform.position.x, 1, Scenes.LineZ), 0.2f);
		Input.SetAxis("Vertical", 1);
		Play.Wait(0.1f);
		Input.SetAxis("Vertical", 0);
		for (int i = 0; i < 20 && r; i++) { Input.SetButton("Fire1", true); Play.Wait(0.5f); }
		Input.SetButton("Fire1", false);
		Assert.True(r == null, resource + " still stands");
	}

	[Fact]
	public void ResourcesAreMinedChoppedAndHarvested()
	{
		Arm("Woodcutter's Axe", "Miner's Maul");
		SwingUpAt("Ore Rock");
		Assert.True(P.skill_Mining > 0);
		Assert.True(P.skill_2hmaces > 0);
		Assert.True(Engine.SceneObjects.Count(g => g.name == "Ore Chunk(Clone)") >= 3);
		Play.Press("Inventory");
		Play.ClickIcon("Woodcutter's Axe");
		Play.Press("Fire3");
		SwingUpAt("Tree");
		Assert.True(P.skill_Lumberjacking > 0);
		Assert.True(P.skill_axes > 0);
		Assert.True(Engine.SceneObjects.Count(g => g.name == "Log Pile(Clone)") >= 2);
		SwingUpAt("Berry Bush");
		Assert.True(P.skill_Harvesting > 0);
		Assert.Contains(P.Inventory, g => g && ((Item)g.GetComponent(typeof(Item))).itemName == "Berries"); // dropped at the player's feet
	}

	[Fact]
	public void SnailLeavesASlimeTrailThatHurtsAndFades()
	{
		Play.Scene(1);
		GameObject snail = Engine.SceneObjects.First(g => g.GetComponent(typeof(SnailSlime)));
		Play.Wait(14); // it starts to wander after 10 s
		GameObject trail = Engine.SceneObjects.Where(g => g.name == "Slime Trail(Clone)").OrderBy(g => Vector3.Distance(g.transform.position, snail.transform.position)).Last();
		Assert.Equal(1f, HurtAt(trail.transform.position), 1);
		Play.Wait(3.1f);
		Assert.True(trail == null);
	}

	[Fact]
	public void SummonedCompanionFollowsAndFights()
	{
		Play.Scene(1);
		Play.Avatar.transform.position = new Vector3(-50, 1, Scenes.LineZ);
		// What casting Summon Wolf makes (Spell_Summon.CastSpell): the creature beside the player.
		GameObject wolf = (GameObject)Object.Instantiate(((Spell_Summon)Scenes.Spells["Summon Wolf"].GetComponent(typeof(Spell_Summon))).SummonPrefab, Play.Avatar.transform.position + new Vector3(-5, 4, 0), Play.Avatar.transform.rotation);
		Play.Wait(1);
		Play.WalkTo(new Vector3(-64, 1, Scenes.LineZ));
		Play.Wait(3);
		Assert.True(Vector3.Distance(wolf.transform.position, Play.Avatar.transform.position) < 8);
		Play.WalkTo(new Vector3(-120, 1, Scenes.LineZ));
		System.Func<bool> slain = () => Engine.SceneObjects.Any(g => AI(g) && AI(g).bDead); // the unarmed player strikes none
		for (int i = 0; i < 3000 && !slain(); i++) Engine.Frame();
		Assert.True(slain());
	}
}
