// Stand-in for Interop.QBoxImg.dll, the chat program's emoticon box. The box keeps each
// emoticon file in a folder per group under the user's application data: QBox/<group>/.
using System;
using System.IO;

namespace QBoxImg
{
    public class clsQQBoxPortClass
    {
        public void QQBoxPort(string group, string action, string file)
        {
            string groupPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QBox", group);
            Directory.CreateDirectory(groupPath);
            File.Copy(file, Path.Combine(groupPath, Path.GetFileName(file)), true);
        }
    }
}
