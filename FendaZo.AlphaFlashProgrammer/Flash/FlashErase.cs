/*
 * Drives the erase phase by reading status packets from the sequencer and mirroring them on the
 * progress dialog. Execute blocks until an erase-complete packet arrives, which moves the
 * sequencer to the program state and returns OK, or until an erase-failed packet arrives, which
 * returns Failed.
 */
namespace FendaZo.AlphaFlashProgrammer.Flash
{
	using System;

	public class FlashErase : FlashState
	{
		LoaderConnection connection;
		byte[] receivedData = new byte[32];

		public FlashErase(FlashSequencer sequencer, FlashProgress progressDialog)
			: base(sequencer, progressDialog)
		{
			this.connection = progressDialog.Connection;
		}

		public override FlashState.FlashStatus  Execute()
		{
			while (true)
			{
				// get the flash status packet
				FlashStatusPacket packet = new FlashStatusPacket(sequencer.ReceivePacket());

				// Operations not listed here are ignored, and the loop reads the next packet.
				switch (packet.Operation)
				{
					case FlashStatusPacket.FlashOperation.EraseStart:
						ProgressDialog.SetOperation(FlashProgress.Operation.Erasing);
						ProgressDialog.UpdateProgress(0, 100);
						break;

					case FlashStatusPacket.FlashOperation.Erasing:
						ProgressDialog.UpdateProgress(packet.Progress, 100);
						break;

					case FlashStatusPacket.FlashOperation.EraseComplete:
						ProgressDialog.UpdateProgress(100, 100);
						sequencer.ChangeState(new FlashProgram(sequencer, ProgressDialog));
						return FlashStatus.OK;

					case FlashStatusPacket.FlashOperation.EraseFailed:
						return FlashStatus.Failed;
				}
			}
		}
	}
}
