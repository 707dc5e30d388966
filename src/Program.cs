/*
 * Starts the application on a MainForm, passing the first command-line argument as an image path
 * when there is one; any further arguments are ignored.
 */
using System;
using System.Windows.Forms;
using EmotionGraffiti.Forms;

namespace EmotionGraffiti
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。命令行给出图片路径时直接在画布中打开它。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length > 0)
                Application.Run(new MainForm(args[0]));
            else
                Application.Run(new MainForm());
        }
    }
}
