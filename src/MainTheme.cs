/*
 * Plays level music from a shuffled playlist in which each clip appears as many times as its
 * weight. An optional random intro can play first. Update starts the next entry once the current
 * clip's length has passed in real time, and wraps to the start after the last entry. Pause events
 * change the volume, the music-stop event stops or restarts the list, and the end-of-level event
 * stops any further advancing.
 */
using System;
using System.Linq;
using UnityEngine;
using Random = System.Random;

public class MainTheme: MonoBehaviour
{
    public AudioClip[] musicClips = new AudioClip[3];
    public bool useIntro;
    public AudioClip[] introClip; 
    public int[] weight = new int[3];

    private bool _startOver = true;
    private float _mainThemeVolume = .3f;
    
    /// <summary>
    /// Holds clip indices into musicClips, one slot per unit of weight, shuffled once in Awake.
    /// </summary>
    private int[] _trackList;
    private float _pausedVolume;
    private float _currentVolume;
    
    private AudioSource _source;
    private float _audioStartTime;
    /// <summary>
    /// Position in _trackList of the playing entry. It is -1 while the intro plays or just after
    /// the last entry, so the next advance lands on entry 0.
    /// </summary>
    private int _currentClipId;
    private bool _startedToPlay;
    private bool _endOfLevel;

    // Use this for initialization
    void Awake()
    {
        var numberClips = 0;
        for (int i = 0; i < weight.Length; i++)
        {
            numberClips = numberClips + weight[i];
        }
        _trackList = new int[numberClips];
        SetTrackList();
            Random rng = new Random();
            ShuffleTrackList(rng, _trackList);

        _currentVolume = _mainThemeVolume;
    }

    private void OnEnable()
    {
        AudioManager.OnMusicStop += MusicStop;
        GuiManager.OnPauseTheGame += Pause;
        EndPanel.OnPauseTheGame += Pause;

        EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;
    }

    private void OnDisable()
    {
        AudioManager.OnMusicStop -= MusicStop;
        GuiManager.OnPauseTheGame -= Pause;
        EndPanel.OnPauseTheGame -= Pause;

        EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;
    }

    void Start()
    {
        PlayStartTrack();
    }

    // Update is called once per frame
    void Update ()
    {
        // PlayLoopTrack must run before LoopTrack so that the wrap happens in the same frame the
        // last entry starts.
        PlayLoopTrack();

        LoopTrack();
    }

   
    private int RandomMember(Random rng, params int[] chances)
    {
        int sum = chances.Sum();
        var member = rng.Next(sum);
        for (int i = 0; i < chances.Length - 1; i++)
        {
            if (member < chances[i])
            {
                return i;
            }
            member -= chances[i];
        }
        return chances.Length - 1;
    }

    private void SetTrackList()
    {
        var numberOfClips = musicClips.Length;
        var numberOfTracks = _trackList.Length;

        int listIndex = 0;
        // Writes each clip index weight[w] times in order, so weights {2,1,1} give [0,0,1,2].
        // weight needs an entry for every clip. listIndex stops advancing at the last slot, so it
        // never points past the array.
        for (int w = 0; w < numberOfClips; w++)
        {
            if (w == 0)
            {
                for(int k = 0; k < weight[w]; k++)
                {
                    _trackList[k] = w;
                    listIndex = listIndex + 1;
                }
            }
            else
            {
                int lastNumber = listIndex;
                for (int i = lastNumber; i < (lastNumber + weight[w]); i++)
                {
                    _trackList[i] = w;
                    if(listIndex < numberOfTracks - 1)
                    {
                        listIndex = listIndex + 1;
                    }
                }
            }
        }
    }
	
    //FISHER YATES SHUFFLE ALGO
    private void ShuffleTrackList( Random rnd, int[] trackList  )
    {   
        // Fisher–Yates: walks from the last slot down, swapping each slot with a random slot at or
        // below it, which gives every ordering the same chance.
        for (int n = trackList.Length - 1; n > 0; --n)
        {
            // Next(n + 1) can return n, so an entry may keep its place.
            int k = rnd.Next(n + 1);
            var tempList = trackList[n];
            trackList[n] = trackList[k];
            trackList[k] = tempList;
        }
    }

    private void PlayStartTrack()
    {
        if (!_startedToPlay)
        {
            _startedToPlay = true;
            if (useIntro && _startOver)
            {
                Random rng = new Random();
                var clipIndex = rng.Next(introClip.Length);
                // Setting -1 makes the first advance in PlayLoopTrack start entry 0 of the
                // shuffled list. Without the intro, entry 0 plays here and _currentClipId stays 0.
                _currentClipId = -1;
                _source = AudioManager.Instance.PlayMusic(introClip[clipIndex], SoundType.Music, _currentVolume,
                    false);
            }
            else
            {
                _source = AudioManager.Instance.PlayMusic(musicClips[_trackList[0]], SoundType.Music, _currentVolume,
                    false);
            }
        }
        // These two lines run on every call, so the loop timer restarts and the volume is read
        // back from the source even when nothing new was started.
        _audioStartTime = Time.realtimeSinceStartup;
        _currentVolume = _source.volume;
    }

    private void PlayLoopTrack()
    {
        // Real time is used so the track timer ignores Time.timeScale. Once _endOfLevel is set,
        // the current clip finishes and nothing follows it.
        if (Time.realtimeSinceStartup - _audioStartTime >= _source.clip.length && !_endOfLevel)
        {
            _currentClipId = _currentClipId + 1;
            _audioStartTime = Time.realtimeSinceStartup;

            // The clip is written to the old source and then passed to PlayMusic. The source that
            // PlayMusic returns replaces _source and receives the current volume.
            _source.clip = musicClips[_trackList[_currentClipId]];
            _source = AudioManager.Instance.PlayMusic(_source.clip, SoundType.Music, _currentVolume, false);
            _source.volume = _currentVolume;
        }
    }

    private void LoopTrack()
    {
        // Once the last entry has started, the index wraps so that entry 0 comes next.
        _currentClipId = _currentClipId == (_trackList.Length - 1) ? -1 : _currentClipId;
    }

    private void MusicStop(bool stopMusic)
    {
        _startOver = false;
        if (stopMusic)
        {
            _source.Stop();
        }
        else
        {
            // Restarts the list at entry 0 at the full theme volume, so any reduced pause volume
            // is dropped.
            _currentClipId = 0;
            _audioStartTime = Time.realtimeSinceStartup;
            _source.clip = musicClips[_trackList[_currentClipId]];
            _source = AudioManager.Instance.PlayMusic(_source.clip, SoundType.Music, _mainThemeVolume, false);
        }
    }

    private void Pause(bool pause)
    {
        // With SIM card type "CT", pausing mutes the music. Otherwise the volume drops to a
        // quarter, for example from 0.3 to 0.075, and a second pause without a resume quarters it
        // again to 0.01875. Resuming returns to 0.3.
        if (UnityHelper.Current_SIMCardType == "CT")
        {
            _pausedVolume = 0;
        }
        else
        {
            _pausedVolume = _currentVolume/4f;
        }

        if (pause)
        {
            _currentVolume = _pausedVolume;
            _source.volume = _currentVolume;
        }
        else if(!pause)
        {
            _currentVolume = _mainThemeVolume;
            _source.volume = _currentVolume;
        }
    }

    private void EndOfLevel()
    {
        _endOfLevel = true;
    }
}
