// Replacement for iTween, written from the game's calls: MoveTo and ScaleTo after a delay, handed on
// to the DOTween replacement.
using DG.Tweening;
using UnityEngine;

public enum EaseType { linear }

public static class iTweenExtensions
{
    public static void MoveTo(GameObject target, Vector3 position, float time, float delay, EaseType easeType)
    {
        target.transform.DOMove(position, time).SetEase(Ease.Linear).delay = delay;
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time, float delay, EaseType easeType)
    {
        target.transform.DOScale(scale, time).SetEase(Ease.Linear).delay = delay;
    }
}
