/*
 * Builds the table that ties each Vt node kind to the method that prepares a matcher for it, and
 * declares the matcher type for the add-table-element node. The constructor fills an array of
 * delegates indexed by VtConstants values. Each delegate takes an ICompound node and an
 * IPrepareContext and returns an IMatcher. Slots that no line assigns stay null.
 * VtAddTableElementMatcher keeps five sub-matchers, one for each part of that node, exactly as its
 * constructor receives them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Vt.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Each processor instance creates its own factory. The field is public and not readonly,
        /// so code holding the processor can replace it after construction.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();

        /// <summary>
        /// The table is filled once for each instance, inside this constructor. Because the class
        /// is abstract, a derived class's constructor body runs only after every entry below is in
        /// place, so any matching it starts there already sees the full table.
        /// </summary>
        public MatcherProcessor()
        {
            // The array has 120 slots, so every VtConstants value used below must lie between 0
            // and 119. A larger or negative value throws IndexOutOfRangeException while the
            // constructor runs. Assigning a new array also replaces whatever the field held
            // before.
            functions = new Func<ICompound, IPrepareContext, IMatcher>[120];
            // Each line binds an instance method group to one slot, so every delegate is tied to
            // this processor and can call its overrides. If two constants shared a value, the
            // later line would overwrite the earlier one, and the earlier method could no longer
            // be reached through the table.
            functions[VtConstants.AddTableElement] = PrepareAddTableElementMatcher;

            functions[VtConstants.AlterTableConstraintDefinition] = PrepareAlterTableConstraintDefinitionMatcher;

            functions[VtConstants.AlterTableSet] = PrepareAlterTableSetMatcher;

            functions[VtConstants.EncodingProjections] = PrepareEncodingProjectionsMatcher;

            functions[VtConstants.ForceOuter] = PrepareForceOuterMatcher;

            functions[VtConstants.Mergeout] = PrepareMergeoutMatcher;

            functions[VtConstants.PartitionReorganize] = PreparePartitionReorganizeMatcher;

            functions[VtConstants.RemovePartitioning] = PrepareRemovePartitioningMatcher;

            functions[VtConstants.Reorganize] = PrepareReorganizeMatcher;

            functions[VtConstants.SchemaPrivileges] = PrepareSchemaPrivilegesMatcher;

            functions[VtConstants.SetActivePartitionCount] = PrepareSetActivePartitionCountMatcher;

            functions[VtConstants.SetDropExpression] = PrepareSetDropExpressionMatcher;

            functions[VtConstants.SetSchema] = PrepareSetSchemaMatcher;

            functions[VtConstants.UsingParameters] = PrepareUsingParametersMatcher;

            // Procedure, external routine and table-creation kinds share the same flat table as
            // clauses, so a single lookup by kind number serves every kind of node.
            functions[VtConstants.CreateProcedureStart] = PrepareCreateProcedureStartMatcher;

            functions[VtConstants.ExternalRoutineBody] = PrepareExternalRoutineBodyMatcher;

            functions[VtConstants.AutoIncrementSequence] = PrepareAutoIncrementSequenceMatcher;

            functions[VtConstants.DefaultUsingClause] = PrepareDefaultUsingClauseMatcher;

            functions[VtConstants.SetUsingClause] = PrepareSetUsingClauseMatcher;

            functions[VtConstants.SetUsingColumnConstraint] = PrepareSetUsingColumnConstraintMatcher;

            functions[VtConstants.InheritedPrivilegesOption] = PrepareInheritedPrivilegesOptionMatcher;

            functions[VtConstants.KsafeOption] = PrepareKsafeOptionMatcher;

            functions[VtConstants.PartitionClauseOption] = PreparePartitionClauseOptionMatcher;

            functions[VtConstants.SegmentationSpecOption] = PrepareSegmentationSpecOptionMatcher;

            functions[VtConstants.AsCopyColumns] = PrepareAsCopyColumnsMatcher;

            functions[VtConstants.AsCopyFrom] = PrepareAsCopyFromMatcher;

            functions[VtConstants.AsCopyFromSource] = PrepareAsCopyFromSourceMatcher;

            functions[VtConstants.CreateExternalTableStart] = PrepareCreateExternalTableStartMatcher;

            functions[VtConstants.FromSourceOn] = PrepareFromSourceOnMatcher;

            functions[VtConstants.AsSubqueryClause] = PrepareAsSubqueryClauseMatcher;

            functions[VtConstants.LikeTableSource] = PrepareLikeTableSourceMatcher;

            functions[VtConstants.NoProjection] = PrepareNoProjectionMatcher;

            functions[VtConstants.ColumnNameDefinition] = PrepareColumnNameDefinitionMatcher;

            functions[VtConstants.CreateTableStart] = PrepareCreateTableStartMatcher;

            functions[VtConstants.CursorBoundDeclare] = PrepareCursorBoundDeclareMatcher;

            functions[VtConstants.CursorBoundOpenStatement] = PrepareCursorBoundOpenStatementMatcher;

            functions[VtConstants.CursorFetchStatement] = PrepareCursorFetchStatementMatcher;

            functions[VtConstants.CursorUnboundDeclare] = PrepareCursorUnboundDeclareMatcher;

            functions[VtConstants.CursorUnboundOpenStatement] = PrepareCursorUnboundOpenStatementMatcher;

            // Type-name kinds such as arrays, maps, rows and sets get their own slots, so each can
            // have its own prepare method.
            functions[VtConstants.ArrayType] = PrepareArrayTypeMatcher;

            functions[VtConstants.CanonicalFloatVarcharType] = PrepareCanonicalFloatVarcharTypeMatcher;

            functions[VtConstants.ComplexTypeDefinition] = PrepareComplexTypeDefinitionMatcher;

            functions[VtConstants.Date] = PrepareDateMatcher;

            functions[VtConstants.LongVarbinaryType] = PrepareLongVarbinaryTypeMatcher;

            functions[VtConstants.LongVarcharType] = PrepareLongVarcharTypeMatcher;

            functions[VtConstants.MapType] = PrepareMapTypeMatcher;

            functions[VtConstants.RefCursorType] = PrepareRefCursorTypeMatcher;

            functions[VtConstants.RowType] = PrepareRowTypeMatcher;

            functions[VtConstants.SetType] = PrepareSetTypeMatcher;

            functions[VtConstants.SmallDateTime] = PrepareSmallDateTimeMatcher;

            functions[VtConstants.Timezone] = PrepareTimezoneMatcher;

            functions[VtConstants.ActivePartitionCountExpr] = PrepareActivePartitionCountExprMatcher;

            functions[VtConstants.ExplicitSafeCast] = PrepareExplicitSafeCastMatcher;

            functions[VtConstants.NullsEqualExpr] = PrepareNullsEqualExprMatcher;

            functions[VtConstants.ParenthesizedRegex] = PrepareParenthesizedRegexMatcher;

            functions[VtConstants.Regex] = PrepareRegexMatcher;

            functions[VtConstants.RowExpression] = PrepareRowExpressionMatcher;

            functions[VtConstants.SetExpression] = PrepareSetExpressionMatcher;

            functions[VtConstants.CursorArg] = PrepareCursorArgMatcher;

            functions[VtConstants.CursorArgList] = PrepareCursorArgListMatcher;

            functions[VtConstants.ForCursorBody] = PrepareForCursorBodyMatcher;

            functions[VtConstants.ForRangeBody] = PrepareForRangeBodyMatcher;

            // Each operator, including the prefix and postfix forms of factorial, has a separate
            // kind and therefore a separate slot. Two spellings of one operation only share a
            // method if both lines name it.
            functions[VtConstants.DivisionOperator] = PrepareDivisionOperatorMatcher;

            functions[VtConstants.EqualVariantOperator] = PrepareEqualVariantOperatorMatcher;

            functions[VtConstants.ExclusiveOrOperator] = PrepareExclusiveOrOperatorMatcher;

            functions[VtConstants.ExponentiationOperator] = PrepareExponentiationOperatorMatcher;

            functions[VtConstants.AbsoluteOperator] = PrepareAbsoluteOperatorMatcher;

            functions[VtConstants.CubeRootOperator] = PrepareCubeRootOperatorMatcher;

            functions[VtConstants.FactorialOperator] = PrepareFactorialOperatorMatcher;

            functions[VtConstants.FactorialPrefixOperator] = PrepareFactorialPrefixOperatorMatcher;

            functions[VtConstants.SquareRootOperator] = PrepareSquareRootOperatorMatcher;

            // Query clause kinds such as match, pattern, limit and time series start here. The
            // order of lines does not change lookups, because each line writes only its own slot.
            functions[VtConstants.LikePredicate] = PrepareLikePredicateMatcher;

            functions[VtConstants.DefineBodyClauses] = PrepareDefineBodyClausesMatcher;

            functions[VtConstants.DefineEvent] = PrepareDefineEventMatcher;

            functions[VtConstants.LimitClause] = PrepareLimitClauseMatcher;

            functions[VtConstants.MatchClause] = PrepareMatchClauseMatcher;

            functions[VtConstants.MatchClauseBody] = PrepareMatchClauseBodyMatcher;

            functions[VtConstants.MatchRule] = PrepareMatchRuleMatcher;

            functions[VtConstants.PatternClause] = PreparePatternClauseMatcher;

            functions[VtConstants.TimeSeriesClause] = PrepareTimeSeriesClauseMatcher;

            functions[VtConstants.ViewInheritedPrivileges] = PrepareViewInheritedPrivilegesMatcher;

            functions[VtConstants.AccessrankClause] = PrepareAccessrankClauseMatcher;

            functions[VtConstants.AllProjections] = PrepareAllProjectionsMatcher;

            functions[VtConstants.EnabledDisabledConstraintOption] = PrepareEnabledDisabledConstraintOptionMatcher;

            functions[VtConstants.EncodedByClause] = PrepareEncodedByClauseMatcher;

            functions[VtConstants.EncodingClause] = PrepareEncodingClauseMatcher;

            functions[VtConstants.Epoch] = PrepareEpochMatcher;

            functions[VtConstants.EpochQuery] = PrepareEpochQueryMatcher;

            functions[VtConstants.EpochTime] = PrepareEpochTimeMatcher;

            functions[VtConstants.GroupByClause] = PrepareGroupByClauseMatcher;

            functions[VtConstants.GroupedClause] = PrepareGroupedClauseMatcher;

            functions[VtConstants.HashSegmentationClause] = PrepareHashSegmentationClauseMatcher;

            functions[VtConstants.InheritedPrivileges] = PrepareInheritedPrivilegesMatcher;

            functions[VtConstants.IntoClause] = PrepareIntoClauseMatcher;

            functions[VtConstants.LimitAll] = PrepareLimitAllMatcher;

            functions[VtConstants.OnCommitScope] = PrepareOnCommitScopeMatcher;

            functions[VtConstants.ProjectionClause] = PrepareProjectionClauseMatcher;

            functions[VtConstants.ProjectionsList] = PrepareProjectionsListMatcher;

            functions[VtConstants.RoutineBodyCompoundStat] = PrepareRoutineBodyCompoundStatMatcher;

            functions[VtConstants.SegmentationSpec] = PrepareSegmentationSpecMatcher;

            functions[VtConstants.SpecificLanguage] = PrepareSpecificLanguageMatcher;

            functions[VtConstants.Stat] = PrepareStatMatcher;

            functions[VtConstants.UnsegmentedClause] = PrepareUnsegmentedClauseMatcher;

            // This is the last registration. Kinds with no line here keep a null slot, so any code
            // that reads the table must handle null for those kinds.
            functions[VtConstants.ValueArgument] = PrepareValueArgumentMatcher;
        }

        public partial class VtAddTableElementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each field holds the sub-matcher for one part of the add-table-element node. The
            /// fields follow the same order as the constructor parameters.
            /// </summary>
            private OptionMatcher ColumnPropMatcher;
            private OptionMatcher IfNotExistsPropMatcher;
            private OptionMatcher LparPropMatcher;
            /// <summary>
            /// This is the only sequence matcher of the five. It is typed to SqlAddColumnElement,
            /// so it applies to the list of column elements, while the others are OptionMatcher
            /// instances for single parts.
            /// </summary>
            private ISeqMatcher<SqlAddColumnElement> ElementsPropMatcher;
            /// <summary>
            /// This matcher handles the closing part that pairs with LparPropMatcher. Keeping the
            /// two as separate fields lets each be matched on its own.
            /// </summary>
            private OptionMatcher RparPropMatcher;

            /// <summary>
            /// Stores the five sub-matchers as given, without checking them. The order is Column,
            /// IfNotExists, Lpar, Elements and Rpar. Four parameters share the OptionMatcher type,
            /// so swapping any two of them in a positional call still compiles but connects the
            /// wrong matcher to a part.
            /// </summary>
            public VtAddTableElementMatcher(OptionMatcher ColumnPropMatcher, OptionMatcher IfNotExistsPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlAddColumnElement> ElementsPropMatcher, OptionMatcher RparPropMatcher)
            {
                // The parameters have the same names as the fields, so the this. qualifier is
                // needed. Without it, each line would assign a parameter to itself and leave the
                // field null.
                this.ColumnPropMatcher = ColumnPropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.ElementsPropMatcher = ElementsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
        }
    }
}
