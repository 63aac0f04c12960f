/*
 * Fetches a lottery pool's contents from the server with request 17002 and keeps the two pools in
 * fixed 9-slot arrays that DrawInfoWin reads. Each reply fills the array chosen by its type. The
 * reply handler then asks the open DrawInfoWin to rebuild, whether or not the request succeeded.
 */
using UnityEngine;

using GAMECMD;
using System;
using CMNCMD;

public class DrawManager : MonoBehaviour {
    private static DrawManager _instance = new DrawManager();
    public static DrawManager Instance {
        get { return _instance; }
    }
    
    private DrawManager() {
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

	/// <summary>
	/// Type 1 selects the draw-point pool and type 2 the diamond pool; AddLoadingCmd registers the
	/// pending 17002 command.
	/// </summary>
	public void GetDrawLottery(uint draw_type) {
		CTS_GAMECMD_GET_LOTTERY_CONTENT_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 17002u;
		req.nType3 = draw_type;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(17002);
	}

	public void GetDrawLotteryRst(byte[] buff) {
		STC_GAMECMD_GET_LOTTERY_CONTENT_T rst = DataConvert.ByteToStruct<STC_GAMECMD_GET_LOTTERY_CONTENT_T>(buff);
		if (rst.nRst1 == 0) {
			// The reply is a header followed by nLotteryUnitNum3 LotteryUnit records. Only the
			// first 9 are copied, so fewer than 9 records would run past the end of lottery_array.
			int head_size = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GET_LOTTERY_CONTENT_T>();
			int body_size = buff.Length - head_size;
			byte[] array = new byte[body_size];
			Array.Copy(buff, head_size, array, 0, body_size);
			LotteryUnit[] lottery_array = DataConvert.ByteToStructArray<LotteryUnit>(array, (int)rst.nLotteryUnitNum3);
			if (rst.nType2 == 1u) {
				for (int i = 0; i < free_lottery_array.Length; i ++) {
					free_lottery_array[i] = lottery_array[i];
				}
			} else if (rst.nType2 == 2u) {
				for (int i = 0; i < spend_lottery_array.Length; i ++) {
					spend_lottery_array[i] = lottery_array[i];
				}
			}
		}
		// This is sent on failure too, so the window is rebuilt from whatever the arrays already
		// hold.
		U3dCmn.SendMessage("Draw/DrawInfoWin", "InitialData", null);
	}

	public const int box_num = 9;
	public LotteryUnit[] free_lottery_array = new LotteryUnit[box_num];
	public LotteryUnit[] spend_lottery_array = new LotteryUnit[box_num];

	int req_num;
}
