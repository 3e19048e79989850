/*
 * Remote console packet carrying the start subcommand and no payload.
 */
namespace FendaZo.AlphaFlashProgrammer
{
	class RemoteConsoleStartPacket : RemoteConsoleCommandPacket
	{
		private static char RemoteConsoleStartCommand;

		public RemoteConsoleStartPacket()
			: base(RemoteConsoleStartCommand)
		{
		}
	}
}
