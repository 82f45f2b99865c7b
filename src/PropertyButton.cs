/*
 * A Button that repeats clicks while it is held down. After one second of holding, the coroutine
 * started on pointer down calls OnPointerClick again and again. Update adds up the hold time in
 * timer, and the gap between clicks shrinks as that time grows. Releasing the pointer or disabling
 * the button clears isDown, which resets the timer, and stops the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PropertyButton : Button
{
    private float clickSpace = 0.05f;
    private PointerEventData pointerEventData;
    private Coroutine coroutine;
    private float timer;

    private bool isDown;

    private void Update()
    {
        if (isDown)
        { 
            timer += Time.deltaTime;
        }
        else
        {
            timer = 0;
        }
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        base.OnPointerDown(eventData);
        pointerEventData = eventData;
        StartCoroutine(AutoClick());
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        base.OnPointerUp(eventData);

        // This stops every coroutine on this behaviour, not just the AutoClick started on pointer
        // down.
        StopAllCoroutines();
    }

    protected override void OnDisable()
    {
        isDown = false;
        base.OnDisable();

        StopAllCoroutines();
    }

    private IEnumerator AutoClick()
    {
        yield return new WaitForSeconds(1f);
        while (true)
        {
            OnPointerClick(pointerEventData);
            // The timer already holds about one second when the loop starts. For example, a timer
            // of 2.3 gives n = 3 and a wait of 0.05 / 3, about 0.0167 seconds. Any timer up to 1
            // keeps the full 0.05-second gap.
            var n = Mathf.CeilToInt(Mathf.Max(1, timer));
            yield return new WaitForSeconds(clickSpace / n);
        }
    }
}
