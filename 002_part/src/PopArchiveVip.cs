/*
 * A popup whose label setShow fills with the given VIP number. hidden only deactivates it, so it
 * can be shown again.
 */
using UnityEngine;

public class PopArchiveVip : MonoBehaviour
{
    public UILabel lb_content;
    void Start()
    {
    }
    public void setShow(int numVip)
    {
        lb_content.text = "Chúc mừng bạn đã lên VIP " + numVip.ToString() + " , hãy tiếp tục chơi game với những ưu đãi đặc biệt dành cho bạn.";
    }
    public void doNothing()
    {
    }
    public void hidden()
    {
        this.gameObject.SetActive(false);
    }
}
