// Namespaces that the library's files import but that hold no types of their own.
namespace BRITETO.Debug { }
namespace BRITETO.Utility { }
namespace BRITETO.EntLib.Configure { }
namespace BRITETO.EntLib.Uuids { }
namespace BRITETO.EntLib.Digests { }
namespace BRITETO.EntLib.Ports.Access { }
