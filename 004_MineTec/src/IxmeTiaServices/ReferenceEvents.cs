/*
 * Event arguments for asynchronous completion of the TK_NOAH_BEWS and TK_NOAH_GET_PATIENTS calls:
 * each keeps the results array it is given and exposes its elements by position, cast to their
 * types.
 */
namespace MineTec.IxmeTiaServices {
    
    
    /// <remarks/>
    public delegate void TK_NOAH_BEWSCompletedEventHandler(object sender, TK_NOAH_BEWSCompletedEventArgs e);
    
    /// <remarks/>
    public partial class TK_NOAH_BEWSCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Element 0 holds the string[][] result, and the property reads it by position.
        /// </summary>
        private object[] results;
        
        internal TK_NOAH_BEWSCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string[][] Result {
            get {
                // Throws before any result is read: a TargetInvocationException wrapping Error
                // when the call failed, or an InvalidOperationException when it was cancelled.
                this.RaiseExceptionIfNecessary();
                return ((string[][])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    public delegate void TK_NOAH_GET_PATIENTSCompletedEventHandler(object sender, TK_NOAH_GET_PATIENTSCompletedEventArgs e);
    
    /// <remarks/>
    public partial class TK_NOAH_GET_PATIENTSCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Holds four elements in a fixed order: the return value, T_Error, T_UserMessage and
        /// reports; each property below casts one of them.
        /// </summary>
        private object[] results;
        
        internal TK_NOAH_GET_PATIENTSCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public string T_Error {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string T_UserMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[2]));
            }
        }
        
        /// <remarks/>
        public string[][] reports {
            // reports arrives as an array of string arrays, unlike the other three results.
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[][])(this.results[3]));
            }
        }
    }
}
