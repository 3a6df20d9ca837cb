using SharpOnvifCommon.Xml;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SharpOnvifCommon.Soap
{
    /// <summary>
    /// Everything a service client knows about one operation of one port: what they are called,
    /// what their messages are called on the wire, how to build an empty request and how to run
    /// it.
    /// </summary>
    public sealed class SoapOperation
    {
        /// <summary>
        /// Called on every CreateRequest, so each call gets whatever this factory returns at that
        /// moment.
        /// </summary>
        private readonly Func<XmlContract> _createRequest;
        private readonly Func<SoapClientBase, XmlContract, CancellationToken, Task<XmlContract>> _invoke;

        /// <param name="invoke">
        /// Runs the call and boxes the result up as an <see cref="XmlContract"/>. One-way
        /// operations box <c>null</c>; see <see cref="Response{T}"/> and <see cref="NoResponse"/>.
        /// </param>
        public SoapOperation(string name, string port, string soapAction,
            string bodyNamespace, string bodyElement,
            Type requestType, Type responseType,
            Func<XmlContract> createRequest,
            Func<SoapClientBase, XmlContract, CancellationToken, Task<XmlContract>> invoke)
        {
            Name = name;
            Port = port;
            SoapAction = soapAction;
            BodyNamespace = bodyNamespace;
            BodyElement = bodyElement;
            RequestType = requestType;
            ResponseType = responseType;

            // Neither delegate is checked here; a null one fails only when CreateRequest or
            // InvokeAsync runs.
            _createRequest = createRequest;
            _invoke = invoke;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Which binding this operation belongs to.
        /// </summary>
        public string Port { get; private set; }

        /// <summary>
        /// The <c>soapAction</c> request header the service expects.
        /// </summary>
        public string SoapAction { get; private set; }

        /// <summary>The target namespace of the request message element.</summary>
        public string BodyNamespace { get; private set; }

        /// <summary>The local name of the request message element.</summary>
        public string BodyElement { get; private set; }

        public Type RequestType { get; private set; }

        /// <summary>
        /// <c>null</c> for one-way operations.
        /// </summary>
        public Type ResponseType { get; private set; }

        /// <summary>
        /// Derived only from ResponseType, so a one-way operation is one built with a null response
        /// type.
        /// </summary>
        public bool IsOneWay
        {
            get { return ResponseType == null; }
        }

        /// <summary>A fresh instance of the request contract.</summary>
        public XmlContract CreateRequest()
        {
            return _createRequest();
        }

        /// <summary>
        /// Invokes this operation on the given client.
        /// </summary>
        public Task<XmlContract> InvokeAsync(SoapClientBase client, XmlContract request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The request is passed on as given; whether it matches RequestType is left to the
            // delegate.
            return _invoke(client, request, cancellationToken);
        }

        /// <summary>
        /// Awaits a typed call and returns its result as an <see cref="XmlContract"/>.
        /// </summary>
        public static async Task<XmlContract> Response<TResponse>(Task<TResponse> call)
            where TResponse : XmlContract
        {
            // ConfigureAwait(false) avoids resuming on a captured context; the typed result is
            // returned as its XmlContract base.
            return await call.ConfigureAwait(false);
        }

        public static async Task<XmlContract> NoResponse(Task call)
        {
            // Awaiting first lets a failed or cancelled call throw here instead of yielding null.
            await call.ConfigureAwait(false);
            return null;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
