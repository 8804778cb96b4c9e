// Stand-in for DOTween (DG.Tweening): the game only imports the namespace, so this holds nothing.
namespace DG.Tweening
{
    // An empty namespace is not written to the assembly, so `using DG.Tweening;` in another
    // assembly would not compile without a type in it.
    internal static class NamespaceMarker
    {
    }
}
