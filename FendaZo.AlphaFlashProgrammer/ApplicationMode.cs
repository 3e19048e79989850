namespace FendaZo.AlphaFlashProgrammer
{
    /// <summary>
    /// Application Mode
    /// </summary>
    public enum ApplicationMode : int
    {
        /// <summary>
        /// Debug Mode
        /// </summary>
        Debug = 0x0000,

        /// <summary>
        /// Update Mode
        /// </summary>
        Update = 0x0001,

        /// <summary>
        /// Service Mode
        /// </summary>
        Service = 0x0002,

        /// <summary>
        /// Manufacture Mode
        /// </summary>
        Manufacture = 0x0003,

        /// <summary>
        /// Advance Mode
        /// </summary>
        Advance = 0x0004,
    }
}
