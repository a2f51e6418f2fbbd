// The host's part, as BepInEx plays it: make a GameObject, add the plug-in (Unity then calls its
// Awake), and show what the plug-in registered with the game.
using System;
using System.Linq;
using R2API;
using RoR2;
using Syribex;
using UnityEngine;

new GameObject("BepInEx_Manager").AddComponent<MainPlugin>();

var survivor = ContentAddition.survivorDefs.Single();
Console.WriteLine($"Survivor: {Language.GetString(survivor.cachedName)} ({survivor.bodyPrefab.name})");
Console.WriteLine(Language.GetString(survivor.descriptionToken).Trim());
Console.WriteLine("Skills: " + string.Join(", ", ContentAddition.skillDefs.Select(s => Language.GetString(s.skillNameToken))));
var skins = survivor.bodyPrefab.GetComponent<ModelLocator>().modelTransform.GetComponent<ModelSkinController>().skins;
Console.WriteLine("Skins: " + string.Join(", ", skins.Select(s => Language.GetString(s.nameToken))));
Console.WriteLine("Buffs: " + string.Join(", ", ContentAddition.buffDefs.Select(b => b.name)));
Console.WriteLine($"Projectiles: {ContentAddition.projectilePrefabs.Count}, effects: {ContentAddition.effectPrefabs.Count}");
