// Stand-in for Unity's UnityEngine.UI: some scripts name the namespace and use nothing in it.
namespace UnityEngine.UI
{
}
