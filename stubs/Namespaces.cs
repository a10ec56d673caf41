// Stand-in: the empty Unity Ads namespace, which the scripts name only in a `using` line. Nothing in
// it is called.
namespace UnityEngine.Advertisements { }
