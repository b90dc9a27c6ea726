using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Cal.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.DrToSnow;
using Miberia.Druid.Sql.Ast;
using Miberia.Snow.Issues;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.DrToSnow;

/// <summary>
/// Lowers a native query that DR-to-Snow does not lower to an empty Snow query with an EWI comment. The node
/// carries its type and the raw query text; this emits the assessment with the concrete query kind, e.g.
/// "segmentMetadata". An empty query (rather than the lone comment) keeps the request as one self-contained
/// statement while the EWI marks it unsupported.
/// </summary>
[Export("DrNativeQuery->Snow", typeof(IExtensibleAstDelegate))]
public class DrNativeUnsupportedQueryTransformer
    : BaseTransformAstDelegate<DrNativeUnsupportedQuery, DrNativeQueryToSqlContext>
{
    private readonly IEwiFormatter ewiFormatter;

    [ImportingConstructor]
    public DrNativeUnsupportedQueryTransformer(
        [Import(AllowDefault = false)] IEwiFormatter ewiFormatter)
    {
        this.ewiFormatter = ewiFormatter;
    }

    private static CalsEmit Cals => CalsEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    protected override void Transform(DrNativeUnsupportedQuery node, IBuilderSlot target, DrNativeQueryToSqlContext ctx)
    {
        ISequenceBuilder<IScriptStat> statements = ((ISequenceBuilder<IScriptStat>)target);
        // A native query already rejected by the native-query assessment pre-pass emits nothing here.
        if (DrsNativeQueryUnitTransformer.IsRejectedQueryAssessmentMarker(node)) return;
        // The type literal is stripped of surrounding quotes, so 'scan' or "scan" both report as
        // scan; an absent or non-literal type falls back to a generic label.
        string queryType = node.QueryType is { HasValue: true, Value: ISqlExpressionWithValue typeExpression }
            ? typeExpression.GetValue().Trim('\'', '"')
            : "native query";
        string comment = ewiFormatter.CreateEwiComment(
            IssueName.Dr_Unsupported_UnfulfiledRequirements_DrNativeQuery, queryType);
        SfEmptyQuery statement = Sf.EmptyQuery().AddCommentInPosition(CommentPos.Above, comment);
        // No terminator is added, since the empty query carries only the comment.
        statements.Add(Cals.StatWithTermination(statement, semicolon: false));
        // The EWI is raised once on the processor for the file and again on the current code unit,
        // and each is skipped when there is no replacer context.
        base.EwiProcessor.ProcessEWI(
            IssueName.Dr_Unsupported_UnfulfiledRequirements_DrNativeQuery,
            ctx.ReplacerContext?.CurrentFileName ?? string.Empty,
            queryType);
        ctx.ReplacerContext?.CodeUnitInformationHierarchy.GetCurrentCodeUnit()
            ?.AddEwi(IssueName.Dr_Unsupported_UnfulfiledRequirements_DrNativeQuery);
    }
}
