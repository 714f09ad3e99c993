using System;
using System.ComponentModel;


namespace GH1x00Configurator.Mapping.MapPoint
{
    /// <summary>
    /// Holder handed back from background work so the caller can see the exception, if any, and the
    /// operation to report on.
    /// </summary>
    class State {
        // Keep track of the exception, if any, that occurred on the worker thread.
        public AsyncOperation asyncOp = null;
        public Exception ex = null;
        /// <summary>
        /// A null ex means the work finished without an exception.
        /// </summary>
        public State(Exception ex, AsyncOperation asyncOp) {
            this.ex = ex;
            this.asyncOp = asyncOp;
        }
    }
}
