// Stand-in for the tweening library (DG.Tweening): the game names the namespace and calls nothing
// of it, and a namespace is seen from another assembly only with a type in it.
namespace DG.Tweening
{
	internal static class DOTween { }
}
