/*
 * Builds, once per instance, a lookup table that maps node-kind constants from RSConstants to the
 * methods that prepare a matcher for that kind of node. The table is an array of delegates. Each
 * delegate takes an ICompound and an IPrepareContext and returns an IMatcher, so finding the right
 * preparer is a single index by the constant rather than a chain of type tests. The array is
 * stored in the inherited functions member, and the Factory field is set beside it. Every slot
 * that no constant names is left null.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.RS.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Each processor gets its own ASTMatcherFactory. It is assigned in a field initializer,
        /// and C# runs those before the base class constructor and before the constructor body. So
        /// the factory already exists while the table below is being built. Because it is a public,
        /// writable field, code holding the processor can replace it after construction.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();

        /// <summary>
        /// Fills the preparer table in one pass and does nothing else, so lookups work as soon as
        /// construction ends. Each construction allocates a fresh 174-slot array and one delegate
        /// per assignment, 146 in all.
        /// </summary>
        public MatcherProcessor()
        {
            // The length 174 fixes the valid index range at 0 to 173. Every RSConstants value used
            // below must fall in that range; otherwise the assignment throws
            // IndexOutOfRangeException and the constructor fails. Only 146 slots are written here,
            // so at least 28 stay null, and a lookup by an unlisted kind yields null rather than a
            // preparer. If two constants shared a value, the later line would overwrite the
            // earlier one without any error.
            functions = new Func<ICompound, IPrepareContext, IMatcher>[174];
            // Each assignment writes only the slot its constant selects, so order matters only if
            // two constants coincide. Adding a node kind needs one more line here, with an index
            // below the array length. The data share statement and its function, schema, table and
            // include-new clauses come first.
            functions[RSConstants.AlterDataShare] = PrepareAlterDataShareMatcher;
            functions[RSConstants.AlterDataShareFunctionClause] = PrepareAlterDataShareFunctionClauseMatcher;
            functions[RSConstants.AlterDataShareSchemaClause] = PrepareAlterDataShareSchemaClauseMatcher;
            functions[RSConstants.AlterDataShareTableClause] = PrepareAlterDataShareTableClauseMatcher;
            functions[RSConstants.SetIncludenewClause] = PrepareSetIncludenewClauseMatcher;
            // Table alteration forms each get their own slot, so a partition change, a dist key
            // change or a sort key change reaches a distinct preparer chosen only by the node's
            // constant.
            functions[RSConstants.AlterAddPartition] = PrepareAlterAddPartitionMatcher;
            functions[RSConstants.AlterColumnEncode] = PrepareAlterColumnEncodeMatcher;
            functions[RSConstants.AlterDistKey] = PrepareAlterDistKeyMatcher;
            functions[RSConstants.AlterDiststyle] = PrepareAlterDiststyleMatcher;
            functions[RSConstants.AlterDropPartition] = PrepareAlterDropPartitionMatcher;
            functions[RSConstants.AlterEncodeAuto] = PrepareAlterEncodeAutoMatcher;
            functions[RSConstants.AlterMaskingForDatashares] = PrepareAlterMaskingForDatasharesMatcher;
            functions[RSConstants.AlterPartitionSetLocation] = PrepareAlterPartitionSetLocationMatcher;
            functions[RSConstants.AlterRowLevelSecurity] = PrepareAlterRowLevelSecurityMatcher;
            functions[RSConstants.AlterSetFileFormat] = PrepareAlterSetFileFormatMatcher;
            functions[RSConstants.AlterSetLocation] = PrepareAlterSetLocationMatcher;
            functions[RSConstants.AlterSetTableProperties] = PrepareAlterSetTablePropertiesMatcher;
            functions[RSConstants.AlterSortkey] = PrepareAlterSortkeyMatcher;
            functions[RSConstants.ConjunctionType] = PrepareConjunctionTypeMatcher;
            functions[RSConstants.ForDataShares] = PrepareForDataSharesMatcher;
            // A worked example of the dispatch: given a node whose kind equals
            // RSConstants.CopyOption, indexing functions at that value returns the delegate for
            // PrepareCopyOptionMatcher. Calling it with the node and a prepare context produces
            // that node's IMatcher.
            functions[RSConstants.CopyColumnList] = PrepareCopyColumnListMatcher;
            functions[RSConstants.CopyFormat] = PrepareCopyFormatMatcher;
            functions[RSConstants.CopyFromLocation] = PrepareCopyFromLocationMatcher;
            functions[RSConstants.CopyOption] = PrepareCopyOptionMatcher;
            functions[RSConstants.CatalogSchemaAttribute] = PrepareCatalogSchemaAttributeMatcher;
            functions[RSConstants.FromARNAttribute] = PrepareFromARNAttributeMatcher;
            functions[RSConstants.FromDatashareAttribute] = PrepareFromDatashareAttributeMatcher;
            functions[RSConstants.IsolationLevelAttribute] = PrepareIsolationLevelAttributeMatcher;
            functions[RSConstants.CreateDataShare] = PrepareCreateDataShareMatcher;
            functions[RSConstants.ManagedByClause] = PrepareManagedByClauseMatcher;
            functions[RSConstants.SetPublicAccessibleClause] = PrepareSetPublicAccessibleClauseMatcher;
            // The whole external function statement and its start are registered as two kinds, so
            // each reaches its own preparer rather than one method handling both.
            functions[RSConstants.CreateExternalFunction] = PrepareCreateExternalFunctionMatcher;
            functions[RSConstants.CreateExternalFunctionStart] = PrepareCreateExternalFunctionStartMatcher;
            functions[RSConstants.LambdaClause] = PrepareLambdaClauseMatcher;
            functions[RSConstants.MaxBatchRowsClause] = PrepareMaxBatchRowsClauseMatcher;
            functions[RSConstants.MaxBatchSizeClause] = PrepareMaxBatchSizeClauseMatcher;
            functions[RSConstants.RetryTimeoutClause] = PrepareRetryTimeoutClauseMatcher;
            functions[RSConstants.SageMakerClause] = PrepareSageMakerClauseMatcher;
            functions[RSConstants.MlFuncLanguageName] = PrepareMlFuncLanguageNameMatcher;
            functions[RSConstants.ModelBindingProperty] = PrepareModelBindingPropertyMatcher;
            functions[RSConstants.ModelBindingRoutineBody] = PrepareModelBindingRoutineBodyMatcher;
            // These column-level attributes are keyed separately from the table-level
            // DistkeyOption, DistStyleOption, EncodeTableOption and sort key entries registered
            // later. As a result, the same keyword can be prepared differently depending on which
            // node kind carries it.
            functions[RSConstants.DistkeyColumnAttribute] = PrepareDistkeyColumnAttributeMatcher;
            functions[RSConstants.EncodeColumnAttribute] = PrepareEncodeColumnAttributeMatcher;
            functions[RSConstants.GeneratedAsIdentityBody] = PrepareGeneratedAsIdentityBodyMatcher;
            functions[RSConstants.SortkeyColumnAttribute] = PrepareSortkeyColumnAttributeMatcher;
            // Row format has a general entry plus delimited and serde forms. Each form is reached
            // by its own constant, and serde properties have a slot of their own as well.
            functions[RSConstants.RowFormat] = PrepareRowFormatMatcher;
            functions[RSConstants.RowFormatDelimited] = PrepareRowFormatDelimitedMatcher;
            functions[RSConstants.RowFormatSerde] = PrepareRowFormatSerdeMatcher;
            functions[RSConstants.WithSerdeProperties] = PrepareWithSerdePropertiesMatcher;
            functions[RSConstants.Location] = PrepareLocationMatcher;
            functions[RSConstants.PartitionedBy] = PreparePartitionedByMatcher;
            functions[RSConstants.StoredAs] = PrepareStoredAsMatcher;
            functions[RSConstants.TableProperties] = PrepareTablePropertiesMatcher;
            functions[RSConstants.AsSelectTableContent] = PrepareAsSelectTableContentMatcher;
            functions[RSConstants.TableElementListWithTrailingConstraints] = PrepareTableElementListWithTrailingConstraintsMatcher;
            functions[RSConstants.TrailingTableConstraint] = PrepareTrailingTableConstraintMatcher;
            functions[RSConstants.EncodeTableOption] = PrepareEncodeTableOptionMatcher;
            functions[RSConstants.UserPasswordOption] = PrepareUserPasswordOptionMatcher;
            functions[RSConstants.ViewWith] = PrepareViewWithMatcher;
            // The privilege entries run from here to RoleListPrivilege. Each privilege node kind
            // has its own slot, from account and namespace privileges through per-statement ones
            // such as analyze, cancel and vacuum.
            functions[RSConstants.AccountPrivilege] = PrepareAccountPrivilegeMatcher;
            functions[RSConstants.NamespacePrivilege] = PrepareNamespacePrivilegeMatcher;
            functions[RSConstants.RLSPolicyClause] = PrepareRLSPolicyClauseMatcher;
            functions[RSConstants.ViaCatalogOption] = PrepareViaCatalogOptionMatcher;
            functions[RSConstants.ExternalFunctionForPrivilege] = PrepareExternalFunctionForPrivilegeMatcher;
            functions[RSConstants.KeywordForPrivilege] = PrepareKeywordForPrivilegeMatcher;
            functions[RSConstants.ForPrivilegeClause] = PrepareForPrivilegeClauseMatcher;
            functions[RSConstants.AllOrDefaultPrivilege] = PrepareAllOrDefaultPrivilegeMatcher;
            functions[RSConstants.ExternalObjectPrivilege] = PrepareExternalObjectPrivilegeMatcher;
            functions[RSConstants.LiteralExprPrivilege] = PrepareLiteralExprPrivilegeMatcher;
            functions[RSConstants.AlterDataSharePrivilege] = PrepareAlterDataSharePrivilegeMatcher;
            functions[RSConstants.AlterDefaultPrivilege] = PrepareAlterDefaultPrivilegeMatcher;
            functions[RSConstants.AlterTablePrivilege] = PrepareAlterTablePrivilegeMatcher;
            functions[RSConstants.AlterUserPrivilege] = PrepareAlterUserPrivilegeMatcher;
            functions[RSConstants.AnalyzePrivilege] = PrepareAnalyzePrivilegeMatcher;
            functions[RSConstants.CancelPrivilege] = PrepareCancelPrivilegeMatcher;
            functions[RSConstants.ColumnPrivileges] = PrepareColumnPrivilegesMatcher;
            functions[RSConstants.CreateDataSharePrivilege] = PrepareCreateDataSharePrivilegeMatcher;
            functions[RSConstants.CreateExternalFunctionPrivilege] = PrepareCreateExternalFunctionPrivilegeMatcher;
            functions[RSConstants.CreateFunctionPrivilege] = PrepareCreateFunctionPrivilegeMatcher;
            functions[RSConstants.CreateLibraryPrivilege] = PrepareCreateLibraryPrivilegeMatcher;
            functions[RSConstants.CreateModelPrivilege] = PrepareCreateModelPrivilegeMatcher;
            functions[RSConstants.CreateProcedurePrivilege] = PrepareCreateProcedurePrivilegeMatcher;
            functions[RSConstants.CreateSchemaPrivilege] = PrepareCreateSchemaPrivilegeMatcher;
            functions[RSConstants.CreateViewPrivilege] = PrepareCreateViewPrivilegeMatcher;
            functions[RSConstants.DropDataSharePrivilege] = PrepareDropDataSharePrivilegeMatcher;
            functions[RSConstants.DropLibraryPrivilege] = PrepareDropLibraryPrivilegeMatcher;
            functions[RSConstants.DropModelPrivilege] = PrepareDropModelPrivilegeMatcher;
            functions[RSConstants.DropSchemaPrivilege] = PrepareDropSchemaPrivilegeMatcher;
            functions[RSConstants.TruncateTablePrivilege] = PrepareTruncateTablePrivilegeMatcher;
            functions[RSConstants.VacuumPrivilege] = PrepareVacuumPrivilegeMatcher;
            functions[RSConstants.Privileges] = PreparePrivilegesMatcher;
            functions[RSConstants.RLSPrivilege] = PrepareRLSPrivilegeMatcher;
            functions[RSConstants.RoleListPrivilege] = PrepareRoleListPrivilegeMatcher;
            // ActionKeywordValue and ObjectPrivilege follow the privilege list. Their placement
            // carries no meaning, since each line writes only its own slot.
            functions[RSConstants.ActionKeywordValue] = PrepareActionKeywordValueMatcher;
            functions[RSConstants.ObjectPrivilege] = PrepareObjectPrivilegeMatcher;
            functions[RSConstants.CollateAttribute] = PrepareCollateAttributeMatcher;
            functions[RSConstants.IamRoleClause] = PrepareIamRoleClauseMatcher;
            functions[RSConstants.AutoRefreshMaterializedOption] = PrepareAutoRefreshMaterializedOptionMatcher;
            // Pivot and unpivot queries are split into query, body, FOR clause, IN clause and
            // object clause kinds, so each of those nodes is dispatched on its own constant.
            functions[RSConstants.PivotingForClause] = PreparePivotingForClauseMatcher;
            functions[RSConstants.PivotingInClause] = PreparePivotingInClauseMatcher;
            functions[RSConstants.PivotUnpivotBody] = PreparePivotUnpivotBodyMatcher;
            functions[RSConstants.PivotUnPivotQuery] = PreparePivotUnPivotQueryMatcher;
            functions[RSConstants.UnpivotObjectClause] = PrepareUnpivotObjectClauseMatcher;
            // Role options get one slot per option kind, plus one for the WITH wrapper that holds
            // them.
            functions[RSConstants.ExternalIdRoleOption] = PrepareExternalIdRoleOptionMatcher;
            functions[RSConstants.SessionTimeoutRoleOption] = PrepareSessionTimeoutRoleOptionMatcher;
            functions[RSConstants.SyslogRoleOption] = PrepareSyslogRoleOptionMatcher;
            functions[RSConstants.WithRoleOption] = PrepareWithRoleOptionMatcher;
            // From here the entries cover statements, functions and expressions that share no
            // common clause, such as analyze, merge, drop schema, cancel, show procedure, top and
            // sysdate. Each one still needs an in-range constant.
            functions[RSConstants.AllKeywordExpr] = PrepareAllKeywordExprMatcher;
            functions[RSConstants.AnalyzeStatement] = PrepareAnalyzeStatementMatcher;
            functions[RSConstants.ApproximateCountFunction] = PrepareApproximateCountFunctionMatcher;
            functions[RSConstants.ApproximatePercentileDiscFunction] = PrepareApproximatePercentileDiscFunctionMatcher;
            functions[RSConstants.AtAttributeAlias] = PrepareAtAttributeAliasMatcher;
            functions[RSConstants.BackUpOption] = PrepareBackUpOptionMatcher;
            functions[RSConstants.CancelCommand] = PrepareCancelCommandMatcher;
            functions[RSConstants.ContinueOrExitHandler] = PrepareContinueOrExitHandlerMatcher;
            functions[RSConstants.CreateIdentityProvider] = PrepareCreateIdentityProviderMatcher;
            functions[RSConstants.DataFileInputFormat] = PrepareDataFileInputFormatMatcher;
            functions[RSConstants.DataFileTypeFormat] = PrepareDataFileTypeFormatMatcher;
            functions[RSConstants.DistkeyOption] = PrepareDistkeyOptionMatcher;
            functions[RSConstants.DistStyleOption] = PrepareDistStyleOptionMatcher;
            functions[RSConstants.DropSchema] = PrepareDropSchemaMatcher;
            functions[RSConstants.MergeRemoveDuplicates] = PrepareMergeRemoveDuplicatesMatcher;
            functions[RSConstants.MergeStatement] = PrepareMergeStatementMatcher;
            functions[RSConstants.NameAndParameters] = PrepareNameAndParametersMatcher;
            functions[RSConstants.NonAtomic] = PrepareNonAtomicMatcher;
            functions[RSConstants.ObjectTransformFunction] = PrepareObjectTransformFunctionMatcher;
            functions[RSConstants.PartitionLocation] = PreparePartitionLocationMatcher;
            functions[RSConstants.PriorColumnExpr] = PreparePriorColumnExprMatcher;
            // The quota clause and the size and unlimited nodes get three separate slots, so each
            // is prepared on its own kind.
            functions[RSConstants.QuotaClause] = PrepareQuotaClauseMatcher;
            functions[RSConstants.QuotaSize] = PrepareQuotaSizeMatcher;
            functions[RSConstants.QuotaUnlimited] = PrepareQuotaUnlimitedMatcher;
            functions[RSConstants.SelectBody] = PrepareSelectBodyMatcher;
            functions[RSConstants.ShowProcedure] = PrepareShowProcedureMatcher;
            functions[RSConstants.SortkeyAuto] = PrepareSortkeyAutoMatcher;
            functions[RSConstants.SortkeyColumns] = PrepareSortkeyColumnsMatcher;
            functions[RSConstants.Stat] = PrepareStatMatcher;
            functions[RSConstants.SysdateFunction] = PrepareSysdateFunctionMatcher;
            functions[RSConstants.TopClause] = PrepareTopClauseMatcher;
            // Encrypted, manifest and parallel options each get a slot. Unload settings use
            // separate kinds for literal-valued options and keyword options, so each shape reaches
            // its own preparer.
            functions[RSConstants.EncryptedOption] = PrepareEncryptedOptionMatcher;
            functions[RSConstants.ManifestOption] = PrepareManifestOptionMatcher;
            functions[RSConstants.ParallelOption] = PrepareParallelOptionMatcher;
            functions[RSConstants.PartitionBy] = PreparePartitionByMatcher;
            functions[RSConstants.Unload] = PrepareUnloadMatcher;
            functions[RSConstants.UnloadFormat] = PrepareUnloadFormatMatcher;
            functions[RSConstants.UnloadOptionAsLiteralValue] = PrepareUnloadOptionAsLiteralValueMatcher;
            functions[RSConstants.UnloadOptionWithKeyword] = PrepareUnloadOptionWithKeywordMatcher;
        }

    }

}
