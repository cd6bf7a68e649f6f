// Stand-in for the tween library: CustomContoller imports DG.Tweening and calls nothing in it.
namespace DG.Tweening
{
}
