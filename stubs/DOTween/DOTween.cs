// Stand-in for DOTween (DG.Tweening): not the real library. Only the members the game calls.
namespace DG.Tweening
{
}
