// Stand-in for LeanTween, the tweening plug-in (no package serves it): LTRect, LeanTween.move of a
// rect's corner over some seconds, and setEase(easeOutExpo); tweens advance with the engine's frames.
using System;
using UnityEngine;

public class LTRect
{
	public Rect rect;
	public LTRect(float x, float y, float width, float height) { rect = new Rect(x, y, width, height); }
	public float x { get { return rect.x; } set { rect.x = value; } }
	public float y { get { return rect.y; } set { rect.y = value; } }
}

public enum LeanTweenType { linear, easeOutExpo }

public class LTDescr
{
	internal LeanTweenType ease;
	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
}

public static class LeanTween
{
	public static LTDescr move(LTRect ltRect, Vector2 to, float time)
	{
		var tween = new LTDescr();
		float fromX = ltRect.x, fromY = ltRect.y, passed = 0;
		Action step = null;
		step = () =>
		{
			passed += Time.deltaTime;
			float t = Math.Min(1, passed / time);
			float eased = tween.ease != LeanTweenType.easeOutExpo || t >= 1 ? t : 1 - (float)Math.Pow(2, -10 * t);
			ltRect.x = fromX + (to.x - fromX) * eased;
			ltRect.y = fromY + (to.y - fromY) * eased;
			if (t >= 1) Host.updaters.Remove(step);
		};
		Host.updaters.Add(step);
		return tween;
	}
}
