using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCursorFetch;

/// <summary>
/// Names the value the cursor's last completed fetch wrote, and converts it on the way out.
/// </summary>
public sealed class TSqlCursorFetchScope : ITSqlFoldScope
{
    /// <summary>
    /// The variables the fetches wrote, each with the value and the type it was written with.
    /// </summary>
    private readonly IReadOnlyList<(string Variable, SqlExpr Value, SqlDataType Type)> writes;

    /// <summary>The entries a read can be bound to — those visible when the scope opened.</summary>
    private readonly int visible;

    private readonly TSqlFunctionToSqlContext context;

    public TSqlCursorFetchScope(
        IReadOnlyList<(string Variable, SqlExpr Value, SqlDataType Type)> writes,
        int visible,
        TSqlFunctionToSqlContext context)
    {
        this.writes = writes;
        this.visible = visible;
        this.context = context;
    }

    /// <summary>
    /// A name binds only when some entry before visible wrote it.
    /// </summary>
    public bool Binds(string name) => LatestWrite(name) >= 0;

    public SqlExpr Resolve(TSqlAtNameExpr read)
    {
        var entry = LatestWrite(read.GetName());
        if (entry < 0)
        {
            // No fetch wrote this name, so the read is converted with no scope to bind it.
            return TSqlCursorFetchEmitter.Convert(read, null, context);
        }

        var (_, value, type) = writes[entry];

        // The nested scope sees only entries before this one, so a value that reads its own
        // variable binds to an earlier write or to none, and recursion cannot loop.
        return TSqlCursorFetchEmitter.StoreIntoParameter(TSqlCursorFetchEmitter.Convert(
            value,
            new TSqlCursorFetchScope(writes, entry, context),
            context), type);
    }

    /// <summary>
    /// The most recent entry that wrote <paramref name="name"/>, or -1 if none did — most
    /// recent, because a fetch rewrites variables a fetch before it wrote.
    /// </summary>
    private int LatestWrite(string name)
    {
        // Scans backward from the last visible entry, so with five entries and visible = 3 only
        // indexes 2, 1 and 0 are checked, and the latest match wins.
        for (int index = visible - 1; index >= 0; index--)
        {
            if (TSqlCursorFetchReader.NamesMatch(writes[index].Variable, name))
            {
                return index;
            }
        }

        return -1;
    }
}
