// Plays the Unity host's part for the project's scripts, then calls each part as a game would.
using System;
using System.Reflection;
using ALSARIX.Reorder;
using AntiCheatTools.ProtectedTypes;
using AntiCheatTools.Utils;
using Beebyte.Obfuscator;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using QuickPoly;
using UnityEngine;

// The engine's part: components are added, and their Awake runs.
var player = new GameObject();
var keyGenerator = player.AddComponent<KeyGenerator>();
var reorder = player.AddComponent<Reorder>();
// Both print True: each component takes itself off the GameObject as soon as AddComponent runs its
// Awake, yet the references kept here are still used later.
Console.WriteLine($"Awake: KeyGenerator gone {player.GetComponent<KeyGenerator>() == null}, Reorder gone {player.GetComponent<Reorder>() == null}");

ulongProtected score = 41;
score++;
ushortProtected lives = 2;
lives++;
// Prints score 42 and lives 3, since ++ works on the protected values as on plain numbers.
Console.WriteLine($"Protected: score {(ulong)score}, lives {(ushort)lives}");

// A memory editor changes the plain copy behind the number's back.
object edited = score;
// SetValue on a struct needs a boxed copy, so the edit lands in the box, and the next line unboxes
// that edited copy back into score.
typeof(ulongProtected).GetField("mFake", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(edited, 9999UL);
score = (ulongProtected)edited;
// The read logs a memory-modification warning first and still prints 42, not the 9999 that was
// written.
Console.WriteLine($"Detection: after the edit the score still reads {(ulong)score}");

string secret = Cryptography.Encrypt("save game");
byte[] secretBytes = Cryptography.Encrypt(new byte[] { 1, 2, 3 });
// With no CryptographyType given, Rijndael is used.
Console.WriteLine($"Cryptography: \"{Cryptography.Decrypt(secret)}\" and [{string.Join(", ", Cryptography.Decrypt(secretBytes))}] round-trip");

string hash = Hash.GetHash("save game");
// With no HashType given, SHA512 is used, so this prints True.
Console.WriteLine($"Hash: {hash} verifies {Hash.VerifyHash("save game", hash)}");

MeshData Quad() => new MeshData
{
    Vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0), new Vector3(0, 1, 0) },
    Colors = new Color[4],
    UV = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) },
    Triangles = new[] { 0, 1, 2, 0, 2, 3 }
};
foreach (Fill fill in new Fill[] { new EmptyFill(), new SingleColorFill { color = new Color(1, 0, 0) }, new RadialGradientFill { percentage = 0.25f } })
{
    // ModifyData changes the mesh in place, so each fill gets a fresh quad; its new Color[4]
    // starts all zero and each fill turns it white.
    var quad = Quad();
    // The fills set only the properties the material reports through HasProperty, so all four
    // names are declared here.
    var material = new Material("_GradientColorA", "_GradientColorB", "_GradientType", "_GradientCoords");
    fill.ModifyData(quad, material);
    // EmptyFill sets nothing on the material, so its colours, type and coords print as zeros;
    // RadialGradientFill at 0.25 gives A white, B grey 0.5, type 1 and coords (0.5, 0.5, about
    // 1.207, 0.5).
    Console.WriteLine($"{fill.GetType().Name}: vertex colour {quad.Colors[0]}, A {material.GetColor("_GradientColorA")}, B {material.GetColor("_GradientColorB")}, type {material.GetFloat("_GradientType")}, coords {material.GetVector("_GradientCoords")}");
}

var bothSides = Quad();
new FacingModifier { facingDirection = FacingDirection.Both }.ModifyData(bothSides);
// Both appends a reversed copy of the mesh, so 4 vertices and 2 triangles become 8 and 4.
Console.WriteLine($"FacingModifier Both: {bothSides.Vertices.Length} vertices, {bothSides.Triangles.Length / 3} triangles");

new Snapshot(new Component[] { keyGenerator }, true).CopyTo(reorder);
Console.WriteLine($"Snapshot: KeyGenerator expanded {new Snapshot(reorder).IsComponentExpanded(keyGenerator)}");

var task = new PatrolReference { externalBehaviors = new[] { new ExternalBehavior(), new ExternalBehavior() } };
int before = task.GetExternalBehaviors().Length;
task.OnReset();
// Prints 2, then "none", because OnReset sets the external behaviors to null.
Console.WriteLine($"BehaviorReference: {before} external behaviors, after OnReset {task.GetExternalBehaviors()?.Length.ToString() ?? "none"}");

Console.WriteLine($"Rename: {typeof(PatrolReference).GetCustomAttribute<RenameAttribute>().GetTarget()}");

[Rename("EnemyPatrol")]
class PatrolReference : BehaviorReference
{
}
