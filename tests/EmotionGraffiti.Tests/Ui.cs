using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EmotionGraffiti.Tests
{
    /// <summary>Drives the program's own forms the way a user would: private handlers, fields, modal dialogs.</summary>
    static class Ui
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object obj, string name)
        {
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null) return (T)f.GetValue(obj);
            }
            throw new MissingFieldException(obj.GetType().Name, name);
        }

        public static object Call(object obj, string name, params object[] args)
        {
            MethodInfo m = obj.GetType().GetMethods(All).First(x => x.Name == name && x.GetParameters().Length == args.Length);
            try { return m.Invoke(obj, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public static void Pump(int ms = 100)
        {
            PumpUntil(() => false, ms);
        }

        /// <summary>Pumps events until the condition holds or the deadline passes; returns the condition.</summary>
        public static bool PumpUntil(Func<bool> done, int ms = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            return done();
        }

        /// <summary>Acts as soon as the condition holds, or once the deadline passes, inside whatever message loop is running then (for modal dialogs).</summary>
        public static void When(Func<bool> ready, Action act, int ms = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                if (!ready() && DateTime.Now < end) return;
                timer.Stop();
                timer.Dispose();
                act();
            };
            timer.Start();
        }

        /// <summary>Acts on the first open form of the given type name as soon as it shows (for modal dialogs).</summary>
        public static void WhenShown(string typeName, Action<Form> act)
        {
            Form f = null;
            When(() => (f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == typeName && x.Visible)) != null, () => act(f), int.MaxValue);
        }

        /// <summary>Clicks a tool strip item the way the strip does: its ItemClicked event.</summary>
        public static void ClickItem(ToolStrip strip, string itemText)
        {
            ToolStripItem item = strip.Items.Cast<ToolStripItem>().First(x => x.Text == itemText);
            Call(strip, "OnItemClicked", new ToolStripItemClickedEventArgs(item));
        }

        /// <summary>Answers the program's own message box (Dialog) with OK or Cancel when it shows.</summary>
        public static void Answer(bool ok)
        {
            WhenShown("Dialog", f => Get<Button>(f, ok ? "btnOK" : "btnCancel").PerformClick());
        }

        /// <summary>Runs an action once after a delay, inside whatever message loop is running then.</summary>
        public static void After(int ms, Action act)
        {
            Timer timer = new Timer { Interval = ms };
            timer.Tick += delegate { timer.Stop(); timer.Dispose(); act(); };
            timer.Start();
        }

        /// <summary>Whether the program's clipboard holds a picture.</summary>
        public static bool ClipboardHasPicture()
        {
            IDataObject data = Clipboard.GetDataObject();
            return data != null && data.GetDataPresent("System.Drawing.Bitmap", true);
        }

        /// <summary>Types a path into a file dialog when it shows and presses its Open/Save button.</summary>
        public static void ChooseFile(string path)
        {
            WhenShown("DialogForm", f =>
            {
                object dialog = Get<object>(f, "owner");
                Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
                Get<Button>(dialog, "openSaveButton").PerformClick();
            });
        }

        /// <summary>A main window as the program starts it, shown.</summary>
        public static EmotionGraffiti.Forms.MainForm Start(string path = null)
        {
            var form = path == null ? new EmotionGraffiti.Forms.MainForm() : new EmotionGraffiti.Forms.MainForm(path);
            form.Show();
            Pump();
            return form;
        }

        public static EmotionGraffiti.Controls.Canvas Canvas(Form form)
        {
            return Get<EmotionGraffiti.Controls.Canvas>(form, "emotionCanvas");
        }

        /// <summary>Picks a tool from the tool box.</summary>
        public static void Tool(Form form, string name)
        {
            ClickItem(Get<ToolStrip>(form, "tools"), name);
        }

        /// <summary>Writes a picture file of one colour, or an animated GIF of several, through the program's own GIF writer.</summary>
        public static string Picture(string ext, int width, int height, params Color[] colors)
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
            var frames = colors.Select(c =>
            {
                Bitmap b = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(b)) g.Clear(c);
                return (Image)b;
            }).ToList();
            if (frames.Count > 1)
                EmotionGraffiti.Components.GifCreator.CreateAnimatedGif(frames, path, 100);
            else
                frames[0].Save(path, ext == ".gif" ? System.Drawing.Imaging.ImageFormat.Gif : System.Drawing.Imaging.ImageFormat.Png);
            return path;
        }

        /// <summary>Presses a mouse button on a control, moves through the points and releases at the last.</summary>
        public static void Drag(Control c, params Point[] points)
        {
            Call(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, points[0].X, points[0].Y, 0));
            foreach (Point p in points.Skip(1))
                Call(c, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, p.X, p.Y, 0));
            Point last = points[points.Length - 1];
            Call(c, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, last.X, last.Y, 0));
        }
    }
}
