// Stand-in for the DOTween plug-in: nothing of it is called, the namespace alone is used.
namespace DG.Tweening
{
    static class DOTween { }
}
