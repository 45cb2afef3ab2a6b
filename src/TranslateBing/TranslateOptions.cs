namespace mySozluk.TranslateBing
{
    [System.Runtime.Serialization.DataContractAttribute(Name = "TranslateOptions", Namespace = "http://schemas.datacontract.org/2004/07/Microsoft.MT.Web.Service.V2")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TranslateOptions : object, System.ComponentModel.INotifyPropertyChanged
    {
        
        private string CategoryField;
        
        private string ContentTypeField;
        
        private string ReservedFlagsField;
        
        private string StateField;
        
        private string UriField;
        
        private string UserField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Category
        {
            get
            {
                return this.CategoryField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CategoryField, value) != true))
                {
                    this.CategoryField = value;
                    this.RaisePropertyChanged("Category");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ContentType
        {
            get
            {
                return this.ContentTypeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ContentTypeField, value) != true))
                {
                    this.ContentTypeField = value;
                    this.RaisePropertyChanged("ContentType");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ReservedFlags
        {
            get
            {
                return this.ReservedFlagsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReservedFlagsField, value) != true))
                {
                    this.ReservedFlagsField = value;
                    this.RaisePropertyChanged("ReservedFlags");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string State
        {
            get
            {
                return this.StateField;
            }
            set
            {
                if ((object.ReferenceEquals(this.StateField, value) != true))
                {
                    this.StateField = value;
                    this.RaisePropertyChanged("State");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Uri
        {
            get
            {
                return this.UriField;
            }
            set
            {
                if ((object.ReferenceEquals(this.UriField, value) != true))
                {
                    this.UriField = value;
                    this.RaisePropertyChanged("Uri");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string User
        {
            get
            {
                return this.UserField;
            }
            set
            {
                if ((object.ReferenceEquals(this.UserField, value) != true))
                {
                    this.UserField = value;
                    this.RaisePropertyChanged("User");
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
