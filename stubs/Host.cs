// Stand-in for the Unity player that runs a scene: a host entry, not Unity's API, for the example and
// the tests. It loads a scene from a builder, runs frames, presses keys, clicks buttons and lets
// two objects meet, sending the scripts their messages by name as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static bool loading, reload;
        static Action builder;
        static HashSet<string> pressed = new HashSet<string>();

        public static bool quitting { get; internal set; }

        // Builds the scene anew, then wakes every active object once the whole scene is there.
        public static void Load(Action build)
        {
            builder = build;
            reload = quitting = false;
            foreach (var g in objects) Mark(g);
            objects.Clear();
            invokes.Clear();
            loading = true;
            build();
            loading = false;
            foreach (var g in objects.ToArray()) Awaken(g);
        }

        // One frame of 1/60 s game time: Start, FixedUpdate (not while time stands still), Update,
        // due Invokes, then the destroys and a level load asked for during the frame.
        public static void Frame()
        {
            Input.up = Input.down;
            Input.down = pressed;
            pressed = new HashSet<string>();
            var live = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
            foreach (var b in live)
                if (Running(b) && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            if (Time.timeScale > 0)
                foreach (var b in live)
                    if (Running(b)) Send(b, "FixedUpdate");
            foreach (var b in live)
                if (Running(b)) Send(b, "Update");
            for (int i = 0; i < invokes.Count; i++)
                invokes[i] = (invokes[i].target, invokes[i].method, invokes[i].time - Time.deltaTime);
            foreach (var due in invokes.Where(v => v.time <= 0).ToArray())
            {
                invokes.Remove(due);
                Send(due.target, due.method);
            }
            EndFrame();
        }

        // The key goes down in the next frame and up in the one after.
        public static void PressKey(string name) => pressed.Add(name);

        // A UI button: calls the handler on the first of the object's scripts that has it.
        public static object Click(GameObject target, string handler)
        {
            var script = target.components.FirstOrDefault(c => Method(c, handler, 0) != null);
            if (script == null) throw new ArgumentException("no handler " + handler + " on " + target.name);
            var result = Send(script, handler);
            EndFrame();
            return result;
        }

        // The two objects meet: OnTriggerEnter2D to both sides when either collider is a trigger, else
        // OnCollisionEnter2D. A child collider's message also goes to the object holding its Rigidbody2D.
        public static void Touch(GameObject a, GameObject b)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            if (!a.activeInHierarchy || !b.activeInHierarchy || ca == null || cb == null || !ca.enabled || !cb.enabled)
            {
                Console.WriteLine("no contact");
                return;
            }
            bool trigger = ca.isTrigger || cb.isTrigger;
            Meet(a, trigger ? cb : new Collision2D { gameObject = b }, trigger);
            Meet(b, trigger ? ca : new Collision2D { gameObject = a }, trigger);
            EndFrame();
        }

        // Any object of the scene by path ("bunny/feet"), active or not.
        public static GameObject Find(string path)
        {
            var names = path.Split('/');
            var t = objects.FirstOrDefault(g => g.transform.parent == null && g.name == names[0])?.transform;
            foreach (var n in names.Skip(1)) t = t?.Find(n);
            return t?.gameObject;
        }

        static void Meet(GameObject self, object other, bool trigger)
        {
            string message = trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
            var body = self.transform;
            while (body.parent != null && body.GetComponent<Rigidbody2D>() == null) body = body.parent;
            foreach (var c in self.components.ToArray()) Send(c, message, other);
            if (body != self.transform)
                foreach (var c in body.gameObject.components.ToArray()) Send(c, message, other);
        }

        // Awake, once, for each script of an active object and its active children.
        internal static void Awaken(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            foreach (var child in g.transform.children.ToArray()) Awaken(child.gameObject);
        }

        static bool Running(MonoBehaviour b) => b.enabled && b.awoken && b.gameObject.activeInHierarchy;

        static MethodInfo Method(Component c, string name, int arguments)
        {
            var m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m != null && m.GetParameters().Length == arguments ? m : null;
        }

        // A message by name; an exception it throws is printed and the frame goes on, as in Unity.
        static object Send(Component c, string name, params object[] args)
        {
            try
            {
                return Method(c, name, args.Length)?.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return null;
            }
        }

        static void EndFrame()
        {
            foreach (var o in doomed.OfType<GameObject>()) Mark(o);
            doomed.Clear();
            objects.RemoveAll(g => g.destroyed);
            invokes.RemoveAll(v => v.target.destroyed);
            if (reload) Load(builder);
        }

        // A destroyed object takes its children and scripts with it.
        static void Mark(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            foreach (var child in g.transform.children) Mark(child.gameObject);
        }
    }
}
