/// <summary>
/// Two Bezier curve variants, four-point at 0 and three-point at 1.
/// </summary>
public enum BEZIER_TYPE
{
	BEZIER_TYPE_FOUR_POSITON,
	BEZIER_TYPE_THREE_POSITON
}
