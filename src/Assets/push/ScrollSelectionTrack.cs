/*
 * Keeps the selected UI element visible inside a ScrollRect. When the EventSystem's selection
 * changes, it finds the content's direct child holding that element. If the child lies outside the
 * viewport, it sets the vertical scrollbar so the child's edge meets the viewport's edge. The math
 * treats sizeDelta as the real size and each child's anchoredPosition as its center, measured
 * downward from the content's top.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollSelectionTrack : MonoBehaviour
{
    [SerializeField]
    EventSystem eventSystemComponent;
    ScrollRect scrollbarComponent;
    GameObject lastSelected;

    // Start is called before the first frame update
    void Start()
    {
        scrollbarComponent = GetComponent<ScrollRect>();
        if (eventSystemComponent == null)
        {
            eventSystemComponent = EventSystem.current;
        }
    }

    // Update is called once per frame
    void Update()
    {
        var selected = eventSystemComponent.currentSelectedGameObject;
        if (lastSelected != eventSystemComponent.currentSelectedGameObject)
        {
            if (selected != null)
            {
                RectTransform selectedRectTransform = selected.GetComponent<RectTransform>();

                RectTransform contentRectTransform = scrollbarComponent.content;
                Vector2 areaSize = GetComponent<RectTransform>().sizeDelta;
                Vector2 contentSize = contentRectTransform.sizeDelta;

                // This is how far the content can scroll; a scrollbar value of 1 shows the top and
                // 0 shows the bottom.
                Vector2 borderSize = contentSize - areaSize;


                for (int i = 0; i < contentRectTransform.childCount; ++i)
                {
                    var child = (contentRectTransform.GetChild(i) as RectTransform);
                    if (selectedRectTransform.IsChildOf(child))
                    {
                        Vector2 contentScrollOffsetPosition = contentRectTransform.anchoredPosition;
                        Vector2 childPosition = child.anchoredPosition;
                        Vector2 childSize = child.sizeDelta;
                        float childMaxY = childPosition.y + childSize.y / 2;
                        float childMinY = childPosition.y - childSize.y / 2;
                        float contentScrollMinY = childMinY + contentScrollOffsetPosition.y;
                        float contentScrollMaxY = childMaxY + contentScrollOffsetPosition.y;

                        // The child's top is above the viewport, so it is scrolled to meet the
                        // top. Example: border 400 and child top at -200 give 1 - 200/400 = 0.5.
                        if (contentScrollMaxY > 0)
                        {
                            float offsetMinY = childMaxY;
                            float nextValue = 1 + offsetMinY / borderSize.y;
                            scrollbarComponent.verticalScrollbar.value = nextValue;
                        }
                        else if (contentScrollMinY < -areaSize.y)
                        {
                            // The child's bottom is below the viewport, so it is scrolled to meet
                            // the bottom. Example: viewport 600, border 400 and bottom at -900
                            // give 1 - 300/400 = 0.25.
                            float offsetMaxY = childMinY + areaSize.y;
                            float nextValue = 1 + offsetMaxY / borderSize.y;
                            scrollbarComponent.verticalScrollbar.value = nextValue;
                        }
                    }
                }
            }

            // Recording the selection makes the adjustment run once per change, so the user can
            // scroll freely afterwards.
            lastSelected = selected;
        }
    }
}
