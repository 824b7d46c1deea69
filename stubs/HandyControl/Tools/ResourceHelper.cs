// Stand-in for HandyControl: looks up the application's resources.
namespace HandyControl.Tools
{
    using System.Windows;

    public static class ResourceHelper
    {
        /// <summary>
        /// The application's resource under the key, or default when there is none of type T.
        /// </summary>
        public static T GetResource<T>(string key)
        {
            return Application.Current?.TryFindResource(key) is T resource ? resource : default(T);
        }
    }
}
