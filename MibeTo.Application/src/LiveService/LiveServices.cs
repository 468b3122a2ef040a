/*
 * Client-side SOAP proxy for the live-service web service, plus the data type exchanged with it.
 * Each remote operation appears as a synchronous method that calls Invoke, and nearly all also as
 * a Begin/End pair built on BeginInvoke and EndInvoke. Every call passes its arguments as an
 * object array in declared order. When the operation returns a value, the call reads it from the
 * first element of the results. Services travel as ServiceDescription objects serialized as XML in
 * the same namespace as the requests.
 */
namespace MibeTo.Application.LiveService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these proxy methods, and DesignerCategory
    /// code keeps the class out of the component designer. The binding attribute supplies the
    /// binding name and the XML namespace the SOAP messages use.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name="LiveMibeToSoap", Namespace="http://wineservices.example/webservices/")]
    public class LiveMibeTo : SoapHttpClientProtocol {
        
        /// <summary>
        /// The endpoint is fixed here; a caller wanting another server must assign Url on the
        /// instance before making any call.
        /// </summary>
        public LiveMibeTo() {
            this.Url = "http://localhost:2516/wslive/LiveMibeTo.asmx";
        }
        
        /// <summary>
        /// Invoke looks up the SOAP metadata by the name of this method, so the string passed to it
        /// must stay equal to the method name. Wrapped literal style sends email and password as
        /// children of one element named after the operation, and the returned string is
        /// results[0].
        /// </summary>
        [SoapDocumentMethodAttribute("http://wineservices.example/webservices/Connect", RequestNamespace="http://wineservices.example/webservices/", ResponseNamespace="http://wineservices.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string Connect(string email, string password) {
            object[] results = this.Invoke("Connect", new object[] {
                        email,
                        password});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same Connect operation without blocking; callback runs on completion and
        /// asyncState is handed back through the IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginConnect(string email, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Connect", new object[] {
                        email,
                        password}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginConnect; EndInvoke blocks until the response
        /// arrives and rethrows any failure from the call.
        /// </summary>
        public string EndConnect(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Sends the credential and waits for the reply; no value is read back, but a fault from
        /// the server still surfaces as an exception from Invoke.
        /// </summary>
        [SoapDocumentMethodAttribute("http://wineservices.example/webservices/Disconnect", RequestNamespace="http://wineservices.example/webservices/", ResponseNamespace="http://wineservices.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void Disconnect(string credential) {
            this.Invoke("Disconnect", new object[] {
                        credential});
        }
        
        /// <summary>
        /// Asynchronous counterpart of Disconnect, completed by EndDisconnect.
        /// </summary>
        public System.IAsyncResult BeginDisconnect(string credential, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Disconnect", new object[] {
                        credential}, callback, asyncState);
        }
        
        /// <summary>
        /// Called only to finish the call and surface its exception, since the operation returns
        /// nothing.
        /// </summary>
        public void EndDisconnect(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Same shape as Disconnect: one credential argument and no return value.
        /// </summary>
        [SoapDocumentMethodAttribute("http://wineservices.example/webservices/KeepSessionAlive", RequestNamespace="http://wineservices.example/webservices/", ResponseNamespace="http://wineservices.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void KeepSessionAlive(string credential) {
            this.Invoke("KeepSessionAlive", new object[] {
                        credential});
        }
        
        /// <summary>
        /// Asynchronous form of KeepSessionAlive, finished by EndKeepSessionAlive.
        /// </summary>
        public System.IAsyncResult BeginKeepSessionAlive(string credential, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("KeepSessionAlive", new object[] {
                        credential}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call; there is no result to read.
        /// </summary>
        public void EndKeepSessionAlive(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Variant of KeepSessionAlive whose reply carries a boolean, unboxed from results[0]; what
        /// true or false means is decided by the server.
        /// </summary>
        [SoapDocumentMethodAttribute("http://wineservices.example/webservices/KeepSessionAliveEx", RequestNamespace="http://wineservices.example/webservices/", ResponseNamespace="http://wineservices.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool KeepSessionAliveEx(string credential) {
            object[] results = this.Invoke("KeepSessionAliveEx", new object[] {
                        credential});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Starts KeepSessionAliveEx asynchronously under its own operation name.
        /// </summary>
        public System.IAsyncResult BeginKeepSessionAliveEx(string credential, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("KeepSessionAliveEx", new object[] {
                        credential}, callback, asyncState);
        }
        
        /// <summary>
        /// Reads the boolean from the first result element once the call has finished.
        /// </summary>
        public bool EndKeepSessionAliveEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }

        /// <summary>
        /// Returns the ServiceDescription array deserialized from the response; the cast matches
        /// because the expected response type is taken from this method's signature.
        /// </summary>
        [SoapDocumentMethodAttribute("http://wineservices.example/webservices/GetSubscription", RequestNamespace="http://wineservices.example/webservices/", ResponseNamespace="http://wineservices.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public ServiceDescription[] GetSubscription(string credential) {
            object[] results = this.Invoke("GetSubscription", new object[] {
                        credential});
            return ((ServiceDescription[])(results[0]));
        }
        
        /// <summary>
        /// Non-blocking GetSubscription, paired with EndGetSubscription.
        /// </summary>
        public System.IAsyncResult BeginGetSubscription(string credential, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSubscription", new object[] {
                        credential}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the same array that the synchronous call would.
        /// </summary>
        public ServiceDescription[] EndGetSubscription(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ServiceDescription[])(results[0]));
        }
        
        /// <summary>
        /// Same request shape as GetSubscription but targets the GetServices operation.
        /// </summary>
        [SoapDocumentMethodAttribute("http://wineservices.example/webservices/GetServices", RequestNamespace="http://wineservices.example/webservices/", ResponseNamespace="http://wineservices.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public ServiceDescription[] GetServices(string credential) {
            object[] results = this.Invoke("GetServices", new object[] {
                        credential});
            return ((ServiceDescription[])(results[0]));
        }
        
        /// <summary>
        /// Non-blocking GetServices, paired with EndGetServices.
        /// </summary>
        public System.IAsyncResult BeginGetServices(string credential, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetServices", new object[] {
                        credential}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the ServiceDescription array from results[0].
        /// </summary>
        public ServiceDescription[] EndGetServices(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ServiceDescription[])(results[0]));
        }
        
        /// <summary>
        /// Passes a credential and a ServiceDescription, which is serialized field by field into
        /// the request; nothing is returned.
        /// </summary>
        [SoapDocumentMethodAttribute("http://wineservices.example/webservices/Subscribe", RequestNamespace="http://wineservices.example/webservices/", ResponseNamespace="http://wineservices.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void Subscribe(string credential, ServiceDescription service) {
            this.Invoke("Subscribe", new object[] {
                        credential,
                        service});
        }

        /// <summary>
        /// Same arguments as Subscribe, but the reply carries a boolean read from results[0].
        /// </summary>
        [SoapDocumentMethodAttribute("http://wineservices.example/webservices/SubscribeEx", RequestNamespace="http://wineservices.example/webservices/", ResponseNamespace="http://wineservices.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool SubscribeEx(string credential, ServiceDescription service) {
            object[] results = this.Invoke("SubscribeEx", new object[] {
                        credential,
                        service});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Has no SOAP attribute of its own: BeginInvoke finds the Subscribe metadata through the
        /// name string, so that string must keep matching the synchronous method.
        /// </summary>
        public System.IAsyncResult BeginSubscribe(string credential, ServiceDescription service, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Subscribe", new object[] {
                        credential,
                        service}, callback, asyncState);
        }
        
        /// <summary>
        /// Uses the SubscribeEx metadata by name in the same way.
        /// </summary>
        public System.IAsyncResult BeginSubscribeEx(string credential, ServiceDescription service, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SubscribeEx", new object[] {
                        credential,
                        service}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes an asynchronous Subscribe and rethrows any failure.
        /// </summary>
        public void EndSubscribe(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Finishes an asynchronous SubscribeEx and unboxes its boolean.
        /// </summary>
        public bool EndSubscribeEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Mirror of Subscribe for removal: credential plus ServiceDescription, no return value.
        /// </summary>
        [SoapDocumentMethodAttribute("http://wineservices.example/webservices/Unsubscribe", RequestNamespace="http://wineservices.example/webservices/", ResponseNamespace="http://wineservices.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void Unsubscribe(string credential, ServiceDescription service) {
            this.Invoke("Unsubscribe", new object[] {
                        credential,
                        service});
        }
        
        /// <summary>
        /// Mirror of SubscribeEx, returning the server's boolean.
        /// </summary>
        [SoapDocumentMethodAttribute("http://wineservices.example/webservices/UnsubscribeEx", RequestNamespace="http://wineservices.example/webservices/", ResponseNamespace="http://wineservices.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool UnsubscribeEx(string credential, ServiceDescription service) {
            object[] results = this.Invoke("UnsubscribeEx", new object[] {
                        credential,
                        service});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begin form of Unsubscribe, looked up by operation name.
        /// </summary>
        public System.IAsyncResult BeginUnsubscribe(string credential, ServiceDescription service, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Unsubscribe", new object[] {
                        credential,
                        service}, callback, asyncState);
        }
        
        /// <summary>
        /// Begin form of UnsubscribeEx, looked up by operation name.
        /// </summary>
        public System.IAsyncResult BeginUnsubscribeEx(string credential, ServiceDescription service, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UnsubscribeEx", new object[] {
                        credential,
                        service}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes Unsubscribe; there is nothing to read back.
        /// </summary>
        public void EndUnsubscribe(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Completes UnsubscribeEx and returns the boolean from results[0].
        /// </summary>
        public bool EndUnsubscribeEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Fetches a single ServiceDescription; guid is sent as a plain string, so its format is
        /// not checked on this side.
        /// </summary>
        [SoapDocumentMethodAttribute("http://wineservices.example/webservices/GetService", RequestNamespace="http://wineservices.example/webservices/", ResponseNamespace="http://wineservices.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public ServiceDescription GetService(string credential, string guid) {
            object[] results = this.Invoke("GetService", new object[] {
                        credential,
                        guid});
            return ((ServiceDescription)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous GetService with the same two arguments.
        /// </summary>
        public System.IAsyncResult BeginGetService(string credential, string guid, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetService", new object[] {
                        credential,
                        guid}, callback, asyncState);
        }
        
        /// <summary>
        /// Casts results[0] to a single ServiceDescription.
        /// </summary>
        public ServiceDescription EndGetService(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ServiceDescription)(results[0]));
        }
    }
    
    /// <summary>
    /// Plain data carrier: XmlSerializer maps each public field to an XML element in the service
    /// namespace, so renaming a field changes what goes over the wire.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wineservices.example/webservices/")]
    public class ServiceDescription {
        public string SystemId;
        public string Name;
        public string Description;
        public int Size;
        public string Author;
        public string SupportUrl;
        /// <summary>
        /// Held in a byte, so only values from 0 to 255 fit.
        /// </summary>
        public byte Version;
        public string FilePath;
        public string Assembly;
        public string Class;
    }
}
