/*
 * Builds one level in the stub engine by placing GameObjects along the z axis and wiring the
 * game's behaviours to them. It then runs fixed frames until Application.quitting fires, holding W
 * under a condition instead of a player. It sends OnTriggerEnter to the pickup and the exit once
 * each, when the player comes within 1 unit. Once per whole game second it prints the player,
 * drone, light, dance, playing sounds, alarm and scene, and which active objects appeared (+) or
 * vanished (-) since the last print.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Plays the host: builds one level, walks the player through it and prints each game second.
public static class Program
{
    static GameObject Place(string name, float x, float z, string tag = "Untagged")
    {
        GameObject placed = new GameObject(name) { tag = tag };
        placed.transform.position = new Vector3(x, 0, z);
        return placed;
    }

    static AudioSource Sound(string name) => new GameObject(name).AddComponent<AudioSource>();

    public static void Main()
    {
        GameObject player = Place("Player", 0, 0, "Player");
        FPS fps = player.AddComponent<FPS>();
        fps.playerCamera = new GameObject("Camera").AddComponent<Camera>();
        // Set after the camera exists, the parent makes its stored local origin relative to the
        // player, so the camera sits at the player's position and turns with the body.
        fps.playerCamera.transform.parent = player.transform;
        GameObject heldKnife = new GameObject("Held knife");
        // Starts hidden; the knife test checks that the pickup shows the object it gets as
        // playerKnive.
        heldKnife.SetActive(false);
        AudioSource calm = Sound("Calm music");
        calm.Play();

        // A template out of play, as a prefab is.
        GameObject explosion = new GameObject("Explosion");
        explosion.AddComponent<scripty>();
        // Out of Engine.objects, its scripty never gets Start or Update and it never shows in the
        // printout; only copies made by Instantiate join the scene.
        Engine.objects.Remove(explosion);

        GameObject pickup = Place("Ground knife", 0, 8, "GroundKnive");
        // as2 is the calm music already playing; the knife test expects as1 to start and as2 and
        // as3 to stop on pickup.
        KnivePUAKScript knife = pickup.AddComponent<KnivePUAKScript>();
        (knife.playerKnive, knife.as1, knife.as2, knife.as3) = (heldKnife, Sound("Knife theme"), calm, Sound("Ambience"));

        GameObject target = Place("Target", 0, 30);
        AudioSource scream = target.AddComponent<AudioSource>();
        // This AudioSource is the one the target test expects to take the scream clip on loop, and
        // the loop below waits for it to play.
        KillableScript killable = target.AddComponent<KillableScript>();
        (killable.scream, killable.explosion) = (new AudioClip(), explosion);

        GameObject persons = Place("Persons", 0, 45);
        Animator animator = persons.AddComponent<Animator>();
        persons.AddComponent<AudioSource>();
        giveANim group = persons.AddComponent<giveANim>();
        (group.anims, group.explosion) = (new RuntimeAnimatorController(), explosion);
        // Placed at the origin first, then parented: the stored (0, 0, 0) becomes relative to
        // Persons, so the person ends up at world (0, 0, 45).
        Place("Unknown Person (1)", 0, 0).transform.parent = persons.transform;

        isalarm alarm = Place("Alarm", 0, 0, "Alarm").AddComponent<isalarm>();
        // Armed, the alarm quits once raised, as the alarm test checks, and that quit is what ends
        // the frame loop.
        alarm.ala = true;
        Light light = Place("Lamp", -3, 20).AddComponent<Light>();
        light.gameObject.AddComponent<lightrandom>();

        spoflight director = Place("Director", 0, 0).AddComponent<spoflight>();
        (director.so, director.knive) = (Place("Stranger", 3, 20), Place("Shown knife", 3, 19));
        // The stranger and the shown knife start hidden for the director to reveal; the loop keys
        // off the shown knife.
        director.so.SetActive(false);
        director.knive.SetActive(false);
        (director.as1, director.as2, director.as3, director.as4) = (Sound("Sting"), calm, Sound("Alarm music"), Sound("Siren"));

        // Three waypoints 4 units apart along z, at x 4.
        FollowPath drone = Place("Drone", 4, 0).AddComponent<FollowPath>();
        drone.path.AddRange(new[] { Place("Waypoint", 4, 4).transform, Place("Waypoint", 4, 8).transform, Place("Waypoint", 4, 12).transform });
        GameObject exit = Place("Exit", 0, 55);
        exit.AddComponent<scenechange>();

        // Only these two objects get OnTriggerEnter, each once.
        List<GameObject> triggers = new List<GameObject> { pickup, exit };
        HashSet<GameObject> seen = new HashSet<GameObject>();
        bool quit = false;
        Application.quitting += () => quit = true;
        // second starts at -1 so that the first frame, at 0.02 s, prints second 0.
        for (int second = -1; !quit;)
        {
            // Fixed 0.02 s frames, 50 to a game second.
            Engine.Frame(0.02f);
            // Waits for the sequence and, past the pickup, for the scream.
            float z = player.transform.position.z;
            // W is held only once the shown knife is active; up to z 12, past the pickup at 8, the
            // player walks freely, then waits until the scream plays, and stops for good at 58,
            // past the exit at 55.
            Input.SetKey(KeyCode.W, director.knive.activeSelf && (z < 12 || scream.isPlaying) && z < 58);
            // ToArray takes a snapshot because the body removes from triggers; at walking speed
            // the player moves under 0.2 units a frame, far less than the 2-unit span where the
            // distance is below 1, so no trigger is skipped.
            foreach (GameObject trigger in triggers.Where(t => Vector3.Distance(t.transform.position, player.transform.position) < 1).ToArray())
            {
                triggers.Remove(trigger);
                trigger.SendMessage("OnTriggerEnter");
            }
            if ((int)Time.time > second)
            {
                second = (int)Time.time;
                // Active objects only, so hidden or destroyed ones drop out and print as -name,
                // while newly placed or shown ones print as +name.
                HashSet<GameObject> now = Engine.objects.Where(o => o.activeSelf).ToHashSet();
                string changes = string.Join(" ", now.Except(seen).Select(o => "+" + o.name).Concat(seen.Except(now).Select(o => "-" + o.name)));
                // Looks only at each object's first AudioSource; ?. covers objects without one,
                // and == true turns that null into false.
                string sounds = string.Join(", ", now.Where(o => o.GetComponent<AudioSource>()?.isPlaying == true).Select(o => o.name));
                seen = now;
                Console.WriteLine($"{second,2}s player {player.transform.position} mode {fps.playerMoveMode} | drone {drone.transform.position} | light {light.color} | dance {animator.runtimeAnimatorController != null} | sounds: {sounds} | alarm {alarm.isAlarm} | scene {SceneManager.GetActiveScene().buildIndex} | {changes}");
            }
        }
        Console.WriteLine($"{Time.time:F1}s the game quits");
    }
}
