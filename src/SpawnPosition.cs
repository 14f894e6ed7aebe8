using UnityEngine;

//〜出現方法
public enum SPAWNPOSITION_PATTERN
{
	/// <summary>
	/// NONE is zero, so a default or unset pattern reads as no spawn position.
	/// </summary>
	SPAWNPOSITION_PATTERN_NONE,//設定無し
	SPAWNPOSITION_PATTERN_TOP,//インスペクタ指定
	SPAWNPOSITION_PATTERN_LEFT,//左
	SPAWNPOSITION_PATTERN_RIGHT,//右
	SPAWNPOSITION_PATTERN_LEFT_RIGHT_RANDOM,//左右ランダム
	SPAWNPOSITION_PATTERN_ALL_RANDOM,//全方位ランダム
	SPAWNPOSITION_PATTERN_GUARDMACHINE,//ガードマシン用
	SPAWNPOSITION_PATTERN_BEAMCHASER,//ビームチェイサー様
	SPAWNPOSITION_PATTERN_DRON,//ドローン
	SPAWNPOSITION_PATTERN_TURTLE,
    SPAWNPOSITION_PATTERN_SUPPLYFORM, //サプライフォーム
    SPAWNPOSITION_PATTERN_ESCORT_B,   // エスコート戦のB部隊用
    SPAWNPOSITION_PATTERN_ESCORT_H,   // エスコート戦のH部隊用

    /// <summary>
    /// MAX counts the patterns and must stay last so it can size arrays or bound loops.
    /// </summary>
    SPAWNPOSITION_PATTERN_MAX
};

/// <summary>
/// Starts explicitly at zero so each member can index an array of positions in declaration order.
/// </summary>
public enum POSITION_TYPE
{
	POSITION_TYPE_APPEAR = 0,		//出現位置
	POSITION_TYPE_APPEAR_BOSS,		//ボス出現位置
	POSITION_TYPE_SPAWN_TOP1,		//上端1
	POSITION_TYPE_SPAWN_TOP2,		//上端2
	POSITION_TYPE_SPAWN_TOP3,		//上端3
	POSITION_TYPE_SPAWN_TOP4,		//上端4
	POSITION_TYPE_SPAWN_TOP5,		//上端5
	POSITION_TYPE_SPAWN_LEFT1,		//左端1
	POSITION_TYPE_SPAWN_LEFT2,		//左端2
	POSITION_TYPE_SPAWN_LEFT3,		//左端3
	POSITION_TYPE_SPAWN_LEFT4,		//左端4
	POSITION_TYPE_SPAWN_RIGHT1,		//右端1
	POSITION_TYPE_SPAWN_RIGHT2,		//右端2
	POSITION_TYPE_SPAWN_RIGHT3,		//右端3
	POSITION_TYPE_SPAWN_RIGHT4,		//右端4
	/// <summary>
	/// BEZER_MAX is commented as the small curve size and BEZER_MIN as the large, so go by how each
	/// value is used rather than by the name.
	/// </summary>
	POSITION_TYPE_BEZER_MAX,		//ベジェ曲線サイズ小
	POSITION_TYPE_BEZER_MIN,		//ベジェ曲線サイズ大
	POSITION_TYPE_BEZER_CENTER,		//ベジェ曲線中央用
	/// <summary>
	/// The thirty-two disappear slots run consecutively, so DISAPPEAR01 plus n-1 gives slot n, for
	/// example DISAPPEAR01 plus 4 gives DISAPPEAR05.
	/// </summary>
	POSITION_TYPE_DISAPPEAR01,		//消失位置設定１
	POSITION_TYPE_DISAPPEAR02,		//消失位置設定２
	POSITION_TYPE_DISAPPEAR03,		//消失位置設定３
	POSITION_TYPE_DISAPPEAR04,		//消失位置設定４
	POSITION_TYPE_DISAPPEAR05,		//消失位置設定５
	POSITION_TYPE_DISAPPEAR06,		//消失位置設定６
	POSITION_TYPE_DISAPPEAR07,		//消失位置設定７
	POSITION_TYPE_DISAPPEAR08,		//消失位置設定８
	POSITION_TYPE_DISAPPEAR09,		//消失位置設定９
	POSITION_TYPE_DISAPPEAR10,		//消失位置設定１０
	POSITION_TYPE_DISAPPEAR11,		//消失位置設定１１
	POSITION_TYPE_DISAPPEAR12,		//消失位置設定１２
	POSITION_TYPE_DISAPPEAR13,		//消失位置設定１３
	POSITION_TYPE_DISAPPEAR14,		//消失位置設定１４
	POSITION_TYPE_DISAPPEAR15,		//消失位置設定１５
	POSITION_TYPE_DISAPPEAR16,		//消失位置設定１６
	POSITION_TYPE_DISAPPEAR17,		//消失位置設定１７
	POSITION_TYPE_DISAPPEAR18,		//消失位置設定１８
	POSITION_TYPE_DISAPPEAR19,		//消失位置設定１９
	POSITION_TYPE_DISAPPEAR20,		//消失位置設定２０
	POSITION_TYPE_DISAPPEAR21,		//消失位置設定２１
	POSITION_TYPE_DISAPPEAR22,		//消失位置設定２２
	POSITION_TYPE_DISAPPEAR23,		//消失位置設定２３
	POSITION_TYPE_DISAPPEAR24,		//消失位置設定２４
	POSITION_TYPE_DISAPPEAR25,		//消失位置設定２５
	POSITION_TYPE_DISAPPEAR26,		//消失位置設定２６
	POSITION_TYPE_DISAPPEAR27,		//消失位置設定２７
	POSITION_TYPE_DISAPPEAR28,		//消失位置設定２８
	POSITION_TYPE_DISAPPEAR29,		//消失位置設定２９
	POSITION_TYPE_DISAPPEAR30,		//消失位置設定３０
	POSITION_TYPE_DISAPPEAR31,		//消失位置設定３１
	POSITION_TYPE_DISAPPEAR32,		//消失位置設定３２
	/// <summary>
	/// MAX must stay last because it equals the number of positions, currently 50.
	/// </summary>
	POSITION_TYPE_MAX,				//最大数
}
