/*
 * Builds a machine's chassis, adds audio and fire-timing components to machines not running as the
 * network server, and separately recolours a machine hierarchy for its team. CreateMachine hands
 * the chassis build to ChassisBuilder. AddMachineSoundsMonoBehaviour then adds components through
 * the MonoBehaviourFactory and calls AddFireTimingMonoBehaviour, which gives every weapon
 * controller one shared timing object and stores it in the context. ApplyTeamColors swaps
 * materials whose shader matches one of six names for tinted copies and also tints particle start
 * colours. The tinted copies are kept in two static caches, one per team mode, that last as long
 * as the process.
 */
using System.Collections.Generic;
using UnityEngine;
using Svelto.Context;
using Svelto.DataStructures;

static class MachineFactory
{
    /// <summary>
    /// Maps an original shared material to its default-mode tinted copy, so every renderer sharing
    /// that original also shares one copy instead of getting a new Material each.
    /// </summary>
    private static Dictionary<Material, Material>
        defaultSharedMaterials = new Dictionary<Material, Material>();

    /// <summary>
    /// Same role as defaultSharedMaterials for the allied tint; the caches are kept apart because
    /// one original needs a different copy in each mode.
    /// </summary>
    private static Dictionary<Material, Material>
        alliedSharedMaterials = new Dictionary<Material, Material>();

    private static void AddMachineSoundsMonoBehaviour(MonoBehaviourFactory supportFactory, CubeAnchor anchor, ref MachineContext context)
    {
        // Network.isServer is false on clients and when no server is running, so only those get
        // sounds and fire timing; a server builds the chassis alone.
        if (!Network.isServer)
        {
            GameObject gameObject = anchor.Root.gameObject;

            // All three audio behaviours go on the chassis root, the same object
            // AddFireTimingMonoBehaviour searches for weapons and gives the timing component.
            supportFactory.Build<MachineMotorAudio>(() => gameObject.AddComponent<MachineMotorAudio>());
            supportFactory.Build<MachineJetAudio>(() => gameObject.AddComponent<MachineJetAudio>());
            supportFactory.Build<MachineHoverBladeAudio>(() => gameObject.AddComponent<MachineHoverBladeAudio>());

            AddFireTimingMonoBehaviour(gameObject, supportFactory, ref context);
        }
    }

    public static CubeAnchor CreateMachine(
        MachineContext context,
        FasterList<Transform> weaponSlots,
        FasterList<Cube> cubes,
        Transform[] effectLocs,
        Vector3 aircraftSpawnPos,
        Vector3 aircraftSpawnOffset,
        Quaternion aircraftSpawnRot,
        MonoBehaviourFactory supportFactory,
        CubeEventHub eventHub)
    {
        CubeAnchor anchor =
            ChassisBuilder.CreateChassis(
                context, weaponSlots, cubes, effectLocs,
                aircraftSpawnPos, aircraftSpawnOffset, aircraftSpawnRot, eventHub);

        AddMachineSoundsMonoBehaviour(supportFactory, anchor, ref context);

        return anchor;
    }

