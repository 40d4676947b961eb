/*
 * Plays voice and effect clips on two layered AudioSources and keeps a separate BGM source, all on
 * one object made by Initialize. Initialize must run before any other method here. PlaySE loads
 * the clip by resource path onto its layer's source, cutting whatever that layer was playing.
 * SoundEnableToggle flips the on/off state and shows it on a switch sprite.
 */
using UnityEngine;

namespace com.dornetro.unityLibraries
{
	public static partial class LS
	{
		//
		// サウンド
		//
		public static class Sound
		{
			private const int SE_LAYER_COUNT = 2;		//0番はボイス、1番は効果音

			private static AudioSource[] seSources;
			private static AudioSource bgmSource;
			private static bool soundEnable = true;


			//
			// 初期化（効果音のレイヤーごととBGMにAudioSourceを用意する）
			//
			public static void Initialize()
			{
				GameObject soundObject = new GameObject("LS_Sound");

				seSources = new AudioSource[SE_LAYER_COUNT];
				for(int i = 0; i < SE_LAYER_COUNT; i++)
				{
					seSources[i] = soundObject.AddComponent<AudioSource>();
				}
				bgmSource = soundObject.AddComponent<AudioSource>();
			}


			//
			// 効果音を鳴らす（サウンドOFFなら鳴らさない）
			//
			public static void PlaySE(string path, int layer)
			{
				// The flag only blocks new effects; it neither stops a source already playing nor
				// touches the BGM source.
				if(!soundEnable) return;

				// layer must be 0 or 1, or the array index throws.
				seSources[layer].clip = Resources.Load<AudioClip>(path);
				seSources[layer].Play();
			}


			public static void StopSE(int layer)
			{
				seSources[layer].Stop();
			}


			public static bool IsPlayingSE(int layer)
			{
				return seSources[layer].isPlaying;
			}


			public static void SetBGMVolume(float volume)
			{
				bgmSource.volume = volume;
			}


			//
			// サウンドのON/OFF切り替え
			// onlyDisplay が true なら切り替えずに、スイッチの画像だけ今の状態にする
			//
			public static void SoundEnableToggle(GameObject soundSwitch, string onSpriteName, string offSpriteName, bool onlyDisplay)
			{
				// With onlyDisplay true the state stays as it is, so the switch can be redrawn to
				// match, e.g. when a screen opens.
				if(!onlyDisplay) soundEnable = !soundEnable;

				ImageUtils.ChangeSprite(soundSwitch, soundEnable ? onSpriteName : offSpriteName);
			}
		}
	}
}
