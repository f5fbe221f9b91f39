/*
 * The JSON null, and what Get gives for a key or index that is absent: no keys, length 0, zero
 * from the number getters.
 */
public class JsonNull : JsonValue
{
	public JsonNull() : base(null)
	{
	}
}
