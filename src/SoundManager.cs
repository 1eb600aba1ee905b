/*
 * A singleton that owns one AudioSource for background music and a pool of added AudioSources for
 * sound effects. Awake caches the music source, builds a pool of seMaxNum sources and starts
 * loading the clips from Resources. The music methods swap the clip on the one shared source, so
 * only one track plays at a time. The effect methods take the first idle pooled source, and the
 * sound is skipped when every source is busy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
    /// <summary>
    /// Read once in Awake, so changing it later does not resize the pool.
    /// </summary>
    public int seMaxNum = 3; // seの最大同時再生数

    private AudioClip _system;
    private AudioClip _back;
    private AudioClip _gameClear;
    private AudioClip _gameOver;
    private AudioClip _main;
    private AudioClip _title;

    private List<AudioSource> audioSourceSEs = new List<AudioSource>(); // サウンド再生用Listの初期化

    private AudioSource audioSource;

    // debug
    public bool enableDebugMonitor = false; // true時デバッグ関数を有効化
    /// <summary>
    /// A static copy lets the static helper methods check the setting without an instance.
    /// </summary>
    private static bool _enableDebugMonitor = false; // ミュージックプレイヤー側で認識用の変数

    /// <summary>
    /// `new` hides the base Awake, so base.Awake is called explicitly to keep the base class's
    /// behavior.
    /// </summary>
    private new void Awake()
    {
        base.Awake();
        // Debug
        _enableDebugMonitor = enableDebugMonitor;
        // This must come before the pool is built: once sources are added, GetComponent could
        // return a pooled source instead of the existing one.
        audioSource = gameObject.GetComponent<AudioSource>();
        // SEをすぐに使えるように、インスタンスを作っておく
        audioSourceSEs = InstantiateAudioSourceList(seMaxNum);
        StartCoroutine(_allSoundsLoad());
    }

    /// <summary>
    /// Main, Title, GameClear, GameOver and the back button clip load synchronously. The system
    /// button clip loads asynchronously, so _system stays null until that finishes.
    /// </summary>
    private IEnumerator _allSoundsLoad() {
        // main
        _main = Resources.Load ("Sounds/BGM/Main_") as AudioClip;

        // gameClear
        _gameClear = Resources.Load ("Sounds/BGM/GameClear_") as AudioClip;

        // title
        _title = Resources.Load ("Sounds/BGM/Title_") as AudioClip;

        // gameOver
        _gameOver = Resources.Load ("Sounds/BGM/GameOver_") as AudioClip;

        // 戻る
        _back = Resources.Load ("Sounds/SE/BackButton_") as AudioClip;

        // システム
        ResourceRequest request = Resources.LoadAsync<AudioClip>("Sounds/SE/SystemButton_");
        // Yields once per frame until the asynchronous load finishes.
        while (!request.isDone) {
            yield return 0;
        }
        // The `as` cast leaves _system null if the loaded asset is not an AudioClip.
        _system = request.asset as AudioClip;
        yield return 0;
    }

    public void PlaySystemButtonSound() {
        AudioSource targetAudioSource = GetStoppedAudioSoureFromList(audioSourceSEs);
        // If every pooled source is busy, the helper returns null and this sound is dropped.
        if (targetAudioSource != null) targetAudioSource.PlayOneShot(_system);
    }

    public void PlayBackButtonSound() {
        AudioSource targetAudioSource = GetStoppedAudioSoureFromList(audioSourceSEs);
        if (targetAudioSource != null) targetAudioSource.PlayOneShot(_back);
    }

    public void PlayGameClearSound(bool flag) {
        // The clip is assigned even when stopping, so the shared source then holds this clip.
        audioSource.clip = _gameClear;
        if (flag) {
            audioSource.Play ();
        } else {
            audioSource.Stop ();
        }
    }

    public void PlayGameOverSound(bool flag) {
        audioSource.clip = _gameOver;
        if (flag) {
            audioSource.Play ();
        } else {
            audioSource.Stop ();
        }
    }

    public void PlayMainSound(bool flag) {
        audioSource.clip = _main;
        // Main and Title set looping; GameClear and GameOver leave loop as it is.
        audioSource.loop = true;
        if (flag) {
            audioSource.Play ();
        } else {
            audioSource.Stop ();
        }
    }

    public void PlayTitleSound(bool flag) {
        audioSource.clip = _title;
        audioSource.loop = true;
        if (flag) {
            audioSource.Play ();
        } else {
            audioSource.Stop ();
        }
    }

    private List<AudioSource> InstantiateAudioSourceList(int num)
    {
        List<AudioSource> list = new List<AudioSource>();
        // Creates seMaxNum sources, one for each sound effect that can play at once.
        for (int i = 0; i < num; i++)
        {
            AudioSource audioSource = gameObject.AddComponent<AudioSource>();
            // With playOnAwake off, the added sources stay silent until a Play method uses them.
            audioSource.playOnAwake = false;
            list.Add(audioSource);
        }
        return list;
    }

    // 指定したオーディオソースリストから、一番初めに見つかった再生していないオーディオソースオブジェクトを返す
    // 再生可能なオーディソースがリストにない場合はnullを返す
    private static AudioSource GetStoppedAudioSoureFromList(List<AudioSource> audioSourceList)
    {
        // Returns the first source that is not playing, or null when all of them are playing.
        AudioSource returnAS = audioSourceList.FirstOrDefault(i => !i.isPlaying);
        if (returnAS == null && _enableDebugMonitor) Debug.LogWarning("audioSourceSEの再生上限です。");
        return returnAS;
    }

    // 指定したオーディオクリップのリストから、指定するオーディオクリップ名の最初に見つかったオーディオソースオブジェクトを返す
    // 再生可能なオーディソースがリストにない場合はnullを返す
    private static AudioClip GetAudioClipFromRoadedList(string clipName, List<AudioClip> clipList)
    {
        AudioClip returnClip = clipList.Find(i => i.name == clipName);
        if (returnClip == null && _enableDebugMonitor) Debug.LogWarning("オーディオクリップ「" + clipName + "」は読み込まれていません。");
        return returnClip;
    }

    // 指定したフォルダからオーディオクリップをロードし、リストにして返す
    private List<AudioClip> LoadAudioClipsFromResourcesFolder(string path)
    {
        return Resources.LoadAll(path, typeof(AudioClip)).Cast<AudioClip>().ToList();
    }
}
