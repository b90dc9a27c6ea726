/*
 * Assigns a distinct integer code to each of 125 named kinds, numbered from 0 to 124 in
 * declaration order with no gaps or repeats. Each code appears twice: once as an internal
 * compile-time constant and once as a public static readonly field of the same name, minus the
 * underscore, that is initialized from that constant. Three alias constants mark where the
 * numbering splits into consecutive blocks: 0 to 103, 104 to 119 and 120 to 124. VtTaggedConstants
 * reads the public fields and sets bit 16 on each, so a kind added here also needs a public field
 * and a tagged entry there.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Vt.Sql.Ast
{
    /// <summary>
    /// Tells code-coverage tools to skip this class; it holds only field declarations and has no
    /// logic to exercise.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class VtConstants
    {
        /// <summary>
        /// Codes rise by exactly 1 per declaration starting at 0. Inserting a kind in the middle
        /// means renumbering every later code and rechecking the three alias markers. Appending
        /// after 124 only means moving _LastValue and adding the public and tagged fields. Because
        /// these are const, their values are substituted into each place that uses them when that
        /// code is built, so code that references them directly must be rebuilt to pick up a
        /// changed number.
        /// </summary>
        internal const int _AddTableElement = 0;
        internal const int _AlterTableConstraintDefinition = 1;
        internal const int _AlterTableSet = 2;
        internal const int _EncodingProjections = 3;
        internal const int _ForceOuter = 4;
        internal const int _Mergeout = 5;
        internal const int _PartitionReorganize = 6;
        internal const int _RemovePartitioning = 7;
        internal const int _Reorganize = 8;
        internal const int _SchemaPrivileges = 9;
        internal const int _SetActivePartitionCount = 10;
        internal const int _SetDropExpression = 11;
        internal const int _SetSchema = 12;
        internal const int _UsingParameters = 13;
        internal const int _CreateProcedureStart = 14;
        internal const int _ExternalRoutineBody = 15;
        internal const int _AutoIncrementSequence = 16;
        internal const int _DefaultUsingClause = 17;
        internal const int _SetUsingClause = 18;
        internal const int _SetUsingColumnConstraint = 19;
        internal const int _InheritedPrivilegesOption = 20;
        internal const int _KsafeOption = 21;
        internal const int _PartitionClauseOption = 22;
        internal const int _SegmentationSpecOption = 23;
        internal const int _AsCopyColumns = 24;
        internal const int _AsCopyFrom = 25;
        internal const int _AsCopyFromSource = 26;
        internal const int _CreateExternalTableStart = 27;
        internal const int _FromSourceOn = 28;
        internal const int _AsSubqueryClause = 29;
        internal const int _LikeTableSource = 30;
        internal const int _NoProjection = 31;
        internal const int _ColumnNameDefinition = 32;
        /// <summary>
        /// _Date is 42, and VtTaggedConstants turns it into 42 | 65536 = 65578. Renumbering any
        /// code here shifts its tagged value by the same amount.
        /// </summary>
        internal const int _CreateTableStart = 33;
        internal const int _CursorBoundDeclare = 34;
        internal const int _CursorBoundOpenStatement = 35;
        internal const int _CursorFetchStatement = 36;
        internal const int _CursorUnboundDeclare = 37;
        internal const int _CursorUnboundOpenStatement = 38;
        internal const int _ArrayType = 39;
        internal const int _CanonicalFloatVarcharType = 40;
        internal const int _ComplexTypeDefinition = 41;
        internal const int _Date = 42;
        internal const int _LongVarbinaryType = 43;
        internal const int _LongVarcharType = 44;
        internal const int _MapType = 45;
        internal const int _RefCursorType = 46;
        internal const int _RowType = 47;
        internal const int _SetType = 48;
        internal const int _SmallDateTime = 49;
        internal const int _Timezone = 50;
        internal const int _ActivePartitionCountExpr = 51;
        internal const int _ExplicitSafeCast = 52;
        internal const int _NullsEqualExpr = 53;
        internal const int _ParenthesizedRegex = 54;
        internal const int _Regex = 55;
        internal const int _RowExpression = 56;
        internal const int _SetExpression = 57;
        internal const int _CursorArg = 58;
        internal const int _CursorArgList = 59;
        internal const int _ForCursorBody = 60;
        internal const int _ForRangeBody = 61;
        internal const int _DivisionOperator = 62;
        internal const int _EqualVariantOperator = 63;
        internal const int _ExclusiveOrOperator = 64;
        internal const int _ExponentiationOperator = 65;
        internal const int _AbsoluteOperator = 66;
        internal const int _CubeRootOperator = 67;
        internal const int _FactorialOperator = 68;
        internal const int _FactorialPrefixOperator = 69;
        internal const int _SquareRootOperator = 70;
        internal const int _LikePredicate = 71;
        internal const int _DefineBodyClauses = 72;
        internal const int _DefineEvent = 73;
        internal const int _LimitClause = 74;
        internal const int _MatchClause = 75;
        internal const int _MatchClauseBody = 76;
        internal const int _MatchRule = 77;
        internal const int _PatternClause = 78;
        internal const int _TimeSeriesClause = 79;
        internal const int _ViewInheritedPrivileges = 80;
        internal const int _AccessrankClause = 81;
        internal const int _AllProjections = 82;
        internal const int _EnabledDisabledConstraintOption = 83;
        internal const int _EncodedByClause = 84;
        internal const int _EncodingClause = 85;
        internal const int _Epoch = 86;
        internal const int _EpochQuery = 87;
        internal const int _EpochTime = 88;
        internal const int _GroupByClause = 89;
        internal const int _GroupedClause = 90;
        internal const int _HashSegmentationClause = 91;
        internal const int _InheritedPrivileges = 92;
        internal const int _IntoClause = 93;
        internal const int _LimitAll = 94;
        internal const int _OnCommitScope = 95;
        internal const int _ProjectionClause = 96;
        internal const int _ProjectionsList = 97;
        internal const int _RoutineBodyCompoundStat = 98;
        internal const int _SegmentationSpec = 99;
        internal const int _SpecificLanguage = 100;
        internal const int _Stat = 101;
        internal const int _UnsegmentedClause = 102;
        internal const int _ValueArgument = 103;
        /// <summary>
        /// LastCompoundValue aliases _ValueArgument, so it equals 103 and is not a code of its own;
        /// the first block is exactly the codes c with c &lt;= LastCompoundValue. A kind added to
        /// this block must go before _ValueArgument, or the alias must be repointed, otherwise a
        /// range test against 103 would leave it out. It has no public static readonly counterpart,
        /// so only code with internal access can read it.
        /// </summary>
        internal const int LastCompoundValue = _ValueArgument;
        /// <summary>
        /// The second block starts here at 104, directly after LastCompoundValue. Because the
        /// numbering is contiguous, a code c is in this block exactly when LastCompoundValue &lt; c
        /// &lt;= _LastLeafValue, that is 104 through 119, sixteen codes in all.
        /// </summary>
        internal const int _AllFirst = 104;
        internal const int _DeletePreserveKeyword = 105;
        internal const int _EncodingKeyword = 106;
        internal const int _EventEvents = 107;
        internal const int _FlexibleKeyword = 108;
        internal const int _IncludeExcludeMaterializeKeyword = 109;
        internal const int _InheritedViewPrivilegesKeyword = 110;
        internal const int _Keyword = 111;
        internal const int _LanguageNameKeyword = 112;
        internal const int _LikeOperator = 113;
        internal const int _LocalGlobalKeyword = 114;
        internal const int _Operator = 115;
        internal const int _Punctuator = 116;
        internal const int _RegexOperator = 117;
        internal const int _SetDropKeyword = 118;
        internal const int _TypeAliasKeyword = 119;
        /// <summary>
        /// _LastLeafValue aliases _TypeAliasKeyword and equals 119. Like the other markers it takes
        /// no number of its own, so the next real code, _AlterTableSetAction, continues at 120
        /// without skipping one.
        /// </summary>
        internal const int _LastLeafValue = _TypeAliasKeyword;
        /// <summary>
        /// The third block runs from 120 through 124, five codes, bounded above by _LastValue; a
        /// range test for codes above _LastLeafValue selects exactly these.
        /// </summary>
        internal const int _AlterTableSetAction = 120;
        internal const int _BinaryOperatorBase = 121;
        internal const int _UnaryOperatorBase = 122;
        internal const int _Compound = 123;
        internal const int _ProjectionsOption = 124;
        /// <summary>
        /// _LastValue aliases the highest code, 124, so the range 0 through _LastValue spans all
        /// 125 codes; a table indexed by code would need _LastValue + 1 = 125 slots. Adding a code
        /// past 124 requires moving this alias to the new last name.
        /// </summary>
        internal const int _LastValue = _ProjectionsOption;

        /// <summary>
        /// The public fields are static readonly, so they are read from this class at run time
        /// rather than copied into callers, and other assemblies see the current numbering without
        /// being rebuilt. Each one is initialized from its same-named const, so the two always hold
        /// the same value, whatever order these lines are in.
        /// </summary>
        public static readonly int AddTableElement = _AddTableElement;
        public static readonly int AlterTableConstraintDefinition = _AlterTableConstraintDefinition;
        public static readonly int AlterTableSet = _AlterTableSet;
        public static readonly int EncodingProjections = _EncodingProjections;
        public static readonly int ForceOuter = _ForceOuter;
        public static readonly int Mergeout = _Mergeout;
        public static readonly int PartitionReorganize = _PartitionReorganize;
        public static readonly int RemovePartitioning = _RemovePartitioning;
        public static readonly int Reorganize = _Reorganize;
        public static readonly int SchemaPrivileges = _SchemaPrivileges;
        public static readonly int SetActivePartitionCount = _SetActivePartitionCount;
        public static readonly int SetDropExpression = _SetDropExpression;
        public static readonly int SetSchema = _SetSchema;
        public static readonly int UsingParameters = _UsingParameters;
        public static readonly int CreateProcedureStart = _CreateProcedureStart;
        public static readonly int ExternalRoutineBody = _ExternalRoutineBody;
        public static readonly int AutoIncrementSequence = _AutoIncrementSequence;
        public static readonly int DefaultUsingClause = _DefaultUsingClause;
        public static readonly int SetUsingClause = _SetUsingClause;
        public static readonly int SetUsingColumnConstraint = _SetUsingColumnConstraint;
        public static readonly int InheritedPrivilegesOption = _InheritedPrivilegesOption;
        public static readonly int KsafeOption = _KsafeOption;
        public static readonly int PartitionClauseOption = _PartitionClauseOption;
        public static readonly int SegmentationSpecOption = _SegmentationSpecOption;
        public static readonly int AsCopyColumns = _AsCopyColumns;
        public static readonly int AsCopyFrom = _AsCopyFrom;
        public static readonly int AsCopyFromSource = _AsCopyFromSource;
        public static readonly int CreateExternalTableStart = _CreateExternalTableStart;
        public static readonly int FromSourceOn = _FromSourceOn;
        public static readonly int AsSubqueryClause = _AsSubqueryClause;
        public static readonly int LikeTableSource = _LikeTableSource;
        public static readonly int NoProjection = _NoProjection;
        public static readonly int ColumnNameDefinition = _ColumnNameDefinition;
        public static readonly int CreateTableStart = _CreateTableStart;
        public static readonly int CursorBoundDeclare = _CursorBoundDeclare;
        public static readonly int CursorBoundOpenStatement = _CursorBoundOpenStatement;
        public static readonly int CursorFetchStatement = _CursorFetchStatement;
        public static readonly int CursorUnboundDeclare = _CursorUnboundDeclare;
        public static readonly int CursorUnboundOpenStatement = _CursorUnboundOpenStatement;
        public static readonly int ArrayType = _ArrayType;
        public static readonly int CanonicalFloatVarcharType = _CanonicalFloatVarcharType;
        public static readonly int ComplexTypeDefinition = _ComplexTypeDefinition;
        /// <summary>
        /// Static field initializers run in textual order inside the type initializer, and a
        /// readonly field read before its own initializer runs would still be 0. That cannot happen
        /// here, because every initializer reads a const rather than another field, so reordering
        /// these lines is harmless.
        /// </summary>
        public static readonly int Date = _Date;
        public static readonly int LongVarbinaryType = _LongVarbinaryType;
        public static readonly int LongVarcharType = _LongVarcharType;
        public static readonly int MapType = _MapType;
        public static readonly int RefCursorType = _RefCursorType;
        public static readonly int RowType = _RowType;
        public static readonly int SetType = _SetType;
        public static readonly int SmallDateTime = _SmallDateTime;
        public static readonly int Timezone = _Timezone;
        public static readonly int ActivePartitionCountExpr = _ActivePartitionCountExpr;
        public static readonly int ExplicitSafeCast = _ExplicitSafeCast;
        public static readonly int NullsEqualExpr = _NullsEqualExpr;
        public static readonly int ParenthesizedRegex = _ParenthesizedRegex;
        public static readonly int Regex = _Regex;
        public static readonly int RowExpression = _RowExpression;
        public static readonly int SetExpression = _SetExpression;
        public static readonly int CursorArg = _CursorArg;
        public static readonly int CursorArgList = _CursorArgList;
        public static readonly int ForCursorBody = _ForCursorBody;
        public static readonly int ForRangeBody = _ForRangeBody;
        public static readonly int DivisionOperator = _DivisionOperator;
        public static readonly int EqualVariantOperator = _EqualVariantOperator;
        public static readonly int ExclusiveOrOperator = _ExclusiveOrOperator;
        public static readonly int ExponentiationOperator = _ExponentiationOperator;
        public static readonly int AbsoluteOperator = _AbsoluteOperator;
        public static readonly int CubeRootOperator = _CubeRootOperator;
        public static readonly int FactorialOperator = _FactorialOperator;
        public static readonly int FactorialPrefixOperator = _FactorialPrefixOperator;
        public static readonly int SquareRootOperator = _SquareRootOperator;
        public static readonly int LikePredicate = _LikePredicate;
        public static readonly int DefineBodyClauses = _DefineBodyClauses;
        public static readonly int DefineEvent = _DefineEvent;
        public static readonly int LimitClause = _LimitClause;
        public static readonly int MatchClause = _MatchClause;
        public static readonly int MatchClauseBody = _MatchClauseBody;
        public static readonly int MatchRule = _MatchRule;
        public static readonly int PatternClause = _PatternClause;
        public static readonly int TimeSeriesClause = _TimeSeriesClause;
        public static readonly int ViewInheritedPrivileges = _ViewInheritedPrivileges;
        public static readonly int AccessrankClause = _AccessrankClause;
        public static readonly int AllProjections = _AllProjections;
        public static readonly int EnabledDisabledConstraintOption = _EnabledDisabledConstraintOption;
        public static readonly int EncodedByClause = _EncodedByClause;
        public static readonly int EncodingClause = _EncodingClause;
        public static readonly int Epoch = _Epoch;
        public static readonly int EpochQuery = _EpochQuery;
        public static readonly int EpochTime = _EpochTime;
        public static readonly int GroupByClause = _GroupByClause;
        public static readonly int GroupedClause = _GroupedClause;
        public static readonly int HashSegmentationClause = _HashSegmentationClause;
        public static readonly int InheritedPrivileges = _InheritedPrivileges;
        public static readonly int IntoClause = _IntoClause;
        public static readonly int LimitAll = _LimitAll;
        public static readonly int OnCommitScope = _OnCommitScope;
        public static readonly int ProjectionClause = _ProjectionClause;
        public static readonly int ProjectionsList = _ProjectionsList;
        public static readonly int RoutineBodyCompoundStat = _RoutineBodyCompoundStat;
        public static readonly int SegmentationSpec = _SegmentationSpec;
        public static readonly int SpecificLanguage = _SpecificLanguage;
        public static readonly int Stat = _Stat;
        public static readonly int UnsegmentedClause = _UnsegmentedClause;
        /// <summary>
        /// ValueArgument is 103, the last code of the first block in the public list; since
        /// LastCompoundValue has no public form, outside code can reach that boundary only through
        /// this field's value.
        /// </summary>
        public static readonly int ValueArgument = _ValueArgument;
        /// <summary>
        /// AllFirst, 104, opens the second block in the public list.
        /// </summary>
        public static readonly int AllFirst = _AllFirst;
        public static readonly int DeletePreserveKeyword = _DeletePreserveKeyword;
        public static readonly int EncodingKeyword = _EncodingKeyword;
        public static readonly int EventEvents = _EventEvents;
        public static readonly int FlexibleKeyword = _FlexibleKeyword;
        public static readonly int IncludeExcludeMaterializeKeyword = _IncludeExcludeMaterializeKeyword;
        public static readonly int InheritedViewPrivilegesKeyword = _InheritedViewPrivilegesKeyword;
        public static readonly int Keyword = _Keyword;
        public static readonly int LanguageNameKeyword = _LanguageNameKeyword;
        public static readonly int LikeOperator = _LikeOperator;
        public static readonly int LocalGlobalKeyword = _LocalGlobalKeyword;
        public static readonly int Operator = _Operator;
        public static readonly int Punctuator = _Punctuator;
        public static readonly int RegexOperator = _RegexOperator;
        public static readonly int SetDropKeyword = _SetDropKeyword;
        /// <summary>
        /// TypeAliasKeyword is 119 and equals _LastLeafValue, closing the second block.
        /// </summary>
        public static readonly int TypeAliasKeyword = _TypeAliasKeyword;
        /// <summary>
        /// AlterTableSetAction, 120, opens the third block.
        /// </summary>
        public static readonly int AlterTableSetAction = _AlterTableSetAction;
        public static readonly int BinaryOperatorBase = _BinaryOperatorBase;
        public static readonly int UnaryOperatorBase = _UnaryOperatorBase;
        public static readonly int Compound = _Compound;
        /// <summary>
        /// ProjectionsOption is 124, the highest public code, and equals _LastValue. A kind
        /// appended after it needs a const with the next number, a moved _LastValue, a public field
        /// here and a matching entry in VtTaggedConstants.
        /// </summary>
        public static readonly int ProjectionsOption = _ProjectionsOption;
    }
}
