/*
 * Checks sound settings, the cycling of effect channels, music fades and per-object sound players,
 * reaching private SoundManager fields through reflection. The mute choice is checked through the
 * SoundManager flags, the listener volume, the button shown and conf.txt, both before and after a
 * restart on the same folder.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class SoundTests {
	static AudioSource[] FxChannels () {
		SoundManager manager = Game.Find<SoundManager>("Sound");
		// Reads the private array of effect sources; the chain test expects three channels, used
		// in turn.
		return (AudioSource[])typeof(SoundManager).GetField("audioFxChannels", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
	}

	[Fact]
	public void SoundButtonMutesEveryChannelAndTheChoiceOutlivesARestart () {
		Game.ToMenu();
		Assert.False(SoundManager.MuteFx || SoundManager.MuteAmbiant);
		Game.Run("click SoundButton");
		Assert.True(SoundManager.MuteFx && SoundManager.MuteAmbiant);
		Assert.True(FxChannels()[2].mute);
		Assert.Equal(0f, AudioListener.volume);
		string screen = Game.Show();
		Assert.Contains("SoundButton/SoundOff [SoundOff]", screen);
		Assert.DoesNotContain("SoundOn", screen);
		Assert.Contains("Music/MusicController: MainMenu (muted)", screen);
		Assert.Contains("soundOn\tfalse", Game.Saved("conf.txt"));

		Game.ToMenu(Game.data);
		Assert.True(SoundManager.MuteFx && SoundManager.MuteAmbiant);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("SoundButton/SoundOff [SoundOff]", Game.Show());

		Game.Run("click SoundButton");
		Assert.False(SoundManager.MuteFx || SoundManager.MuteAmbiant);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Contains("SoundButton/SoundOn [SoundOn]", Game.Show());
		Assert.Contains("soundOn\ttrue", Game.Saved("conf.txt"));
	}

	[Fact]
	public void ChainSoundsStepThroughTheirListsOverTheFxChannelsInTurn () {
		Game.ToMenu();
		Game.ToGame();
		Game.Board("--3--", "33332", "33333", "12333", "-333-");
		Game.Run("send Grid clearChain");
		AudioSource[] channels = FxChannels();
		Game.ChainOfThree();
		// Three selections land on channels 0, 1 and 2 in turn, each playing the next clip of the
		// select list, with channel 0 at half volume.
		Assert.Equal(new[] { "HexSelectSound1", "HexSelectSound2", "HexSelectSound3" }, System.Array.ConvertAll(channels, c => c.clip.name));
		Assert.Equal(0.5f, channels[0].volume);

		Game.Tap(2, 1);
		// Validation wraps back to channel 0 at full volume, and the fall and jump sounds follow
		// on channels 1 and 2 within 0.2 s.
		Assert.Equal("HexValidateSound2", channels[0].clip.name);
		Game.Run("wait 0.2");
		Assert.Equal("HexFallSound", channels[1].clip.name);
		Assert.Equal("JumpCreateSound", channels[2].clip.name);
		Assert.Equal(1f, channels[0].volume);

		SoundListLaunch validate = Game.Find<SoundListLaunch>("HexValidateSound");
		validate.PlayTrack(9);
		// Out-of-range track numbers stay within the list: 9 gives the fifth clip and -1 gives the
		// first, while the channels keep turning, 0 then 1.
		Assert.Equal("HexValidateSound5", channels[0].clip.name);
		validate.PlayTrack(-1);
		Assert.Equal("HexValidateSound1", channels[1].clip.name);

		Game.Board("--3--", "33332", "33333", "12333", "-333-");
		Game.Run("wait 1");
		Game.Tap(3, 0);
		// A new chain starts the select list over at its first clip, on the next channel in turn,
		// which is 2.
		Assert.Equal("HexSelectSound1", channels[2].clip.name);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void MusicFadesAndIsKeptSingleWhileSoundPlayersPlayById () {
		Game.ToMenu();
		MusicController music = MusicController.GetInstance();
		AudioSource source = Game.Find<AudioSource>("MusicController");
		Assert.True(source.loop);
		music.changeBasisVolume(0.4f);
		music.fadeIn();
		Game.Run("wait 0.5");
		// fadeIn rises toward the basis volume of 0.4 over about a second: near 0.2 halfway
		// through, and 0.4 after 1.1 s.
		Assert.InRange(source.volume, 0.15f, 0.25f);
		Game.Run("wait 0.6");
		Assert.Equal(0.4f, source.volume, 3);
		music.stopSound();
		Game.Run("wait 1.1");
		// stopSound fades the volume to 0 within about a second and then stops the source.
		Assert.False(source.isPlaying);
		Assert.Equal(0f, source.volume);

		SoundPlayer player = Game.Find<SoundPlayer>("MusicController");
		Assert.True(player.play("MainMenu"));
		Assert.True(player.IsPlayingClip("MainMenu"));
		Assert.False(player.play("Nope"));
		Assert.Contains("[ERR]can't find clip for id : Nope", Game.output.ToString());

		DataManager.GetInstance().LoadScene("MainMenu");
		Game.Run("wait 1");
		SoundManager.playAmbiant(new AudioClip("Rain", 60f), true);
		Game.Run("wait 3");
		Assert.Contains("Sound: Rain", Game.Show());
		AudioSource ambient = (AudioSource)typeof(SoundManager).GetField("audioAmbiant", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Game.Find<SoundManager>("Sound"));
		Assert.Equal(1f, ambient.volume);
		// Reloading the main menu keeps the one music controller instead of adding a second.
		Assert.Same(music, MusicController.GetInstance());
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Game.Show(), "MusicController: MainMenu"));

		GameObject mob = new GameObject("Mob");
		AudioSource reference = mob.AddComponent<AudioSource>();
		reference.clip = new AudioClip("Idle", 5f);
		reference.Play();
		FxController fx = mob.AddComponent<FxController>();
		fx.clipAudios = new ClipAudio[] { new ClipAudio { id = "Roar", audioClips = new AudioClip[] { new AudioClip("Roar", 2f) } } };
		fx.Init();
		fx.playMobSound("Roar", false);
		// Playing a mob sound stops the object's other playing source; stopSounds then fades the
		// controller's source to silence and mutes it.
		Assert.False(reference.isPlaying);
		Assert.Contains("Mob: Roar", Game.Show("Mob"));
		mob.SendMessage("stopSounds");
		Game.Run("wait 1.1");
		Assert.Equal(0f, fx.getAudioSource().volume, 3);
		Assert.True(fx.getAudioSource().mute);
		Assert.Empty(Player.errors);
	}
}
