// Stand-in for CUDLR (the remote debug console for Unity): only the CommandAttribute type that
// src/CUDLR/QueuedCommand.cs names. No console runs here.
using System;

namespace CUDLR
{
    public class CommandAttribute : Attribute
    {
    }
}
