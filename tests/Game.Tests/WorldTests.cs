using UnityEngine;
using Xunit;

public class WorldTests
{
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
