/*
 * Fills the about panel's label with game, publisher and support details each time the panel is
 * enabled, picking the text by the SDK channel id. Show, OnCancel and OnClose only switch the
 * panel on or off through UIManager.
 */
using UnityEngine;

public class AboutUI : MonoBehaviour {

    public UILabel about;

    public void Show()
    {
        UIManager.self.ShowPanel(this.gameObject, true);
    }

    public void OnCancel()
    {
        UIManager.self.ShowPanel(this.gameObject, false);
    }
    public void OnClose()
    {
        UIManager.self.ShowPanel(this.gameObject, false);
    }

    void OnEnable ()
    {
        about.text = "名称:熊出没之熊大快跑\n\n游戏类型:跑酷类\n\n发行商:示例互动娱乐有限公司\n\n客服电话:000-00000000\n\nE-mail:support@publisher.example\n\n" ;
		
		// Two of the channel ids add a disclaimer naming a carrier. Any other id keeps the text
		// set just above.
		if(PlatformSDKManager.instance.aldeniaSdk.chanelId == "1000000"){
			about.text = "名称:熊出没之熊大快跑\n\n游戏类型:跑酷类\n\n发行商:示例互动娱乐有限公司\n\n客服电话:000-00000000\n\nE-mail:support@publisher.example\n\n" ;
		}else if(PlatformSDKManager.instance.aldeniaSdk.chanelId == "2000000"){
			about.text = "名称:熊出没之熊大快跑\n\n游戏类型:跑酷类\n\n发行商:示例互动娱乐有限公司\n\n客服电话:000-00000000\n\nE-mail:support@publisher.example\n\n免责声明:本游戏的版权归示例互动娱乐有限公司所有,游戏中的文字、图片等内容均为游戏版权所有者的个人态度或立场,中国联通对此不承担任何法律责任.";
		}else if(PlatformSDKManager.instance.aldeniaSdk.chanelId == "3000000"){
			about.text = "名称:熊出没之熊大快跑\n\n游戏类型:跑酷类\n\n发行商:示例互动娱乐有限公司\n\n客服电话:000-00000000\n\nE-mail:support@publisher.example\n\n免责声明:本游戏的版权归示例互动娱乐有限公司所有,游戏中的文字、图片等内容均为游戏版权所有者的个人态度或立场,中国电信对此不承担任何法律责任.";
		}
    }
}
