#pragma warning disable 1591

namespace MeldeVik.GISessionWebService {
    using System;
    
    
    /// <remarks/>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="GISessionWebServiceSoap", Namespace="http://tempuri.org/")]
    public partial class GISessionWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Logon", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE Logon(string strApplicationData, out string strSessionToken) {
            object[] results = this.Invoke("Logon", new object[] {
                        strApplicationData});
            strSessionToken = ((string)(results[1]));
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LogOff", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE LogOff(string strApplicationData, string strSessionToken) {
            object[] results = this.Invoke("LogOff", new object[] {
                        strApplicationData,
                        strSessionToken});
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Method1", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE Method1(string strKey, string strParam1, int iParam2, string strParam3, out string strParam4) {
            object[] results = this.Invoke("Method1", new object[] {
                        strKey,
                        strParam1,
                        iParam2,
                        strParam3});
            strParam4 = ((string)(results[1]));
            return ((eGI_STATUS_VALUE)(results[0]));
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum eGI_STATUS_VALUE {
        
        /// <remarks/>
        GI_STATUS_SUCCESS,
        
        /// <remarks/>
        GI_STATUS_FAILURE,
        
        /// <remarks/>
        GI_STATUS_INVALID_OBJECT,
        
        /// <remarks/>
        GI_STATUS_OBJECT_ALLREADY_EXISTS,
    }
}

#pragma warning restore 1591
