/*
 * Battle types with their own session rules ("battleType" of the battle JSON); 0 is an ordinary
 * battle.
 */
public enum TBBattleType
{
	guideBattle = 1,
	gvgBattle,
	tryBattle,
	relicStoryBattle,
	normalDungeonBattle,
	medalPillageBattle,
	darkCaveBattle,
}
