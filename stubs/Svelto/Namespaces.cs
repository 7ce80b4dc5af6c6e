// Stand-in: namespaces of the Svelto framework that 002_Simulation names in using lines but takes
// no type from. A namespace exists in an assembly only through a type, hence one internal type each.
namespace Svelto.ES { internal static class Namespace { } }
namespace Svelto.ECS { internal static class Namespace { } }
namespace Svelto.Utilities { internal static class Namespace { } }
namespace Svelto.Ticker.Legacy { internal static class Namespace { } }
namespace Svelto.Tasks.Enumerators { internal static class Namespace { } }
