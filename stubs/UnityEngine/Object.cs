// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.
namespace UnityEngine
{
}
