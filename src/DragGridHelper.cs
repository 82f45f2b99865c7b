/*
 * Lets a unit be dragged between grid slots. Each slot carries this component and holds its unit
 * as its first child. On drag start the unit is raised in draw order and stops blocking raycasts,
 * so the pointer can hit the slot underneath. During the drag the unit follows the pointer, and
 * the occupant of a hovered slot also stops blocking raycasts. On release those changes are
 * undone, and the unit returns home, moves into an empty slot, or swaps with the occupant, with
 * DragGridEndAction fired after a move or swap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;


public class DragGridHelper : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Holds every group whose blocksRaycasts was turned off during this drag, so OnEndDrag can
    /// turn each back on. The same group may appear more than once.
    /// </summary>
    private List<CanvasGroup> canvasGroups = new List<CanvasGroup>();
    /// <summary>
    /// Sorting groups raised by one at drag start and lowered again at drag end.
    /// </summary>
    private List<SortingGroup> sortingGroups = new List<SortingGroup>();

    /// <summary>
    /// Invoked after a unit lands in a grid slot, but not when it snaps back to its source.
    /// </summary>
    public Action DragGridEndAction;

    public void OnBeginDrag(PointerEventData eventData)
    {   
        sortingGroups.Clear();
        canvasGroups.Clear();
        // An empty slot has nothing to lift, so nothing is selected or raised here.
        if (this.transform.childCount > 0)
        {
            Transform child = this.transform.GetChild(0);
            eventData.selectedObject = child.gameObject;
            // Raising the child Canvas and every SortingGroup under it by one draws the unit above
            // neighbouring slots while it moves.
            child.GetComponent<Canvas>().sortingOrder += 1;
            foreach(var sortingGroup in child.GetComponentsInChildren<SortingGroup>())
            {
                sortingGroup.sortingOrder += 1;
                sortingGroups.Add(sortingGroup);
            }
            CanvasGroup canvasGroup = child.GetComponent<CanvasGroup>();
            // With raycasts passing through the unit, pointerEnter reports what lies beneath it,
            // and OnEndDrag uses that to find the drop slot.
            canvasGroup.blocksRaycasts = false;
            canvasGroups.Add(canvasGroup);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if(eventData.selectedObject != null)
        {
            Vector2 localPos = Vector2.zero;
            // The pointer position is converted into this source slot's local space, so the unit,
            // still parented here, sits under the cursor.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform as RectTransform, Input.mousePosition, Camera.main, out localPos);
            eventData.selectedObject.transform.localPosition = localPos;

            if (eventData.pointerEnter != null)
            {
                DragGridHelper dragGridHelper = eventData.pointerEnter.GetComponentInParent<DragGridHelper>();
                if (dragGridHelper != null)
                {
                    // An occupant under the pointer would hide its slot from the raycast, so it is
                    // made transparent to raycasts too and recorded for restore.
                    if(dragGridHelper.transform.childCount > 0)
                    {
                        CanvasGroup canvasGroup = dragGridHelper.transform.GetChild(0).GetComponent<CanvasGroup>();
                        canvasGroup.blocksRaycasts = false;
                        canvasGroups.Add(canvasGroup);
                    }
                }
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        foreach(var i in canvasGroups)
        {
            i.blocksRaycasts = true;
        }
        if (eventData.selectedObject != null)
        {
            eventData.selectedObject.GetComponent<Canvas>().sortingOrder -= 1;
        }
        foreach (var i in sortingGroups)
        {
            i.sortingOrder -= 1;
        }
        if (eventData.selectedObject != null)
        {
            // A drop on anything not tagged Grid sends the unit back to the slot it was dragged
            // from, since pointerDrag is the object that received the drag.
            if (eventData.pointerEnter == null || eventData.pointerEnter.tag != "Grid")
            {
                eventData.selectedObject.transform.SetParent(eventData.pointerDrag.transform);                
                eventData.selectedObject.transform.localPosition = Vector2.zero;
            }
            else
            {
                if (eventData.pointerEnter.tag == "Grid")
                {
                    // Example swap: dragging A from slot 1 onto slot 2, which holds B, moves B to
                    // slot 1 and A to slot 2.
                    if (eventData.pointerEnter.transform.childCount == 0)
                    {
                        eventData.selectedObject.transform.SetParent(eventData.pointerEnter.transform);
                        this.DragGridEndAction?.Invoke();
                    }
                    else
                    {
                        // When the target slot is occupied the two units swap.
                        Transform child = eventData.pointerEnter.transform.GetChild(0);
                        child.SetParent(eventData.pointerDrag.transform);                        
                        child.localPosition = Vector2.zero;
                        eventData.selectedObject.transform.SetParent(eventData.pointerEnter.transform);
                        this.DragGridEndAction?.Invoke();                        

                    }                    
                    // Centres the unit in its new slot after either a move or a swap.
                    eventData.selectedObject.transform.localPosition = Vector2.zero;
                }
            }           
        }                            
    }
}
