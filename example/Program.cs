// The host, in Unity's place: builds the scene as its inspector would and runs the frames.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Rebuilds the scene and returns its catapult; it can be called again, as each test does,
    /// because the object list, the mouse edges and both singletons are reset first.
    /// </summary>
    public static SpawnScript LoadScene(bool kamen3, bool android)
    {
        Engine.objects.Clear();
        // Leaves the button released, so a press in the new scene's first frame counts as Down and
        // no release from the last scene carries over.
        Input.SetMouse(new Vector3(), false);
        SpawnScript.Instance = null;
        // Controll.Start only takes Instance while it is null, so a stale one would otherwise
        // remain.
        Controll.Instance = null;
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;

        GameObject ball = Stone(kamen3 ? "kamen3" : "kamen");
        // The stub's Instantiate copies children too, so with kamen3 one clone yields three
        // bodies, the count the kamen3 test expects.
        if (kamen3)
        {
            Stone("kamen").transform.SetParent(ball.transform);
            Stone("kamen").transform.SetParent(ball.transform);
        }
        SpawnScript catapult = new GameObject("catapult").AddComponent<SpawnScript>();
        catapult.BallPrefb = ball;
        catapult.dot = new GameObject("dot") { activeSelf = false };
        catapult.mass = 1;
        catapult.firePower = 5;
        new GameObject("controll").AddComponent<Controll>();
        new GameObject("game manager").AddComponent<GameManagerScript>().spawnspot = new GameObject("target");
        new GameObject("plugin").AddComponent<TCManager>();
        return catapult;
    }

    static GameObject Stone(string name)
    {
        GameObject stone = new GameObject(name);
        Rigidbody2D body = stone.AddComponent<Rigidbody2D>();
        body.constraints = RigidbodyConstraints2D.FreezeAll;
        body.simulated = false;
        return stone;
    }

    /// <summary>
    /// Prefab stones are left unsimulated, so only bodies with simulated set are counted; objects
    /// without a body give null and are dropped.
    /// </summary>
    public static Rigidbody2D[] Stones() =>
        Engine.objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b?.simulated == true).ToArray();

    static void Main(string[] args)
    {
        SpawnScript catapult = LoadScene(args.Contains("kamen3"), args.Contains("android"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Each line is x, y and 1 for a held button, for example 400 100 1.
            float[] frame = line.Split(' ').Select(float.Parse).ToArray();
            Input.SetMouse(new Vector3(frame[0], frame[1], 0), frame[2] == 1);
            Engine.RunFrame(0.1f);
            Console.WriteLine($"angle {catapult.transform.eulerAngles.z:F2} velocity {SpawnScript.velocity:F2} dot {catapult.dot.activeSelf}"
                + $" target {GameObject.Find("spawn").transform.position} stones {string.Join(" ", Stones().Select(b => b.velocity))}");
        }
    }
}
