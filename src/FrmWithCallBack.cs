using System.IO;
using System.Threading.Tasks;
using Sunny.UI;

namespace Obsalin
{
    /// <summary>The base form of the tool windows.</summary>
    public class FrmWithCallBack : UIForm
    {
        protected virtual Task Execute()
        {
            return Task.CompletedTask;
        }

        /// <summary>Writes the bytes to filename.ext under App.PathSessions and returns the file's path.</summary>
        public string UploadPath(byte[] bytes, string filename, string ext)
        {
            Directory.CreateDirectory(App.PathSessions);
            string path = Path.Combine(App.PathSessions, $"{filename}.{ext.TrimStart('.')}");
            File.WriteAllBytes(path, bytes);
            return path;
        }
    }
}
