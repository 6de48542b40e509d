using System.IO;
using System.Diagnostics.CodeAnalysis;

namespace CommonLibrary.Utils
{
    public class FileUtils
    {
        /// <summary>
        /// 지정한 디렉토리 안의 모든 파일을 삭제합니다.
        /// </summary>
        /// <param name="directory"> 파일을 모두 지우고 싶은 디렉토리 </param>
        public static void RemoveAllFiles(DirectoryInfo directory, bool isWithSubDirectory = false)
        {
            // Only files directly inside the directory go here; the directory itself is never
            // deleted.
            foreach (FileInfo file in directory.GetFiles())
                file.Delete();

            // When false, subdirectories and their contents stay; when true, each is deleted
            // recursively.
            if (isWithSubDirectory)
            {
                foreach (DirectoryInfo subDirectory in directory.GetDirectories())
                    subDirectory.Delete(true);
            }
        }
    }
}
