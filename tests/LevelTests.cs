/*
 * Drives the game's behaviours in the stub engine and checks their timing and effects. The
 * constructor empties the engine before each test, and Run steps it in 1/32 s frames. Small
 * helpers build a tagged player with an unparented camera, an alarm, sounds, hidden objects and an
 * explosion template kept out of play, which the tests wire into script fields. Moving the player,
 * raising the alarm and sending OnTriggerEnter stand in for play. Parallel runs are turned off
 * because Engine, Time, Input and the scene index are static and shared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test from an empty scene.
public class LevelTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this resets objects, coroutines, started
    /// behaviours, time, input and scene before every test.
    /// </summary>
    public LevelTests() => Engine.Clear();

    static void Run(float seconds)
    {
        // Stops at the first frame at or past the target, less 0.001 against float drift; 1/32 is
        // exact in binary, so Run(1) is 32 frames and Run(0.05) is two frames, 0.0625 s.
        for (float end = Time.time + seconds - 0.001f; Time.time < end;)
        {
            Engine.Frame(1 / 32f);
        }
    }

    static FPS Player(float z)
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0, 0, z);
        FPS fps = player.AddComponent<FPS>();
        // The camera is not parented here, so the test reads the pitch from its own localRotation.
        fps.playerCamera = new GameObject().AddComponent<Camera>();
        return fps;
    }

    static isalarm Alarm() => new GameObject { tag = "Alarm" }.AddComponent<isalarm>();

    static AudioSource Sound() => new GameObject().AddComponent<AudioSource>();

    static GameObject Hidden()
    {
        GameObject hidden = new GameObject();
        hidden.SetActive(false);
        return hidden;
    }

    static GameObject Explosion()
    {
        GameObject explosion = new GameObject { tag = "Explosion" };
        explosion.AddComponent<scripty>();
        // Kept out of Engine.objects like a prefab, so only its Instantiate copies run and are
        // counted by tag.
        Engine.objects.Remove(explosion);
        return explosion;
    }

    [Fact]
    public void PlayerWalksRunsJumpsFromTheGroundAndLooksWithinTheLimitUntilItCannotMove()
    {
        FPS fps = Player(0);
        Input.SetKey(KeyCode.W, true);
        Run(1);
        // One second of W from a standstill gives a locked, hidden cursor, move mode 1 and z 7.5.
        Assert.Equal((CursorLockMode.Locked, false, 1, 7.5f), (Cursor.lockState, Cursor.visible, fps.playerMoveMode, fps.transform.position.z));
        Input.SetKey(KeyCode.LeftShift, true);
        Run(1);
        // With shift, one more second gives mode 2 and 11.5 more units, to z 19.
        Assert.Equal((2, 19f), (fps.playerMoveMode, fps.transform.position.z));
        Input.SetKey(KeyCode.W, false);
        Input.SetKey(KeyCode.Space, true);
        Run(0.6f);
        Input.SetKey(KeyCode.Space, false);
        Assert.Equal((0, 19f), (fps.playerMoveMode, fps.transform.position.z));
        // Jumping from the ground lifts the player 1 to 2 units, and the stub CharacterController
        // floors y at 0 for the landing.
        Assert.InRange(fps.transform.position.y, 1, 2);
        Run(1);
        Assert.Equal(0, fps.transform.position.y);

        Input.SetMouse(15, 100);
        Run(1 / 32f);
        // One frame with mouse (15, 100): body forward x 0.5 is a 30° yaw, and camera forward y
        // 0.7071 is a 45° pitch, where the look stops.
        Assert.Equal(0.5f, (fps.transform.rotation * Vector3.forward).x, 3);
        Assert.Equal(0.7071f, (fps.playerCamera.transform.localRotation * Vector3.forward).y, 3);
        // With canMove false, a second of W and the still-set mouse change neither the position
        // nor the yaw, and the mode stays 0.
        fps.canMove = false;
        Input.SetKey(KeyCode.W, true);
        Run(1);
        Assert.Equal((0, new Vector3(0, 0, 19)), (fps.playerMoveMode, fps.transform.position));
        Assert.Equal(0.5f, (fps.transform.rotation * Vector3.forward).x, 3);
    }

    [Fact]
    public void MoverDropsEachWaypointInTurnAndRisesWhileTetIs2()
    {
        FollowPath mover = new GameObject().AddComponent<FollowPath>();
        for (int i = 1; i <= 3; i++)
        {
            mover.path.Add(new GameObject().transform);
            mover.path[i - 1].position = new Vector3(0, 0, i);
        }
        Run(1.5f);
        // After 1.5 s, with waypoints at z 1, 2 and 3: one reached and dropped, two left, still on
        // the floor.
        Assert.Equal((1, 2, 0f), (mover.tet, mover.path.Count, mover.transform.position.y));
        Run(1);
        // While tet is 2, the mover is above y 0.
        Assert.True(mover.tet == 2 && mover.transform.position.y > 0);
        Run(1);
        Vector3 end = mover.transform.position;
        Run(1);
        // A second after the previous check: path empty, tet 3 and no further movement.
        Assert.Equal((3, 0, end), (mover.tet, mover.path.Count, mover.transform.position));
    }

    [Fact]
    public void KnifePickupArmsThePlayerSwitchesTheMusicAndLeaves()
    {
        FPS fps = Player(0);
        GameObject pickup = new GameObject { tag = "GroundKnive" };
        KnivePUAKScript script = pickup.AddComponent<KnivePUAKScript>();
        (script.playerKnive, script.as1, script.as2, script.as3) = (Hidden(), Sound(), Sound(), Sound());
        script.as2.Play();
        script.as3.Play();
        // SendMessage stands in for the physics trigger.
        pickup.SendMessage("OnTriggerEnter");
        Assert.Equal((true, true, false, false), (script.playerKnive.activeSelf, script.as1.isPlaying, script.as2.isPlaying, script.as3.isPlaying));
        Assert.Equal((9f, 15f), (fps.walkingSpeed, fps.runningSpeed));
        // Null means the pickup is inactive or out of Engine.objects, since the lookup returns
        // only active objects there.
        Assert.Null(GameObject.FindGameObjectWithTag("GroundKnive"));
    }

    [Fact]
    public void TargetScreamsOnceTheKnifeIsGoneAndExplodesOnceNearThePlayerForTheExplosionToLeaveAfter5Seconds()
    {
        FPS fps = Player(-10);
        GameObject pickup = new GameObject { tag = "GroundKnive" };
        GameObject target = new GameObject();
        AudioSource voice = target.AddComponent<AudioSource>();
        KillableScript killable = target.AddComponent<KillableScript>();
        (killable.scream, killable.explosion) = (new AudioClip(), Explosion());
        // While the GroundKnive object exists, 11 s pass with the target neither killable nor
        // screaming.
        Run(11);
        Assert.False(killable.isKillable || voice.isPlaying);
        GameObject.Destroy(pickup);
        Run(0.05f);
        // Within two frames of the knife leaving, the voice takes the scream clip on loop.
        Assert.Equal((true, killable.scream, true), (killable.isKillable, voice.clip, voice.loop));
        Run(10.1f);
        Assert.True(voice.isPlaying && Engine.objects.Contains(target));
        // Puts the player 3.8 units from the target at the origin.
        fps.transform.position = new Vector3(0, 0, -3.8f);
        Run(4.9f);
        // Target removed and exactly one Explosion clone present, the template being outside
        // Engine.objects.
        Assert.Equal((false, 1), (Engine.objects.Contains(target), Engine.objects.Count(o => o.tag == "Explosion")));
        Run(0.3f);
        // 0.3 s later no active Explosion remains.
        Assert.Null(GameObject.FindGameObjectWithTag("Explosion"));
    }

    [Fact]
    public void PersonsDanceScreamOnceAtTheAlarmAndOnceAttackableExplodeNearThePlayer()
    {
        FPS fps = Player(-10);
        isalarm alarm = Alarm();
        GameObject persons = new GameObject();
        Animator animator = persons.AddComponent<Animator>();
        AudioSource voice = persons.AddComponent<AudioSource>();
        giveANim script = persons.AddComponent<giveANim>();
        (script.anims, script.explosion) = (new RuntimeAnimatorController(), Explosion());
        GameObject person = new GameObject("Unknown Person (1)");
        person.transform.position = new Vector3(0, 0, 5);
        person.transform.parent = persons.transform;
        // About 2 s in, the persons' Animator has the dance controller.
        Run(2.05f);
        Assert.Same(script.anims, animator.runtimeAnimatorController);
        // By 26.25 s the controller is cleared.
        Run(24.2f);
        Assert.Null(animator.runtimeAnimatorController);

        alarm.isAlarm = true;
        // Once the alarm is raised, the scream starts within 10.2 s.
        Run(10.2f);
        Assert.True(voice.isPlaying);
        voice.Stop();
        alarm.isAlarm = false;
        // Once lowered, 14.5 s pass with no scream and no attackable group; 2.2 s more make it
        // attackable.
        Run(14.5f);
        Assert.False(voice.isPlaying || script.attakable);
        Run(2.2f);
        Assert.True(script.attakable);
        // z 2 is 3 units from the person at 5; within two frames the alarm rises again, the person
        // is destroyed and an explosion appears at its z.
        fps.transform.position = new Vector3(0, 0, 2);
        Run(0.05f);
        Assert.True(alarm.isAlarm && !Engine.objects.Contains(person));
        Assert.Equal(5, GameObject.FindGameObjectWithTag("Explosion").transform.position.z);
    }

    [Fact]
    public void AlarmQuitsOnce22SecondsAfterItIsRaisedOnlyWhenArmed()
    {
        int quits = 0;
        // A handler on the static event counts quits from this test on.
        Application.quitting += () => quits++;
        isalarm alarm = Alarm();
        alarm.isAlarm = true;
        // Raised but unarmed for 30 s, the alarm does not quit.
        Run(30);
        alarm.ala = true;
        Run(21.9f);
        Assert.Equal(0, quits);
        // Armed at 30 s, it quits once, between 21.9 and 22.1 s later.
        Run(0.2f);
        Assert.Equal(1, quits);
    }

    [Fact]
    public void LightChangesEvery0Point1To1SecondsAndStaysAfter24()
    {
        Light light = new GameObject().AddComponent<Light>();
        light.gameObject.AddComponent<lightrandom>();
        (float at, Color color, Quaternion turn) last = (0, light.color, light.transform.rotation);
        // Tracks the time, color and rotation of the last change; both must change together, 0.09
        // to 1.04 s after the previous change, a margin around 0.1 to 1 s for changes seen only on
        // 1/32 s frames.
        while (Time.time < 24.1f)
        {
            Run(1 / 32f);
            if (!light.color.Equals(last.color) || !last.turn.Equals(light.transform.rotation))
            {
                Assert.False(light.color.Equals(last.color) || last.turn.Equals(light.transform.rotation));
                Assert.InRange(Time.time - last.at, 0.09f, 1.04f);
                last = (Time.time, light.color, light.transform.rotation);
            }
        }
        // The last change falls after 23 s, and 10 s later color and rotation are still the same.
        Assert.True(last.at > 23);
        Run(10);
        Assert.Equal((last.color, last.turn), (light.color, light.transform.rotation));
    }

    [Fact]
    public void ExitLoadsTheSceneAfterTheActiveOne()
    {
        GameObject exit = new GameObject();
        exit.AddComponent<scenechange>();
        exit.SendMessage("OnTriggerEnter");
        exit.SendMessage("OnTriggerEnter");
        // After Clear the scene index is 0, and the two triggers step it to 2, one each.
        Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SequenceRevealsAtItsTimesAndSwitchesTheMusicOnceAtTheAlarm()
    {
        isalarm alarm = Alarm();
        spoflight director = new GameObject().AddComponent<spoflight>();
        (director.so, director.knive) = (Hidden(), Hidden());
        (director.as1, director.as2, director.as3, director.as4) = (Sound(), Sound(), Sound(), Sound());
        director.as2.Play();
        // The stranger stays hidden through 23.9 s.
        Run(23.9f);
        Assert.False(director.so.activeSelf);
        // By about 51.85 s the stranger is shown with as1 silent; half a second later as1 plays
        // while the knife is hidden, and another half second shows the knife.
        Run(27.95f);
        Assert.Equal((true, false), (director.so.activeSelf, director.as1.isPlaying));
        Run(0.5f);
        Assert.Equal((true, false), (director.as1.isPlaying, director.knive.activeSelf));
        Run(0.5f);
        Assert.True(director.knive.activeSelf);

        alarm.isAlarm = true;
        Run(0.05f);
        // Within two frames of the alarm, as2 stops and as3 and as4 start; stopping as3 and
        // waiting a second checks that it is not restarted.
        Assert.Equal((false, true, true), (director.as2.isPlaying, director.as3.isPlaying, director.as4.isPlaying));
        director.as3.Stop();
        Run(1);
        Assert.False(director.as3.isPlaying);
    }
}
