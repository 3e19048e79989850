/*
 * Base for flash-programming packets: it fixes the command byte, so subclasses supply only the
 * subcommand.
 */
namespace FendaZo.AlphaFlashProgrammer.Flash
{
	public class FlashCommandPacket : Packet
	{
		private static char FlashCommand = (char)0x02;

		protected FlashCommandPacket(char subcommand)
			: base(FlashCommandPacket.FlashCommand, subcommand)
		{
		}
	}
}
