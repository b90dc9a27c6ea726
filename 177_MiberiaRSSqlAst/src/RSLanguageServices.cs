/*
 * Describes the RSSql dialect to a shared language-services framework: its name, comment markers,
 * the characters that end a line, a node-type table and its pretty-printer hooks.
 * CreateLanguageSetup builds that table as parallel structures: compound sets, a flat descendants
 * list, a name array and a name-to-index map. It hands them back through an out parameter as a
 * LanguageSetup whose parent is the Pg language services instance. The static constructor creates
 * the single Instance and then runs Init, so that registration happens once per type load. The
 * name array, the map and the leading one-tag sets all share one order and must stay aligned.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.RS.Sql.Tools.PrettyPrinter;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Miberia.RS.Sql.Ast
{
    public partial class RSLanguageServices : LanguageServices
    {
        /// <summary>
        /// An expression-bodied override, so the literal "RSSql" is returned fresh on every read
        /// rather than stored. Changing it changes the dialect name that the base class gets from
        /// this object.
        /// </summary>
        protected override string InitName => "RSSql";

        /// <summary>
        /// Supplies the markers that start a comment running to the end of the line. The result is
        /// an immutable array, so callers cannot add markers later. Another marker would be added
        /// here as a further argument to ImmutableArray.Create.
        /// </summary>
        protected override ImmutableArray<string> InitLineCommentMarks()
        {
            // One element only: the double hyphen that SQL uses for single-line comments.
            return ImmutableArray.Create("--");
        }

        /// <summary>
        /// Each tuple pairs an opening marker with its closing marker for comments that may span
        /// several lines. The array here holds exactly one pair.
        /// </summary>
        protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
        {
            // The single pair is the slash-star form that SQL shares with C-like languages. The
            // first item opens the comment and the second closes it.
            return ImmutableArray.Create(("/*", "*/"));
        }

        /// <summary>
        /// Returns three unnamed strings. The first two repeat the double-hyphen line-comment mark
        /// used above, and the third is null, so any consumer of this tuple has to accept a null in
        /// that position.
        /// </summary>
        protected override (string, string, string) InitCommentedAstMarks()
        {
            return ("--", "--", null);
        }

        /// <summary>
        /// Builds a new finder on every call instead of caching one. It is configured only with
        /// constants, so every call yields an equivalent object.
        /// </summary>
        protected override Common.Text.EolFinder CreateEolFinder()
        {
            // Both leading flags are true. Besides carriage return and line feed, the list
            // includes U+0085 (next line), U+2028 (line separator) and U+2029 (paragraph
            // separator), so text using any of the Unicode line-break characters is split into
            // lines as well.
            return new Common.Text.EolFinder(true, true, '\r', '\n', '\u0085', '\u2028', '\u2029');
        }

        /// <summary>
        /// Builds the RSSql node-type tables, writes them into the caller's variable through the
        /// out parameter, then returns a reference to that same variable. C# treats out parameters
        /// as implicitly scoped, and UnscopedRef is what allows a ref to setup to leave the method.
        /// The caller therefore gets both the assignment and an alias to it. The tables are
        /// parallel: an index into namesArray, a compoundMap value and a position in the first
        /// block of compoundSets all denote the same node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static ref LanguageSetup CreateLanguageSetup([System.Diagnostics.CodeAnalysis.UnscopedRef] out LanguageSetup setup)
        {
            #region Compound sets must be sorted by tags
            // Holds 177 sets. The first 146 each wrap one tag, in exactly the order of namesArray,
            // so set k, namesArray[k] and compoundMap value k name the same node; for k = 133 all
            // three mean SortkeyAuto. Next come 28 one-tag sets for keyword, operator and
            // punctuator tags, ActionKeyword through YesOrNoKeyword. The final three sets each
            // group several tags. Their members also appear alone earlier, so one tag can belong
            // to more than one set, as RowFormatDelimited does in three.
            var compoundSets = new[]
            {
                new[]
                {
                    RSTaggedConstants.AlterDataShare
                },
                new[]
                {
                    RSTaggedConstants.AlterDataShareFunctionClause
                },
                new[]
                {
                    RSTaggedConstants.AlterDataShareSchemaClause
                },
                new[]
                {
                    RSTaggedConstants.AlterDataShareTableClause
                },
                new[]
                {
                    RSTaggedConstants.SetIncludenewClause
                },
                new[]
                {
                    RSTaggedConstants.AlterAddPartition
                },
                new[]
                {
                    RSTaggedConstants.AlterColumnEncode
                },
                new[]
                {
                    RSTaggedConstants.AlterDistKey
                },
                new[]
                {
                    RSTaggedConstants.AlterDiststyle
                },
                new[]
                {
                    RSTaggedConstants.AlterDropPartition
                },
                new[]
                {
                    RSTaggedConstants.AlterEncodeAuto
                },
                new[]
                {
                    RSTaggedConstants.AlterMaskingForDatashares
                },
                new[]
                {
                    RSTaggedConstants.AlterPartitionSetLocation
                },
                new[]
                {
                    RSTaggedConstants.AlterRowLevelSecurity
                },
                new[]
                {
                    RSTaggedConstants.AlterSetFileFormat
                },
                new[]
                {
                    RSTaggedConstants.AlterSetLocation
                },
                new[]
                {
                    RSTaggedConstants.AlterSetTableProperties
                },
                new[]
                {
                    RSTaggedConstants.AlterSortkey
                },
                new[]
                {
                    RSTaggedConstants.ConjunctionType
                },
                new[]
                {
                    RSTaggedConstants.ForDataShares
                },
                new[]
                {
                    RSTaggedConstants.CopyColumnList
                },
                new[]
                {
                    RSTaggedConstants.CopyFormat
                },
                new[]
                {
                    RSTaggedConstants.CopyFromLocation
                },
                new[]
                {
                    RSTaggedConstants.CopyOption
                },
                new[]
                {
                    RSTaggedConstants.CatalogSchemaAttribute
                },
                new[]
                {
                    RSTaggedConstants.FromARNAttribute
                },
                new[]
                {
                    RSTaggedConstants.FromDatashareAttribute
                },
                new[]
                {
                    RSTaggedConstants.IsolationLevelAttribute
                },
                new[]
                {
                    RSTaggedConstants.CreateDataShare
                },
                new[]
                {
                    RSTaggedConstants.ManagedByClause
                },
                new[]
                {
                    RSTaggedConstants.SetPublicAccessibleClause
                },
                new[] { RSTaggedConstants.CreateExternalFunction },
                new[] { RSTaggedConstants.CreateExternalFunctionStart},
                new[]
                {
                    RSTaggedConstants.LambdaClause
                },
                new[]
                {
                    RSTaggedConstants.MaxBatchRowsClause
                },
                new[]
                {
                    RSTaggedConstants.MaxBatchSizeClause
                },
                new[]
                {
                    RSTaggedConstants.RetryTimeoutClause
                },
                new[]
                {
                    RSTaggedConstants.SageMakerClause
                },
                new[]
                {
                    RSTaggedConstants.MlFuncLanguageName
                },
                new[]
                {
                    RSTaggedConstants.ModelBindingProperty
                },
                new[]
                {
                    RSTaggedConstants.ModelBindingRoutineBody
                },
                new[]
                {
                    RSTaggedConstants.DistkeyColumnAttribute
                },
                new[]
                {
                    RSTaggedConstants.EncodeColumnAttribute
                },
                new[]
                {
                    RSTaggedConstants.GeneratedAsIdentityBody
                },
                new[]
                {
                    RSTaggedConstants.SortkeyColumnAttribute
                },
                new[]
                {
                    RSTaggedConstants.RowFormat
                },
                new[]
                {
                    RSTaggedConstants.RowFormatDelimited
                },
                new[]
                {
                    RSTaggedConstants.RowFormatSerde
                },
                new[]
                {
                    RSTaggedConstants.WithSerdeProperties
                },
                new[]
                {
                    RSTaggedConstants.Location
                },
                new[]
                {
                    RSTaggedConstants.PartitionedBy
                },
                new[]
                {
                    RSTaggedConstants.StoredAs
                },
                new[]
                {
                    RSTaggedConstants.TableProperties
                },
                new[]
                {
                    RSTaggedConstants.AsSelectTableContent
                },
                new[]
                {
                    RSTaggedConstants.TableElementListWithTrailingConstraints
                },
                new[]
                {
                    RSTaggedConstants.TrailingTableConstraint
                },
                new[]
                {
                    RSTaggedConstants.EncodeTableOption
                },
                new[]
                {
                    RSTaggedConstants.UserPasswordOption
                },
                new[]
                {
                    RSTaggedConstants.ViewWith
                },
                new[]
                {
                    RSTaggedConstants.AccountPrivilege
                },
                new[]
                {
                    RSTaggedConstants.NamespacePrivilege
                },
                new[]
                {
                    RSTaggedConstants.RLSPolicyClause
                },
                new[]
                {
                    RSTaggedConstants.ViaCatalogOption
                },
                new[]
                {
                    RSTaggedConstants.ExternalFunctionForPrivilege
                },
                new[]
                {
                    RSTaggedConstants.KeywordForPrivilege
                },
                new[]
                {
                    RSTaggedConstants.ForPrivilegeClause
                },
                new[]
                {
                    RSTaggedConstants.AllOrDefaultPrivilege
                },
                new[]
                {
                    RSTaggedConstants.ExternalObjectPrivilege
                },
                new[]
                {
                    RSTaggedConstants.LiteralExprPrivilege
                },
                new[]
                {
                    RSTaggedConstants.AlterDataSharePrivilege
                },
                new[]
                {
                    RSTaggedConstants.AlterDefaultPrivilege
                },
                new[]
                {
                    RSTaggedConstants.AlterTablePrivilege
                },
                new[]
                {
                    RSTaggedConstants.AlterUserPrivilege
                },
                new[]
                {
                    RSTaggedConstants.AnalyzePrivilege
                },
                new[]
                {
                    RSTaggedConstants.CancelPrivilege
                },
                new[]
                {
                    RSTaggedConstants.ColumnPrivileges
                },
                new[]
                {
                    RSTaggedConstants.CreateDataSharePrivilege
                },
                new[]
                {
                    RSTaggedConstants.CreateExternalFunctionPrivilege
                },
                new[]
                {
                    RSTaggedConstants.CreateFunctionPrivilege
                },
                new[]
                {
                    RSTaggedConstants.CreateLibraryPrivilege
                },
                new[]
                {
                    RSTaggedConstants.CreateModelPrivilege
                },
                new[]
                {
                    RSTaggedConstants.CreateProcedurePrivilege
                },
                new[]
                {
                    RSTaggedConstants.CreateSchemaPrivilege
                },
                new[]
                {
                    RSTaggedConstants.CreateViewPrivilege
                },
                new[]
                {
                    RSTaggedConstants.DropDataSharePrivilege
                },
                new[]
                {
                    RSTaggedConstants.DropLibraryPrivilege
                },
                new[]
                {
                    RSTaggedConstants.DropModelPrivilege
                },
                new[]
                {
                    RSTaggedConstants.DropSchemaPrivilege
                },
                new[]
                {
                    RSTaggedConstants.TruncateTablePrivilege
                },
                new[]
                {
                    RSTaggedConstants.VacuumPrivilege
                },
                new[]
                {
                    RSTaggedConstants.Privileges
                },
                new[]
                {
                    RSTaggedConstants.RLSPrivilege
                },
                new[]
                {
                    RSTaggedConstants.RoleListPrivilege
                },
                new[]
                {
                    RSTaggedConstants.ActionKeywordValue
                },
                new[]
                {
                    RSTaggedConstants.ObjectPrivilege
                },

                new[]
                {
                    RSTaggedConstants.CollateAttribute
                },
                new[]
                {
                    RSTaggedConstants.IamRoleClause
                },
                new[]
                {
                    RSTaggedConstants.AutoRefreshMaterializedOption
                },
                new[]
                {
                    RSTaggedConstants.PivotingForClause
                },
                new[]
                {
                    RSTaggedConstants.PivotingInClause
                },
                new[]
                {
                    RSTaggedConstants.PivotUnpivotBody,
                },
                new[]
                {
                    RSTaggedConstants.PivotUnPivotQuery
                },
                new[]
                {
                    RSTaggedConstants.UnpivotObjectClause
                },
                new[]
                {
                    RSTaggedConstants.ExternalIdRoleOption,
                },
                new[]
                {
                    RSTaggedConstants.SessionTimeoutRoleOption,
                },
                new[]
                {
                    RSTaggedConstants.SyslogRoleOption,
                },
                new[]
                {
                    RSTaggedConstants.WithRoleOption,
                },
                new[]
                {
                    RSTaggedConstants.AllKeywordExpr
                },
                new[]
                {
                    RSTaggedConstants.AnalyzeStatement
                },
                new[]
                {
                    RSTaggedConstants.ApproximateCountFunction
                },
                new[]
                {
                    RSTaggedConstants.ApproximatePercentileDiscFunction
                },
                new[]
                {
                    RSTaggedConstants.AtAttributeAlias
                },
                new[]
                {
                    RSTaggedConstants.BackUpOption
                },
                new[]
                {
                    RSTaggedConstants.CancelCommand
                },
                new[]
                {
                    RSTaggedConstants.ContinueOrExitHandler
                },
                new[]
                {
                    RSTaggedConstants.CreateIdentityProvider,
                },
                new[]
                {
                    RSTaggedConstants.DataFileInputFormat
                },
                new[]
                {
                    RSTaggedConstants.DataFileTypeFormat
                },
                new[]
                {
                    RSTaggedConstants.DistkeyOption
                },
                new[]
                {
                    RSTaggedConstants.DistStyleOption
                },
                new[]
                {
                    RSTaggedConstants.DropSchema
                },
                new[]
                {
                    RSTaggedConstants.MergeRemoveDuplicates
                },
                new[]
                {
                    RSTaggedConstants.MergeStatement
                },
                new[]
                {
                    RSTaggedConstants.NameAndParameters
                },
                new[]
                {
                    RSTaggedConstants.NonAtomic
                },
                new[]
                {
                    RSTaggedConstants.ObjectTransformFunction
                },
                new[]
                {
                    RSTaggedConstants.PartitionLocation
                },
                new[]
                {
                    RSTaggedConstants.PriorColumnExpr
                },
                new[]
                {
                    RSTaggedConstants.QuotaClause
                },
                new[]
                {
                    RSTaggedConstants.QuotaSize
                },
                new[]
                {
                    RSTaggedConstants.QuotaUnlimited
                },
                new[]
                {
                    RSTaggedConstants.SelectBody
                },
                new[]
                {
                    RSTaggedConstants.ShowProcedure
                },
                new[]
                {
                    RSTaggedConstants.SortkeyAuto
                },
                new[]
                {
                    RSTaggedConstants.SortkeyColumns
                },
                new[]
                {
                    RSTaggedConstants.Stat
                },
                new[]
                {
                    RSTaggedConstants.SysdateFunction
                },
                new[]
                {
                    RSTaggedConstants.TopClause
                },
                new[] {

                    RSTaggedConstants.EncryptedOption
                },
                new[] {
                    RSTaggedConstants.ManifestOption
                },
                new[] {
                    RSTaggedConstants.ParallelOption
                },
                new[]
                {
                    RSTaggedConstants.PartitionBy
                },
                new[]
                {
                    RSTaggedConstants.Unload
                },
                new[] {
                    RSTaggedConstants.UnloadFormat
                },
                new[] {
                    RSTaggedConstants.UnloadOptionAsLiteralValue
                },
                new[] {
                    RSTaggedConstants.UnloadOptionWithKeyword
                },
                new[]
                {
                    RSTaggedConstants.ActionKeyword
                },
                new[]
                {
                    RSTaggedConstants.AddOrRemoveKeyword
                },
                new[] { RSTaggedConstants.AllOrDefaultKeyword },
                new[]
                {
                    RSTaggedConstants.AllOrPredicateKeyword
                },
                new[]
                {
                    RSTaggedConstants.AutoNoneKeyword
                },
                new[]
                {
                    RSTaggedConstants.CompoundInterleavedKeyword
                },
                new[]
                {
                    RSTaggedConstants.ContinueExitHandlerKeyword
                },
                new[] { RSTaggedConstants.DataFileFormatKeyword },
                new[] { RSTaggedConstants.DataUnitKeyword },
                new[] {
                    RSTaggedConstants.DistStyleOptionKeyword
                },
                new[]
                {
                    RSTaggedConstants.EncodingKeyword
                },
                new[] {
                    RSTaggedConstants.ExplainOrIgnoreKeyword
                },
                new[] {
                    RSTaggedConstants.ForPrivilegeKeyword
                },
                new[] {
                    RSTaggedConstants.FunctionOrFunctionsKeyword
                },
                new[]
                {
                    RSTaggedConstants.Keyword
                },
                new[] {
                    RSTaggedConstants.LinesOrFieldsKeyword
                },
                new[] {
                    RSTaggedConstants.ObjectPrivilegeKeyword
                },
                new[] {
                    RSTaggedConstants.OnOffOrTrueFalseKeyword
                },
                new[] {

                    RSTaggedConstants.Operator
                },
                new[] {

                    RSTaggedConstants.Punctuator
                },
                new[] { RSTaggedConstants.RestrictedOrUnrestrictedKeyword },
                new[] { RSTaggedConstants.SensitiveOrInsensitiveKeyword },
                new[] { RSTaggedConstants.SerializableOrSnapshotKeyword },
                new[] { RSTaggedConstants.TableOrSchemaKeyword },
                new[] { RSTaggedConstants.TableOrTablesKeyword },
                new[] { RSTaggedConstants.TypeAliasKeyword },
                new[]
                {
                    RSTaggedConstants.UnloadOptionKeyword
                },
                new[] { RSTaggedConstants.YesOrNoKeyword },

                new[] { RSTaggedConstants.RowFormatDelimited, RSTaggedConstants.RowFormatSerde },
                new[]
                {
                    RSTaggedConstants.AlterDataShareFunctionClause,
                    RSTaggedConstants.AlterDataShareSchemaClause,
                    RSTaggedConstants.AlterDataShareTableClause,
                    RSTaggedConstants.SetIncludenewClause,
                    RSTaggedConstants.ConjunctionType,
                    RSTaggedConstants.CopyColumnList,
                    RSTaggedConstants.CopyFormat,
                    RSTaggedConstants.CopyOption,
                    RSTaggedConstants.CatalogSchemaAttribute,
                    RSTaggedConstants.FromARNAttribute,
                    RSTaggedConstants.FromDatashareAttribute,
                    RSTaggedConstants.IsolationLevelAttribute,
                    RSTaggedConstants.ManagedByClause,
                    RSTaggedConstants.SetPublicAccessibleClause,
                    RSTaggedConstants.ModelBindingProperty,
                    RSTaggedConstants.DistkeyColumnAttribute,
                    RSTaggedConstants.EncodeColumnAttribute,
                    RSTaggedConstants.GeneratedAsIdentityBody,
                    RSTaggedConstants.SortkeyColumnAttribute,
                    RSTaggedConstants.RowFormat,
                    RSTaggedConstants.RowFormatDelimited,
                    RSTaggedConstants.RowFormatSerde,
                    RSTaggedConstants.WithSerdeProperties,
                    RSTaggedConstants.Location,
                    RSTaggedConstants.PartitionedBy,
                    RSTaggedConstants.StoredAs,
                    RSTaggedConstants.TableProperties,
                    RSTaggedConstants.TrailingTableConstraint,
                    RSTaggedConstants.UserPasswordOption,
                    RSTaggedConstants.AccountPrivilege,
                    RSTaggedConstants.NamespacePrivilege,
                    RSTaggedConstants.RLSPolicyClause,
                    RSTaggedConstants.ViaCatalogOption,
                    RSTaggedConstants.ExternalFunctionForPrivilege,
                    RSTaggedConstants.KeywordForPrivilege,
                    RSTaggedConstants.ForPrivilegeClause,
                    RSTaggedConstants.AllOrDefaultPrivilege,
                    RSTaggedConstants.ExternalObjectPrivilege,
                    RSTaggedConstants.LiteralExprPrivilege,
                    RSTaggedConstants.AlterDataSharePrivilege,
                    RSTaggedConstants.AlterDefaultPrivilege,
                    RSTaggedConstants.AlterTablePrivilege,
                    RSTaggedConstants.AlterUserPrivilege,
                    RSTaggedConstants.AnalyzePrivilege,
                    RSTaggedConstants.CancelPrivilege,
                    RSTaggedConstants.ColumnPrivileges,
                    RSTaggedConstants.CreateDataSharePrivilege,
                    RSTaggedConstants.CreateExternalFunctionPrivilege,
                    RSTaggedConstants.CreateFunctionPrivilege,
                    RSTaggedConstants.CreateLibraryPrivilege,
                    RSTaggedConstants.CreateModelPrivilege,
                    RSTaggedConstants.CreateProcedurePrivilege,
                    RSTaggedConstants.CreateSchemaPrivilege,
                    RSTaggedConstants.CreateViewPrivilege,
                    RSTaggedConstants.DropDataSharePrivilege,
                    RSTaggedConstants.DropLibraryPrivilege,
                    RSTaggedConstants.DropModelPrivilege,
                    RSTaggedConstants.DropSchemaPrivilege,
                    RSTaggedConstants.TruncateTablePrivilege,
                    RSTaggedConstants.VacuumPrivilege,
                    RSTaggedConstants.Privileges,
                    RSTaggedConstants.RLSPrivilege,
                    RSTaggedConstants.RoleListPrivilege,
                    RSTaggedConstants.ActionKeywordValue,
                    RSTaggedConstants.ObjectPrivilege,
                    RSTaggedConstants.CollateAttribute,
                    RSTaggedConstants.IamRoleClause,
                    RSTaggedConstants.AutoRefreshMaterializedOption,
                    RSTaggedConstants.PivotingForClause,
                    RSTaggedConstants.PivotingInClause,
                    RSTaggedConstants.PivotUnpivotBody,
                    RSTaggedConstants.ExternalIdRoleOption,
                    RSTaggedConstants.SessionTimeoutRoleOption,
                    RSTaggedConstants.SyslogRoleOption,
                    RSTaggedConstants.AtAttributeAlias,
                    RSTaggedConstants.ContinueOrExitHandler,
                    RSTaggedConstants.DataFileInputFormat,
                    RSTaggedConstants.DataFileTypeFormat,
                    RSTaggedConstants.MergeRemoveDuplicates,
                    RSTaggedConstants.NameAndParameters,
                    RSTaggedConstants.PartitionLocation,

                    RSTaggedConstants.QuotaClause,
                    RSTaggedConstants.QuotaSize,
                    RSTaggedConstants.QuotaUnlimited,

                    RSTaggedConstants.UnloadOptionWithKeyword,
                    RSTaggedConstants.EncryptedOption,
                    RSTaggedConstants.ManifestOption,
                    RSTaggedConstants.ParallelOption,
                    RSTaggedConstants.UnloadFormat,
                    RSTaggedConstants.UnloadOptionAsLiteralValue,
                },
                new[]
                {
                    RSTaggedConstants.SortkeyAuto,
                    RSTaggedConstants.SortkeyColumns // Debe ir depues de SortkeyAuto, ver prioridades en la gramatica.
                }
            };
            #endregion

            #region Descendants: each entry is a parent tag, the number of descendants and the descendant tags
            // Read as repeated entries: a parent tag, a count n, then exactly n descendant tags,
            // with the next entry starting right after them. For the first entry,
            // DataDefinitionLanguage is at offset 0, 5 at offset 1 and five tags at offsets 2 to
            // 6, so the next parent, Stat, sits at offset 7. A count that disagrees with its tags
            // shifts every later entry and turns tags into counts. A parent may recur:
            // SqlTaggedConstants.Compound has one entry with 53 tags and another with 3. Every
            // descendant is an RS tag.
            var descendantsInfo = new int[]
            {
                Miberia.AnsiSql.AST.SqlTaggedConstants.DataDefinitionLanguage, 5,
                    RSTaggedConstants.AlterDataShare,
                    RSTaggedConstants.CreateDataShare,
                    RSTaggedConstants.CreateExternalFunction,
                    RSTaggedConstants.CreateIdentityProvider,
                    RSTaggedConstants.DropSchema,
                Miberia.AnsiSql.AST.SqlTaggedConstants.Stat, 10,
                    RSTaggedConstants.AlterDataShare,
                    RSTaggedConstants.CopyFromLocation,
                    RSTaggedConstants.CreateDataShare,
                    RSTaggedConstants.CreateExternalFunction,
                    RSTaggedConstants.CancelCommand,
                    RSTaggedConstants.CreateIdentityProvider,
                    RSTaggedConstants.DropSchema,
                    RSTaggedConstants.MergeStatement,
                    RSTaggedConstants.ShowProcedure,
                    RSTaggedConstants.Unload,
                Miberia.AnsiSql.AST.SqlTaggedConstants.Compound, 53,
                    RSTaggedConstants.AlterDataShare,
                    RSTaggedConstants.AlterAddPartition,
                    RSTaggedConstants.AlterColumnEncode,
                    RSTaggedConstants.AlterDistKey,
                    RSTaggedConstants.AlterDiststyle,
                    RSTaggedConstants.AlterDropPartition,
                    RSTaggedConstants.AlterEncodeAuto,
                    RSTaggedConstants.AlterMaskingForDatashares,
                    RSTaggedConstants.AlterPartitionSetLocation,
                    RSTaggedConstants.AlterRowLevelSecurity,
                    RSTaggedConstants.AlterSetFileFormat,
                    RSTaggedConstants.AlterSetLocation,
                    RSTaggedConstants.AlterSetTableProperties,
                    RSTaggedConstants.AlterSortkey,
                    RSTaggedConstants.ForDataShares,
                    RSTaggedConstants.CopyFromLocation,
                    RSTaggedConstants.CreateDataShare,
                    RSTaggedConstants.CreateExternalFunction,
                    RSTaggedConstants.CreateExternalFunctionStart,
                    RSTaggedConstants.LambdaClause,
                    RSTaggedConstants.MaxBatchRowsClause,
                    RSTaggedConstants.MaxBatchSizeClause,
                    RSTaggedConstants.RetryTimeoutClause,
                    RSTaggedConstants.SageMakerClause,
                    RSTaggedConstants.MlFuncLanguageName,
                    RSTaggedConstants.ModelBindingRoutineBody,
                    RSTaggedConstants.AsSelectTableContent,
                    RSTaggedConstants.TableElementListWithTrailingConstraints,
                    RSTaggedConstants.EncodeTableOption,
                    RSTaggedConstants.ViewWith,
                    RSTaggedConstants.PivotUnPivotQuery,
                    RSTaggedConstants.UnpivotObjectClause,
                    RSTaggedConstants.AllKeywordExpr,
                    RSTaggedConstants.ApproximateCountFunction,
                    RSTaggedConstants.ApproximatePercentileDiscFunction,
                    RSTaggedConstants.BackUpOption,
                    RSTaggedConstants.CancelCommand,
                    RSTaggedConstants.CreateIdentityProvider,
                    RSTaggedConstants.DistkeyOption,
                    RSTaggedConstants.DistStyleOption,
                    RSTaggedConstants.DropSchema,
                    RSTaggedConstants.MergeStatement,
                    RSTaggedConstants.NonAtomic,
                    RSTaggedConstants.ObjectTransformFunction,
                    RSTaggedConstants.PriorColumnExpr,
                    RSTaggedConstants.SelectBody,
                    RSTaggedConstants.ShowProcedure,
                    RSTaggedConstants.SysdateFunction,
                    RSTaggedConstants.TopClause,
                    RSTaggedConstants.PartitionBy,
                    RSTaggedConstants.Unload,
                    RSTaggedConstants.Compound,
                    RSTaggedConstants.SortkeyOption,
                Miberia.AnsiSql.AST.SqlTaggedConstants.AlterTableAction, 12,
                    RSTaggedConstants.AlterAddPartition,
                    RSTaggedConstants.AlterDistKey,
                    RSTaggedConstants.AlterDiststyle,
                    RSTaggedConstants.AlterDropPartition,
                    RSTaggedConstants.AlterEncodeAuto,
                    RSTaggedConstants.AlterMaskingForDatashares,
                    RSTaggedConstants.AlterPartitionSetLocation,
                    RSTaggedConstants.AlterRowLevelSecurity,
                    RSTaggedConstants.AlterSetFileFormat,
                    RSTaggedConstants.AlterSetLocation,
                    RSTaggedConstants.AlterSetTableProperties,
                    RSTaggedConstants.AlterSortkey,
                Miberia.AnsiSql.AST.SqlTaggedConstants.AlterColumnAction, 1, RSTaggedConstants.AlterColumnEncode,
                Miberia.AnsiSql.AST.SqlTaggedConstants.Atom, 4,
                    RSTaggedConstants.Keyword,
                    RSTaggedConstants.Operator,
                    RSTaggedConstants.Punctuator,
                    RSTaggedConstants.TypeAliasKeyword,
                Miberia.AnsiSql.AST.SqlTaggedConstants.TypeAliasKeywordBase, 1, RSTaggedConstants.TypeAliasKeyword,
                Miberia.AnsiSql.AST.SqlTaggedConstants.Keyword, 1, RSTaggedConstants.TypeAliasKeyword,
                Miberia.AnsiSql.AST.SqlTaggedConstants.CreateFunction, 1, RSTaggedConstants.CreateExternalFunction,
                Miberia.AnsiSql.AST.SqlTaggedConstants.CreateFunctionStart, 1, RSTaggedConstants.CreateExternalFunctionStart,
                Miberia.AnsiSql.AST.SqlTaggedConstants.FunctionDefinitionStart, 1, RSTaggedConstants.CreateExternalFunctionStart,
                Miberia.AnsiSql.AST.SqlTaggedConstants.LanguageName, 1, RSTaggedConstants.MlFuncLanguageName,
                Miberia.AnsiSql.AST.SqlTaggedConstants.RoutineBodyOptions, 1, RSTaggedConstants.ModelBindingRoutineBody,
                Miberia.AnsiSql.AST.SqlTaggedConstants.AsSubqueryClause, 1, RSTaggedConstants.AsSelectTableContent,
                Miberia.AnsiSql.AST.SqlTaggedConstants.TableContentsSource, 2,
                    RSTaggedConstants.AsSelectTableContent,
                    RSTaggedConstants.TableElementListWithTrailingConstraints,
                Miberia.AnsiSql.AST.SqlTaggedConstants.TableElementList, 1, RSTaggedConstants.TableElementListWithTrailingConstraints,
                Miberia.AnsiSql.AST.SqlTaggedConstants.ViewOption, 1, RSTaggedConstants.ViewWith,
                Miberia.AnsiSql.AST.SqlTaggedConstants.TableFactor, 2,
                    RSTaggedConstants.PivotUnPivotQuery,
                    RSTaggedConstants.UnpivotObjectClause,
                Miberia.AnsiSql.AST.SqlTaggedConstants.TableReference, 2,
                    RSTaggedConstants.PivotUnPivotQuery,
                    RSTaggedConstants.UnpivotObjectClause,
                Miberia.AnsiSql.AST.SqlTaggedConstants.FromElement, 2,
                    RSTaggedConstants.PivotUnPivotQuery,
                    RSTaggedConstants.UnpivotObjectClause,
                Miberia.Pg.Sql.Ast.PgTaggedConstants.WithRoleOption, 1, RSTaggedConstants.WithRoleOption,
                Miberia.Pg.Sql.Ast.PgTaggedConstants.Compound, 1, RSTaggedConstants.WithRoleOption,
                Miberia.AnsiSql.AST.SqlTaggedConstants.Compound, 3,
                    RSTaggedConstants.WithRoleOption,
                    RSTaggedConstants.AnalyzeStatement,
                    RSTaggedConstants.Stat,
                Miberia.AnsiSql.AST.SqlTaggedConstants.Expr, 6,
                    RSTaggedConstants.AllKeywordExpr,
                    RSTaggedConstants.ApproximateCountFunction,
                    RSTaggedConstants.ApproximatePercentileDiscFunction,
                    RSTaggedConstants.ObjectTransformFunction,
                    RSTaggedConstants.PriorColumnExpr,
                    RSTaggedConstants.SysdateFunction,
                Miberia.Pg.Sql.Ast.PgTaggedConstants.AnalyzeStatement, 1, RSTaggedConstants.AnalyzeStatement,
                Miberia.AnsiSql.AST.SqlTaggedConstants.Query, 1, RSTaggedConstants.AnalyzeStatement,
                Miberia.AnsiSql.AST.SqlTaggedConstants.DataManipulationLanguage, 1, RSTaggedConstants.AnalyzeStatement,
                Miberia.AnsiSql.AST.SqlTaggedConstants.Stat, 2,
                    RSTaggedConstants.AnalyzeStatement,
                    RSTaggedConstants.Stat,
                Miberia.AnsiSql.AST.SqlTaggedConstants.MergeStatement, 1, RSTaggedConstants.MergeStatement,
                Miberia.AnsiSql.AST.SqlTaggedConstants.DataManipulationLanguage, 1, RSTaggedConstants.MergeStatement,
                Miberia.AnsiSql.AST.SqlTaggedConstants.SelectBody, 1, RSTaggedConstants.SelectBody,
                Miberia.Pg.Sql.Ast.PgTaggedConstants.Stat, 1, RSTaggedConstants.Stat,
                Miberia.AnsiSql.AST.SqlTaggedConstants.PartitionBy, 1, RSTaggedConstants.PartitionBy
            };
            #endregion

            // Copied unchanged into the setup's Extent. Nothing else in this method reads it.
            int extent = 2;
            // Copied into LastNodeType. It is a literal rather than a value computed from the
            // arrays below, so it does not follow changes to the set lists on its own.
            int lastNodeType = 173;
            // Holds the 146 compound node names, indexed like the first block of compoundSets.
            // Each string is spelled as the matching RSTaggedConstants member: namesArray[0] is
            // "AlterDataShare" and namesArray[145] is "UnloadOptionWithKeyword". Inserting a name
            // shifts every later index, so the compoundMap values and the order of the one-tag
            // sets must shift along with it.
            var namesArray = new[] {
                "AlterDataShare",
                "AlterDataShareFunctionClause",
                "AlterDataShareSchemaClause",
                "AlterDataShareTableClause",
                "SetIncludenewClause",
                "AlterAddPartition",
                "AlterColumnEncode",
                "AlterDistKey",
                "AlterDiststyle",
                "AlterDropPartition",
                "AlterEncodeAuto",
                "AlterMaskingForDatashares",
                "AlterPartitionSetLocation",
                "AlterRowLevelSecurity",
                "AlterSetFileFormat",
                "AlterSetLocation",
                "AlterSetTableProperties",
                "AlterSortkey",
                "ConjunctionType",
                "ForDataShares",
                "CopyColumnList",
                "CopyFormat",
                "CopyFromLocation",
                "CopyOption",
                "CatalogSchemaAttribute",
                "FromARNAttribute",
                "FromDatashareAttribute",
                "IsolationLevelAttribute",
                "CreateDataShare",
                "ManagedByClause",
                "SetPublicAccessibleClause",
                "CreateExternalFunction",
                "CreateExternalFunctionStart",
                "LambdaClause",
                "MaxBatchRowsClause",
                "MaxBatchSizeClause",
                "RetryTimeoutClause",
                "SageMakerClause",
                "MlFuncLanguageName",
                "ModelBindingProperty",
                "ModelBindingRoutineBody",
                "DistkeyColumnAttribute",
                "EncodeColumnAttribute",
                "GeneratedAsIdentityBody",
                "SortkeyColumnAttribute",
                "RowFormat",
                "RowFormatDelimited",
                "RowFormatSerde",
                "WithSerdeProperties",
                "Location",
                "PartitionedBy",
                "StoredAs",
                "TableProperties",
                "AsSelectTableContent",
                "TableElementListWithTrailingConstraints",
                "TrailingTableConstraint",
                "EncodeTableOption",
                "UserPasswordOption",
                "ViewWith",
                "AccountPrivilege",
                "NamespacePrivilege",
                "RLSPolicyClause",
                "ViaCatalogOption",
                "ExternalFunctionForPrivilege",
                "KeywordForPrivilege",
                "ForPrivilegeClause",
                "AllOrDefaultPrivilege",
                "ExternalObjectPrivilege",
                "LiteralExprPrivilege",
                "AlterDataSharePrivilege",
                "AlterDefaultPrivilege",
                "AlterTablePrivilege",
                "AlterUserPrivilege",
                "AnalyzePrivilege",
                "CancelPrivilege",
                "ColumnPrivileges",
                "CreateDataSharePrivilege",
                "CreateExternalFunctionPrivilege",
                "CreateFunctionPrivilege",
                "CreateLibraryPrivilege",
                "CreateModelPrivilege",
                "CreateProcedurePrivilege",
                "CreateSchemaPrivilege",
                "CreateViewPrivilege",
                "DropDataSharePrivilege",
                "DropLibraryPrivilege",
                "DropModelPrivilege",
                "DropSchemaPrivilege",
                "TruncateTablePrivilege",
                "VacuumPrivilege",
                "Privileges",
                "RLSPrivilege",
                "RoleListPrivilege",
                "ActionKeywordValue",
                "ObjectPrivilege",
                "CollateAttribute",
                "IamRoleClause",
                "AutoRefreshMaterializedOption",
                "PivotingForClause",
                "PivotingInClause",
                "PivotUnpivotBody",
                "PivotUnPivotQuery",
                "UnpivotObjectClause",
                "ExternalIdRoleOption",
                "SessionTimeoutRoleOption",
                "SyslogRoleOption",
                "WithRoleOption",
                "AllKeywordExpr",
                "AnalyzeStatement",
                "ApproximateCountFunction",
                "ApproximatePercentileDiscFunction",
                "AtAttributeAlias",
                "BackUpOption",
                "CancelCommand",
                "ContinueOrExitHandler",
                "CreateIdentityProvider",
                "DataFileInputFormat",
                "DataFileTypeFormat",
                "DistkeyOption",
                "DistStyleOption",
                "DropSchema",
                "MergeRemoveDuplicates",
                "MergeStatement",
                "NameAndParameters",
                "NonAtomic",
                "ObjectTransformFunction",
                "PartitionLocation",
                "PriorColumnExpr",
                "QuotaClause",
                "QuotaSize",
                "QuotaUnlimited",
                "SelectBody",
                "ShowProcedure",
                "SortkeyAuto",
                "SortkeyColumns",
                "Stat",
                "SysdateFunction",
                "TopClause",
                "EncryptedOption",
                "ManifestOption",
                "ParallelOption",
                "PartitionBy",
                "Unload",
                "UnloadFormat",
                "UnloadOptionAsLiteralValue",
                "UnloadOptionWithKeyword"
            };
            // Inverts namesArray, mapping each name to its index there from 0 to 145, so
            // compoundMap[namesArray[i]] equals i for every i. For example, "SortkeyColumns" maps
            // to 134, and namesArray[134] is "SortkeyColumns". The collection initializer calls
            // Dictionary.Add, so a repeated name throws ArgumentException when this method runs.
            // Keys use the default string comparer, which is ordinal and case-sensitive, so a
            // lookup must match the casing written here exactly.
            var compoundMap = new Dictionary<string, int>
            {
                { "AlterDataShare", 0 },
                { "AlterDataShareFunctionClause", 1 },
                { "AlterDataShareSchemaClause", 2 },
                { "AlterDataShareTableClause", 3 },
                { "SetIncludenewClause", 4 },
                { "AlterAddPartition", 5 },
                { "AlterColumnEncode", 6 },
                { "AlterDistKey", 7 },
                { "AlterDiststyle", 8 },
                { "AlterDropPartition", 9 },
                { "AlterEncodeAuto", 10 },
                { "AlterMaskingForDatashares", 11 },
                { "AlterPartitionSetLocation", 12 },
                { "AlterRowLevelSecurity", 13 },
                { "AlterSetFileFormat", 14 },
                { "AlterSetLocation", 15 },
                { "AlterSetTableProperties", 16 },
                { "AlterSortkey", 17 },
                { "ConjunctionType", 18 },
                { "ForDataShares", 19 },
                { "CopyColumnList", 20 },
                { "CopyFormat", 21 },
                { "CopyFromLocation", 22 },
                { "CopyOption", 23 },
                { "CatalogSchemaAttribute", 24 },
                { "FromARNAttribute", 25 },
                { "FromDatashareAttribute", 26 },
                { "IsolationLevelAttribute", 27 },
                { "CreateDataShare", 28 },
                { "ManagedByClause", 29 },
                { "SetPublicAccessibleClause", 30 },
                { "CreateExternalFunction", 31 },
                { "CreateExternalFunctionStart", 32 },
                { "LambdaClause", 33 },
                { "MaxBatchRowsClause", 34 },
                { "MaxBatchSizeClause", 35 },
                { "RetryTimeoutClause", 36 },
                { "SageMakerClause", 37 },
                { "MlFuncLanguageName", 38 },
                { "ModelBindingProperty", 39 },
                { "ModelBindingRoutineBody", 40 },
                { "DistkeyColumnAttribute", 41 },
                { "EncodeColumnAttribute", 42 },
                { "GeneratedAsIdentityBody", 43 },
                { "SortkeyColumnAttribute", 44 },
                { "RowFormat", 45 },
                { "RowFormatDelimited", 46 },
                { "RowFormatSerde", 47 },
                { "WithSerdeProperties", 48 },
                { "Location", 49 },
                { "PartitionedBy", 50 },
                { "StoredAs", 51 },
                { "TableProperties", 52 },
                { "AsSelectTableContent", 53 },
                { "TableElementListWithTrailingConstraints", 54 },
                { "TrailingTableConstraint", 55 },
                { "EncodeTableOption", 56 },
                { "UserPasswordOption", 57 },
                { "ViewWith", 58 },
                { "AccountPrivilege", 59 },
                { "NamespacePrivilege", 60 },
                { "RLSPolicyClause", 61 },
                { "ViaCatalogOption", 62 },
                { "ExternalFunctionForPrivilege", 63 },
                { "KeywordForPrivilege", 64 },
                { "ForPrivilegeClause", 65 },
                { "AllOrDefaultPrivilege", 66 },
                { "ExternalObjectPrivilege", 67 },
                { "LiteralExprPrivilege", 68 },
                { "AlterDataSharePrivilege", 69 },
                { "AlterDefaultPrivilege", 70 },
                { "AlterTablePrivilege", 71 },
                { "AlterUserPrivilege", 72 },
                { "AnalyzePrivilege", 73 },
                { "CancelPrivilege", 74 },
                { "ColumnPrivileges", 75 },
                { "CreateDataSharePrivilege", 76 },
                { "CreateExternalFunctionPrivilege", 77 },
                { "CreateFunctionPrivilege", 78 },
                { "CreateLibraryPrivilege", 79 },
                { "CreateModelPrivilege", 80 },
                { "CreateProcedurePrivilege", 81 },
                { "CreateSchemaPrivilege", 82 },
                { "CreateViewPrivilege", 83 },
                { "DropDataSharePrivilege", 84 },
                { "DropLibraryPrivilege", 85 },
                { "DropModelPrivilege", 86 },
                { "DropSchemaPrivilege", 87 },
                { "TruncateTablePrivilege", 88 },
                { "VacuumPrivilege", 89 },
                { "Privileges", 90 },
                { "RLSPrivilege", 91 },
                { "RoleListPrivilege", 92 },
                { "ActionKeywordValue", 93 },
                { "ObjectPrivilege", 94 },
                { "CollateAttribute", 95 },
                { "IamRoleClause", 96 },
                { "AutoRefreshMaterializedOption", 97 },
                { "PivotingForClause", 98 },
                { "PivotingInClause", 99 },
                { "PivotUnpivotBody", 100 },
                { "PivotUnPivotQuery", 101 },
                { "UnpivotObjectClause", 102 },
                { "ExternalIdRoleOption", 103 },
                { "SessionTimeoutRoleOption", 104 },
                { "SyslogRoleOption", 105 },
                { "WithRoleOption", 106 },
                { "AllKeywordExpr", 107 },
                { "AnalyzeStatement", 108 },
                { "ApproximateCountFunction", 109 },
                { "ApproximatePercentileDiscFunction", 110 },
                { "AtAttributeAlias", 111 },
                { "BackUpOption", 112 },
                { "CancelCommand", 113 },
                { "ContinueOrExitHandler", 114 },
                { "CreateIdentityProvider", 115 },
                { "DataFileInputFormat", 116 },
                { "DataFileTypeFormat", 117 },
                { "DistkeyOption", 118 },
                { "DistStyleOption", 119 },
                { "DropSchema", 120 },
                { "MergeRemoveDuplicates", 121 },
                { "MergeStatement", 122 },
                { "NameAndParameters", 123 },
                { "NonAtomic", 124 },
                { "ObjectTransformFunction", 125 },
                { "PartitionLocation", 126 },
                { "PriorColumnExpr", 127 },
                { "QuotaClause", 128 },
                { "QuotaSize", 129 },
                { "QuotaUnlimited", 130 },
                { "SelectBody", 131 },
                { "ShowProcedure", 132 },
                { "SortkeyAuto", 133 },
                { "SortkeyColumns", 134 },
                { "Stat", 135 },
                { "SysdateFunction", 136 },
                { "TopClause", 137 },
                { "EncryptedOption", 138 },
                { "ManifestOption", 139 },
                { "ParallelOption", 140 },
                { "PartitionBy", 141 },
                { "Unload", 142 },
                { "UnloadFormat", 143 },
                { "UnloadOptionAsLiteralValue", 144 },
                { "UnloadOptionWithKeyword", 145 },
            };

            #region Final assembly
            // Gathers every table into one LanguageSetup and assigns it to the out parameter, so
            // the caller's variable holds it before the ref is returned. Parent is the Pg language
            // services instance, which matches the PgTaggedConstants parents that descendantsInfo
            // uses alongside the AnsiSql ones. The arrays and the dictionary are placed in the
            // setup as the same objects built above.
            setup = new LanguageSetup
            {
                Parent = Miberia.Pg.Sql.Ast.PgLanguageServices.Instance,
                Extent = extent,
                LastNodeType = lastNodeType,
                CompoundSets = compoundSets,
                DescendantsInfo = descendantsInfo,
                CompoundNames = namesArray,
                CompoundMap = compoundMap,
                Prefix = "RS"
            };
            #endregion
            // Writing through the returned reference changes the caller's variable that was passed
            // as setup, because both refer to the same storage.
            return ref setup;
        }

        /// <summary>
        /// Called once, from the static constructor, after Instance has been assigned. It returns a
        /// Nil only so that the call can be stored in InitToken. ExcludeFromCodeCoverage keeps this
        /// setup-only code out of coverage figures.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static Zenletia.Common.Nil Init()
        {
            // The value 28 equals the number of one-tag keyword, operator and punctuator sets that
            // follow the 146 named compound sets in CreateLanguageSetup, ActionKeyword through
            // YesOrNoKeyword. Nothing computes it from that list, so check this literal whenever
            // that list grows or shrinks.
            RegisterNonCompoundCount(28);

            // default(Nil) carries no data; within this class the value is only stored, never
            // inspected.
            return default;
        }


        /// <summary>
        /// Gives the base class a reader for RSSql pretty-printer templates. A new RSTemplateReader
        /// is created on every call, so no reader instance is shared between calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader()
        {
            return new RSTemplateReader();
        }

        /// <summary>
        /// On the first call it reads "RSTemplate.pp" with RSPrettyPrinter as the type argument and
        /// caches the result in template. Because ??= only evaluates the right side while template
        /// is null, later calls return the same object without reading again. If ReadTemplate
        /// throws, template stays null and the next call tries again.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate() =>
            template ??= ReadTemplate<RSPrettyPrinter>("RSTemplate.pp");

        /// <summary>
        /// Runs the static RSPrettyPrinter.Reset whenever the base reports a language-set update.
        /// The override does nothing else, so the cached template field is left as it is.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated() => RSPrettyPrinter.Reset();

        /// <summary>
        /// Evaluated on every read. It hands out RSPrettyPrinter.Instance instead of holding a
        /// copy, so if that static member is replaced, the next read sees the replacement.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => RSPrettyPrinter.Instance;

        /// <summary>
        /// Assigned in the static constructor. C# runs that constructor before any static member of
        /// the type is first used, so code outside the type already finds it set.
        /// </summary>
        public static RSLanguageServices Instance;
        /// <summary>
        /// Stores Init's return value. The Nil itself carries nothing; the assignment gives the
        /// registration call a place inside the static constructor.
        /// </summary>
        internal static Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Runs once per type load, before the first instance is created or any static member is
        /// accessed. Instance is assigned before Init runs, so anything Init triggers on this
        /// thread already sees a non-null Instance.
        /// </summary>
        static RSLanguageServices()
        {
            // The only place in this class where an RSLanguageServices object is created.
            Instance = new RSLanguageServices();
            // Registers the count of 28 only after the instance exists and keeps the Nil result in
            // InitToken.
            InitToken = Init();
        }
    }
}
