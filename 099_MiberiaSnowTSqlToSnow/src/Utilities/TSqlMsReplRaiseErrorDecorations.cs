using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Node-level marker carrying the zero-based indexes of <c>RAISERROR</c> parameters inlined into the text
/// argument of an <c>sp_MSrepl_startup</c> <c>EXEC sys.sp_executesql N'...%d...%s...', @i, @s</c> wrapper.
/// </summary>
public static class TSqlMsReplRaiseErrorDecorations
{
    /// <summary>
    /// The stored list is the caller's own instance and is not copied.
    /// </summary>
    private const long ParameterIndexesKey = 639289152000000001L;

    /// <summary>
    /// Marks the runtime-SQL node with the indexes of the <c>RAISERROR</c> parameters folded into its text.
    /// </summary>
    public static void SetMsReplRaiseErrorParameterIndexes(this SqlExecute node, IDecorable instance, List<int> parameterIndexes)
    {
        node.SetDecoration(instance, ParameterIndexesKey, parameterIndexes);
    }

    /// <summary>
    /// Tries to read back the inlined <c>RAISERROR</c> parameter indexes recorded on the runtime-SQL node.
    /// </summary>
    public static bool TryGetMsReplRaiseErrorParameterIndexes(this SqlExecute node, IDecorable instance, out List<int> parameterIndexes)
    {
        // When no marker is set, an empty list is returned instead of null, so callers can iterate
        // without checking.
        parameterIndexes = node.GetDecoration(instance, ParameterIndexesKey, (List<int>?)null) ?? [];
        // An empty recorded list counts the same as no marker at all.
        return parameterIndexes.Count > 0;
    }
}
