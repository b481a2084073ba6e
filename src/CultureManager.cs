using System.Globalization;

namespace WpfApplication1
{
    // The user's culture, picked by App; the windows read its language for right-to-left
    public static class CultureManager
    {
        public static CultureInfo UICulture { get; set; }
    }
}
