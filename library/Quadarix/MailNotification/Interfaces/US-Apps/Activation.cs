/*
 * SOAP client for an activation web service: ActivateProduct sends an email address, activation
 * code and device ID and returns the service's string reply, either blocking or through the
 * Begin/End asynchronous pair. The endpoint URL is set in the constructor from a Base64 string
 * decoded at run time by StringEncoding, and the SoapDocumentMethod attribute gives the SOAP
 * action and the request and response namespaces.
 */
namespace Quadarix.MailNotification.Interfaces.US_Apps {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ActivationSoap", Namespace="http://apps.quadarix.example/activation/")]
    public class Activation : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public Activation() {
            // Url can be reassigned after construction to send requests to another endpoint.
            this.Url = StringEncoding.Decode("aAB0AHQAcABzADoALwAvAGEAcABwAHMALgB1AG4AaQB2AGUAcgBzAGkAdABhAGwALgBuAGUAdAAvAEwAaQBjAGUAbgBzAGUASQBuAHQAZQByAGYAYQBjAGUALwBBAGMAdABpAHYAYQB0AGkAbwBuAC4AYQBzAG0AeAA=");
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://apps.quadarix.example/activation/ActivateProduct", RequestNamespace="http://apps.quadarix.example/activation/", ResponseNamespace="http://apps.quadarix.example/activation/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ActivateProduct(string emailAddress, string activationCode, string deviceID) {
            // Invoke sends the three values in this order as wrapped literal parameters; a SOAP
            // fault or network error comes back as an exception rather than a result.
            object[] results = this.Invoke("ActivateProduct", new object[] {
                        emailAddress,
                        activationCode,
                        deviceID});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginActivateProduct(string emailAddress, string activationCode, string deviceID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ActivateProduct", new object[] {
                        emailAddress,
                        activationCode,
                        deviceID}, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult returned by BeginActivateProduct; the first result element is the
        /// reply string.
        /// </summary>
        public string EndActivateProduct(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
