using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using ServiceStack.Text;

namespace PortableKanban
{
	/// <summary>
	/// Sends messages to an incoming webhook whose URL carries the access token.
	/// </summary>
	internal class SlackClient
	{
		#region Variables
		private readonly Uri _uri;
		private readonly Encoding _encoding = new UTF8Encoding();
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the SlackClient class.
		/// </summary>
		/// <param name="urlWithAccessToken">URL with access token.</param>
		public SlackClient(string urlWithAccessToken)
		{
			// Throws UriFormatException on a malformed URL and ArgumentNullException on null, so a
			// bad URL fails here and not at post time.
			_uri = new Uri(urlWithAccessToken);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Post to a channel.
		/// </summary>
		/// <param name="_channel">#channel or @user.</param>
		/// <param name="_username">Username how bot is displayed.</param>
		/// <param name="_text">Text message, supports markdown.</param>
		public void PostMessage(string channel, string username, string text)
		{
			using (var client = new WebClient())
			{
				var payload = new payload
				{
					channel = channel,
					username = username,
					text = text
				};
				// The JSON goes into a form field named "payload", not into the request body.
				string serializedPayload = new JsonSerializer<payload>().SerializeToString(payload);

				var data = new NameValueCollection();
				data["payload"] = serializedPayload;

				// The call blocks until the server replies, and an HTTP error status raises
				// WebException to the caller.
				client.UploadValues(_uri, "POST", data);
			}
		}
		#endregion

		#region Nested types
		/// <summary>
		/// Represents the message payload.
		/// </summary>
		[Serializable]
		private class payload
		{
			/// <summary>
			/// The property names are lowercase because they become the JSON keys as written.
			/// </summary>
			public string channel { get; set; }
			public string username { get; set; }
			public string text { get; set; }
		}
		#endregion
	}
}
