/*
 * One step of the flash sequence: it sends the start packet and, depending on the acknowledged
 * send's result, either moves on to erasing or reports failure.
 */
namespace FendaZo.AlphaFlashProgrammer.Flash
{
    public class FlashProgramStart : FlashState
    {
        public FlashProgramStart(FlashSequencer sequencer, FlashProgress progressDialog) : base (sequencer, progressDialog)
        {}

        public override FlashState.FlashStatus Execute()
        {
            // Send packet to enter Flash mode
            FlashProgramStartPacket startpkt = new FlashProgramStartPacket();

            if (sequencer.SendWithAck(startpkt) == 0)
            {
                // A return of 0 from SendWithAck counts as success. The erase state gets the same
                // sequencer and progress dialog.
                sequencer.ChangeState(new FlashErase(sequencer,ProgressDialog));
                return FlashState.FlashStatus.OK;
            }
            else
            {
                ProgressDialog.SetOperation(FlashProgress.Operation.Failed);
                return FlashState.FlashStatus.Failed;
            }
        }
    }
}
