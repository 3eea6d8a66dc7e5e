// The host's part: builds the scene, sets the Inspector values and runs the frames.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

// Feeds the raw 32-bit floats of the first argument to the stub microphone and sets AudioInputCtrl
// fields from name=value arguments by reflection. It then steps 60 frames a second over the
// recording, printing the time, the slider value and the objects spawned in each frame. Invariant
// culture keeps dots as decimal points.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Microphone.recording = MemoryMarshal.Cast<byte, float>(File.ReadAllBytes(args[0])).ToArray();
Slider slider = new GameObject("SlideVolume", typeof(Slider)).GetComponent<Slider>();
GameObject player = new GameObject("Player", typeof(AudioSource), typeof(AudioInputCtrl));
foreach (string[] pair in args.Skip(1).Select(arg => arg.Split('=')))
{
    var field = typeof(AudioInputCtrl).GetField(pair[0]);
    field.SetValue(player.GetComponent<AudioInputCtrl>(), Convert.ChangeType(pair[1], field.FieldType));
}
new GameObject("Ads", typeof(AdMob)).SendMessage("Start");
player.SendMessage("Start");
Time.deltaTime = 1 / 60f;
// At 44100 samples a second, 0.3 s is 13230 samples, giving 18 frames.
for (int frame = 1; frame <= Microphone.recording.Length * 60 / 44100; frame++)
{
    Time.time = frame * Time.deltaTime;
    int count = GameObject.scene.Count;
    player.SendMessage("Update");
    Console.WriteLine($"{Time.time:F3} {slider.value:F2} {string.Join(" ", GameObject.scene.Skip(count).Select(o => o.name))}");
}
player.SendMessage("OnDestroy");
