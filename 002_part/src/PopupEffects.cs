/*
 * Static helpers that tween a popup closed or open with NGUI. ZoomInPop remembers the object and
 * sets m_ishidden, and when its scale tween finishes, onfish deactivates that object once. Only
 * the most recently zoomed-in object is remembered.
 */
using UnityEngine;

public static class PopupEffects
{
    public static bool m_ishidden = false;
    public static GameObject savedObject_pop;

    public static void ZoomInPop(GameObject go)
    {
        savedObject_pop = go;
        TweenAlpha ta = UITweener.Begin<TweenAlpha>(go, 0.2f);
        ta.from = 1.0f;
        ta.to = 0.5f;

        TweenScale rt = UITweener.Begin<TweenScale>(go, 0.2f);
        rt.from = Vector3.one;
        rt.to = new Vector3(0.2f, 0.2f, 0.2f);
        // The scale tween starts 0.1 s after the fade, shrinking from 1 to 0.2 over 0.2 s.
        rt.delay = 0.1f;
        EventDelegate.Add(rt.onFinished, onfish);
        m_ishidden = true;
    }
    public static void ZoomOutPop(GameObject go)
    {
        TweenAlpha ta = UITweener.Begin<TweenAlpha>(go, 0.2f);
        ta.from = 0.5f;
        ta.to = 1f;

        TweenScale rt = UITweener.Begin<TweenScale>(go, 0.2f);
        // This is the reverse of ZoomInPop, with no delay. The object is activated right away so
        // the tween is visible.
        rt.from = new Vector3(0.2f, 0.2f, 0.2f);
        rt.to = Vector3.one;
        rt.delay = 0f;
        go.SetActive(true);
    }
    public static void onfish()
    {
        if (m_ishidden)
        {
            m_ishidden = false;
            savedObject_pop.SetActive(false);
        }
    }
}
