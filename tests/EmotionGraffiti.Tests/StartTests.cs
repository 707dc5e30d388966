using System.IO;
using System.Windows.Forms;
using EmotionGraffiti.Controls;
using EmotionGraffiti.Forms;
using EmotionGraffiti.Tools;
using Xunit;

namespace EmotionGraffiti.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensWithTheBubbleToolActive()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                Ui.Pump();
                Assert.IsType<BubbleTool>(Ui.Get<Tool>(form, "currentTool"));
                Assert.True(Ui.Get<ToolStripButton>(form, "tsBtnBubble").Checked);
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                form.Close();
            }
        }
    }
}
