/*
 * Drives the game's audio through four kinds of source held in shared statics: the music source,
 * the comment (voice) source, the bonus source and a pool of 16 sources placed at a position.
 * PlayMusic stores the outgoing track's position in MusicTime before switching.
 * PlayMusic(MUSIC_none) only raises MusicFadeOut, and MusicManager, run every frame, carries out
 * that fade and halves the music while a comment plays. Pool sounds go to the camera's position
 * when 2D, and a source taken by GetAudioChannelLocked is skipped by the pool search. Pause flags
 * let a resume restart only what the pause stopped.
 */
using UnityEngine;

public partial class GameController : MonoBehaviour
{
	// **************************
	// Music: one source, the tracks of the MUSIC enum; MusicTime keeps where each one was left
	// **************************
	AudioClip MusicClip(MUSIC m)
	{
		switch (m)
		{
			case MUSIC.MUSIC_level0: return MusicLevel0;
			case MUSIC.MUSIC_title: return MusicTitle;
			case MUSIC.MUSIC_level1: return MusicLevel1;
			case MUSIC.MUSIC_level2: return MusicLevel2;
			case MUSIC.MUSIC_level3: return MusicLevel3;
			case MUSIC.MUSIC_level2_battle: return MusicLevel2Battle;
			case MUSIC.MUSIC_level4: return MusicLevel4;
			case MUSIC.MUSIC_level5: return MusicLevel5;
			case MUSIC.MUSIC_boss: return MusicBoss;
			case MUSIC.MUSIC_intro: return MusicIntro;
			case MUSIC.MUSIC_introj: return MusicIntro;
			case MUSIC.MUSIC_gameover: return MusicGameOver;
			case MUSIC.MUSIC_stat: return MusicStat;
			case MUSIC.MUSIC_credit: return MusicCredit;
			case MUSIC.MUSIC_victory: return MusicVictory;
		}
		// MUSIC_none and any value not listed give a null clip.
		return null;
	}

	// MUSIC_none fades the current track out; level and boss tracks loop; continueFromLastTime resumes the track where it was left
	public static void PlayMusic(MUSIC music, bool continueFromLastTime)
	{
		// Only a track that is still playing has its position kept. A paused track keeps whatever
		// MusicTime already held.
		if (CurrentMusic != MUSIC.MUSIC_none && AudioSourceMusic.isPlaying)
			MusicTime[(int)CurrentMusic] = AudioSourceMusic.time;
		if (music == MUSIC.MUSIC_none)
		{
			MusicFadeOut = true;
			CurrentMusic = MUSIC.MUSIC_none;
			return;
		}
		MusicFadeOut = false;
		AudioSourceMusic.Stop();
		AudioSourceMusic.clip = GCO.MusicClip(music);
		// This relies on the enum's order: every value from MUSIC_level0 through MUSIC_boss loops
		// except the title, and everything outside that range plays once.
		AudioSourceMusic.loop = (music >= MUSIC.MUSIC_level0 && music <= MUSIC.MUSIC_boss && music != MUSIC.MUSIC_title);
		AudioSourceMusic.volume = DataOption.MusicVolume;
		AudioSourceMusic.pitch = 1f;
		AudioSourceMusic.Play();
		// The time is set after Play, and MusicTime is indexed by the enum value, so each track
		// resumes from its own slot.
		if (continueFromLastTime)
			AudioSourceMusic.time = MusicTime[(int)music];
		AudioSourceMusicPaused = false;
		CurrentMusic = music;
	}

	public static void StopMusicNow()
	{
		if (CurrentMusic != MUSIC.MUSIC_none)
			MusicTime[(int)CurrentMusic] = AudioSourceMusic.time;
		AudioSourceMusic.Stop();
		AudioSourceMusicPaused = false;
		MusicFadeOut = false;
		CurrentMusic = MUSIC.MUSIC_none;
	}

	public static bool IsMusicPlaying()
	{
		return AudioSourceMusic.isPlaying || AudioSourceMusicPaused;
	}

	public static void PauseUnpauseMUSIC(bool pause)
	{
		if (pause && AudioSourceMusic.isPlaying)
		{
			AudioSourceMusic.Pause();
			AudioSourceMusicPaused = true;
		}
		if (!pause && AudioSourceMusicPaused)
		{
			AudioSourceMusic.Play();
			AudioSourceMusicPaused = false;
		}
	}

	public static void UpdateMusicVolume()
	{
		if (!MusicFadeOut)
			AudioSourceMusic.volume = DataOption.MusicVolume * (MusicHalfVolume ? 0.5f : 1f);
	}

	// every frame: the fade out, and the music lowered while a comment speaks
	void MusicManager()
	{
		if (MusicFadeOut)
		{
			// The volume drops by MusicVolume each second, so a track at full option volume fades
			// in about one second. At half volume, during a comment, it fades in about half a
			// second.
			AudioSourceMusic.volume -= DeltaTimeFloatReal * DataOption.MusicVolume;
			if (AudioSourceMusic.volume <= 0f)
			{
				AudioSourceMusic.Stop();
				AudioSourceMusicPaused = false;
				MusicFadeOut = false;
			}
			return;
		}
		// This is recomputed every frame, so the music returns to full volume on the first frame
		// after the comment ends.
		MusicHalfVolume = AudioSourceComment.isPlaying;
		UpdateMusicVolume();
	}

