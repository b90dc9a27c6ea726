using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.RS.Sql.Parser;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Rebinds the procedure variables inside an object-name-only dynamic SQL statement body
/// (a body whose leading string literal starts with one of the object-name-only statements)
/// to host parameters.  Each bare procedure-variable reference in the concatenation is
/// replaced by a host parameter holding the transformed variable name; string literals
/// and other operands remain untouched.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSDynamicSqlExecVariableHostBindReplacer
    : SingleReplaceAstDelegate<SqlExecuteBodyExpr, SqlExecuteBodyExpr, RSToSnowContext>
{
    private readonly IProcedureVariableTransformationProvider variableTransformationProvider;

    [ImportingConstructor]
    public RSDynamicSqlExecVariableHostBindReplacer(
        [Import(typeof(IProcedureVariableTransformationProvider))]
        IProcedureVariableTransformationProvider variableTransformationProvider)
    {
        this.variableTransformationProvider = variableTransformationProvider;
    }

    /// <summary>
    /// High priority lets this replacer rebind variables before lower-priority delegates rewrite
    /// the same execute body.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlExecuteBodyExpr node, RSToSnowContext context)
    {
        // Only bodies of EXECUTE statements inside a procedure; dynamic SQL blocks are skipped.
        if (!context.IsInsideProcedure || node.Expr is SqlDynamicSqlBlockExpr)
        {
            return false;
        }

        return IsObjectNameOnlyDdlQualifiedNameConcat(node.Expr);
    }

    protected override SqlExecuteBodyExpr NewNode(SqlExecuteBodyExpr node, RSToSnowContext ctx)
    {
        if (!TryRebindProcedureVariables(node.Expr, variableTransformationProvider,
                out SqlExpr reboundExpr))
        {
            // No procedure variable was rebound: keep the body as it is.
            return node;
        }

        // The original execute options are carried over so only the body expression changes.
        return Sql.ExecuteBodyExpr(reboundExpr, node.ExecuteOptions);
    }

    /// <summary>
    /// Checks whether the body's leading string literal starts with one of the
    /// object-name-only statements followed by a space.
    /// </summary>
    private static bool IsObjectNameOnlyDdlQualifiedNameConcat(SqlExpr expr)
    {
        if (!TryGetLeadingStringLiteral(expr, out string prefix))
        {
            return false;
        }

        foreach (string statement in RSDynamicSqlBranchGraftPolicy.ObjectNameOnlyStatements)
        {
            // The trailing space keeps a statement name from matching a longer keyword that merely
            // begins with it; the comparison ignores case so lower-case dynamic SQL matches too.
            if (prefix.StartsWith(statement + " ", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Gets the leading string literal of a body expression, without its quotes: either the
    /// literal itself or the leftmost literal of a concatenation chain.  Returns false when
    /// the chain opens with any other operand.
    /// </summary>
    private static bool TryGetLeadingStringLiteral(SqlExpr expr, out string prefix)
    {
        prefix = string.Empty;
        if (expr is SqlLiteralExpr literalExpr)
        {
            // Only single quotes are stripped, at both ends; the text is not otherwise unescaped,
            // so a literal like 'DROP TABLE ' yields "DROP TABLE " for the prefix test.
            prefix = literalExpr.Literal.Text.Trim('\'');
            return true;
        }

        // Recursing only into the left operand finds the leftmost literal; a chain that opens with
        // a variable or function call has no leading literal and is rejected.
        return expr is SqlConcatenation concatenation
            && TryGetLeadingStringLiteral(concatenation.Left, out prefix);
    }

    private static bool TryRebindProcedureVariables(SqlExpr expr,
        IProcedureVariableTransformationProvider provider, out SqlExpr rebound)
    {
        rebound = Rebind(expr, provider);
        // Success is judged by whether the rebuilt tree holds any host parameter, so a body with
        // no bare name reference reports false and NewNode returns the original node.
        return ContainsHostParameter(rebound);
    }

    private static bool ContainsHostParameter(SqlExpr expr)
    {
        if (expr is SqlHostParameterName)
        {
            return true;
        }

        return expr is SqlConcatenation conc
            && (ContainsHostParameter(conc.Left) || ContainsHostParameter(conc.Right));
    }

    private static SqlExpr Rebind(SqlExpr expr, IProcedureVariableTransformationProvider provider)
    {
        switch (expr)
        {
            case SqlConcatenation conc:
                // Concatenations are rebuilt rather than mutated, so the original body stays
                // intact when no variable is found and the node is returned unchanged.
                return Sql.Concatenation(Rebind(conc.Left, provider), Rebind(conc.Right, provider));
            // Bare procedure-variable reference: becomes a host parameter with the transformed name.
            case SqlSingleNameExpr single:
            {
                // The name is read in its original format before transformation, so quoting or
                // casing applied by the provider is not applied twice.
                string tfVariable = provider.TransformName(single.GetName(NameFormat.SimpleQualified));
                return Sql.HostParameterName(Sql.SingleNameExpr((SqlIdent)tfVariable));
            }
            default:
                // Literals and any operand other than a bare name or concatenation pass through as
                // they are.
                return expr;
        }
    }
}
