using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The game's two scenes, built in code: the loader (SceneLoader) and the Runner scene (the world,
/// the UI, the objective stages, then the references still unset).
/// </summary>
public static class RunnerScene
{
    /// <summary>The placeholders the last Build made, "Script.field" each (nothing should be missing).</summary>
    public static List<string> Placeholders = new List<string>();

    public static void Register()
    {
        Host.RegisterScene("Loader", () => {
            new GameObject("SceneLoader").AddComponent<SceneLoader>();
        });
        Host.RegisterScene("Runner", Build);
    }

    public static void Build()
    {
        // The world first: the UI refers to its player, cameras and materials.
        RunnerWorld.Build();
        RunnerUi.Build();
        LoadStages();
        FillMissingReferences();
    }

    /// <summary>The stages file as the scene held it, in ObjectivesController.multiplierLevels.</summary>
    class StagesFile
    {
        public List<MultiplierStage> multiplierLevels;
    }

    static void LoadStages()
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Configs", "_objectiveStages.json");
        var options = new JsonSerializerOptions { IncludeFields = true };
        StagesFile stages = JsonSerializer.Deserialize<StagesFile>(File.ReadAllText(path), options);
        foreach (ObjectivesController objectives in Host.FindAll<ObjectivesController>())
            objectives.multiplierLevels = stages.multiplierLevels;
    }

    /// <summary>
    /// Every serialized reference still null on a scene script: a game script with one instance in
    /// the scene is wired to it; any other GameObject or Component gets a blank placeholder child.
    /// </summary>
    static void FillMissingReferences()
    {
        Placeholders.Clear();
        MonoBehaviour[] scripts = Host.FindAll<MonoBehaviour>();
        foreach (MonoBehaviour script in scripts)
        {
            for (Type type = script.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(field) || !typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType))
                        continue;
                    if ((UnityEngine.Object)field.GetValue(script) != null || RunnerWorld.LeaveNull.Contains(type.Name + "." + field.Name))
                        continue;
                    Type wanted = field.FieldType;
                    if (IsGameScript(wanted))
                    {
                        MonoBehaviour[] found = scripts.Where(s => wanted.IsInstanceOfType(s)).ToArray();
                        if (found.Length == 1)
                        {
                            field.SetValue(script, found[0]);
                            continue;
                        }
                    }
                    if (wanted != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(wanted) || wanted.IsAbstract))
                        continue;
                    GameObject blank = new GameObject(field.Name + " (placeholder)");
                    blank.transform.parent = script.transform;
                    blank.transform.localPosition = Vector3.zero;
                    Placeholders.Add(type.Name + "." + field.Name);
                    if (wanted == typeof(GameObject))
                        field.SetValue(script, blank);
                    else if (wanted == typeof(Transform))
                        field.SetValue(script, blank.transform);
                    else
                        field.SetValue(script, blank.AddComponent(wanted));
                }
            }
        }
    }

    /// <summary>Public or [SerializeField]; not [HideInInspector], which a scene never sets.</summary>
    static bool IsSerialized(FieldInfo field)
    {
        if (field.IsDefined(typeof(NonSerializedAttribute)) || field.IsDefined(typeof(HideInInspector)))
            return false;
        return field.IsPublic || field.IsDefined(typeof(SerializeField));
    }

    /// <summary>A script of src/: global namespace, not a 2D Toolkit stand-in.</summary>
    static bool IsGameScript(Type type)
    {
        return typeof(MonoBehaviour).IsAssignableFrom(type) && type.Namespace == null && !type.Name.StartsWith("tk2d");
    }
}
