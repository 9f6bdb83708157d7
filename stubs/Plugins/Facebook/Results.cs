// Stands in for the Facebook SDK for Unity 7.x result types (Facebook.Unity.IResult and the per-call interfaces):
// one result read from its raw JSON, as the SDK does: ResultDictionary parsed with MiniJSON, Cancelled from
// "cancelled", Error from "error".
using System.Collections.Generic;
using Facebook.MiniJSON;

namespace Facebook.Unity
{
	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}

	public interface IGraphResult : IResult { }

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IAppRequestResult : IResult { }

	public interface IShareResult : IResult { }

	internal class Result : IGraphResult, ILoginResult, IAppRequestResult, IShareResult
	{
		public string Error { get; private set; }
		public IDictionary<string, object> ResultDictionary { get; private set; }
		public string RawResult { get; private set; }
		public bool Cancelled { get; private set; }
		public AccessToken AccessToken { get; private set; }

		internal Result(string raw)
		{
			RawResult = raw;
			ResultDictionary = Json.Deserialize(raw) as Dictionary<string, object> ?? new Dictionary<string, object>();
			object value;
			if (ResultDictionary.TryGetValue("cancelled", out value)) Cancelled = value is bool && (bool)value;
			if (ResultDictionary.TryGetValue("error", out value))
			{
				Dictionary<string, object> error = value as Dictionary<string, object>;
				object message;
				Error = error != null && error.TryGetValue("message", out message) ? message as string : value as string;
			}
			if (ResultDictionary.ContainsKey("access_token")) AccessToken = AccessToken.CurrentAccessToken;
		}

		public override string ToString() { return RawResult; }
	}
}
