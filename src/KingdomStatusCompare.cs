/*
 * Orders status IDs (passed as boxed uint) so that IDs with a current entry in
 * KingdomStatusManager come first. GetStatus returns a zeroed unit when none is found, so a
 * nonzero nExcelID2 marks a current entry. IDs in each group run from high to low.
 */
using UnityEngine;
using System.Collections;

public class KingdomStatusCompare : MonoBehaviour, IComparer {
		
	public KingdomStatusCompare () {
	}
		
	public int Compare(object a, object b) {
		uint id1 = (uint)a;
		uint id2 = (uint)b;
		int rst = 0;

		GAMECMD.StatusUnit status1 = KingdomStatusManager.Instance.GetStatus( id1 );
		GAMECMD.StatusUnit status2 = KingdomStatusManager.Instance.GetStatus( id2 );

		if ( status1.nExcelID2 != 0 && status2.nExcelID2 == 0 ) {
			rst = -1;
		} else if ( status1.nExcelID2 == 0 && status2.nExcelID2 != 0 ) {
			rst = 1;
		} else if ( id1 < id2 ) {
			rst = 1;
		} else if ( id1 > id2 ) {
			rst = -1;
		} else {
			rst = 0;
		}

		return rst;
	}
		
}
