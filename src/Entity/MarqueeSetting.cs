/*
 * Holds marquee options as bindable properties stored through ViewModelBase's GetValue and
 * SetValue; Orientation uses the WPF Controls enum. MainViewModel creates an empty instance
 * whenever a loaded config or its IntegrateWindow lacks one.
 */
using System.Windows.Controls;

namespace RenroTec.Entity
{
    /// <summary>
    /// 跑马灯设置
    /// </summary>
    public class MarqueeSetting : ViewModelBase
    {
        public double Duration
        {
            get => GetValue<double>(() => Duration);
            set => SetValue(() => Duration, value);
        }

        public bool Runaway
        {
            get => GetValue<bool>(() => Runaway);
            set => SetValue(() => Runaway, value);
        }

        public bool AutoRun
        {
            get => GetValue<bool>(() => AutoRun);
            set => SetValue(() => AutoRun, value);
        }

        public Orientation Orientation
        {
            get => GetValue<Orientation>(() => Orientation);
            set => SetValue(() => Orientation, value);
        }

        public bool AutoReverse
        {
            get => GetValue<bool>(() => AutoReverse);
            set => SetValue(() => AutoReverse, value);
        }

        /// <summary>
        /// Sets no values; any initial values come from ViewModelBase's store or from whoever
        /// creates the instance.
        /// </summary>
        public MarqueeSetting()
        {
        }
    }
}
