namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// The portion of the pre-process walk state that tracks the innermost
    /// compound block.
    /// </summary>
    public readonly record struct TdHandlerCompoundWalkMark(
        int UnprovenSignalCount,
        int SignaledConditionNameCount,
        int HandlerCompoundCount,
        bool DeclaresContinueHandler);
}
