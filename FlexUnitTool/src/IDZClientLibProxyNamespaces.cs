// The files name these namespaces in using directives (using IDZClientLib; using IDZClientLibProxy;)
// and take nothing from them: the interface IDZClientLibProxy lives in GalleRex.Elvivia. An empty
// namespace is not seen from another assembly, so they are declared here, in the assembly that uses them.
namespace IDZClientLibProxy { }
namespace IDZClientLib { }
