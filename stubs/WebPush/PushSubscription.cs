// Stand-in for the WebPush package's PushSubscription (that package is not served here):
// only what ClientCore and the stand-in daemon use, the browser's subscription data.
namespace WebPush
{
	public class PushSubscription
	{
		public string Endpoint { get; set; }
		public string P256DH { get; set; }
		public string Auth { get; set; }
	}
}
