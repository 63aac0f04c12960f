/*
 * Handles buying diamonds through in-app purchase and hands receipts to the game server. On
 * Android, Awake sets up Google billing, and a successful purchase sends the receipt to the server
 * through CheckReceipt. The server's answer reaches PurchaseSuccess, which updates the player's
 * diamonds and VIP data, closes the event windows and consumes the product. RechargePackageItem
 * shows one diamond package; its buy button logs the attempt, shows the loading screen and calls
 * PurchaseProduct with the package's diamond count.
 */
using UnityEngine;
using System;
using CMNCMD;
using Prime31;
using DataTable;
public class RechargeManager : MonoBehaviour
{
    /// <summary>
    /// Set when an iPhone purchase is refused because products are not ready.
    /// </summary>
    bool request_data = false;

    private static RechargeManager mInst;
    public const string IAP_Signature = "com.CallofNationsHD.diamonds.";
    public const string ANDROID_IAP_Signature = "com.galrera.diamonds.";

    /// <summary>
    /// Store IDs are the prefix plus the diamond count, e.g. prefix + 50; ProductID in
    /// PurchaseProduct must be one of these counts.
    /// </summary>
    public string[] productIdentifiers = new string[6] {
		"com.CallofNationsHD.diamonds." + 50,
		"com.CallofNationsHD.diamonds." + 100,
		"com.CallofNationsHD.diamonds." + 200,
        "com.CallofNationsHD.diamonds." + 300,
        "com.CallofNationsHD.diamonds." + 500,
        "com.CallofNationsHD.diamonds." + 1000
	};
    /// <summary>
    /// Queried on startup and again on a refused purchase; PurchaseProduct and PurchaseSuccess
    /// rebuild these IDs from diamond counts.
    /// </summary>
    public string[] androidproduct = new string[6] {
		"com.galrera.diamonds." + 50,
		"com.galrera.diamonds." + 100,
		"com.galrera.diamonds." + 200,
        "com.galrera.diamonds." + 300,
        "com.galrera.diamonds." + 500,
        "com.galrera.diamonds." + 1000
	};
    /// <summary>
    /// Static and shared; while false, PurchaseProduct shows a warning and starts no purchase.
    /// </summary>
    public static bool can_purchase = false;
    /// <summary>
    /// Returns the manager found in the scene or creates one on a persistent GameObject, so the
    /// receipt handler survives scene loads.
    /// </summary>
    public static RechargeManager instance
    {
        get
        {
            if (mInst == null)
            {
                mInst = FindObjectOfType(typeof(RechargeManager)) as RechargeManager;
                if (mInst == null)
                {
                    GameObject obj = new GameObject("RechargeManager");
                    DontDestroyOnLoad(obj);
                    mInst = obj.AddComponent<RechargeManager>();
                }
            }
            return mInst;
        }
    }
    void Awake()
    {
        // Only Android sets up billing here; billing must be initialised with the key before the
        // inventory query is sent.
        if (Application.platform == RuntimePlatform.Android)
        {
            String base64EncodedPublicKey = "your public key from the Android developer portal here";
            String md5str = "GOOGLE_PLAY_PUBLIC_KEY_PART_1";
            base64EncodedPublicKey = md5str + "GOOGLE_PLAY_PUBLIC_KEY_PART_2" + "GOOGLE_PLAY_PUBLIC_KEY_PART_3" + "GOOGLE_PLAY_PUBLIC_KEY_PART_4";
            GoogleIAB.init(base64EncodedPublicKey);
            GoogleIAB.queryInventory(androidproduct);
            // A paid purchase goes to the server, whose push 2 (PurchaseSuccess) adds the diamonds.
            GoogleIAB.purchaseSucceededEvent -= OnPurchaseSucceeded;
            GoogleIAB.purchaseSucceededEvent += OnPurchaseSucceeded;
        }
    }
    /// <summary>
    /// Static so the subscription does not tie the event to one component; it forwards through
    /// instance.
    /// </summary>
    static void OnPurchaseSucceeded(string receipt)
    {
        instance.CheckReceipt(receipt);
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RequestProductData()
    {
    }
    /// <summary>
    /// Shows warning 327 and returns when purchases are not ready. On iPhone it also shows loading
    /// and calls RequestProductData; on Android it re-queries the inventory. Other platforms do
    /// nothing.
    /// </summary>
    public void PurchaseProduct(int ProductID)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (can_purchase == false)
            {
                U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(327));
                request_data = true;
                LoadingManager.instance.ShowLoading();
                //请求商品
                RequestProductData();
                return;
            }
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (can_purchase == false)
            {
                U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(327));
                //请求商品
                GoogleIAB.queryInventory(androidproduct);
                return;
            }
            // Builds the store ID from the diamond count, e.g. 100 gives the Android prefix plus
            // "100".
            GoogleIAB.purchaseProduct(ANDROID_IAP_Signature + ProductID);
        }
    }
    /// <summary>
    /// 补单
    /// </summary>
    /// <param name="receipt"></param>
    public void CheckReceipt(string receipt)
    {
        // Sends the receipt as a bill-check command; CheckNewReceipt sends the same fields as a
        // receipt-check command.
        GAMECMD.CTS_GAMECMD_STORE_BILL_T data = new GAMECMD.CTS_GAMECMD_STORE_BILL_T();
        data.nCmd1 = (byte)CMNCMD.BASECMD.CMD_CTS_GAME;
        data.nGameCmd2 = (ushort)GAMECMD.GAMECMD_T_S.GAMECMD_STORE_BILL_CHECK_S;
        // Client time comes from local DateTime.Now.
        data.nClientTime3 = (uint)DataConvert.DateTimeToInt(DateTime.Now);
        data.szBill5 = DataConvert.StrToBytes(receipt);
        // The length is that of the converted bytes, not the string length, so it must be set
        // after szBill5.
        data.nBillLen4 = data.szBill5.Length;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_STORE_BILL_T>(data);
    }
    public void CheckNewReceipt(string receipt)
    {
        GAMECMD.CTS_GAMECMD_STORE_RECEIPT_T data = new GAMECMD.CTS_GAMECMD_STORE_RECEIPT_T();
        data.nCmd1 = (byte)CMNCMD.BASECMD.CMD_CTS_GAME;
        data.nGameCmd2 = (ushort)GAMECMD.GAMECMD_T_S.GAMECMD_STORE_RECEIPT_CHECK_S;
        data.nClientTime3 = (uint)DataConvert.DateTimeToInt(DateTime.Now);
        data.szBill5 = DataConvert.StrToBytes(receipt);
        data.nBillLen4 = data.szBill5.Length;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_STORE_RECEIPT_T>(data);
    }

    /// <summary>
    /// Handles the server's recharge answer. nRst1 0 means success; -10 and, depending on a config
    /// value, other codes only hide loading and consume the product.
    /// </summary>
    public void PurchaseSuccess(byte[] buff)
    {
        STCCMD.STC_GAMECMD_RECHARGE_DIAMOND_T res = DataConvert.ByteToStruct<STCCMD.STC_GAMECMD_RECHARGE_DIAMOND_T>(buff);
        //本次充值的钻石数
        if (res.nRst1 == 0)
        {
            // Total and current diamonds both gain the paid plus gift amounts; for example 100
            // paid and 10 gift add 110 to each.
            CommonData.player_online_info.TotalDiamond += (res.nAddedDiamond2 + res.nGiftDiamond3);
            CommonData.player_online_info.Diamond += (res.nAddedDiamond2 + res.nGiftDiamond3);

            // The VIP level is overwritten by the server's value, while VIP points are added.
            CommonData.player_online_info.Vip = res.nVip4;
            CommonData.player_online_info.VipPoint += res.nAddedVipPoint5;

            PlayerInfoManager.instance.RefreshPlayerDataUI();
            LoadingManager.instance.HideLoading();
            // The product ID is rebuilt from nAddedDiamond2, so the server's paid amount must
            // equal the package count used at purchase.
            GoogleIAB.consumeProduct(ANDROID_IAP_Signature + res.nAddedDiamond2);
            // Closes the event windows; the confirm callback then closes the reward window.
            U3dCmn.SendMessage("Event/EventWin", "DismissPanel", null);
            U3dCmn.SendMessage("Event/FirstBuyWin", "DismissPanel", null);
            U3dCmn.SendMessage("Event/TotalBuyWin", "DismissPanel", null);
            U3dCmn.ShowWarnWindowCallback(string.Format(U3dCmn.GetWarnErrTipFromMB(354), (res.nAddedDiamond2 + res.nGiftDiamond3), res.nAddedVipPoint5), RechargeOKConfirm);
            double price = U3dCmn.GetPriceFromDiamond(res.nAddedDiamond2);
        }
        else if (res.nRst1 == -10)
        {
            LoadingManager.instance.HideLoading();
            //订单已经存在
            GoogleIAB.consumeProduct(ANDROID_IAP_Signature + res.nAddedDiamond2);
        }
        else
        {
            // Other error codes hide loading and consume the purchase only when common setting 62
            // equals 1; otherwise loading stays on screen.
            int device_check = U3dCmn.GetCmnDefNum(62);
            if (device_check == 1)
            {
                LoadingManager.instance.HideLoading();
                //other error
                GoogleIAB.consumeProduct(ANDROID_IAP_Signature + res.nAddedDiamond2);
            }
        }
    }
    public void RechargeOKConfirm(GameObject obj)
    {
        QuestManager.Instance.CloseRewardWin();
    }
}
public class RechargePackageItem : MonoBehaviour
{
    public UISprite diamond_num_icon;
    /// <summary>
    /// 折扣文本
    /// </summary>
    public UILabel discount_label;
    /// <summary>
    /// 价格文本
    /// </summary>
    public UILabel price_label;
    /// <summary>
    /// 积分文本
    /// </summary>
    public UILabel vip_point_label;
    /// <summary>
    /// The package the buy button acts on; set by InitialData.
    /// </summary>
    RechargeDiamond now_diamond_package;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitialData(RechargeDiamond data)
    {
        now_diamond_package = data;
        discount_label.text = data.Bonus;
        // A 1000 package keeps the prefab's sprite; others use "recharge_" plus the count, e.g.
        // recharge_200.
        if (data.DiamondNum != 1000)
            diamond_num_icon.spriteName = "recharge_" + data.DiamondNum;
        price_label.text = data.Money.ToString();
        // Tip 281 is used as a format string with the VIP points as its first argument.
        vip_point_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(281), data.VIPPoint);
    }

    public void BuyDiamond()
    {
        StartRecharge(now_diamond_package);
    }
    /// <summary>
    /// 预订单
    /// </summary>
    /// <param name="recharge_info"></param>
    void StartRecharge(RechargeDiamond recharge_info)
    {  
        // Logs the purchase attempt on the server before the store purchase starts.
        GAMECMD.CTS_GAMECMD_LOG_RECHARGE_TRY_T LogRechargeTryT;
        LogRechargeTryT.nCmd1 = (byte)BASECMD.CMD_CTS_GAME;
        LogRechargeTryT.nGameCmd2 = (ushort)GAMECMD.GAMECMD_T_S.GAMECMD_LOG_RECHARGE_TRY_S;
        LogRechargeTryT.nDiamond3 = recharge_info.DiamondNum;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_LOG_RECHARGE_TRY_T>(LogRechargeTryT);
        // The error type is set before the loading screen is shown.
        LoadingManager.err = WarnErrType.NET_Send;
        LoadingManager.instance._ShowLoading(50,true);
        // The diamond count doubles as the product number that PurchaseProduct turns into a store
        // ID.
        RechargeManager.instance.PurchaseProduct((int)recharge_info.DiamondNum);
    }
}
