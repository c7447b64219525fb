// Stand-in for the Unity engine's player loop, as the host side (not Unity API): it loads a scene
// built in code, steps frames (Start, FixedUpdate, physics, Update, coroutines, LateUpdate, tweens)
// and queues a tap. The start and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public int frame;
            public float until;
            public bool done;
        }

        /// <summary>Starts a new scene: the objects of the last one are gone, and no Awake runs until Load.</summary>
        public static void NewScene()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            routines.Clear();
            DG.Tweening.Tweener.running.Clear();
            // Unlike Unity, where Time.time keeps counting across scene loads, the clock restarts
            // at zero for each new scene.
            Time.time = 0;
            Input.Clear();
            loading = true;
        }

        /// <summary>All objects of the scene exist: each active component wakes, as when Unity loads a scene.</summary>
        public static void Load()
        {
            loading = false;
            foreach (var go in objects.ToList())
                if (go.activeInHierarchy)
                    go.components.ToList().ForEach(Awake);
        }

        /// <summary>Queues a tap at a screen position for the next frame.</summary>
        public static void Tap(float x, float y) => Input.Press(new Vector3(x, y, 0));

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.001f; t += Time.deltaTime) Step();
        }

        public static void Step()
        {
            frame++;
            Starts();
            Time.time += Time.deltaTime;
            // FixedUpdate and the physics step run exactly once per frame here, whereas Unity runs
            // them zero or more times per frame to keep a fixed timestep.
            Call("FixedUpdate");
            Physics.Step();
            Resume(r => r.wait is WaitForFixedUpdate);
            Starts();
            Call("Update");
            Resume(r => r.wait == null && r.frame < frame || r.wait is WaitForSeconds && Time.time >= r.until - 0.0001f);
            Call("LateUpdate");
            DG.Tweening.Tweener.UpdateAll(Time.deltaTime);
            Resume(r => r.wait is WaitForEndOfFrame);
            Input.Clear();
        }

        internal static void Awake(Component component)
        {
            if (loading || component.awoken || !component.gameObject.activeInHierarchy) return;
            component.awoken = true;
            Invoke(component, "Awake");
        }

        internal static void ActivityChanged(GameObject go, bool wasActive)
        {
            if (go.activeInHierarchy == wasActive) return;
            if (!wasActive)
            {
                foreach (var component in go.components.ToList()) Awake(component);
                foreach (Transform child in go.transform)
                    if (child.gameObject.activeSelf) ActivityChanged(child.gameObject, false);
            }
            else
                routines.ForEach(r => r.done |= !r.owner.gameObject.activeInHierarchy);
        }

        static IEnumerable<MonoBehaviour> Running() =>
            objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())
                .Where(b => b.awoken && b.enabled && b.gameObject.activeInHierarchy);

        static void Starts()
        {
            MonoBehaviour next;
            while ((next = Running().FirstOrDefault(b => !b.started)) != null)
            {
                next.started = true;
                Invoke(next, "Start");
            }
        }

        static void Call(string method)
        {
            foreach (var behaviour in Running())
                if (behaviour.started) Invoke(behaviour, method);
        }

        /// <summary>Calls a message method by name, private ones too, as Unity does.</summary>
        internal static void Invoke(Component target, string method, params object[] args)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out var info))
            {
                for (var type = target.GetType(); type != null && info == null; type = type.BaseType)
                    info = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                methods[key] = info;
            }
            try { info?.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
            return new Coroutine();
        }

        static void Advance(Routine routine)
        {
            if (routine.body.MoveNext())
            {
                routine.wait = routine.body.Current;
                routine.frame = frame;
                if (routine.wait is WaitForSeconds wait) routine.until = Time.time + wait.seconds;
            }
            else routine.done = true;
            routine.done |= !routine.owner.gameObject.activeInHierarchy;
        }

        static void Resume(Func<Routine, bool> due)
        {
            foreach (var routine in routines.ToList())
                if (!routine.done && due(routine)) Advance(routine);
            routines.RemoveAll(r => r.done);
        }

        /// <summary>Plain physics: bodies fall and rest on the box colliders under them.</summary>
        static class Physics
        {
            /// <summary>
            /// Only falling is modelled: one vertical speed under gravity, stopped on the top face
            /// of any box overlapping sideways. Unlike Unity's physics there is no sideways or
            /// upward blocking, bounce, friction or rotation.
            /// </summary>
            public static void Step()
            {
                var colliders = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).ToList();
                foreach (var body in objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
                {
                    Transform t = body.transform;
                    body.velocity += -9.81f * Time.deltaTime;
                    Vector3 p = t.position, half = t.lossyScale * 0.5f;
                    p.y += body.velocity * Time.deltaTime;
                    var touching = new List<Collider>();
                    foreach (var collider in colliders.Where(c => c.gameObject != body.gameObject))
                    {
                        Vector3 c = collider.transform.position, size = collider.transform.lossyScale * 0.5f;
                        if (Mathf.Abs(p.x - c.x) < half.x + size.x && p.y - half.y <= c.y + size.y + 0.0001f && p.y > c.y)
                        {
                            p.y = Math.Max(p.y, c.y + size.y + half.y);
                            body.velocity = Math.Max(body.velocity, 0);
                            touching.Add(collider);
                        }
                    }
                    t.position = p;
                    // OnCollisionEnter goes only to the moving body's scripts, with a Collision
                    // holding just the collider; Unity also tells the other object and fills
                    // contacts and velocities.
                    foreach (var collider in touching.Where(c => !body.contacts.Contains(c)))
                        foreach (var script in body.gameObject.components.OfType<MonoBehaviour>().ToList())
                            Invoke(script, "OnCollisionEnter", new Collision { collider = collider });
                    body.contacts = touching;
                }
            }
        }
    }
}
