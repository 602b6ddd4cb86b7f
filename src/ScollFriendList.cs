/*
 * Turns single-finger swipes into page changes over friendList. Update records where the touch
 * started, then compares the later direction with straight up. A page change locks further swipes
 * until every finger lifts. The page number is static, so all instances share it, and ShowPage
 * turns it into startIndex.
 */
using UnityEngine;

public class ScollFriendList : MonoBehaviour
{

    //每页个数
    public static int PageCount = 10;

    public int startIndex;

    //当前页
    public static int curPage = 0;

    //其他玩家
    public GameObject[] friendList;

    private Vector2 mouse = Vector2.zero;
    private Vector2 mouseUp = Vector2.up;
    /// <summary>
    /// Dot-product limit: 0.7 treats a move within about 46 degrees of straight up or down as
    /// vertical.
    /// </summary>
    private float angleValue = 0.7f;

    //长度，超出距离，才有效滑动
    private float length = 20.0f;
    private bool active = true;

    void Start()
    {


    }

    void Update()
    {
        int tCount = Input.touchCount;
        // With no touch, the start point is reset and swiping is unlocked.
        if (tCount == 0)
        {
            mouse = Vector2.zero;
            active = true;
            return;
        }
        else if (tCount == 1 && active)
        {
            Touch touch = Input.GetTouch(0);
            if (mouse != Vector2.zero)
            {
                Vector2 temPos = touch.position;
                float dot = Vector2.Dot(mouseUp, (temPos - mouse).normalized);
                // Up goes to the previous page and down to the next. For mostly horizontal moves,
                // leftward goes to the previous page and rightward to the next, each after at
                // least 20 pixels.
                if (dot >= angleValue)
                {
                    if (temPos.y - mouse.y >= length)
                    {
                        ShowPrePage();
                        active = false;
                        return;
                    }
                }
                else if (dot <= -angleValue)
                {
                    if (mouse.y - temPos.y >= length)
                    {
                        ShowNextPage();
                        active = false;
                        return;
                    }
                }
                else if (dot > -angleValue && dot < angleValue)
                {
                    if (mouse.x - temPos.x >= length)
                    {
                        ShowPrePage();
                        active = false;
                        return;
                    }
                    else if (temPos.x - mouse.x >= length)
                    {
                        ShowNextPage();
                        active = false;
                        return;
                    }
                }
            }
            else
            {
                // The first frame of a touch only records the start point.
                mouse = touch.position;
            }
        }
    }

    /// <summary>
    /// 显示指定页
    /// </summary>
    /// <param name="page">指定页</param>
    private void ShowPage(int page)
    {
        // Example: page 2 starts at index 20.
        startIndex = page * PageCount;
    }

    /// <summary>
    /// 显示下一页
    /// </summary>
    private void ShowNextPage()
    {
        // The last page index is (Length - 1) / PageCount: 25 friends give 24 / 10 = 2, so pages 0
        // to 2. An empty list gives -1 / 10 = 0 in C#, so the page does not move.
        if (curPage < (friendList.Length - 1) / PageCount)
        {
            curPage = curPage + 1;
            ShowPage(curPage);
        }
        Debug.Log("ShowNextPage");
    }

    /// <summary>
    /// 显示上一页
    /// </summary>
    private void ShowPrePage()
    {
        if (curPage > 0)
        {
            curPage = curPage - 1;
            ShowPage(curPage);
        }
        Debug.Log("ShowPrePage");
    }
}
