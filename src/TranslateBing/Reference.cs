// The rest of the client of the translator's SOAP service (LanguageService V2), in the style of
// the generated TranslateOptions.cs, with the operations the pages call, on the WCF client package.
using System.Linq;

namespace mySozluk.TranslateBing
{
    /// <summary>
    /// Every operation follows the Begin/End asynchronous pattern. Begin sends the SOAP request and
    /// returns an IAsyncResult, and End must be called with that same IAsyncResult to get the
    /// reply. The contract namespace qualifies the request's body elements, which is where the
    /// translator server looks up each argument by name.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://api.microsofttranslator.com/V2", ConfigurationName="TranslateBing.LanguageService")]
    public interface LanguageService
    {
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginTranslate(string appId, string text, string from, string to, string contentType, string category, System.AsyncCallback callback, object asyncState);

        /// <summary>
        /// Throws here, not in BeginTranslate, when the service answers with a fault or the
        /// transport fails, because the outcome is known only once the reply is collected.
        /// </summary>
        string EndTranslate(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginDetect(string appId, string text, System.AsyncCallback callback, object asyncState);

        string EndDetect(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginGetLanguagesForTranslate(string appId, System.AsyncCallback callback, object asyncState);

        /// <summary>
        /// The codes returned here are the ones GetLanguageNames takes in languageCodes. In the
        /// translator server they are also the same codes that Translate accepts as from and to.
        /// </summary>
        string[] EndGetLanguagesForTranslate(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginGetLanguageNames(string appId, string locale, string[] languageCodes, System.AsyncCallback callback, object asyncState);

        string[] EndGetLanguageNames(System.IAsyncResult result);
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class TranslateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// This is the results array that ClientBase passes on from the matching OnEnd method, and
        /// element 0 holds the operation's return value. It can be null when the call failed, so
        /// Result reads it only after the error check.
        /// </summary>
        private object[] results;

        public TranslateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                // Throws a TargetInvocationException wrapping Error when the call failed, or an
                // InvalidOperationException when it was cancelled, so a handler should test
                // e.Error before reading Result.
                base.RaiseExceptionIfNecessary();
                // Element 0 is the boxed string that OnEndTranslate got from EndTranslate.
                return ((string)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class DetectCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public DetectCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                // Same unpacking as TranslateCompletedEventArgs.Result, here for the string from
                // EndDetect.
                return ((string)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetLanguagesForTranslateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public GetLanguagesForTranslateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string[] Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                // The string array from EndGetLanguagesForTranslate is returned as is, so every
                // read of Result gives the same array instance and any change to it is seen by
                // later readers.
                return ((string[])(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetLanguageNamesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public GetLanguageNamesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string[] Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                // Same as above; the names come in one array from EndGetLanguageNames.
                return ((string[])(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetTranslationsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public GetTranslationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((object)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class LanguageServiceClient : System.ServiceModel.ClientBase<LanguageService>
    {
        /// <summary>
        /// ClientBase raises these through an AsyncOperation created when the matching Async method
        /// is called, and that operation posts to the SynchronizationContext current at that
        /// moment. Under the phone host's Device context this is the UI thread, and Device.Run
        /// keeps looping while the call is pending.
        /// </summary>
        public event System.EventHandler<TranslateCompletedEventArgs> TranslateCompleted;
        public event System.EventHandler<DetectCompletedEventArgs> DetectCompleted;
        public event System.EventHandler<GetLanguagesForTranslateCompletedEventArgs> GetLanguagesForTranslateCompleted;
        public event System.EventHandler<GetLanguageNamesCompletedEventArgs> GetLanguageNamesCompleted;
        public event System.EventHandler<GetTranslationsCompletedEventArgs> GetTranslationsCompleted;

        /// <summary>
        /// Binding and address of the endpoint that ServiceReferences.ClientConfig names for this
        /// contract; the app embeds that file as the phone's package carries it.
        /// </summary>
        public LanguageServiceClient() : base(new System.ServiceModel.BasicHttpBinding(), GetDefaultEndpoint())
        {
        }

        /// <summary>
        /// Only the address comes from the file: the base constructor gets a BasicHttpBinding with
        /// default settings, whatever binding the file names. The endpoint chosen is the first
        /// endpoint element, in no XML namespace, whose contract attribute is
        /// TranslateBing.LanguageService, and First throws when none matches.
        /// </summary>
        private static System.ServiceModel.EndpointAddress GetDefaultEndpoint()
        {
            // The resource must be embedded under exactly this manifest name; if it isn't, the
            // stream is null and XDocument.Load throws.
            using (System.IO.Stream config = typeof(LanguageServiceClient).Assembly.GetManifestResourceStream("ServiceReferences.ClientConfig"))
            {
                return new System.ServiceModel.EndpointAddress((string)System.Xml.Linq.XDocument.Load(config).Descendants("endpoint")
                    .First(e => (string)e.Attribute("contract") == "TranslateBing.LanguageService").Attribute("address"));
            }
        }

        /// <summary>
        /// Returns at once, and the result arrives only through TranslateCompleted. The arguments
        /// travel by position in the object array, and OnBeginTranslate reads them back by the same
        /// indexes, so both must change together. The user state is null, so concurrent calls can't
        /// be told apart in the handler.
        /// </summary>
        public void TranslateAsync(string appId, string text, string from, string to, string contentType, string category)
        {
            base.InvokeAsync(this.OnBeginTranslate, new object[] { appId, text, from, to, contentType, category }, this.OnEndTranslate, this.OnTranslateCompleted, null);
        }

        private System.IAsyncResult OnBeginTranslate(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginTranslate((string)inValues[0], (string)inValues[1], (string)inValues[2], (string)inValues[3], (string)inValues[4], (string)inValues[5], callback, asyncState);
        }

        private object[] OnEndTranslate(System.IAsyncResult result)
        {
            // ClientBase calls this when the reply arrives; if EndTranslate throws, ClientBase
            // catches the exception and reports it as Error with no results.
            return new object[] { base.Channel.EndTranslate(result) };
        }

        private void OnTranslateCompleted(object state)
        {
            // The handler list is read at completion, so a handler attached after TranslateAsync
            // but before the reply still runs. With no handler attached, the result and any error
            // are dropped silently.
            if ((this.TranslateCompleted != null))
            {
                // The state is what ClientBase built after OnEndTranslate, and it carries either
                // that method's results array or the error.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TranslateCompleted(this, new TranslateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DetectAsync(string appId, string text)
        {
            // Same flow as TranslateAsync, with appId and text in slots 0 and 1.
            base.InvokeAsync(this.OnBeginDetect, new object[] { appId, text }, this.OnEndDetect, this.OnDetectCompleted, null);
        }

        private System.IAsyncResult OnBeginDetect(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDetect((string)inValues[0], (string)inValues[1], callback, asyncState);
        }

        private object[] OnEndDetect(System.IAsyncResult result)
        {
            return new object[] { base.Channel.EndDetect(result) };
        }

        private void OnDetectCompleted(object state)
        {
            if ((this.DetectCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DetectCompleted(this, new DetectCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetLanguagesForTranslateAsync(string appId)
        {
            // Takes only appId; the reply is the code array handed to
            // GetLanguagesForTranslateCompleted.
            base.InvokeAsync(this.OnBeginGetLanguagesForTranslate, new object[] { appId }, this.OnEndGetLanguagesForTranslate, this.OnGetLanguagesForTranslateCompleted, null);
        }

        private System.IAsyncResult OnBeginGetLanguagesForTranslate(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetLanguagesForTranslate((string)inValues[0], callback, asyncState);
        }

        private object[] OnEndGetLanguagesForTranslate(System.IAsyncResult result)
        {
            return new object[] { base.Channel.EndGetLanguagesForTranslate(result) };
        }

        private void OnGetLanguagesForTranslateCompleted(object state)
        {
            if ((this.GetLanguagesForTranslateCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLanguagesForTranslateCompleted(this, new GetLanguagesForTranslateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetLanguageNamesAsync(string appId, string locale, string[] languageCodes)
        {
            // languageCodes travels as one object in slot 2, and OnBeginGetLanguageNames casts it
            // back to string[], with locale in slot 1.
            base.InvokeAsync(this.OnBeginGetLanguageNames, new object[] { appId, locale, languageCodes }, this.OnEndGetLanguageNames, this.OnGetLanguageNamesCompleted, null);
        }

        private System.IAsyncResult OnBeginGetLanguageNames(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetLanguageNames((string)inValues[0], (string)inValues[1], (string[])inValues[2], callback, asyncState);
        }

        private object[] OnEndGetLanguageNames(System.IAsyncResult result)
        {
            return new object[] { base.Channel.EndGetLanguageNames(result) };
        }

        private void OnGetLanguageNamesCompleted(object state)
        {
            if ((this.GetLanguageNamesCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLanguageNamesCompleted(this, new GetLanguageNamesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
    }
}
