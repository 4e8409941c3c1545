// Client of the vendor's thesaurus web service (http://mivenia.com/), in the form of a generated web
// reference proxy. The URL comes from the setting miveniaThesaurus_Url (app.config).
namespace com.mivenia.thesaurus.com.mivenia.thesaurus {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="miveniaThesaurusSoap", Namespace="http://mivenia.com/")]
    public partial class miveniaThesaurus : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The endpoint is read from the application settings each time an instance is built, so
        /// assigning Url later changes only that instance.
        /// </summary>
        public miveniaThesaurus() {
            this.Url = global::com.mivenia.thesaurus.Properties.Settings.Default.miveniaThesaurus_Url;
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://mivenia.com/GetVersions", RequestNamespace="http://mivenia.com/", ResponseNamespace="http://mivenia.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StructureFileInfo[] GetVersions() {
            // Invoke sends the named operation with the argument array in order; element 0 of the
            // returned array is the operation's single return value, cast to the declared type.
            object[] results = this.Invoke("GetVersions", new object[0]);
            return ((StructureFileInfo[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://mivenia.com/GetVersionsForKeyword", RequestNamespace="http://mivenia.com/", ResponseNamespace="http://mivenia.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StructureFileInfo[] GetVersionsForKeyword(string keyword) {
            // keyword is the only argument and is sent inside the wrapped request element.
            object[] results = this.Invoke("GetVersionsForKeyword", new object[] {
                        keyword});
            return ((StructureFileInfo[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://mivenia.com/CountDownload", RequestNamespace="http://mivenia.com/", ResponseNamespace="http://mivenia.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CountDownload(string dateiName) {
            // No result is read; a failure surfaces as an exception thrown by Invoke, not as a
            // return value.
            this.Invoke("CountDownload", new object[] {
                        dateiName});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://mivenia.com/UploadStructureFile", RequestNamespace="http://mivenia.com/", ResponseNamespace="http://mivenia.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UploadStructureFile(StructureFileInfo info, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] data) {
            object[] results = this.Invoke("UploadStructureFile", new object[] {
                        info,
                        data});
            // The service's answer is unboxed to bool; there is no other status for the upload.
            return ((bool)(results[0]));
        }
    }
    
    /// <summary>
    /// XML serialization writes members by name, so renaming one changes what is sent and received,
    /// while reordering them does not.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mivenia.com/")]
    public enum StructureType {
        SchlagwortBaum,
        OrtBaum,
        KategorieBaum,
        SynonymketteSchlagwort,
        SynonymketteOrt,
        SynonymketteKategorie,
        KtBaum,
        GlobalStructure,
    }
}
