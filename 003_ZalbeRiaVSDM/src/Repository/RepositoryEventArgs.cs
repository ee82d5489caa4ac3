using System;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Information about what type of event we are refreying too when
    /// attaching to the IRepository.PublishEvent
    /// </summary>
    public enum PublishEventType
    {
        /// <summary>
        /// Per-file progress, raised by the file-name constructor.
        /// </summary>
        Progress = 0,
        /// <summary>
        /// Per-file failure, raised by the constructor that takes an exception.
        /// </summary>
        ProgressFileError = 1,
        /// <summary>
        /// BeforeLocal to AfterServer are stage markers set through the model and event type
        /// constructor.
        /// </summary>
        BeforeLocal = 2,
        AfterLocal = 3,
        BeforeServer = 4,
        AfterServer = 5,
        /// <summary>
        /// Terminal states: EndPublish on success, PublishFailed otherwise.
        /// </summary>
        EndPublish = 6,
        PublishFailed = 7,
        /// <summary>
        /// Names used by the repository service and the publish command for the values above
        /// </summary>
        LocalBeginPublication = BeforeLocal,
        LocalEndPublication = AfterLocal,
        ServerBeginPublication = BeforeServer,
        ServerEndPublication = AfterServer,
        Failed = PublishFailed,
        /// <summary>
        /// Build and packaging stages reported to the publish command
        /// </summary>
        Building = 8,
        InitializingErrorList = 9,
        PackagingSuccess = 10,
        PackagingWarnings = 11,
        PackagingErrors = 12,
        PublishingErrors = 13

    }


    /// <summary>
    /// Information about the publish event for the PublishEvent event.
    /// </summary>
    public class PublishEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the last error.
        /// </summary>
        /// <value>The last error.</value>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Gets or sets the event type.
        /// </summary>
        /// <value>The type of the event.</value>
        public PublishEventType EventType { get; private set; }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>The model.</value>
        public IVSDMModel Model { get; private set; }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PublishEventArgs"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="eventType">Type of the event.</param>
        public PublishEventArgs(IVSDMModel model, PublishEventType eventType)
        {
            // FileName and Exception stay null for stage events.
            this.EventType = eventType;
            this.Model = model;

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PublishEventArgs"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="fileName">Name of the file.</param>
        public PublishEventArgs(IVSDMModel model, string fileName)
        {
            // The event type is fixed to Progress when a file name is given without an exception.
            this.EventType = PublishEventType.Progress;
            this.Model = model;
            this.FileName = fileName;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="PublishEventArgs"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="ex">The ex.</param>
        public PublishEventArgs(IVSDMModel model, string fileName, Exception ex)
        {
            // The event type is fixed to ProgressFileError whenever an exception is supplied.
            this.EventType = PublishEventType.ProgressFileError;
            this.Model = model;
            this.FileName = fileName;
            this.Exception = ex;
        }


    }
}
