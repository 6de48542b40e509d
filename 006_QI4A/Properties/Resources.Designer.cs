using System.Drawing;
using System.Globalization;
using System.IO;

namespace QI4A.Properties
{
    /// <summary>
    /// 문자열 리소스(Resources.resx, 영어는 Resources.en.resx)와 두 아이콘을 읽는 클래스.
    /// 아이콘은 Properties/chartIcon.ico, Properties/settingsIcon.png를 EmbeddedResource로 담아 읽습니다.
    /// </summary>
    public class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal Resources() { }

        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("QI4A.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static Icon chartIcon
        {
            get
            {
                using (Stream stream = getStream("chartIcon.ico"))
                    return new Icon(stream);
            }
        }

        public static Bitmap settingsIcon
        {
            get
            {
                using (Stream stream = getStream("settingsIcon.png"))
                using (Bitmap bitmap = new Bitmap(stream))
                    return new Bitmap(bitmap);
            }
        }

        private static Stream getStream(string fileName)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream("QI4A.Properties." + fileName);
        }
    }
}
