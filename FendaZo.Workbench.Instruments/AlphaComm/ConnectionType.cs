namespace FendaZo.Workbench.Instruments.AlphaComm
{
	/// <summary>
	/// Defines the type of the connection
	/// </summary>
	public enum ConnectionType
	{
		/// <summary>
		/// Starts at 1, so a default value of 0 matches none of the kinds.
		/// </summary>
		Ethernet = 1,
		Serial,
		USB,
		Simulator
	}
}
