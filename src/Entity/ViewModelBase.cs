using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace RenroTec.Entity
{
    /// <summary>
    /// Change-notifying base of the entities and view models. Each property's value is kept under
    /// the property's name, and one never set reads as default(T). It adds no public property, so
    /// the JSON form of an entity holds its own properties alone.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected T GetValue<T>(Expression<Func<T>> property)
        {
            return values.TryGetValue(GetName(property), out var value) ? (T)value : default(T);
        }

        /// <summary>
        /// PropertyChanged is raised only when the value differs from the one kept.
        /// </summary>
        protected void SetValue<T>(Expression<Func<T>> property, T value)
        {
            var name = GetName(property);
            if (values.TryGetValue(name, out var old) && Equals(old, value))
            {
                return;
            }
            values[name] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private static string GetName<T>(Expression<Func<T>> property)
        {
            return ((MemberExpression)property.Body).Member.Name;
        }
    }
}
