/*
 * Reads the whole image into memory, then sends it block by block through the sequencer, each
 * block with its byte offset, and moves the dialog's bar by the bytes sent after each
 * acknowledgement.
 */
namespace FendaZo.AlphaFlashProgrammer.Flash
{
	using System;
	using System.IO;

	/// <summary>
	/// Programs the erased flash: the file in FlashDownloadPackets, each acknowledged, then
	/// FlashDownloadCompletePacket.
	/// </summary>
	public class FlashProgram : FlashState
	{
		/// <summary>
		/// Data bytes in one FlashDownloadPacket.
		/// </summary>
		private const int BlockSize = 256;

		public FlashProgram(FlashSequencer sequencer, FlashProgress progressDialog)
			: base(sequencer, progressDialog)
		{
		}

		public override FlashState.FlashStatus Execute()
		{
			byte[] image = File.ReadAllBytes(sequencer.FileName);
			ProgressDialog.SetOperation(FlashProgress.Operation.Programming);
			ProgressDialog.UpdateProgress(0, image.Length);

			for (int offset = 0; offset < image.Length; offset += BlockSize)
			{
				// The last block may be shorter: a 600-byte image goes as 256, 256 and 88 bytes at
				// offsets 0, 256 and 512. An empty file sends only the complete packet.
				byte[] data = new byte[Math.Min(BlockSize, image.Length - offset)];
				Array.Copy(image, offset, data, 0, data.Length);
				if (sequencer.SendWithAck(new FlashDownloadPacket(offset, data)) != 0)
				{
					return FlashStatus.Failed;
				}
				ProgressDialog.UpdateProgress(offset + data.Length, image.Length);
			}

			if (sequencer.SendWithAck(new FlashDownloadCompletePacket()) != 0)
			{
				return FlashStatus.Failed;
			}
			return FlashStatus.Completed;
		}
	}
}
