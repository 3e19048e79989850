using System;

namespace FendaZo.Workbench.Instruments.AlphaComm
{
	#region delegates
	/// <summary>
	/// Raised from the serial port's worker thread, so handlers run off the caller's thread.
	/// </summary>
	public delegate void DataReceivedEventHandler(object sender,DataReceivedEventArgs e);
	/// <summary>
	/// The flag reports the new connection state, true when connected.
	/// </summary>
	public delegate void ConnectionEventHandler(object sender,bool connectionStatus);
	#endregion

	/// <summary>
	/// Base for one transport link; callers check IsOpen before reading or writing.
	/// </summary>
	public abstract class Connection
	{
		#region Methods
		/// <summary>
		/// Opens a specific connection
		/// </summary>
		/// <returns>returns true if connection open</returns>
		public abstract bool Open();
		/// <summary>
		/// Closes a opened connection
		/// </summary>
		public abstract void Close();
		/// <summary>
		/// Flush the receive buffer
		/// </summary>
		public abstract void Flush();
		/// <summary>
		/// Reads the specific number of characters into the buffer
		/// </summary>
		/// <param name="buffer">Buffer in which the characters will be placed</param>
		/// <param name="offset">Offset in the buffer to start</param>
		/// <param name="count">Number of characters to read</param>
		/// <returns>Returns the number of characters read</returns>
		public abstract int Read(byte[] buffer,int offset,int count);
		/// <summary>
		/// Writes the specific number of characters
		/// </summary>
		/// <param name="buffer">Buffer to write from</param>
		/// <param name="offset">Offset in the buffer to stat writing</param>
		/// <param name="count">Number of characters to write</param>
		public abstract void Write(byte[] buffer,int offset,int count);
		#endregion

		#region Events
		/// <summary>
		/// Event raised when data is received on a specific connection
		/// </summary>
		public abstract event DataReceivedEventHandler DataReceived;
		/// <summary>
		/// Event raised when connection disconnected/connecting
		/// </summary>
		public abstract event ConnectionEventHandler ConnectionEvent;
		#endregion

		#region Properties
		/// <summary>
		/// Returns the connection status of the connection
		/// </summary>
		public abstract bool IsOpen{get;}
		/// <summary>
		/// Returns the number of bytes to read on a connection
		/// </summary>
		public abstract int BytesToRead{get;}
		/// <summary>
		/// Get/Set the internal receivce buffer size
		/// </summary>
		public abstract int ReadBufferSize{get;set;}
		/// <summary>
		/// Lets callers tell transports apart without type checks.
		/// </summary>
		public abstract ConnectionType Type{get;}
		/// <summary>
		/// For serial links this is the port name, or empty when there is no port.
		/// </summary>
		public abstract string Name{get;}
		#endregion
	}
}
