/*
 * Kind of a battle event: a cast (normal attack, skill, and the suit form's), a buff's life (mount,
 * unmount, update each cycle, immune), or an hp change outside a cast (a buff's damage over time,
 * an extra riding on a hit).
 */
public enum TBEventType
{
	attack,
	skill,
	suitAttack,
	suitSkill,
	buffMount,
	buffUnmount,
	buffUpdate,
	buffImmune,
	effect,
}
