namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.ChainWalk;

/// <summary>
/// The context of an admitted chain-walk function.
/// </summary>
public struct TSqlChainWalkUdfContext
{
    /// <summary>
    /// The admitted walk, or null when the function was declined.
    /// </summary>
    public TSqlChainWalkUdf Walk { get; set; }
}
