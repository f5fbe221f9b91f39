/*
 * Reads the server's replies: the status code "sc" (0 = done; a missing code counts as 0).
 */
public static class NetUtility
{
	public static int GetStatusCode(JsonValue json)
	{
		return json.Get("sc").GetInt();
	}
}
