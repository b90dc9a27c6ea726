/*
 * During preprocessing, finds CASESPECIFIC and NOT CASESPECIFIC column constraints that sit inside
 * a CAST. It records the matching case sensitivity on the enclosing cast specification through
 * TdDecorations. The service's UseCollateForCaseSpecification flag chooses between the plain
 * values and the collate-based ones.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Enums;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.PreConversionAssessment.Visitors;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdCaseSpecificColumnConstraintVisitor
    : BaseSearchAstDelegate<TdCaseSpecificColumnConstraintBase, T12PreProcessContext>
{
    private readonly TdSessionModeConversionService TdSessionModeConversionService;

    [ImportingConstructor]
    public TdCaseSpecificColumnConstraintVisitor(
        [Import(AllowDefault = true)] TdSessionModeConversionService tdSessionModeConversionService)
    {
        TdSessionModeConversionService = tdSessionModeConversionService;
    }

    private CaseSensitivityEnum CaseSpecific
    {
        // When the flag is true, this yields CaseSpecificUsingCollate; otherwise it yields
        // CaseSpecific.
        get => TdSessionModeConversionService.UseCollateForCaseSpecification
               ? CaseSensitivityEnum.CaseSpecificUsingCollate
               : CaseSensitivityEnum.CaseSpecific;
    }

    private CaseSensitivityEnum NotCaseSpecific
    {
        get => TdSessionModeConversionService.UseCollateForCaseSpecification
               ? CaseSensitivityEnum.NotCaseSpecificUsingCollate
               : CaseSensitivityEnum.NotCaseSpecific;
    }

    protected override bool IsApplicable(TdCaseSpecificColumnConstraintBase node, T12PreProcessContext ctx)
    {
        // Constraints with no cast ancestor are left to other handling, so column definitions
        // outside a CAST are not decorated here.
        return ctx.GetParents().HasOfType<SqlCastSpecification>(ctx);
    }

    protected override void Visit(TdCaseSpecificColumnConstraintBase node, T12PreProcessContext ctx)
    {
        // FirstOfType takes the first cast in parent order; the null check returns without
        // decorating when no cast is found.
        var sqlCastSpecification = ctx.GetParents().FirstOfType<SqlCastSpecification>(ctx);
        if (sqlCastSpecification is null)
        {
            return;
        }

        // Subclasses other than these two fall to the default arm and leave the cast undecorated.
        switch (node)
        {
            case TdCaseSpecificColumnConstraint caseSpecific:
                TdDecorations.SetCaseSensitivity(sqlCastSpecification, ctx.ItemInstance, CaseSpecific);
                break;

            case TdNotCaseSpecificColumnConstraint notCaseSpecific:
                TdDecorations.SetCaseSensitivity(sqlCastSpecification, ctx.ItemInstance, NotCaseSpecific);
                break;

            default:
                return;
        }
    }
}
