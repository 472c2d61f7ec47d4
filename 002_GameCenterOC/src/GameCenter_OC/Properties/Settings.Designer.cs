using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace GameCenter_OC.Properties {
    [GeneratedCode( "Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0" )]
    [CompilerGenerated]
    internal sealed class Settings : ApplicationSettingsBase {
        private static Settings defaultInstance = ( (Settings) Synchronized( new Settings() ) );

        public static Settings Default {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue( "" )]
        public string WindowsTitle {
            get { return (string) this[ "WindowsTitle" ]; }
            set { this[ "WindowsTitle" ] = value; }
        }
    }
}
