using System;

namespace FendaZo.AlphaFlashProgrammer
{
    /// <summary>
    /// Represents a Loader Data Received Event Argument
    /// </summary>
    public class LoaderDataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Received Data
        /// </summary>
        private string data;

        /// <summary>
        /// Gets or sets the received data.
        /// </summary>
        /// <value>The received data.</value>
        public string Data
        {
            get
            {
                return data;
            }
            set
            {
                // Handlers may overwrite the received text here.
                data = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoaderDataReceivedEventArgs"/> class.
        /// </summary>
        /// <param name="data">The received data.</param>
        public LoaderDataReceivedEventArgs(string data)
        {
            // Stores the reference as given, with no null check or copy, so Data can be null when
            // the loader raised the event with no text.
            this.data = data;
        }
    }
}
