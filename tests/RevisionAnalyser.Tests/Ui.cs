/*
 * Drives the program's Windows Forms UI from tests. Each test body runs on its own STA thread.
 * Modal dialogs are answered by a polling timer, and the program's fields, methods and controls
 * are reached through reflection. Waits pump that thread's message loop, which lets timers,
 * dialogs and background completions make progress while a test waits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RevisionAnalyser.Controls;
using RevisionAnalyser.Global;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RevisionAnalyser.Tests
{
    /// <summary>
    /// Runs test bodies on a UI thread of their own, answers the program's modal dialogs as a user
    /// would, and reaches the forms' controls by their names.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// The thread is STA because Windows Forms needs it. It is a background thread, so one that
        /// hangs past the three-minute join cannot keep the test process alive. The body's
        /// exception is rethrown with ToString to keep its original stack trace, and the project is
        /// closed in every case so the next test starts without one.
        /// </summary>
        public static void Run(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception ex) { error = ex; }
                finally { CurrentProject.Instance.Close(); }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(3)), "The test did not finish in time.");
            if (error != null) throw new Exception(error.ToString());
        }

        /// <summary>
        /// Once a form of the given type shows on this thread (a dialog opened later), runs the
        /// answer on it.
        /// </summary>
        public static void When(string typeName, Action<Form> answer)
        {
            // A Forms timer ticks only while this thread pumps messages, for example inside a
            // modal dialog's own loop or in WaitUntil.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // The InvokeRequired check keeps forms owned by other threads from matching.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible && !f.InvokeRequired);
                if (form == null) return;
                // The timer is stopped and disposed before the answer runs, so each registration
                // answers exactly one form.
                timer.Stop();
                timer.Dispose();
                answer(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next message box with the given button and returns a box holding its text,
        /// filled once it showed.
        /// </summary>
        public static string[] AnswerMessage(DialogResult result)
        {
            // A one-item array is returned so the caller can read the text after the box has
            // closed. The item stays null until the box has shown.
            string[] text = new string[1];
            When("MessageBoxForm", box =>
            {
                text[0] = (string)Field(box, "msgbox_text");
                // Setting DialogResult on a modal form closes it with that result.
                box.DialogResult = result;
            });
            return text;
        }

        public static MainForm StartMainForm()
        {
            MainForm main = new MainForm();
            main.Show();
            // The form counts as ready once its _splash field has been cleared.
            WaitUntil(() => Field(main, "_splash") == null);
            return main;
        }

        public static void WaitUntil(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // If the condition already holds, this returns at once. Otherwise it pumps messages
            // every 20 ms and fails the test after 60 seconds.
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "Waited too long.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static object Field(object target, string name)
        {
            // Base types are searched one by one, because GetField does not return private fields
            // that a base class declares.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static T Control<T>(object form, string name)
        {
            return (T)Field(form, name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            // An overload matches when its parameter count equals the argument count and each
            // non-null argument is an instance of its parameter type. A null argument fits any
            // parameter. If no overload matches, First throws.
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length
                    && m.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(fits => fits));
            return method.Invoke(target, args);
        }

        public static object Property(object target, string name)
        {
            // Only public instance properties are found.
            return target.GetType().GetProperty(name).GetValue(target, null);
        }

        public static void Click(object form, string button)
        {
            Control<Button>(form, button).PerformClick();
        }

        public static void Click(ToolStripItem item)
        {
            item.PerformClick();
        }

        public static List<TreeNode> AllNodes(MainForm main)
        {
            TreeView tree = main.GetSolidSXControl().Controls.OfType<TreeView>().Single();
            List<TreeNode> all = new List<TreeNode>();
            // The nodes come out in stack order, not tree order; callers sort them through Names.
            Stack<TreeNode> open = new Stack<TreeNode>(tree.Nodes.Cast<TreeNode>());
            while (open.Count > 0)
            {
                TreeNode node = open.Pop();
                all.Add(node);
                foreach (TreeNode child in node.Nodes) open.Push(child);
            }
            return all;
        }

        public static string[] Names(IEnumerable<TreeNode> nodes)
        {
            // The ordinal comparison makes the order independent of culture.
            return nodes.Select(node => node.Text).OrderBy(name => name, StringComparer.Ordinal).ToArray();
        }

        public static void ClickSlider(RevisionSlider slider, DateTime date)
        {
            // The method's result arrives as a boxed double, so it is unboxed as double before
            // being truncated to int; for example, 123.7 becomes 123.
            int x = (int)(double)Call(slider, "GetPositionFromDate", date);
            // OnMouseClick is protected, so it is invoked through reflection to simulate a single
            // left click at that x and y = 10.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(slider, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 10, 0) });
        }
    }
}
