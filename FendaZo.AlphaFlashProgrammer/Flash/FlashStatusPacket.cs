namespace FendaZo.AlphaFlashProgrammer.Flash
{
	/// <summary>
	/// A status report from the loader: the operation in the first payload byte, the progress in
	/// percent in the second.
	/// </summary>
	public class FlashStatusPacket : FlashCommandPacket
	{
		private static char FlashStatusCommand = '\x05';

		public enum FlashOperation
		{
			EraseStart = 0x01,
			Erasing = 0x02,
			EraseComplete = 0x03,
			EraseFailed = 0x04
		}

		public FlashStatusPacket(Packet received)
			: base(FlashStatusCommand)
		{
			this.Payload = received.Payload;
		}

		public FlashOperation Operation
		{
			get { return (FlashOperation)Payload[0]; }
		}

		public int Progress
		{
			get { return Payload[1]; }
		}
	}
}
