/*
 * Base for the phases of a flash sequence. Each state holds the sequencer and the progress dialog,
 * and Execute runs one phase and reports a FlashStatus; FlashErase moves on through
 * sequencer.ChangeState.
 */
namespace FendaZo.AlphaFlashProgrammer.Flash
{
	using System.Net.Sockets;

	public abstract class FlashState
	{
		protected FlashSequencer sequencer;

		public enum FlashStatus
		{
			OK,
			Completed,
			Cancelled,
			Failed
		}

		public abstract FlashStatus Execute();

		private FlashProgress progressDialog;

		public FlashProgress ProgressDialog
		{
			get { return this.progressDialog; }
			set { this.progressDialog = value; }
		}

		protected FlashState(FlashSequencer sequencer, FlashProgress progressDialog)
		{
			this.sequencer = sequencer;
			this.progressDialog = progressDialog;
		}
	}
}
