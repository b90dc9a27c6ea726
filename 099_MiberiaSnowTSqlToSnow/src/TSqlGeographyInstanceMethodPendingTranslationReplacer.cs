/*
 * Handles method calls on a geography value that the mapped-method replacer rejects, either
 * because the name is unmapped or because the argument count differs. The call is kept as it is,
 * and a method-not-migrated-yet issue comment is placed above it. It tests the same
 * IsMappedInstanceMethod check, negated, so the two replacers never both apply to one node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.Issues;
using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlGeographyInstanceMethodPendingTranslationReplacer : TSqlSingleReplaceAstDelegate<SqlDirectInvocation, SqlExpr, TSqlToSnowContext>
{
    private const string GeographyEwiTypeName = "geography";

    public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

    protected override bool IsApplicable(SqlDirectInvocation node, TSqlToSnowContext context) =>
        !TSqlGeographyInstanceMethodsReplacer.IsMappedInstanceMethod(node) &&
        TSqlGeographyScope.IsGeographyReceiver(node, context);

    protected override SqlExpr NewNode(SqlDirectInvocation node, TSqlToSnowContext ctx)
    {
        var methodName = TSqlGeographyScope.GetNormalizedMethodName(node);
        // The issue gets the normalized method name and the type name geography.
        this.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.MethodNotMigratedYet, CommentPos.Above, [methodName, GeographyEwiTypeName]);
        return node;
    }
}
