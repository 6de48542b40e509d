/*
 * WPF value converter that ignores its input and yields the running process bitness as "x64" or
 * "x86".
 */
using System.Windows.Data;

namespace QI4A
{
    public class EnvironmentConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (System.Environment.Is64BitProcess)
            {
                return "x64";
            }
            else
            {
                return "x86";
            }
        }

        object IValueConverter.ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: DoNothing tells the binding to leave the source unchanged.
            return Binding.DoNothing;
        }
    }
}
