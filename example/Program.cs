using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Velsazo;

// Plays the host: builds a scene of the library's components, steps frames and prints what they did.
Host.SetScreen(1280, 1024);

// 1280x1024 is 5:4, squarer than 16:9, so the printed rect shows how CameraAspect fits the wider
// ratio into this window.
var camera = new GameObject("Main Camera", typeof(Camera), typeof(CameraAspect)) { tag = "MainCamera" }.GetComponent<Camera>();
Console.WriteLine($"camera rect on a 1280x1024 window locked to 16:9: {camera.rect}");

var managers = new GameObject("Managers", typeof(VoAudio), typeof(VoStampManager), typeof(VoInput), typeof(ErrorViewer));
ErrorViewer.I.Setup();
VoAudio.I.Initialize();

var shape = new GameObject("Shape");
// The six points trace an L counter-clockwise: the shoelace terms are 0, 3, 2, 2, 3 and 0, summing
// to a positive 10.
var outline = new List<Vector2> { new Vector2(0, 0), new Vector2(3, 0), new Vector2(3, 1), new Vector2(1, 1), new Vector2(1, 3), new Vector2(0, 3) };
MeshGenerator.CreateGenerator(shape, outline, null);
var saver = shape.AddComponent<VoSerializeMesh>();
saver.SaveMesh();
Console.WriteLine($"L-shaped outline of {outline.Count} points -> triangles {string.Join(" ", saver.triangles)}");

// 22050 samples at 44100 Hz in one channel make a half-second clip, which the one-second frame
// loop below runs past.
var clip = AudioClip.Create("blip", 22050, 1, 44100, false);
var source = VoAudio.I.PlaySfx2D(clip, 0.8f, 1.2f, -0.5f);
var tracks = managers.transform;
Console.WriteLine($"blip took track {Host.scene.Where(go => go.transform.parent == tracks).ToList().IndexOf(source.gameObject)}: volume {source.volume}, pitch {source.pitch}, pan {source.panStereo}");

var info = new StampInfo { growTime = 0.25f, fadeTime = 0.5f, moveDist = 1 };
VoStampManager.I.Stamp("+10", Color.red, new Vector3(1, 1, 0), info);
var stamp = Host.scene.First(go => go.name == "Stamp").GetComponent<VoStamp>();
// Eight steps of 0.125 s cover one second, longer than growTime plus fadeTime (0.75 s).
for (int frame = 1; frame <= 8; frame++)
{
    Host.Step(0.125f);
    Console.WriteLine($"frame {frame}: stamp at {stamp.transform.position}, scale {stamp.transform.localScale.x:F2}, alpha {stamp.text.color.a:F2}, alive {stamp.isAlive}; blip playing {source.isPlaying}");
}

Host.SetTouches(new Touch { fingerId = 0, position = new Vector2(960, 512), phase = TouchPhase.Began });
Host.Step(0.05f);
Host.SetTouches(new Touch { fingerId = 0, position = new Vector2(960, 512), phase = TouchPhase.Ended });
Host.Step(0.05f);
var tap = VoInput.I.GetTap();
var point = VoInput.WorldPos(tap.pos);
VoStampManager.I.Stamp("Tap!", Color.white, point, info);
// stamp still holds the object found before the tap, so this prints the text and position that
// object has after the second Stamp call.
Console.WriteLine($"tap at screen {tap.pos} (count {tap.count}) -> stamp \"{stamp.text.text}\" at world {stamp.transform.position}");

var field = new GameObject("Name", typeof(KeyboardInput)).GetComponent<KeyboardInput>();
field.onConfirm = () => Console.WriteLine($"confirmed text: {field.inputText}");
field.GetFocus();
Host.Type("Velsazo");
Host.PressKey(KeyCode.Return);
Host.Step();

Debug.LogError("Score went negative\nat level 3");
Host.Step();
Console.WriteLine($"error overlay heading: {Host.drawn[0].text}");
