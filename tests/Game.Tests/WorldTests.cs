using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
	static TextWindow Chat { get { return (TextWindow)Play.Avatar.GetComponent(typeof(TextWindow)); } }

	// Scene 1, past the sign, beside the Elder.
	static void ToElder()
	{
		Play.Scene(1);
		Play.WalkTo("Signpost");
		Play.Click("Okay");
		Play.WalkTo("Elder Maren", 3);
	}

	// Activate beside the Elder, then the line types out.
	static void Talk()
	{
		Play.Press("Activate");
		Play.Wait(3);
	}

	static bool Has(string item) { return Play.Player.Inventory.Any(i => i && ((Item)i.GetComponent(typeof(Item))).itemName == item); }

	[Fact]
	public void TalkTypesTheLineAndFollowsTheTree()
	{
		ToElder();
		Play.Press("Activate");
		Play.Wait(0.2f);
		Assert.True(Chat.chat_active);
		Assert.StartsWith("Welc", Chat.typedText);
		Assert.True(Chat.typedText.Length < Chat.text.Length);
		Assert.False(Play.Shows("1) Is there work for me?"));
		Play.Wait(3);
		Assert.True(Play.Shows("Welcome to Karn, traveller. I am Elder Maren."));
		Assert.True(Play.Shows("1) Is there work for me?") && Play.Shows("2) What can you do for me?"));
		NPC npc = (NPC)Play.Find("Elder Maren").GetComponent(typeof(NPC));
		Assert.True(npc.OverHeadMessages.Any(m => GUI.Drawn.Any(c => c.Kind == "Box" && c.Text == m)));
		Play.Press("hotkey_2");
		Play.Wait(3);
		Assert.True(Play.Shows("I can mend your wounds, record your deeds or show you the sea roads."));
		Assert.Contains("Elder Maren: I can mend your wounds", Play.Player.Journal);
		Play.Click("3) (End)");
		Assert.False(Chat.chat_active);
		// A new talk starts again at the Elder's first line; "4) (Skip)" shows the answers at once.
		Play.Press("Activate");
		Play.Click("4) (Skip)");
		Play.Wait(0.02f);
		Assert.True(Play.Shows("1) Is there work for me?"));
		Play.Click("1) Is there work for me?");
		Play.Wait(3);
		Assert.True(Play.Shows("Slimes plague the road east."));
	}

	[Fact]
	public void DialogueActionsRunAtTheirNodes()
	{
		ToElder();
		Play.Player.health = 20;
		Talk();
		Play.Press("hotkey_2");
		Play.Wait(3);
		Play.Press("hotkey_1");
		Assert.Equal(Play.Player.healthMax, Play.Player.health);
		Play.Wait(3);
		Play.Click("1) Record my deeds.");
		Assert.Equal(1f, PlayerPrefs.GetFloat("Zone"));
		Assert.Equal(Play.Player.playerName, PlayerPrefs.GetString("PlayerName"));
		Play.Wait(3);
		Play.Click("1) Show me the merchant's wares.");
		Assert.True(((Vendor)Play.Find("Brann").GetComponent(typeof(Vendor))).bActivated);
		Assert.True(Play.Shows("Merchant Stock"));
		// The shop's "Close" leaves the game paused here (Vendor.OnGUI pauses again after its window); "Fire3" unpauses.
		Play.Click("Close");
		Play.Press("Fire3");
		Play.Click("3) (End)");

		int coins = Play.Player.coins;
		Talk();
		Play.Click("1) Is there work for me?");
		Assert.NotNull(Play.Find("Quest: Slime Trouble"));
		Play.Wait(3);
		Play.Click("1) I have slain them.");
		Assert.Equal(coins + 100, Play.Player.coins);
		Assert.True(Has("Health Potion"));
		Play.Wait(3);
		Play.Click("1) Can you open the old road?");
		Vector3 from = Play.Find("Elder Maren").transform.position;
		Play.Wait(4);
		Assert.NotEqual(from, Play.Find("Elder Maren").transform.position);
		Assert.Null(Play.Find("Barricade"));
		Assert.NotNull(Play.Find("Find Astyon"));
		// He walked off, so the talk ended; "Goodbye." where he stands now.
		Play.WalkTo("Elder Maren", 3);
		Talk();
		Play.Click("1) Is there work for me?");
		Play.Wait(3);
		Play.Click("1) I have slain them.");
		Play.Wait(3);
		Play.Click("2) Goodbye.");
		Play.Wait(0.1f);
		Assert.Null(Play.Find("Elder Maren"));
		Assert.False(Chat.chat_active);
	}

	[Fact]
	public void BedSleepSavesAndRestores()
	{
		Play.Scene(1);
		Play.WalkTo("Signpost");
		Play.Click("Okay");
		Play.WalkTo("Bed");
		Play.Player.health = 20;
		Play.Player.mana = 10;
		Play.Player.stat_stamina_current = 5;
		Play.Press("Activate");
		Play.Click("Sleep (Save & Restore)");
		Assert.Equal(Play.Player.healthMax, Play.Player.health);
		Assert.Equal(Play.Player.manaMax, Play.Player.mana);
		Assert.Equal(Play.Player.stat_stamina, Play.Player.stat_stamina_current);
		Assert.Equal(1f, PlayerPrefs.GetFloat("Zone"));
		Assert.Equal(Mathf.RoundToInt(Play.Avatar.transform.position.x), PlayerPrefs.GetFloat("LocationX"));
		Light sun = (Light)Play.Find("Sun").GetComponent(typeof(Light));
		Play.Wait(1.5f);
		Assert.True(sun.intensity < 0.5f);
		Play.Wait(3f);
		Assert.True(sun.intensity >= 1f);
	}
}
