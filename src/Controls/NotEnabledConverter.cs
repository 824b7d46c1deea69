/*
 * Converts a collection of virtual windows into the subset whose Enabled flag is false, for
 * one-way display in bindings.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;

namespace RenroTec.Controls
{
    public class NotEnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value passes this cast and yields null, while any other type throws
            // InvalidCastException.
            var windows = (ObservableCollection<VirtualWindow>)value;
            if (windows != null)
            {
                // The result is a deferred query, filtered anew each time the binding target
                // enumerates it.
                return windows.Where(w => !w.Enabled);
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
