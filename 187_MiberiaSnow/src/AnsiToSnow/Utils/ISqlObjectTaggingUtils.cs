using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow.Utils;

/// <summary>
/// Moves column descriptions onto a table-level comment clause.
/// </summary>
public interface ISqlObjectTaggingUtils
{
    /// <summary>
    /// Adds a comment clause to the SqlCreateTable node if the table has colum descriptions.
    /// </summary>
    /// <param name="node">The SqlCreateTable node.</param>
    /// <param name="ctx">The ToSnowContext.</param>
    /// <param name="result">The resulting SqlCreateTable node with comment clause added if applicable.</param>
    void AddCommentClauseToTable(SqlCreateTable node, ToSnowContext ctx, out SqlCreateTable result);
}
