/*
 * Flags a procedure's parameter list with a warning when a parameter with a default is directly
 * followed by one without a default, leaving the list itself unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.Common;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class SqlProcedureParameterListReplacer
    : SingleReplaceAstDelegate<SqlParameterList, SqlParameterList, ToSnowContext>
{
    protected override bool IsApplicable(SqlParameterList node, ToSnowContext context)
    {
        // Only the nearest parent counts; with no parents, FirstOrDefault yields null and the
        // check fails.
        return context.GetParents().FirstOrDefault() is SqlCreateProcedure;
    }

    protected override bool ReplaceNode(SqlParameterList node, ToSnowContext ctx, out SqlParameterList result)
    {
        // The node is returned as is and reported as replaced; only the warning decoration is
        // added.
        result = node;

        if (ShouldAddDefaultParameterWarning(node))
        {
            EwiProcessor.AddEwiDecoration(node, ctx, Issues.IssueName.SqlProcedureParameterDefaultValue);
        }

        return true;
    }

    private bool ShouldAddDefaultParameterWarning(SqlParameterList nodeParameterList)
    {
        Sequence<SqlParameterDeclaration, SqlComma> parameters = nodeParameterList.ParametersDeclarionList;
        // Starting at 1 pairs each parameter with its predecessor, so lists of zero or one
        // parameter return false.
        for (int i = 1; i < parameters.Count; i++)
        {
            SqlParameterDeclaration current = parameters[i];
            if (parameters[i - 1] is SfParameterDeclaration prev)
            {
                // For (a DEFAULT 1, b), i = 1 finds a default before a non-default and returns
                // true.
                if (prev.DefaultClause.HasValue && current is not SfParameterDeclaration { DefaultClause.HasValue: true })
                {
                    return true;
                }
            }
        }

        return false;
    }
}
