using UnityEngine;

/// <summary>
/// 効果音
/// </summary>
public class SoundController : MonoBehaviour {
	
	public static SoundController sInstance;
	
	/// <summary>
	/// チャンネルごとの AudioSource
	/// </summary>
	public AudioSource[] Channels;
	
	/// <summary>
	/// SEClips の順のクリップ
	/// </summary>
	public AudioClip[] Clips;
	
	void Awake(){
		sInstance = this;
	}
	
	/// <summary>
	/// チャンネルで効果音を鳴らす
	/// </summary>
	public static void PlaySE(SEClips clip, int channel)
	{
		sInstance.Channels[channel].PlayOneShot(sInstance.Clips[(int)clip]);
	}
}
