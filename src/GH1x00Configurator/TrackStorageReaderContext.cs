using System;
using System.ComponentModel;
using System.Threading;

namespace GH1x00Configurator
{
    /// <summary>
    /// Runs a storage reader on a worker thread and raises Completed on the thread that called
    /// ReadAsync (the UI thread). Several reads may run at once; each raises its own Completed.
    /// </summary>
    public class TrackStorageReaderContext
    {
        public event EventHandler<TrackStorageReadingCompletedEventArgs> Completed;

        public void ReadAsync(ITrackStorageReader reader)
        {
            AsyncOperation operation = AsyncOperationManager.CreateOperation(reader);
            ThreadPool.QueueUserWorkItem(delegate
            {
                TrackData trackData = new TrackData();
                Exception error = null;
                try
                {
                    trackData = reader.ReadFromStorage();
                }
                catch (Exception e)
                {
                    error = e;
                }
                operation.PostOperationCompleted(delegate
                {
                    OnCompleted(new TrackStorageReadingCompletedEventArgs(trackData, error, false, reader));
                }, null);
            });
        }

        protected virtual void OnCompleted(TrackStorageReadingCompletedEventArgs e)
        {
            EventHandler<TrackStorageReadingCompletedEventArgs> handler = Completed;
            if (handler != null)
                handler(this, e);
        }
    }
}
