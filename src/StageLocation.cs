using UnityEngine;

/*
 * ステージ情報: 位置コードの解釈
 */
public partial class Stage : MonoBehaviour {

	/// <summary>
	/// pos is centerPos moved by the first location code; def runs from pos to centerPos moved by
	/// the second code, and is the heading simplePath uses when the script gives no angle.
	/// </summary>
	void calcLocation(string ls0, string ls1, out Vector2 pos, out Vector2 def) {
		// 出現位置
		pos = centerPos;
		calcLocSub(ls0, ref pos);
		// 向かう先
		Vector2 dst = centerPos;
		calcLocSub(ls1, ref dst);
		def = dst - pos;
	}
}
