using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("FlexUnitTool")]
[assembly: AssemblyProduct("FlexUnitTool")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.3.0.0")]
[assembly: AssemblyFileVersion("1.3.0.0")]

// log4net の設定はアプリケーション構成ファイル（App.config）から読む
[assembly: log4net.Config.XmlConfigurator(Watch = true)]

[assembly: InternalsVisibleTo("FlexUnitTool.Tests")]
