namespace CUDLR
{
    /// <summary>
    /// When CUDLR runs a command at a later time, the command details are stored in
    /// a QueuedCommand until relevant.
    /// </summary>
    internal struct QueuedCommand
    {
        /// <summary>
        /// Pairs the command with the arguments it will run with later.
        /// </summary>
        public CommandAttribute	command;
        public string[]			args;
    }
}