    public static void ApplyTeamColors(bool enableAllied, GameObject gameObject)
    {
        // Passing true includes inactive children, so renderers that are disabled right now are
        // recoloured too.
        MeshRenderer[] meshRenderers = gameObject.GetComponentsInChildren<MeshRenderer>(true);

        foreach (MeshRenderer renderer in meshRenderers)
        {
            Material[] materials = renderer.sharedMaterials;

            bool modified = false;

            // Slots whose shader is none of the six listed names keep their material; if no slot
            // matches, the renderer is left untouched.
            for (int i = 0; i < renderer.sharedMaterials.Length; i++)
            {
                string name = renderer.sharedMaterials[i].shader.name;
                if (name != ResourceStrings.DecodeString(-1506145376) &&
                    name != ResourceStrings.DecodeString(-1506145404) &&
                    name != ResourceStrings.DecodeString(-1506146220) &&
                    name != ResourceStrings.DecodeString(-1506105703) &&
                    name != ResourceStrings.DecodeString(-1506146254) &&
                    name != ResourceStrings.DecodeString(-1506105481))
                    continue;

                modified = true;

                Material material;

                // A cache miss clones the original and sets shader colour properties on the clone;
                // a hit reuses the stored clone. Only the clone is edited, so the shared original
                // keeps its colours for its other users.
                if (enableAllied)
                {
                    if (!alliedSharedMaterials.TryGetValue(renderer.sharedMaterials[i], out material))
                    {
                        Material outlineMaterial = new Material(renderer.sharedMaterials[i]);

                        // In the allied branch the first and sixth listed names share this
                        // two-property setup; the default branch gives it only to the first name,
                        // so there the sixth falls to the final two-property branch.
                        if (name == ResourceStrings.DecodeString(-1506145376) ||
                            name == ResourceStrings.DecodeString(-1506105481))
                        {
                            outlineMaterial.SetColor(ResourceStrings.DecodeString(-1506146272), new Color(0.612f, 0f, 0.035f));
                            outlineMaterial.SetColor(ResourceStrings.DecodeString(-1506146287), new Color(0, 0, 0));
                        }
                        else if (name == ResourceStrings.DecodeString(-1506105703))
                        {
                            outlineMaterial.SetColor(ResourceStrings.DecodeString(-1506146303), new Color(0.612f, 0f, 0.035f, 1));
                        }
                        else if (name == ResourceStrings.DecodeString(-1506146254))
                        {
                            outlineMaterial.SetColor(ResourceStrings.DecodeString(-1506107509), new Color(0.875f, 0.27f, 0.27f, 1));
                        }
                        else
                        {
                            outlineMaterial.SetColor(ResourceStrings.DecodeString(-1506107509), new Color(0.506f, 0f, 0f, 0.435f));
                            outlineMaterial.SetColor(ResourceStrings.DecodeString(-1506146064), new Color(0.506f, 0f, 0f, 0.435f));
                        }

                        materials[i] = outlineMaterial;
                        alliedSharedMaterials.Add(renderer.sharedMaterials[i], outlineMaterial);
                    }
                    else
                    {
                        materials[i] = material;
                    }
                }
                else
                {
                    if (!defaultSharedMaterials.TryGetValue(renderer.sharedMaterials[i], out material))
                    {
                        Material outlineMaterial = new Material(renderer.sharedMaterials[i]);

                        if (name == ResourceStrings.DecodeString(-1506145376))
                        {
                            outlineMaterial.SetColor(ResourceStrings.DecodeString(-1506146272), new Color(0, 0.431f, 1));
                            outlineMaterial.SetColor(ResourceStrings.DecodeString(-1506146287), new Color(0, 0, 0));
                        }
                        else if (name == ResourceStrings.DecodeString(-1506146254))
                        {
                            outlineMaterial.SetColor(ResourceStrings.DecodeString(-1506107509), new Color(0.45f, 0.75f, 0.905f, 1));
                        }
                        else if (name != ResourceStrings.DecodeString(-1506105703))
                        {
                            outlineMaterial.SetColor(ResourceStrings.DecodeString(-1506107509), new Color(0, 0.376f, 1, 0.49f));
                            outlineMaterial.SetColor(ResourceStrings.DecodeString(-1506146064), new Color(0, 0.376f, 1, 0.49f));
                        }

                        materials[i] = outlineMaterial;
                        defaultSharedMaterials.Add(renderer.sharedMaterials[i], outlineMaterial);
                    }
                    else
                    {
                        materials[i] = material;
                    }
                }
            }

            // Assigning sharedMaterials replaces the whole array, so it is written back once after
            // the loop and only when at least one slot was swapped.
            if (modified)
                renderer.sharedMaterials = materials;
        }

        ParticleSystem[] particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>(true);

        foreach (ParticleSystem particleSystem in particleSystems)
        {
            // Systems carrying this tag keep their start colour; every other system, inactive ones
            // included, gets the team colour.
            if (particleSystem.tag != ResourceStrings.DecodeString(-1506146066))
            {
                if (enableAllied)
                {
                    particleSystem.startColor = new Color(1f, 0.01f, 0.05f);
                }
                else
                {
                    particleSystem.startColor = new Color(0, 0.431f, 1);
                }
            }
        }
    }

    private static void AddFireTimingMonoBehaviour(GameObject gameObject, MonoBehaviourFactory supportFactory, ref MachineContext context)
    {
        FireTimingMonoBehaviour fireTiming;
        // Without includeInactive only active weapons are found; with none, no
        // FireTimingMonoBehaviour is added and context is left unchanged.
        BaseWeapon[] weapons = gameObject.GetComponentsInChildren<BaseWeapon>();

        if (weapons.Length > 0)
        {
            fireTiming = supportFactory.Build<FireTimingMonoBehaviour>(() => gameObject.AddComponent<FireTimingMonoBehaviour>());

            // Only the first weapon's type picks the timing object. If it matches none of these
            // four types, Timing is not set here, but it is still assigned to every weapon below.
            if (weapons[0] is InstantProjectileWeapon)
            {
                fireTiming.Timing = new CubeTargetSelector(fireTiming.gameObject);
            }
            else if (weapons[0] is PlasmaCannon)
            {
                fireTiming.Timing = new ItemRotationController();
            }
            else if (weapons[0] is RailGun)
            {
                fireTiming.Timing = new RequestProvider(fireTiming);
            }
            else if (weapons[0] is Simulation.NanoBeam)
            {
                fireTiming.Timing = new NanoBeamFireTiming();
            }

            // Every controller receives the same Group instance, which its OnActivated later
            // registers with.
            foreach (BaseWeapon weapon in weapons)
            {
                weapon.GetWeaponController().Group = fireTiming.Timing;
            }

            context.machineSettings = fireTiming.Timing;
        }
    }
}
