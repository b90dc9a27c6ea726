/*
 * Adjusts the keys of an ORDER BY whose parent is a select body, but only when the session mode
 * service does not use collation for case specification. In BeforeChildren the session mode helper
 * decorates the node. NewNode then reads the case sensitivities recorded on it and pairs them with
 * the keys by position. Each order direction paired with CasespecificRaiseException has its
 * expression passed through CaseSensitivityUtils.ApplyUpper, keeping its direction and NULLS
 * parts. All other keys are copied through unchanged.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.T12ToSnow.Utilities.TdSessionModeHelpers;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common.Enums;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdOrderByReplacer : TdSingleReplaceAstDelegate<SqlOrderBy, SqlOrderBy, T12ToSnowReplacerContext>
{
    private readonly TdSessionModeDecorationsHelper tdSessionModeDecorationsHelper;
    private readonly TdSessionModeConversionService TdSessionModeConversionService;
    /// <summary>
    /// Both dependencies are imported with AllowDefault = true. Composition therefore still
    /// succeeds when no export is available, and the parameter then receives its default value.
    /// </summary>
    [ImportingConstructor]
    public TdOrderByReplacer(
        [Import(AllowDefault = true)]
        TdSessionModeDecorationsHelper tdSessionModeDecorationsHelper,
        [Import(AllowDefault = true)]
        TdSessionModeConversionService tdSessionModeConversionService)
    {
        this.tdSessionModeDecorationsHelper = tdSessionModeDecorationsHelper;
        this.TdSessionModeConversionService = tdSessionModeConversionService;
    }

    protected override bool IsApplicable(SqlOrderBy node, T12ToSnowReplacerContext context)
    {
        return context.Parent is SqlSelectBody && !TdSessionModeConversionService.UseCollateForCaseSpecification;
    }

    protected override void BeforeChildren(SqlOrderBy node, T12ToSnowReplacerContext ctx)
    {
        tdSessionModeDecorationsHelper.AddDecorationForOrderBy(node, ctx);
    }

    protected override SqlOrderBy NewNode(SqlOrderBy node, T12ToSnowReplacerContext ctx)
    {
        return ProcessNode(node, ctx);
    }

    private SqlOrderBy ProcessNode(SqlOrderBy node, T12ToSnowReplacerContext ctx)
    {
        var newColumns = new List<SqlOrderByValue>();
        var caseSpecifications = TdDecorations.GetCaseSensitivities(node, ctx.ItemInstance);

        // Pairing is by index, so a count mismatch returns the node untouched. For example, three
        // keys with two recorded case sensitivities produce no change at all.
        if (caseSpecifications.Count != node.Columns.Count)
            return node;

        for (int i = 0; i < node.Columns.Count; i++)
        {
            var column = node.Columns[i];
            var caseSpec = caseSpecifications[i];

            // A key that is not a SqlOrderDirection still consumes its case sensitivity entry,
            // which keeps the indexes of later keys aligned.
            if (column is SqlOrderDirection orderDirection)
                newColumns.Add(ProcessOrderDirectionWithCaseSpecification(orderDirection, caseSpec));
            else
                newColumns.Add(column);
        }

        return node.Copy(newColumns);
    }

    private SqlOrderByValue ProcessOrderDirectionWithCaseSpecification(SqlOrderDirection orderDirection, CaseSensitivityEnum caseSpecification)
    {
        var expr = orderDirection.Expr;

        var processedExpr = caseSpecification == CaseSensitivityEnum.CasespecificRaiseException
            ? CaseSensitivityUtils.ApplyUpper(expr)
            : expr;

        return orderDirection.Copy(processedExpr, orderDirection.Direc, orderDirection.NullsDirec);
    }
}
