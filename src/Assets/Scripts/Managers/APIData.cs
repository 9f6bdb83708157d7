using com.quavovel.util;

namespace com.quavovel.bball.api
{
	// Settings of the API client, from Resources/APIData.
	public class APIData : BData<APIData>
	{
		public string payLoadKey;
	}
}
