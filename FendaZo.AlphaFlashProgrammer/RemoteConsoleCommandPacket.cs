/*
 * Base for remote console packets: it fixes the command byte, so subclasses give only the
 * subcommand.
 */
namespace FendaZo.AlphaFlashProgrammer
{
	class RemoteConsoleCommandPacket : Packet
	{
		private static char RemoteConsoleCommand = (char)0x01;

		protected RemoteConsoleCommandPacket(char subcommand)
			: base(RemoteConsoleCommandPacket.RemoteConsoleCommand, subcommand)
		{
		}
	}
}
