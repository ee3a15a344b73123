// Namespaces that src/Where.cs imports and that hold no class yet; their parents are declared through them.
namespace Shell.NET.Core.Expressions { }
namespace Shell.NET.Core.Expression { }
namespace Shell.NET.Core.SymbolTables { }
namespace Shell.NET.Core.Values.Arrays { }
namespace Shell.NET.Core.Values.Objects.FileSystem { }
namespace Shell.NET.Core.Values.Objects.Misc { }
