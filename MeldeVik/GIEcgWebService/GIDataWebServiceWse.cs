#pragma warning disable 1591

namespace MeldeVik.GIEcgWebService {
    using System;
    
    
    /// <remarks/>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="GIDataWebServiceSoap", Namespace="http://tempuri.org/")]
    public partial class GIDataWebServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol {
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFileSize", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long GetFileSize(string strApplicationData, string strFileName, eFolder eFolder) {
            object[] results = this.Invoke("GetFileSize", new object[] {
                        strApplicationData,
                        strFileName,
                        eFolder});
            return ((long)(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFileSizeSub", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long GetFileSizeSub(string strApplicationData, string strFileName, eFolder eFolder, string strSubFolder) {
            object[] results = this.Invoke("GetFileSizeSub", new object[] {
                        strApplicationData,
                        strFileName,
                        eFolder,
                        strSubFolder});
            return ((long)(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckFileHash", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CheckFileHash(string strApplicationData, string strFileName, eFolder eFolder) {
            object[] results = this.Invoke("CheckFileHash", new object[] {
                        strApplicationData,
                        strFileName,
                        eFolder});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckFileHashSub", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CheckFileHashSub(string strApplicationData, string strFileName, eFolder eFolder, string strSubFolder) {
            object[] results = this.Invoke("CheckFileHashSub", new object[] {
                        strApplicationData,
                        strFileName,
                        eFolder,
                        strSubFolder});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetHashForFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetHashForFile(string strApplicationData, string strFileName, int iBlockSizeInKB, eFolder eFolder) {
            object[] results = this.Invoke("GetHashForFile", new object[] {
                        strApplicationData,
                        strFileName,
                        iBlockSizeInKB,
                        eFolder});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetHashForFileSub", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetHashForFileSub(string strApplicationData, string strFileName, int iBlockSizeInKB, eFolder eFolder, string strSubFolder) {
            object[] results = this.Invoke("GetHashForFileSub", new object[] {
                        strApplicationData,
                        strFileName,
                        iBlockSizeInKB,
                        eFolder,
                        strSubFolder});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetHashForFileBlock", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetHashForFileBlock(string strApplicationData, string strFileName, int iStartOffset, int iEndOffset, eFolder eFolder) {
            object[] results = this.Invoke("GetHashForFileBlock", new object[] {
                        strApplicationData,
                        strFileName,
                        iStartOffset,
                        iEndOffset,
                        eFolder});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DownloadChunk", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] DownloadChunk(string strApplicationData, string strFileName, long lOffset, int iBufferSize, bool bCompressed, eFolder eFolder, out int iBytesRead) {
            object[] results = this.Invoke("DownloadChunk", new object[] {
                        strApplicationData,
                        strFileName,
                        lOffset,
                        iBufferSize,
                        bCompressed,
                        eFolder});
            iBytesRead = ((int)(results[1]));
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IsFileExists", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsFileExists(string strApplicationData, string strFileName, eFolder eFolder) {
            object[] results = this.Invoke("IsFileExists", new object[] {
                        strApplicationData,
                        strFileName,
                        eFolder});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IsFileExistsSub", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsFileExistsSub(string strApplicationData, string strFileName, eFolder eFolder, string strSubFolder) {
            object[] results = this.Invoke("IsFileExistsSub", new object[] {
                        strApplicationData,
                        strFileName,
                        eFolder,
                        strSubFolder});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CreateNewFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CreateNewFile(string strApplicationData, string strFileName, eFolder eFolder) {
            this.Invoke("CreateNewFile", new object[] {
                        strApplicationData,
                        strFileName,
                        eFolder});
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CreateNewFileSub", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CreateNewFileSub(string strApplicationData, string strFileName, eFolder eFolder, string strSubFolder) {
            this.Invoke("CreateNewFileSub", new object[] {
                        strApplicationData,
                        strFileName,
                        eFolder,
                        strSubFolder});
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AppendChunk", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AppendChunk(string strApplicationData, string strFileName, [global::System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] buffer, long lOffset, bool bCompressed, int iBytes, eFolder eFolder) {
            this.Invoke("AppendChunk", new object[] {
                        strApplicationData,
                        strFileName,
                        buffer,
                        lOffset,
                        bCompressed,
                        iBytes,
                        eFolder});
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AppendChunkSub", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AppendChunkSub(string strApplicationData, string strFileName, [global::System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] buffer, long lOffset, bool bCompressed, int iBytes, eFolder eFolder, string strSubFolder) {
            this.Invoke("AppendChunkSub", new object[] {
                        strApplicationData,
                        strFileName,
                        buffer,
                        lOffset,
                        bCompressed,
                        iBytes,
                        eFolder,
                        strSubFolder});
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CopyFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CopyFile(string strApplicationData, string strFileName, eFolder eFolder, eSecondaryFolder eSecondaryFolder) {
            this.Invoke("CopyFile", new object[] {
                        strApplicationData,
                        strFileName,
                        eFolder,
                        eSecondaryFolder});
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckServerStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CheckServerStatus(string strApplicationData, out string strPath) {
            object[] results = this.Invoke("CheckServerStatus", new object[] {
                        strApplicationData});
            strPath = ((string)(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LogAuditEvent", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE LogAuditEvent(string strApplicationData, string strObjectKey, string strEventType, string strUser, string strXMLData, eFolder eFolder) {
            object[] results = this.Invoke("LogAuditEvent", new object[] {
                        strApplicationData,
                        strObjectKey,
                        strEventType,
                        strUser,
                        strXMLData,
                        eFolder});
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
    public enum eFolder {
        
        /// <remarks/>
        eData,
        
        /// <remarks/>
        eLog,
        
        /// <remarks/>
        eAudit,
        
        /// <remarks/>
        eApp,
        
        /// <remarks/>
        ePlugins,
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum eSecondaryFolder {
        
        /// <remarks/>
        eSubjectData,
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
