/*
 * Builds a second numbering by setting bit 16 (value 65536) on each public code from VtConstants,
 * giving 125 static readonly fields with the same names. Every base code lies between 0 and 124,
 * so the tag never overlaps a base bit. Each tagged value therefore equals its base plus 65536,
 * the tagged values run from 65536 to 65660, and none of them coincides with an untagged code.
 * Masking a tagged value with 0xFFFF recovers its base code, and testing bit 16 tells the two
 * numberings apart.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Vt.Sql.Ast
{
    /// <summary>
    /// Excluded from coverage measurement like VtConstants; the class holds only field
    /// initializers.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class VtTaggedConstants
    {
        /// <summary>
        /// ExtentMask is 1 &lt;&lt; 16 = 65536, a single bit, so OR-ing it in adds exactly 65536 to
        /// any code below 65536. A base code of 65536 or more would share that bit and could no
        /// longer be told apart from a tagged one. Being const, it is fixed before any static field
        /// here is initialized, so field order does not affect it.
        /// </summary>
        const int ExtentMask = 1 << 16;

        /// <summary>
        /// Each initializer reads a static readonly field of VtConstants, so the runtime runs
        /// VtConstants' type initializer before the first such read and the source values are
        /// already set. VtConstants reads nothing from this class, so no initialization cycle can
        /// leave a source field at 0. For example, AddTableElement is 0 | 65536 = 65536, the lowest
        /// tagged value.
        /// </summary>
        public static readonly int AddTableElement = ExtentMask | VtConstants.AddTableElement;
        public static readonly int AlterTableConstraintDefinition = ExtentMask | VtConstants.AlterTableConstraintDefinition;
        public static readonly int AlterTableSet = ExtentMask | VtConstants.AlterTableSet;
        public static readonly int EncodingProjections = ExtentMask | VtConstants.EncodingProjections;
        public static readonly int ForceOuter = ExtentMask | VtConstants.ForceOuter;
        public static readonly int Mergeout = ExtentMask | VtConstants.Mergeout;
        public static readonly int PartitionReorganize = ExtentMask | VtConstants.PartitionReorganize;
        public static readonly int RemovePartitioning = ExtentMask | VtConstants.RemovePartitioning;
        public static readonly int Reorganize = ExtentMask | VtConstants.Reorganize;
        public static readonly int SchemaPrivileges = ExtentMask | VtConstants.SchemaPrivileges;
        public static readonly int SetActivePartitionCount = ExtentMask | VtConstants.SetActivePartitionCount;
        public static readonly int SetDropExpression = ExtentMask | VtConstants.SetDropExpression;
        public static readonly int SetSchema = ExtentMask | VtConstants.SetSchema;
        public static readonly int UsingParameters = ExtentMask | VtConstants.UsingParameters;
        public static readonly int CreateProcedureStart = ExtentMask | VtConstants.CreateProcedureStart;
        public static readonly int ExternalRoutineBody = ExtentMask | VtConstants.ExternalRoutineBody;
        public static readonly int AutoIncrementSequence = ExtentMask | VtConstants.AutoIncrementSequence;
        public static readonly int DefaultUsingClause = ExtentMask | VtConstants.DefaultUsingClause;
        public static readonly int SetUsingClause = ExtentMask | VtConstants.SetUsingClause;
        public static readonly int SetUsingColumnConstraint = ExtentMask | VtConstants.SetUsingColumnConstraint;
        public static readonly int InheritedPrivilegesOption = ExtentMask | VtConstants.InheritedPrivilegesOption;
        public static readonly int KsafeOption = ExtentMask | VtConstants.KsafeOption;
        public static readonly int PartitionClauseOption = ExtentMask | VtConstants.PartitionClauseOption;
        public static readonly int SegmentationSpecOption = ExtentMask | VtConstants.SegmentationSpecOption;
        public static readonly int AsCopyColumns = ExtentMask | VtConstants.AsCopyColumns;
        public static readonly int AsCopyFrom = ExtentMask | VtConstants.AsCopyFrom;
        public static readonly int AsCopyFromSource = ExtentMask | VtConstants.AsCopyFromSource;
        public static readonly int CreateExternalTableStart = ExtentMask | VtConstants.CreateExternalTableStart;
        public static readonly int FromSourceOn = ExtentMask | VtConstants.FromSourceOn;
        public static readonly int AsSubqueryClause = ExtentMask | VtConstants.AsSubqueryClause;
        public static readonly int LikeTableSource = ExtentMask | VtConstants.LikeTableSource;
        public static readonly int NoProjection = ExtentMask | VtConstants.NoProjection;
        public static readonly int ColumnNameDefinition = ExtentMask | VtConstants.ColumnNameDefinition;
        public static readonly int CreateTableStart = ExtentMask | VtConstants.CreateTableStart;
        public static readonly int CursorBoundDeclare = ExtentMask | VtConstants.CursorBoundDeclare;
        public static readonly int CursorBoundOpenStatement = ExtentMask | VtConstants.CursorBoundOpenStatement;
        public static readonly int CursorFetchStatement = ExtentMask | VtConstants.CursorFetchStatement;
        public static readonly int CursorUnboundDeclare = ExtentMask | VtConstants.CursorUnboundDeclare;
        public static readonly int CursorUnboundOpenStatement = ExtentMask | VtConstants.CursorUnboundOpenStatement;
        public static readonly int ArrayType = ExtentMask | VtConstants.ArrayType;
        public static readonly int CanonicalFloatVarcharType = ExtentMask | VtConstants.CanonicalFloatVarcharType;
        public static readonly int ComplexTypeDefinition = ExtentMask | VtConstants.ComplexTypeDefinition;
        /// <summary>
        /// Date is 42 | 65536 = 65578, and 65578 &amp; 0xFFFF gives back 42.
        /// </summary>
        public static readonly int Date = ExtentMask | VtConstants.Date;
        public static readonly int LongVarbinaryType = ExtentMask | VtConstants.LongVarbinaryType;
        public static readonly int LongVarcharType = ExtentMask | VtConstants.LongVarcharType;
        public static readonly int MapType = ExtentMask | VtConstants.MapType;
        public static readonly int RefCursorType = ExtentMask | VtConstants.RefCursorType;
        public static readonly int RowType = ExtentMask | VtConstants.RowType;
        public static readonly int SetType = ExtentMask | VtConstants.SetType;
        public static readonly int SmallDateTime = ExtentMask | VtConstants.SmallDateTime;
        public static readonly int Timezone = ExtentMask | VtConstants.Timezone;
        public static readonly int ActivePartitionCountExpr = ExtentMask | VtConstants.ActivePartitionCountExpr;
        public static readonly int ExplicitSafeCast = ExtentMask | VtConstants.ExplicitSafeCast;
        public static readonly int NullsEqualExpr = ExtentMask | VtConstants.NullsEqualExpr;
        public static readonly int ParenthesizedRegex = ExtentMask | VtConstants.ParenthesizedRegex;
        public static readonly int Regex = ExtentMask | VtConstants.Regex;
        public static readonly int RowExpression = ExtentMask | VtConstants.RowExpression;
        public static readonly int SetExpression = ExtentMask | VtConstants.SetExpression;
        public static readonly int CursorArg = ExtentMask | VtConstants.CursorArg;
        public static readonly int CursorArgList = ExtentMask | VtConstants.CursorArgList;
        public static readonly int ForCursorBody = ExtentMask | VtConstants.ForCursorBody;
        public static readonly int ForRangeBody = ExtentMask | VtConstants.ForRangeBody;
        /// <summary>
        /// DivisionOperator is 62 | 65536 = 65598; each operator code here keeps its VtConstants
        /// offset, only shifted up by 65536.
        /// </summary>
        public static readonly int DivisionOperator = ExtentMask | VtConstants.DivisionOperator;
        public static readonly int EqualVariantOperator = ExtentMask | VtConstants.EqualVariantOperator;
        public static readonly int ExclusiveOrOperator = ExtentMask | VtConstants.ExclusiveOrOperator;
        public static readonly int ExponentiationOperator = ExtentMask | VtConstants.ExponentiationOperator;
        public static readonly int AbsoluteOperator = ExtentMask | VtConstants.AbsoluteOperator;
        public static readonly int CubeRootOperator = ExtentMask | VtConstants.CubeRootOperator;
        public static readonly int FactorialOperator = ExtentMask | VtConstants.FactorialOperator;
        public static readonly int FactorialPrefixOperator = ExtentMask | VtConstants.FactorialPrefixOperator;
        public static readonly int SquareRootOperator = ExtentMask | VtConstants.SquareRootOperator;
        public static readonly int LikePredicate = ExtentMask | VtConstants.LikePredicate;
        public static readonly int DefineBodyClauses = ExtentMask | VtConstants.DefineBodyClauses;
        public static readonly int DefineEvent = ExtentMask | VtConstants.DefineEvent;
        public static readonly int LimitClause = ExtentMask | VtConstants.LimitClause;
        public static readonly int MatchClause = ExtentMask | VtConstants.MatchClause;
        public static readonly int MatchClauseBody = ExtentMask | VtConstants.MatchClauseBody;
        public static readonly int MatchRule = ExtentMask | VtConstants.MatchRule;
        public static readonly int PatternClause = ExtentMask | VtConstants.PatternClause;
        public static readonly int TimeSeriesClause = ExtentMask | VtConstants.TimeSeriesClause;
        public static readonly int ViewInheritedPrivileges = ExtentMask | VtConstants.ViewInheritedPrivileges;
        public static readonly int AccessrankClause = ExtentMask | VtConstants.AccessrankClause;
        public static readonly int AllProjections = ExtentMask | VtConstants.AllProjections;
        public static readonly int EnabledDisabledConstraintOption = ExtentMask | VtConstants.EnabledDisabledConstraintOption;
        public static readonly int EncodedByClause = ExtentMask | VtConstants.EncodedByClause;
        public static readonly int EncodingClause = ExtentMask | VtConstants.EncodingClause;
        public static readonly int Epoch = ExtentMask | VtConstants.Epoch;
        public static readonly int EpochQuery = ExtentMask | VtConstants.EpochQuery;
        public static readonly int EpochTime = ExtentMask | VtConstants.EpochTime;
        public static readonly int GroupByClause = ExtentMask | VtConstants.GroupByClause;
        public static readonly int GroupedClause = ExtentMask | VtConstants.GroupedClause;
        public static readonly int HashSegmentationClause = ExtentMask | VtConstants.HashSegmentationClause;
        public static readonly int InheritedPrivileges = ExtentMask | VtConstants.InheritedPrivileges;
        public static readonly int IntoClause = ExtentMask | VtConstants.IntoClause;
        public static readonly int LimitAll = ExtentMask | VtConstants.LimitAll;
        public static readonly int OnCommitScope = ExtentMask | VtConstants.OnCommitScope;
        public static readonly int ProjectionClause = ExtentMask | VtConstants.ProjectionClause;
        public static readonly int ProjectionsList = ExtentMask | VtConstants.ProjectionsList;
        public static readonly int RoutineBodyCompoundStat = ExtentMask | VtConstants.RoutineBodyCompoundStat;
        public static readonly int SegmentationSpec = ExtentMask | VtConstants.SegmentationSpec;
        public static readonly int SpecificLanguage = ExtentMask | VtConstants.SpecificLanguage;
        public static readonly int Stat = ExtentMask | VtConstants.Stat;
        public static readonly int UnsegmentedClause = ExtentMask | VtConstants.UnsegmentedClause;
        /// <summary>
        /// ValueArgument is 103 | 65536 = 65639, the tagged end of the first block. The block
        /// markers have no tagged form, so a range test on tagged values must compare against a
        /// marker plus 65536, for example 65639 for LastCompoundValue.
        /// </summary>
        public static readonly int ValueArgument = ExtentMask | VtConstants.ValueArgument;
        /// <summary>
        /// AllFirst is 104 | 65536 = 65640, the first tagged value of the second block.
        /// </summary>
        public static readonly int AllFirst = ExtentMask | VtConstants.AllFirst;
        public static readonly int DeletePreserveKeyword = ExtentMask | VtConstants.DeletePreserveKeyword;
        public static readonly int EncodingKeyword = ExtentMask | VtConstants.EncodingKeyword;
        public static readonly int EventEvents = ExtentMask | VtConstants.EventEvents;
        public static readonly int FlexibleKeyword = ExtentMask | VtConstants.FlexibleKeyword;
        public static readonly int IncludeExcludeMaterializeKeyword = ExtentMask | VtConstants.IncludeExcludeMaterializeKeyword;
        public static readonly int InheritedViewPrivilegesKeyword = ExtentMask | VtConstants.InheritedViewPrivilegesKeyword;
        public static readonly int Keyword = ExtentMask | VtConstants.Keyword;
        public static readonly int LanguageNameKeyword = ExtentMask | VtConstants.LanguageNameKeyword;
        public static readonly int LikeOperator = ExtentMask | VtConstants.LikeOperator;
        public static readonly int LocalGlobalKeyword = ExtentMask | VtConstants.LocalGlobalKeyword;
        public static readonly int Operator = ExtentMask | VtConstants.Operator;
        public static readonly int Punctuator = ExtentMask | VtConstants.Punctuator;
        public static readonly int RegexOperator = ExtentMask | VtConstants.RegexOperator;
        public static readonly int SetDropKeyword = ExtentMask | VtConstants.SetDropKeyword;
        /// <summary>
        /// TypeAliasKeyword is 119 | 65536 = 65655, which equals _LastLeafValue + 65536 and closes
        /// the second block.
        /// </summary>
        public static readonly int TypeAliasKeyword = ExtentMask | VtConstants.TypeAliasKeyword;
        /// <summary>
        /// AlterTableSetAction is 120 | 65536 = 65656, opening the third block.
        /// </summary>
        public static readonly int AlterTableSetAction = ExtentMask | VtConstants.AlterTableSetAction;
        public static readonly int BinaryOperatorBase = ExtentMask | VtConstants.BinaryOperatorBase;
        public static readonly int UnaryOperatorBase = ExtentMask | VtConstants.UnaryOperatorBase;
        public static readonly int Compound = ExtentMask | VtConstants.Compound;
        /// <summary>
        /// ProjectionsOption is 124 | 65536 = 65660, the highest tagged value. A kind appended in
        /// VtConstants gets no tagged value until a matching line is added here.
        /// </summary>
        public static readonly int ProjectionsOption = ExtentMask | VtConstants.ProjectionsOption;
    }
}
