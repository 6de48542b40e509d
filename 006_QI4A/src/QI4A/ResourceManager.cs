/*
 * Loads the theme brushes and colours from MainWindow's resource dictionary into static
 * properties, opens the project's resource set, and turns two icon images into WPF image sources.
 * Init has to run before any property is read. Until it does, each brush, icon and the resource
 * manager are null, and each colour holds its default value. Other code reads the properties
 * directly, or calls getRuntimeDataColorQueue to get a fresh queue of the ten Pareto data colours.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace QI4A
{
    public sealed class ResourceManager
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();        
        /// <summary>
        /// Base name of the generated resources class, used to open the resource set from
        /// MainWindow's assembly.
        /// </summary>
        private static readonly string resourceLocation = "QI4A.Properties.Resources";
        /// <summary>
        /// This is resolved when the type is first initialised. Single throws unless exactly one
        /// MainWindow is open, and that error surfaces as a TypeInitializationException, so the
        /// main window must already exist before this class is touched.
        /// </summary>
        private static MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        private ResourceManager() { }

        /// <summary>
        /// Created by Init after the style resources have been read, and stays null if reading the
        /// styles throws.
        /// </summary>
        public static System.Resources.ResourceManager resources { get; private set; }

        /// <summary>
        /// Brushes are taken from the window's resources as shared objects. Changing one of them
        /// changes every element that uses the same resource.
        /// </summary>
        public static SolidColorBrush IndigoBackGroundBrush { get; private set; }
        public static SolidColorBrush IndigoMainGridBrush { get; private set; }
        public static SolidColorBrush IndigoSubGridBrush { get; private set; }
        public static SolidColorBrush IndigoTextBrush { get; private set; }
        public static SolidColorBrush IndigoTitleBrush { get; private set; }
        public static SolidColorBrush IndigoSubTitleBrush { get; private set; }
        public static SolidColorBrush IndigoUclLclBrush { get; private set; }
        public static SolidColorBrush IndigoDataBrush { get; private set; }
        public static SolidColorBrush IndigoBlueDataBrush { get; private set; }
        public static SolidColorBrush IndigoBorderBrush { get; private set; }
        public static SolidColorBrush IndigoTableTextBrush { get; private set; }
        
        public static SolidColorBrush TextBoxBorderBrush { get; private set; }
        public static SolidColorBrush TargetTextBoxBackGroundBrush { get; private set; }

        /// <summary>
        /// Filled by readCauseAndEffectStyleResource, which Init calls second, so these stay null
        /// if the Indigo styles fail to load.
        /// </summary>
        public static SolidColorBrush CauseAndEffectMainArrowFillBrush { get; private set; }
        public static SolidColorBrush CauseAndEffectMainArrowStrokeBrush { get; private set; }
        public static SolidColorBrush CauseAndEffectBackGroundBrush { get; private set; }
        public static SolidColorBrush CauseAndEffectTitleBrush { get; private set; }
        public static SolidColorBrush CauseAndEffectTextBrush { get; private set; }        

        public static SolidColorBrush ParetoPlotDataFirstColorBrush { get; private set; }
        public static SolidColorBrush ParetoPlotDataSecondColorBrush { get; private set; }
        public static SolidColorBrush ParetoPlotLineBrush { get; private set; }

        /// <summary>
        /// Color values are structs unboxed from the resources, so each key must hold a Color
        /// rather than a brush, or the cast throws.
        /// </summary>
        public static Color IndigoBackGroundColor { get; private set; }
        public static Color IndigoMainGridColor { get; private set; }
        public static Color IndigoSubGridColor { get; private set; }
        public static Color IndigoTextColor { get; private set; }
        public static Color IndigoTitleColor { get; private set; }
        public static Color IndigoSubTitleColor { get; private set; }
        public static Color IndigoUclLclColor { get; private set; }
        public static Color IndigoDataColor { get; private set; }
        public static Color IndigoBlueDataColor { get; private set; }
        public static Color IndigoBorderColor { get; private set; }
        public static Color IndigoMeanColor { get; private set; }
        public static Color textBoxBorderColor { get; private set; }
        
        /// <summary>
        /// The ten entries that getRuntimeDataColorQueue hands out in numeric order.
        /// </summary>
        public static Color ParetoPlotDataColor1 { get; private set; }
        public static Color ParetoPlotDataColor2 { get; private set; }
        public static Color ParetoPlotDataColor3 { get; private set; }
        public static Color ParetoPlotDataColor4 { get; private set; }
        public static Color ParetoPlotDataColor5 { get; private set; }
        public static Color ParetoPlotDataColor6 { get; private set; }
        public static Color ParetoPlotDataColor7 { get; private set; }
        public static Color ParetoPlotDataColor8 { get; private set; }
        public static Color ParetoPlotDataColor9 { get; private set; }
        public static Color ParetoPlotDataColor10 { get; private set; }

        public static Color ParetoPlotLineColor { get; private set; }

        /// <summary>
        /// Image sources built from the embedded bitmaps, and null until Init reaches them.
        /// </summary>
        public static ImageSource chartIcon { get; private set; }
        public static ImageSource settingsIcon { get; private set; }
        
        /// <summary>
        /// Returns true only when every step succeeds. A missing resource key, a wrong resource
        /// type or an image error is logged and gives false, and any properties assigned before the
        /// failure keep their values.
        /// </summary>
        public static bool Init()
        {
            bool result = false;
            try
            {
                // The Indigo group is read first, so a failure there skips the cause-and-effect
                // brushes, the resource manager and both icons.
                readIndigoStyleResource();
                readCauseAndEffectStyleResource();

                resources = new System.Resources.ResourceManager(resourceLocation, typeof(MainWindow).Assembly);
                // The chartIcon resource is converted with ToBitmap first, while settingsIcon is
                // passed to the converter as it is.
                chartIcon = getBitmapImageFromBitmap(Properties.Resources.chartIcon.ToBitmap());
                settingsIcon = getBitmapImageFromBitmap(Properties.Resources.settingsIcon);
                
                result = true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            return result;
        }

        

        /// <summary>
        /// Converts a GDI bitmap into a WPF BitmapImage by encoding it as PNG into memory and
        /// decoding it again.
        /// </summary>
        private static System.Windows.Media.Imaging.BitmapImage getBitmapImageFromBitmap(System.Drawing.Bitmap bitmap)
        {
            System.Windows.Media.Imaging.BitmapImage bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
            using (System.IO.MemoryStream memory = new System.IO.MemoryStream())
            {
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                // The stream is rewound after writing, otherwise the decoder would start at the
                // end and find no image data.
                memory.Position = 0;
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                // OnLoad makes EndInit read the whole image at once, which is what lets the memory
                // stream be disposed when the using block ends while the image stays usable.
                bitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
            }
            return bitmapImage;
        }

        /// <summary>
        /// FindResource searches the main window and its ancestors' resources and throws when a key
        /// is missing. Init catches that error and logs it.
        /// </summary>
        private static void readCauseAndEffectStyleResource()
        {
            CauseAndEffectMainArrowFillBrush = (SolidColorBrush)mainWindow.FindResource("CauseAndEffectMainArrowFillBrush");
            CauseAndEffectMainArrowStrokeBrush = (SolidColorBrush)mainWindow.FindResource("CauseAndEffectMainArrowStrokeBrush");

            CauseAndEffectBackGroundBrush = (SolidColorBrush)mainWindow.FindResource("CauseAndEffectBackGroundBrush");
            CauseAndEffectTitleBrush = (SolidColorBrush)mainWindow.FindResource("CauseAndEffectTitleBrush");
            CauseAndEffectTextBrush = (SolidColorBrush)mainWindow.FindResource("CauseAndEffectTextBrush");            
        }

        /// <summary>
        /// Reads brush and colour keys from the main window into the static properties. Each key
        /// must exist and have the type it is cast to.
        /// </summary>
        private static void readIndigoStyleResource()
        {            
            IndigoBackGroundBrush = (SolidColorBrush)mainWindow.FindResource("IndigoBackGroundBrush");
            IndigoMainGridBrush = (SolidColorBrush)mainWindow.FindResource("IndigoMainGridBrush");
            IndigoSubGridBrush = (SolidColorBrush)mainWindow.FindResource("IndigoMainGridBrush");
            IndigoTextBrush = (SolidColorBrush)mainWindow.FindResource("IndigoTextBrush");
            IndigoTitleBrush = (SolidColorBrush)mainWindow.FindResource("IndigoTitleBrush");
            IndigoSubTitleBrush = (SolidColorBrush)mainWindow.FindResource("IndigoSubTitleBrush");
            IndigoUclLclBrush = (SolidColorBrush)mainWindow.FindResource("IndigoUclLclBrush");
            IndigoDataBrush = (SolidColorBrush)mainWindow.FindResource("IndigoDataBrush");
            IndigoBlueDataBrush = (SolidColorBrush)mainWindow.FindResource("IndigoBlueDataBrush");
            IndigoBorderBrush = (SolidColorBrush)mainWindow.FindResource("IndigoBorderBrush");
            IndigoTableTextBrush = (SolidColorBrush)mainWindow.FindResource("IndigoTableTextBrush");
            TextBoxBorderBrush = (SolidColorBrush)mainWindow.FindResource("TextBoxBorderBrush");
            TargetTextBoxBackGroundBrush = (SolidColorBrush)mainWindow.FindResource("TargetTextBoxBackGroundBrush");            
            ParetoPlotDataFirstColorBrush = (SolidColorBrush)mainWindow.FindResource("ParetoPlotDataFirstColorBrush");
            ParetoPlotDataSecondColorBrush = (SolidColorBrush)mainWindow.FindResource("ParetoPlotDataSecondColorBrush");
            ParetoPlotLineBrush = (SolidColorBrush)mainWindow.FindResource("ParetoPlotLineBrush");

            IndigoBackGroundColor = (Color)mainWindow.FindResource("IndigoBackGroundColor");
            IndigoMainGridColor = (Color)mainWindow.FindResource("IndigoMainGridColor");
            IndigoSubGridColor = (Color)mainWindow.FindResource("IndigoMainGridColor");
            IndigoTextColor = (Color)mainWindow.FindResource("IndigoTextColor");
            IndigoTitleColor = (Color)mainWindow.FindResource("IndigoTitleColor");
            IndigoSubTitleColor = (Color)mainWindow.FindResource("IndigoSubTitleColor");
            IndigoUclLclColor = (Color)mainWindow.FindResource("IndigoUclLclColor");
            IndigoDataColor = (Color)mainWindow.FindResource("IndigoDataColor");
            IndigoBlueDataColor = (Color)mainWindow.FindResource("IndigoBlueDataColor");
            IndigoBorderColor = (Color)mainWindow.FindResource("IndigoBorderColor");
            IndigoMeanColor = (Color)mainWindow.FindResource("IndigoMeanColor");
            textBoxBorderColor = (Color)mainWindow.FindResource("TextBoxBorderColor");
            
            ParetoPlotDataColor1 = (Color)mainWindow.FindResource("ParetoPlotDataColor1");
            ParetoPlotDataColor2 = (Color)mainWindow.FindResource("ParetoPlotDataColor2");
            ParetoPlotDataColor3 = (Color)mainWindow.FindResource("ParetoPlotDataColor3");
            ParetoPlotDataColor4 = (Color)mainWindow.FindResource("ParetoPlotDataColor4");
            ParetoPlotDataColor5 = (Color)mainWindow.FindResource("ParetoPlotDataColor5");
            ParetoPlotDataColor6 = (Color)mainWindow.FindResource("ParetoPlotDataColor6");
            ParetoPlotDataColor7 = (Color)mainWindow.FindResource("ParetoPlotDataColor7");
            ParetoPlotDataColor8 = (Color)mainWindow.FindResource("ParetoPlotDataColor8");
            ParetoPlotDataColor9 = (Color)mainWindow.FindResource("ParetoPlotDataColor9");
            ParetoPlotDataColor10 = (Color)mainWindow.FindResource("ParetoPlotDataColor10");

            ParetoPlotLineColor = (Color)mainWindow.FindResource("ParetoPlotLineColor");
        }

        /// <summary>
        /// Builds a new queue on every call, so one caller dequeuing colours doesn't affect the
        /// next caller. It reflects the colours loaded by the last Init.
        /// </summary>
        public static Queue<Color> getRuntimeDataColorQueue()
        {
            Queue<Color> queue = new Queue<Color>();

            // Enqueue order is dequeue order: the first series gets colour 1, and the tenth gets
            // colour 10.
            queue.Enqueue(ParetoPlotDataColor1);
            queue.Enqueue(ParetoPlotDataColor2);
            queue.Enqueue(ParetoPlotDataColor3);
            queue.Enqueue(ParetoPlotDataColor4);
            queue.Enqueue(ParetoPlotDataColor5);
            queue.Enqueue(ParetoPlotDataColor6);
            queue.Enqueue(ParetoPlotDataColor7);
            queue.Enqueue(ParetoPlotDataColor8);
            queue.Enqueue(ParetoPlotDataColor9);
            queue.Enqueue(ParetoPlotDataColor10);            

            return queue;
        }
    }
}
