namespace Miberia.Common.Contracts.CodeProcessor
{
    /// <summary>
    /// Values start at 1, so default(ExecutionMode) is 0, which names no member and means neither
    /// mode.
    /// </summary>
    public enum ExecutionMode
    {
        Unset = 0,

        Conversion = 1,

        Assessment = 2,

        // Later modes, used by the licensing and the controller.
        Native = 3,

        Online = 4,

        Offline = 5,

        Client = 6,

        Trial = 7,

        // The SMA engine's modes (102's task parameters and tasks): Default is no mode set.
        Default = Unset,

        Command = 8,

        CopyOtherFiles = 9,

        CONNECT = 10,

        Full = 11,

        Hybrid = 12,

        // A conversion in one step (111's dbutils replacer reports every dbutils call as not supported in it).
        OneStep = 13,
    }
}
