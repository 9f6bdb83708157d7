/*
 * Scrolls container to cell id, counted from 1, by setting its anchored y to the summed heights of
 * the cells before it. For example, id 3 with heights 40 and 60 gives 100, and id 1 or less gives
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollController : MonoBehaviour
{
    public RectTransform[] cells;
    public RectTransform container;
    ScrollRect scrollView = null;

    public void calculatePosition(int id)
    {

        float verticalValue = 0f;
        scrollView = GetComponent<ScrollRect>();

        if (scrollView != null)
        {
            scrollView.StopMovement();
        }

        Rect pos = container.rect;

        for(int itr  =  0 ; itr < id-1; itr ++)
        {
            verticalValue += cells[itr].rect.height;
        }

        pos.position = new Vector2(pos.x, verticalValue);

         container.anchoredPosition = new Vector2(0, verticalValue);

    }
}
