/// <summary>
/// The game's sounds, by name. The engine stand-in plays no audio, so this keeps what a player would
/// hear: the switches, the music that runs now and the last effect played.
/// </summary>
public static class SoundManager
{
	public static bool sound_on = true;
	public static bool music_on = true;
	public static string now_music = string.Empty;
	public static string last_sound = string.Empty;

	/// <summary>
	/// With sounds off, last_sound keeps its previous name rather than being cleared.
	/// </summary>
	static void PlaySound(string name)
	{
		if (sound_on)
		{
			last_sound = name;
		}
	}

	static void PlayMusic(string name)
	{
		// With music off, a play request still clears what was running, so now_music ends up
		// empty.
		now_music = music_on ? name : string.Empty;
	}

	static void StopMusic(string name)
	{
		// Clears only when the named music is the one running: StopBattleSound while main_scene
		// plays leaves it playing.
		if (now_music == name)
		{
			now_music = string.Empty;
		}
	}

	/// <summary>
	/// Scene and battle music share now_music, so starting one replaces the other.
	/// </summary>
	public static void PlayMainSceneSound() { PlayMusic("main_scene"); }
	public static void StopMainSceneSound() { StopMusic("main_scene"); }
	public static void PlayBattleSound() { PlayMusic("battle"); }
	public static void StopBattleSound() { StopMusic("battle"); }

	/// <summary>
	/// Effects only record their name in last_sound and never touch now_music.
	/// </summary>
	public static void PlayClickSound() { PlaySound("click"); }
	public static void PlayDrawMusic() { PlaySound("draw"); }
	public static void PlayPlayerLevelupMusic() { PlaySound("player_levelup"); }
	public static void PlayStarMusic() { PlaySound("star"); }
	public static void PlayVSSound() { PlaySound("vs"); }

	/// <summary>
	/// A fire and a hit effect for each attacker kind; the missile also has an open effect.
	/// </summary>
	public static void PlayTankFire() { PlaySound("tank_fire"); }
	public static void PlayTankHit() { PlaySound("tank_hit"); }
	public static void PlayHowitzerFire() { PlaySound("howitzer_fire"); }
	public static void PlayHowitzerHit() { PlaySound("howitzer_hit"); }
	public static void PlayAirecraftFire() { PlaySound("aircraft_fire"); }
	public static void PlayAirecraftHit() { PlaySound("aircraft_hit"); }
	public static void PlayRocketFire() { PlaySound("rocket_fire"); }
	public static void PlayRocketHit() { PlaySound("rocket_hit"); }
	public static void PlayMissileOpen() { PlaySound("missile_open"); }
	public static void PlayMissileFire() { PlaySound("missile_fire"); }
	public static void PlayMissileHit() { PlaySound("missile_hit"); }
	public static void PlayArtilleryFire() { PlaySound("artillery_fire"); }
	public static void PlayArtilleryHit() { PlaySound("artillery_hit"); }
}
