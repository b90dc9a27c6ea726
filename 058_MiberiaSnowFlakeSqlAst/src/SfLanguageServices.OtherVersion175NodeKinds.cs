/*
 * Describes a SQL dialect to the shared language-services framework and names the ANSI SQL
 * services as its parent. Small overrides supply the comment markers and the characters that end a
 * line. CreateLanguageSetup fills one LanguageSetup value with tables keyed by the dialect's tag
 * constants: tag sets, a flat list of dialect tags under each base ANSI tag, and the compound node
 * names with a name-to-index map. The pretty-printer members return one shared SfPrettyPrinter and
 * a template that is read once and then cached. The static constructor creates Instance and then
 * runs Init, which registers a count of 12.
 */
using Zenletia.Common.AST;
using System.CodeDom;
using System.Collections.Immutable;
using Miberia.Common.Text;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using System;
using Zenletia.Common;
using Miberia.SnowFlake.Sql.Tools.PrettyPrinter;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// Most overrides here return constants. The one large piece of data is the LanguageSetup built
    /// in CreateLanguageSetup. Its tag sets, name list and name map share one index order, so a new
    /// node kind has to be placed at the same position in each of them.
    /// </summary>
    public class SfLanguageServices : LanguageServices
    {
        /*
         * IMPORTANT: Since it inherits behavior from the AST Miberia.AnsiSql
         * then it needs to be match the node tags and names in the same way.
         */
        protected override string InitName => "SnowSQL";

        /// <summary>
        /// The array holds exactly one line-comment marker, "--". Supporting a second form means
        /// adding another string to this array.
        /// </summary>
        protected override ImmutableArray<string> InitLineCommentMarks() =>
            ImmutableArray.Create("--");

        protected override ImmutableArray<(string open, string close)> InitBlockCommentMarks() =>
            ImmutableArray.Create(("/*", "*/"));

        protected override (string lineMark, string openBlockMark, string closeBlockMark) InitCommentedAstMarks() =>
            ("--", "--", null);

        /// <summary>
        /// Builds a new EolFinder on every call, so callers never share a finder or its character
        /// array. The target-typed new takes its type from the return type.
        /// </summary>
        protected override EolFinder CreateEolFinder()
        {
            // The line-end characters are carriage return and line feed, plus the Unicode
            // terminators U+0085 (next line), U+2028 (line separator) and U+2029 (paragraph
            // separator). Text split on this finder therefore breaks lines at any of these five,
            // not only at CR and LF.
            return new(true, true, new char[] { '\r', '\n', '\u0085', '\u2028', '\u2029' });
        }


        /// <summary>
        /// Builds every dialect table and writes them all into the caller's LanguageSetup variable.
        /// In C#, out parameters are implicitly scoped, and [UnscopedRef] is what allows the method
        /// to return setup by reference. The returned ref therefore points at the caller's own
        /// variable, and writes through either name reach the same storage. The body is almost all
        /// data, and ExcludeFromCodeCoverage keeps it out of coverage reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            // Tag sets, one int array per entry. The first 164 entries are one-tag sets in the
            // same order as databaseData and CompoundMap, so CreateSchema sits at index 8 in all
            // three. Next come 12 more singletons, AtBeforeKeyword through StorageKindKeyword,
            // that have no name entry. Then come 22 further sets that group related tags, such as
            // the three timestamp kinds, the nine data types, and Fetch with Limit. One of these
            // is empty, and some repeat a tag that already has its own singleton, such as
            // NameExprFileFormatOption and Query.
            var sets = new[]
            {
                new[] { SfTaggedConstants.CommentClause },
                new[] { SfTaggedConstants.SetMultipleVariables },
                new[] { SfTaggedConstants.SetSingleVariable },
                new[] { SfTaggedConstants.CopyGrants },
                new[] { SfTaggedConstants.DdlIdentConfigurationValue },
                new[] { SfTaggedConstants.DdlLiteralConfigurationValue },
                new[] { SfTaggedConstants.SimpleDdlConfigurationElement },
                new[] { SfTaggedConstants.CreateStandardDatabase },
                new[] { SfTaggedConstants.CreateSchema },
                new[] { SfTaggedConstants.DataRetentionTime },
                new[] { SfTaggedConstants.DropSchema },
                new[] { SfTaggedConstants.TimestampLTZ },
                new[] { SfTaggedConstants.TimestampNTZ },
                new[] { SfTaggedConstants.TimestampTZ },
                new[] { SfTaggedConstants.ByteintType },
                new[] { SfTaggedConstants.DoubleType },
                new[] { SfTaggedConstants.NumberType },
                new[] { SfTaggedConstants.ArrayType },
                new[] { SfTaggedConstants.ObjectType },
                new[] { SfTaggedConstants.VariantType },
                new[] { SfTaggedConstants.BinaryType },
                new[] { SfTaggedConstants.StringType },
                new[] { SfTaggedConstants.TextType },
                new[] { SfTaggedConstants.CreateDynamicTable },
                new[] { SfTaggedConstants.DownstreamConfigurationValue },
                new[] { SfTaggedConstants.CreateFileFormat },
                new[] { SfTaggedConstants.NameExprFileFormatOption },
                new[] { SfTaggedConstants.CreateFunction },
                new[] { SfTaggedConstants.CreateProcedure },
                new[] { SfTaggedConstants.ExecuteAsClause },
                new[] { SfTaggedConstants.NotNull },
                new[] { SfTaggedConstants.RoutineBody },
                new[] { SfTaggedConstants.CreateMaskingPolicy },
                new[] { SfTaggedConstants.MaskingPolicyBody },
                new[] { SfTaggedConstants.NameDataType },
                new[] { SfTaggedConstants.AlterSession },
                new[] { SfTaggedConstants.AlterSessionSet },
                new[] { SfTaggedConstants.AlterSessionSetParameter },
                new[] { SfTaggedConstants.AlterSessionUnset },
                new[] { SfTaggedConstants.CreateTag },
                new[] { SfTaggedConstants.DefaultNotNull },
                new[] { SfTaggedConstants.SetUnsetAlterOption },
                new[] { SfTaggedConstants.CreateStage },
                new[] { SfTaggedConstants.NameExprStageOption },
                new[] { SfTaggedConstants.Secure },
                new[] { SfTaggedConstants.CreateStream },
                new[] { SfTaggedConstants.CreateStreamSourceStage },
                new[] { SfTaggedConstants.CreateStreamSourceTable },
                new[] { SfTaggedConstants.CreateSequence },
                new[] { SfTaggedConstants.SequenceGeneratorIncrementByOption },
                new[] { SfTaggedConstants.SequenceGeneratorStartWithOption },
                new[] { SfTaggedConstants.ClusterBy },
                new[] { SfTaggedConstants.AddColumnDefinition },
                new[] { SfTaggedConstants.AddOutOfLineConstraint },
                new[] { SfTaggedConstants.AlterColumnDefinition },
                new[] { SfTaggedConstants.AlterColumnDefinitionElement },
                new[] { SfTaggedConstants.AlterTableDropColumn },
                new[] { SfTaggedConstants.AlterTableRename },
                new[] { SfTaggedConstants.AlterTableStatement },
                new[] { SfTaggedConstants.AtBeforeTimeTravel },
                new[] { SfTaggedConstants.CloneTableSource },
                new[] { SfTaggedConstants.CollateClause },
                new[] { SfTaggedConstants.ColumnDefinitionAsValue },
                new[] { SfTaggedConstants.CreateTable },
                new[] { SfTaggedConstants.CreateTableLikeClause },
                new[] { SfTaggedConstants.SetMaskingPolicy },
                new[] { SfTaggedConstants.TableContentsSourceOption },
                new[] { SfTaggedConstants.TimeTravelOption },
                new[] { SfTaggedConstants.TransientTableScope },
                new[] { SfTaggedConstants.VolatileTableScope },
                new[] { SfTaggedConstants.ColumnNameComment },
                new[] { SfTaggedConstants.ViewClusterBy },
                new[] { SfTaggedConstants.ViewCopyGrants },
                new[] { SfTaggedConstants.WithTagOption },
                new[] { SfTaggedConstants.CopyInto },
                new[] { SfTaggedConstants.CopyIntoColNames },
                new[] { SfTaggedConstants.CopyIntoFromClause },
                new[] { SfTaggedConstants.FileFormatCopyIntoOption },
                new[] { SfTaggedConstants.CopyIntoStagePath },
                new[] { SfTaggedConstants.FileFormat },
                new[] { SfTaggedConstants.FileFormatName },
                new[] { SfTaggedConstants.ConditionalMultiTableInsertValues },
                new[] { SfTaggedConstants.Delete },
                new[] { SfTaggedConstants.InsertMultiTableStatementBody },
                new[] { SfTaggedConstants.InsertStatementStart },
                new[] { SfTaggedConstants.InsertValuesConstructor },
                new[] { SfTaggedConstants.MergeUsing },
                new[] { SfTaggedConstants.MultiTableInsert },
                new[] { SfTaggedConstants.TruncateTable },
                new[] { SfTaggedConstants.UnconditionalMultiTableInsertValues },
                new[] { SfTaggedConstants.SemiStructuredAccessExpression },
                new[] { SfTaggedConstants.DataTypeSize },
                new[] { SfTaggedConstants.Ltrim },
                new[] { SfTaggedConstants.Rtrim },
                new[] { SfTaggedConstants.Trim },
                new[] { SfTaggedConstants.CharacterSubstringFunctionExpr },
                new[] { SfTaggedConstants.CommaLengthExpr },
                new[] { SfTaggedConstants.TryCastFunction },
                new[] { SfTaggedConstants.EmptyQuery },
                new[] { SfTaggedConstants.Fetch },
                new[] { SfTaggedConstants.Limit },
                new[] { SfTaggedConstants.NestedQuerySyntax },
                new[] { SfTaggedConstants.Offset },
                new[] { SfTaggedConstants.QuerySyntax },
                new[] { SfTaggedConstants.SelectBody },
                new[] { SfTaggedConstants.Top },
                new[] { SfTaggedConstants.ViewQuerySyntax },
                new[] { SfTaggedConstants.WithManagedAccess },
                new[] { SfTaggedConstants.ScriptingBlock },
                new[] { SfTaggedConstants.AssignStat },
                new[] { SfTaggedConstants.AsStringBody },
                new[] { SfTaggedConstants.AtName },
                new[] { SfTaggedConstants.Begin },
                new[] { SfTaggedConstants.Caller },
                new[] { SfTaggedConstants.Owner },
                new[] { SfTaggedConstants.CloneStatement },
                new[] { SfTaggedConstants.ColonAssign },
                new[] { SfTaggedConstants.CommentOn },
                new[] { SfTaggedConstants.Commit },
                new[] { SfTaggedConstants.CompoundStat },
                new[] { SfTaggedConstants.ComputedColumnDefinition },
                new[] { SfTaggedConstants.CursorDeclaration },
                new[] { SfTaggedConstants.DefaultDDLCollation },
                new[] { SfTaggedConstants.DefaultMode },
                new[] { SfTaggedConstants.DefaultParameterDeclaration },
                new[] { SfTaggedConstants.DefaultSequenceColumnOption },
                new[] { SfTaggedConstants.DollarCharacterExpression },
                new[] { SfTaggedConstants.DoubleDollarSignBody },
                new[] { SfTaggedConstants.DropFunction },
                new[] { SfTaggedConstants.DropProcedure },
                new[] { SfTaggedConstants.DummyColumnDefinition },
                new[] { SfTaggedConstants.ElseIf },
                new[] { SfTaggedConstants.ElseIntoStatement },
                new[] { SfTaggedConstants.ExceptionData },
                new[] { SfTaggedConstants.ExceptionDeclaration },
                new[] { SfTaggedConstants.ExceptionOther },
                new[] { SfTaggedConstants.ExecuteDollarSignBody },
                new[] { SfTaggedConstants.ExprOuterJoin },
                new[] { SfTaggedConstants.File },
                new[] { SfTaggedConstants.ForCursorBody },
                new[] { SfTaggedConstants.ForRangeBody },
                new[] { SfTaggedConstants.ForWithDeclarationStat },
                new[] { SfTaggedConstants.Global },
                new[] { SfTaggedConstants.Local },
                new[] { SfTaggedConstants.IfStatement },
                new[] { SfTaggedConstants.InlineDeclaration },
                new[] { SfTaggedConstants.MaxDataExtensionTime },
                new[] { SfTaggedConstants.NameExprPutOption },
                new[] { SfTaggedConstants.ProcedureJsBody },
                new[] { SfTaggedConstants.Put },
                new[] { SfTaggedConstants.Query },
                new[] { SfTaggedConstants.Raise },
                new[] { SfTaggedConstants.ResultsetDeclaration },
                new[] { SfTaggedConstants.ReturnStat },
                new[] { SfTaggedConstants.RowAccessPolicy },
                new[] { SfTaggedConstants.SpecificLanguague },
                new[] { SfTaggedConstants.Stat },
                new[] { SfTaggedConstants.TableScope },
                new[] { SfTaggedConstants.Unpivot },
                new[] { SfTaggedConstants.UseStatement },
                new[] { SfTaggedConstants.Using },
                new[] { SfTaggedConstants.VariableDeclarationSpecification },
                new[] { SfTaggedConstants.WhenIntoStatement },
                new[] { SfTaggedConstants.While },
                new[] { SfTaggedConstants.AtBeforeKeyword },
                new[] { SfTaggedConstants.CascadeRestrictKeyword },
                new[] { SfTaggedConstants.DdlConfigurationKeyword },
                new[] { SfTaggedConstants.FileTypeKeyword },
                new[] { SfTaggedConstants.FirstAllKeyword },
                new[] { SfTaggedConstants.Keyword },
                new[] { SfTaggedConstants.LanguagueNameKeyword },
                new[] { SfTaggedConstants.Operator },
                new[] { SfTaggedConstants.ProcedureBodyString },
                new[] { SfTaggedConstants.Punctuator },
                new[] { SfTaggedConstants.TimestampOffsetStatementKeyword },
                new[] { SfTaggedConstants.StorageKindKeyword },
                new[] { SfTaggedConstants.SetMultipleVariables, SfTaggedConstants.SetSingleVariable },
                new[] { SfTaggedConstants.DdlIdentConfigurationValue, SfTaggedConstants.DdlLiteralConfigurationValue, SfTaggedConstants.DownstreamConfigurationValue },
                new[] { SfTaggedConstants.TimestampLTZ, SfTaggedConstants.TimestampNTZ, SfTaggedConstants.TimestampTZ },
                new[] { SfTaggedConstants.ByteintType, SfTaggedConstants.DoubleType, SfTaggedConstants.NumberType, SfTaggedConstants.ArrayType, SfTaggedConstants.ObjectType, SfTaggedConstants.VariantType, SfTaggedConstants.BinaryType, SfTaggedConstants.StringType, SfTaggedConstants.TextType },
                new[] { SfTaggedConstants.NameExprFileFormatOption },
                new[] { SfTaggedConstants.AlterSessionSet, SfTaggedConstants.AlterSessionUnset },
                new[] { SfTaggedConstants.CreateStreamSourceStage, SfTaggedConstants.CreateStreamSourceTable },
                new[] { SfTaggedConstants.SetUnsetAlterOption, SfTaggedConstants.AddColumnDefinition, SfTaggedConstants.AddOutOfLineConstraint, SfTaggedConstants.AlterColumnDefinition, SfTaggedConstants.AlterTableDropColumn },
                new[] { SfTaggedConstants.AddColumnDefinition, SfTaggedConstants.AlterTableDropColumn },
                new[] { SfTaggedConstants.AddOutOfLineConstraint},
                new[] { SfTaggedConstants.FileFormatCopyIntoOption},
                new[] { SfTaggedConstants.CopyIntoFromClause, SfTaggedConstants.CopyIntoStagePath},
                new[] { SfTaggedConstants.ConditionalMultiTableInsertValues, SfTaggedConstants.UnconditionalMultiTableInsertValues},
                new[] { SfTaggedConstants.DdlIdentConfigurationValue, SfTaggedConstants.DdlLiteralConfigurationValue, SfTaggedConstants.DownstreamConfigurationValue, SfTaggedConstants.NameExprFileFormatOption, 
                        SfTaggedConstants.MaskingPolicyBody, SfTaggedConstants.NameDataType, SfTaggedConstants.AlterSessionSet, SfTaggedConstants.AlterSessionSetParameter, SfTaggedConstants.AlterSessionUnset, 
                        SfTaggedConstants.DefaultNotNull, SfTaggedConstants.CreateStreamSourceStage, SfTaggedConstants.CreateStreamSourceTable, SfTaggedConstants.AlterColumnDefinitionElement, 
                        SfTaggedConstants.AtBeforeTimeTravel, SfTaggedConstants.CollateClause, SfTaggedConstants.TimeTravelOption, SfTaggedConstants.WithTagOption, 
                        SfTaggedConstants.CopyIntoColNames, SfTaggedConstants.CopyIntoFromClause, SfTaggedConstants.FileFormatCopyIntoOption, SfTaggedConstants.CopyIntoStagePath, SfTaggedConstants.FileFormatName, SfTaggedConstants.ConditionalMultiTableInsertValues,
                        SfTaggedConstants.UnconditionalMultiTableInsertValues, SfTaggedConstants.Offset, SfTaggedConstants.WithManagedAccess, SfTaggedConstants.ColonAssign, SfTaggedConstants.DefaultDDLCollation, SfTaggedConstants.DefaultMode, SfTaggedConstants.DefaultSequenceColumnOption,
                        SfTaggedConstants.ExceptionData, SfTaggedConstants.File, SfTaggedConstants.NameExprPutOption, SfTaggedConstants.Query, SfTaggedConstants.VariableDeclarationSpecification},
                new[] { SfTaggedConstants.Fetch, SfTaggedConstants.Limit },
                new[] { SfTaggedConstants.Begin, SfTaggedConstants.Commit },
                new[] { SfTaggedConstants.Caller, SfTaggedConstants.Owner },
                Array.Empty<int>(),
                new[] { SfTaggedConstants.Global, SfTaggedConstants.Local },
                new[] { SfTaggedConstants.NameExprPutOption },
                new[] { SfTaggedConstants.Query },
                new[] { SfTaggedConstants.ColonAssign, SfTaggedConstants.DefaultMode },
            };

            // Flat descendant table. Each entry is a base tag from SqlTaggedConstants, then a
            // count n, then n dialect tags. The first entry is Atom, 4, followed by Keyword,
            // Operator, ProcedureBodyString and Punctuator, and the next entry begins at
            // SqlTaggedConstants.CommentClause. Only the count marks where an entry ends, so each
            // count must equal the number of tags after it. For example, Stat, 39 is followed by
            // exactly 39 tags. A wrong count would pull the next base tag in as a child and shift
            // every later entry. One dialect tag may appear under several base tags; CreateSchema
            // appears under four.
            var nodes = new[]
            {
                SqlTaggedConstants.Atom, 4, SfTaggedConstants.Keyword, SfTaggedConstants.Operator, SfTaggedConstants.ProcedureBodyString, SfTaggedConstants.Punctuator,
                SqlTaggedConstants.CommentClause, 1, SfTaggedConstants.CommentClause,
                SqlTaggedConstants.Compound, 110, SfTaggedConstants.CommentClause, SfTaggedConstants.CopyGrants, SfTaggedConstants.SimpleDdlConfigurationElement, SfTaggedConstants.CreateStandardDatabase,
                SfTaggedConstants.CreateSchema, SfTaggedConstants.DataRetentionTime, SfTaggedConstants.DropSchema,
                SfTaggedConstants.CreateDynamicTable, SfTaggedConstants.CreateFileFormat, SfTaggedConstants.CreateFunction,
                SfTaggedConstants.CreateProcedure, SfTaggedConstants.ExecuteAsClause, SfTaggedConstants.NotNull,
                SfTaggedConstants.RoutineBody, SfTaggedConstants.CreateMaskingPolicy, SfTaggedConstants.AlterSession,
                SfTaggedConstants.CreateTag, SfTaggedConstants.CreateStage, SfTaggedConstants.NameExprStageOption,
                SfTaggedConstants.Secure, SfTaggedConstants.CreateStream, SfTaggedConstants.CreateSequence,
                SfTaggedConstants.SequenceGeneratorIncrementByOption, SfTaggedConstants.SequenceGeneratorStartWithOption,
                SfTaggedConstants.ClusterBy, SfTaggedConstants.AlterTableStatement,
                SfTaggedConstants.CloneTableSource, SfTaggedConstants.ColumnDefinitionAsValue, SfTaggedConstants.CreateTable,
                SfTaggedConstants.CreateTableLikeClause, SfTaggedConstants.SetMaskingPolicy,
                SfTaggedConstants.TableContentsSourceOption, SfTaggedConstants.TransientTableScope,
                SfTaggedConstants.VolatileTableScope, SfTaggedConstants.ColumnNameComment, SfTaggedConstants.ViewClusterBy,
                SfTaggedConstants.ViewCopyGrants, SfTaggedConstants.CopyInto,
                SfTaggedConstants.FileFormat, SfTaggedConstants.Delete,
                SfTaggedConstants.InsertMultiTableStatementBody,
                SfTaggedConstants.InsertStatementStart, SfTaggedConstants.InsertValuesConstructor, SfTaggedConstants.MergeUsing, 
                SfTaggedConstants.MultiTableInsert, SfTaggedConstants.TruncateTable,
                SfTaggedConstants.SemiStructuredAccessExpression, SfTaggedConstants.DataTypeSize,
                SfTaggedConstants.Ltrim, SfTaggedConstants.Rtrim, SfTaggedConstants.Trim,
                SfTaggedConstants.CharacterSubstringFunctionExpr, SfTaggedConstants.CommaLengthExpr, SfTaggedConstants.TryCastFunction,
                SfTaggedConstants.EmptyQuery,
                SfTaggedConstants.NestedQuerySyntax,
                SfTaggedConstants.QuerySyntax, SfTaggedConstants.SelectBody,
                SfTaggedConstants.Top, SfTaggedConstants.ViewQuerySyntax,
                SfTaggedConstants.ScriptingBlock, SfTaggedConstants.AssignStat,
                SfTaggedConstants.AsStringBody, SfTaggedConstants.AtName,
                SfTaggedConstants.CloneStatement,
                SfTaggedConstants.CommentOn,
                SfTaggedConstants.CompoundStat,
                SfTaggedConstants.ComputedColumnDefinition, SfTaggedConstants.CursorDeclaration,
                SfTaggedConstants.DefaultParameterDeclaration,
                SfTaggedConstants.DollarCharacterExpression, SfTaggedConstants.DoubleDollarSignBody,
                SfTaggedConstants.DropFunction, SfTaggedConstants.DropProcedure,
                SfTaggedConstants.DummyColumnDefinition, SfTaggedConstants.ElseIf,
                SfTaggedConstants.ElseIntoStatement,
                SfTaggedConstants.ExceptionDeclaration, SfTaggedConstants.ExceptionOther,
                SfTaggedConstants.ExecuteDollarSignBody, SfTaggedConstants.ExprOuterJoin, SfTaggedConstants.ForCursorBody, 
                SfTaggedConstants.ForRangeBody, SfTaggedConstants.ForWithDeclarationStat,
                SfTaggedConstants.IfStatement, SfTaggedConstants.InlineDeclaration,
                SfTaggedConstants.MaxDataExtensionTime,
                SfTaggedConstants.ProcedureJsBody, SfTaggedConstants.Put, SfTaggedConstants.Raise,
                SfTaggedConstants.ResultsetDeclaration, SfTaggedConstants.ReturnStat,
                SfTaggedConstants.RowAccessPolicy,
                SfTaggedConstants.SpecificLanguague, SfTaggedConstants.Stat,
                SfTaggedConstants.TableScope, SfTaggedConstants.Unpivot,
                SfTaggedConstants.UseStatement, SfTaggedConstants.Using, SfTaggedConstants.WhenIntoStatement, 
                SfTaggedConstants.While, SfTaggedConstants.Set, SfTaggedConstants.TimestampTime, SfTaggedConstants.DataType, 
                SfTaggedConstants.AlterTableAction, SfTaggedConstants.Compound, 
                SfTaggedConstants.FetchLimit, SfTaggedConstants.BaseTransaction, SfTaggedConstants.CallerOrOwner, SfTaggedConstants.GlobalOrLocal,
                SqlTaggedConstants.CreateDatabase, 1, SfTaggedConstants.CreateStandardDatabase,
                SqlTaggedConstants.DataDefinitionLanguage, 19, SfTaggedConstants.CreateStandardDatabase,
                SfTaggedConstants.CreateSchema, SfTaggedConstants.DropSchema,
                SfTaggedConstants.CreateDynamicTable, SfTaggedConstants.CreateFileFormat, SfTaggedConstants.CreateFunction,
                SfTaggedConstants.CreateProcedure, SfTaggedConstants.CreateMaskingPolicy, SfTaggedConstants.AlterSession,
                SfTaggedConstants.CreateTag, SfTaggedConstants.CreateStage, SfTaggedConstants.CreateStream, SfTaggedConstants.CreateSequence,
                SfTaggedConstants.AlterTableStatement, SfTaggedConstants.CreateTable,
                SfTaggedConstants.TruncateTable, SfTaggedConstants.DropFunction, SfTaggedConstants.DropProcedure,
                SfTaggedConstants.Set,
                SqlTaggedConstants.Stat, 39, SfTaggedConstants.CreateStandardDatabase, SfTaggedConstants.CreateSchema, SfTaggedConstants.DropSchema,
                SfTaggedConstants.CreateDynamicTable, SfTaggedConstants.CreateFileFormat, SfTaggedConstants.CreateFunction,
                SfTaggedConstants.CreateProcedure, SfTaggedConstants.CreateMaskingPolicy, SfTaggedConstants.AlterSession,
                SfTaggedConstants.CreateTag, SfTaggedConstants.CreateStage, SfTaggedConstants.CreateStream, SfTaggedConstants.CreateSequence,
                SfTaggedConstants.AlterTableStatement, SfTaggedConstants.CreateTable, SfTaggedConstants.CopyInto,
                SfTaggedConstants.Delete, SfTaggedConstants.MultiTableInsert, SfTaggedConstants.TruncateTable,
                SfTaggedConstants.EmptyQuery, SfTaggedConstants.NestedQuerySyntax, SfTaggedConstants.QuerySyntax,
                SfTaggedConstants.ScriptingBlock, SfTaggedConstants.AssignStat,
                SfTaggedConstants.CommentOn,
                SfTaggedConstants.CompoundStat,
                SfTaggedConstants.DropFunction, SfTaggedConstants.DropProcedure,
                SfTaggedConstants.ForWithDeclarationStat, SfTaggedConstants.IfStatement,
                SfTaggedConstants.InlineDeclaration, SfTaggedConstants.Put,
                SfTaggedConstants.Raise, SfTaggedConstants.ReturnStat, SfTaggedConstants.Stat, SfTaggedConstants.UseStatement, SfTaggedConstants.While,
                SfTaggedConstants.Set,
                SfTaggedConstants.BaseTransaction,
                SqlTaggedConstants.CreateSchema, 1, SfTaggedConstants.CreateSchema,
                SqlTaggedConstants.CreateFunction, 1, SfTaggedConstants.CreateFunction,
                SqlTaggedConstants.CreateProcedure, 1, SfTaggedConstants.CreateProcedure,
                SqlTaggedConstants.RoutineBody, 4, SfTaggedConstants.RoutineBody, SfTaggedConstants.AsStringBody,
                                                   SfTaggedConstants.DoubleDollarSignBody, SfTaggedConstants.ProcedureJsBody,
                SqlTaggedConstants.AlterStatement, 2, SfTaggedConstants.AlterSession, SfTaggedConstants.AlterTableStatement,
                SqlTaggedConstants.StartOption, 1, SfTaggedConstants.Secure,
                SqlTaggedConstants.SequenceGeneratorDefinition, 1, SfTaggedConstants.CreateSequence,
                SqlTaggedConstants.SequenceGeneratorIncrementByOption, 1, SfTaggedConstants.SequenceGeneratorIncrementByOption,
                SqlTaggedConstants.BasicSequenceGeneratorOption, 1, SfTaggedConstants.SequenceGeneratorIncrementByOption,
                SqlTaggedConstants.SequenceGeneratorStartWithOption, 1, SfTaggedConstants.SequenceGeneratorStartWithOption,
                SqlTaggedConstants.ClusterBy, 1, SfTaggedConstants.ClusterBy,
                SqlTaggedConstants.AlterTableStatement, 1, SfTaggedConstants.AlterTableStatement,
                SqlTaggedConstants.TableContentsSource, 2, SfTaggedConstants.CloneTableSource , SfTaggedConstants.CreateTableLikeClause,
                SqlTaggedConstants.TableElement, 3, SfTaggedConstants.ColumnDefinitionAsValue, SfTaggedConstants.ComputedColumnDefinition, SfTaggedConstants.DummyColumnDefinition,
                SqlTaggedConstants.CreateTable, 1, SfTaggedConstants.CreateTable,
                SqlTaggedConstants.AlterColumnAction, 1, SfTaggedConstants.SetMaskingPolicy,
                SqlTaggedConstants.TableScope, 3, SfTaggedConstants.TransientTableScope,SfTaggedConstants.VolatileTableScope, SfTaggedConstants.TableScope,
                SqlTaggedConstants.Name, 2, SfTaggedConstants.ColumnNameComment, SfTaggedConstants.AtName,
                SqlTaggedConstants.ViewSpecification, 2, SfTaggedConstants.ViewClusterBy, SfTaggedConstants.ViewCopyGrants,
                SqlTaggedConstants.Delete, 1, SfTaggedConstants.Delete,
                SqlTaggedConstants.DataManipulationLanguage, 5, SfTaggedConstants.Delete, SfTaggedConstants.MultiTableInsert, 
                SfTaggedConstants.NestedQuerySyntax, SfTaggedConstants.QuerySyntax, SfTaggedConstants.CommentOn,
                SqlTaggedConstants.InsertStatementBody, 1, SfTaggedConstants.InsertMultiTableStatementBody,
                SqlTaggedConstants.InsertStatementStart, 1, SfTaggedConstants.InsertStatementStart,
                SqlTaggedConstants.InsertIntoValues, 1, SfTaggedConstants.InsertValuesConstructor,
                SqlTaggedConstants.MergeUsing, 1, SfTaggedConstants.MergeUsing,
                SqlTaggedConstants.InsertStatement, 1, SfTaggedConstants.MultiTableInsert,
                SqlTaggedConstants.ExprName, 1, SfTaggedConstants.SemiStructuredAccessExpression,
                SqlTaggedConstants.Expr, 9, SfTaggedConstants.SemiStructuredAccessExpression, SfTaggedConstants.DataTypeSize,
                SfTaggedConstants.Ltrim, SfTaggedConstants.Rtrim, SfTaggedConstants.Trim, SfTaggedConstants.CharacterSubstringFunctionExpr,
                SfTaggedConstants.TryCastFunction, 
                SfTaggedConstants.DollarCharacterExpression, SfTaggedConstants.ExprOuterJoin,
                SqlTaggedConstants.ArgumentBase, 1, SfTaggedConstants.DataTypeSize,
                SqlTaggedConstants.StringValueFunctionExpr, 4, SfTaggedConstants.Ltrim, SfTaggedConstants.Rtrim, SfTaggedConstants.Trim, SfTaggedConstants.CharacterSubstringFunctionExpr,
                SqlTaggedConstants.TrimFunction, 1, SfTaggedConstants.Trim,
                SqlTaggedConstants.Query, 2, SfTaggedConstants.NestedQuerySyntax, SfTaggedConstants.QuerySyntax,
                SqlTaggedConstants.SetQuery, 1, SfTaggedConstants.QuerySyntax,
                SqlTaggedConstants.SelectBody, 1, SfTaggedConstants.SelectBody,
                SqlTaggedConstants.SelectBodyClause, 3, SfTaggedConstants.Top, SfTaggedConstants.Using, SfTaggedConstants.FetchLimit,
                SqlTaggedConstants.ViewQuery, 1, SfTaggedConstants.ViewQuerySyntax,
                SqlTaggedConstants.CompoundStat, 1, SfTaggedConstants.CompoundStat,
                SqlTaggedConstants.ParameterDeclaration, 1, SfTaggedConstants.DefaultParameterDeclaration,
                SqlTaggedConstants.DropFunction, 1, SfTaggedConstants.DropFunction,
                SqlTaggedConstants.DropStatement, 2, SfTaggedConstants.DropFunction, SfTaggedConstants.DropProcedure,
                SqlTaggedConstants.DropProcedure, 1, SfTaggedConstants.DropProcedure,
                SqlTaggedConstants.ElseIf, 1, SfTaggedConstants.ElseIf,
                SqlTaggedConstants.CaseOption, 2, SfTaggedConstants.ElseIntoStatement, SfTaggedConstants.WhenIntoStatement,
                SqlTaggedConstants.ExceptionCondition, 1, SfTaggedConstants.ExceptionOther,
                SqlTaggedConstants.ExecuteBody, 1, SfTaggedConstants.ExecuteDollarSignBody,
                SqlTaggedConstants.BaseForBody, 2, SfTaggedConstants.ForCursorBody, SfTaggedConstants.ForRangeBody,
                SqlTaggedConstants.ForRangeBody, 1, SfTaggedConstants.ForRangeBody,
                SqlTaggedConstants.IfStatement, 1, SfTaggedConstants.IfStatement,
                SqlTaggedConstants.BaseIf, 1, SfTaggedConstants.IfStatement,
                SqlTaggedConstants.LanguageName, 1, SfTaggedConstants.SpecificLanguague,
                SqlTaggedConstants.FromElement, 1, SfTaggedConstants.Unpivot,
                SqlTaggedConstants.Using, 1, SfTaggedConstants.Using,
                SqlTaggedConstants.While, 1, SfTaggedConstants.While,
                SqlTaggedConstants.DateTime, 1, SfTaggedConstants.TimestampTime,
                SqlTaggedConstants.DataType, 1, SfTaggedConstants.DataType,
                SqlTaggedConstants.AlterTableAction, 1, SfTaggedConstants.AlterTableAction,
                SqlTaggedConstants.TransactionControlLanguage, 1, SfTaggedConstants.BaseTransaction
            };
            // Names of the 164 compound kinds. Position i here matches CompoundSets[i] and the
            // value that CompoundMap gives for the name. Names are spelled exactly as the tags
            // are, including SpecificLanguague, so lookups must use that spelling. The 12 extra
            // singleton tags have no name here, and neither do grouping tags such as Set, DataType
            // or FetchLimit that appear in the descendant table.
            var databaseData = new[]
            {
                "CommentClause", "SetMultipleVariables", "SetSingleVariable",
                "CopyGrants", "DdlIdentConfigurationValue", "DdlLiteralConfigurationValue",
                "SimpleDdlConfigurationElement",
                "CreateStandardDatabase",
                "CreateSchema", "DataRetentionTime", "DropSchema",
                "TimestampLTZ", "TimestampNTZ", "TimestampTZ", "ByteintType",
                "DoubleType", "NumberType", "ArrayType", "ObjectType", "VariantType",
                "BinaryType", "StringType", "TextType", "CreateDynamicTable",
                "DownstreamConfigurationValue", "CreateFileFormat", "NameExprFileFormatOption",
                "CreateFunction", "CreateProcedure", "ExecuteAsClause", "NotNull", "RoutineBody",
                "CreateMaskingPolicy", "MaskingPolicyBody", "NameDataType", "AlterSession", "AlterSessionSet",
                "AlterSessionSetParameter", "AlterSessionUnset", "CreateTag", "DefaultNotNull", "SetUnsetAlterOption",
                "CreateStage", "NameExprStageOption", "Secure", "CreateStream", "CreateStreamSourceStage",
                "CreateStreamSourceTable", "CreateSequence", "SequenceGeneratorIncrementByOption",
                "SequenceGeneratorStartWithOption", "ClusterBy", "AddColumnDefinition", "AddOutOfLineConstraint", "AlterColumnDefinition",
                "AlterColumnDefinitionElement", "AlterTableDropColumn", "AlterTableRename", "AlterTableStatement", "AtBeforeTimeTravel", 
                "CloneTableSource", "CollateClause", "ColumnDefinitionAsValue", "CreateTable", "CreateTableLikeClause", 
                "SetMaskingPolicy", "TableContentsSourceOption", "TimeTravelOption", "TransientTableScope", "VolatileTableScope", 
                "ColumnNameComment", "ViewClusterBy", "ViewCopyGrants","WithTagOption", "CopyInto", "CopyIntoColNames", 
                "CopyIntoFromClause", "FileFormatCopyIntoOption", "CopyIntoStagePath", "FileFormat", "FileFormatName", "ConditionalMultiTableInsertValues",
                "Delete", "InsertMultiTableStatementBody",
                "InsertStatementStart", "InsertValuesConstructor", "MergeUsing", "MultiTableInsert", "TruncateTable", 
                "UnconditionalMultiTableInsertValues", "SemiStructuredAccessExpression", "DataTypeSize",
                "Ltrim", "Rtrim", "Trim", "CharacterSubstringFunctionExpr", "CommaLengthExpr", "TryCastFunction", "EmptyQuery",
                "Fetch", "Limit", "NestedQuerySyntax", "Offset", "QuerySyntax", "SelectBody", "Top",
                "ViewQuerySyntax", "WithManagedAccess", "ScriptingBlock", "AssignStat", "AsStringBody", "AtName", "Begin", "Caller", "Owner", "CloneStatement",
                "ColonAssign", "CommentOn", "Commit", "CompoundStat", "ComputedColumnDefinition", "CursorDeclaration", "DefaultDDLCollation", 
                "DefaultMode", "DefaultParameterDeclaration",
                "DefaultSequenceColumnOption", "DollarCharacterExpression", "DoubleDollarSignBody", "DropFunction",
                "DropProcedure", "DummyColumnDefinition", "ElseIf", "ElseIntoStatement", "ExceptionData",
                "ExceptionDeclaration", "ExceptionOther", "ExecuteDollarSignBody",
                "ExprOuterJoin", "File", "ForCursorBody", "ForRangeBody", "ForWithDeclarationStat", "Global", "Local",
                "IfStatement", "InlineDeclaration", "MaxDataExtensionTime", "NameExprPutOption", "ProcedureJsBody", "Put", "Query",
                "Raise", "ResultsetDeclaration", "ReturnStat", "RowAccessPolicy", "SpecificLanguague", "Stat", "TableScope",
                "Unpivot", "UseStatement", "Using", "VariableDeclarationSpecification", "WhenIntoStatement", "While"
            };
            // Starting from default gives the out parameter a definite value before its fields are
            // written, which C# requires. Any LanguageSetup field not assigned below keeps its
            // default value.
            setup = default(LanguageSetup);
            // Parent is the shared ANSI SQL services instance. The descendant table relates the
            // SqlTaggedConstants tags to this dialect's SfTaggedConstants tags.
            setup.Parent = SqlLanguageServices.Instance;
            setup.Extent = 1;
            setup.LastNodeType = 175;
            // CompoundSets, DescendantsInfo and CompoundNames receive the three arrays built
            // above. The first 164 positions of CompoundSets and all 164 of CompoundNames share
            // one index order.
            setup.CompoundSets = sets;
            setup.DescendantsInfo = nodes;
            setup.CompoundNames = databaseData;
            // Reverse lookup from compound name to its index in databaseData and in the singleton
            // part of CompoundSets. For example, "CreateSchema" maps to 8 and "While" maps to 163,
            // the last name. The collection initializer calls Add for each pair, so a name listed
            // twice throws ArgumentException while the setup is being built. Nothing here checks
            // that a number matches its name's position, so a mismatch has to be caught by hand
            // when names are added or moved.
            setup.CompoundMap = new Dictionary<string, int>()
            {
                { "CommentClause", 0}, { "SetMultipleVariables", 1}, { "SetSingleVariable", 2}, { "CopyGrants", 3},
                { "DdlIdentConfigurationValue", 4}, { "DdlLiteralConfigurationValue", 5}, 
                { "SimpleDdlConfigurationElement", 6}, { "CreateStandardDatabase", 7}, { "CreateSchema", 8},
                { "DataRetentionTime", 9},
                { "DropSchema", 10},
                { "TimestampLTZ", 11}, { "TimestampNTZ", 12}, { "TimestampTZ", 13}, { "ByteintType", 14}, { "DoubleType", 15}, { "NumberType", 16}, { "ArrayType", 17}, { "ObjectType", 18}, { "VariantType", 19}, { "BinaryType", 20}, { "StringType", 21}, { "TextType", 22},
                { "CreateDynamicTable", 23}, { "DownstreamConfigurationValue", 24}, { "CreateFileFormat", 25}, { "NameExprFileFormatOption", 26}, { "CreateFunction", 27},
                { "CreateProcedure", 28}, { "ExecuteAsClause", 29}, { "NotNull", 30}, { "RoutineBody", 31}, { "CreateMaskingPolicy", 32}, { "MaskingPolicyBody", 33},
                { "NameDataType", 34}, { "AlterSession", 35}, { "AlterSessionSet", 36}, { "AlterSessionSetParameter", 37}, { "AlterSessionUnset", 38},
                { "CreateTag", 39}, { "DefaultNotNull", 40}, { "SetUnsetAlterOption", 41},
                { "CreateStage", 42}, { "NameExprStageOption", 43}, { "Secure", 44}, { "CreateStream", 45}, { "CreateStreamSourceStage", 46}, { "CreateStreamSourceTable", 47}, 
                { "CreateSequence", 48},
                { "SequenceGeneratorIncrementByOption", 49}, { "SequenceGeneratorStartWithOption", 50}, { "ClusterBy", 51},
                { "AddColumnDefinition", 52}, { "AddOutOfLineConstraint", 53}, { "AlterColumnDefinition", 54}, { "AlterColumnDefinitionElement", 55},
                { "AlterTableDropColumn", 56}, { "AlterTableRename", 57}, { "AlterTableStatement", 58}, { "AtBeforeTimeTravel", 59}, { "CloneTableSource", 60}, 
                { "CollateClause", 61}, { "ColumnDefinitionAsValue", 62}, { "CreateTable", 63}, { "CreateTableLikeClause", 64}, { "SetMaskingPolicy", 65},
                { "TableContentsSourceOption", 66}, { "TimeTravelOption", 67}, { "TransientTableScope", 68}, { "VolatileTableScope", 69},
                { "ColumnNameComment", 70}, { "ViewClusterBy", 71}, { "ViewCopyGrants", 72}, { "WithTagOption", 73}, 
                { "CopyInto", 74}, { "CopyIntoColNames", 75}, 
                { "CopyIntoFromClause", 76}, { "FileFormatCopyIntoOption", 77}, 
                { "CopyIntoStagePath", 78}, { "FileFormat", 79}, { "FileFormatName", 80},
                { "ConditionalMultiTableInsertValues", 81}, { "Delete", 82}, { "InsertMultiTableStatementBody", 83}, { "InsertStatementStart", 84},
                { "InsertValuesConstructor", 85}, { "MergeUsing", 86}, { "MultiTableInsert", 87}, { "TruncateTable", 88}, 
                 { "UnconditionalMultiTableInsertValues", 89}, { "SemiStructuredAccessExpression", 90}, { "DataTypeSize", 91}, { "Ltrim", 92}, { "Rtrim", 93}, { "Trim", 94}, { "CharacterSubstringFunctionExpr", 95}, 
                { "CommaLengthExpr", 96}, { "TryCastFunction", 97}, { "EmptyQuery", 98},
                { "Fetch", 99}, { "Limit", 100}, { "NestedQuerySyntax", 101}, { "Offset", 102}, { "QuerySyntax", 103}, 
                { "SelectBody", 104}, { "Top", 105}, { "ViewQuerySyntax", 106}, { "WithManagedAccess", 107}, 
                { "ScriptingBlock", 108}, { "AssignStat", 109},
                { "AsStringBody", 110}, { "AtName", 111}, { "Begin", 112}, { "Caller", 113}, { "Owner", 114}, { "CloneStatement", 115}, { "ColonAssign", 116},
                { "CommentOn", 117}, { "Commit", 118}, { "CompoundStat", 119}, 
                { "ComputedColumnDefinition", 120}, 
                { "CursorDeclaration", 121}, { "DefaultDDLCollation", 122}, 
                { "DefaultMode", 123}, { "DefaultParameterDeclaration", 124}, 
                { "DefaultSequenceColumnOption", 125}, { "DollarCharacterExpression", 126}, { "DoubleDollarSignBody", 127}, { "DropFunction", 128}, 
                { "DropProcedure", 129}, 
                { "DummyColumnDefinition", 130}, { "ElseIf", 131}, { "ElseIntoStatement", 132}, { "ExceptionData", 133}, { "ExceptionDeclaration", 134}, { "ExceptionOther", 135}, { "ExecuteDollarSignBody", 136}, { "ExprOuterJoin", 137}, { "File", 138},
                { "ForCursorBody", 139}, { "ForRangeBody", 140}, { "ForWithDeclarationStat", 141}, { "Global", 142}, { "Local", 143}, { "IfStatement", 144}, { "InlineDeclaration", 145}, { "MaxDataExtensionTime", 146}, { "NameExprPutOption", 147}, 
                { "ProcedureJsBody", 148}, { "Put", 149}, { "Query", 150}, { "Raise", 151}, 
                { "ResultsetDeclaration", 152}, { "ReturnStat", 153}, { "RowAccessPolicy", 154}, { "SpecificLanguague", 155}, 
                { "Stat", 156}, { "TableScope", 157}, { "Unpivot", 158}, { "UseStatement", 159}, { "Using", 160}, { "VariableDeclarationSpecification", 161},
                { "WhenIntoStatement", 162}, { "While", 163}
            };
            // The prefix is "Sf", the same one carried by the dialect's own types:
            // SfTaggedConstants, SfPrettyPrinter and SfTemplateReader.
            setup.Prefix = "Sf";
            // Returns a reference to the caller's out variable rather than a copy of the struct;
            // [UnscopedRef] is what allows this return.
            return ref setup;
        }

        /// <summary>
        /// Runs once from the static constructor to register the dialect's non-compound count with
        /// LanguageServices. It then returns default(Nil), which the static constructor stores in
        /// InitToken. It is excluded from coverage like the other setup members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Nil Init()
        {
            // The 12 equals the number of tags that get a singleton set but no compound name:
            // AtBeforeKeyword, CascadeRestrictKeyword, DdlConfigurationKeyword, FileTypeKeyword,
            // FirstAllKeyword, Keyword, LanguagueNameKeyword, Operator, ProcedureBodyString,
            // Punctuator, TimestampOffsetStatementKeyword and StorageKindKeyword. Adding or
            // removing such a tag changes this number as well.
            LanguageServices.RegisterNonCompoundCount(12);
            return default(Nil);
        }

        /// <summary>
        /// Supplies the dialect's own TemplateReader. Each call returns a fresh SfTemplateReader,
        /// so no reader state is carried from one call to the next.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader()
        {
            return new SfTemplateReader();
        }

        /// <summary>
        /// Returns the pretty-printer template, reading it on the first request and returning the
        /// stored object on later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate()
        {
            // The ?? reads SfTemplate.pp through ReadTemplate with SfPrettyPrinter as the type
            // argument only while template is null. The assignment inside the expression stores
            // the result and also returns it. If ReadTemplate produced null, the file would be
            // read again on each call.
            return template ??
                (template = ReadTemplate<SfPrettyPrinter>("SfTemplate.pp"));
        }

        /// <summary>
        /// Each time this override runs it calls SfPrettyPrinter.Reset and does nothing else. It
        /// takes no arguments and uses no state from this class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated() =>
            SfPrettyPrinter.Reset();

        /// <summary>
        /// Every read returns whatever SfPrettyPrinter.Instance holds at that moment, so all
        /// callers share that printer. Unlike the template, nothing is cached in this class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => SfPrettyPrinter.Instance;

        /// <summary>
        /// Static constructor, run once by the runtime before the type is first used. It assigns
        /// Instance before calling Init, so Instance is already set when the count is registered.
        /// </summary>
        static SfLanguageServices()
        {
            // Creating the instance here runs the SfLanguageServices instance constructor, and
            // through it the LanguageServices constructor, before Init is called.
            Instance = new SfLanguageServices();
            // Because this runs inside the static constructor, RegisterNonCompoundCount(12)
            // executes once as part of type initialization. The returned Nil is kept in InitToken.
            InitToken = Init();
        }
    }

}
