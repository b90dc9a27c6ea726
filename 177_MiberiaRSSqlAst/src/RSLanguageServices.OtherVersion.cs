/*
 * Sets up the RS SQL dialect as a child of the Pg language services. It supplies the dialect name,
 * the comment markers, the line-ending characters and the node-type tables. Those tables say which
 * RS node types group into compound sets, and which base, ANSI or Pg tags each RS type may stand
 * under. Parsing relies on that for its reduce-or-shift choice. The static constructor creates the
 * one shared instance and registers how many node types are not compounds. The template reader and
 * the pretty-printer members then build on the same type tables, and they are reset whenever the
 * language set changes.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.Text;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Sql.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Provides language specific services for RS SQL.
    /// </summary>
    public class RSLanguageServices : LanguageServices
    {
        /// <summary>
        /// The dialect's name is fixed as "RSSql". It is read back through the base class and is
        /// not computed here.
        /// </summary>
        protected override string InitName => "RSSql";
        /// <summary>
        /// Only one line-comment marker is defined: "--" runs to the end of the line. The
        /// collection expression turns straight into an ImmutableArray, so the base class gets a
        /// fixed list it cannot grow. Adding another marker only means adding a string to this
        /// list.
        /// </summary>
        protected override System.Collections.Immutable.ImmutableArray<string> InitLineCommentMarks() =>
            [
            "--"
            ];

        protected override System.Collections.Immutable.ImmutableArray<(string, string)> InitBlockCommentMarks() =>
            [
                ("/*", "*/"),
            ];

        /// <summary>
        /// Both of the first two tuple items are "--", so commented-out AST text uses the same
        /// marker as an ordinary line comment. The third item is null. The tuple's declared type
        /// makes it the only optional slot.
        /// </summary>
        protected override (string, string, string?) InitCommentedAstMarks() => ("--", "--", null);

        /// <summary>
        /// The finder is built with both Unicode separator flags on and five characters: carriage
        /// return, line feed, NEL (U+0085), LINE SEPARATOR (U+2028) and PARAGRAPH SEPARATOR
        /// (U+2029). The named flags come before the positional characters, and C# allows this only
        /// because the flags are also in their declared positions. Moving them after the characters
        /// would not compile. A new break character would go in as one more argument.
        /// </summary>
        protected override EolFinder CreateEolFinder() => 
            new(
                detectUnicodeLs: true, 
                detectUnicodePs: true, 
                '\r',
                '\n',
                '\u0085',
                '\u2028', 
                '\u2029'
                );

        /// <summary>
        /// Fills the caller's LanguageSetup in place and returns a ref to that same variable.
        /// UnscopedRef on the out parameter lets the method return a ref to it, which C# would
        /// otherwise reject. No copy of the large struct is made on the way out. The initializer
        /// links the setup to the Pg parent and sets Extent to 2 and LastNodeType to 171. It then
        /// fills CompoundSets, the flat DescendantsInfo array, CompoundNames, the name-to-id
        /// CompoundMap and the "RS" prefix. The indentation inside DescendantsInfo is only layout:
        /// the array is flat, and only the order and the counts carry meaning.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            // Compound tags map compound tag index to set of compound types. e.g. 5->[3,15,23] meaning tag #5 is any of types #3,#15 or #23; and
            // CompoundSets define sets to exclude sets that are supersets of other sets. e.g. [[3],[3,15,67,33,99]] defines Set 1 that excludes Set 2.
            // Descendants table maps consecutive pairs of Tag/DescendantsCount showing which Tags are contained in this descendants set. e.g. 34,4 -> 67,8,45,8,56;
            //      this ledger contains 2 descendants belonging to tag #34 AND 4 descendants belonging to tag #67.
            // Custom types are another array defining various special types. e.g. Operators, Keywords, Type Aliases, Enclosed in Parenthesis...
            // NonCompoundNames is a name table to convert a non Compound node into name. CompoundNames is a table to convert compound Tag into name for printing purposes.
            // Dictionary transforms names into Ids and vice versa for stored type definitions. e.g. {"ACTION":34}
            //
            // Basic ideas:
            //  If T (ToReduce) is is assignable from S (Stack element) then REDUCE.
            //  Else if S is in Compound Set associated to T's Compound tag then REDUCE.
            //  Else if T is a descendant of S, SHIFT (preventing reduction).
            //      Descendants search must be performed on a compound set, if existing.
            //  Else: exit loop and throw syntax exception.

            

            setup = new()
            {
                Parent = PgLanguageServices.Instance, //MUST BE THE SAME AS GENERICALLY USED!!!!
                Extent = 2,
                LastNodeType = 171,
                CompoundSets = [
                    // one set per node type
                    [RSTaggedConstants.AlterDataShare],
                    [RSTaggedConstants.AlterDataShareFunctionClause],
                    [RSTaggedConstants.AlterDataShareSchemaClause],
                    [RSTaggedConstants.AlterDataShareTableClause],
                    [RSTaggedConstants.SetIncludenewClause],
                    [RSTaggedConstants.AlterAddPartition],
                    [RSTaggedConstants.AlterColumnEncode],
                    [RSTaggedConstants.AlterDistKey],
                    [RSTaggedConstants.AlterDiststyle],
                    [RSTaggedConstants.AlterDropPartition],
                    [RSTaggedConstants.AlterEncodeAuto],
                    [RSTaggedConstants.AlterMaskingForDatashares],
                    [RSTaggedConstants.AlterPartitionSetLocation],
                    [RSTaggedConstants.AlterRowLevelSecurity],
                    [RSTaggedConstants.AlterSetFileFormat],
                    [RSTaggedConstants.AlterSetLocation],
                    [RSTaggedConstants.AlterSetTableProperties],
                    [RSTaggedConstants.AlterSortkey],
                    [RSTaggedConstants.ConjunctionType],
                    [RSTaggedConstants.ForDataShares],
                    [RSTaggedConstants.CopyColumnList],
                    [RSTaggedConstants.CopyFormat],
                    [RSTaggedConstants.CopyFromLocation],
                    [RSTaggedConstants.CopyOption],
                    [RSTaggedConstants.CatalogSchemaAttribute],
                    [RSTaggedConstants.FromARNAttribute],
                    [RSTaggedConstants.FromDatashareAttribute],
                    [RSTaggedConstants.IsolationLevelAttribute],
                    [RSTaggedConstants.CreateDataShare],
                    [RSTaggedConstants.ManagedByClause],
                    [RSTaggedConstants.SetPublicAccessibleClause],
                    [RSTaggedConstants.CreateExternalFunction],
                    [RSTaggedConstants.CreateExternalFunctionStart],
                    [RSTaggedConstants.LambdaClause],
                    [RSTaggedConstants.MaxBatchRowsClause],
                    [RSTaggedConstants.MaxBatchSizeClause],
                    [RSTaggedConstants.RetryTimeoutClause],
                    [RSTaggedConstants.SageMakerClause],
                    [RSTaggedConstants.MlFuncLanguageName],
                    [RSTaggedConstants.ModelBindingProperty],
                    [RSTaggedConstants.ModelBindingRoutineBody],
                    [RSTaggedConstants.DistkeyColumnAttribute],
                    [RSTaggedConstants.EncodeColumnAttribute],
                    [RSTaggedConstants.GeneratedAsIdentityBody],
                    [RSTaggedConstants.SortkeyColumnAttribute],
                    [RSTaggedConstants.RowFormat],
                    [RSTaggedConstants.RowFormatDelimited],
                    [RSTaggedConstants.RowFormatSerde],
                    [RSTaggedConstants.WithSerdeProperties],
                    [RSTaggedConstants.Location],
                    [RSTaggedConstants.PartitionedBy],
                    [RSTaggedConstants.StoredAs],
                    [RSTaggedConstants.TableProperties],
                    [RSTaggedConstants.AsSelectTableContent],
                    [RSTaggedConstants.TableElementListWithTrailingConstraints],
                    [RSTaggedConstants.TrailingTableConstraint],
                    [RSTaggedConstants.EncodeTableOption],
                    [RSTaggedConstants.UserPasswordOption],
                    [RSTaggedConstants.ViewWith],
                    [RSTaggedConstants.AccountPrivilege],
                    [RSTaggedConstants.NamespacePrivilege],
                    [RSTaggedConstants.RLSPolicyClause],
                    [RSTaggedConstants.ViaCatalogOption],
                    [RSTaggedConstants.ExternalFunctionForPrivilege],
                    [RSTaggedConstants.KeywordForPrivilege],
                    [RSTaggedConstants.ForPrivilegeClause],
                    [RSTaggedConstants.AllOrDefaultPrivilege],
                    [RSTaggedConstants.ExternalObjectPrivilege],
                    [RSTaggedConstants.LiteralExprPrivilege],
                    [RSTaggedConstants.AlterDataSharePrivilege],
                    [RSTaggedConstants.AlterDefaultPrivilege],
                    [RSTaggedConstants.AlterTablePrivilege],
                    [RSTaggedConstants.AlterUserPrivilege],
                    [RSTaggedConstants.AnalyzePrivilege],
                    [RSTaggedConstants.CancelPrivilege],
                    [RSTaggedConstants.ColumnPrivileges],
                    [RSTaggedConstants.CreateDataSharePrivilege],
                    [RSTaggedConstants.CreateExternalFunctionPrivilege],
                    [RSTaggedConstants.CreateFunctionPrivilege],
                    [RSTaggedConstants.CreateLibraryPrivilege],
                    [RSTaggedConstants.CreateModelPrivilege],
                    [RSTaggedConstants.CreateProcedurePrivilege],
                    [RSTaggedConstants.CreateSchemaPrivilege],
                    [RSTaggedConstants.CreateViewPrivilege],
                    [RSTaggedConstants.DropDataSharePrivilege],
                    [RSTaggedConstants.DropLibraryPrivilege],
                    [RSTaggedConstants.DropModelPrivilege],
                    [RSTaggedConstants.DropSchemaPrivilege],
                    [RSTaggedConstants.TruncateTablePrivilege],
                    [RSTaggedConstants.VacuumPrivilege],
                    [RSTaggedConstants.Privileges],
                    [RSTaggedConstants.RLSPrivilege],
                    [RSTaggedConstants.RoleListPrivilege],
                    [RSTaggedConstants.ActionKeywordValue],
                    [RSTaggedConstants.ObjectPrivilege],
                    [RSTaggedConstants.CollateAttribute],
                    [RSTaggedConstants.IamRoleClause],
                    [RSTaggedConstants.AutoRefreshMaterializedOption],
                    [RSTaggedConstants.PivotingForClause],
                    [RSTaggedConstants.PivotingInClause],
                    [RSTaggedConstants.PivotUnpivotBody],
                    [RSTaggedConstants.PivotUnPivotQuery],
                    [RSTaggedConstants.UnpivotObjectClause],
                    [RSTaggedConstants.ExternalIdRoleOption],
                    [RSTaggedConstants.SessionTimeoutRoleOption],
                    [RSTaggedConstants.SyslogRoleOption],
                    [RSTaggedConstants.WithRoleOption],
                    [RSTaggedConstants.AllKeywordExpr],
                    [RSTaggedConstants.AnalyzeStatement],
                    [RSTaggedConstants.ApproximateCountFunction],
                    [RSTaggedConstants.AtAttributeAlias],
                    [RSTaggedConstants.BackUpOption],
                    [RSTaggedConstants.CancelCommand],
                    [RSTaggedConstants.ContinueOrExitHandler],
                    [RSTaggedConstants.CreateIdentityProvider],
                    [RSTaggedConstants.DataFileInputFormat],
                    [RSTaggedConstants.DataFileTypeFormat],
                    [RSTaggedConstants.DistkeyOption],
                    [RSTaggedConstants.DistStyleOption],
                    [RSTaggedConstants.MergeRemoveDuplicates],
                    [RSTaggedConstants.MergeStatement],
                    [RSTaggedConstants.NameAndParameters],
                    [RSTaggedConstants.NonAtomic],
                    [RSTaggedConstants.ObjectTransformFunction],
                    [RSTaggedConstants.PartitionLocation],
                    [RSTaggedConstants.PriorColumnExpr],
                    [RSTaggedConstants.QuotaClause],
                    [RSTaggedConstants.QuotaSize],
                    [RSTaggedConstants.QuotaUnlimited],
                    [RSTaggedConstants.SelectBody],
                    [RSTaggedConstants.ShowProcedure],
                    [RSTaggedConstants.SortkeyAuto],
                    [RSTaggedConstants.SortkeyColumns],
                    [RSTaggedConstants.Stat],
                    [RSTaggedConstants.SysdateFunction],
                    [RSTaggedConstants.TopClause],
                    [RSTaggedConstants.EncryptedOption],
                    [RSTaggedConstants.ManifestOption],
                    [RSTaggedConstants.ParallelOption],
                    [RSTaggedConstants.PartitionBy],
                    [RSTaggedConstants.Unload],
                    [RSTaggedConstants.UnloadFormat],
                    [RSTaggedConstants.UnloadOptionAsLiteralValue],
                    [RSTaggedConstants.UnloadOptionWithKeyword],
                    [RSTaggedConstants.ActionKeyword],
                    [RSTaggedConstants.AddOrRemoveKeyword],
                    [RSTaggedConstants.AllOrDefaultKeyword],
                    [RSTaggedConstants.AllOrPredicateKeyword],
                    [RSTaggedConstants.AutoNoneKeyword],
                    [RSTaggedConstants.CompoundInterleavedKeyword],
                    [RSTaggedConstants.ContinueExitHandlerKeyword],
                    [RSTaggedConstants.DataFileFormatKeyword],
                    [RSTaggedConstants.DataUnitKeyword],
                    [RSTaggedConstants.DistStyleOptionKeyword],
                    [RSTaggedConstants.EncodingKeyword],
                    [RSTaggedConstants.ExplainOrIgnoreKeyword],
                    [RSTaggedConstants.ForPrivilegeKeyword],
                    [RSTaggedConstants.FunctionOrFunctionsKeyword],
                    [RSTaggedConstants.Keyword],
                    [RSTaggedConstants.LinesOrFieldsKeyword],
                    [RSTaggedConstants.ObjectPrivilegeKeyword],
                    [RSTaggedConstants.OnOffOrTrueFalseKeyword],
                    [RSTaggedConstants.Operator],
                    [RSTaggedConstants.Punctuator],
                    [RSTaggedConstants.RestrictedOrUnrestrictedKeyword],
                    [RSTaggedConstants.SensitiveOrInsensitiveKeyword],
                    [RSTaggedConstants.SerializableOrSnapshotKeyword],
                    [RSTaggedConstants.TableOrSchemaKeyword],
                    [RSTaggedConstants.TableOrTablesKeyword],
                    [RSTaggedConstants.TypeAliasKeyword],
                    [RSTaggedConstants.UnloadOptionKeyword],
                    [RSTaggedConstants.YesOrNoKeyword],
                    [RSTaggedConstants.RowFormatDelimited,RSTaggedConstants.RowFormatSerde],
                    [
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
                        ],
                    [
                            RSTaggedConstants.SortkeyAuto,
                            RSTaggedConstants.SortkeyColumns,
                        ],
                ],
                DescendantsInfo = [
                                   // parent Tag & Descendants count pairs.
                                   TaggedConstants.DataDefinitionLanguage,4,
                                   RSTaggedConstants.AlterDataShare,
                                   RSTaggedConstants.CreateDataShare,
                                   RSTaggedConstants.CreateExternalFunction,
                                   RSTaggedConstants.CreateIdentityProvider,

                                   TaggedConstants.Stat,9,
                                   RSTaggedConstants.AlterDataShare,
                                    RSTaggedConstants.CopyFromLocation,
                                    RSTaggedConstants.CreateDataShare,
                                    RSTaggedConstants.CreateExternalFunction,
                                    RSTaggedConstants.CancelCommand,
                                   RSTaggedConstants.CreateIdentityProvider,
                                    RSTaggedConstants.MergeStatement,
                                    RSTaggedConstants.ShowProcedure,
                                    RSTaggedConstants.Unload,
                                   TaggedConstants.Compound,51,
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
                                   RSTaggedConstants.BackUpOption,
                                   RSTaggedConstants.CancelCommand,
                                   RSTaggedConstants.CreateIdentityProvider,
                                   RSTaggedConstants.DistkeyOption,
                                   RSTaggedConstants.DistStyleOption,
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
                                   TaggedConstants.AlterTableAction,12,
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
                                   TaggedConstants.AlterColumnAction,1,
                                    RSTaggedConstants.AlterColumnEncode,
                                   TaggedConstants.Atom,4,
                                    RSTaggedConstants.Keyword,
                                    RSTaggedConstants.Operator,
                                    RSTaggedConstants.Punctuator,
                                    RSTaggedConstants.TypeAliasKeyword,
                                   TaggedConstants.TypeAliasKeywordBase,1,
                                    RSTaggedConstants.TypeAliasKeyword,
                                   TaggedConstants.Keyword,1,
                                    RSTaggedConstants.TypeAliasKeyword,
                                   TaggedConstants.CreateFunction,1,
                                    RSTaggedConstants.CreateExternalFunction,
                                    TaggedConstants.CreateFunctionStart,1,
                                        RSTaggedConstants.CreateExternalFunctionStart,
                                        TaggedConstants.FunctionDefinitionStart,1,
                                            RSTaggedConstants.CreateExternalFunctionStart,
                                            TaggedConstants.LanguageName,1,
                                                RSTaggedConstants.MlFuncLanguageName,
                                            TaggedConstants.RoutineBodyOptions,1,
                                                RSTaggedConstants.ModelBindingRoutineBody,
                                        TaggedConstants.AsSubqueryClause,1,
                                            RSTaggedConstants.AsSelectTableContent,
                                   TaggedConstants.TableContentsSource,2,
                                    RSTaggedConstants.AsSelectTableContent,
                                    RSTaggedConstants.TableElementListWithTrailingConstraints,
                                   TaggedConstants.TableElementList,1,
                                    RSTaggedConstants.TableElementListWithTrailingConstraints,
                                   TaggedConstants.ViewOption,1,
                                    RSTaggedConstants.ViewWith,
                                   TaggedConstants.TableFactor,2,
                                    RSTaggedConstants.PivotUnPivotQuery,
                                    RSTaggedConstants.UnpivotObjectClause,
                                   TaggedConstants.TableReference,2,
                                    RSTaggedConstants.PivotUnPivotQuery,
                                    RSTaggedConstants.UnpivotObjectClause,
                                   TaggedConstants.FromElement,2,
                                    RSTaggedConstants.PivotUnPivotQuery,
                                    RSTaggedConstants.UnpivotObjectClause,
                                
                                   PgTaggedConstants.WithRoleOption, 1,
                                       RSTaggedConstants.WithRoleOption,
                                   PgTaggedConstants.Compound, 1,
                                       RSTaggedConstants.WithRoleOption,
                                   TaggedConstants.Compound, 3,
                                       RSTaggedConstants.WithRoleOption,
                                       RSTaggedConstants.AnalyzeStatement,
                                       RSTaggedConstants.Stat,
                                   
                                   TaggedConstants.Expr,5,
                                    RSTaggedConstants.AllKeywordExpr,
                                    RSTaggedConstants.ApproximateCountFunction,
                                    RSTaggedConstants.ObjectTransformFunction,
                                    RSTaggedConstants.PriorColumnExpr,
                                    RSTaggedConstants.SysdateFunction,
                                   PgTaggedConstants.AnalyzeStatement,1,
                                    RSTaggedConstants.AnalyzeStatement,
                                   TaggedConstants.Query,1,
                                    RSTaggedConstants.AnalyzeStatement,
                                   TaggedConstants.DataManipulationLanguage,1,
                                    RSTaggedConstants.AnalyzeStatement,
                                   TaggedConstants.Stat,2,
                                    RSTaggedConstants.AnalyzeStatement,
                                    RSTaggedConstants.Stat,
                                   TaggedConstants.MergeStatement,1,
                                    RSTaggedConstants.MergeStatement,
                                   TaggedConstants.DataManipulationLanguage,1,
                                    RSTaggedConstants.MergeStatement,
                                   TaggedConstants.SelectBody,1,
                                    RSTaggedConstants.SelectBody,
                                   PgTaggedConstants.Stat,1,
                                    RSTaggedConstants.Stat,
                                   TaggedConstants.PartitionBy,1,
                                    RSTaggedConstants.PartitionBy,

                    ],
                CompoundNames = [ //NOTE VERY IMPORTANT: This are pattern aliases to be used instead of full name. they must not exist as full name elsewhere.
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
                                 "AtAttributeAlias",
                                 "BackUpOption",
                                 "CancelCommand",
                                 "ContinueOrExitHandler",
                                 "CreateIdentityProvider",
                                 "DataFileInputFormat",
                                 "DataFileTypeFormat",
                                 "DistkeyOption",
                                 "DistStyleOption",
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
                                 "UnloadOptionWithKeyword",
                   ],

                CompoundMap = // maps Compound name to its Tag Id.
                    new Dictionary<string, int>{
                         {"AlterDataShare",0}, {"AlterDataShareFunctionClause",1}, {"AlterDataShareSchemaClause",2}, {"AlterDataShareTableClause",3}, {"SetIncludenewClause",4}, {"AlterAddPartition",5}, {"AlterColumnEncode",6}, {"AlterDistKey",7}, {"AlterDiststyle",8}, {"AlterDropPartition",9}, {"AlterEncodeAuto",10}, {"AlterMaskingForDatashares",11}, {"AlterPartitionSetLocation",12}, {"AlterRowLevelSecurity",13}, {"AlterSetFileFormat",14}, {"AlterSetLocation",15}, {"AlterSetTableProperties",16}, {"AlterSortkey",17}, {"ConjunctionType",18}, {"ForDataShares",19}, {"CopyColumnList",20}, {"CopyFormat",21}, {"CopyFromLocation",22}, {"CopyOption",23}, {"CatalogSchemaAttribute",24}, {"FromARNAttribute",25}, {"FromDatashareAttribute",26}, {"IsolationLevelAttribute",27}, {"CreateDataShare",28}, {"ManagedByClause",29}, {"SetPublicAccessibleClause",30}, {"CreateExternalFunction",31}, {"CreateExternalFunctionStart",32}, {"LambdaClause",33}, {"MaxBatchRowsClause",34}, {"MaxBatchSizeClause",35}, {"RetryTimeoutClause",36}, {"SageMakerClause",37}, {"MlFuncLanguageName",38}, {"ModelBindingProperty",39}, {"ModelBindingRoutineBody",40}, {"DistkeyColumnAttribute",41}, {"EncodeColumnAttribute",42}, {"GeneratedAsIdentityBody",43}, {"SortkeyColumnAttribute",44}, {"RowFormat",45}, {"RowFormatDelimited",46}, {"RowFormatSerde",47}, {"WithSerdeProperties",48}, {"Location",49}, {"PartitionedBy",50}, {"StoredAs",51}, {"TableProperties",52}, {"AsSelectTableContent",53}, {"TableElementListWithTrailingConstraints",54}, {"TrailingTableConstraint",55}, {"EncodeTableOption",56}, {"UserPasswordOption",57}, {"ViewWith",58}, {"AccountPrivilege",59}, {"NamespacePrivilege",60}, {"RLSPolicyClause",61}, {"ViaCatalogOption",62}, {"ExternalFunctionForPrivilege",63}, {"KeywordForPrivilege",64}, {"ForPrivilegeClause",65}, {"AllOrDefaultPrivilege",66}, {"ExternalObjectPrivilege",67}, {"LiteralExprPrivilege",68}, {"AlterDataSharePrivilege",69}, {"AlterDefaultPrivilege",70}, {"AlterTablePrivilege",71}, {"AlterUserPrivilege",72}, {"AnalyzePrivilege",73}, {"CancelPrivilege",74}, {"ColumnPrivileges",75}, {"CreateDataSharePrivilege",76}, {"CreateExternalFunctionPrivilege",77}, {"CreateFunctionPrivilege",78}, {"CreateLibraryPrivilege",79}, {"CreateModelPrivilege",80}, {"CreateProcedurePrivilege",81}, {"CreateSchemaPrivilege",82}, {"CreateViewPrivilege",83}, {"DropDataSharePrivilege",84}, {"DropLibraryPrivilege",85}, {"DropModelPrivilege",86}, {"DropSchemaPrivilege",87}, {"TruncateTablePrivilege",88}, {"VacuumPrivilege",89}, {"Privileges",90}, {"RLSPrivilege",91}, {"RoleListPrivilege",92}, {"ActionKeywordValue",93}, {"ObjectPrivilege",94}, {"CollateAttribute",95}, {"IamRoleClause",96}, {"AutoRefreshMaterializedOption",97}, {"PivotingForClause",98}, {"PivotingInClause",99}, {"PivotUnpivotBody",100}, {"PivotUnPivotQuery",101}, {"UnpivotObjectClause",102}, {"ExternalIdRoleOption",103}, {"SessionTimeoutRoleOption",104}, {"SyslogRoleOption",105}, {"WithRoleOption",106}, {"AllKeywordExpr",107}, {"AnalyzeStatement",108}, {"ApproximateCountFunction",109}, {"AtAttributeAlias",110}, {"BackUpOption",111}, {"CancelCommand",112}, {"ContinueOrExitHandler",113}, {"CreateIdentityProvider",114}, {"DataFileInputFormat",115}, {"DataFileTypeFormat",116}, {"DistkeyOption",117}, {"DistStyleOption",118}, {"MergeRemoveDuplicates",119}, {"MergeStatement",120}, {"NameAndParameters",121}, {"NonAtomic",122}, {"ObjectTransformFunction",123}, {"PartitionLocation",124}, {"PriorColumnExpr",125}, {"QuotaClause",126}, {"QuotaSize",127}, {"QuotaUnlimited",128}, {"SelectBody",129}, {"ShowProcedure",130}, {"SortkeyAuto",131}, {"SortkeyColumns",132}, {"Stat",133}, {"SysdateFunction",134}, {"TopClause",135}, {"EncryptedOption",136}, {"ManifestOption",137}, {"ParallelOption",138}, {"PartitionBy",139}, {"Unload",140}, {"UnloadFormat",141}, {"UnloadOptionAsLiteralValue",142}, {"UnloadOptionWithKeyword",143}
                    },

                Prefix = "RS",
            };
            // The returned setup holds tables that must stay in step by position. CompoundMap ids
            // 0 to 143 follow the order of the 144 CompoundNames, and the first 144 singleton
            // CompoundSets follow that same order. The next 28 singletons are the keyword,
            // operator and punctuator types. That gives 172 singleton entries, indices 0 to 171,
            // and 171 is the LastNodeType value. The three multi-member sets come after them. In
            // DescendantsInfo each count must equal the number of tags after it, for example
            // DataDefinitionLanguage,4 and then four RS tags. A wrong count makes every later
            // group read out of step. The same parent tag, such as TaggedConstants.Compound, Stat
            // or DataManipulationLanguage, appears in more than one group.
            return ref setup;
        }

        /// <summary>
        /// Its only job is to register the non-compound count with the base class. It returns the
        /// default Nil so that it can be used as a field initializer value. The static constructor
        /// stores that result in InitToken, which makes the call happen while the type is being
        /// initialized.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static Nil Init()
        {
            // 28 is the number of singleton CompoundSets after the 144 compound types:
            // ActionKeyword through YesOrNoKeyword, including Keyword, Operator, Punctuator and
            // TypeAliasKeyword. If a keyword-like type is added to or removed from that block,
            // this number has to change with it. Otherwise the registered count no longer matches
            // the layout, which ends at LastNodeType 171.
            RegisterNonCompoundCount(28);
            return default;
        }

        /// <summary>
        /// Each call creates a new RSTemplateReader, and nothing is cached here. The RS subclass is
        /// returned in place of the base reader, so template files are read with the RS dialect's
        /// reader.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader()
        {
            return new RSTemplateReader();
        }

        /// <summary>
        /// The template is loaded on first use and then kept. If the template field is still null,
        /// ReadTemplate&lt;RSPrettyPrinter&gt; reads "RSTemplate.pp", and the compound assignment
        /// both stores the result and returns it. Later calls return the stored object without
        /// reading the file again. Nothing here serializes the first call, so two threads arriving
        /// together can each read the file before one of the results is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate() => 
            template is not null ? template : template = ReadTemplate<RSPrettyPrinter>("RSTemplate.pp");

        /// <summary>
        /// When the base class reports that the language set has been updated, the static
        /// RSPrettyPrinter is reset. This keeps printing in line with the changed setup. The
        /// override does nothing else, so any other state tied to the setup is left as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated() => RSPrettyPrinter.Reset(); 

        /// <summary>
        /// Each read returns RSPrettyPrinter.Instance. That is the one static printer object, not a
        /// new printer per caller or per language-services object. It is the same static type that
        /// OnLanguageSetUpdated resets.
        /// </summary>
        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Gets a PrettyPrinter, thread safe.
        /// </summary>
        public override IPrettyPrinter PrettyPrinter => RSPrettyPrinter.Instance;

        /// <summary>
        /// The C# runtime runs this static constructor once per application domain, before the
        /// type's static members are first used. So Instance and InitToken are both set before any
        /// caller can read them.
        /// </summary>
        static RSLanguageServices()
        {
            // The one shared RSLanguageServices object is created here. The override members
            // above, such as the name, the comment marks and the line-ending finder, belong to
            // this instance.
            Instance = new RSLanguageServices();
            // Runs Init so that the non-compound count of 28 is registered as part of type
            // initialization. It happens right after Instance is created. The Nil result is kept
            // only so that the call has a value to assign.
            InitToken = Init();
        }
    }
}
