using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Replacers;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Removes optional COMMIT WORK or COMMIT TRANSACTION forms.
/// Snowflake treats those Redshift variants as equivalent to a plain transaction commit.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSCommitReplacer :
    TopLevelUnitReplaceAstDelegate<SqlCommit, SqlCommit, RSToSnowContext>
{
    /// <summary>
    /// Rewrites COMMIT WORK, COMMIT TRANSACTION, and COMMIT WORK AND CHAIN by removing only
    /// those transaction qualifiers. Plain COMMIT is treated as unchanged.
    /// </summary>
    /// <param name="node">COMMIT statement.</param>
    /// <param name="ctx">Conversion context.</param>
    /// <param name="result">Converted COMMIT statement.</param>
    /// <returns>Always true because top-level COMMIT always maps to Snowflake COMMIT.</returns>
    protected override bool ReplaceTopLevel(SqlCommit node, RSToSnowContext ctx, out SqlCommit result)
    {
        result = node;
        // Inside procedures the COMMIT is kept exactly as written.
        if (!ctx.IsInsideProcedure
            && node.WorkTransaction.HasTransactionKeyword())
        {
            // Empties the WORK/TRANSACTION keyword option and clears the trailing part, leaving
            // plain COMMIT.
            result = node.Copy(
                Zenletia.Common.AST.Option<SqlWorkTransactionKeyword>.Empty,
                null);
        }

        return true;
    }
}
