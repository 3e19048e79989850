namespace FendaZo.AlphaFlashProgrammer.Flash
{
	using System;
	using System.Diagnostics;

	/// <summary>
	/// Flashes one firmware file through the loader on the progress dialog's connection, running
	/// the states from FlashProgramStart until one ends the sequence.
	/// </summary>
	public class FlashSequencer
	{
		private FlashProgress progressDialog;
		private LoaderConnection connection;
		private FlashState nextState;

		/// <summary>
		/// The firmware file to program.
		/// </summary>
		public string FileName { get; private set; }

		public FlashSequencer(FlashProgress progressDialog, string fileName)
		{
			this.progressDialog = progressDialog;
			this.connection = progressDialog.Connection;
			this.FileName = fileName;
		}

		/// <summary>
		/// Sets the state that runs after the current one.
		/// </summary>
		public void ChangeState(FlashState state)
		{
			nextState = state;
		}

		/// <summary>
		/// Runs the sequence and shows Completed or Failed at its end. A loader that stops
		/// answering fails it.
		/// </summary>
		public FlashState.FlashStatus Run()
		{
			FlashState.FlashStatus status = FlashState.FlashStatus.OK;
			nextState = new FlashProgramStart(this, progressDialog);
			try
			{
				while (status == FlashState.FlashStatus.OK && nextState != null)
				{
					FlashState state = nextState;
					nextState = null;
					status = state.Execute();
				}
			}
			catch (Exception ex)
			{
				Trace.TraceInformation("Flash failed - {0}", ex.Message);
				status = FlashState.FlashStatus.Failed;
			}

			progressDialog.SetOperation(status == FlashState.FlashStatus.Completed ? FlashProgress.Operation.Completed : FlashProgress.Operation.Failed);
			return status;
		}

		/// <summary>
		/// Sends the packet and waits for the loader's answer, the same command and subcommand with
		/// a status byte: returns 0 when it acknowledges, its status when it refuses, and -1 when no
		/// answer to this packet comes in time.
		/// </summary>
		public int SendWithAck(Packet packet)
		{
			connection.Send(packet);
			try
			{
				Packet answer = connection.Receive();
				if (answer.Command != packet.Command || answer.Subcommand != packet.Subcommand || answer.Payload.Length == 0)
				{
					return -1;
				}
				return answer.Payload[0];
			}
			catch (TimeoutException)
			{
				return -1;
			}
		}

		/// <summary>
		/// The next packet from the loader; throws TimeoutException when none comes in time.
		/// </summary>
		public Packet ReceivePacket()
		{
			return connection.Receive();
		}
	}
}
