/*
 * Attaches flags and values to syntax nodes through keyed decoration stores on an IDecorable, and
 * reads them back. Each kind of data has its own long key: the embedded-SQL flags, the
 * interpolation placeholders, and the line, column and cell id. A Mark, Add or Set call and its
 * matching Is or Get call must use the same key and the same decorable to meet. Readers return a
 * fixed fallback when the decorable is null, the node is null or nothing was saved, so an unmarked
 * node reads as false, 0, -1 or an empty dictionary.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.SparkSnowCommon.Utils;

public static class Decorations
{
    #region Decorators Keyss
    /// <summary>
    /// Each value selects a separate store, so two categories sharing a value would read each
    /// other's data.
    /// </summary>
    private const long UnsupportedSqlEmbeddedExpr = 638578856662632785L;
    private const long ProcessSqlLiteralArg = 638581356316980221L;
    private const long SqlLiteralVarArg = 638953706672084000L;
    private const long SqlInterpolation = 638942655774167660L;
    private const long SqlLiteralParsingError = 638590887040776203L;
    private const long LineKey = 638578856662632786L;
    private const long CellId = 638590887040773172L;
    private const long ColumnKey = 638844815833544810L;
    #endregion
    
    /// <summary>
    /// Writes only true, and nothing here clears the mark afterwards.
    /// </summary>
    public static void MarkUnsupportedSqlEmbeddedExpr(this ICompound node, IDecorable decorable)
    {
        var storage = decorable.GetDecoration<bool>(UnsupportedSqlEmbeddedExpr);
        storage.Save(node, true);
    }

    public static bool IsUnsupportedSqlEmbeddedExpr(this ICompound node, IDecorable decorable)
    {
        if (decorable is null)
        {
            return false;
        }

        return GetDecoration(node, decorable, UnsupportedSqlEmbeddedExpr, false);
    }

    public static void MarkSqlArgToProcess(this ICompound node, IDecorable decorable)
    {
        var storage = decorable.GetDecoration<bool>(ProcessSqlLiteralArg);
        storage.Save(node, true);
    }

    public static bool IsSqlArgToProcess(this ICompound node, IDecorable decorable)
    {
        if (decorable is null)
        {
            return false;
        }

        return GetDecoration(node, decorable, ProcessSqlLiteralArg, false);
    }

    public static void MarkSqlInterpolation(this ICompound node, IDecorable decorable, Dictionary<string, string> placeholderDict)
    {
        var storage = decorable.GetDecoration<Dictionary<string, string>>(SqlInterpolation);
        storage.Save(node, placeholderDict);
    }

    public static Dictionary<string, string> GetSqlInterpolation(ICompound node, IDecorable decorable)
    {
        var newDictionary = new Dictionary<string, string>();

        if (decorable == null)
        {
            return newDictionary;
        }

        // A stored null dictionary is replaced by the fresh empty one, so callers never get null
        // back.
        var result = GetDecoration<Dictionary<string, string>>(node, decorable, SqlInterpolation, newDictionary);
        return result ?? newDictionary;
    }

    public static void MarkSqlVarToProcess(this ICompound node, IDecorable decorable)
    {
        var storage = decorable.GetDecoration<bool>(SqlLiteralVarArg);
        storage.Save(node, true);
    }

    public static bool IsSqlVarToProcess(this ICompound node, IDecorable decorable)
    {
        if (decorable is null)
        {
            return false;
        }

        return GetDecoration(node, decorable, SqlLiteralVarArg, false);
    }

    public static void MarkSqlLiteralParsingError(ICompound node, IDecorable decorable)
    {
        var storage = decorable.GetDecoration<bool>(SqlLiteralParsingError);
        storage.Save(node, true);
    }

    public static bool IsSqlLiteralWithParsingError(ICompound node, IDecorable decorable)
    {
        if (decorable is null)
        {
            return false;
        }

        return GetDecoration(node, decorable, SqlLiteralParsingError, false);
    }

    public static int GetLineFromSqlNode(this PyLiteralSql node, IDecorable decorable)
    {
        if (decorable is null)
        {
            return 0;
        }

        // Gives 0 for a node that was never passed to AddLineToSqlNode, so 0 means either no line
        // was recorded or a recorded 0.
        return GetDecoration(node, decorable, LineKey, 0);
    }

    public static void AddLineToSqlNode(this PyLiteralSql node, IDecorable decorable, int value)
    {
        var storage = decorable.GetDecoration<int>(LineKey);
        storage.Save(node, value);
    }

    public static void SetCellId(ICompound node, IDecorable decorable, int cellId)
    {
        var storage = decorable.GetDecoration<int>(CellId);
        storage.Save(node, cellId);
    }

    public static int GetCellId(this ICompound node, IDecorable decorable)
    {
        if (decorable is null)
        {
            // -1 rather than 0 marks a missing cell id, so a stored 0 can still be told apart from
            // no value.
            return -1;
        }

        return GetDecoration(node, decorable, CellId, -1);
    }

    public static void AddColumnToSqlNode(this PyLiteralSql node, IDecorable decorable, int value)
    {
        var storage = decorable.GetDecoration<int>(ColumnKey);
        storage.Save(node, value);
    }

    /// <summary>
    /// Accepts any ICompound, while AddColumnToSqlNode only accepts PyLiteralSql nodes.
    /// </summary>
    public static int GetColumnFromSqlNode(this ICompound node, IDecorable decorable)
    {
        return decorable is not null
            ? GetDecoration(node, decorable, ColumnKey, 0)
            : 0;
    }

    /// <summary>
    /// Shared reader: it fetches the typed store for the key, then looks the node up in it, and a
    /// missing store, a null node or an absent entry all give defaultValue. For example, GetCellId
    /// on an unmarked node passes -1 here and gets -1 back.
    /// </summary>
    private static T? GetDecoration<T>(ICompound node, IDecorable instance, long decorationKey, T defaultValue)
    {
        var decoration = instance?.GetDecoration<T>(decorationKey);
        if (decoration is not null && node is not null && decoration.TryGetValue(node, out var value))
        {
            return value;
        }

        return defaultValue;
    }
}
