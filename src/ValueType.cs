/*
 * How a buff's value counts ("valueType" of the buff JSON): a plain number, or per mille of its
 * caster's attack.
 */
public enum ValueType
{
	number = 0,
	percent = 1,
}
