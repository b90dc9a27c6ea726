/*
 * Supplies a table of named groups of RSConstants values by overriding the Setup hook of
 * PgTemplateReader. Setup builds five groups, Keyword, RowFormatOption, Compound, SortkeyOption
 * and UnloadOptionWithKeyword, and returns them. It does not call base.Setup, so the returned
 * table holds only these groups. A constant may sit in more than one group, as the row-format and
 * unload-option values do.
 */
using System.Collections.Generic;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Marks the class so code-coverage tools skip it; its one method is straight-line data
    /// building with no branches.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class RSTemplateReader : PgTemplateReader
    {
        /// <summary>
        /// Builds a new dictionary and new arrays on every call, so a caller that mutates one
        /// result does not affect a later call. Keys use the default string comparer, which is
        /// case-sensitive ordinal, so lookups must match the exact spellings below.
        /// </summary>
        protected override Dictionary<string, int[]> Setup()
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so each group name may be
            // added only once; extending a group means editing its array, not adding a second
            // entry.
            Dictionary<string, int[]> dic = new Dictionary<string, int[]>();
            // The Keyword group lists its members alphabetically by constant name; nothing here
            // enforces that order or rejects duplicates within an array, so a repeated constant
            // would simply appear twice.
            dic.Add("Keyword",
                new[]
                {
                    RSConstants.ActionKeyword,
                    RSConstants.AddOrRemoveKeyword,
                    RSConstants.AllOrDefaultKeyword,
                    RSConstants.AllOrPredicateKeyword,
                    RSConstants.AutoNoneKeyword,
                    RSConstants.CompoundInterleavedKeyword,
                    RSConstants.ContinueExitHandlerKeyword,
                    RSConstants.DataFileFormatKeyword,
                    RSConstants.DataUnitKeyword,
                    RSConstants.DistStyleOptionKeyword,
                    RSConstants.EncodingKeyword,
                    RSConstants.ExplainOrIgnoreKeyword,
                    RSConstants.ForPrivilegeKeyword,
                    RSConstants.FunctionOrFunctionsKeyword,
                    RSConstants.LinesOrFieldsKeyword,
                    RSConstants.ObjectPrivilegeKeyword,
                    RSConstants.OnOffOrTrueFalseKeyword,
                    RSConstants.RestrictedOrUnrestrictedKeyword,
                    RSConstants.SensitiveOrInsensitiveKeyword,
                    RSConstants.SerializableOrSnapshotKeyword,
                    RSConstants.TableOrSchemaKeyword,
                    RSConstants.TableOrTablesKeyword,
                    RSConstants.UnloadOptionKeyword,
                    RSConstants.YesOrNoKeyword
                });
            // RowFormatOption holds the two row-format alternatives; both also appear in Compound
            // below, so a lookup under either key finds them.
            dic.Add("RowFormatOption", new[]
            {
                RSConstants.RowFormatDelimited,
                RSConstants.RowFormatSerde
            });
            // Compound is the largest group and, unlike Keyword, is not sorted. It repeats
            // RowFormatDelimited and RowFormatSerde from RowFormatOption, and the four option
            // forms from UnloadOptionWithKeyword next to UnloadOptionWithKeyword itself, so
            // membership here does not rule out membership of a narrower group.
            dic.Add(
                "Compound",
                new[]
                {
                    RSConstants.AlterDataShareFunctionClause,
                    RSConstants.AlterDataShareSchemaClause,
                    RSConstants.AlterDataShareTableClause,
                    RSConstants.SetIncludenewClause,
                    RSConstants.ConjunctionType,
                    RSConstants.CopyColumnList,
                    RSConstants.CopyFormat,
                    RSConstants.CopyOption,
                    RSConstants.CatalogSchemaAttribute,
                    RSConstants.FromARNAttribute,
                    RSConstants.FromDatashareAttribute,
                    RSConstants.IsolationLevelAttribute,
                    RSConstants.ManagedByClause,
                    RSConstants.SetPublicAccessibleClause,
                    RSConstants.ModelBindingProperty,
                    RSConstants.DistkeyColumnAttribute,
                    RSConstants.EncodeColumnAttribute,
                    RSConstants.GeneratedAsIdentityBody,
                    RSConstants.SortkeyColumnAttribute,
                    RSConstants.RowFormat,
                    RSConstants.RowFormatDelimited,
                    RSConstants.RowFormatSerde,
                    RSConstants.WithSerdeProperties,
                    RSConstants.Location,
                    RSConstants.PartitionedBy,
                    RSConstants.StoredAs,
                    RSConstants.TableProperties,
                    RSConstants.TrailingTableConstraint,
                    RSConstants.UserPasswordOption,
                    RSConstants.AccountPrivilege,
                    RSConstants.NamespacePrivilege,
                    RSConstants.RLSPolicyClause,
                    RSConstants.ViaCatalogOption,
                    RSConstants.ExternalFunctionForPrivilege,
                    RSConstants.KeywordForPrivilege,
                    RSConstants.ForPrivilegeClause,
                    RSConstants.AllOrDefaultPrivilege,
                    RSConstants.ExternalObjectPrivilege,
                    RSConstants.LiteralExprPrivilege,
                    RSConstants.AlterDataSharePrivilege,
                    RSConstants.AlterDefaultPrivilege,
                    RSConstants.AlterTablePrivilege,
                    RSConstants.AlterUserPrivilege,
                    RSConstants.AnalyzePrivilege,
                    RSConstants.CancelPrivilege,
                    RSConstants.ColumnPrivileges,
                    RSConstants.CreateDataSharePrivilege,
                    RSConstants.CreateExternalFunctionPrivilege,
                    RSConstants.CreateFunctionPrivilege,
                    RSConstants.CreateLibraryPrivilege,
                    RSConstants.CreateModelPrivilege,
                    RSConstants.CreateProcedurePrivilege,
                    RSConstants.CreateSchemaPrivilege,
                    RSConstants.CreateViewPrivilege,
                    RSConstants.DropDataSharePrivilege,
                    RSConstants.DropLibraryPrivilege,
                    RSConstants.DropModelPrivilege,
                    RSConstants.DropSchemaPrivilege,
                    RSConstants.TruncateTablePrivilege,
                    RSConstants.VacuumPrivilege,
                    RSConstants.Privileges,
                    RSConstants.RLSPrivilege,
                    RSConstants.RoleListPrivilege,
                    RSConstants.ActionKeywordValue,
                    RSConstants.ObjectPrivilege,
                    RSConstants.CollateAttribute,
                    RSConstants.IamRoleClause,
                    RSConstants.AutoRefreshMaterializedOption,
                    RSConstants.PivotingForClause,
                    RSConstants.PivotingInClause,
                    RSConstants.PivotUnpivotBody,
                    RSConstants.ExternalIdRoleOption,
                    RSConstants.SessionTimeoutRoleOption,
                    RSConstants.SyslogRoleOption,
                    RSConstants.AtAttributeAlias,
                    RSConstants.ContinueOrExitHandler,
                    RSConstants.DataFileInputFormat,
                    RSConstants.DataFileTypeFormat,
                    RSConstants.MergeRemoveDuplicates,
                    RSConstants.NameAndParameters,
                    RSConstants.PartitionLocation,
                    RSConstants.QuotaClause,
                    RSConstants.QuotaSize,
                    RSConstants.QuotaUnlimited,
                    RSConstants.UnloadOptionWithKeyword,
                    RSConstants.EncryptedOption,
                    RSConstants.ManifestOption,
                    RSConstants.ParallelOption,
                    RSConstants.UnloadFormat,
                    RSConstants.UnloadOptionAsLiteralValue
                });
            // SortkeyAuto and SortkeyColumns, unlike the row-format pair, are not repeated in
            // Compound, so they can be reached only through this key.
            dic.Add("SortkeyOption",
                new[]
                {
                    RSConstants.SortkeyAuto,
                    RSConstants.SortkeyColumns
                });
            // A separate entry whose key matches the UnloadOptionWithKeyword constant listed in
            // Compound. It holds four option forms, each also in Compound, and leaves out
            // UnloadFormat, so UnloadFormat is found only under Compound.
            dic.Add("UnloadOptionWithKeyword",
                new[]
                {
                    RSConstants.EncryptedOption,
                    RSConstants.ManifestOption,
                    RSConstants.ParallelOption,
                    RSConstants.UnloadOptionAsLiteralValue
                });
            // Returned as a mutable Dictionary holding mutable arrays; nothing here wraps or
            // copies them.
            return dic;
        }
    }
}
