/// <summary>
/// Outgoing message kinds from 0; Max at 6 follows the last kind.
/// </summary>
public enum KAKAO_SEND_MESSAGE
{
	InviteFriend,
	SendStar,
	InviteParty,
	Boast,
	DissolutionParty,
	LeaveParty,
	Max
}
