/*
 * Rewrites FIRST_VALUE and LAST_VALUE calls whose last argument ends in a null-treatment clause,
 * moving that clause out of the argument and to the front of the function's trailing clauses.
 * GetSelectionKeys picks calls by name, IsApplicable checks where the clause sits, and NewNode
 * rebuilds the call as a composite function.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.SyToSnow.Rules;

/// <summary>
/// Implements translation rule for FIRST_VALUE and LAST_VALUE functions
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class SyFirstLastValueFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, SyToSnowContext>
{

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(SqlFunctionExpr node,
        SyToSnowContext ctx)
    {
        // Only a composite final argument can carry trailing clauses, so any other final argument
        // rejects the call.
        if (node.ArgumentList.Arguments.Last is not SqlCompositeArgument compositeArgument)
            return false;

        return compositeArgument.PostArguments.Last is SqlNullTreatment;
    }
    protected override object[] GetSelectionKeys()
    {
        const string FIRST_VALUE = "FIRST_VALUE";
        const string LAST_VALUE = "LAST_VALUE";

        return [FIRST_VALUE, LAST_VALUE];
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node,
        SyToSnowContext ctx)
    {
        var compositeArgument = (SqlCompositeArgument)node.ArgumentList.Arguments.Last;
        var ignoreOrRespectNulls = GetNullTreatmentType(compositeArgument);

        // All post arguments are dropped, not only the null treatment, and the clause is re-added
        // after the call instead.
        var newCompositeArgument = compositeArgument.Copy(postArguments: [], trackerTokenSource: ctx);

        var newArguments = node.ArgumentList.Arguments.ToList();
        newArguments[^1] = newCompositeArgument;

        // Existing trailing clauses survive only on a composite call, and index 0 puts the null
        // treatment before them.
        var postFunctions = (node as SqlCompositeFunction)?.PostFunctions.ToBuilder().ToList() ?? [];
        postFunctions.Insert(0, ignoreOrRespectNulls);

        return Sql.CompositeFunction(
            node.Name,
            Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)newArguments),
            postFunctions: postFunctions.ToSeq()
        );
    }

    private static SqlNullTreatment GetNullTreatmentType(SqlCompositeArgument compositeArgument)
    {
        var namedValueOrIgnoreNulls = compositeArgument.PostArguments.Last;

        // IsApplicable guarantees a null treatment here, so anything other than RESPECT NULLS
        // becomes IGNORE NULLS.
        if (namedValueOrIgnoreNulls is SqlRespectNulls)
        {
            return Sql.RespectNulls();
        }

        return Sql.IgnoreNulls();
    }
}
