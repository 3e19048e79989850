/*
 * Carries which kind of serial data, plain characters or end-of-file, a DataReceived notification
 * reports.
 */
using System;

namespace FendaZo.Workbench.Instruments.AlphaComm
{
    public class DataReceivedEventArgs : EventArgs
    {
        private DataType type;
        public DataType EventType
        {
            get { return type; }
        }

        public DataReceivedEventArgs(DataType type)
        {
            this.type = type;
        }
    }
}
