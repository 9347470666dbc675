namespace RalveVio.ProcessFlow.UI.ProcessFlowServer {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WorkflowSearch", Namespace="http://schemas.datacontract.org/2004/07/Torrilix.ProcessFlow.Server")]
    public partial class WorkflowSearch : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AddressIdentifierField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DocumentAdminUsernameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DocumentDateCreatedFromField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DocumentDateCreatedToField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DocumentDateModifiedFromField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DocumentDateModifiedToField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DocumentEditorUsernameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> DocumentIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DocumentUsernameCreatedField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DocumentUsernameModfiedField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DocumentViewerUsernameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ProgressIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProjectNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProjectNumberField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> StatusIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> TypeIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ValidUntilFromField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ValidUntilToField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> WorkflowDateCreatedFromField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> WorkflowDateCreatedToField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> WorkflowDateModifiedFromField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> WorkflowDateModifiedToField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> WorkflowIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WorkflowUsernameCreatedField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WorkflowUsernameModfiedField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressIdentifier {
            get {
                return this.AddressIdentifierField;
            }
            set {
                if ((object.ReferenceEquals(this.AddressIdentifierField, value) != true)) {
                    this.AddressIdentifierField = value;
                    this.RaisePropertyChanged("AddressIdentifier");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentAdminUsername {
            get {
                return this.DocumentAdminUsernameField;
            }
            set {
                if ((object.ReferenceEquals(this.DocumentAdminUsernameField, value) != true)) {
                    this.DocumentAdminUsernameField = value;
                    this.RaisePropertyChanged("DocumentAdminUsername");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DocumentDateCreatedFrom {
            get {
                return this.DocumentDateCreatedFromField;
            }
            set {
                if ((this.DocumentDateCreatedFromField.Equals(value) != true)) {
                    this.DocumentDateCreatedFromField = value;
                    this.RaisePropertyChanged("DocumentDateCreatedFrom");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DocumentDateCreatedTo {
            get {
                return this.DocumentDateCreatedToField;
            }
            set {
                if ((this.DocumentDateCreatedToField.Equals(value) != true)) {
                    this.DocumentDateCreatedToField = value;
                    this.RaisePropertyChanged("DocumentDateCreatedTo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DocumentDateModifiedFrom {
            get {
                return this.DocumentDateModifiedFromField;
            }
            set {
                if ((this.DocumentDateModifiedFromField.Equals(value) != true)) {
                    this.DocumentDateModifiedFromField = value;
                    this.RaisePropertyChanged("DocumentDateModifiedFrom");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DocumentDateModifiedTo {
            get {
                return this.DocumentDateModifiedToField;
            }
            set {
                if ((this.DocumentDateModifiedToField.Equals(value) != true)) {
                    this.DocumentDateModifiedToField = value;
                    this.RaisePropertyChanged("DocumentDateModifiedTo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentEditorUsername {
            get {
                return this.DocumentEditorUsernameField;
            }
            set {
                if ((object.ReferenceEquals(this.DocumentEditorUsernameField, value) != true)) {
                    this.DocumentEditorUsernameField = value;
                    this.RaisePropertyChanged("DocumentEditorUsername");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> DocumentId {
            get {
                return this.DocumentIdField;
            }
            set {
                if ((this.DocumentIdField.Equals(value) != true)) {
                    this.DocumentIdField = value;
                    this.RaisePropertyChanged("DocumentId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentUsernameCreated {
            get {
                return this.DocumentUsernameCreatedField;
            }
            set {
                if ((object.ReferenceEquals(this.DocumentUsernameCreatedField, value) != true)) {
                    this.DocumentUsernameCreatedField = value;
                    this.RaisePropertyChanged("DocumentUsernameCreated");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentUsernameModfied {
            get {
                return this.DocumentUsernameModfiedField;
            }
            set {
                if ((object.ReferenceEquals(this.DocumentUsernameModfiedField, value) != true)) {
                    this.DocumentUsernameModfiedField = value;
                    this.RaisePropertyChanged("DocumentUsernameModfied");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentViewerUsername {
            get {
                return this.DocumentViewerUsernameField;
            }
            set {
                if ((object.ReferenceEquals(this.DocumentViewerUsernameField, value) != true)) {
                    this.DocumentViewerUsernameField = value;
                    this.RaisePropertyChanged("DocumentViewerUsername");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> ProgressId {
            get {
                return this.ProgressIdField;
            }
            set {
                if ((this.ProgressIdField.Equals(value) != true)) {
                    this.ProgressIdField = value;
                    this.RaisePropertyChanged("ProgressId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProjectName {
            get {
                return this.ProjectNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ProjectNameField, value) != true)) {
                    this.ProjectNameField = value;
                    this.RaisePropertyChanged("ProjectName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProjectNumber {
            get {
                return this.ProjectNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.ProjectNumberField, value) != true)) {
                    this.ProjectNumberField = value;
                    this.RaisePropertyChanged("ProjectNumber");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> StatusId {
            get {
                return this.StatusIdField;
            }
            set {
                if ((this.StatusIdField.Equals(value) != true)) {
                    this.StatusIdField = value;
                    this.RaisePropertyChanged("StatusId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> TypeId {
            get {
                return this.TypeIdField;
            }
            set {
                if ((this.TypeIdField.Equals(value) != true)) {
                    this.TypeIdField = value;
                    this.RaisePropertyChanged("TypeId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ValidUntilFrom {
            get {
                return this.ValidUntilFromField;
            }
            set {
                if ((this.ValidUntilFromField.Equals(value) != true)) {
                    this.ValidUntilFromField = value;
                    this.RaisePropertyChanged("ValidUntilFrom");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ValidUntilTo {
            get {
                return this.ValidUntilToField;
            }
            set {
                if ((this.ValidUntilToField.Equals(value) != true)) {
                    this.ValidUntilToField = value;
                    this.RaisePropertyChanged("ValidUntilTo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> WorkflowDateCreatedFrom {
            get {
                return this.WorkflowDateCreatedFromField;
            }
            set {
                if ((this.WorkflowDateCreatedFromField.Equals(value) != true)) {
                    this.WorkflowDateCreatedFromField = value;
                    this.RaisePropertyChanged("WorkflowDateCreatedFrom");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> WorkflowDateCreatedTo {
            get {
                return this.WorkflowDateCreatedToField;
            }
            set {
                if ((this.WorkflowDateCreatedToField.Equals(value) != true)) {
                    this.WorkflowDateCreatedToField = value;
                    this.RaisePropertyChanged("WorkflowDateCreatedTo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> WorkflowDateModifiedFrom {
            get {
                return this.WorkflowDateModifiedFromField;
            }
            set {
                if ((this.WorkflowDateModifiedFromField.Equals(value) != true)) {
                    this.WorkflowDateModifiedFromField = value;
                    this.RaisePropertyChanged("WorkflowDateModifiedFrom");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> WorkflowDateModifiedTo {
            get {
                return this.WorkflowDateModifiedToField;
            }
            set {
                if ((this.WorkflowDateModifiedToField.Equals(value) != true)) {
                    this.WorkflowDateModifiedToField = value;
                    this.RaisePropertyChanged("WorkflowDateModifiedTo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> WorkflowId {
            get {
                return this.WorkflowIdField;
            }
            set {
                if ((this.WorkflowIdField.Equals(value) != true)) {
                    this.WorkflowIdField = value;
                    this.RaisePropertyChanged("WorkflowId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkflowUsernameCreated {
            get {
                return this.WorkflowUsernameCreatedField;
            }
            set {
                if ((object.ReferenceEquals(this.WorkflowUsernameCreatedField, value) != true)) {
                    this.WorkflowUsernameCreatedField = value;
                    this.RaisePropertyChanged("WorkflowUsernameCreated");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkflowUsernameModfied {
            get {
                return this.WorkflowUsernameModfiedField;
            }
            set {
                if ((object.ReferenceEquals(this.WorkflowUsernameModfiedField, value) != true)) {
                    this.WorkflowUsernameModfiedField = value;
                    this.RaisePropertyChanged("WorkflowUsernameModfied");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
