/*
 * The buff a skill mounts ("buffType" of the skill JSON, in this order from 0); none mounts nothing.
 */
public enum BuffType
{
	none = 0,
	state,
	countState,
	specialHurt,
	changeHurt,
	changeCure,
	hpArmor,
	reboundHurt,
	hurtConverseCure,
	vampire,
	changeCastHurt,
	autoAjustProp,
	revive,
	changeProp,
	turnChangeProp,
	armorShield,
	magicArmorShield,
	special,
}
