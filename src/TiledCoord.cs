/*
 * Shows a tile's coordinates in a label as "( X,Y )"; the label is hidden from Start until Set1
 * first fills it.
 */
using UnityEngine;

public class TiledCoord : MonoBehaviour {

    public UILabel text1;

    // Use this for initialization
    void Start () {

        if(text1 != null)
            NGUITools.SetActiveSelf(text1.gameObject, false);

    }

    public void Set1( int X, int Y )
    {
        if(text1 != null)
        {
            text1.text = string.Format("( {0},{1} )", X, Y);
            NGUITools.SetActiveSelf(text1.gameObject, true);
        }
    }
}
