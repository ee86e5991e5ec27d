// Runs scene 0 as the example builds it, frame by frame, and stages what a test needs.
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // Scene 0 built, its scripts not yet started.
    public static GameManager Load(int Seed = 1)
    {
        // Seeding makes the world repeat for a seed; the Time and Input statics are reset because
        // they outlive a test, and the assembly attribute above keeps tests from running at once
        // on them.
        Random.InitState(Seed);
        Time.timeScale = 1;
        Time.FrameStep = 0.02f;
        Input.ResetInputAxes();
        Input.mousePosition = new Vector3(0, 0, 0);
        // LoadScene only queues Scene0.Build for the end of the frame, so this one RunFrame builds
        // the scene before Manager looks for it.
        SceneManager.RegisterScene(0, Scene0.Build);
        SceneManager.LoadScene(0);
        Engine.RunFrame();
        return Manager();
    }

    // A started game whose player stands on the ground at (50.5, 51.25).
    public static GameManager NewGame(int Seed = 1)
    {
        GameManager Manager = Load(Seed);
        // 60 frames, 1.2 s at 0.02 s a frame.
        Frames(60);
        return Manager;
    }

    public static GameManager Manager()
    {
        // Looked up afresh on each call, so after a reload it gives the new manager.
        return GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    public static void Frames(int Count)
    {
        for (int i = 0; i < Count; i++)
        {
            Engine.RunFrame();
        }
    }

    // Runs frames until Done holds, at most Limit of them; tells whether it came.
    public static bool FramesUntil(System.Func<bool> Done, int Limit = 3000)
    {
        // Done is checked before each frame, so no frame runs if it already holds; it is read once
        // more for the result, which is false if Limit frames passed without it.
        for (int i = 0; i < Limit && !Done(); i++)
        {
            Engine.RunFrame();
        }
        return Done();
    }

    public static void SetBlock(int x, int y, int Type, bool OnFire = false)
    {
        GameManager M = Manager();
        // Type goes before fire because SetBlockType puts fire out, as RuleTests checks.
        M.BlockArrays[x].Blocks[y].SetBlockType(Type);
        M.BlockArrays[x].Blocks[y].SetIsOnFire(OnFire);
        M.UpdateTile(M.BlockArrays, x, y);
    }

    public static Block BlockAt(int x, int y)
    {
        return Manager().BlockArrays[x].Blocks[y];
    }

    public static GameObject Spawn(GameObject Prefab, float x, float y)
    {
        return Object.Instantiate(Prefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    public static HealthbarScript Bar(GameObject Healthbar)
    {
        return Healthbar.GetComponent<HealthbarScript>();
    }

    public static System.Collections.Generic.List<T> All<T>(string Tag = "Untagged") where T : Component
    {
        System.Collections.Generic.List<T> Found = new System.Collections.Generic.List<T>();
        // Searches only objects carrying Tag, "Untagged" by default, so tagged objects such as
        // pickups need their tag passed.
        foreach (GameObject O in GameObject.FindGameObjectsWithTag(Tag))
        {
            if (O.GetComponent<T>())
            {
                Found.Add(O.GetComponent<T>());
            }
        }
        return Found;
    }
}
