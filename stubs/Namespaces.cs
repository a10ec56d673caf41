// Stand-in: empty namespaces that the scripts name only in `using` lines (the UnityScript runtime,
// Boo.Lang, which no registry serves, and Unity Ads). Nothing in them is called.
namespace Boo.Lang.Runtime { }
namespace UnityScript.Lang { }
namespace UnityEngine.Advertisements { }
