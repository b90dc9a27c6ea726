/*
 * Converts a NOT CASESPECIFIC column constraint based on the optional session-mode service. Unless
 * the service asks for COLLATE, the constraint is dropped and TableHasQueryLevelCollation is set
 * on the shared context. When COLLATE is used, JSON and XML columns keep the constraint, commented
 * out with a NotCaseSpecificOptionIgnored issue. All other columns get a Snowflake COLLATE 'en-ci'
 * clause.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Sql.Ast;
using SqlColumnDefinition = Miberia.AnsiSql.AST.SqlColumnDefinition;
using SqlEmit = Miberia.AnsiSql.AST.SqlEmit;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdNotCaseSpecificColumnConstraintReplacer : 
    TdSingleReplaceAstDelegate<TdNotCaseSpecificColumnConstraint, ISqlColumnDefinitionOption, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Collation text that goes into the COLLATE clause.
    /// </summary>
    private const string EnglishAndCaseInsensitiveConst = "en-ci";

    private readonly TdSessionModeConversionService TdSessionModeConversionService;

    /// <summary>
    /// The service import allows a default, so it may be null; it then counts as not using COLLATE,
    /// as in TdColumnDefinitionReplacer.
    /// </summary>
    [ImportingConstructor]
    public TdNotCaseSpecificColumnConstraintReplacer([Import(AllowDefault = true)] TdSessionModeConversionService tdSessionModeConversionService)
    {
        TdSessionModeConversionService = tdSessionModeConversionService;
    }

    protected override bool IsApplicable(TdNotCaseSpecificColumnConstraint node, T12ToSnowReplacerContext context)
        => context.Parent is SqlColumnDefinition;

    protected override ISqlColumnDefinitionOption NewNode(TdNotCaseSpecificColumnConstraint node, T12ToSnowReplacerContext ctx)
    {
        if (TdSessionModeConversionService?.UseCollateForCaseSpecification != true)
        {
            // Returning null drops the constraint from the column. The flag stays on the context
            // for other code that reads it.
            ctx.TableHasQueryLevelCollation = true;
            return null;
        }

        return EmitCollateConstraint(node, ctx);
    }

    private ISqlColumnDefinitionOption EmitCollateConstraint(ISqlColumnDefinitionOption node, T12ToSnowReplacerContext ctx)
    {
        // IsApplicable already requires a column-definition parent, so the cast is expected to
        // succeed here.
        var columnType = (ctx.Parent as SqlColumnDefinition)?.ColumnType.Value;

        // JSON and XML columns do not get a collation; the option is reported as ignored.
        if (columnType is TdJsonType or TdXmlType)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.NotCaseSpecificOptionIgnored, CommentPos.NewLineAfter);
            // The node is commented out and then returned, so it stays in the output as a comment
            // instead of vanishing.
            PrettyPrinter.CommentOut(ctx.ItemInstance, node);
            return node;
        }

        // The result is built from emitters: a Snowflake COLLATE clause around a literal
        // expression holding "en-ci".
        return SfEmit.Instance.CollateClause(
            SqlEmit.Instance.LiteralExpr(
                SqlEmit.Instance.Literal(
                    EnglishAndCaseInsensitiveConst
                )
            )
        );
    }
}
