/*
 * Bridges the game with Android Java code and the UI. Awake stores this as the static instance and
 * fetches the plugin object that Buy, ChapingGG and ExitGame call through. Start keeps the object
 * across scene loads. It then checks the package name against o1 and the first signing signature's
 * hash against o2, quitting on either mismatch. BuyChenggong, ShipinBofangchenggong and
 * Gouamshibais pass results on to UImain.instece handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tongji : MonoBehaviour {

    public static Tongji instence;
	public static AndroidJavaObject _plugin;

	 public string o1;
	public string o2;

	void Awake() {

		instence = this;
		// The using block disposes only the class handle. The instance returned by getInstance
		// stays in the static _plugin for later calls.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.zalvirio.pintu.MainActivity")){
            _plugin = jc.CallStatic<AndroidJavaObject> ("getInstance");
		}
	}
	void Start(){
		DontDestroyOnLoad (gameObject);
        getPackageName();
	}
			
            public void getPackageName()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //获取上下文对象

        AndroidJavaObject pm = jo.Call<AndroidJavaObject>("getPackageManager");
        //得到报名   返回Activity实例的包名

        string packageName = jo.Call<string>("getPackageName");
        // Application.Quit does not return from this method, so the signature check below still
        // runs after a package mismatch.
        if (packageName.Equals(o1))
        {
          
        }
        else
        {
          
            Application.Quit();
        }
        //   如果是设置了  签名 进入游戏   如果没有设置签名  退出游戏
        int flags = pm.GetStatic<int>("GET_SIGNATURES");
        //返回应用使用到的签名
        AndroidJavaObject pi = pm.Call<AndroidJavaObject>("getPackageInfo", packageName, flags);
        //用pi获取对象信息

        AndroidJavaObject[] signatures = pi.Get<AndroidJavaObject[]>("signatures");
        if (signatures != null && signatures.Length > 0)
        {
            // Only the first signature is compared. Its Java hashCode is turned into a decimal
            // string so it can be matched with o2 as text.
            if (signatures[0].Call<int>("hashCode").ToString().Equals(o2))
            {
               
            }
            else
            {
               
                Application.Quit();
            }


        }
    }
    void Gouamshibais() {

		UImain.instece.Shibaigoumai ();

	}
	public static void ChapingGG(){
        _plugin.Call ("ChapingGG");

	}


    public void Buy(string shangpinID) {


        // Only the four listed IDs reach the plugin, while the call after the switch runs for
        // every ID.
        switch (shangpinID)
        {
            case "huanying001":
                _plugin.Call ("Buy","huanying001");
                break;
            case "huanying002":
                _plugin.Call ("Buy","huanying002");
                break;
            case "huanying003":
                _plugin.Call ("Buy","huanying003");
                break;
            case "huanying004":
                _plugin.Call ("Buy","huanying004");
                break;



        }
        UImain.instece.Shibaigoumai ();



    }


    public void ShipinBofangchenggong() {

		UImain.instece.Bofangshipinjiangli ();

	}


    public static  void ExitGame()
    {
         _plugin.Call("ExitGame");
    }
    public void BuyChenggong(string shangpin) {

        // Each product ID maps to its own UImain handler, and any other ID is ignored.
        switch (shangpin)
            {
            case "huanying001":
                UImain.instece.Goumaichenggeng1();
                break;
                case "huanying002":
                UImain.instece.Goumaichenggeng2();
                break;
                case "huanying003":
                UImain.instece.Goumaichenggeng3();
                break;
                case "huanying004":
                UImain.instece.Goumaichenggeng4();
                break;



            }


    }

	// Update is called once per frame
	void Update () {
		
	}
}
