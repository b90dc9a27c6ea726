using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Handles the Teradata CASE_SPECIFIC column constraint (NOT CS / CS) on JSON and XML columns, which has no Snowflake equivalent.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdCaseSpecificColumnConstraintReplacer : BaseCommentOutEwiReplacer<TdCaseSpecificColumnConstraint, T12ToSnowReplacerContext>
{
    private readonly TdSessionModeConversionService TdSessionModeConversionService;

    /// <summary>
    /// The service import allows a default, so it can be null; it then counts as not using COLLATE.
    /// </summary>
    [ImportingConstructor]
    public TdCaseSpecificColumnConstraintReplacer([Import(AllowDefault = true)] TdSessionModeConversionService tdSessionModeConversionService)
    {
        TdSessionModeConversionService = tdSessionModeConversionService;
    }

    protected override bool IsApplicable(TdCaseSpecificColumnConstraint node, T12ToSnowReplacerContext context)
    {
        // Applies only to JSON and XML column types, and only when the session-mode service asks
        // for COLLATE; any other case constraint is left to other handlers.
        return context.Parent is SqlColumnDefinition { ColumnType: { 
            Value: TdJsonType or TdXmlType 
        } } && TdSessionModeConversionService?.UseCollateForCaseSpecification == true;
    }

    protected override IssueName IssueToApply(TdCaseSpecificColumnConstraint node, T12ToSnowReplacerContext ctx)
    {
        return IssueName.CaseSpecificConstraint;
    }
}
