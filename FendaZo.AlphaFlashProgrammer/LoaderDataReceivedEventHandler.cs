namespace FendaZo.AlphaFlashProgrammer
{
    /// <summary>
    /// Represents a Loader Data Received Event Handler
    /// </summary>
    public delegate void LoaderDataReceivedEventHandler(object sender, LoaderDataReceivedEventArgs e);
}
