using System;
using System.Diagnostics;
using System.Windows.Forms;
using EmotionGraffiti.Controls;
using EmotionGraffiti.Forms;
using EmotionGraffiti.Layers;
using Xunit;

namespace EmotionGraffiti.Tests
{
    public class CaptureTests
    {
        [Fact]
        public void ScreenCaptureLandsAsALayer()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                Ui.Pump();
                int sizeChanged = 0;
                form.SizeChanged += delegate { sizeChanged++; };
                // A click without dragging picks the whole screen.
                Process.Start("sh", "-c \"sleep 1; xdotool click 1\"");
                Ui.Call(form, "btnCapture_Click", form, EventArgs.Empty);
                Ui.Pump(2500);
                Console.WriteLine("sizeChanged " + sizeChanged + " state " + form.WindowState);
                Canvas canvas = Ui.Get<Canvas>(form, "emotionCanvas");
                Assert.Single(canvas.LayerList);
                Assert.Equal(LayerType.IMAGE, canvas.LayerList[0].Type);
                Assert.Equal(FormWindowState.Normal, form.WindowState);
            }
        }
    }
}
