using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.RS.Sql.Ast.AMG;

#region Matchers Base
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public virtual IMatcher? PrepareModelBindingPropertyMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSModelBindingProperty)xP;
        return Factory.CreateRSModelBindingPropertyMatcher(PrepareTypeMatcher(xppT.Name, ctxt)!, PrepareTypeMatcher(xppT.Value, ctxt)!);
    }

    public virtual IMatcher? PrepareModelBindingRoutineBodyMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSModelBindingRoutineBody)xP;
        return Factory.CreateRSModelBindingRoutineBodyMatcher(PrepareCompoundSequenceTypeMatcher(xppT.Properties, ctxt)!);
    }

    public virtual IMatcher? PrepareDistkeyColumnAttributeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSDistkeyColumnAttribute)xP;
        return Factory.CreateRSDistkeyColumnAttributeMatcher();
    }

    public virtual IMatcher? PrepareEncodeColumnAttributeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSEncodeColumnAttribute)xP;
        return Factory.CreateRSEncodeColumnAttributeMatcher(PrepareOptionTypeMatcher(false, xppT.EncodingKeyword.HasValue ? PrepareAtomValueMatcher(xppT.EncodingKeyword.Value, ctxt) : null)!);
    }

    public virtual IMatcher? PrepareGeneratedAsIdentityBodyMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSGeneratedAsIdentityBody)xP;
        return Factory.CreateRSGeneratedAsIdentityBodyMatcher(PrepareCompoundSequenceTypeMatcher(xppT.Literal, ctxt)!);
    }

    public virtual IMatcher? PrepareSortkeyColumnAttributeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSSortkeyColumnAttribute)xP;
        return Factory.CreateRSSortkeyColumnAttributeMatcher();
    }

    public virtual IMatcher? PrepareRowFormatMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSRowFormat)xP;
        return Factory.CreateRSRowFormatMatcher(PrepareTypeMatcher(xppT.RowFormatOption, ctxt)!);
    }

    public virtual IMatcher? PrepareRowFormatDelimitedMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSRowFormatDelimited)xP;
        return Factory.CreateRSRowFormatDelimitedMatcher(PrepareAtomValueMatcher(xppT.LinesOrFields, ctxt)!, PrepareTypeMatcher(xppT.Delimiter, ctxt)!);
    }

    public virtual IMatcher? PrepareRowFormatSerdeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSRowFormatSerde)xP;
        return Factory.CreateRSRowFormatSerdeMatcher(PrepareTypeMatcher(xppT.SerdeName, ctxt)!, PrepareOptionTypeMatcher(true, xppT.WithSerdeProperties.HasValue ? PrepareTypeMatcher(xppT.WithSerdeProperties.Value, ctxt) : null)!);
    }

    public virtual IMatcher? PrepareWithSerdePropertiesMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSWithSerdeProperties)xP;
        return Factory.CreateRSWithSerdePropertiesMatcher(PrepareTypeMatcher(xppT.Properties, ctxt)!);
    }

    public virtual IMatcher? PrepareLocationMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSLocation)xP;
        return Factory.CreateRSLocationMatcher(PrepareTypeMatcher(xppT.Path, ctxt)!);
    }

    public virtual IMatcher? PreparePartitionedByMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSPartitionedBy)xP;
        return Factory.CreateRSPartitionedByMatcher(PrepareTypeMatcher(xppT.Columns, ctxt)!);
    }

    public virtual IMatcher? PrepareStoredAsMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSStoredAs)xP;
        return Factory.CreateRSStoredAsMatcher(PrepareTypeMatcher(xppT.FileFormat, ctxt)!);
    }

    public virtual IMatcher? PrepareTablePropertiesMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSTableProperties)xP;
        return Factory.CreateRSTablePropertiesMatcher(PrepareTypeMatcher(xppT.Parameters, ctxt)!);
    }

    public virtual IMatcher? PrepareAsSelectTableContentMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSAsSelectTableContent)xP;
        return Factory.CreateRSAsSelectTableContentMatcher(PrepareOptionTypeMatcher(true, xppT.ColumnNameList.HasValue ? PrepareTypeMatcher(xppT.ColumnNameList.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(xppT.TableOptions, ctxt)!, PrepareOptionTypeMatcher(false, xppT.Aas.HasValue ? PrepareAtomValueMatcher(xppT.Aas.Value, ctxt) : null), PrepareTypeMatcher(xppT.TableSubquery, ctxt)!, PrepareOptionTypeMatcher(true, xppT.WithOrWithoutData.HasValue ? PrepareTypeMatcher(xppT.WithOrWithoutData.Value, ctxt) : null));
    }

    public virtual IMatcher? PrepareTableElementListWithTrailingConstraintsMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSTableElementListWithTrailingConstraints)xP;
        return Factory.CreateRSTableElementListWithTrailingConstraintsMatcher(PrepareCompoundSequenceTypeMatcher(xppT.TableElements, ctxt)!, PrepareCompoundSequenceTypeMatcher(xppT.TrailingConstraints, ctxt)!);
    }

    public virtual IMatcher? PrepareTrailingTableConstraintMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSTrailingTableConstraint)xP;
        return Factory.CreateRSTrailingTableConstraintMatcher(PrepareTypeMatcher(xppT.Constraint, ctxt)!);
    }

    public virtual IMatcher? PrepareEncodeTableOptionMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSEncodeTableOption)xP;
        return Factory.CreateRSEncodeTableOptionMatcher();
    }

    public virtual IMatcher? PrepareUserPasswordOptionMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSUserPasswordOption)xP;
        return Factory.CreateRSUserPasswordOptionMatcher(PrepareChoiceTypeMatcher((int)xppT.DisableOrLiteral.Kind, xppT.DisableOrLiteral.Kind == ChoiceKind.Value1 ? PrepareAtomValueMatcher(xppT.DisableOrLiteral.Value1, ctxt) : PrepareTypeMatcher(xppT.DisableOrLiteral.Value2, ctxt)));
    }

    public virtual IMatcher? PrepareViewWithMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSViewWith)xP;
        return Factory.CreateRSViewWithMatcher();
    }

    public virtual IMatcher? PrepareAccountPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSAccountPrivilege)xP;
        return Factory.CreateRSAccountPrivilegeMatcher(PrepareOptionTypeMatcher(false, xppT.To.HasValue ? PrepareAtomValueMatcher(xppT.To.Value, ctxt) : null), PrepareTypeMatcher(xppT.Expr, ctxt)!, PrepareOptionTypeMatcher(true, xppT.ViaCatalogOption.HasValue ? PrepareTypeMatcher(xppT.ViaCatalogOption.Value, ctxt) : null)!);
    }

    public virtual IMatcher? PrepareNamespacePrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSNamespacePrivilege)xP;
        return Factory.CreateRSNamespacePrivilegeMatcher(PrepareOptionTypeMatcher(false, xppT.To.HasValue ? PrepareAtomValueMatcher(xppT.To.Value, ctxt) : null), PrepareTypeMatcher(xppT.Expr, ctxt)!);
    }

    public virtual IMatcher? PrepareRLSPolicyClauseMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSRLSPolicyClause)xP;
        return Factory.CreateRSRLSPolicyClauseMatcher(PrepareTypeMatcher(xppT.NameList, ctxt)!);
    }

    public virtual IMatcher? PrepareViaCatalogOptionMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSViaCatalogOption)xP;
        return Factory.CreateRSViaCatalogOptionMatcher();
    }

    public virtual IMatcher? PrepareExternalFunctionForPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSExternalFunctionForPrivilege)xP;
        return Factory.CreateRSExternalFunctionForPrivilegeMatcher();
    }

    public virtual IMatcher? PrepareKeywordForPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSKeywordForPrivilege)xP;
        return Factory.CreateRSKeywordForPrivilegeMatcher(PrepareAtomValueMatcher(xppT.Keyword, ctxt)!);
    }

    public virtual IMatcher? PrepareForPrivilegeClauseMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSForPrivilegeClause)xP;
        return Factory.CreateRSForPrivilegeClauseMatcher(PrepareCompoundSequenceTypeMatcher(xppT.Privileges, ctxt)!);
    }

    public virtual IMatcher? PrepareAllOrDefaultPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSAllOrDefaultPrivilege)xP;
        return Factory.CreateRSAllOrDefaultPrivilegeMatcher(PrepareAtomValueMatcher(xppT.AllOrDefault, ctxt)!);
    }

    public virtual IMatcher? PrepareExternalObjectPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSExternalObjectPrivilege)xP;
        return Factory.CreateRSExternalObjectPrivilegeMatcher(PrepareAtomValueMatcher(xppT.TableOrSchema, ctxt)!);
    }

    public virtual IMatcher? PrepareLiteralExprPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSLiteralExprPrivilege)xP;
        return Factory.CreateRSLiteralExprPrivilegeMatcher(PrepareCompoundSequenceTypeMatcher(xppT.Expression, ctxt)!);
    }

    public virtual IMatcher? PrepareAlterDataSharePrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSAlterDataSharePrivilege)xP;
        return Factory.CreateRSAlterDataSharePrivilegeMatcher();
    }

    public virtual IMatcher? PrepareAlterDefaultPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSAlterDefaultPrivilege)xP;
        return Factory.CreateRSAlterDefaultPrivilegeMatcher();
    }

    public virtual IMatcher? PrepareAlterTablePrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSAlterTablePrivilege)xP;
        return Factory.CreateRSAlterTablePrivilegeMatcher();
    }

    public virtual IMatcher? PrepareAlterUserPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSAlterUserPrivilege)xP;
        return Factory.CreateRSAlterUserPrivilegeMatcher();
    }

    public virtual IMatcher? PrepareAnalyzePrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSAnalyzePrivilege)xP;
        return Factory.CreateRSAnalyzePrivilegeMatcher();
    }

    public virtual IMatcher? PrepareCancelPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSCancelPrivilege)xP;
        return Factory.CreateRSCancelPrivilegeMatcher();
    }

    public virtual IMatcher? PrepareColumnPrivilegesMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSColumnPrivileges)xP;
        return Factory.CreateRSColumnPrivilegesMatcher(PrepareChoiceTypeMatcher((int)xppT.AllOrSelect.Kind, xppT.AllOrSelect.Kind == ChoiceKind.Value1 ? PrepareTypeMatcher(xppT.AllOrSelect.Value1, ctxt) : PrepareAtomValueMatcher(xppT.AllOrSelect.Value2, ctxt)), PrepareTypeMatcher(xppT.ColumnList, ctxt)!);
    }

    public virtual IMatcher? PrepareCreateDataSharePrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSCreateDataSharePrivilege)xP;
        return Factory.CreateRSCreateDataSharePrivilegeMatcher();
    }

    public virtual IMatcher? PrepareCreateExternalFunctionPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSCreateExternalFunctionPrivilege)xP;
        return Factory.CreateRSCreateExternalFunctionPrivilegeMatcher();
    }

    public virtual IMatcher? PrepareCreateFunctionPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSCreateFunctionPrivilege)xP;
        return Factory.CreateRSCreateFunctionPrivilegeMatcher();
    }

    public virtual IMatcher? PrepareCreateLibraryPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSCreateLibraryPrivilege)xP;
        return Factory.CreateRSCreateLibraryPrivilegeMatcher();
    }

    public virtual IMatcher? PrepareCreateModelPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSCreateModelPrivilege)xP;
        return Factory.CreateRSCreateModelPrivilegeMatcher();
    }

    public virtual IMatcher? PrepareCreateProcedurePrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSCreateProcedurePrivilege)xP;
        return Factory.CreateRSCreateProcedurePrivilegeMatcher();
    }

    public virtual IMatcher? PrepareCreateSchemaPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSCreateSchemaPrivilege)xP;
        return Factory.CreateRSCreateSchemaPrivilegeMatcher();
    }

    public virtual IMatcher? PrepareCreateViewPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSCreateViewPrivilege)xP;
        return Factory.CreateRSCreateViewPrivilegeMatcher();
    }

    public virtual IMatcher? PrepareDropDataSharePrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSDropDataSharePrivilege)xP;
        return Factory.CreateRSDropDataSharePrivilegeMatcher();
    }

    public virtual IMatcher? PrepareDropLibraryPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSDropLibraryPrivilege)xP;
        return Factory.CreateRSDropLibraryPrivilegeMatcher();
    }

    public virtual IMatcher? PrepareDropModelPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSDropModelPrivilege)xP;
        return Factory.CreateRSDropModelPrivilegeMatcher();
    }

    public virtual IMatcher? PrepareDropSchemaPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSDropSchemaPrivilege)xP;
        return Factory.CreateRSDropSchemaPrivilegeMatcher();
    }

    public virtual IMatcher? PrepareTruncateTablePrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSTruncateTablePrivilege)xP;
        return Factory.CreateRSTruncateTablePrivilegeMatcher();
    }

    public virtual IMatcher? PrepareVacuumPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSVacuumPrivilege)xP;
        return Factory.CreateRSVacuumPrivilegeMatcher();
    }

    public virtual IMatcher? PreparePrivilegesMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSPrivileges)xP;
        return Factory.CreateRSPrivilegesMatcher(PrepareCompoundSequenceTypeMatcher(xppT.PrivilegesNode, ctxt)!);
    }

    public virtual IMatcher? PrepareRLSPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSRLSPrivilege)xP;
        return Factory.CreateRSRLSPrivilegeMatcher(PrepareAtomValueMatcher(xppT.ExplainOrIgnore, ctxt)!);
    }

    public virtual IMatcher? PrepareRoleListPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSRoleListPrivilege)xP;
        return Factory.CreateRSRoleListPrivilegeMatcher(PrepareCompoundSequenceTypeMatcher(xppT.Roles, ctxt)!);
    }

    public virtual IMatcher? PrepareActionKeywordValueMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSActionKeywordValue)xP;
        return Factory.CreateRSActionKeywordValueMatcher(PrepareAtomValueMatcher(xppT.Keyword, ctxt)!, PrepareOptionTypeMatcher(true, xppT.NameList.HasValue ? PrepareTypeMatcher(xppT.NameList.Value, ctxt) : null)!);
    }

    public virtual IMatcher? PrepareObjectPrivilegeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSObjectPrivilege)xP;
        return Factory.CreateRSObjectPrivilegeMatcher(PrepareAtomValueMatcher(xppT.Keyword, ctxt)!, PrepareChoiceTypeMatcher((int)xppT.Value.Kind, xppT.Value.Kind == ChoiceKind.Value1 ? PrepareTypeMatcher(xppT.Value.Value1, ctxt) : PrepareTypeMatcher(xppT.Value.Value2, ctxt)));
    }

    public virtual IMatcher? PrepareCollateAttributeMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSCollateAttribute)xP;
        return Factory.CreateRSCollateAttributeMatcher(PrepareAtomValueMatcher(xppT.CasesensitiveOrInsensetive, ctxt)!);
    }

    public virtual IMatcher? PrepareIamRoleClauseMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSIamRoleClause)xP;
        return Factory.CreateRSIamRoleClauseMatcher(PrepareChoiceTypeMatcher((int)xppT.Expression.Kind, xppT.Expression.Kind == ChoiceKind.Value1 ? PrepareAtomValueMatcher(xppT.Expression.Value1, ctxt) : PrepareAtomValueMatcher(xppT.Expression.Value2, ctxt)));
    }

    public virtual IMatcher? PrepareAutoRefreshMaterializedOptionMatcher(ICompound? xP, IPrepareContext ctxt)
    {
        var xppT = (RSAutoRefreshMaterializedOption)xP;
        return Factory.CreateRSAutoRefreshMaterializedOptionMatcher(PrepareAtomValueMatcher(xppT.YesOrNo, ctxt)!);
    }
}
#endregion
