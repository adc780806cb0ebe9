/*
 * Exceptions for JSON client failures that carry an HTTP status code. The not-authorized subclass
 * fixes its message and uses 401 Unauthorized.
 */
using System;
using System.Net;

namespace teltaRo.Core.Common.Core.Network;

public class JsonClientException : Exception
{
    public HttpStatusCode HttpStatusCode { get; set; }

    public JsonClientException(string msg, HttpStatusCode code) : base(msg)
    {
        HttpStatusCode = code;
    }
}

public class JsonClientNotAuthorizedException : JsonClientException
{
    public JsonClientNotAuthorizedException() : base("Not Authorized.", HttpStatusCode.Unauthorized)
    {
    }
}
