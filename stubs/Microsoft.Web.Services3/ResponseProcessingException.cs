// Stand-in for WSE 3.0's ResponseProcessingException (Microsoft.Web.Services3): the error a
// response that fails WSE's checks raises. The stand-in protocol adds no checks, so nothing here
// throws it; callers only catch it.
using System;

namespace Microsoft.Web.Services3
{
	public class ResponseProcessingException : Exception
	{
	}
}
