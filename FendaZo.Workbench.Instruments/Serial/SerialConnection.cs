/*
 * Wraps a System.IO.Ports.SerialPort as a Connection. The constructor only records the port name
 * and baud rate. Open applies 8 data bits, no parity, one stop bit, no handshake and 500 ms
 * timeouts, then opens the port and forwards its DataReceived as this class's DataReceived, tagged
 * Chars or Eof, so that handlers can pull bytes with Read. Close stops forwarding and closes the
 * port, and errors other than a read timeout also close it, so Open must be called again.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;

using FendaZo.Workbench.Instruments.AlphaComm;

namespace FendaZo.Workbench.Instruments.Serial
{
    public class SerialConnection : Connection
    {
        #region Events
        public override event FendaZo.Workbench.Instruments.AlphaComm.DataReceivedEventHandler DataReceived;
        public override event ConnectionEventHandler ConnectionEvent;	// Not used for serial connection!
        #endregion

        #region Properties
        public override bool IsOpen
        {
            get { return (serialPort != null && serialPort.IsOpen); }
        }
        /// <summary>
        /// SerialPort.BytesToRead throws when the port is closed, so check IsOpen before reading
        /// this.
        /// </summary>
        public override int BytesToRead
        {
            get { return (serialPort != null) ? serialPort.BytesToRead : 0; }
        }
        public override ConnectionType Type
        {
            get { return ConnectionType.Serial; }
        }
        public override string Name
        {
            get { return (serialPort != null) ? serialPort.PortName : string.Empty; }
        }
        public override int ReadBufferSize
        {
            // SerialPort refuses a new ReadBufferSize while the port is open, so set it before
            // calling Open.
            get { return (serialPort != null) ? serialPort.ReadBufferSize : 0; }
            set { if (serialPort != null) serialPort.ReadBufferSize = value; }
        }
        #endregion

        #region Fields
        private SerialPort serialPort;
        /// <summary>
        /// Applied on every Open, because the port is configured just before it opens.
        /// </summary>
        private int baudRate;
        #endregion

        public SerialConnection(string portName, int baudRate)
        {
            // This one SerialPort object is reused for every Open and Close cycle.
            serialPort = new SerialPort(portName);
            serialPort.PortName = portName;
            this.baudRate = baudRate;
        }

        #region Methods
        public override bool Open()
        {
            bool result = true;
            // If the port is already open, nothing is reconfigured, true is returned, and the
            // handler is not attached a second time.
            if (!serialPort.IsOpen)
            {
                serialPort.BaudRate = this.baudRate;
                serialPort.DataBits = 8;
                serialPort.Parity = Parity.None;
                serialPort.StopBits = StopBits.One;
                serialPort.Handshake = Handshake.None;
                serialPort.ReceivedBytesThreshold = 1;	// Set to 1 for Analyze Count continuous trend.
                serialPort.ReadTimeout = 500;
                serialPort.WriteTimeout = 500;
                serialPort.DtrEnable = false;
                serialPort.RtsEnable = false;
                try
                {
                    serialPort.Open();
                    // Attached only after Open succeeds, so a failed attempt leaves no handler
                    // behind; Close detaches it again.
                    serialPort.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);

                }
                catch (Exception ex)
                {
                    Trace.TraceInformation("Serial connection failed - {0}",ex.Message);
                    result = false;
                    serialPort.Close();
                    return false;
                }
            }
            return result;
        }


        public override void Close()
        {
            // Removing a freshly created delegate works because delegates with the same target and
            // method compare equal.
            if (serialPort != null)
            {
                // First shutdown everything.
                serialPort.DataReceived -= new SerialDataReceivedEventHandler(serialPort_DataReceived);

                // On a port that is already closed, the call only detaches the handler and
                // returns.
                if (serialPort.IsOpen)
                {
                    try
                    {
                        serialPort.Close();
                    }

                    catch (Exception ex)
                    {
                        Trace.TraceInformation("Failed to close serial port - {0}",
                            ex.Message);
                        throw ex;
                    }
                }
            }
        }

        public override void Flush()
        {
            if (serialPort != null)
                this.serialPort.DiscardInBuffer();
        }
        /// <summary>
        /// A read that times out after 500 ms returns 0 and leaves the port open; any other read
        /// error closes the port and returns 0, so the link must be reopened with Open.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            if (serialPort != null)
            {
                try
                {
                    // A closed port skips the read and falls through to return 0, the same value a
                    // timeout gives.
                    if (serialPort.IsOpen)
                    {
                        // Returns up to count bytes and possibly fewer: asking for 64 with 10
                        // bytes buffered returns 10.
                        return serialPort.Read(buffer, offset, count);
                    }
                }
                catch (TimeoutException)
                {
                    // Nothing arrived in time: nothing was read, and the port stays open.
                }
                catch (Exception)
                {
                    Close();
                }
            }
            return 0;
        }
        /// <summary>
        /// Any write error, including a timeout, closes the port and is passed on to the caller.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            if (serialPort != null)
            {
                try
                {
                    // Writing to a closed port is skipped without any exception.
                    if (serialPort.IsOpen)
                    {
                        serialPort.Write(buffer, offset, count);
                    }
                }
                catch (Exception)
                {
                    Close();
                    // The bare throw passes on the original exception and its stack trace to the
                    // caller.
                    throw;
                }
            }
        }
        #endregion


        #region Serial Port handling code
        // Called when serial port has received some characters.
        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // With no subscriber the notification is dropped, but the bytes stay in the port
            // buffer for a later Read.
            if (DataReceived != null)
            {
                // SerialData has only Chars and Eof, so the else branch is the Eof case;
                // SerialPort raises this on a secondary thread, so handlers run off the caller's
                // thread.
                if (e.EventType == SerialData.Chars)
                {
                    // There are chars available to be read.
                    DataReceived(this, new FendaZo.Workbench.Instruments.AlphaComm.DataReceivedEventArgs(DataType.Chars));
                }
                else
                {
                    // Eof character is available to be read.
                    DataReceived(this, new FendaZo.Workbench.Instruments.AlphaComm.DataReceivedEventArgs(DataType.Eof));
                }
            }
        } // serialPort_DataReceived()
        #endregion Serial Port handling code

    } //End public class SerialConnection : Connection
} //End namespace
