/*
 * Namespaces the scripts name in their usings (Player: SgLib, EUI: ND, WorldEffect: ND.Utils).
 */
namespace SgLib {}
namespace ND {}
namespace ND.Utils {}
