/*
 * Builds syntax-tree nodes for Db2 table and column clauses as one part of the partial Db2Emit
 * class. Each region pairs a public factory with an internal Create method: the factory builds the
 * fixed keywords and punctuators itself and takes only the variable parts plus an optional
 * comments value, then hands everything to Create, which passes it straight to the node
 * constructor. Optional keywords are driven by nullable bool flags, where null falls back to a
 * per-node default-value field, true builds the keyword and false stores Option Empty. Nullable
 * node arguments go through Option.New, and null sequences become the Empty sequence. Every method
 * carries ExcludeFromCodeCoverage, so coverage tools skip them.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast;

/// <summary>
/// Provides methods to easily create instances of ELEMENTS.
/// </summary>
public partial class Db2Emit : Zenletia.Common.AST.Emit
{
    #region Db2AsRowTransactionStartIdClause

    /// <summary>
    /// Takes no variable parts and builds four keywords in a fixed order. The first three,
    /// Keyword.Aas, Keyword.Transaction and Keyword.Startt, come from SqlEmit.Instance. The last,
    /// Keyword.ID, comes from this class's Instance, so it is a Db2Keyword, which is the type the
    /// Create parameter needs. The same comments argument is passed to each of the four keywords.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AsRowTransactionStartIdClause AsRowTransactionStartIdClause(
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_0_begin */ CreateAsRowTransactionStartIdClause(
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments /* required */),
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Transaction, comments /* required */),
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Startt, comments /* required */),
    Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.ID, comments /* required */))/* marker_for_partial_mojomd62q_0_end */;

    /// <summary>
    /// Passes the four keywords to the constructor in the order given, without building or checking
    /// anything.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AsRowTransactionStartIdClause CreateAsRowTransactionStartIdClause(
        Miberia.AnsiSql.AST.SqlKeyword aas,
        Miberia.AnsiSql.AST.SqlKeyword transaction,
        Miberia.AnsiSql.AST.SqlKeyword startt,
        Db2Keyword iD)
        => new(aas, transaction, startt, iD);

    #endregion

    #region Db2ColumnOptionCompressSystem

    /// <summary>
    /// Builds a Db2 COMPRESS keyword followed by the shared System and Default keywords, passing
    /// the same comments to all three. The caller supplies nothing but comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ColumnOptionCompressSystem ColumnOptionCompressSystem(
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_1_begin */ CreateColumnOptionCompressSystem(
    Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.COMPRESS, comments /* required */),
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.System, comments /* required */),
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments /* required */))/* marker_for_partial_mojomd62q_1_end */;

    /// <summary>
    /// Constructor pass-through. The first keyword is a Db2Keyword while the other two are shared
    /// SqlKeyword values, matching how the public factory builds them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2ColumnOptionCompressSystem CreateColumnOptionCompressSystem(
        Db2Keyword cOMPRESS,
        Miberia.AnsiSql.AST.SqlKeyword system,
        Miberia.AnsiSql.AST.SqlKeyword @default)
        => new(cOMPRESS, system, @default);

    #endregion

    #region Db2ColumnOptionHidden

    /// <summary>
    /// The caller supplies the Db2ImplicitlyNotKeyword that comes first. This method adds only the
    /// Db2 HIDDEN keyword after it, so comments reach HIDDEN alone and not the supplied keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ColumnOptionHidden ColumnOptionHidden(
        Db2ImplicitlyNotKeyword keyword,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_2_begin */ CreateColumnOptionHidden(
    keyword,
    Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.HIDDEN, comments /* required */))/* marker_for_partial_mojomd62q_2_end */;

    /// <summary>
    /// Passes the supplied keyword and the HIDDEN keyword to the constructor unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2ColumnOptionHidden CreateColumnOptionHidden(
        Db2ImplicitlyNotKeyword keyword,
        Db2Keyword hIDDEN)
        => new(keyword, hIDDEN);

    #endregion

    #region Db2ColumnOptionInlineLength

    /// <summary>
    /// Builds the shared Inline and Length keywords and places the caller's literal after them.
    /// Nothing here checks that the literal is an integer, even though the parameter is named that
    /// way.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ColumnOptionInlineLength ColumnOptionInlineLength(
        Miberia.AnsiSql.AST.SqlLiteralExpr integer,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_3_begin */ CreateColumnOptionInlineLength(
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Inline, comments /* required */),
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Length, comments /* required */),
    integer)/* marker_for_partial_mojomd62q_3_end */;

    /// <summary>
    /// Stores the two keywords and the literal in the order received.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2ColumnOptionInlineLength CreateColumnOptionInlineLength(
        Miberia.AnsiSql.AST.SqlKeyword inline,
        Miberia.AnsiSql.AST.SqlKeyword length,
        Miberia.AnsiSql.AST.SqlLiteralExpr integer)
        => new(inline, length, integer);

    #endregion

    #region Db2ColumnOptionScope

    /// <summary>
    /// Places the shared Scope keyword before the caller's name. The comments value is attached
    /// only to the Scope keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ColumnOptionScope ColumnOptionScope(
        Miberia.AnsiSql.AST.SqlName name,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_4_begin */ CreateColumnOptionScope(
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Scope, comments /* required */),
    name)/* marker_for_partial_mojomd62q_4_end */;

    /// <summary>
    /// Passes the Scope keyword and the name to the constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2ColumnOptionScope CreateColumnOptionScope(
        Miberia.AnsiSql.AST.SqlKeyword scope,
        Miberia.AnsiSql.AST.SqlName name)
        => new(scope, name);

    #endregion

    #region Db2ColumnOptionSecuredWith

    /// <summary>
    /// The optional Column keyword comes first and the caller's secured node second. When column is
    /// null, the columnOptionSecuredWithColumnDefaultValue field decides. True builds the Column
    /// keyword and false gives an empty Option, and both branches end up as the
    /// Option&lt;SqlKeyword&gt; parameter type. For example, passing column: false stores only the
    /// secured node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ColumnOptionSecuredWith ColumnOptionSecuredWith(
        Db2SecuredWithSecurity secured,
        bool? column = null,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_5_begin */ CreateColumnOptionSecuredWith(
    (column ?? columnOptionSecuredWithColumnDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments /* required */) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
    secured)/* marker_for_partial_mojomd62q_5_end */;

    /// <summary>
    /// Takes the already-resolved Option for the Column keyword, so the bool-to-keyword choice
    /// happens only in the public factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2ColumnOptionSecuredWith CreateColumnOptionSecuredWith(
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> column,
        Db2SecuredWithSecurity secured)
        => new(column, secured);

    #endregion

    #region Db2DefaultOption

    /// <summary>
    /// Builds up to three parts: an optional With keyword, a Default keyword that is always
    /// present, and an optional SqlDefaultOption. The with flag falls back to
    /// defaultOptionWithDefaultValue when it is null. The defaultOption argument is wrapped with
    /// Option.New rather than being replaced by a default node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2DefaultOption DefaultOption(
        bool? @with = null,
        Miberia.AnsiSql.AST.SqlDefaultOption defaultOption = null,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_6_begin */ CreateDefaultOption(
    (@with ?? defaultOptionWithDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments /* required */) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments /* required */),
    Zenletia.Common.AST.Option.New(defaultOption))/* marker_for_partial_mojomd62q_6_end */;

    /// <summary>
    /// Passes the With option, the Default keyword and the wrapped default option through in that
    /// order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2DefaultOption CreateDefaultOption(
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @with,
        Miberia.AnsiSql.AST.SqlKeyword @default,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlDefaultOption> defaultOption)
        => new(@with, @default, defaultOption);

    #endregion

    #region Db2EnableDisableQueryOptimization

    /// <summary>
    /// The caller's enable or disable keyword comes first. It is followed by the shared Query
    /// keyword and the Db2 OPTIMIZATION keyword, and those two are the only parts that receive
    /// comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2EnableDisableQueryOptimization EnableDisableQueryOptimization(
        Miberia.AnsiSql.AST.SqlEnableDisableKeyword keyword,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_7_begin */ CreateEnableDisableQueryOptimization(
    keyword,
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Query, comments /* required */),
    Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.OPTIMIZATION, comments /* required */))/* marker_for_partial_mojomd62q_7_end */;

    /// <summary>
    /// Constructor pass-through. Query is a shared SqlKeyword and OPTIMIZATION is a Db2Keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2EnableDisableQueryOptimization CreateEnableDisableQueryOptimization(
        Miberia.AnsiSql.AST.SqlEnableDisableKeyword keyword,
        Miberia.AnsiSql.AST.SqlKeyword query,
        Db2Keyword oPTIMIZATION)
        => new(keyword, query, oPTIMIZATION);

    #endregion

    #region Db2EnforcedTrusted

    /// <summary>
    /// Both the leading not node and the trailing trusted node are optional and are wrapped with
    /// Option.New. Only the Enforced keyword between them is built here and receives the comments.
    /// A result of TrustedKeyword can be passed as the trusted argument.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2EnforcedTrusted EnforcedTrusted(
        Miberia.AnsiSql.AST.SqlNotKeywordBase not = null,
        Db2TrustedKeyword trusted = null,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_8_begin */ CreateEnforcedTrusted(
    Zenletia.Common.AST.Option.New(not),
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Enforced, comments /* required */),
    Zenletia.Common.AST.Option.New(trusted))/* marker_for_partial_mojomd62q_8_end */;

    /// <summary>
    /// Stores the optional not node, the Enforced keyword and the optional trusted node in that
    /// order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2EnforcedTrusted CreateEnforcedTrusted(
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNotKeywordBase> not,
        Miberia.AnsiSql.AST.SqlKeyword enforced,
        Zenletia.Common.AST.Option<Db2TrustedKeyword> trusted)
        => new(not, enforced, trusted);

    #endregion

    #region Db2LobOption

    /// <summary>
    /// The public parameter order is keyword then not, but the node receives the optional Not
    /// keyword first and the keyword second. A null not falls back to lobOptionNotDefaultValue. For
    /// example, LobOption(k, true) stores the Not keyword followed by k.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2LobOption LobOption(
        Db2LoggedCompactKeyword keyword,
        bool? not = null,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_9_begin */ CreateLobOption(
    (not ?? lobOptionNotDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments /* required */) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
    keyword)/* marker_for_partial_mojomd62q_9_end */;

    /// <summary>
    /// Passes the resolved Not option and the keyword to the constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2LobOption CreateLobOption(
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not,
        Db2LoggedCompactKeyword keyword)
        => new(not, keyword);

    #endregion

    #region Db2TrustedKeyword

    /// <summary>
    /// Builds an optional Not keyword, chosen by not or, when not is null, by
    /// trustedKeywordNotDefaultValue, followed by the shared Trusted keyword, which is always
    /// present.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2TrustedKeyword TrustedKeyword(
        bool? not = null,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_10_begin */ CreateTrustedKeyword(
    (not ?? trustedKeywordNotDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments /* required */) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Trusted, comments /* required */))/* marker_for_partial_mojomd62q_10_end */;

    /// <summary>
    /// Passes the Not option and the Trusted keyword to the constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2TrustedKeyword CreateTrustedKeyword(
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not,
        Miberia.AnsiSql.AST.SqlKeyword trusted)
        => new(not, trusted);

    #endregion

    #region Db2ColumnAttributes

    /// <summary>
    /// Takes no variable parts and builds the shared Column and Attributes keywords. The result
    /// fits the columnAttribute parameter of LikeClauseIdentityOption.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ColumnAttributes ColumnAttributes(
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_11_begin */ CreateColumnAttributes(
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments /* required */),
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Attributes, comments /* required */))/* marker_for_partial_mojomd62q_11_end */;

    /// <summary>
    /// Stores the two keywords in the order received.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2ColumnAttributes CreateColumnAttributes(
        Miberia.AnsiSql.AST.SqlKeyword column,
        Miberia.AnsiSql.AST.SqlKeyword attributes)
        => new(column, attributes);

    #endregion

    #region Db2LikeClauseColumnDefaultOption

    /// <summary>
    /// Layout is the caller's including-or-excluding keyword, then an optional Column keyword, then
    /// the Defaults keyword, which is always present. The column flag falls back to
    /// likeClauseColumnDefaultOptionColumnDefaultValue when it is null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2LikeClauseColumnDefaultOption LikeClauseColumnDefaultOption(
        Miberia.AnsiSql.AST.SqlIncludingOrExcludingKeyword keyword,
        bool? column = null,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_12_begin */ CreateLikeClauseColumnDefaultOption(
    keyword,
    (column ?? likeClauseColumnDefaultOptionColumnDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments /* required */) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Defaults, comments /* required */))/* marker_for_partial_mojomd62q_12_end */;

    /// <summary>
    /// Passes the keyword, the Column option and the Defaults keyword through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2LikeClauseColumnDefaultOption CreateLikeClauseColumnDefaultOption(
        Miberia.AnsiSql.AST.SqlIncludingOrExcludingKeyword keyword,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> column,
        Miberia.AnsiSql.AST.SqlKeyword defaults)
        => new(keyword, column, defaults);

    #endregion

    #region Db2LikeClauseIdentityOption

    /// <summary>
    /// Places the shared Identity keyword after the caller's keyword. It then appends the optional
    /// column attributes, wrapped with Option.New. The comments value is applied only to the
    /// Identity keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2LikeClauseIdentityOption LikeClauseIdentityOption(
        Miberia.AnsiSql.AST.SqlIncludingOrExcludingKeyword keyword,
        Db2ColumnAttributes columnAttribute = null,
        Zenletia.Common.AST.Comments comments = default)
        => CreateLikeClauseIdentityOption(
    keyword,
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Identity, comments /* required */),
    Zenletia.Common.AST.Option.New(columnAttribute));

    /// <summary>
    /// Stores the keyword, the Identity keyword and the optional attributes in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2LikeClauseIdentityOption CreateLikeClauseIdentityOption(
        Miberia.AnsiSql.AST.SqlIncludingOrExcludingKeyword keyword,
        Miberia.AnsiSql.AST.SqlKeyword identity,
        Zenletia.Common.AST.Option<Db2ColumnAttributes> columnAttribute)
        => new(keyword, identity, columnAttribute);

    #endregion

    #region Db2AppendOption

    /// <summary>
    /// Builds the Db2 APPEND keyword and places it before the caller's yes-or-no keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AppendOption AppendOption(
        Db2YesNoKeyword keyword,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_13_begin */ CreateAppendOption(
    Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.APPEND, comments /* required */),
    keyword)/* marker_for_partial_mojomd62q_13_end */;

    /// <summary>
    /// Passes APPEND and the yes-or-no keyword to the constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AppendOption CreateAppendOption(
        Db2Keyword aPPEND,
        Db2YesNoKeyword keyword)
        => new(aPPEND, keyword);

    #endregion

    #region Db2BoundarySpec

    /// <summary>
    /// Unlike most factories here, this takes no comments parameter and builds no keywords of its
    /// own. The starting clause and starting options are wrapped with Option.New. The ending clause
    /// is required, and a null endingOptions is replaced by a fresh
    /// Instance.StartingEndingOptions() built with no arguments. As a result, the node always holds
    /// an ending-options part, while its starting options can be absent.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2BoundarySpec BoundarySpec(
        Db2EndingClause endingClause,
        Db2StartingClause startingClause = null,
        Db2StartingEndingOptions startingOptions = null,
        Db2StartingEndingOptions endingOptions = null)
        => //Zenletia.Do not generate
    CreateBoundarySpec(
    Zenletia.Common.AST.Option.New(startingClause),
    Zenletia.Common.AST.Option.New(startingOptions),
    endingClause,
    endingOptions ?? Instance.StartingEndingOptions());
    /// <summary>
    /// Takes the two starting parts as Options and the two ending parts as plain values. The
    /// constructor receives them in the order starting clause, starting options, ending clause,
    /// ending options.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2BoundarySpec CreateBoundarySpec(
        Zenletia.Common.AST.Option<Db2StartingClause> startingClause,
        Zenletia.Common.AST.Option<Db2StartingEndingOptions> startingOptions,
        Db2EndingClause endingClause,
        Db2StartingEndingOptions endingOptions)
        => new(startingClause, startingOptions, endingClause, endingOptions);

    #endregion

    #region Db2CcsidAsciiUnicode

    /// <summary>
    /// Builds the Db2 CCSID keyword. It also converts the caller's CcsiClauseKeywordValue into a
    /// Db2CcsiClauseKeywordValue through Instance.CcsiClauseKeywordValue, passing the same comments
    /// value to both calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2CcsidAsciiUnicode CcsidAsciiUnicode(
        CcsiClauseKeywordValue keyword,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_14_begin */ CreateCcsidAsciiUnicode(
    Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CCSID, comments /* required */),
    Instance.CcsiClauseKeywordValue(keyword, comments /* required */))/* marker_for_partial_mojomd62q_14_end */;

    /// <summary>
    /// Receives the already-converted keyword value, so the conversion from the plain value happens
    /// only in the public factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2CcsidAsciiUnicode CreateCcsidAsciiUnicode(
        Db2Keyword cCSID,
        Db2CcsiClauseKeywordValue keyword)
        => new(cCSID, keyword);

    #endregion

    #region Db2CompressClause

    /// <summary>
    /// The Db2 COMPRESS keyword comes first, then the required yes-or-no keyword. An optional
    /// static-or-adaptive keyword, wrapped with Option.New, comes last.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2CompressClause CompressClause(
        Db2YesNoKeyword yesNo,
        Db2StaticAdaptiveKeyword staticAdaptive = null,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_15_begin */ CreateCompressClause(
    Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.COMPRESS, comments /* required */),
    yesNo,
    Zenletia.Common.AST.Option.New(staticAdaptive))/* marker_for_partial_mojomd62q_15_end */;

    /// <summary>
    /// Passes COMPRESS, the yes-or-no keyword and the optional static-or-adaptive keyword through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2CompressClause CreateCompressClause(
        Db2Keyword cOMPRESS,
        Db2YesNoKeyword yesNo,
        Zenletia.Common.AST.Option<Db2StaticAdaptiveKeyword> staticAdaptive)
        => new(cOMPRESS, yesNo, staticAdaptive);

    #endregion

    #region Db2CreateTableOptionsClause

    /// <summary>
    /// Builds OPTIONS followed by a left and a right parenthesis around the elements. A null
    /// elements argument becomes the Empty comma sequence, so the parentheses are still built. For
    /// example, calling it with no arguments yields OPTIONS, Lpar, an empty sequence and Rpar.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2CreateTableOptionsClause CreateTableOptionsClause(
        Zenletia.Common.AST.Sequence<Db2CreateTableOptionsElement, Miberia.AnsiSql.AST.SqlComma> elements = null,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_16_begin */ CreateCreateTableOptionsClause(
    Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.OPTIONS, comments /* required */),
    Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments /* required */),
    elements ?? Zenletia.Common.AST.Sequence<Db2CreateTableOptionsElement, Miberia.AnsiSql.AST.SqlComma>.Empty,
    Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments /* required */))/* marker_for_partial_mojomd62q_16_end */;

    /// <summary>
    /// Stores the keyword, both parentheses and the comma-separated elements in token order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2CreateTableOptionsClause CreateCreateTableOptionsClause(
        Db2Keyword oPTIONS,
        Miberia.AnsiSql.AST.SqlPunctuator lpar,
        Zenletia.Common.AST.Sequence<Db2CreateTableOptionsElement, Miberia.AnsiSql.AST.SqlComma> elements,
        Miberia.AnsiSql.AST.SqlPunctuator rpar)
        => new(oPTIONS, lpar, elements, rpar);

    #endregion

    #region Db2CreateTableOptionsElement

    /// <summary>
    /// The optional Add keyword comes first, chosen by add or, when add is null, by
    /// createTableOptionsElementAddDefaultValue. It is followed by the option name and the string
    /// constant, both of which are required and passed through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2CreateTableOptionsElement CreateTableOptionsElement(
        Miberia.AnsiSql.AST.SqlName tableOptionName,
        Miberia.AnsiSql.AST.SqlLiteralExpr stringConstant,
        bool? add = null,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_17_begin */ CreateCreateTableOptionsElement(
    (add ?? createTableOptionsElementAddDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments /* required */) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
    tableOptionName,
    stringConstant)/* marker_for_partial_mojomd62q_17_end */;

    /// <summary>
    /// Passes the Add option, the name and the literal to the constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2CreateTableOptionsElement CreateCreateTableOptionsElement(
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> add,
        Miberia.AnsiSql.AST.SqlName tableOptionName,
        Miberia.AnsiSql.AST.SqlLiteralExpr stringConstant)
        => new(add, tableOptionName, stringConstant);

    #endregion

    #region Db2CurrentSpecialRegister

    /// <summary>
    /// Places the shared Current keyword before the caller's user, schema or member keyword. The
    /// comments value is attached only to Current.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2CurrentSpecialRegister CurrentSpecialRegister(
        Db2UserSchemaMemberKeyword currentSpecialRegisterValue,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_18_begin */ CreateCurrentSpecialRegister(
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments /* required */),
    currentSpecialRegisterValue)/* marker_for_partial_mojomd62q_18_end */;

    /// <summary>
    /// Stores the Current keyword and the register value in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2CurrentSpecialRegister CreateCurrentSpecialRegister(
        Miberia.AnsiSql.AST.SqlKeyword current,
        Db2UserSchemaMemberKeyword currentSpecialRegisterValue)
        => new(current, currentSpecialRegisterValue);

    #endregion

    #region Db2DataCapture

    /// <summary>
    /// Combines the shared Data keyword, the Db2 CAPTURE keyword and the caller's none-or-changes
    /// keyword, in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2DataCapture DataCapture(
        Db2NoneChangesKeyword keyword,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_19_begin */ CreateDataCapture(
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Data, comments /* required */),
    Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CAPTURE, comments /* required */),
    keyword)/* marker_for_partial_mojomd62q_19_end */;

    /// <summary>
    /// Constructor pass-through. Data is a SqlKeyword and CAPTURE is a Db2Keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2DataCapture CreateDataCapture(
        Miberia.AnsiSql.AST.SqlKeyword data,
        Db2Keyword cAPTURE,
        Db2NoneChangesKeyword keyword)
        => new(data, cAPTURE, keyword);

    #endregion

    #region Db2DateTimeSpecialRegister

    /// <summary>
    /// Builds the same Current keyword as CurrentSpecialRegister but follows it with a date-time
    /// register keyword instead.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2DateTimeSpecialRegister DateTimeSpecialRegister(
        Db2DateTimeSpecialRegisterKeyword defaultDateTimeValue,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_20_begin */ CreateDateTimeSpecialRegister(
    Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments /* required */),
    defaultDateTimeValue)/* marker_for_partial_mojomd62q_20_end */;

    /// <summary>
    /// Stores the Current keyword and the date-time keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2DateTimeSpecialRegister CreateDateTimeSpecialRegister(
        Miberia.AnsiSql.AST.SqlKeyword current,
        Db2DateTimeSpecialRegisterKeyword defaultDateTimeValue)
        => new(current, defaultDateTimeValue);

    #endregion

    #region Db2DimensionsClause

    /// <summary>
    /// Here the leading Db2 DIMENSIONS keyword is optional. When dIMENSIONS is null,
    /// dimensionsClauseDIMENSIONSDefaultValue decides, while the parentheses are always built. A
    /// null element becomes the Empty sequence. For example, DimensionsClause(false) yields only
    /// Lpar, an empty sequence and Rpar.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2DimensionsClause DimensionsClause(
        bool? dIMENSIONS = null,
        Zenletia.Common.AST.Sequence<Db2DimensionsClauseElement, Miberia.AnsiSql.AST.SqlComma> element = null,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_21_begin */ CreateDimensionsClause(
    (dIMENSIONS ?? dimensionsClauseDIMENSIONSDefaultValue) ? Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DIMENSIONS, comments /* required */) : Zenletia.Common.AST.Option<Miberia.DB2.Sql.Ast.Db2Keyword>.Empty,
    Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments /* required */),
    element ?? Zenletia.Common.AST.Sequence<Db2DimensionsClauseElement, Miberia.AnsiSql.AST.SqlComma>.Empty,
    Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments /* required */))/* marker_for_partial_mojomd62q_21_end */;

    /// <summary>
    /// Takes the DIMENSIONS keyword as an Option, followed by the parentheses and the element
    /// sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2DimensionsClause CreateDimensionsClause(
        Zenletia.Common.AST.Option<Db2Keyword> dIMENSIONS,
        Miberia.AnsiSql.AST.SqlPunctuator lpar,
        Zenletia.Common.AST.Sequence<Db2DimensionsClauseElement, Miberia.AnsiSql.AST.SqlComma> element,
        Miberia.AnsiSql.AST.SqlPunctuator rpar)
        => new(dIMENSIONS, lpar, element, rpar);

    #endregion

    #region Db2DimensionsClauseElement

    /// <summary>
    /// Has no comments parameter and builds no tokens. It forwards a Choice that holds either a
    /// single name or a column name list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2DimensionsClauseElement DimensionsClauseElement(
        Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlColumnNameList> elementValue)
        => /* marker_for_partial_mojomd62q_22_begin */ CreateDimensionsClauseElement(
    elementValue)/* marker_for_partial_mojomd62q_22_end */;

    /// <summary>
    /// Wraps the Choice in the element node unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2DimensionsClauseElement CreateDimensionsClauseElement(
        Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlColumnNameList> elementValue)
        => new(elementValue);

    #endregion

    #region Db2DistributeByOn

    /// <summary>
    /// Builds the Db2 DISTRIBUTE keyword and places it before the caller's by-or-on keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2DistributeByOn DistributeByOn(
        Db2ByOnKeyword byOn,
        Zenletia.Common.AST.Comments comments = default)
        => /* marker_for_partial_mojomd62q_23_begin */ CreateDistributeByOn(
    Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DISTRIBUTE, comments /* required */),
    byOn)/* marker_for_partial_mojomd62q_23_end */;

    /// <summary>
    /// Passes DISTRIBUTE and the by-or-on keyword to the constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2DistributeByOn CreateDistributeByOn(
        Db2Keyword dISTRIBUTE,
        Db2ByOnKeyword byOn)
        => new(dISTRIBUTE, byOn);

    #endregion

    #region Db2DistributionClause

    /// <summary>
    /// Has no comments parameter. Both the distribution option and the value are supplied by the
    /// caller and forwarded unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2DistributionClause DistributionClause(
        Db2Distribution distributeOption,
        Db2DistributionClauseValue value)
        => /* marker_for_partial_mojomd62q_24_begin */ CreateDistributionClause(
    distributeOption,
    value)/* marker_for_partial_mojomd62q_24_end */;

    /// <summary>
    /// Stores the distribution option and the value in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2DistributionClause CreateDistributionClause(
        Db2Distribution distributeOption,
        Db2DistributionClauseValue value)
        => new(distributeOption, value);

    #endregion

    #region Db2DistributionClauseColumnName

    [ExcludeFromCodeCoverage]
    public Db2DistributionClauseColumnName DistributionClauseColumnName(
        bool? hash = null,
        Miberia.AnsiSql.AST.SqlColumnNameList columnNameList = null,
        bool? @using = null,
        bool? hASHING = null,
        Zenletia.Common.AST.Comments comments = default)
        => //Zenletia.Do not generate
    CreateDistributionClauseColumnName(
    (hash ?? distributionClauseColumnNameHashDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Hash, comments /* required */) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
    columnNameList ?? Miberia.AnsiSql.AST.SqlEmit.Instance.ColumnNameList(),
    (@using ?? distributionClauseColumnNameUsingDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments /* required */) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
    (hASHING ?? distributionClauseColumnNameHASHINGDefaultValue) ? Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.HASHING, comments /* required */) : Zenletia.Common.AST.Option<Miberia.DB2.Sql.Ast.Db2Keyword>.Empty);
    /// <summary>
    /// Takes the three resolved Options around the required column list and passes all four to the
    /// constructor in order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2DistributionClauseColumnName CreateDistributionClauseColumnName(
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> hash,
        Miberia.AnsiSql.AST.SqlColumnNameList columnNameList,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @using,
        Zenletia.Common.AST.Option<Db2Keyword> hASHING)
        => new(hash, columnNameList, @using, hASHING);

    #endregion
}
