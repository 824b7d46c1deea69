using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace RenroTec.Controls
{
    public class ColorConverter : IValueConverter
    {
        /// <summary>
        /// Accepts a colour string (hex or named) or a Color, and anything else, including null
        /// and an empty string, gives a black brush. A string that fails to parse throws.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color color = Colors.Black;
            if (value is string && !string.IsNullOrEmpty((string)value))
            {
                color = (Color)System.Windows.Media.ColorConverter.ConvertFromString(System.Convert.ToString(value));
            }
            if (value is Color)
            {
                color = (Color)value;
            }
            return new SolidColorBrush(color);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is SolidColorBrush)
            {
                return ((SolidColorBrush)value).Color;
            }
            if (value is Color)
            {
                return value;
            }
            return Colors.Black;
        }
    }
    public class InverseColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Channel sum above 400 (out of 765) counts as light and gets black, e.g. 200,200,200
            // sums to 600.
            // A null or empty value counts as black, as in ColorConverter.
            Color color = string.IsNullOrEmpty(System.Convert.ToString(value)) ? Colors.Black : (Color)System.Windows.Media.ColorConverter.ConvertFromString(System.Convert.ToString(value));
            var total = color.R + color.G + color.B;
            if (total > 400)
            {
                return new SolidColorBrush(Colors.Black);
            }
            else
            {
                return new SolidColorBrush(Colors.White);
            }
           
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
