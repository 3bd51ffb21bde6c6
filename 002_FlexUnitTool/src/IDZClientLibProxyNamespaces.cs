// Global namespaces named by `using` lines in 002; they hold no types.
namespace IDZClientLibProxy { }
namespace IDZClientLib { }
