/*
 * Turns a DateTime into true when it lies at most five seconds before the current local time, or
 * lies in the future. Three seconds ago gives true and six seconds ago gives false.
 */
using System.Windows.Data;
using System;
using System.Windows;
using System.Globalization;

namespace RenroTec.Controls
{
    /// <summary>
    /// 时间在5秒中内视为连接状态
    /// </summary>
    public class TimeRecentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything that is not a boxed DateTime, null included, throws here.
            DateTime time = (DateTime)value;
            if ((DateTime.Now - time).TotalSeconds > 5)
            {
                return false;
            }
            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
