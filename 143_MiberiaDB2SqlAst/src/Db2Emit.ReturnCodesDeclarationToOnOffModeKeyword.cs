/*
 * Builds nodes of a Db2 SQL syntax tree as one part of the partial Db2Emit factory, which derives
 * from Emit. Public methods take plain values plus optional Comments and turn them into Option
 * wrappers or keyword nodes. They then pass these to internal Create methods, which only call the
 * node constructors. Each keyword method has the same shape: an enum kind plus emit metadata
 * produced from Db2LanguageServices.Instance and the caller's comments. ReturnCodesDeclaration
 * also reads the instance field returnCodesDeclarationDefaultDefaultValue, so its result depends
 * on how that field was set on this emitter.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast;
#pragma warning disable CS1591
public partial class Db2Emit : Emit
{
    [ExcludeFromCodeCoverage]
    public Db2ReturnCodesDeclaration ReturnCodesDeclaration(
        Db2SqlstateSqlcodeKeyword codeKeyword,
        Db2CharCharacterIntIntegerKeyword dataTypeKeyword,
        SqlDataTypeSize size = null,
        bool? @default = null,
        SqlExpr constant = null,
        Comments comments = default) =>
        CreateReturnCodesDeclaration(
            codeKeyword,
            dataTypeKeyword,
            Zenletia.Common.AST.Option.New(size),
            (@default == null ? this.returnCodesDeclarationDefaultDefaultValue : @default.Value)
                ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments)
                : Option<SqlKeyword>.Empty,
            Zenletia.Common.AST.Option.New(constant));

    /// <summary>
    /// Assembles the node from already wrapped parts without checking them. Callers that pass
    /// Option values here directly, rather than through ReturnCodesDeclaration, decide for
    /// themselves whether DEFAULT appears and never consult the default-value field. Argument order
    /// follows the constructor: code keyword, data type, size, DEFAULT keyword, constant.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2ReturnCodesDeclaration CreateReturnCodesDeclaration(
        Db2SqlstateSqlcodeKeyword codeKeyword,
        Db2CharCharacterIntIntegerKeyword dataTypeKeyword,
        Option<SqlDataTypeSize> size,
        Option<SqlKeyword> @default,
        Option<SqlExpr> constant) =>
        new Db2ReturnCodesDeclaration(
            codeKeyword,
            dataTypeKeyword,
            size,
            @default,
            constant);

    /// <summary>
    /// Produces a result-set variable declaration from two fixed keywords. RESULT_SET_LOCATOR comes
    /// from the Db2 keyword enum through Instance.Keyword, and VARYING comes from the ANSI keyword
    /// enum through SqlEmit. The caller picks no words here, only comments, and the same Comments
    /// value is handed to both keywords.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2VariableDeclarationResultSet VariableDeclarationResultSet(
        Comments comments = default) =>
        CreateVariableDeclarationResultSet(
            Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.RESULT_SET_LOCATOR, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Varying, comments));

    /// <summary>
    /// Wraps the two keyword nodes in a Db2VariableDeclarationResultSet in the given order: the
    /// Db2Keyword first and the ANSI SqlKeyword second, matching how VariableDeclarationResultSet
    /// supplies them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2VariableDeclarationResultSet CreateVariableDeclarationResultSet(
        Db2Keyword rESULT_SET_LOCATOR,
        SqlKeyword varying) =>
        new Db2VariableDeclarationResultSet(
            rESULT_SET_LOCATOR,
            varying);

    /// <summary>
    /// Starts from a new empty Comments and passes the four placement sequences to Add in the order
    /// above, left, right, below. Any sequence left out is default(Sequence&lt;IComment&gt;). The
    /// result is the kind of value the comments parameter of the other methods in this file
    /// accepts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Comments Comments(
        Sequence<IComment> above = default,
        Sequence<IComment> left = default,
        Sequence<IComment> right = default,
        Sequence<IComment> below = default) =>
        new Comments().Add(above, left, right, below);

    /// <summary>
    /// Same as the overload above, but also passes atomText to Add ahead of the four sequences.
    /// Which overload a caller picks depends only on whether an atom text is supplied.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Comments Comments(
        string atomText,
        Sequence<IComment> above = default,
        Sequence<IComment> left = default,
        Sequence<IComment> right = default,
        Sequence<IComment> below = default) =>
        new Comments().Add(atomText, above, left, right, below);

    /// <summary>
    /// Shows the pattern of the keyword methods that follow. CreateEmitMetadata receives the Db2
    /// language services singleton and the comments, and what it returns is passed by reference
    /// into the keyword constructor together with kind. The out variable emitMetadata is declared
    /// inside each expression body. When comments is omitted, default(Comments) is what gets passed
    /// on.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ActivateDeactivateKeyword ActivateDeactivateKeyword(ActivateDeactivate kind, Comments comments = default) =>
        new Db2ActivateDeactivateKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2AddSetDropKeyword AddSetDropKeyword(AddSetDrop kind, Comments comments = default) =>
        new Db2AddSetDropKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2AllowDisallowKeyword AllowDisallowKeyword(AllowDisallow kind, Comments comments = default) =>
        new Db2AllowDisallowKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2AscDescRandomKeyword AscDescRandomKeyword(AscDescRandom kind, Comments comments = default) =>
        new Db2AscDescRandomKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2BeginEndKeyword BeginEndKeyword(BeginEnd kind, Comments comments = default) =>
        new Db2BeginEndKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2BoolStyleKeyword BoolStyleKeyword(BoolStyleBooleanStyle kind, Comments comments = default) =>
        new Db2BoolStyleKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2ByOnKeyword ByOnKeyword(ByOn kind, Comments comments = default) =>
        new Db2ByOnKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2CallerClientKeyword CallerClientKeyword(CallerClient kind, Comments comments = default) =>
        new Db2CallerClientKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2CcsiClauseKeywordValue CcsiClauseKeywordValue(CcsiClauseKeywordValue kind, Comments comments = default) =>
        new Db2CcsiClauseKeywordValue(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2ChangedAllKeyword ChangedAllKeyword(ChangedAll kind, Comments comments = default) =>
        new Db2ChangedAllKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    /// <summary>
    /// Builds the keyword type that ReturnCodesDeclaration takes as its dataTypeKeyword argument,
    /// so a caller can make it here with its own comments and pass the result along.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2CharCharacterIntIntegerKeyword CharCharacterIntIntegerKeyword(CharCharacterIntInteger kind, Comments comments = default) =>
        new Db2CharCharacterIntIntegerKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2CheckConstraintKeyword CheckConstraintKeyword(UniqueCheckConstraint kind, Comments comments = default) =>
        new Db2CheckConstraintKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2ClientKeywordValue ClientKeywordValue(ClientKeyword kind, Comments comments = default) =>
        new Db2ClientKeywordValue(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2CodeunitsKeyword CodeunitsKeyword(Codeunits kind, Comments comments = default) =>
        new Db2CodeunitsKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    /// <summary>
    /// Pairs a ComparisonOperator kind with emit metadata in the same way as the keyword methods.
    /// The parameter type is the enum, and the returned node type carries the Db2 prefix.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ComparisonOperator ComparisonOperator(ComparisonOperator kind, Comments comments = default) =>
        new Db2ComparisonOperator(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2CompressOptionKeyword CompressOptionKeyword(CompressOption kind, Comments comments = default) =>
        new Db2CompressOptionKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    /// <summary>
    /// The parameter type ConditionInformationKeyword differs from the node type only by the Db2
    /// prefix. The factory adds nothing to the kind except metadata built from the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ConditionInformationKeyword ConditionInformationKeyword(ConditionInformationKeyword kind, Comments comments = default) =>
        new Db2ConditionInformationKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2CurrentClientKeywordValue CurrentClientKeywordValue(CurrentClientKeyword kind, Comments comments = default) =>
        new Db2CurrentClientKeywordValue(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2DateTimeSpecialRegisterKeyword DateTimeSpecialRegisterKeyword(DateTimeSpecialRegister kind, Comments comments = default) =>
        new Db2DateTimeSpecialRegisterKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2DefaultConstantKeyword DefaultConstantKeyword(DefaultConstant kind, Comments comments = default) =>
        new Db2DefaultConstantKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2DeferredImmediateKeyword DeferredImmediateKeyword(DeferredImmediate kind, Comments comments = default) =>
        new Db2DeferredImmediateKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2DropElementKeywordValue DropElementKeywordValue(DropElementKeyword kind, Comments comments = default) =>
        new Db2DropElementKeywordValue(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2DurationLabel DurationLabel(DurationLabel kind, Comments comments = default) =>
        new Db2DurationLabel(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2EncodingValueKeyword EncodingValueKeyword(EncodingValue kind, Comments comments = default) =>
        new Db2EncodingValueKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2FileDeviceKeyword FileDeviceKeyword(FileDevice kind, Comments comments = default) =>
        new Db2FileDeviceKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2FormatFileFormatKeyword FormatFileFormatKeyword(FormatFileFormat kind, Comments comments = default) =>
        new Db2FormatFileFormatKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2FoundOpenKeyword FoundOpenKeyword(FoundOpen kind, Comments comments = default) =>
        new Db2FoundOpenKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2IgnoreZeroTrimNullsKeyword IgnoreZeroTrimNullsKeyword(IgnoreZeroTrimNulls kind, Comments comments = default) =>
        new Db2IgnoreZeroTrimNullsKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2ImplicitlyNotKeyword ImplicitlyNotKeyword(ImplicitlyNot kind, Comments comments = default) =>
        new Db2ImplicitlyNotKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2IncludeHeaderColumnNamesKeyword IncludeHeaderColumnNamesKeyword(IncludeHeaderColumnNames kind, Comments comments = default) =>
        new Db2IncludeHeaderColumnNamesKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2InclusiveExclusiveKeyword InclusiveExclusiveKeyword(InclusiveExclusive kind, Comments comments = default) =>
        new Db2InclusiveExclusiveKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2IndexLongKeyword IndexLongKeyword(IndexLong kind, Comments comments = default) =>
        new Db2IndexLongKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2InheritNoneKeyword InheritNoneKeyword(InheritNone kind, Comments comments = default) =>
        new Db2InheritNoneKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2IsolationLevelKeyword IsolationLevelKeyword(IsolationLevelKeyword kind, Comments comments = default) =>
        new Db2IsolationLevelKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2JsonBsonKeyword JsonBsonKeyword(JsonBson kind, Comments comments = default) =>
        new Db2JsonBsonKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    /// <summary>
    /// Builds a Db2Keyword for any value of the Db2 Keyword enum. VariableDeclarationResultSet
    /// calls Instance.Keyword with a value of this same enum to make its RESULT_SET_LOCATOR word.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2Keyword Keyword(Keyword kind, Comments comments = default) =>
        new Db2Keyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2KeywordOnError KeywordOnError(KeywordOnError kind, Comments comments = default) =>
        new Db2KeywordOnError(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2LargeRegularKeyword LargeRegularKeyword(LargeRegular kind, Comments comments = default) =>
        new Db2LargeRegularKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2LcKeyword LcKeyword(LcKeywords kind, Comments comments = default) =>
        new Db2LcKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2LeadingTrailingBothNoneKeyword LeadingTrailingBothNoneKeyword(LeadingTrailingBothNone kind, Comments comments = default) =>
        new Db2LeadingTrailingBothNoneKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    /// <summary>
    /// Each keyword factory body is a single constructor call, so every call creates a new node.
    /// Two calls with the same kind and comments yield distinct objects.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2LocalYesGZipLZ4Keyword LocalYesGZipLZ4Keyword(LocalYesGZipLZ4 kind, Comments comments = default) =>
        new Db2LocalYesGZipLZ4Keyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2LockTypeKeyword LockTypeKeyword(LockType kind, Comments comments = default) =>
        new Db2LockTypeKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2LoggedCompactKeyword LoggedCompactKeyword(LoggedCompact kind, Comments comments = default) =>
        new Db2LoggedCompactKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2MaintainedByKeyword MaintainedByKeyword(MaintainedByKeyword kind, Comments comments = default) =>
        new Db2MaintainedByKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2MaxErrorsKeyword MaxErrorsKeyword(MaxErrorsMax_Errors kind, Comments comments = default) =>
        new Db2MaxErrorsKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2MaxRowsKeyword MaxRowsKeyword(MaxErrorsMax_Errors kind, Comments comments = default) =>
        new Db2MaxRowsKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2MinValueMaxValueKeyword MinValueMaxValueKeyword(MinvalueMaxvalue kind, Comments comments = default) =>
        new Db2MinValueMaxValueKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2NoneChangesKeyword NoneChangesKeyword(NoneChanges kind, Comments comments = default) =>
        new Db2NoneChangesKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2NonePlusBlankKeyword NonePlusBlankKeyword(NonePlusBlank kind, Comments comments = default) =>
        new Db2NonePlusBlankKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    [ExcludeFromCodeCoverage]
    public Db2NullValueKeyword NullValueKeyword(NullValueNull_Value kind, Comments comments = default) =>
        new Db2NullValueKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));

    /// <summary>
    /// Builds Db2OnOffModeKeyword from an OnOffModeKeyword kind. As with the other factories, the
    /// comments reach the node only through what CreateEmitMetadata returns.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2OnOffModeKeyword OnOffModeKeyword(OnOffModeKeyword kind, Comments comments = default) =>
        new Db2OnOffModeKeyword(kind, ref CreateEmitMetadata(Db2LanguageServices.Instance, comments, out var emitMetadata));
}
