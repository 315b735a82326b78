/*
 * Reports gameplay, purchase and settings events to Umeng analytics from a single scene-persistent
 * object. Start keeps the first instance and starts the analytics session; later copies destroy
 * themselves. Each public method sends one event, or a level or payment record. Level-related
 * calls read the current level from the PlayerPrefs key "Gate", so that key must be written before
 * they are called.
 */
using UnityEngine; 

public class AnalyticsEventHandler : MonoBehaviour {
	//单例，因为我们不需要把这个脚本挂到嵌入到任何一个物体上，用单例方便
	private static AnalyticsEventHandler _instance = null;
	/// <summary>
	/// Stays null until the first instance runs Start, so callers that run before then get null.
	/// </summary>
	public static AnalyticsEventHandler Instance
	{
		get { 
			return _instance;	
		}
	}

	// Use this for initialization
	void Start () {
		// The first instance to start keeps itself across scene loads; any later copy, such as one
		// from reloading the same scene, destroys its own GameObject.
		if(_instance == null){
			_instance = this;
			DontDestroyOnLoad(gameObject);
			//android使用这段代码
			Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY","dorsano");
		} else {
			Destroy(gameObject);
		}
	}


	//关卡开始调用
	public void StartLevel(){
		
		// GetInt returns 0 when "Gate" was never saved, so the level is then reported as "0".
		Umeng.GA.StartLevel(PlayerPrefs.GetInt("Gate").ToString());
	}
	
	//结束关卡调用
	public void EndLevel(){
		Umeng.GA.FinishLevel(PlayerPrefs.GetInt("Gate").ToString());
	}
	
	//玩家失败关卡调用
	public void FailLevel(){
		Umeng.GA.FailLevel(PlayerPrefs.GetInt("Gate").ToString());
	}
	
	public void Revive(){
		Umeng.Analytics.Event ("revive",PlayerPrefs.GetInt("Gate").ToString());
	}
	
	//放弃
	public void GiveUp(){
		Umeng.Analytics.Event ("giveup",PlayerPrefs.GetInt("Gate").ToString());
	}
	
	 
	public void DataDirty(int type){
		// Only 0 is reported as coin; any other value is reported as gem.
		if (type == 0){
			Umeng.Analytics.Event ("data_dirty","coin");
		}else{
			Umeng.Analytics.Event ("data_dirty","gem");
		}
	}
	
	//评价
	public void Evaluate(){
		Umeng.Analytics.Event ("evaluate");
	}
	//分享
	public void Share(){
		Umeng.Analytics.Event ("share");
	}
	//每日登陆
	public void DailyBonus(){
		Umeng.Analytics.Event ("daily_bonus",PlayerPrefs.GetInt("daycount").ToString());
	}
	
 
	//购买开始调用
	public void PurchaseStart(string itemID){
		Umeng.Analytics.Event (itemID,"start");
	}
	//购买完成调用
	public void PurchaseComplete(string itemID){
		double cost =0;
		// The first substring that matches sets the price, so order matters: an ID containing both
		// "zero" and "one" is priced 0.99. An ID matching none is reported with cost 0.
		if(itemID.IndexOf("zero")!=-1){
			cost = 0.99;
		}
		else if(itemID.IndexOf("one")!=-1){
			cost = 1.99;
		}else if(itemID.IndexOf("two")!=-1){
			cost = 4.99;
		}else if(itemID.IndexOf("three") != -1){
			cost = 9.99;
		}else if(itemID.IndexOf("four")!= -1){
			cost =19.99;
		}else if(itemID.IndexOf("five")!=-1){
			cost = 49.99;
		}
		
		
		Umeng.GA.Pay(cost, Umeng.GA.PaySource.AppStore, itemID, 1, 1.0);
		Umeng.Analytics.Event (itemID,"complete"); 
	} 	
 
	//活动购买计数
	public void PurchaseDiscountGoods(){
		// The price and item name are fixed here rather than taken from an item ID.
		Umeng.GA.Pay(29.99, Umeng.GA.PaySource.AppStore, "discountgoods", 1, 1.0);
		Umeng.Analytics.Event ("discount1");
	}
	
	//手机话费支付计数
	public void PurchaseCompleteByMobile(){
		Umeng.Analytics.Event ("mobilepay");
	}
	
	public void Refund(string itemID){
		Umeng.Analytics.Event ("refund",itemID);
	} 
	public void Language(string lang_code){
		Umeng.Analytics.Event ("language",lang_code);
	}
}
