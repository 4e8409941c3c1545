/*
 * SOAP client for the query library service, together with the record type its listings return.
 * Each public method packs its arguments into an object array in the order the operation declares
 * them. It sends them through SoapHttpClientProtocol.Invoke under the operation name and casts the
 * first element of the result array to the declared return type. The endpoint comes from
 * application settings in the constructor. StructureQueryFileInfo is a plain XML-serialized record
 * whose public properties are filled from the response elements of the same name.
 */
namespace com.mivenia.query.lorneRaService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    /// <summary>
    /// Client of the query library web service (wsdl style). The service URL comes from the setting
    /// com_mivenia_query_lorneRaService_LorneRa (Query.exe.config).
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="LorneRaSoap", Namespace="http://mivenia.com/")]
    public partial class LorneRa : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Every new instance targets the configured endpoint; a caller can still overwrite Url
        /// before the first call.
        /// </summary>
        public LorneRa() {
            this.Url = global::com.mivenia.query.Properties.Settings.Default.com_mivenia_query_lorneRaService_LorneRa;
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://mivenia.com/GetVersions", RequestNamespace="http://mivenia.com/", ResponseNamespace="http://mivenia.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StructureQueryFileInfo[] GetVersions() {
            // The operation takes no arguments, so an empty array is sent. Invoke performs the
            // HTTP request synchronously and blocks the calling thread until the response or an
            // exception arrives.
            object[] results = this.Invoke("GetVersions", new object[0]);
            // A wrapped document/literal response has a single return value, which Invoke puts at
            // index zero.
            return ((StructureQueryFileInfo[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://mivenia.com/GetVersionsForKeyword", RequestNamespace="http://mivenia.com/", ResponseNamespace="http://mivenia.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StructureQueryFileInfo[] GetVersionsForKeyword(string keyword) {
            // The positions in this array must match the parameters of the web method; here the
            // array holds only the keyword.
            object[] results = this.Invoke("GetVersionsForKeyword", new object[] {
                        keyword});
            return ((StructureQueryFileInfo[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://mivenia.com/CountDownload", RequestNamespace="http://mivenia.com/", ResponseNamespace="http://mivenia.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CountDownload(string dateiName) {
            object[] results = this.Invoke("CountDownload", new object[] {
                        dateiName});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// The XmlElement attribute on daten sends the bytes as base64 text inside the SOAP body,
        /// so every 3 bytes of zip take 4 characters on the wire: a 300 KB zip becomes about 400
        /// KB.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://mivenia.com/UploadFile", RequestNamespace="http://mivenia.com/", ResponseNamespace="http://mivenia.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UploadFile(string dateiName, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] daten, string author, string description, string attribut, int countItems) {
            // Values are matched to the operation's parameters by position: dateiName, daten,
            // author, description, attribut, countItems. Swapping two of the strings would still
            // be sent without any error.
            object[] results = this.Invoke("UploadFile", new object[] {
                        dateiName,
                        daten,
                        author,
                        description,
                        attribut,
                        countItems});
            return ((bool)(results[0]));
        }
    }
    
    /// <summary>
    /// The XmlType namespace must equal the service namespace, or XmlSerializer cannot match the
    /// elements of a GetVersions or GetVersionsForKeyword response to this type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mivenia.com/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class StructureQueryFileInfo {
        
        private string descriptionField;
        
        private string dateiNameField;
        
        private string authorField;
        
        /// <summary>
        /// A value type: if the element is absent from the response, the field keeps
        /// DateTime.MinValue rather than null.
        /// </summary>
        private System.DateTime datePublishedField;
        
        /// <summary>
        /// Likewise stays false when the response carries no value for it.
        /// </summary>
        private bool approvedField;
        
        private string attributField;
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string DateiName {
            get {
                return this.dateiNameField;
            }
            set {
                this.dateiNameField = value;
            }
        }
        
        public string Author {
            get {
                return this.authorField;
            }
            set {
                this.authorField = value;
            }
        }
        
        public System.DateTime DatePublished {
            get {
                return this.datePublishedField;
            }
            set {
                this.datePublishedField = value;
            }
        }
        
        public bool Approved {
            get {
                return this.approvedField;
            }
            set {
                this.approvedField = value;
            }
        }
        
        public string Attribut {
            get {
                return this.attributField;
            }
            set {
                this.attributField = value;
            }
        }
    }
}
