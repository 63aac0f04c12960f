/*
 * Orders item ids by the RankID each one looks up, highest first, for MyPropsPanel; equal ranks
 * return 0, and because ArrayList.Sort is unstable, tied items can end up in any order.
 */
using UnityEngine;
using System.Collections;

public class MyItemCompare : MonoBehaviour, IComparer {

    public int Compare(object x, object y)
    {
        // Both arguments must be boxed uint values; any other boxed type throws
        // InvalidCastException.
        uint a = (uint)x;
        uint b = (uint)y;

        int res = 0;

        ItemInfo infoa = U3dCmn.GetItemInfo(a);
        ItemInfo infob = U3dCmn.GetItemInfo(b);
        if (infoa.RankID > infob.RankID)
        {
            res = -1;
        }
        else if (infoa.RankID < infob.RankID)
        {
            res = 1;
        }
        else
        {
            res = 0;
        }

        return res;

    }

}
