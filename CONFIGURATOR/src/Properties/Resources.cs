namespace CONFIGURATOR.Properties
{
    /// <summary>
    /// Картинки окна настройки контроллера. Оригинальной графики нет: вместо неё в сборку
    /// встроены пустые (белые) изображения-заглушки.
    /// </summary>
    internal class Resources
    {
        internal static System.Drawing.Bitmap superblueback21
        {
            get { return new System.Drawing.Bitmap(typeof(Resources), "superblueback21.png"); }
        }

        internal static System.Drawing.Bitmap configure
        {
            get { return new System.Drawing.Bitmap(typeof(Resources), "configure.png"); }
        }
    }
}