	// **************************
	// Voices and bonus sounds have their own sources
	// **************************
	public static void PlayComment(AudioClip clip)
	{
		PlayComment(clip, 1f);
	}

	public static void PlayComment(AudioClip clip, float volume)
	{
		AudioSourceComment.Stop();
		AudioSourceComment.clip = clip;
		AudioSourceComment.volume = volume * DataOption.SfxVolume;
		AudioSourceComment.Play();
	}

	public static bool IsPlayingComment()
	{
		return AudioSourceComment.isPlaying;
	}

	public static void StopComment()
	{
		AudioSourceComment.Stop();
	}

	public static void PlayBonus(AudioClip clip, float volume, float pitch)
	{
		AudioSourceBonus.Stop();
		AudioSourceBonus.clip = clip;
		AudioSourceBonus.volume = volume * DataOption.SfxVolume;
		AudioSourceBonus.pitch = pitch;
		AudioSourceBonus.Play();
	}

	// **************************
	// Sounds: the pool of 16 sources; a locked source belongs to whoever locked it
	// **************************
	static AudioSource PlayOnPool(int index, AudioClip clip, float volume, float pitch, Vector3 position)
	{
		AudioSource a = PoolAudioSource[index].audio;
		PoolAudioSource[index].transform.position = position;
		a.Stop();
		a.clip = clip;
		a.loop = false;
		a.volume = volume * DataOption.SfxVolume;
		a.pitch = pitch;
		a.Play();
		PoolAudioSourcePaused[index] = false;
		return a;
	}

	static int NextFreeAudioSource()
	{
		for (int n = 0; n < 16; n++)
		{
			// The & 15 wraps the index from 15 back to 0, so the search goes round-robin from the
			// source used last. The first pass wants an unlocked silent source. The second pass
			// cuts any unlocked one, and -1 comes back only when all 16 are locked.
			CurrentAudioSource = (CurrentAudioSource + 1) & 15;
			if (!PoolAudioSourceLocked[CurrentAudioSource] && !PoolAudioSource[CurrentAudioSource].audio.isPlaying)
				return CurrentAudioSource;
		}
		for (int n = 0; n < 16; n++)
		{
			CurrentAudioSource = (CurrentAudioSource + 1) & 15;
			if (!PoolAudioSourceLocked[CurrentAudioSource])
				return CurrentAudioSource;
		}
		return -1;
	}

	public static void PlayExtra3D(Vector3 position, AudioClip clip, float volume, float pitch)
	{
		int i = NextFreeAudioSource();
		if (i >= 0)
			PlayOnPool(i, clip, volume, pitch, position);
	}

	public static void PlayExtra2D(AudioClip clip, float volume, float pitch)
	{
		PlayExtra3D(TheCamera.transform.position, clip, volume, pitch);
	}

	// a numbered 2D channel: a new sound on the same channel cuts the previous one
	public static void PlayExtra2D(int channel, AudioClip clip, float volume, float pitch)
	{
		// A locked channel belongs to its owner, so the sound goes to the pool search instead of
		// cutting it.
		if (PoolAudioSourceLocked[channel & 15])
			PlayExtra2D(clip, volume, pitch);
		else
			PlayOnPool(channel & 15, clip, volume, pitch, TheCamera.transform.position);
	}

	public static void PlayUISound(AudioClip clip, float volume, float pitch)
	{
		PlayExtra2D(clip, volume, pitch);
	}

	public static int GetAudioChannelLocked()
	{
		// Channels are taken from 15 downward, and only while idle. The method gives -1 when none
		// is free.
		for (int i = 15; i >= 0; i--)
		{
			if (!PoolAudioSourceLocked[i] && !PoolAudioSource[i].audio.isPlaying)
			{
				PoolAudioSourceLocked[i] = true;
				return i;
			}
		}
		return -1;
	}

	public static void PauseUnpauseSFX(bool pause)
	{
		for (int i = 0; i < 16; i++)
		{
			AudioSource a = PoolAudioSource[i].audio;
			// Only sources playing at the pause are marked, so unpausing never restarts a sound
			// that had already ended.
			if (pause && a.isPlaying)
			{
				a.Pause();
				PoolAudioSourcePaused[i] = true;
			}
			if (!pause && PoolAudioSourcePaused[i])
			{
				a.Play();
				PoolAudioSourcePaused[i] = false;
			}
		}
	}

	public static void StopAllSFX()
	{
		for (int i = 0; i < 16; i++)
		{
			PoolAudioSource[i].audio.Stop();
			PoolAudioSource[i].audio.loop = false;
			// Every lock is released here, which frees locked channels for the pool search again.
			PoolAudioSourceLocked[i] = false;
			PoolAudioSourcePaused[i] = false;
		}
		AudioSourceComment.Stop();
		AudioSourceBonus.Stop();
	}
}
