using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	// Walk with the axes, sprint with "Sprint" (stamina drains, athletics rises), regeneration.
	[Fact]
	public void WalkSprintAndRegenerate()
	{
		Play.Scene(1);
		Controls p = Play.Player;
		Vector3 start = Play.Avatar.transform.position;
		Input.SetAxis("Horizontal", -1); // screen left is +x
		Play.Wait(1);
		float walked = Play.Avatar.transform.position.x - start.x;
		Assert.InRange(walked, 5.5f, 6.5f); // speed 6 a second
		Assert.Equal(start.z, Play.Avatar.transform.position.z, 3);

		float stamina = p.stat_stamina_current, x = Play.Avatar.transform.position.x;
		Input.SetButton("Sprint", true);
		Play.Wait(1);
		Assert.InRange(Play.Avatar.transform.position.x - x, 7.5f, 8.5f); // speed + 2
		Assert.True(p.stat_stamina_current < stamina);
		Assert.True(p.skill_athletics > 0);
		// Sprint held with no stamina left: at least a walk.
		p.stat_stamina_current = 0;
		x = Play.Avatar.transform.position.x;
		Play.Wait(1);
		Assert.True(Play.Avatar.transform.position.x - x > 5.5f);
		Input.SetButton("Sprint", false);
		Input.SetAxis("Horizontal", 0);

		p.health = 100; p.mana = 50; p.stat_stamina_current = 10;
		Play.Wait(2);
		Assert.InRange(p.health, 101.5f, 102.5f); // spirituality 1: one point a second
		Assert.InRange(p.mana, 51.5f, 52.5f);
		Assert.InRange(p.stat_stamina_current, 11.5f, 12.5f);
	}

	// Experience past ExperienceNextLevel levels up and opens "Level Up"; "+" spends points; "c" toggles it.
	[Fact]
	public void LevelUpOpensWindowWhosePlusButtonsSpendPoints()
	{
		Play.Scene(1);
		Controls p = Play.Player;
		Assert.Equal(17, p.ExperienceNextLevel);
		p.experience = 20;
		Play.Wait(3);
		Assert.Equal(2, p.level);
		Assert.Equal(5, p.StatPoints);
		Assert.Equal(65, p.ExperienceNextLevel);
		Assert.InRange(p.experience, 2.9f, 3f);
		Assert.True(Play.Shows("Congratulations on Level 2. You have 5 Stat points left."));
		Assert.Equal(0f, Time.timeScale);
		for (int n = 1; n <= 6; n++) Play.Click("+", n); // strength ... wisdom; the sixth finds no point left
		Assert.Equal(new[] { 2, 2, 2, 2, 2, 1 }, new[] { p.stat_strength, p.stat_dexterity, p.stat_intelligence, p.stat_spirituality, p.stat_charisma, p.stat_wisdom });
		Assert.Equal(0, p.StatPoints);
		Assert.Equal(2 * 100 + 2 * 50, p.healthMax);
		Play.Press("c");
		Play.Wait(0.1f);
		Assert.False(Play.Shows("Congratulations"));
		Assert.Equal(1f, Time.timeScale);
		Play.Press("c");
		Assert.True(Play.Shows("Congratulations on Level 2. You have 0 Stat points left."));
	}

	// The HUD windows pause the game; Options sets the volume and zoom; the Journal keeps the dialogue;
	// "Map" steps through three states; the "Console" toggle shows the log; "Fire3" closes every window.
	[Fact]
	public void HudWindowsAndFire3ClosesThemAll()
	{
		Play.Scene(1);
		Controls p = Play.Player;
		Play.WalkTo("Signpost");
		Play.Click("Okay");
		Play.WalkTo("Elder Maren", 2);
		Play.Press("Activate");
		Play.Wait(2);
		Play.Click("1) Is there work for me?");
		Play.Wait(3);
		Play.Press("Skills");
		Play.Press("Skills"); // closed by its key, play goes on
		Play.Wait(0.1f);
		Assert.Equal(1f, Time.timeScale);
		Play.Press("Journal");
		Assert.True(Play.Shows("Elder Maren: Slimes plague the road east."));
		Play.Press("Skills");
		Play.Press("Help");
		Play.Press("Options");
		Assert.True(Play.Shows("Athletics: ") && Play.Shows("Fire3 closes them all") && Play.Shows("Volume"));
		Assert.Equal(0f, Time.timeScale);
		GUI.QueueSlider(0.25f);
		Play.Click("2x Zoom View");
		Play.Wait(0.1f);
		Assert.Equal(0.25f, AudioListener.volume);
		Assert.Equal(Screen.height / 40f, p.cam.orthographicSize);
		Play.Click("1x Zoom View");
		Play.Wait(0.1f);
		Assert.Equal(Screen.height / 20f, p.cam.orthographicSize);

		Play.Press("Map");
		Assert.True(p.MapCam.activeSelf);
		Assert.Equal(new Rect(0, 0, 1, 1), p.MapCam.camera.rect);
		Play.Press("Map");
		Assert.Equal(new Rect(.8f, .8f, .2f, .2f), p.MapCam.camera.rect);
		Play.Press("Map");
		Assert.False(p.MapCam.activeSelf);

		Play.Press("Fire3");
		Play.Wait(0.1f);
		Assert.DoesNotContain(GUI.Drawn, c => c.Kind == "Window" && c.Text != "");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Play.Shows("Elder Maren: Slimes plague the road east."));
		Play.Click("Console");
		Assert.True(Play.Shows("Elder Maren: Slimes plague the road east."));
	}

	// Footsteps and dust while moving, the sprite sheet's frames and mirroring, the lights, the moving
	// scenery and the FPS counter.
	[Fact]
	public void PresentationFollowsMovementAndTime()
	{
		Play.Scene(1);
		GameObject steps = Play.Find("Footsteps"), sprite = Play.Find("AvatarMesh");
		Light torch = (Light)Play.Find("Torch").GetComponent(typeof(Light)), crystal = (Light)Play.Find("Crystal").GetComponent(typeof(Light));
		Transform mill = Play.Find("Windmill").transform, firefly = Play.Find("Firefly").transform, eel = Play.Find("Eel").transform;
		float torchWas = torch.intensity, crystalWas = crystal.intensity, eelWas = eel.localPosition.x;
		Color colourWas = crystal.color;
		Vector3 fireflyWas = firefly.position;
		Assert.False(steps.audio.isPlaying);

		Input.SetAxis("Horizontal", -1);
		var offsets = new System.Collections.Generic.HashSet<float>();
		for (int i = 0; i < 50; i++)
		{
			Play.Wait(0.02f);
			offsets.Add(Offset(sprite.renderer.material).x);
		}
		Assert.True(steps.audio.isPlaying && ((ParticleSystem)steps.GetComponent(typeof(ParticleSystem))).isPlaying);
		Assert.Equal(new[] { 0f, 0.5f }, offsets.OrderBy(o => o));
		Assert.Equal(-1f, sprite.transform.localScale.x); // facing left: mirrored
		Input.SetAxis("Horizontal", 1);
		Play.Wait(0.1f);
		Assert.Equal(1f, sprite.transform.localScale.x);
		Input.SetAxis("Horizontal", 0);
		Play.Wait(0.1f);
		Assert.False(steps.audio.isPlaying);

		Assert.NotEqual(torchWas, torch.intensity);
		Assert.NotEqual(crystalWas, crystal.intensity);
		Assert.NotEqual(colourWas, crystal.color);
		float millAt = mill.eulerAngles.z;
		Play.Wait(1);
		Assert.Equal(45f, mill.eulerAngles.z - millAt, 1); // 45 degrees a second about its own forward axis
		Assert.NotEqual(fireflyWas, firefly.position);
		Assert.NotEqual(eelWas, eel.localPosition.x);
		Assert.True(Play.Shows("50.00FPS"));
	}

	static Vector2 Offset(Material m)
	{
		return (Vector2)typeof(Material).GetMethod("GetTextureOffset", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m, new object[] { "_MainTex" });
	}
}
