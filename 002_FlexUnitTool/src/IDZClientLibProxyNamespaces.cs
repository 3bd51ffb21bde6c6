// The 002 files name these namespaces in using directives (using IDZClientLib; using IDZClientLibProxy;).
// Nothing is taken from them: the interface IDZClientLibProxy lives in GalleRex.Elvivia, and a global
// namespace of the same name as a global type cannot exist, so the namespaces are declared here empty.
namespace IDZClientLibProxy { }
namespace IDZClientLib { }
