/*
 * Pairs an HTTP status code with a typed payload and a text form.
 */
using System.Net;

namespace teltaRo.Core.Common.Core.Network;


public class Result<T> where T : new()
{
    public virtual HttpStatusCode HttpStatusCode { get; set; }

    public virtual T Data { get; set; }

    public virtual string TextData { get; set; }
}
