// Stand-in for the Unity engine: the host's frame call. It runs Start and Update on active objects,
// moves the bodies, tells them of new contacts, then destroys what was destroyed and loads a scene.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Tilemaps;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<Object> ToDestroy = new List<Object>();
        static HashSet<(GameObject, GameObject)> Contacts = new HashSet<(GameObject, GameObject)>();
        static System.Action SceneToLoad;

        internal static void DestroyAtEndOfFrame(Object obj)
        {
            ToDestroy.Add(obj);
        }

        internal static void LoadAtEndOfFrame(System.Action build)
        {
            SceneToLoad = build;
        }

        public static void RunFrame()
        {
            Input.NextFrame();
            List<GameObject> Live = Objects.FindAll(o => o.activeInHierarchy);
            List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
            foreach (GameObject O in Live)
            {
                foreach (Component C in O.GetComponents())
                {
                    if (C is MonoBehaviour B)
                    {
                        Behaviours.Add(B);
                    }
                }
            }
            foreach (MonoBehaviour B in Behaviours)
            {
                if (!B.HasStarted)
                {
                    B.HasStarted = true;
                    Send(B, "Start");
                }
            }
            foreach (MonoBehaviour B in Behaviours)
            {
                if (B.gameObject.activeInHierarchy)
                {
                    Send(B, "Update");
                }
            }
            MoveBodies(Live);
            EndFrame();
        }

        static void EndFrame()
        {
            foreach (Object O in ToDestroy)
            {
                if (O is GameObject G)
                {
                    DestroyTree(G);
                    G.transform.SetParent(null);
                }
                else if (O is Component C)
                {
                    C.IsDestroyed = true;
                    C.gameObject.RemoveComponent(C);
                }
            }
            ToDestroy.Clear();
            Objects.RemoveAll(o => o.IsDestroyed);
            if (SceneToLoad != null)
            {
                System.Action Build = SceneToLoad;
                SceneToLoad = null;
                foreach (GameObject O in Objects)
                {
                    MarkDestroyed(O);
                }
                Objects.Clear();
                Contacts.Clear();
                Build();
            }
        }

        static void MarkDestroyed(GameObject obj)
        {
            obj.IsDestroyed = true;
            foreach (Component C in obj.GetComponents())
            {
                C.IsDestroyed = true;
            }
        }

        static void DestroyTree(GameObject obj)
        {
            MarkDestroyed(obj);
            foreach (Transform Child in obj.transform.GetChildren())
            {
                DestroyTree(Child.gameObject);
            }
        }

        // Bodies with a collider don't move into a cell that holds a tile on a Tilemap with a TilemapCollider2D.
        static void MoveBodies(List<GameObject> Live)
        {
            float Step = Time.deltaTime;
            List<Tilemap> SolidMaps = new List<Tilemap>();
            List<GameObject> Colliding = new List<GameObject>();
            HashSet<(GameObject, GameObject)> NewContacts = new HashSet<(GameObject, GameObject)>();
            foreach (GameObject O in Live)
            {
                if (O.GetComponent<TilemapCollider2D>() && O.GetComponent<Tilemap>())
                {
                    SolidMaps.Add(O.GetComponent<Tilemap>());
                }
            }
            foreach (GameObject O in Live)
            {
                Rigidbody2D Body = O.GetComponent<Rigidbody2D>();
                if (!Body || !O.activeInHierarchy)
                {
                    continue;
                }
                // Velocity changes by force over mass plus gravity times gravity scale, once per
                // RunFrame and by Time.deltaTime. Drag and angularDrag are ignored, unlike Unity,
                // which applies drag.
                Body.velocity += (Body.Force * (1 / Body.mass) + new Vector2(0, Rigidbody2D.Gravity * Body.gravityScale)) * Step;
                Body.Force = new Vector2(0, 0);
                Collider2D Box = O.GetComponent<Collider2D>();
                Vector3 From = O.transform.position;
                Vector3 To = From + new Vector3(Body.velocity.x * Step, 0, 0);
                if (Box)
                {
                    Colliding.Add(O);
                    if (MovesIntoTile(SolidMaps, From, To, Box.size * 0.5f, O, NewContacts))
                    {
                        // A blocked axis loses its velocity, and the body stays where it was on
                        // that axis instead of moving up to touch the tile, unlike Unity, which
                        // brings it into contact.
                        Body.velocity.x = 0;
                        To = From;
                    }
                    From = To;
                }
                To = From + new Vector3(0, Body.velocity.y * Step, 0);
                if (Box && MovesIntoTile(SolidMaps, From, To, Box.size * 0.5f, O, NewContacts))
                {
                    Body.velocity.y = 0;
                    To = From;
                }
                O.transform.position = To;
            }
            for (int i = 0; i < Colliding.Count; i++)
            {
                for (int j = i + 1; j < Colliding.Count; j++)
                {
                    Vector2 Apart = Colliding[i].transform.position - Colliding[j].transform.position;
                    Vector2 Reach = (Colliding[i].GetComponent<Collider2D>().size + Colliding[j].GetComponent<Collider2D>().size) * 0.5f;
                    // Overlapping bodies are only told of the contact. They are not pushed apart,
                    // unlike Unity, which separates colliding bodies.
                    if (System.Math.Abs(Apart.x) < Reach.x && System.Math.Abs(Apart.y) < Reach.y)
                    {
                        NewContacts.Add((Colliding[i], Colliding[j]));
                        NewContacts.Add((Colliding[j], Colliding[i]));
                    }
                }
            }
            foreach ((GameObject Self, GameObject Other) in NewContacts)
            {
                if (!Contacts.Contains((Self, Other)))
                {
                    foreach (Component C in Self.GetComponents())
                    {
                        if (C is MonoBehaviour B)
                        {
                            Send(B, "OnCollisionEnter2D", new Collision2D(Other));
                        }
                    }
                }
            }
            Contacts = NewContacts;
        }

        static bool MovesIntoTile(List<Tilemap> SolidMaps, Vector3 From, Vector3 To, Vector2 Half, GameObject Body, HashSet<(GameObject, GameObject)> NewContacts)
        {
            foreach (Tilemap Map in SolidMaps)
            {
                for (int x = (int)System.Math.Floor(To.x - Half.x); x < To.x + Half.x; x++)
                {
                    for (int y = (int)System.Math.Floor(To.y - Half.y); y < To.y + Half.y; y++)
                    {
                        if (Map.GetTile(new Vector3Int(x, y, 0)) != null && !Overlaps(From, Half, x, y))
                        {
                            // Only the body is told of touching the tilemap, and the tilemap's
                            // object gets no OnCollisionEnter2D, unlike Unity, which sends the
                            // message to both.
                            NewContacts.Add((Body, Map.gameObject));
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        static bool Overlaps(Vector3 Centre, Vector2 Half, int x, int y)
        {
            return Centre.x - Half.x < x + 1 && Centre.x + Half.x > x && Centre.y - Half.y < y + 1 && Centre.y + Half.y > y;
        }

        static readonly Dictionary<(System.Type, string), MethodInfo> Methods = new Dictionary<(System.Type, string), MethodInfo>();

        // Runs a script's method by name, private ones included; an exception goes to standard error and the frame goes on.
        static void Send(MonoBehaviour Target, string MethodName, params object[] Arguments)
        {
            System.Type T = Target.GetType();
            if (!Methods.TryGetValue((T, MethodName), out MethodInfo Method))
            {
                Method = T.GetMethod(MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                Methods[(T, MethodName)] = Method;
            }
            try
            {
                Method?.Invoke(Target, Method.GetParameters().Length == 0 ? null : Arguments);
            }
            catch (TargetInvocationException E)
            {
                System.Console.Error.WriteLine(E.InnerException);
            }
        }
    }
}
