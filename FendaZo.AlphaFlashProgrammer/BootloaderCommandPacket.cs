namespace FendaZo.AlphaFlashProgrammer
{
	class BootloaderCommandPacket : Packet
	{
		/// <summary>
		/// This command code is shared by all boot loader packets.
		/// </summary>
		private static char BootloaderCommand = (char)0x03;

		protected BootloaderCommandPacket(char subcommand)
			: base(BootloaderCommandPacket.BootloaderCommand, subcommand)
		{
		}
	}
}
