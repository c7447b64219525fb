/*
 * Adds a Component extension testing whether the component is a T.
 */
namespace DG.Tweening
{
    public static class DOTweenAnimationExtensions
    {
        public static bool IsSameOrSubclassOf<T>(this UnityEngine.Component t) { return t is T; }
    }
}
