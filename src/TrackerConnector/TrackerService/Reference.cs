//------------------------------------------------------------------------------
// CyneLia服务 /api/connector.asmx 的 SOAP 1.1 客户端代理（Web 引用的形式）。
//------------------------------------------------------------------------------

namespace TrackerConnector.TrackerService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using System.Data;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="connectorSoap", Namespace="http://tempuri.org/")]
    public partial class connector : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/HelloWorld", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string HelloWorld(string loginName, string password) {
            // Invoke sends a SOAP 1.1 request to the proxy's Url, naming the operation by this
            // string and packing the arguments in this order, which must match the declared
            // parameters.
            object[] results = this.Invoke("HelloWorld", new object[] {
                        loginName,
                        password});
            // The first element of the returned array holds the operation's return value; a null
            // string passes the cast unchanged.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMyIssues", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetMyIssues(string loginName, string password) {
            // The response element is deserialized into a DataSet, so the server must send the
            // schema and data in the form XmlSerializer expects for that type.
            object[] results = this.Invoke("GetMyIssues", new object[] {
                        loginName,
                        password});
            // The tables are whatever the response carried; a null return passes straight through
            // to the caller.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetNotifys", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetNotifys(string loginName, string password) {
            // Same two credentials as the other calls; the result comes back as one plain string.
            object[] results = this.Invoke("GetNotifys", new object[] {
                        loginName,
                        password});
            // Any structure inside the returned string is left for the caller to parse.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMyIssueCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetMyIssueCount(string loginName, string password) {
            // The count arrives as an int value type in the result array.
            object[] results = this.Invoke("GetMyIssueCount", new object[] {
                        loginName,
                        password});
            // Unboxing throws if the element is null or not an int, so unlike the string methods
            // this call cannot pass a missing value through.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UploadFile(string loginName, string password, string problemCode, string fileName, string description, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] fileContent) {
            // fileContent is marked base64Binary, so the bytes travel Base64-encoded inside the
            // XML body; every 3 bytes become 4 characters, making the request about a third larger
            // than the file.
            object[] results = this.Invoke("UploadFile", new object[] {
                        loginName,
                        password,
                        problemCode,
                        fileName,
                        description,
                        fileContent});
            // EditImg treats only the exact reply YES as success and shows any other text to the
            // user.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CanUploadFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CanUploadFile(string loginName, string password, string problemCode) {
            // Sends the same credentials and problem code as UploadFile but no file, so EditImg
            // can ask first and build the PNG only when allowed.
            object[] results = this.Invoke("CanUploadFile", new object[] {
                        loginName,
                        password,
                        problemCode});
            // EditImg compares this reply with YES exactly, case included, before uploading.
            return ((string)(results[0]));
        }
    }
}
