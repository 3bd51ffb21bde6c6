// Namespaces that files of this program name in using directives and take no type from
// (OutputOnlyInUnit.cs, MainFrame.cs, MainFrame.TabsAndFiles.cs, MainFrame.UndoRedoInfo.cs, MainFrame.Commands.cs): every name
// those files use is in FlexUnitTool. A using directive needs the namespace to exist, so they are
// declared here, empty, in the assembly that uses them.
namespace PieceControlLib { }
namespace FlexPcbDataIO { }
namespace DataStore { }
namespace Melvirix.FlexUnitTool { }
namespace FlexUnitTool.Controls { }
namespace FlexUnitTool.UnitOperation { }
