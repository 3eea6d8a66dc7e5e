/*
 * Turns microphone loudness into spawned prefabs. Start begins looping microphone capture into the
 * AudioSource and looks up the slider. Each frame while recording, CalcLoudness smooths the mean
 * absolute sample level, shows it on the slider and, while isLaunch is set, spawns a prefab chosen
 * by isBomb. After each spawn a random cooldown runs before spawning is allowed again. loudness
 * and isLaunch are static, so every instance and other classes share them.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
[DisallowMultipleComponent]
public class AudioInputCtrl : MonoBehaviour
{
    GameObject Sphere;
    public bool isRecording = true;
    AudioSource audioSource;
    [Range(0.0f, 0.95f)]
    public float lastLoudnessInfluence;   // ひとつ前のvolumeの値をどれだけ重視するか
    public int sampleNum = 128;
    /// <summary>
    /// Seconds left before isLaunch is re-armed; every spawn overwrites it.
    /// </summary>
    private float timeToLaunch = 2;
    float[] data;
    public float sensitivity = 100;
    public static float loudness;
    public static bool isLaunch = true;
    private Slider _slider;
    public bool isBomb;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        StartCoroutine(StartRecord());
        _slider = GameObject.Find("SlideVolume").GetComponent<Slider>();
        data = new float[sampleNum];
    }

    void createBigOne()
    {
        isLaunch = false;
        if (isBomb)
        {
            Sphere = (GameObject)Resources.Load("Prefabs/ParabolaBomb");
        }
        else
        {
            Sphere = (GameObject)Resources.Load("Prefabs/Sphere2");
        }
        // Quiet shots wait 0.5 to 1.5 seconds, while loud shots below wait only 0.1 to 0.2
        // seconds.
        timeToLaunch = UnityEngine.Random.Range(0.5f, 1.5f);
        Instantiate(Sphere, Vector3.zero, Quaternion.identity);
    }

    void createSmallOne()
    {
        isLaunch = false;
        if (isBomb)
        {
            Sphere = (GameObject)Resources.Load("Prefabs/ParabolaBomb");
        }
        else
        {
            Sphere = (GameObject)Resources.Load("Prefabs/Sphere2");
        }
        timeToLaunch = UnityEngine.Random.Range(0.1f, 0.2f);
        Instantiate(Sphere, Vector3.zero, Quaternion.identity);
    }

    IEnumerator StartRecord()
    {
        isRecording = true;
        // A null device means the default microphone, which keeps overwriting a five-second
        // buffer.
        audioSource.clip = Microphone.Start(null, true, 5, 44100);   // 第3引数にAudioClipの最大時間を設定
        audioSource.loop = true;

        // Playback waits until the microphone has written its first samples.
        while (!(Microphone.GetPosition(null) > 0)) { yield return null; }

        audioSource.Play();
        yield return null;
    }

    void EndRecord()
    {
        Microphone.End(null);
        StopCoroutine("StartRecord");
        isRecording = false;
    }

    void Update()
    {
        if (isRecording)
        {
            CalcLoudness();
        }
    }

    void CalcLoudness()
    {
        // For example, with influence 0.5, a previous value of 4, a mic average of 0.06 and
        // sensitivity 100, the result is 2 + 3 = 5.
        loudness = loudness * lastLoudnessInfluence + GetMicAverage() * sensitivity * (1 - lastLoudnessInfluence);
        _slider.value = loudness;
        if (isLaunch)
        {
            // Values of 5 or more are checked first; 3.5 to 5 and 2.5 or less spawn nothing.
            if (loudness >= 5.0f)
            {
                createSmallOne();
            }
            else if (loudness < 3.5f && loudness > 2.5f)
            {
                createBigOne();
            }
        }
        else
        {
            timeToLaunch -= Time.deltaTime;
            if (timeToLaunch <= 0)
            {
                isLaunch = true;
            }
        }
    }

    private float GetMicAverage()
    {
        try
        {
            audioSource.GetOutputData(data, 0);
            if (data.Length > 0)
            {
                return data.Average(System.Math.Abs);  //マイクに入った声の平均値
            }
            else
            {
                return 0.0f;
            }
        }
        catch (System.Exception)
        {
            return 0.0f;
        }
    }

    private void OnDestroy()
    {
        EndRecord();
    }
}
