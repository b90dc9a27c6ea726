/*
 * Describes a SQL dialect to a shared language-services framework, deriving from LanguageServices
 * and naming SqlLanguageServices.Instance as its parent. It supplies lexing settings such as
 * comment marks and end-of-line characters. It also supplies a static setup table that ties the
 * dialect's AST tags to the base SQL tags they extend, and hooks into a dialect pretty printer
 * whose template is read lazily and then cached. The static constructor creates the single
 * Instance first and then runs Init, which registers a count of non-compound entries.
 * Pretty-printer state is reset whenever the language-set update hook runs.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common.Text;
using Miberia.Vt.Sql.Tools.PrettyPrinter;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using static Miberia.Vt.Sql.Ast.VtTaggedConstants;

namespace Miberia.Vt.Sql.Ast
{
    /// <summary>
    /// Unqualified tag names in this class resolve through the using static import of
    /// VtTaggedConstants, while the base tags they extend are written with SqlTaggedConstants.
    /// Because nameof yields only the simple identifier, CompoundNames holds strings such as
    /// "AddTableElement". CompoundMap maps each of those strings to its position in CompoundNames:
    /// AddTableElement to 0, Mergeout to 5, ValueArgument to 103, for 104 entries in all. The list
    /// and the map have to be edited together, because inserting a name shifts every later position
    /// and each following map value must then move by one to stay equal to it.
    /// </summary>
    public class VtLanguageServices : LanguageServices
    {
        /// <summary>
        /// Returns the same fixed literal on every read, independent of every other member in this
        /// class; it is the only name string this class supplies for the dialect.
        /// </summary>
        protected override string InitName => "VerticaSql";
        /// <summary>
        /// Only one line-comment opener is declared, two hyphens, so text from -- onward on that
        /// line is treated as comment text. The collection expression builds a new one-element
        /// ImmutableArray on every call rather than reusing a stored one, so each caller of this
        /// override gets its own value.
        /// </summary>
        protected override ImmutableArray<string> InitLineCommentMarks() => ["--"];
        protected override ImmutableArray<(string, string)> InitBlockCommentMarks() => [("/*", "*/")];
        /// <summary>
        /// The first two parts of the tuple are both the line-comment mark --, and the third is
        /// default. For a string, default is null, so that slot carries no mark at all rather than
        /// an empty one.
        /// </summary>
        protected override (string, string, string) InitCommentedAstMarks() => ("--", "--", default);
        /// <summary>
        /// A new EolFinder is built on every call. Besides carriage return and line feed, its
        /// character set includes the Unicode next-line character U+0085 and the line and paragraph
        /// separators U+2028 and U+2029. Text that uses any of these five characters is therefore
        /// split into lines, not only text with conventional CR or LF endings. The two true flags
        /// are passed through as given, and their effect lies in EolFinder itself.
        /// </summary>
        protected override EolFinder CreateEolFinder() => new EolFinder(true, true, new char[] { '\r', '\n', '\u0085', '\u2028', '\u2029' });
        /// <summary>
        /// Fills the caller's out variable with the whole dialect description and returns a ref to
        /// that same storage, not a copy of it; ExcludeFromCodeCoverage keeps coverage tools from
        /// counting it. DescendantsInfo is a flat array laid out as repeating groups: a base
        /// SqlTaggedConstants tag, a count n, then n dialect tags. Every count here equals the
        /// number of tags after it. For example, Date, 1, Date is followed by DateTime, 2, Date,
        /// SmallDateTime, and the Compound group lists 72 tags. The individual operator tags such
        /// as DivisionOperator appear in no group, while BinaryOperatorBase and UnaryOperatorBase
        /// do.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            // In CompoundSets, the first 104 entries are single-tag sets in exactly the order of
            // CompoundNames. Next come sixteen single-tag sets for keyword, operator and
            // punctuator tags, from AllFirst through TypeAliasKeyword, which have no CompoundNames
            // entry. The table ends with five sets of several tags each: Mergeout,
            // SetActivePartitionCount and SetSchema; four binary operator tags; four prefix
            // operator tags; a 25-tag set; and AllProjections with ProjectionsList. A tag can
            // belong to several sets, and Mergeout, for instance, appears in three of them.
            // Extent, LastNodeType and Prefix are plain values taken as given.
            setup = new LanguageSetup
            {
                Parent = SqlLanguageServices.Instance,
                Extent = 1,
                LastNodeType = 119,
                CompoundSets =
                [
                    [AddTableElement],
                    [AlterTableConstraintDefinition],
                    [AlterTableSet],
                    [EncodingProjections],
                    [ForceOuter],
                    [Mergeout],
                    [PartitionReorganize],
                    [RemovePartitioning],
                    [Reorganize],
                    [SchemaPrivileges],
                    [SetActivePartitionCount],
                    [SetDropExpression],
                    [SetSchema],
                    [UsingParameters],
                    [CreateProcedureStart],
                    [ExternalRoutineBody],
                    [AutoIncrementSequence],
                    [DefaultUsingClause],
                    [SetUsingClause],
                    [SetUsingColumnConstraint],
                    [InheritedPrivilegesOption],
                    [KsafeOption],
                    [PartitionClauseOption],
                    [SegmentationSpecOption],
                    [AsCopyColumns],
                    [AsCopyFrom],
                    [AsCopyFromSource],
                    [CreateExternalTableStart],
                    [FromSourceOn],
                    [AsSubqueryClause],
                    [LikeTableSource],
                    [NoProjection],
                    [ColumnNameDefinition],
                    [CreateTableStart],
                    [CursorBoundDeclare],
                    [CursorBoundOpenStatement],
                    [CursorFetchStatement],
                    [CursorUnboundDeclare],
                    [CursorUnboundOpenStatement],
                    [ArrayType],
                    [CanonicalFloatVarcharType],
                    [ComplexTypeDefinition],
                    [Date],
                    [LongVarbinaryType],
                    [LongVarcharType],
                    [MapType],
                    [RefCursorType],
                    [RowType],
                    [SetType],
                    [SmallDateTime],
                    [Timezone],
                    [ActivePartitionCountExpr],
                    [ExplicitSafeCast],
                    [NullsEqualExpr],
                    [ParenthesizedRegex],
                    [Regex],
                    [RowExpression],
                    [SetExpression],
                    [CursorArg],
                    [CursorArgList],
                    [ForCursorBody],
                    [ForRangeBody],
                    [DivisionOperator],
                    [EqualVariantOperator],
                    [ExclusiveOrOperator],
                    [ExponentiationOperator],
                    [AbsoluteOperator],
                    [CubeRootOperator],
                    [FactorialOperator],
                    [FactorialPrefixOperator],
                    [SquareRootOperator],
                    [LikePredicate],
                    [DefineBodyClauses],
                    [DefineEvent],
                    [LimitClause],
                    [MatchClause],
                    [MatchClauseBody],
                    [MatchRule],
                    [PatternClause],
                    [TimeSeriesClause],
                    [ViewInheritedPrivileges],
                    [AccessrankClause],
                    [AllProjections],
                    [EnabledDisabledConstraintOption],
                    [EncodedByClause],
                    [EncodingClause],
                    [Epoch],
                    [EpochQuery],
                    [EpochTime],
                    [GroupByClause],
                    [GroupedClause],
                    [HashSegmentationClause],
                    [InheritedPrivileges],
                    [IntoClause],
                    [LimitAll],
                    [OnCommitScope],
                    [ProjectionClause],
                    [ProjectionsList],
                    [RoutineBodyCompoundStat],
                    [SegmentationSpec],
                    [SpecificLanguage],
                    [Stat],
                    [UnsegmentedClause],
                    [ValueArgument],
                    [AllFirst],
                    [DeletePreserveKeyword],
                    [EncodingKeyword],
                    [EventEvents],
                    [FlexibleKeyword],
                    [VtTaggedConstants.IncludeExcludeMaterializeKeyword],
                    [VtTaggedConstants.InheritedViewPrivilegesKeyword],
                    [VtTaggedConstants.Keyword],
                    [LanguageNameKeyword],
                    [LikeOperator],
                    [VtTaggedConstants.LocalGlobalKeyword],
                    [VtTaggedConstants.Operator],
                    [VtTaggedConstants.Punctuator],
                    [VtTaggedConstants.RegexOperator],
                    [VtTaggedConstants.SetDropKeyword],
                    [TypeAliasKeyword],
                    [
                        Mergeout,
                        SetActivePartitionCount,
                        SetSchema],
                    [
                        DivisionOperator,
                        EqualVariantOperator,
                        ExclusiveOrOperator,
                        ExponentiationOperator],
                    [
                        AbsoluteOperator,
                        CubeRootOperator,
                        FactorialPrefixOperator,
                        SquareRootOperator],
                    [
                        Mergeout,
                        SetActivePartitionCount,
                        SetSchema,
                        AutoIncrementSequence,
                        AsCopyColumns,
                        AsCopyFromSource,
                        FromSourceOn,
                        DefineBodyClauses,
                        DefineEvent,
                        MatchClauseBody,
                        MatchRule,
                        PatternClause,
                        AccessrankClause,
                        AllProjections,
                        EnabledDisabledConstraintOption,
                        EncodedByClause,
                        EncodingClause,
                        GroupByClause,
                        GroupedClause,
                        SegmentationSpec,
                        HashSegmentationClause,
                        InheritedPrivileges,
                        OnCommitScope,
                        ProjectionsList,
                        UnsegmentedClause],
                    [
                        AllProjections,
                        ProjectionsList
                    ]
                ],
                DescendantsInfo =
                [
                    SqlTaggedConstants.AddTableElement, 1, AddTableElement,
                    SqlTaggedConstants.AlterTableAction, 8,
                    AddTableElement,
                    AlterTableConstraintDefinition,
                    AlterTableSet,
                    ForceOuter,
                    PartitionReorganize,
                    RemovePartitioning,
                    Reorganize,
                    SchemaPrivileges,
                    SqlTaggedConstants.Compound, 72,
                    AddTableElement,
                    AlterTableConstraintDefinition,
                    AlterTableSet,
                    EncodingProjections,
                    ForceOuter,
                    PartitionReorganize,
                    RemovePartitioning,
                    Reorganize,
                    SchemaPrivileges,
                    SetDropExpression,
                    UsingParameters,
                    CreateProcedureStart,
                    ExternalRoutineBody,
                    DefaultUsingClause,
                    SetUsingClause,
                    SetUsingColumnConstraint,
                    InheritedPrivilegesOption,
                    KsafeOption,
                    PartitionClauseOption,
                    SegmentationSpecOption,
                    AsCopyFrom,
                    CreateExternalTableStart,
                    AsSubqueryClause,
                    LikeTableSource,
                    NoProjection,
                    ColumnNameDefinition,
                    CreateTableStart,
                    CursorBoundDeclare,
                    CursorBoundOpenStatement,
                    CursorFetchStatement,
                    CursorUnboundDeclare,
                    CursorUnboundOpenStatement,
                    ArrayType,
                    CanonicalFloatVarcharType,
                    ComplexTypeDefinition,
                    Date,
                    LongVarbinaryType,
                    LongVarcharType,
                    MapType,
                    RefCursorType,
                    RowType,
                    SetType,
                    SmallDateTime,
                    Timezone,
                    ActivePartitionCountExpr,
                    ExplicitSafeCast,
                    NullsEqualExpr,
                    ParenthesizedRegex,
                    Regex,
                    RowExpression,
                    SetExpression,
                    CursorArg,
                    CursorArgList,
                    ForCursorBody,
                    ForRangeBody,
                    FactorialOperator,
                    LikePredicate,
                    LimitClause,
                    MatchClause,
                    TimeSeriesClause,
                    ViewInheritedPrivileges,
                    EpochQuery,
                    IntoClause,
                    LimitAll,
                    ProjectionClause,
                    RoutineBodyCompoundStat,
                    SpecificLanguage,
                    Stat,
                    ValueArgument,
                    BinaryOperatorBase,
                    UnaryOperatorBase,
                    VtTaggedConstants.Compound,
                    SqlTaggedConstants.AlterTableConstraintDefinition, 1, AlterTableConstraintDefinition,
                    SqlTaggedConstants.AlterColumnAction, 2,
                    EncodingProjections,
                    SetDropExpression,
                    SqlTaggedConstants.Atom, 4,
                    VtTaggedConstants.Keyword,
                    VtTaggedConstants.Operator,
                    VtTaggedConstants.Punctuator,
                    TypeAliasKeyword,
                    SqlTaggedConstants.TypeAliasKeywordBase, 1, TypeAliasKeyword,
                    SqlTaggedConstants.Keyword, 1, TypeAliasKeyword,
                    SqlTaggedConstants.CreateProcedureStart, 1, CreateProcedureStart,
                    SqlTaggedConstants.ProcedureStart, 1, CreateProcedureStart,
                    SqlTaggedConstants.RoutineBodyOptions, 2,
                    ExternalRoutineBody,
                    RoutineBodyCompoundStat,
                    SqlTaggedConstants.DefaultOption, 1, DefaultUsingClause,
                    SqlTaggedConstants.ColumnConstraint, 1, SetUsingColumnConstraint,
                    SqlTaggedConstants.CreateExternalTableStart, 1, CreateExternalTableStart,
                    SqlTaggedConstants.CreateTableStart, 2,
                    CreateExternalTableStart,
                    CreateTableStart,
                    SqlTaggedConstants.CreateTableStartBase, 2,
                    CreateExternalTableStart,
                    CreateTableStart,
                    SqlTaggedConstants.AsSubqueryClause, 1, AsSubqueryClause,
                    SqlTaggedConstants.TableContentsSource, 1, AsSubqueryClause,
                    SqlTaggedConstants.TableLikeClause, 1, LikeTableSource,
                    SqlTaggedConstants.Name, 1, ColumnNameDefinition,
                    SqlTaggedConstants.CursorDeclare, 2,
                    CursorBoundDeclare,
                    CursorUnboundDeclare,
                    SqlTaggedConstants.Stat, 7,
                    CursorBoundDeclare,
                    CursorBoundOpenStatement,
                    CursorFetchStatement,
                    CursorUnboundDeclare,
                    CursorUnboundOpenStatement,
                    EpochQuery,
                    Stat,
                    SqlTaggedConstants.OpenStatement, 2,
                    CursorBoundOpenStatement,
                    CursorUnboundOpenStatement,
                    SqlTaggedConstants.DataType, 8,
                    ArrayType,
                    CanonicalFloatVarcharType,
                    LongVarbinaryType,
                    LongVarcharType,
                    MapType,
                    RefCursorType,
                    RowType,
                    SetType,
                    SqlTaggedConstants.Date, 1, Date,
                    SqlTaggedConstants.DateTime, 2,
                    Date,
                    SmallDateTime,
                    SqlTaggedConstants.TimeZoneOption, 1, Timezone,
                    SqlTaggedConstants.Expr, 13,
                    ActivePartitionCountExpr,
                    ExplicitSafeCast,
                    NullsEqualExpr,
                    ParenthesizedRegex,
                    Regex,
                    RowExpression,
                    SetExpression,
                    FactorialOperator,
                    LikePredicate,
                    LimitAll,
                    ValueArgument,
                    BinaryOperatorBase,
                    UnaryOperatorBase,
                    SqlTaggedConstants.Cast, 1, ExplicitSafeCast,
                    SqlTaggedConstants.BaseForBody, 4,
                    CursorArg,
                    CursorArgList,
                    ForCursorBody,
                    ForRangeBody,
                    SqlTaggedConstants.ForRangeBody, 1, ForRangeBody,
                    SqlTaggedConstants.Predicate, 1, LikePredicate,
                    SqlTaggedConstants.LimitClause, 1, LimitClause,
                    SqlTaggedConstants.SelectBodyClause, 4,
                    LimitClause,
                    MatchClause,
                    TimeSeriesClause,
                    IntoClause,
                    SqlTaggedConstants.ViewSpecification, 1, ViewInheritedPrivileges,
                    SqlTaggedConstants.Query, 1, EpochQuery,
                    SqlTaggedConstants.DataManipulationLanguage, 1, EpochQuery,
                    SqlTaggedConstants.Into, 1, IntoClause,
                    SqlTaggedConstants.TableLikeClauseOption, 1, ProjectionClause,
                    SqlTaggedConstants.LanguageName, 1, SpecificLanguage,
                    SqlTaggedConstants.ArgumentBase, 1, ValueArgument,
                ],
                CompoundNames =
                [
                    nameof(AddTableElement),
                    nameof(AlterTableConstraintDefinition),
                    nameof(AlterTableSet),
                    nameof(EncodingProjections),
                    nameof(ForceOuter),
                    nameof(Mergeout),
                    nameof(PartitionReorganize),
                    nameof(RemovePartitioning),
                    nameof(Reorganize),
                    nameof(SchemaPrivileges),
                    nameof(SetActivePartitionCount),
                    nameof(SetDropExpression),
                    nameof(SetSchema),
                    nameof(UsingParameters),
                    nameof(CreateProcedureStart),
                    nameof(ExternalRoutineBody),
                    nameof(AutoIncrementSequence),
                    nameof(DefaultUsingClause),
                    nameof(SetUsingClause),
                    nameof(SetUsingColumnConstraint),
                    nameof(InheritedPrivilegesOption),
                    nameof(KsafeOption),
                    nameof(PartitionClauseOption),
                    nameof(SegmentationSpecOption),
                    nameof(AsCopyColumns),
                    nameof(AsCopyFrom),
                    nameof(AsCopyFromSource),
                    nameof(CreateExternalTableStart),
                    nameof(FromSourceOn),
                    nameof(AsSubqueryClause),
                    nameof(LikeTableSource),
                    nameof(NoProjection),
                    nameof(ColumnNameDefinition),
                    nameof(CreateTableStart),
                    nameof(CursorBoundDeclare),
                    nameof(CursorBoundOpenStatement),
                    nameof(CursorFetchStatement),
                    nameof(CursorUnboundDeclare),
                    nameof(CursorUnboundOpenStatement),
                    nameof(ArrayType),
                    nameof(CanonicalFloatVarcharType),
                    nameof(ComplexTypeDefinition),
                    nameof(Date),
                    nameof(LongVarbinaryType),
                    nameof(LongVarcharType),
                    nameof(MapType),
                    nameof(RefCursorType),
                    nameof(RowType),
                    nameof(SetType),
                    nameof(SmallDateTime),
                    nameof(Timezone),
                    nameof(ActivePartitionCountExpr),
                    nameof(ExplicitSafeCast),
                    nameof(NullsEqualExpr),
                    nameof(ParenthesizedRegex),
                    nameof(Regex),
                    nameof(RowExpression),
                    nameof(SetExpression),
                    nameof(CursorArg),
                    nameof(CursorArgList),
                    nameof(ForCursorBody),
                    nameof(ForRangeBody),
                    nameof(DivisionOperator),
                    nameof(EqualVariantOperator),
                    nameof(ExclusiveOrOperator),
                    nameof(ExponentiationOperator),
                    nameof(AbsoluteOperator),
                    nameof(CubeRootOperator),
                    nameof(FactorialOperator),
                    nameof(FactorialPrefixOperator),
                    nameof(SquareRootOperator),
                    nameof(LikePredicate),
                    nameof(DefineBodyClauses),
                    nameof(DefineEvent),
                    nameof(LimitClause),
                    nameof(MatchClause),
                    nameof(MatchClauseBody),
                    nameof(MatchRule),
                    nameof(PatternClause),
                    nameof(TimeSeriesClause),
                    nameof(ViewInheritedPrivileges),
                    nameof(AccessrankClause),
                    nameof(AllProjections),
                    nameof(EnabledDisabledConstraintOption),
                    nameof(EncodedByClause),
                    nameof(EncodingClause),
                    nameof(Epoch),
                    nameof(EpochQuery),
                    nameof(EpochTime),
                    nameof(GroupByClause),
                    nameof(GroupedClause),
                    nameof(HashSegmentationClause),
                    nameof(InheritedPrivileges),
                    nameof(IntoClause),
                    nameof(LimitAll),
                    nameof(OnCommitScope),
                    nameof(ProjectionClause),
                    nameof(ProjectionsList),
                    nameof(RoutineBodyCompoundStat),
                    nameof(SegmentationSpec),
                    nameof(SpecificLanguage),
                    nameof(Stat),
                    nameof(UnsegmentedClause),
                    nameof(ValueArgument)
                ],
                CompoundMap = new Dictionary<string, int>
                {
                    {
                        nameof(AddTableElement),
                        0
                    },
                    {
                        nameof(AlterTableConstraintDefinition),
                        1
                    },
                    {
                        nameof(AlterTableSet),
                        2
                    },
                    {
                        nameof(EncodingProjections),
                        3
                    },
                    {
                        nameof(ForceOuter),
                        4
                    },
                    {
                        nameof(Mergeout),
                        5
                    },
                    {
                        nameof(PartitionReorganize),
                        6
                    },
                    {
                        nameof(RemovePartitioning),
                        7
                    },
                    {
                        nameof(Reorganize),
                        8
                    },
                    {
                        nameof(SchemaPrivileges),
                        9
                    },
                    {
                        nameof(SetActivePartitionCount),
                        10
                    },
                    {
                        nameof(SetDropExpression),
                        11
                    },
                    {
                        nameof(SetSchema),
                        12
                    },
                    {
                        nameof(UsingParameters),
                        13
                    },
                    {
                        nameof(CreateProcedureStart),
                        14
                    },
                    {
                        nameof(ExternalRoutineBody),
                        15
                    },
                    {
                        nameof(AutoIncrementSequence),
                        16
                    },
                    {
                        nameof(DefaultUsingClause),
                        17
                    },
                    {
                        nameof(SetUsingClause),
                        18
                    },
                    {
                        nameof(SetUsingColumnConstraint),
                        19
                    },
                    {
                        nameof(InheritedPrivilegesOption),
                        20
                    },
                    {
                        nameof(KsafeOption),
                        21
                    },
                    {
                        nameof(PartitionClauseOption),
                        22
                    },
                    {
                        nameof(SegmentationSpecOption),
                        23
                    },
                    {
                        nameof(AsCopyColumns),
                        24
                    },
                    {
                        nameof(AsCopyFrom),
                        25
                    },
                    {
                        nameof(AsCopyFromSource),
                        26
                    },
                    {
                        nameof(CreateExternalTableStart),
                        27
                    },
                    {
                        nameof(FromSourceOn),
                        28
                    },
                    {
                        nameof(AsSubqueryClause),
                        29
                    },
                    {
                        nameof(LikeTableSource),
                        30
                    },
                    {
                        nameof(NoProjection),
                        31
                    },
                    {
                        nameof(ColumnNameDefinition),
                        32
                    },
                    {
                        nameof(CreateTableStart),
                        33
                    },
                    {
                        nameof(CursorBoundDeclare),
                        34
                    },
                    {
                        nameof(CursorBoundOpenStatement),
                        35
                    },
                    {
                        nameof(CursorFetchStatement),
                        36
                    },
                    {
                        nameof(CursorUnboundDeclare),
                        37
                    },
                    {
                        nameof(CursorUnboundOpenStatement),
                        38
                    },
                    {
                        nameof(ArrayType),
                        39
                    },
                    {
                        nameof(CanonicalFloatVarcharType),
                        40
                    },
                    {
                        nameof(ComplexTypeDefinition),
                        41
                    },
                    {
                        nameof(Date),
                        42
                    },
                    {
                        nameof(LongVarbinaryType),
                        43
                    },
                    {
                        nameof(LongVarcharType),
                        44
                    },
                    {
                        nameof(MapType),
                        45
                    },
                    {
                        nameof(RefCursorType),
                        46
                    },
                    {
                        nameof(RowType),
                        47
                    },
                    {
                        nameof(SetType),
                        48
                    },
                    {
                        nameof(SmallDateTime),
                        49
                    },
                    {
                        nameof(Timezone),
                        50
                    },
                    {
                        nameof(ActivePartitionCountExpr),
                        51
                    },
                    {
                        nameof(ExplicitSafeCast),
                        52
                    },
                    {
                        nameof(NullsEqualExpr),
                        53
                    },
                    {
                        nameof(ParenthesizedRegex),
                        54
                    },
                    {
                        nameof(Regex),
                        55
                    },
                    {
                        nameof(RowExpression),
                        56
                    },
                    {
                        nameof(SetExpression),
                        57
                    },
                    {
                        nameof(CursorArg),
                        58
                    },
                    {
                        nameof(CursorArgList),
                        59
                    },
                    {
                        nameof(ForCursorBody),
                        60
                    },
                    {
                        nameof(ForRangeBody),
                        61
                    },
                    {
                        nameof(DivisionOperator),
                        62
                    },
                    {
                        nameof(EqualVariantOperator),
                        63
                    },
                    {
                        nameof(ExclusiveOrOperator),
                        64
                    },
                    {
                        nameof(ExponentiationOperator),
                        65
                    },
                    {
                        nameof(AbsoluteOperator),
                        66
                    },
                    {
                        nameof(CubeRootOperator),
                        67
                    },
                    {
                        nameof(FactorialOperator),
                        68
                    },
                    {
                        nameof(FactorialPrefixOperator),
                        69
                    },
                    {
                        nameof(SquareRootOperator),
                        70
                    },
                    {
                        nameof(LikePredicate),
                        71
                    },
                    {
                        nameof(DefineBodyClauses),
                        72
                    },
                    {
                        nameof(DefineEvent),
                        73
                    },
                    {
                        nameof(LimitClause),
                        74
                    },
                    {
                        nameof(MatchClause),
                        75
                    },
                    {
                        nameof(MatchClauseBody),
                        76
                    },
                    {
                        nameof(MatchRule),
                        77
                    },
                    {
                        nameof(PatternClause),
                        78
                    },
                    {
                        nameof(TimeSeriesClause),
                        79
                    },
                    {
                        nameof(ViewInheritedPrivileges),
                        80
                    },
                    {
                        nameof(AccessrankClause),
                        81
                    },
                    {
                        nameof(AllProjections),
                        82
                    },
                    {
                        nameof(EnabledDisabledConstraintOption),
                        83
                    },
                    {
                        nameof(EncodedByClause),
                        84
                    },
                    {
                        nameof(EncodingClause),
                        85
                    },
                    {
                        nameof(Epoch),
                        86
                    },
                    {
                        nameof(EpochQuery),
                        87
                    },
                    {
                        nameof(EpochTime),
                        88
                    },
                    {
                        nameof(GroupByClause),
                        89
                    },
                    {
                        nameof(GroupedClause),
                        90
                    },
                    {
                        nameof(HashSegmentationClause),
                        91
                    },
                    {
                        nameof(InheritedPrivileges),
                        92
                    },
                    {
                        nameof(IntoClause),
                        93
                    },
                    {
                        nameof(LimitAll),
                        94
                    },
                    {
                        nameof(OnCommitScope),
                        95
                    },
                    {
                        nameof(ProjectionClause),
                        96
                    },
                    {
                        nameof(ProjectionsList),
                        97
                    },
                    {
                        nameof(RoutineBodyCompoundStat),
                        98
                    },
                    {
                        nameof(SegmentationSpec),
                        99
                    },
                    {
                        nameof(SpecificLanguage),
                        100
                    },
                    {
                        nameof(Stat),
                        101
                    },
                    {
                        nameof(UnsegmentedClause),
                        102
                    },
                    {
                        nameof(ValueArgument),
                        103
                    }
                },
                Prefix = "Vt"
            };
            // Returns a reference to the out parameter itself, so the caller works with exactly
            // the value the initializer above just stored. C# treats an out parameter as scoped
            // and would reject returning it by ref; the [UnscopedRef] attribute on the parameter
            // is what makes this return legal.
            return ref setup;
        }
        /// <summary>
        /// Init performs one registration and returns default(Nil). It has a return value so that
        /// the static constructor can run it through an assignment to the InitToken field, which
        /// keeps the call inside static initialization rather than leaving it to a caller. Like the
        /// other setup members here, it is excluded from coverage.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Nil Init()
        {
            // The argument is a fixed literal. It happens to equal the number of single-tag sets
            // that CompoundSets lists after its 104 per-compound sets, AllFirst through
            // TypeAliasKeyword, but the code ties the two only by value, and nothing checks that
            // they agree.
            RegisterNonCompoundCount(16);
            // The returned default value is stored in InitToken by the static constructor, and
            // nothing in this class reads it back.
            return default;
        }
        /// <summary>
        /// Creates a fresh VtTemplateReader on every call, so no reader state is shared between
        /// separate template reads through this override.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader() => new VtTemplateReader();
        /// <summary>
        /// The ??= operator reads VtTemplate.pp through ReadTemplate&lt;VtPrettyPrinter&gt; only
        /// while the inherited template field is null, stores the result, and returns the stored
        /// value on every later call. If the read ever returned null, nothing would be cached and
        /// the next call would read the file again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate() => template ??= ReadTemplate<VtPrettyPrinter>("VtTemplate.pp");
        /// <summary>
        /// Each time this hook runs, the static VtPrettyPrinter.Reset is called. Because it is
        /// called on the type rather than on an instance, its effect is not limited to this
        /// services object, and it runs every time the hook runs, however often that is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated() => VtPrettyPrinter.Reset();
        /// <summary>
        /// Returns whatever VtPrettyPrinter.Instance holds at the time of the read, and no printer
        /// is created here. It is a separate path from GetPrettyPrinterTemplate, which supplies the
        /// template rather than the printer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => VtPrettyPrinter.Instance;
        /// <summary>
        /// The static constructor assigns this before it calls Init. Since the class has an
        /// explicit static constructor, that constructor finishes before any outside code can read
        /// this field, so a normal read never sees it unassigned.
        /// </summary>
        public static VtLanguageServices Instance;
        /// <summary>
        /// Holds the value that Init returns. The class has an explicit static constructor, so the
        /// first access to any of its static members, this field included, runs that constructor
        /// first. Reading InitToken from elsewhere in the assembly is therefore a way to be sure
        /// that Init has executed.
        /// </summary>
        internal static Nil InitToken;

        /// <summary>
        /// The order of the two assignments matters: Instance is assigned first, and then Init
        /// registers the non-compound count. Any code reached from Init that reads Instance
        /// therefore finds it non-null. The constructor runs once, before the first access to a
        /// static member or the first instance creation.
        /// </summary>
        static VtLanguageServices()
        {
            // Creating the object runs the LanguageServices base constructor, and all of that work
            // completes before Init is called on the next line.
            Instance = new VtLanguageServices();
            // Runs Init and stores its result, and this assignment is what makes the registration
            // part of the type's static initialization. Init runs only after Instance exists.
            InitToken = Init();
        }
    }
}
