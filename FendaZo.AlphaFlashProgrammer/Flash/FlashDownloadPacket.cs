namespace FendaZo.AlphaFlashProgrammer.Flash
{
	using System;
	using System.Net;

	public class FlashDownloadPacket : FlashCommandPacket
	{
		private static char FlashDownloadCommand = (char)0x01;

		/// <summary>
		/// Offset and length are written big-endian, so the payload is 8 bytes longer than the
		/// data.
		/// </summary>
		public FlashDownloadPacket(int offset, byte[] data)
			: base(FlashDownloadCommand)
		{
			// the payload is a combination of the 4-byte offset, 4-byte
			// length, and the data to program
			byte[] payload = new byte[data.Length + 8];

			// get 4-byte offset and add it to the packet
			byte[] offs = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(offset));
			offs.CopyTo(payload, 0);

			// get 4-byte data length and add it to the packet
			offs = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(data.Length));
			offs.CopyTo(payload, 4);

			// add the data to the packet
			data.CopyTo(payload, 8);

			// The Payload setter copies this buffer.
			this.Payload = payload;
		}
	}
}
