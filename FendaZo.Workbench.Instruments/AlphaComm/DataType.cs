namespace FendaZo.Workbench.Instruments.AlphaComm
{
	/// <summary>
	/// Defines the type of data received on the communication link
	/// </summary>
	public enum DataType
	{
		/// <summary>
		/// Starts at 1, so default(DataType) is neither value.
		/// </summary>
		Chars = 1,	//Indicates that chars are available to be read
		Eof			//Indicates the Eof character is available to be read
	}
}
