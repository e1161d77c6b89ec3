using System.CodeDom.Compiler;
using System.Configuration;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace Welrotec.PatchPublisher.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.8.1.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());

        public static Settings Default => defaultInstance;
    }
}
