/*
 * Adapts a USB device entry to IAlphaComm by wrapping a SerialConnection. Open picks the port from
 * a USBConnectionItem, Connect and Disconnect open and close it, and Read, Write and Flush pass
 * straight through. Each pass-through does nothing, or returns 0, when no connection exists or it
 * is closed. Only this byte-level path works; Eol, the timeouts, Initialize and Send throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;

using FendaZo.Workbench.Instruments;
using FendaZo.Workbench.Instruments.Serial;
using FendaZo.Workbench.Instruments.AlphaComm;

using FendaZo.USBConnections;

namespace FendaZo.Workbench.Instruments.Connections
{
    public class AlphaUSB : IAlphaComm
    {
        #region Properties
        /// <summary>
        /// Set only by Open, and null until a serial-type item has been opened.
        /// </summary>
        public FendaZo.Workbench.Instruments.AlphaComm.Connection Connection { get; internal set; }
        #endregion Properties

        #region Methods

        public void Open(FendaZo.USBConnections.USBConnectionItem item)
        {
            // Items of any other type change nothing, so an earlier Connection, open or not, stays
            // in place.
            if (item.Type == USBConnectionType.Serial)
            {
                // Speed is fixed at 9600 baud; the port is not opened until Connect. A previous
                // connection still open is closed first.
                Disconnect();
                Connection = new FendaZo.Workbench.Instruments.Serial.SerialConnection(item.ConnectionName, 9600);
            }
        }

        public void Connect()
        {
            if (Connection != null && !Connection.IsOpen)
            {
                // The bool result of Open is dropped, so check Connection.IsOpen afterwards to
                // learn whether the port actually opened.
                Connection.Open();
            }
        }

        public void Disconnect()
        {
            if (Connection != null && Connection.IsOpen)
            {
                Connection.Close();
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            // On a closed or missing connection the bytes are discarded without any error reaching
            // the caller.
            if (Connection != null && Connection.IsOpen)
            {
                Connection.Write(buffer, offset, count);
            }
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            int bytesRead = 0;
            // Returns 0 both when nothing is connected and when SerialConnection.Read times out or
            // fails, so a 0 does not show whether the link is up.
            if (Connection != null && Connection.IsOpen)
            {
                bytesRead = Connection.Read(buffer, offset, count);
            }
            return bytesRead;
        }

        public void Flush()
        {
            // There is no IsOpen check here, so after Disconnect the call still reaches
            // SerialConnection.Flush.
            if (Connection != null)
            {
                Connection.Flush();
            }
        }

        public List<USBConnectionItem> GetConnectedDevices(USBManufacturerNames name)
        {
            // Each call creates its own USBDiscovery, and nothing is cached on this object.
            USBDiscovery usb = new USBDiscovery();
            return usb.FindAllDevices(name);
        }

        public List<USBConnectionItem> GetConnectedDevices(USBDevices deviceType)
        {
            USBDiscovery usb = new USBDiscovery();
            return usb.FindAllDevices(deviceType);
        }

        #endregion Methods


        #region IAlphaComm Members

        public event EventHandler<BlockReceivedArgs> BlockReceived;

        public event EventHandler<PacketReceivedArgs> PacketReceived;

        public event EventHandler<PacketSentArgs> PacketSent;

        public string Eol
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public void Initialize()
        {
            throw new NotSupportedException();
        }

        public int ReadTimeout
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public void Send(string data)
        {
            throw new NotSupportedException();
        }

        public int WriteTimeout
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion
    } //End public class AlphaUSB : IAlphaComm
} //End namespace
