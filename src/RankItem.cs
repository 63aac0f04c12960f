/*
 * Unity component holding four label references for one rank row; InitialData just keeps the given
 * rank record.
 */
using UnityEngine;

public class RankItem : MonoBehaviour {

	public UILabel rank_label;
	public UILabel level_label;
	public UILabel char_name;
	public UILabel data_label;

	string rank_str;
	string level_str;
	string data_level_str;
	string data_arena_str;

	STCCMD.CharRankInfo now_unit;

	void Awake () {
	
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Sets no label text; a null argument is stored unchanged.
	/// </summary>
	void InitialData(STCCMD.CharRankInfo unit){
		now_unit = unit;
	}
}
