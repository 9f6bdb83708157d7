namespace com.quavovel.bball.api
{
	// Profile fields read from the Facebook Graph API.
	public enum FacebookRequestTypes
	{
		id,
		name,
		first_name,
		last_name,
		email
	}
}
