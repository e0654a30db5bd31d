using System.Diagnostics;

namespace PasswordExpirationNotifierGUI
{
    /// <summary>
    /// Инкапсулирует методы, необходимые для корректно сборки Debug и Release версий.
    /// </summary>
    public partial class Debug
    {
        /// <summary>
        /// Метод возвращает значение, соответствующее версии сборки.
        /// </summary>
        public static bool IsDebug()
        {
#if DEBUG
            return true;
#else
            return false;
#endif
        }
    }
}
