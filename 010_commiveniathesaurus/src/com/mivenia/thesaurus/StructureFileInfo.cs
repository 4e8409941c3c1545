namespace com.mivenia.thesaurus.com.mivenia.thesaurus {
    using System.Xml.Serialization;
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mivenia.com/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class StructureFileInfo {
        
        private StructureType typeField;
        
        private string descriptionField;
        
        private string dateiNameField;
        
        private string authorField;
        
        private string authorMailField;
        
        private System.DateTime datePublishedField;
        
        private System.DateTime dateLastUpdateField;
        
        private bool approvedField;
        
        private int countItemsField;
        
        private string kategorieField;
        
        private bool informAuthorField;
        
        private int countDownloadsField;
        
        public StructureType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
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
        
        public string AuthorMail {
            get {
                return this.authorMailField;
            }
            set {
                this.authorMailField = value;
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
        
        public System.DateTime DateLastUpdate {
            get {
                return this.dateLastUpdateField;
            }
            set {
                this.dateLastUpdateField = value;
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
        
        public int CountItems {
            get {
                return this.countItemsField;
            }
            set {
                this.countItemsField = value;
            }
        }
        
        public string Kategorie {
            get {
                return this.kategorieField;
            }
            set {
                this.kategorieField = value;
            }
        }
        
        public bool InformAuthor {
            get {
                return this.informAuthorField;
            }
            set {
                this.informAuthorField = value;
            }
        }
        
        public int CountDownloads {
            get {
                return this.countDownloadsField;
            }
            set {
                this.countDownloadsField = value;
            }
        }
    }
}
