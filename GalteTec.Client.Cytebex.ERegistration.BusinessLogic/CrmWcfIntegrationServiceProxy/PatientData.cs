namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PatientData", Namespace="http://schemas.datacontract.org/2004/07/ANI.CRM.UK.WCF.ERegistrationIntegration")]
    public class PatientData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MoreAddressData[] MoreAddressField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private FurtherInformationData[] NotesHistoryField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Patient PatientDetailsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PatientMaterialDataRegiment[] PatientMaterialDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PumpData[] PumpDataField;

        /// <summary>
        /// Gets or sets the extension data.
        /// </summary>
        /// <value>
        /// The extension data.
        /// </value>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        /// <summary>
        /// Gets or sets the more address.
        /// </summary>
        /// <value>
        /// The more address.
        /// </value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MoreAddressData[] MoreAddress {
            get {
                return this.MoreAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.MoreAddressField, value) != true)) {
                    this.MoreAddressField = value;
                    this.RaisePropertyChanged("MoreAddress");
                }
            }
        }

        /// <summary>
        /// Gets or sets the notes history.
        /// </summary>
        /// <value>
        /// The notes history.
        /// </value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FurtherInformationData[] NotesHistory {
            get {
                return this.NotesHistoryField;
            }
            set {
                if ((object.ReferenceEquals(this.NotesHistoryField, value) != true)) {
                    this.NotesHistoryField = value;
                    this.RaisePropertyChanged("NotesHistory");
                }
            }
        }

        /// <summary>
        /// Gets or sets the patient details.
        /// </summary>
        /// <value>
        /// The patient details.
        /// </value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Patient PatientDetails {
            get {
                return this.PatientDetailsField;
            }
            set {
                if ((object.ReferenceEquals(this.PatientDetailsField, value) != true)) {
                    this.PatientDetailsField = value;
                    this.RaisePropertyChanged("PatientDetails");
                }
            }
        }

        /// <summary>
        /// Gets or sets the patient material data.
        /// </summary>
        /// <value>
        /// The patient material data.
        /// </value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PatientMaterialDataRegiment[] PatientMaterialData {
            get {
                return this.PatientMaterialDataField;
            }
            set {
                if ((object.ReferenceEquals(this.PatientMaterialDataField, value) != true)) {
                    this.PatientMaterialDataField = value;
                    this.RaisePropertyChanged("PatientMaterialData");
                }
            }
        }

        /// <summary>
        /// Gets or sets the pump data.
        /// </summary>
        /// <value>
        /// The pump data.
        /// </value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PumpData[] PumpData {
            get {
                return this.PumpDataField;
            }
            set {
                if ((object.ReferenceEquals(this.PumpDataField, value) != true)) {
                    this.PumpDataField = value;
                    this.RaisePropertyChanged("PumpData");
                }
            }
        }
        
        /// <summary>
        /// Occurs when [property changed].
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
