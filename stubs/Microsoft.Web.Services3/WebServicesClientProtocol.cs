// Stand-in for WSE 3.0's client protocol (Microsoft.Web.Services3), which no package registry
// serves. It is a plain SOAP client; RequireMtom is kept for its callers and changes nothing on
// the wire.
namespace Microsoft.Web.Services3
{
	public class WebServicesClientProtocol : System.Web.Services.Protocols.SoapHttpClientProtocol
	{
		public bool RequireMtom { get; set; }
	}
}
