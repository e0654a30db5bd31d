using System.Runtime.CompilerServices;
namespace PasswordExpirationNotifierGUI.Properties
{


    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Settings()
        {
        }

        /// <summary>
        /// Экземпляр объекта
        /// </summary>
        public static Settings Default
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return defaultInstance; }
        }
    }
}
