using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Key selector specific to the Oracle-to-Snowflake migration. Extends the
/// base <see cref="SqlKeySelector"/> with rules for Oracle node types that don't
/// naturally share a key with their "logical" group in the assessment view.
/// </summary>
public class OraKeySelector : SqlKeySelector
{
    /// <summary>
    /// Key used for member access nodes whose owner is a function call, e.g.
    /// <c>sys_context('x','y').digest_issue</c>.
    /// </summary>
    public const string FunctionOwnerMemberAccess = "FunctionOwnerMemberAccess";

    /// <summary>
    /// Returns a key for Oracle nodes handled here and otherwise defers to the base selector, which
    /// also sets the next key context.
    /// </summary>
    protected override object? GetFirstKey(ICompound node, out object? nextKeyContext)
    {
        nextKeyContext = null;

        var key = node switch
        {
            SqlMemberAccessExpr memberAccess => OraObjectElementAccessResolver.TryGetElementAccessOwner(memberAccess, out _)
                ? FunctionOwnerMemberAccess
                : null,

            // Group these ORA nodes by their concrete ORA type.
            OraPlNamedCursorPercentNumeric or
            OraPlConditionalPredicate or
            OraPlCollectionExists or
            OraPlSqlPercentBoolean or
            OraPlNamedCursorPercentBoolean or
            OraPlSqlPercentNumeric => node.GetType().Name,

            // Unified key for any PL/SQL procedure-call statement: its upper-cased name.
            OraPlProcedureCall call => call.Name.GetName(Miberia.AnsiSql.AST.NameFormat.DefaultFormat).ToUpperInvariant(),
            _ => null
        };

        return key ?? base.GetFirstKey(node, out nextKeyContext);
    }
}
