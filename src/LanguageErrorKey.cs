/*
 * The text keys of the server's general errors (the name of each value is its key).
 */
public enum LanguageErrorKey
{
	error_state,
	login_in_other_place,
	net_unknow_error
}
