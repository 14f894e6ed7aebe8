/// <summary>
/// Steps of the in-game fight guide kept in PlayerInfo.FightGuideStep: 0 move, 1 bomb, 2 risk shot,
/// 3 air bomb, 4 all buttons shown (ShowStageStartHandler); Done marks the guide as finished.
/// </summary>
public class GuideBootStep
{
	public enum Step
	{
		Done = 5,
	}
}
