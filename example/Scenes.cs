// The host's scenes, built in code in place of the scene files Unity's editor saves: the title (0), the
// world (1 and 2, one builder) and the end screen (3), and the prefabs that Resources.LoadAll serves.
// Art and sound are blank placeholders that carry only a name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	// The world is a line at z = LineZ; the stops lie along it toward -x, which is "right" on screen
	// (the camera looks down with screen right = -x and screen up = -z, as the game's code expects).
	public const float LineZ = 10f;
	/// <summary>
	/// The player starts 2 units along the line at the same height of 1 that At uses.
	/// </summary>
	public static readonly Vector3 PlayerStart = new Vector3(-2f, 1f, LineZ);

	// Prefabs made by Setup, by name, for the tests.
	public static readonly Dictionary<string, GameObject> Items = new Dictionary<string, GameObject>();
	/// <summary>
	/// Items holds only what NewItem makes, keyed by item name, so Gold and the hair items are not
	/// in it; Spells is keyed by SpellName and holds each spell's GameObject.
	/// </summary>
	public static readonly Dictionary<string, GameObject> Spells = new Dictionary<string, GameObject>();
	/// <summary>
	/// PlayerPrefab is handed to the title menu for New Game, and SlimePrefab to the world's
	/// spawner.
	/// </summary>
	public static GameObject PlayerPrefab, SlimePrefab;

	/// <summary>
	/// Shared by every scene built after Setup; skin is assigned at the top of Setup, before any
	/// Add, so every GUISkin field Defaults fills gets it.
	/// </summary>
	static GUISkin skin;
	static Mesh quad;
	static Texture2D[] portraits;
	static GameObject[] hairs;
	static GameObject fxHit, fxDust, fxSpawn, fxCast, fxHeal, fxLevelUp, fxBlood, grave, gold;
	static GameObject arrow, bolt, blobSpit, venomSpit, homingOrb, ringNode, slimeTrail, burst, flame, stoneWall, wolf, breadLoot, oreLoot, berryLoot, logLoot;
	static GameObject stoneskin, burning, slowed;

	// Called by Application.LoadLevel through Engine.SceneBuilder. Makes the prefabs first if none are registered
	// (a fresh start or after Engine.Reset).
	public static void Build(int level)
	{
		// Resources.LoadAll("Items") is empty only when nothing has been registered yet, so
		// prefabs are made once and reused across scene loads; any index other than 0 and 3 builds
		// the world.
		if (Resources.LoadAll("Items").Length == 0) Setup();
		if (level == 0) Title();
		else if (level == 3) End();
		else World(level);
	}

	// ---- placeholders and parts ----

	static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	/// <summary>
	/// Each call makes a new material, and its main texture carries the same name.
	/// </summary>
	static Material Mat(string name) { return new Material { name = name, mainTexture = Tex(name) }; }

	// What Unity's scene file gives each serialized field the host leaves unset: "" for strings, empty
	// arrays, a style, the skin (with the five custom styles the code indexes), and a blank placeholder for
	// each art and sound slot. References to objects stay unset.
	static void Defaults(object c)
	{
		// Only public instance fields are filled; value-type fields are never null when boxed, so
		// numbers, bools and vectors keep their own values.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// Readonly fields and fields the component has already set are left alone, so a
			// component's own initial values take precedence.
			if (f.IsInitOnly || f.GetValue(c) != null) continue;
			Type t = f.FieldType;
			if (t == typeof(string)) f.SetValue(c, "");
			else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
			else if (t == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
			else if (t == typeof(GUISkin)) f.SetValue(c, skin);
			else if (t == typeof(Material)) f.SetValue(c, Mat(f.Name));
			else if (t == typeof(Texture) || t == typeof(Texture2D)) f.SetValue(c, Tex(""));
			else if (t == typeof(AudioClip)) f.SetValue(c, Clip(f.Name));
		}
	}

	/// <summary>
	/// Every component in these scenes is added through here, so defaults are filled first and
	/// whatever the caller sets after the return overrides them.
	/// </summary>
	static T Add<T>(GameObject g) where T : Component
	{
		T c = g.AddComponent<T>();
		Defaults(c);
		return c;
	}

	/// <summary>
	/// Places a point at height 1, on the line unless another z is given.
	/// </summary>
	static Vector3 At(float x, float z = LineZ) { return new Vector3(x, 1f, z); }

	/// <summary>
	/// A tag is set only when one is given; otherwise the new object keeps the default tag.
	/// </summary>
	static GameObject Obj(string name, Vector3 at, string tag = null)
	{
		GameObject g = new GameObject(name);
		g.transform.position = at;
		if (tag != null) g.tag = tag;
		return g;
	}

	// Put under its parent before it gets components, so a prefab's parts are prefab parts from the start.
	static GameObject Child(GameObject parent, string name, Vector3 local)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent.transform;
		g.transform.localPosition = local;
		return g;
	}

	/// <summary>
	/// Every sprite shares the one quad mesh; the MeshRenderer also makes the object count as shown
	/// in the host's "look".
	/// </summary>
	static void Sprite(GameObject g, string art)
	{
		Add<MeshFilter>(g).mesh = quad;
		Add<MeshRenderer>(g).material = Mat(art);
	}

	static BoxCollider Box(GameObject g, Vector3 size, bool trigger)
	{
		BoxCollider b = Add<BoxCollider>(g);
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}

	static SphereCollider Ball(GameObject g, float radius, bool trigger)
	{
		SphereCollider s = Add<SphereCollider>(g);
		s.radius = radius;
		s.isTrigger = trigger;
		return s;
	}

	// No body here falls: nothing would hold it up.
	static Rigidbody Body(GameObject g, bool kinematic)
	{
		// Gravity is off for every body made here, and kinematic bodies are not moved by knocks.
		Rigidbody r = Add<Rigidbody>(g);
		r.useGravity = false;
		r.isKinematic = kinematic;
		return r;
	}

	static GameObject Fx(string name)
	{
		// Effects are bare particle prefabs with no renderer or collider.
		GameObject g = Engine.Prefab(name);
		Add<ParticleSystem>(g);
		return g;
	}

	static GameObject Ground(string name, Vector3 at, Vector3 size)
	{
		GameObject g = Obj(name, at);
		g.layer = 9; // the layer the spells' mouse ray looks for
		Box(g, size, false);
		return g;
	}

	// ---- prefabs ----

	public static void Setup()
	{
		// Clearing first means a second Setup leaves only this run's prefabs in both dictionaries.
		Items.Clear();
		Spells.Clear();
		// Five custom styles, indices 0 to 4, each with a distinct name.
		skin = new GUISkin { customStyles = Enumerable.Range(0, 5).Select(i => new GUIStyle { name = "custom " + i }).ToArray() };
		quad = new Mesh { name = "Quad" };
		portraits = new[] { Tex("Portrait: Warrior"), Tex("Portrait: Mage"), Tex("Portrait: Rogue") };

		// The order below matters: each builder reads fields set earlier, for example Player reads
		// hairs, portraits, grave, bolt and burst, and the Arrows item reads arrow.
		fxHit = Fx("FX_Hit"); fxDust = Fx("FX_Dust"); fxSpawn = Fx("FX_Spawn"); fxCast = Fx("FX_SpellCast");
		fxHeal = Fx("FX_Heal"); fxLevelUp = Fx("FX_LevelUp"); fxBlood = Fx("FX_Blood");
		grave = Engine.Prefab("Gravestone");
		Sprite(grave, "Gravestone");

		hairs = new[] { Hair("Short Hair"), Hair("Long Hair"), Hair("Braids") };

		// Status effects: a buff (stat change and healing over time), a burn (damage over time) and a slow.
		stoneskin = Status("Stoneskin", s => { s.bStatChange = true; s.StatChange_strength = 2; s.bHOT = true; s.HOT_tick = 1; s.HOT_AMT_perTick = 2; s.Lifetime = 10; });
		burning = Status("Burning", s => { s.bDOT = true; s.DOT_tick = 1; s.DOT_AMT_perTick = 3; s.Lifetime = 3; s.bHarmfulEffect = true; s.FX_tick = fxHit; });
		slowed = Status("Slowed", s => { s.bMovementSpeedChange = true; s.MovementSpeedChange_AMT = 1; s.bDOT = true; s.DOT_tick = 1; s.DOT_AMT_perTick = 1; s.Lifetime = 3; s.bHarmfulEffect = true; });

		// Projectiles and spell objects.
		arrow = Engine.Prefab("Arrow");
		arrow.tag = "PlayerProjectile";
		Sprite(arrow, "Arrow");
		Ball(arrow, 0.25f, true);
		// A non-kinematic body, unlike the kinematic ones on the spell areas and the homing orb.
		Body(arrow, false);
		Projectile_arrow pa = Add<Projectile_arrow>(arrow);
		pa.lifeTime = 2; pa.bDestroyOnHit = true; pa.destroyEffect = fxHit;

		bolt = Engine.Prefab("Energy Bolt");
		bolt.tag = "PlayerProjectile";
		Sprite(bolt, "Energy Bolt");
		Ball(bolt, 0.4f, true);
		Body(bolt, false);
		AttackCollider ab = Add<AttackCollider>(bolt);
		ab.bSpellAttackCollider = true; ab.SpellDamage = 10; ab.bDestroyOnImpact = true; ab.destroyEffect = fxHit;

		// Shot takes damage, speed and lifetime: blob spit hits for 5 at speed 10 for 2 seconds.
		blobSpit = Shot("Blob Spit", 5, 10, 2);
		venomSpit = Shot("Venom Spit", 3, 8, 2);
		// Assigned after Shot, this replaces the empty StatusEffects array that Defaults gave the
		// projectile.
		venomSpit.GetComponent<Projectile_blob>().StatusEffects = new[] { slowed };
		// The ring node has zero speed and the longest life of the enemy shots, 4.5 seconds.
		ringNode = Shot("Ring Node", 8, 0, 4.5f);

		homingOrb = Engine.Prefab("Homing Orb");
		Sprite(homingOrb, "Homing Orb");
		Ball(homingOrb, 0.3f, true);
		Body(homingOrb, true);
		Projectile_FrogLord pf = Add<Projectile_FrogLord>(homingOrb);
		pf.Damage = 4; pf.ProjectileSpeed = 0.1f; pf.lifeTime = 3; pf.rotationAmount = 90;

		slimeTrail = Engine.Prefab("Slime Trail");
		Sprite(slimeTrail, "Slime Trail");
		Box(slimeTrail, new Vector3(1, 1, 1), true);
		AttackCollider at = Add<AttackCollider>(slimeTrail);
		// Not player owned, so the trail is a hazard left by the slime; it has a trigger box but
		// no body.
		at.PlayerOwned = false; at.Damage = 1; at.bTickDamage = true; at.TickRate = 1;

		burst = Engine.Prefab("Fire Burst");
		Sprite(burst, "Fire Burst");
		Ball(burst, 2, true);
		Body(burst, true);
		AttackCollider ae = Add<AttackCollider>(burst);
		ae.bSpellAttackCollider = true; ae.SpellDamage = 8;

		flame = Engine.Prefab("Flame");
		Sprite(flame, "Flame");
		Box(flame, new Vector3(2, 2, 2), true);
		Body(flame, true);
		AttackCollider af = Add<AttackCollider>(flame);
		// Damages every half second and carries the burning effect built above.
		af.bSpellAttackCollider = true; af.SpellDamage = 4; af.bTickDamage = true; af.TickRate = 0.5f; af.StatusEffects = new[] { burning };

		stoneWall = Engine.Prefab("Stone Wall");
		Sprite(stoneWall, "Stone Wall");
		// Not a trigger, so it blocks movement instead of reporting overlaps.
		Box(stoneWall, new Vector3(6, 3, 1), false);

		// Items: the folders ColliderTriggerContainer loads ("Items/.../Tier 0") and the rest under "Items",
		// so a saved game finds every item the player can own.
		gold = Engine.Prefab("Gold");
		// Gold is not registered in Resources or in Items; enemies use it as their coin prefab.
		Item g0 = Add<Item>(gold);
		g0.itemName = "Gold"; g0.Icon = Tex("Gold"); g0.Amount = 1;

		// Weapon takes attack, attack speed, stamina cost and gold value; the dagger is the only
		// weapon in a Tier 0 folder.
		Weapon("Items/Weapons/Tier 0", "Rusty Dagger", "skill_1hswords", 5, 0.8f, 2, 10);
		Weapon("Items/Weapons", "Iron Sword", "skill_1hswords", 15, 1f, 5, 60);
		Weapon("Items/Weapons", "Miner's Maul", "skill_2hmaces", 10, 1.5f, 8, 40);
		Weapon("Items/Weapons", "Woodcutter's Axe", "skill_axes", 10, 1.2f, 6, 35);
		Item bow = NewItem("Items/Weapons", "Hunting Bow", "Weapon", "hand", 1, 50, "A short bow. Needs arrows.");
		bow.bCanShoot = true; bow.bowAttack = 10; bow.stat_attackCost_stamina = 2;
		Item staff = NewItem("Items/Weapons", "Oak Staff", "Weapon", "hand", 1, 45, "Casts the chosen quick spell.");
		staff.bCanCast = true; staff.Attack = 2;

		// Non-weapon items use the same helper, with the slot naming where they are worn.
		NewItem("Items/Armor/Tier 0", "Leather Tunic", "Armor", "chest", 1, 25, "Plain leather.").ArmorAmount = 50;
		NewItem("Items/Armor", "Iron Helm", "Armor", "head", 1, 80, "A dented helm.").ArmorAmount = 40;
		NewItem("Items/Clothes", "Robe", "Clothing", "shirt", 1, 5, "A hatchling's robe.");

		Item hp = NewItem("Items/Potions/Tier 0", "Health Potion", "Consumable", "healthPotion", 2, 15, "A red draught.");
		hp.bStackable = true; hp.Consume_healthEffect = 25; hp.Consume_manaEffect = 0; hp.Consume_stamEffect = 0; hp.ConsumeSound = Clip("Gulp");
		Item mp = NewItem("Items/Potions", "Mana Potion", "Consumable", "manaPotion", 2, 15, "A blue draught.");
		mp.bStackable = true; mp.Consume_healthEffect = 0; mp.Consume_manaEffect = 25; mp.Consume_stamEffect = 0; mp.ConsumeSound = Clip("Gulp");

		// Twenty arrows to a stack, and the stack fires the arrow prefab.
		Item ammo = NewItem("Items/Ammunition/Tier 0", "Arrows", "Ammunition", "ammo", 20, 10, "A quiver of arrows.");
		ammo.bStackable = true; ammo.StackAmount = 20; ammo.Projectile = arrow;

		// Items that are never equipped get an empty slot.
		NewItem("Items/Reagents", "Agrimony", "Reagent", "", 5, 3, "A healing herb.").bStackable = true;
		NewItem("Items/Reagents", "Pearl", "Reagent", "", 5, 8, "A reagent for blinking.").bStackable = true;
		NewItem("Items/Tools", "Lockpicks", "Tool", "", 5, 4, "For locks.").bStackable = true;
		NewItem("Items/Books", "Tome of Karn", "Book", "", 1, 20, "A history.").bookText = "Long ago, three serpents, Fafnir, Nidhoggr and Jormungand, came to Karn...";
		Item bread = NewItem("Items/Food", "Bread", "Consumable", "", 1, 2, "Fresh bread.");
		bread.bStackable = true; bread.Consume_healthEffect = 10;
		Item berries = NewItem("Items/Food", "Berries", "Consumable", "", 3, 1, "Wild berries.");
		berries.bStackable = true; berries.Consume_healthEffect = 3;
		NewItem("Items/Materials", "Iron Ore", "Material", "", 1, 6, "Raw ore.").bStackable = true;
		NewItem("Items/Materials", "Log", "Material", "", 1, 2, "A cut log.").bStackable = true;

		// Loot prefabs reuse the registered item prefabs, looked up by name, so the items must
		// exist before these lines.
		breadLoot = Pickup(Engine.Prefab("Bread Loaf"), Items["Bread"], true);
		oreLoot = Pickup(Engine.Prefab("Ore Chunk"), Items["Iron Ore"], true);
		berryLoot = Pickup(Engine.Prefab("Berry Cluster"), Items["Berries"], true);
		logLoot = Pickup(Engine.Prefab("Log Pile"), Items["Log"], true);

		// Creatures made at run time: the spawner's slime and the summoned wolf.
		SlimePrefab = Engine.Prefab("Slime");
		// Spawned slimes are not persistent, while the slimes placed on the road keep the
		// persistent flag Enemy sets.
		Enemy(SlimePrefab, "Slime", 30, 4, 8).bPersistent = false;
		wolf = Engine.Prefab("Wolf");
		// Built with an eyesight of 5, which is raised to 16 two lines below.
		EnemyAI w = Enemy(wolf, "Wolf", 50, 6, 5f);
		wolf.tag = "Untagged"; // a companion, so the player's swings and arrows (which look for "Enemy") pass it by
		w.bFriendlyAI = true; w.bFollowPlayer = true; w.bDamagePlayer = false; w.bTeleCatchUp = true; w.EyesightDistance = 16;
		w.MaxWanderDistance = 1000; // the leash from where it was summoned (EnemyAI.cs:276) would hold it back from following

		// Spells: the base kinds (heal, cure, teleport, buff) and one of each special kind.
		Register(Heal(Engine.Prefab("Heal")));
		Register(NewSpell<Spell>(Engine.Prefab("Cure"), "Cure", "healingMagic", 5, 40, "Ends harmful effects.", s => s.bCureSpell = true));
		Register(NewSpell<Spell>(Engine.Prefab("Blink"), "Blink", "teleportationMagic", 15, 80, "Jump 20 paces. Uses a pearl.", s => { s.bTeleport = true; s.bReagent_Pearl = true; }));
		Register(NewSpell<Spell>(Engine.Prefab("Stoneskin"), "Stoneskin", "alterationMagic", 10, 60, "+2 strength and slow healing.", s => { s.bBuff = true; s.StatusEffect_buff = stoneskin; }));
		Register(NewSpell<Spell_EnergyBeam>(Engine.Prefab("Energy Beam"), "Energy Beam", "destructionMagic", 8, 70, "Bolts toward the pointer.", s => { s.Projectile = bolt; s.projectileSpeed = 20; s.projectileAmount = 1; s.ProjectileLifetime = 1; s.Damage = 10; }));
		Register(NewSpell<Spell_Explosion>(Engine.Prefab("Explosion"), "Explosion", "destructionMagic", 15, 90, "A growing blast.", s => { s.ExplosionObject = burst; s.Lifetime = 1; s.bExplosiveSpell = true; s.Damage = 8; }));
		Register(NewSpell<Spell_FireField>(Engine.Prefab("Fire Field"), "Fire Field", "destructionMagic", 12, 80, "Three flames slide out.", s => { s.fireFieldObject = flame; s.Damage = 4; }));
		Register(NewSpell<Spell_Stonewall>(Engine.Prefab("Stone Wall Spell"), "Stone Wall", "geomancy", 10, 60, "A wall beside you.", s => s.stoneWallObject = stoneWall));
		Register(NewSpell<Spell_Summon>(Engine.Prefab("Summon Wolf"), "Summon Wolf", "summoningMagic", 20, 120, "A wolf follows and fights.", s => s.SummonPrefab = wolf));
		Register(NewSpell<Spell_CreateFood>(Engine.Prefab("Create Food"), "Create Food", "illusionMagic", 5, 30, "Bread appears.", s => s.FoodPrefab = breadLoot));

		// Built last, since it reads almost every field set above; the prefab gets 5 stat points
		// and no recipes.
		PlayerPrefab = Player(Engine.Prefab("AvatarContainer"), 5, new GameObject[0]);
	}

	static GameObject Hair(string name)
	{
		// Hair items are not registered in Items or Resources; they reach save and title code only
		// through the hairs array.
		GameObject g = Engine.Prefab(name);
		Item it = Add<Item>(g);
		it.itemName = name; it.Type = "hair"; it.Slot = "head"; it.Amount = 1; it.Icon = Tex(name);
		return g;
	}

	static GameObject Status(string name, Action<StatusEffect> set)
	{
		// The prefab is named with " Effect" appended, while statusName keeps the plain name.
		GameObject g = Engine.Prefab(name + " Effect");
		StatusEffect s = Add<StatusEffect>(g);
		s.statusName = name;
		set(s);
		return g;
	}

	static GameObject Shot(string name, int damage, float speed, float life)
	{
		// Every enemy shot is tagged EnemyProjectile and explodes with the hit effect.
		GameObject g = Engine.Prefab(name);
		g.tag = "EnemyProjectile";
		Sprite(g, name);
		Ball(g, 0.3f, true);
		Body(g, false);
		Projectile_blob p = Add<Projectile_blob>(g);
		p.Damage = damage; p.ProjectileSpeed = speed; p.lifeTime = life; p.impactExplosion = fxHit;
		return g;
	}

	static Item NewItem(string folder, string name, string type, string slot, int amount, int goldValue, string description)
	{
		// Each item lands in two places: the Items dictionary, where a repeated name would replace
		// the earlier entry, and the given Resources folder.
		GameObject g = Engine.Prefab(name);
		Item it = Add<Item>(g);
		it.itemName = name; it.Type = type; it.Slot = slot; it.Amount = amount; it.GoldValue = goldValue;
		it.itemDescription = description; it.Icon = Tex(name); it.PickupSound = Clip("Pickup");
		Items[name] = g;
		Resources.Register(folder, g);
		return it;
	}

	static void Weapon(string folder, string name, string skill, float attack, float speed, float stamina, int goldValue)
	{
		// Every weapon made here shares one description and is a single item in the hand slot.
		Item it = NewItem(folder, name, "Weapon", "hand", 1, goldValue, "A melee weapon.");
		it.bCanAttack = true; it.Skill = skill; it.Attack = attack; it.stat_attackSpeed = speed; it.stat_attackCost_stamina = stamina;
	}

	// A thing to walk into; a loot drop gets a body and a tall trigger, since it appears above the ground.
	static GameObject Pickup(GameObject g, GameObject item, bool loot)
	{
		// The sprite is named after the item prefab, which for NewItem's items is also the item's
		// name.
		g.tag = "Pickup";
		Sprite(g, item.name);
		if (loot)
		{
			// A loot drop gets a 3 by 12 by 3 trigger box and a body so overlaps register where it
			// lands.
			Box(g, new Vector3(3f, 12f, 3f), true);
			Body(g, false);
		}
		else Ball(g, 0.75f, true);
		Item_pickup p = Add<Item_pickup>(g);
		p.myItem = item;
		p.soundFX_pickupSound = Clip("Pickup");
		return g;
	}

	static T NewSpell<T>(GameObject g, string name, string magic, float mana, int goldValue, string description, Action<T> set) where T : Spell
	{
		// Common fields are set first and the callback last, so a spell can override any of them,
		// CastSpeed included.
		T s = Add<T>(g);
		s.SpellName = name; s.MagicType = magic; s.ManaCost = mana; s.GoldValue = goldValue; s.SpellDescription = description;
		// Every spell shares the same cast and effect particles.
		s.CastSpeed = 0.5f; s.Icon = Tex(name); s.FX_spellCast = fxCast; s.FX_spellEffect = fxHeal; s.PlayerSpell = true;
		set(s);
		return s;
	}

	static Spell Heal(GameObject g)
	{
		return NewSpell<Spell>(g, "Heal", "healingMagic", 10, 50, "Mends wounds.", s => { s.bHealSpell = true; s.HealAmount = 10; });
	}

	static void Register(Spell s)
	{
		// Keyed by SpellName, so the object named "Stone Wall Spell" is stored under "Stone Wall".
		Spells[s.SpellName] = s.gameObject;
		Resources.Register("Spells", s.gameObject);
	}

	// A creature: a kinematic body (knocks would slide it forever), a trigger it hits with, a sprite child,
	// and a loot container that EnemyAI opens on its corpse.
	static EnemyAI Enemy(GameObject g, string name, int health, int damage, float eyesight)
	{
		// Every creature is tagged Enemy here; the wolf is retagged after this returns.
		g.tag = "Enemy";
		Body(g, true);
		Ball(g, 1.5f, true);
		Add<AudioSource>(g);
		// The sprite sits on a child, and its renderer and animator are handed to the AI.
		GameObject look = Child(g, name + " Sprite", Vector3.zero);
		Sprite(look, name);
		TextureAnimation1x2 anim = Add<TextureAnimation1x2>(look);
		EnemyAI ai = Add<EnemyAI>(g);
		ai.enemyName = name; ai.Level = 1; ai.exp = 10; ai.coins = 5;
		ai.health = health; ai.healthMax = health; ai.damage = damage; ai.AttackSpeed = 1;
		// These values are shared by every creature; callers change speed, experience and ranged
		// attacks after the return.
		ai.bAgressive = true; ai.bDoesDamage = true; ai.bPersistent = true;
		ai.moveSpeed = 2; ai.moveSpeed_original = 2; ai.EyesightDistance = eyesight; ai.AttackAnimReach = 1.5f;
		ai.myRenderer = look.GetComponent<MeshRenderer>(); ai.TextureAnimator = anim;
		ai.FX_damageRecieved = fxBlood; ai.CoinItemPrefab = gold;
		ai.SoundFX_DamageClips = new[] { Clip(name + " hurt") };
		// The corpse container starts disabled, with one empty slot.
		ColliderTriggerContainer loot = Add<ColliderTriggerContainer>(g);
		loot.enabled = false;
		loot.Inventory = new GameObject[1]; // slot 0 takes the coins when it dies
		return ai;
	}

	// ---- the hero: the prefab New Game spawns and the player of scenes 1 and 2 are built alike ----

	// The prefab has stat points to hand out in character creation; the recipe book (live objects that look
	// for "AvatarContainer" when they start) is the world's, so the world player gets it.
	static GameObject Player(GameObject root, int statPoints, GameObject[] recipes)
	{
		root.tag = "Player";
		CharacterController cc = Add<CharacterController>(root);
		Add<AudioSource>(root);
		Controls c = Add<Controls>(root);
		TextWindow tw = Add<TextWindow>(root);
		SaveController save = Add<SaveController>(root);
		// The flip component gets the sprite child through avatarSprite further down.
		AnimationController flip = Add<AnimationController>(root);

		GameObject mesh = Child(root, "AvatarMesh", Vector3.zero);
		Sprite(mesh, "Hero");
		Add<TextureAnimation1x2>(mesh);
		// Only the head attachment's renderer starts enabled.
		c.HeadAttachment = Attachment(mesh, "HeadAttachment", true);
		c.ClothingAttachment = Attachment(mesh, "ClothingAttachment", false);
		c.WeaponAttachment = Attachment(mesh, "WeaponAttachment", false);

		// The camera rides above the hero looking down; the map camera is off until "Map".
		GameObject cam = Child(root, "Main Camera", new Vector3(0, 30, 0));
		// The same downward rotation the title camera uses, 30 units above the hero.
		cam.transform.localEulerAngles = new Vector3(90, 180, 0);
		Camera camera = Add<Camera>(cam);
		camera.isOrthoGraphic = true;
		// The map camera sits higher, at 80, and sees a wider area with a size of 60.
		GameObject map = Child(root, "MapCamera", new Vector3(0, 80, 0));
		map.transform.localEulerAngles = new Vector3(90, 180, 0);
		Camera mapCamera = Add<Camera>(map);
		mapCamera.isOrthoGraphic = true;
		mapCamera.orthographicSize = 60;
		map.SetActive(false);

		// The four swings: screen right is -x, up is -z.
		c.rightCollider = Swing(root, "AttackRight", new Vector3(-1.6f, 0, 0));
		c.leftCollider = Swing(root, "AttackLeft", new Vector3(1.6f, 0, 0));
		c.upCollider = Swing(root, "AttackUp", new Vector3(0, 0, -1.6f));
		c.downCollider = Swing(root, "AttackDown", new Vector3(0, 0, 1.6f));

		// One unit below the hero, with its own sound, particles and step script.
		GameObject steps = Child(root, "Footsteps", new Vector3(0, -1, 0));
		Add<AudioSource>(steps).clip = Clip("Footsteps");
		Add<ParticleSystem>(steps);
		Add<Footsteps>(steps);

		// The known spell is a part of the hero, so it is live with it.
		Spell heal = Heal(Child(root, "Heal", Vector3.zero));
		// The spellbook holds only this child, and the first quick spell points at the same Heal.
		c.SpellBook = new[] { heal.gameObject };
		c.QuickSpell1 = heal;

		// Empty for the prefab; the world player gets three recipes.
		c.Recipebook = recipes;
		c.StatPoints = statPoints;
		c.SaveControls = save;
		c.controller = cc;
		c.cam = camera;
		c.MapCam = map;
		c.meshObject = mesh;
		c.HairObject = hairs[0];
		c.PlayerPortrait = portraits[0];
		c.GraveStone = grave;
		c.FX_damageRecieved = fxBlood;
		c.FX_levelUp = fxLevelUp;
		c.FX_spellCast = fxCast;
		c.Explosion = burst;
		c.MagicBolt = bolt;
		// The HUD's icon buttons have no text; their icons are named so a listing of the screen tells them apart.
		c.Icon_Spellbook = Tex("Spellbook icon"); c.Icon_Skills = Tex("Skills icon"); c.Icon_Inventory = Tex("Inventory icon");
		c.Icon_Options = Tex("Options icon"); c.Icon_Help = Tex("Help icon"); c.Icon_Map = Tex("Map icon");
		// All three pools start at 150.
		c.health = 150;
		c.mana = 150;
		c.stat_stamina_current = 150;
		c.skill_Eating = 1; // food and potions restore effect * skill_Eating + 1 (Item.Consume)
		c.MainHelpText = "Move: Horizontal/Vertical. Sprint: Sprint. Attack or cast: Fire1. Talk, open, use: Activate.\n"
			+ "Windows: Inventory, Spellbook, Skills, Journal, Options, Help, Map; c = level up; Fire3 closes them all.\n"
			+ "Quick spells: hotkey_1..hotkey_7. Potions: hotkey_f1, hotkey_f2.";
		tw.TypingSpeed = 0.03f;
		// The same hair and portrait arrays the title's SaveController gets.
		save.HairChoices = hairs;
		save.PortraitChoices = portraits;
		flip.avatarSprite = mesh;
		return root;
	}

	static GameObject Attachment(GameObject mesh, string name, bool shown)
	{
		// Raised 0.01 above the body sprite.
		GameObject g = Child(mesh, name, new Vector3(0, 0.01f, 0));
		Sprite(g, name);
		g.GetComponent<MeshRenderer>().enabled = shown;
		Add<TextureAnimation1x2>(g);
		return g;
	}

	// Off until a swing; a kinematic body, so its trigger meets things that have none (rocks, bushes).
	static GameObject Swing(GameObject root, string name, Vector3 local)
	{
		// Each swing starts inactive, a kinematic trigger box 2 units wide.
		GameObject g = Child(root, name, local);
		g.tag = "PlayerProjectile";
		Box(g, new Vector3(2, 2, 2), true);
		Body(g, true);
		Add<AttackCollider>(g).PlayerOwned = true;
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// The tuples split into two parallel arrays in the same order: (Agrimony, 2) gives Ingredients
	/// [Agrimony] and IngredientsAmount [2].
	/// </summary>
	static GameObject Recipe(GameObject book, string name, string skill, int required, GameObject crafted, params (GameObject item, int amount)[] ingredients)
	{
		GameObject g = Child(book, name, Vector3.zero);
		Recipe r = Add<Recipe>(g);
		r.RecipeName = name; r.AssociatedSkill = skill; r.AssociatedSkill_req = required; r.CraftedItem = crafted;
		r.Ingredients = ingredients.Select(i => i.item).ToArray();
		r.IngredientsAmount = ingredients.Select(i => i.amount).ToArray();
		r.Sound_Working = Clip("Hammering");
		return g;
	}

	// ---- scene 0: the title ----

	static void Title()
	{
		// The title camera uses the same downward rotation and orthographic view as the hero's.
		Camera camera = Add<Camera>(Obj("Main Camera", new Vector3(0, 10, 0)));
		camera.transform.localEulerAngles = new Vector3(90, 180, 0);
		camera.isOrthoGraphic = true;
		Ground("Floor", new Vector3(0, -5, 0), new Vector3(40, 10, 40));
		// The creation spot and the egg share one position.
		GameObject spot = Obj("CharCreationSpot", new Vector3(0, 1, 0));
		GameObject egg = Obj("Egg", new Vector3(0, 1, 0));
		Sprite(egg, "Egg");
		GameObject hover = Obj("ButtonSound", Vector3.zero);
		Add<AudioSource>(hover);

		GameObject menu = Obj("TitleMenu", Vector3.zero);
		Add<AudioSource>(menu);
		SaveController save = Add<SaveController>(menu);
		save.HairChoices = hairs;
		save.PortraitChoices = portraits;
		Add<TitleScreenScript>(menu).MyCam = camera;
		TitleMenu t = Add<TitleMenu>(menu);
		t.SaveControls = save;
		t.buttonSoundObject = hover;
		t.Egg = egg;
		t.Material_EggCracked = Mat("Egg (cracked)");
		t.FX_Spawn = fxSpawn;
		t.PlayerPrefab = PlayerPrefab;
		t.CharCreationSpot = spot;
		t.ItemPrefab_Robe = Items["Robe"];
		t.ProfileChoices = portraits;
		t.HairChoices = hairs;
		t.ScribesDesk = Tex("Scribe's Desk");
		t.soundFX_roar = Clip("Roar");
		t.sound_buttonHover = Clip("Button hover");
		// The hover areas the inspector sets: the buttons' own rects (TitleMenu.Update places the buttons).
		t.newGameButtonHoverRect = new Rect(Screen.width / 2 - 48, Screen.height / 2 + 164, 96, 48);
		t.continueButtonHoverRect = new Rect(Screen.width / 2 - 40, Screen.height / 2 + 212, 80, 48);
	}

	// ---- scene 3: the end ----

	static void End()
	{
		// The end scene is only a camera and the credits script.
		Add<Camera>(Obj("Main Camera", new Vector3(0, 10, 0))).isOrthoGraphic = true;
		GameObject g = Obj("EndGameScreen", Vector3.zero);
		Add<AudioSource>(g);
		EndGameScreen e = Add<EndGameScreen>(g);
		e.Credits = "FAFNIR, NIDHOGGR and JORMUNGAND are slain. Karn is free.\n\nThanks for playing.";
		e.soundFX_roar = Clip("Roar");
	}

	// ---- scenes 1 and 2: the world ----

	static void World(int level)
	{
		// The ground under the line, and docks under the travel map's fixed landing spots (y 2103).
		Ground("Ground", new Vector3(-150, -5, -300), new Vector3(1000, 10, 1000));
		// Each dock is 2 high, with its top at y = 2102.
		Ground("Karn Dock", new Vector3(173, 2101, -279), new Vector3(20, 2, 20));
		Ground("Orecian Dock", new Vector3(206, 2101, -613), new Vector3(20, 2, 20));

		GameObject sun = Obj("Sun", new Vector3(0, 50, 0));
		Add<Light>(sun).intensity = 1;
		SunTime clock = Add<SunTime>(sun);
		// The sun's clock starts at these fields' values.
		clock.Years = 812; clock.Months = 4; clock.Days = 1; clock.Hours = 9;
		GameObject music = Obj("LevelMusic", Vector3.zero);
		AudioSource tune = Add<AudioSource>(music);
		// Level 2 gets the coast theme; every other world level gets the Karn theme.
		tune.clip = Clip(level == 2 ? "Orecian Coast Theme" : "Karn Theme");
		tune.loop = true;
		tune.Play();
		GameObject rain = Obj("AvatarRain", new Vector3(0, 20, 0));
		Add<ParticleSystem>(rain);
		Add<AudioSource>(rain).clip = Clip("Rain");
		Add<FramesPerSecond>(Obj("FPS Counter", Vector3.zero));

		// The recipes are children of this root object, not of the player.
		GameObject book = Obj("Recipe Book", Vector3.zero);
		// The world player is built like the prefab, but at PlayerStart with 0 stat points and the
		// three recipes.
		GameObject avatar = Player(Obj("AvatarContainer", PlayerStart), 0, new[] {
			Recipe(book, "Healing Draught", "HandyCraft", 0, Items["Health Potion"], (Items["Agrimony"], 2)),
			Recipe(book, "Berry Bread", "HandyCraft", 0, Items["Bread"], (Items["Berries"], 1)),
			Recipe(book, "Forge Iron Helm", "Blacksmith", 5, Items["Iron Helm"], (Items["Iron Ore"], 3)),
		});
		// The first resurrection point lies next to the start.
		Obj("RessurectSpot", At(1), "RessurectSpot");

		// By the start: a flickering torch and a turning windmill.
		GameObject torch = Obj("Torch", new Vector3(-4, 3, 6));
		// The light is added here and handed to its controller, which varies it between 1 and 3.
		LightController tl = Add<LightController>(torch);
		tl.LightComponent = Add<Light>(torch);
		tl.LightComponent.intensity = 2; tl.bFlickering = true; tl.bFlickeringAmount = 0.3f; tl.maxIntensity = 3; tl.minIntensity = 1;
		GameObject mill = Obj("Windmill", new Vector3(-6, 2, 4));
		Sprite(mill, "Windmill");
		Add<RotateObject>(mill).rotateSpeed = 45;

		// The sign (freezes the walker until "Okay"), coins, then the pickups.
		GameObject sign = Obj("Signpost", At(-8));
		Sprite(sign, "Signpost");
		Box(sign, new Vector3(2, 2, 2), true);
		Add<AudioSource>(sign);
		ColliderTriggerText st = Add<ColliderTriggerText>(sign);
		st.title = "Signpost"; st.bOneTime = true; st.TypingSpeed = 0.05f;
		st.text = "Karn Road. East: the Elder's green, the market, the inn. Beware the slimes beyond the gate.";

		// Coins have no Item component, only a tag and a trigger sphere.
		Coin("Coin", At(-12), "Coin");
		Coin("Ten Coins", At(-14), "CoinTen");
		Coin("Hundred Coins", At(-16), "CoinHundo");
		string[] loot = { "Iron Sword", "Hunting Bow", "Arrows", "Oak Staff", "Lockpicks", "Agrimony", "Pearl", "Miner's Maul", "Woodcutter's Axe", "Tome of Karn" };
		// Pickups are 4 units apart from x = -20, so the tenth, the Tome, lies at -56, just before
		// the potion at -60.
		for (int i = 0; i < loot.Length; i++) Pickup(Obj(loot[i] + " (pickup)", At(-20 - 4 * i)), Items[loot[i]], false);

		GameObject potion = Obj("Red Potion", At(-60));
		Sprite(potion, "Red Potion");
		// The trigger sits on a child of the potion sprite.
		GameObject sip = Child(potion, "PotionTrigger", Vector3.zero);
		Ball(sip, 0.75f, true);
		Potion_health ph = Add<Potion_health>(sip);
		ph.healthAmount = 50; ph.manaAmount = 25;

		// South of the potion, off the line: the lake (drowns whoever walks in).
		GameObject lake = Obj("Lake", new Vector3(-60, 0.5f, 24));
		Sprite(lake, "Water");
		Box(lake, new Vector3(8, 2, 6), true);
		Add<WaterZone>(lake);
		GameObject eel = Child(lake, "Eel", new Vector3(0, 0.5f, 0));
		Sprite(eel, "Eel");
		Motion_Snaking swim = Add<Motion_Snaking>(eel);
		swim.speed = 2; swim.max = 2;

		GameObject brann = Obj("Brann", At(-84), "NPC");
		Sprite(brann, "Brann");
		Ball(brann, 2.5f, true);
		Add<AudioSource>(brann);
		Vendor v = Add<Vendor>(brann);
		v.myName = "Brann"; v.myMerchantType = "Merchant"; v.myGreeting = "Finest wares in all of Karn!";
		v.MyPortrait = Tex("Brann"); v.player = avatar; v.bHasEverything = true; v.VendorGold = 2000;
		// The open-vendor action sits on Brann, and Elder gets it for one of its dialogue nodes.
		Elder(Add<ChatNodeAction_openVendor>(brann));

		GameObject ilsa = Obj("Ilsa", At(-92), "NPC");
		Sprite(ilsa, "Ilsa");
		Ball(ilsa, 2.5f, true);
		Add<AudioSource>(ilsa);
		VendorSpells vs = Add<VendorSpells>(ilsa);
		vs.myName = "Ilsa"; vs.myMerchantType = "Spell Merchant"; vs.myGreeting = "Magic, for those who can pay.";
		// Ilsa stocks every registered spell prefab, Heal included.
		vs.MyPortrait = Tex("Ilsa"); vs.player = avatar; vs.VendorGold = 5000; vs.Stock = Spells.Values.ToArray();

		GameObject bed = Obj("Bed", At(-100));
		Sprite(bed, "Bed");
		Box(bed, new Vector3(3, 2, 3), true);
		Add<Bed>(bed).BedTexture = Tex("Bed");

		Chest("Chest", At(-108), "Old Chest", false, Items["Tome of Karn"], Items["Pearl"]);
		Chest("Locked Chest", At(-116), "Locked Chest", true, Items["Iron Helm"], Items["Mana Potion"]);

		// The gate (locked) and its pair in the grove to the north.
		GameObject gate = Obj("Gate", At(-124)), grove = Obj("Grove Gate", At(-124, -40));
		// The pads point at each other; only the road side starts locked.
		Pad(gate, grove, true, "The Grove", "Grove Theme");
		Pad(grove, gate, false, "Karn Road", "Karn Theme");
		GameObject crystal = Obj("Crystal", new Vector3(-124, 3, -46));
		Sprite(crystal, "Crystal");
		LightController cl = Add<LightController>(crystal);
		cl.LightComponent = Add<Light>(crystal);
		cl.bPulsing = true; cl.bRainbow = true; cl.PulseSpeed = 1; cl.maxIntensity = 3; cl.minIntensity = 0.5f;
		GameObject firefly = Obj("Firefly", new Vector3(-121, 3, -46));
		Sprite(firefly, "Firefly");
		RotateObject orbit = Add<RotateObject>(firefly);
		// The firefly starts 3 units from the crystal, the same as its orbit radius.
		orbit.rotateSpeed = 60; orbit.Orbit_Center = crystal.transform; orbit.Orbit_Radius = 3;

		// Resources just north of the line (face up and swing): ore to mine with the maul, a bush to pick, a tree to chop.
		Resource("Ore Rock", new Vector3(-132, 1, 7.5f), "Mining", 3, oreLoot);
		Resource("Berry Bush", new Vector3(-138, 1, 7.5f), "Harvesting", 2, berryLoot);
		Resource("Tree", new Vector3(-128, 1, 7.5f), "Lumberjacking", 2, logLoot);

		// The hostile end of the road.
		GameObject snail = Obj("Slime", At(-150));
		EnemyAI snailAI = Enemy(snail, "Slime", 30, 4, 8);
		snailAI.moveSpeed = 1;
		SnailSlime trail = Add<SnailSlime>(snail);
		trail.SlimeObject = slimeTrail; trail.SlimeTick = 2; trail.MyAI = snailAI;
		Enemy(Obj("Slime", At(-160)), "Slime", 30, 4, 8).moveSpeed = 1;

		GameObject nest = Obj("Slime Nest", At(-172, 4));
		EnemySpawn spawn = Add<EnemySpawn>(nest);
		// Two slimes spawn within 10 units, at most 2 over its whole life.
		spawn.enemy = SlimePrefab; spawn.amount = 2; spawn.triggerDist = 10; spawn.SpawnLoopDelay = 30; spawn.MaxLifeTimeSpawns = 2;
		spawn.FX_Spawn = fxSpawn; spawn.myGizmo = "spawner";

		GameObject blob = Obj("Blob", At(-185));
		// A speed of 0 keeps the blob in place while it shoots.
		Enemy(blob, "Blob", 40, 5, 12).moveSpeed = 0;
		Blob shooter = Add<Blob>(blob);
		shooter.projectile = blobSpit; shooter.ProjectileTick = 2; shooter.abilityEffect = fxHit;
		EnemyAI spitter = Enemy(Obj("Spitter", At(-200)), "Spitter", 35, 3, 12);
		// The spitter's 6-unit reach lets it attack from range.
		spitter.bTickProjectile = true; spitter.projectile = venomSpit; spitter.ProjectileTick = 3; spitter.AttackAnimReach = 6;

		GameObject turret = Obj("Turret", At(-215));
		Sprite(turret, "Turret");
		RotatingProjectileTurret rt = Add<RotatingProjectileTurret>(turret);
		rt.Projectile = homingOrb; rt.Projectile_tick = 1.5f; rt.Projectile_speed = 5;

		// A second resurrection point sits just before the bosses.
		Obj("RessurectSpot", At(-228), "RessurectSpot");

		// Each boss gives 100 experience instead of the usual 10.
		Enemy(Obj("FAFNIR", At(-240)), "FAFNIR", 100, 8, 10).exp = 100;
		GameObject nid = Obj("NIDHOGGR", At(-260));
		Enemy(nid, "NIDHOGGR", 100, 8, 10).exp = 100;
		// NIDHOGGR adds a ring of 6 nodes at radius 4.
		BossSequence_ExplodingRing ring = Add<BossSequence_ExplodingRing>(nid);
		ring.NumNodes = 6; ring.NodePrefab = ringNode; ring.RingRadius = 4; ring.RingSpeed = 90; ring.RingTimer = 4; ring.bShootNodes = true;
		EnemyAI jor = Enemy(Obj("JORMUNGAND", At(-280)), "JORMUNGAND", 100, 8, 10);
		jor.exp = 100; jor.bTickProjectile = true; jor.projectile = homingOrb; jor.ProjectileTick = 3; jor.AttackAnimReach = 4;
	}

	static void Coin(string name, Vector3 at, string tag)
	{
		GameObject g = Obj(name, at, tag);
		Sprite(g, name);
		Ball(g, 0.5f, true);
	}

	// The Elder: a dialogue tree whose nodes fire every dialogue action, a quest to give, a path to walk.
	static void Elder(ChatNodeAction openShop)
	{
		// The Elder stands 3 units north of the line.
		GameObject npc = Obj("Elder Maren", new Vector3(-70, 1, 7), "NPC");
		Sprite(npc, "Elder Maren");
		Add<CharacterController>(npc);
		Ball(npc, 4, true);
		Add<AudioSource>(npc);
		GameObject mark = Child(npc, "ExclamationMark", new Vector3(0, 2, 0));
		Sprite(mark, "!");
		GameObject eyes = Child(npc, "MyEyes", Vector3.zero);

		GameObject quest = Obj("Quest: Slime Trouble", At(-70, 4));
		Add<AudioSource>(quest);
		Quest q = Add<Quest>(quest);
		q.QuestName = "Slime Trouble"; q.bQuestType_kill = true; q.KillType = "Slime"; q.KillGoal = 2;
		q.RewardGold = 25; q.RewardInventory = new[] { Items["Mana Potion"], Items["Iron Helm"] };
		// The quest object starts inactive and is handed to the start action.
		quest.SetActive(false);
		GameObject barricade = Obj("Barricade", new Vector3(-78, 1, 3));
		Sprite(barricade, "Barricade");
		GameObject next = Obj("Find Astyon", new Vector3(-80, 1, 2));
		Add<QuestFindAstyon>(next);
		// The next quest starts inactive and is handed to the path walk.
		next.SetActive(false);

		ChatNodeAction_startQuest start = Add<ChatNodeAction_startQuest>(npc);
		start.QuestObject = quest;
		ChatNodeAction_questReward reward = Add<ChatNodeAction_questReward>(npc);
		reward.QuestReward_Gold = 100; reward.QuestReward_items = new[] { Items["Health Potion"] };
		ChatNodeAction_healPlayer heal = Add<ChatNodeAction_healPlayer>(npc);
		ChatNodeAction_ChronomancerSaveGame save = Add<ChatNodeAction_ChronomancerSaveGame>(npc);
		ChatNodeAction_PathWalk walk = Add<ChatNodeAction_PathWalk>(npc);
		walk.WalkSpeed = 4; walk.MyEyes = eyes; walk.deleteObject = barricade; walk.NextQuestObject = next;
		// The path nodes are bare objects that only give positions.
		walk.PathNodes = new[] { Obj("Path 1", new Vector3(-70, 1, 2)), Obj("Path 2", new Vector3(-76, 1, 2)) };
		ChatNodeAction_NPC_exits exits = Add<ChatNodeAction_NPC_exits>(npc);
		TravelWindow travel = Add<TravelWindow>(npc);
		travel.MapRect = new Rect(100, 50, 560, 560); travel.WorldMapTexture = Tex("World Map"); travel.soundFX_ShipBell = Clip("Ship bell");

		// Nodes are built leaves first, since each node holds the nodes its answers lead to; "bye"
		// has no action and no answers.
		ChatNode bye = Node("Safe travels.", null);
		ChatNode leave = Node("I must go now. Farewell, traveller!", exits);
		ChatNode path = Node("Follow me, I will clear the old barricade from the road.", walk, ("Goodbye.", leave));
		ChatNode paid = Node("The slimes are gone? Here is your reward.", reward, ("Can you open the old road?", path), ("Goodbye.", leave));
		ChatNode task = Node("Slimes plague the road east. Slay two of them and come back to me.", start, ("I have slain them.", paid), ("I will be back.", bye));
		ChatNode map = Node("Where would you like to sail?", travel);
		ChatNode shop = Node("Brann the merchant will show you his wares.", openShop);
		ChatNode record = Node("Your deeds are written in the book of time.", save, ("Show me the merchant's wares.", shop), ("Show me the sea roads.", map));
		ChatNode mend = Node("Your wounds are closed.", heal, ("Record my deeds.", record), ("Show me the sea roads.", map));
		ChatNode help = Node("I can mend your wounds, record your deeds or show you the sea roads.", null, ("Heal me.", mend), ("Record my deeds.", record));
		// The root is the only entry in textArray, so every conversation begins here.
		ChatNode root = Node("Welcome to Karn, traveller. I am Elder Maren.", null, ("Is there work for me?", task), ("What can you do for me?", help));

		NPC n = Add<NPC>(npc);
		n.myName = "Elder Maren"; n.textArray = new[] { root };
		n.myProfilePicture = Tex("Elder Maren"); n.myProfilePicture2 = Tex("Elder Maren (smiling)");
		n.ExclamationMark = mark; n.voicePitch = 1.2f; n.voiceSpeed = 1;
		n.OverHeadMessages = new[] { "Greetings, traveller.", "Slimes plague the road east.", "Rest at the inn's bed." };
	}

	static ChatNode Node(string line, ChatNodeAction action, params (string answer, ChatNode next)[] answers)
	{
		// Answers split into two parallel arrays in the same order; with no answers both arrays
		// are empty.
		return new ChatNode
		{
			chatContent = line,
			triggerScript = action,
			chatResponse_Player = answers.Select(a => a.answer).ToArray(),
			chatResponses = answers.Select(a => a.next).ToArray(),
		};
	}

	static void Chest(string name, Vector3 at, string title, bool locked, params GameObject[] contents)
	{
		GameObject g = Obj(name, at);
		Sprite(g, name);
		Box(g, new Vector3(3, 2, 3), true);
		Add<AudioSource>(g);
		ColliderTriggerContainer c = Add<ColliderTriggerContainer>(g);
		// Three failed picks are allowed, and the open material replaces the sprite's on opening.
		c.containerName = title; c.Inventory = contents; c.bLocked = locked; c.MaxPickFails = 3;
		c.OpenedMaterial = Mat(name + " (open)"); c.MyRenderer = g.GetComponent<MeshRenderer>();
	}

	static void Pad(GameObject g, GameObject other, bool locked, string zone, string tune)
	{
		Sprite(g, g.name);
		Box(g, new Vector3(2, 2, 2), true);
		Add<AudioSource>(g);
		ZonePad z = Add<ZonePad>(g);
		// containerName is the pad's own object name.
		z.zonePad = other; z.bLocked = locked; z.MaxPickFails = 3; z.NewZoneName = zone; z.containerName = g.name;
		z.bMusicChange = true; z.musicNew = Clip(tune); z.OpenedMaterial = Mat(g.name + " (open)"); z.MyRenderer = g.GetComponent<MeshRenderer>();
	}

	static void Resource(string name, Vector3 at, string skill, int health, GameObject loot)
	{
		GameObject g = Obj(name, at);
		Sprite(g, name);
		Box(g, new Vector3(2, 2, 2), false);
		Damageable d = Add<Damageable>(g);
		// The single loot prefab is the resource's only drop.
		d.health = health; d.AssociatedSkill = skill; d.Lewt = new[] { loot }; d.FX_Death = fxDust; d.FX_Impact = fxHit;
	}
}
