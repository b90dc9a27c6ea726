/*
 * Removes a statement that is a collection method call inside a FORALL body. This happens only
 * when the context has a FORALL pattern, the procedural context check for Package and
 * snowflake_java holds, and the pattern reports that call as a use of a collection property.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Removes FORALL body collection method calls that the FORALL pattern
/// already handles.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSForAllCollectionMethodReplacer
    : BaseRemoveNodeReplacer<OraStat, OraToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(OraStat node, OraToSnowContext context)
    {
        var pattern = context.ForAllPattern;
        bool useNeutralRuntime = context.ProceduralContext.To(ProceduralScope.ProceduralObjectKind.Package, TargetLanguages.snowflake_java);

        // The type test comes first so that method is bound before it is used, and the null check
        // on pattern comes before the call on it.
        return node.Stat is OraPlCollectionMethodOptionalParam method
            && useNeutralRuntime
            && pattern != null
            && pattern.IsCallingCollectionProperty(OraCollectionHelper.GetCollectionMethodTargetName(method), method.Keyword.Text);
    }
}
