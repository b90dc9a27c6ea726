/*
 * Builds Vt SQL syntax tree nodes from plain arguments through one shared emitter object. Each
 * public production method turns its arguments into the fixed keywords, punctuators and operators
 * of one construct, fills in omitted parts, and hands everything, in the order the parts appear in
 * the statement, to an internal Create method that only calls the node's constructor. Keywords and
 * punctuators shared with ANSI SQL come from SqlEmit.Instance. Vt-only keywords, operators and
 * other terminals come from the terminal methods at the end of the class, which attach comments
 * and language metadata to each token. Nullable bool arguments decide whether an optional keyword
 * or punctuator appears, falling back to a per-production default field when the caller passes
 * null.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using SqlKeywordKind = Miberia.AnsiSql.AST.Keyword;
using SqlOperatorKind = Miberia.AnsiSql.AST.Operator;
using SqlPunctuatorKind = Miberia.AnsiSql.AST.Punctuator;
using VtKeywordKind = Miberia.Vt.Sql.Ast.Keyword;
using VtOperatorKind = Miberia.Vt.Sql.Ast.Operator;

namespace Miberia.Vt.Sql.Ast;

/// <summary>
/// Emitter for the Vt grammar, layered on the base Emit type and on the ANSI emitter SqlEmit. Apart
/// from the default flags it keeps no state, so every production call is independent and can be
/// made in any order.
/// </summary>
public class VtEmit : Emit
{
    /// <summary>
    /// The constructor is private, so this field is the only place a VtEmit is created and this is
    /// the one instance. Building it, when the type is first used, also runs the separator hook set
    /// up in the constructor.
    /// </summary>
    public static readonly VtEmit Instance = new VtEmit();

    /// <summary>
    /// The default flags apply to nullable bool arguments of exactly one production each, and only
    /// when that argument is null. No code in this class assigns them, so they keep the C# default
    /// false and an omitted flag leaves its optional token out. This one is read by AddTableElement
    /// for COLUMN.
    /// </summary>
    private bool addTableElementColumnDefaultValue;
    /// <summary>
    /// Read by AddTableElement for the opening parenthesis. It is independent of the
    /// closing-parenthesis flag below, so each side is decided on its own.
    /// </summary>
    private bool addTableElementLparDefaultValue;
    /// <summary>
    /// Read by AddTableElement for the closing parenthesis, decided separately from the opening
    /// one.
    /// </summary>
    private bool addTableElementRparDefaultValue;
    /// <summary>
    /// Read by PartitionReorganize for the optional REORGANIZE keyword after the partition clause.
    /// </summary>
    private bool partitionReorganizeReorganizeDefaultValue;
    /// <summary>
    /// Read by SchemaPrivileges for the optional SCHEMA keyword between the
    /// include/exclude/materialize keyword and PRIVILEGES.
    /// </summary>
    private bool schemaPrivilegesSchemaDefaultValue;
    /// <summary>
    /// Read by AsCopyColumns for its optional COLUMN keyword.
    /// </summary>
    private bool asCopyColumnsColumnDefaultValue;
    /// <summary>
    /// Read by AsCopyColumns for the optional keyword of kind Option_, which follows COLUMN.
    /// </summary>
    private bool asCopyColumnsOption_DefaultValue;
    /// <summary>
    /// Read by CreateExternalTableStart for the optional Vt keyword MANAGED that follows CREATE.
    /// </summary>
    private bool createExternalTableStartManagedDefaultValue;
    /// <summary>
    /// Read by AsSubqueryClause for the optional AS keyword placed before the epoch clause and the
    /// subquery.
    /// </summary>
    private bool asSubqueryClauseAasDefaultValue;
    /// <summary>
    /// Read by CursorBoundDeclare for the leading DECLARE keyword.
    /// </summary>
    private bool cursorBoundDeclareDeclareDefaultValue;
    /// <summary>
    /// Read by CursorBoundDeclare for the FOR keyword that precedes the query or name.
    /// </summary>
    private bool cursorBoundDeclareForDefaultValue;
    /// <summary>
    /// Read by CursorUnboundDeclare for the leading DECLARE keyword.
    /// </summary>
    private bool cursorUnboundDeclareDeclareDefaultValue;
    /// <summary>
    /// Read by CursorUnboundDeclare for the FOR keyword that precedes the query or name.
    /// </summary>
    private bool cursorUnboundDeclareForDefaultValue;
    /// <summary>
    /// Read by ComplexTypeDefinition for the comma between the element type and the maximum element
    /// count.
    /// </summary>
    private bool complexTypeDefinitionCommaDefaultValue;
    /// <summary>
    /// Read by CursorArg for the := operator between an optional name and the value.
    /// </summary>
    private bool cursorArgColonAssignDefaultValue;
    /// <summary>
    /// Read by ForRangeBody for the REVERSE keyword after RANGE.
    /// </summary>
    private bool forRangeBodyReverseDefaultValue;
    /// <summary>
    /// Read by LikePredicate for the NOT keyword between the left expression and the like operator.
    /// </summary>
    private bool likePredicateNotDefaultValue;
    /// <summary>
    /// Read by InheritedPrivileges for the optional SCHEMA keyword before PRIVILEGES.
    /// </summary>
    private bool inheritedPrivilegesSchemaDefaultValue;
    /// <summary>
    /// Read by IntoClause for the optional TABLE keyword before the argument list.
    /// </summary>
    private bool intoClauseTableDefaultValue;

    /// <summary>
    /// Runs once, when the static Instance field is initialized, and its only work is installing
    /// the comma separator hook.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private VtEmit()
    {
        // Assigns a static hook, so it affects every reader of
        // SeparatorFactory<SqlComma>.NewSeparator in the process, not only this emitter. Each
        // comma the hook makes is built by SqlEmit with default, empty comments.
        SeparatorFactory<SqlComma>.NewSeparator = () => SqlEmit.Instance.Comma(default(Comments));
    }

    #region Productions

    #region AddTableElement
	/// <summary>
	/// Builds ADD [COLUMN] [IF NOT EXISTS] [(] elements [)]. ADD is always present. COLUMN and each
	/// parenthesis come from their own nullable flag and fall back to the default field, so
	/// AddTableElement(column: true) emits COLUMN while an omitted column gives
	/// Option&lt;SqlKeyword&gt;.Empty. A null elements list becomes the empty sequence. The one
	/// comments value is attached to every token built here, not only to the first.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtAddTableElement AddTableElement(bool? column = null, SqlIfNotExists ifNotExists = null, bool? lpar = null, Sequence<SqlAddColumnElement, SqlComma> elements = null, bool? rpar = null, Comments comments = default(Comments)) { return this.CreateAddTableElement(SqlEmit.Instance.Keyword(SqlKeywordKind.Add, comments), (column.HasValue ? column.Value : this.addTableElementColumnDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywordKind.Column, comments) : Option<SqlKeyword>.Empty, Option.New(ifNotExists), (lpar.HasValue ? lpar.Value : this.addTableElementLparDefaultValue) ? SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Lpar, comments) : Option<SqlPunctuator>.Empty, elements == null ? Sequence<SqlAddColumnElement, SqlComma>.Empty : elements, (rpar.HasValue ? rpar.Value : this.addTableElementRparDefaultValue) ? SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Rpar, comments) : Option<SqlPunctuator>.Empty); }
	/// <summary>
	/// Receives every part already resolved and does no defaulting or null checks of its own.
	/// Within this class, only AddTableElement calls it; every other Create method follows the same
	/// pattern.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal VtAddTableElement CreateAddTableElement(SqlKeyword @add, Option<SqlKeyword> column, Option<SqlIfNotExists> ifNotExists, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar){return new VtAddTableElement(@add, column, ifNotExists, lpar, elements, rpar);}

	#endregion AddTableElement

    #region AlterTableConstraintDefinition
	/// <summary>
	/// Builds ALTER, then the caller's constraint name and enabled/disabled keyword, then the
	/// characteristics. Only ALTER is built here, so it alone receives the comments. A null
	/// characteristics sequence becomes Sequence&lt;ISqlConstraintCharacteristics&gt;.Empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtAlterTableConstraintDefinition AlterTableConstraintDefinition(SqlConstraintNameDefinition constraintName, SqlEnabledDisabledKeyword keyword, Sequence<ISqlConstraintCharacteristics> characteristics = null, Comments comments = default(Comments)) { return this.CreateAlterTableConstraintDefinition(SqlEmit.Instance.Keyword(SqlKeywordKind.Alter, comments), constraintName, keyword, characteristics == null ? Sequence<ISqlConstraintCharacteristics>.Empty : characteristics); }
	[ExcludeFromCodeCoverage]
	internal VtAlterTableConstraintDefinition CreateAlterTableConstraintDefinition(SqlKeyword alter, SqlConstraintNameDefinition constraintName, SqlEnabledDisabledKeyword keyword, Sequence<ISqlConstraintCharacteristics> characteristics){return new VtAlterTableConstraintDefinition(alter, constraintName, keyword, characteristics);}

	#endregion AlterTableConstraintDefinition

    #region AlterTableSet
	/// <summary>
	/// SET followed by a prebuilt action node; the comments go on SET alone.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtAlterTableSet AlterTableSet(VtAlterTableSetAction action, Comments comments = default(Comments)) { return this.CreateAlterTableSet(SqlEmit.Instance.Keyword(SqlKeywordKind.Set, comments), action); }
	[ExcludeFromCodeCoverage]
	internal VtAlterTableSet CreateAlterTableSet(SqlKeyword @set, VtAlterTableSetAction action){return new VtAlterTableSet(@set, action);}

	#endregion AlterTableSet

    #region EncodingProjections
	/// <summary>
	/// There is no comments parameter. When projectionsList is null, ProjectionsList() builds a
	/// PROJECTIONS keyword with an empty SqlEmit column name list and default comments, so the node
	/// always holds a projections list.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtEncodingProjections EncodingProjections(VtEncodingClause encodingClause, VtProjectionsList projectionsList = null) { return this.CreateEncodingProjections(encodingClause, projectionsList ?? this.ProjectionsList()); }
	[ExcludeFromCodeCoverage]
	internal VtEncodingProjections CreateEncodingProjections(VtEncodingClause encodingClause, VtProjectionsList projectionsList){return new VtEncodingProjections(encodingClause, projectionsList);}

	#endregion EncodingProjections

    #region ForceOuter
	/// <summary>
	/// FORCE and OUTER are separate keyword tokens, and both receive the same comments value. The
	/// integer expression is taken as given, so it need not be a literal.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtForceOuter ForceOuter(SqlExpr integer, Comments comments = default(Comments)) { return this.CreateForceOuter(SqlEmit.Instance.Keyword(SqlKeywordKind.Force, comments), SqlEmit.Instance.Keyword(SqlKeywordKind.Outer, comments), integer); }
	[ExcludeFromCodeCoverage]
	internal VtForceOuter CreateForceOuter(SqlKeyword force, SqlKeyword outer, SqlExpr integer){return new VtForceOuter(force, outer, integer);}

	#endregion ForceOuter

    #region Mergeout
	/// <summary>
	/// MERGEOUT comes from this class's own Keyword method, not SqlEmit, so it is a VtKeyword whose
	/// metadata is built with VtLanguageServices.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtMergeout Mergeout(SqlExpr value, Comments comments = default(Comments)) { return this.CreateMergeout(this.Keyword(VtKeywordKind.Mergeout, comments), value); }
	[ExcludeFromCodeCoverage]
	internal VtMergeout CreateMergeout(VtKeyword mergeout, SqlExpr value){return new VtMergeout(mergeout, value);}

	#endregion Mergeout

    #region PartitionReorganize
	/// <summary>
	/// The partition clause is required. REORGANIZE is added only when the reorganize flag, or its
	/// default field when the flag is null, is true: PartitionReorganize(clause) has no REORGANIZE,
	/// while reorganize: true adds the Vt keyword.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtPartitionReorganize PartitionReorganize(VtPartitionClauseOption partitionClause, bool? reorganize = null, Comments comments = default(Comments)) { return this.CreatePartitionReorganize(partitionClause, (reorganize.HasValue ? reorganize.Value : this.partitionReorganizeReorganizeDefaultValue) ? this.Keyword(VtKeywordKind.Reorganize, comments) : Option<VtKeyword>.Empty); }
	[ExcludeFromCodeCoverage]
	internal VtPartitionReorganize CreatePartitionReorganize(VtPartitionClauseOption partitionClause, Option<VtKeyword> reorganize){return new VtPartitionReorganize(partitionClause, reorganize);}

	#endregion PartitionReorganize

    #region RemovePartitioning
	/// <summary>
	/// Two Vt keywords, REMOVE then PARTITIONING, both carrying the same comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtRemovePartitioning RemovePartitioning(Comments comments = default(Comments)) { return this.CreateRemovePartitioning(this.Keyword(VtKeywordKind.Remove, comments), this.Keyword(VtKeywordKind.Partitioning, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtRemovePartitioning CreateRemovePartitioning(VtKeyword @remove, VtKeyword partitioning){return new VtRemovePartitioning(@remove, partitioning);}

	#endregion RemovePartitioning

    #region Reorganize
	/// <summary>
	/// A node holding just the Vt REORGANIZE keyword. It uses the same keyword kind that
	/// PartitionReorganize adds as an option.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtReorganize Reorganize(Comments comments = default(Comments)) { return this.CreateReorganize(this.Keyword(VtKeywordKind.Reorganize, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtReorganize CreateReorganize(VtKeyword reorganize){return new VtReorganize(reorganize);}

	#endregion Reorganize

    #region SchemaPrivileges
	/// <summary>
	/// Turns the enum into a terminal through IncludeExcludeMaterializeKeyword, then adds optional
	/// SCHEMA and mandatory PRIVILEGES; all three tokens share the comments. InheritedPrivileges,
	/// by contrast, takes an already built include/exclude node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtSchemaPrivileges SchemaPrivileges(IncludeExcludeMaterializeKeyword keyword, bool? schema = null, Comments comments = default(Comments)) { return this.CreateSchemaPrivileges(this.IncludeExcludeMaterializeKeyword(keyword, comments), (schema.HasValue ? schema.Value : this.schemaPrivilegesSchemaDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywordKind.Schema, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(SqlKeywordKind.Privileges, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtSchemaPrivileges CreateSchemaPrivileges(VtIncludeExcludeMaterializeKeyword keyword, Option<SqlKeyword> schema, SqlKeyword privileges){return new VtSchemaPrivileges(keyword, schema, privileges);}

	#endregion SchemaPrivileges

    #region SetActivePartitionCount
	/// <summary>
	/// Pairs the Vt ACTIVEPARTITIONCOUNT keyword with any expression. ActivePartitionCountExpr
	/// further down takes only a signed numeric literal.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtSetActivePartitionCount SetActivePartitionCount(SqlExpr value, Comments comments = default(Comments)) { return this.CreateSetActivePartitionCount(this.Keyword(VtKeywordKind.ActivePartitionCount, comments), value); }
	[ExcludeFromCodeCoverage]
	internal VtSetActivePartitionCount CreateSetActivePartitionCount(VtKeyword activePartitionCount, SqlExpr value){return new VtSetActivePartitionCount(activePartitionCount, value);}

	#endregion SetActivePartitionCount

    #region SetDropExpression
	/// <summary>
	/// Converts the SetDropKeyword enum value into a VtSetDropKeyword terminal that carries the
	/// comments, then pairs it with the expression.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtSetDropExpression SetDropExpression(SetDropKeyword keyword, SqlExpr expression, Comments comments = default(Comments)) { return this.CreateSetDropExpression(this.SetDropKeyword(keyword, comments), expression); }
	[ExcludeFromCodeCoverage]
	internal VtSetDropExpression CreateSetDropExpression(VtSetDropKeyword keyword, SqlExpr expression){return new VtSetDropExpression(keyword, expression);}

	#endregion SetDropExpression

    #region SetSchema
	/// <summary>
	/// Builds SCHEMA followed by the schema name; the name node keeps its own comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtSetSchema SetSchema(SqlName schemaName, Comments comments = default(Comments)) { return this.CreateSetSchema(SqlEmit.Instance.Keyword(SqlKeywordKind.Schema, comments), schemaName); }
	[ExcludeFromCodeCoverage]
	internal VtSetSchema CreateSetSchema(SqlKeyword schema, SqlName schemaName){return new VtSetSchema(schema, schemaName);}

	#endregion SetSchema

    #region UsingParameters
	/// <summary>
	/// USING and PARAMETER are always emitted, even when the expression list is null, which becomes
	/// an empty sequence.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtUsingParameters UsingParameters(Sequence<SqlNameExprValue, SqlComma> expr = null, Comments comments = default(Comments)) { return this.CreateUsingParameters(SqlEmit.Instance.Keyword(SqlKeywordKind.Using, comments), SqlEmit.Instance.Keyword(SqlKeywordKind.Parameter, comments), expr == null ? Sequence<SqlNameExprValue, SqlComma>.Empty : expr); }
	[ExcludeFromCodeCoverage]
	internal VtUsingParameters CreateUsingParameters(SqlKeyword @using, SqlKeyword parameter, Sequence<SqlNameExprValue, SqlComma> expr){return new VtUsingParameters(@using, parameter, expr);}

	#endregion UsingParameters

    #region CreateProcedureStart
	/// <summary>
	/// The node takes CREATE, the start options, PROCEDURE and the optional IF NOT EXISTS in that
	/// order, although the public parameters list the options first. Null start options become an
	/// empty sequence.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtCreateProcedureStart CreateProcedureStart(Sequence<SqlStartOption> startOptions = null, SqlIfNotExists ifNotExists = null, Comments comments = default(Comments)) { return this.CreateCreateProcedureStart(SqlEmit.Instance.Keyword(SqlKeywordKind.Create, comments), startOptions == null ? Sequence<SqlStartOption>.Empty : startOptions, SqlEmit.Instance.Keyword(SqlKeywordKind.Procedure, comments), Option.New(ifNotExists)); }
	[ExcludeFromCodeCoverage]
	internal VtCreateProcedureStart CreateCreateProcedureStart(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlKeyword procedure, Option<SqlIfNotExists> ifNotExists){return new VtCreateProcedureStart(create, startOptions, procedure, ifNotExists);}

	#endregion CreateProcedureStart

    #region ExternalRoutineBody
	/// <summary>
	/// The external name literal comes first, with no keyword before it. LANGUAGE and USER are
	/// inserted before the language name and the user name, giving the order name, LANGUAGE,
	/// language, USER, user.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtExternalRoutineBody ExternalRoutineBody(SqlLiteralExpr externalName, SqlLiteralExpr languageName, SqlLiteralExpr userName, Comments comments = default(Comments)) { return this.CreateExternalRoutineBody(externalName, SqlEmit.Instance.Keyword(SqlKeywordKind.Language, comments), languageName, SqlEmit.Instance.Keyword(SqlKeywordKind.User, comments), userName); }
	[ExcludeFromCodeCoverage]
	internal VtExternalRoutineBody CreateExternalRoutineBody(SqlLiteralExpr externalName, SqlKeyword language, SqlLiteralExpr languageName, SqlKeyword user, SqlLiteralExpr userName){return new VtExternalRoutineBody(externalName, language, languageName, user, userName);}

	#endregion ExternalRoutineBody

    #region AutoIncrementSequence
	/// <summary>
	/// The Vt keyword of kind Auto_Increment, with the parenthesized expression as an optional
	/// part.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtAutoIncrementSequence AutoIncrementSequence(SqlParenthesizedExpr parenthesizedExpr = null, Comments comments = default(Comments)) { return this.CreateAutoIncrementSequence(this.Keyword(VtKeywordKind.Auto_Increment, comments), Option.New(parenthesizedExpr)); }
	[ExcludeFromCodeCoverage]
	internal VtAutoIncrementSequence CreateAutoIncrementSequence(VtKeyword auto_Increment, Option<SqlParenthesizedExpr> parenthesizedExpr){return new VtAutoIncrementSequence(auto_Increment, parenthesizedExpr);}

	#endregion AutoIncrementSequence

    #region DefaultUsingClause
	/// <summary>
	/// A single USING keyword followed by the expression. SetUsingClause below differs only in
	/// adding SET before USING.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtDefaultUsingClause DefaultUsingClause(SqlExpr expr, Comments comments = default(Comments)) { return this.CreateDefaultUsingClause(SqlEmit.Instance.Keyword(SqlKeywordKind.Using, comments), expr); }
	[ExcludeFromCodeCoverage]
	internal VtDefaultUsingClause CreateDefaultUsingClause(SqlKeyword @using, SqlExpr expr){return new VtDefaultUsingClause(@using, expr);}

	#endregion DefaultUsingClause

    #region SetUsingClause
	/// <summary>
	/// SET then USING, both carrying the comments, followed by the expression.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtSetUsingClause SetUsingClause(SqlExpr expr, Comments comments = default(Comments)) { return this.CreateSetUsingClause(SqlEmit.Instance.Keyword(SqlKeywordKind.Set, comments), SqlEmit.Instance.Keyword(SqlKeywordKind.Using, comments), expr); }
	[ExcludeFromCodeCoverage]
	internal VtSetUsingClause CreateSetUsingClause(SqlKeyword @set, SqlKeyword @using, SqlExpr expr){return new VtSetUsingClause(@set, @using, expr);}

	#endregion SetUsingClause

    #region SetUsingColumnConstraint
	/// <summary>
	/// The node puts the optional constraint name before the using clause, although the public
	/// parameter order puts it second because it is optional.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtSetUsingColumnConstraint SetUsingColumnConstraint(VtSetUsingClause usingClause, SqlConstraintNameDefinition nameDefinition = null) { return this.CreateSetUsingColumnConstraint(Option.New(nameDefinition), usingClause); }
	[ExcludeFromCodeCoverage]
	internal VtSetUsingColumnConstraint CreateSetUsingColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, VtSetUsingClause usingClause){return new VtSetUsingColumnConstraint(nameDefinition, usingClause);}

	#endregion SetUsingColumnConstraint

    #region InheritedPrivilegesOption
	/// <summary>
	/// A pure wrapper that adds no tokens and takes no comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtInheritedPrivilegesOption InheritedPrivilegesOption(VtInheritedPrivileges inheritedPrivileges) { return this.CreateInheritedPrivilegesOption(inheritedPrivileges); }
	[ExcludeFromCodeCoverage]
	internal VtInheritedPrivilegesOption CreateInheritedPrivilegesOption(VtInheritedPrivileges inheritedPrivileges){return new VtInheritedPrivilegesOption(inheritedPrivileges);}

	#endregion InheritedPrivilegesOption

    #region KsafeOption
	/// <summary>
	/// KSAFE with an optional signed numeric constant; KsafeOption() alone gives the keyword
	/// without a number.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtKsafeOption KsafeOption(SqlSignedNumericLiteral numericConstant = null, Comments comments = default(Comments)) { return this.CreateKsafeOption(this.Keyword(VtKeywordKind.Ksafe, comments), Option.New(numericConstant)); }
	[ExcludeFromCodeCoverage]
	internal VtKsafeOption CreateKsafeOption(VtKeyword ksafe, Option<SqlSignedNumericLiteral> numericConstant){return new VtKsafeOption(ksafe, numericConstant);}

	#endregion KsafeOption

    #region PartitionClauseOption
	/// <summary>
	/// PARTITION BY expression, then the optional group-by clause and active partition count
	/// expression in that order. The count is taken as a raw expression, not as a
	/// VtActivePartitionCountExpr node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtPartitionClauseOption PartitionClauseOption(SqlExpr partitionExpr, VtGroupByClause groupByClause = null, SqlExpr activePartitionCountExpr = null, Comments comments = default(Comments)) { return this.CreatePartitionClauseOption(SqlEmit.Instance.Keyword(SqlKeywordKind.Partition, comments), SqlEmit.Instance.Keyword(SqlKeywordKind.By, comments), partitionExpr, Option.New(groupByClause), Option.New(activePartitionCountExpr)); }
	[ExcludeFromCodeCoverage]
	internal VtPartitionClauseOption CreatePartitionClauseOption(SqlKeyword partition, SqlKeyword by, SqlExpr partitionExpr, Option<VtGroupByClause> groupByClause, Option<SqlExpr> activePartitionCountExpr){return new VtPartitionClauseOption(partition, by, partitionExpr, groupByClause, activePartitionCountExpr);}

	#endregion PartitionClauseOption

    #region SegmentationSpecOption
	/// <summary>
	/// When no spec is given, SegmentationSpec() supplies ALL NODES with default comments, so the
	/// option always holds a segmentation spec.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtSegmentationSpecOption SegmentationSpecOption(VtSegmentationSpec segmentationSpec = null) { return this.CreateSegmentationSpecOption(segmentationSpec ?? this.SegmentationSpec()); }
	[ExcludeFromCodeCoverage]
	internal VtSegmentationSpecOption CreateSegmentationSpecOption(VtSegmentationSpec segmentationSpec){return new VtSegmentationSpecOption(segmentationSpec);}

	#endregion SegmentationSpecOption

    #region AsCopyColumns
	/// <summary>
	/// Unlike AddTableElement, the parentheses here are always emitted. Only COLUMN and the Option_
	/// keyword are flags, so AsCopyColumns() yields just an empty parenthesized list.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtAsCopyColumns AsCopyColumns(bool? column = null, bool? option_ = null, Sequence<SqlColumnDefinition, SqlComma> columnDefinitions = null, Comments comments = default(Comments)) { return this.CreateAsCopyColumns((column.HasValue ? column.Value : this.asCopyColumnsColumnDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywordKind.Column, comments) : Option<SqlKeyword>.Empty, (option_.HasValue ? option_.Value : this.asCopyColumnsOption_DefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywordKind.Option_, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Lpar, comments), columnDefinitions == null ? Sequence<SqlColumnDefinition, SqlComma>.Empty : columnDefinitions, SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Rpar, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtAsCopyColumns CreateAsCopyColumns(Option<SqlKeyword> column, Option<SqlKeyword> option_, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> columnDefinitions, SqlPunctuator rpar){return new VtAsCopyColumns(column, option_, lpar, columnDefinitions, rpar);}

	#endregion AsCopyColumns

    #region AsCopyFrom
	/// <summary>
	/// Builds the keywords of kinds Aas and Copy_, the optional column list, then FROM and the
	/// sources. A null source list becomes an empty sequence, so FROM can be followed by nothing.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtAsCopyFrom AsCopyFrom(VtAsCopyColumns copyColumnOption = null, Sequence<VtAsCopyFromSource, SqlComma> fromSource = null, Comments comments = default(Comments)) { return this.CreateAsCopyFrom(SqlEmit.Instance.Keyword(SqlKeywordKind.Aas, comments), SqlEmit.Instance.Keyword(SqlKeywordKind.Copy_, comments), Option.New(copyColumnOption), SqlEmit.Instance.Keyword(SqlKeywordKind.From, comments), fromSource == null ? Sequence<VtAsCopyFromSource, SqlComma>.Empty : fromSource); }
	[ExcludeFromCodeCoverage]
	internal VtAsCopyFrom CreateAsCopyFrom(SqlKeyword aas, SqlKeyword copy_, Option<VtAsCopyColumns> copyColumnOption, SqlKeyword from, Sequence<VtAsCopyFromSource, SqlComma> fromSource){return new VtAsCopyFrom(aas, copy_, copyColumnOption, from, fromSource);}

	#endregion AsCopyFrom

    #region AsCopyFromSource
	/// <summary>
	/// The source expression is required; the ON part is optional and built separately through
	/// FromSourceOn.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtAsCopyFromSource AsCopyFromSource(SqlExpr source, VtFromSourceOn onOption = null) { return this.CreateAsCopyFromSource(source, Option.New(onOption)); }
	[ExcludeFromCodeCoverage]
	internal VtAsCopyFromSource CreateAsCopyFromSource(SqlExpr source, Option<VtFromSourceOn> onOption){return new VtAsCopyFromSource(source, onOption);}

	#endregion AsCopyFromSource

    #region CreateExternalTableStart
	/// <summary>
	/// Builds CREATE [MANAGED] [OR REPLACE] EXTERNAL [scope] TABLE [IF NOT EXISTS]. MANAGED is the
	/// only Vt keyword and the only flag-driven part; the other options are nodes supplied by the
	/// caller.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtCreateExternalTableStart CreateExternalTableStart(bool? @managed = null, SqlOrReplace orReplace = null, SqlTableScope tableScope = null, SqlIfNotExists ifNotExists = null, Comments comments = default(Comments)) { return this.CreateCreateExternalTableStart(SqlEmit.Instance.Keyword(SqlKeywordKind.Create, comments), (managed.HasValue ? managed.Value : this.createExternalTableStartManagedDefaultValue) ? this.Keyword(VtKeywordKind.Managed, comments) : Option<VtKeyword>.Empty, Option.New(orReplace), SqlEmit.Instance.Keyword(SqlKeywordKind.External, comments), Option.New(tableScope), SqlEmit.Instance.Keyword(SqlKeywordKind.Table, comments), Option.New(ifNotExists)); }
	[ExcludeFromCodeCoverage]
	internal VtCreateExternalTableStart CreateCreateExternalTableStart(SqlKeyword create, Option<VtKeyword> @managed, Option<SqlOrReplace> orReplace, SqlKeyword external, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists){return new VtCreateExternalTableStart(create, @managed, orReplace, external, tableScope, table, ifNotExists);}

	#endregion CreateExternalTableStart

    #region FromSourceOn
	/// <summary>
	/// ON followed by the source name expression.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtFromSourceOn FromSourceOn(SqlExpr sourceName, Comments comments = default(Comments)) { return this.CreateFromSourceOn(SqlEmit.Instance.Keyword(SqlKeywordKind.On, comments), sourceName); }
	[ExcludeFromCodeCoverage]
	internal VtFromSourceOn CreateFromSourceOn(SqlKeyword on, SqlExpr sourceName){return new VtFromSourceOn(on, sourceName);}

	#endregion FromSourceOn

    #region AsSubqueryClause
	/// <summary>
	/// Only the subquery is required. The node order is column names, inherited privileges,
	/// on-commit, AS, epoch clause, subquery, data-filling option, encoded-by and segmentation. AS
	/// comes from the aas flag and its default field, so AsSubqueryClause(q) yields the subquery
	/// with no AS unless aas: true is given.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtAsSubqueryClause AsSubqueryClause(SqlSubQuery tableSubquery, SqlColumnNameList columnNameList = null, VtInheritedPrivileges inheritedPrivileges = null, SqlCreateTableOnCommit onCommit = null, bool? aas = null, VtEpochQuery epochClause = null, SqlDataFillingOption withOrWithoutData = null, VtEncodedByClause encodedByClause = null, VtSegmentationSpec segmentationSpec = null, Comments comments = default(Comments)) { return this.CreateAsSubqueryClause(Option.New(columnNameList), Option.New(inheritedPrivileges), Option.New(onCommit), (aas.HasValue ? aas.Value : this.asSubqueryClauseAasDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywordKind.Aas, comments) : Option<SqlKeyword>.Empty, Option.New(epochClause), tableSubquery, Option.New(withOrWithoutData), Option.New(encodedByClause), Option.New(segmentationSpec)); }
	[ExcludeFromCodeCoverage]
	internal VtAsSubqueryClause CreateAsSubqueryClause(Option<SqlColumnNameList> columnNameList, Option<VtInheritedPrivileges> inheritedPrivileges, Option<SqlCreateTableOnCommit> onCommit, Option<SqlKeyword> aas, Option<VtEpochQuery> epochClause, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData, Option<VtEncodedByClause> encodedByClause, Option<VtSegmentationSpec> segmentationSpec){return new VtAsSubqueryClause(columnNameList, inheritedPrivileges, onCommit, aas, epochClause, tableSubquery, withOrWithoutData, encodedByClause, segmentationSpec);}

	#endregion AsSubqueryClause

    #region LikeTableSource
	/// <summary>
	/// Builds LIKE, the source table, the like-clause options, which become an empty sequence when
	/// null, and optional inherited privileges.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtLikeTableSource LikeTableSource(SqlName sourceTable, Sequence<SqlTableLikeClauseOption> likeClauseOptions = null, VtInheritedPrivileges inheritedPrivileges = null, Comments comments = default(Comments)) { return this.CreateLikeTableSource(SqlEmit.Instance.Keyword(SqlKeywordKind.Like, comments), sourceTable, likeClauseOptions == null ? Sequence<SqlTableLikeClauseOption>.Empty : likeClauseOptions, Option.New(inheritedPrivileges)); }
	[ExcludeFromCodeCoverage]
	internal VtLikeTableSource CreateLikeTableSource(SqlKeyword like, SqlName sourceTable, Sequence<SqlTableLikeClauseOption> likeClauseOptions, Option<VtInheritedPrivileges> inheritedPrivileges){return new VtLikeTableSource(like, sourceTable, likeClauseOptions, inheritedPrivileges);}

	#endregion LikeTableSource

    #region NoProjection
	/// <summary>
	/// NO comes from the ANSI keyword set and PROJECTION from the Vt set, so the node mixes a
	/// SqlKeyword and a VtKeyword.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtNoProjection NoProjection(Comments comments = default(Comments)) { return this.CreateNoProjection(SqlEmit.Instance.Keyword(SqlKeywordKind.No, comments), this.Keyword(VtKeywordKind.Projection, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtNoProjection CreateNoProjection(SqlKeyword no, VtKeyword projection){return new VtNoProjection(no, projection);}

	#endregion NoProjection

    #region ColumnNameDefinition
	/// <summary>
	/// Every part is optional, so ColumnNameDefinition() is legal and produces a node with nothing
	/// in it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtColumnNameDefinition ColumnNameDefinition(SqlName name = null, VtEncodingClause encodingClause = null, VtAccessrankClause accessrankClause = null, VtGroupedClause groupedClause = null) { return this.CreateColumnNameDefinition(Option.New(name), Option.New(encodingClause), Option.New(accessrankClause), Option.New(groupedClause)); }
	/// <summary>
	/// When none of the four options has a value, the node is built through the constructor
	/// overload that takes a LocationInfo by ref, with a freshly constructed LocationInfo. If at
	/// least one option is present, for example only a name, the ordinary four-argument constructor
	/// is used.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal VtColumnNameDefinition CreateColumnNameDefinition(Option<SqlName> name, Option<VtEncodingClause> encodingClause, Option<VtAccessrankClause> accessrankClause, Option<VtGroupedClause> groupedClause){if (!name.HasValue && !encodingClause.HasValue && !accessrankClause.HasValue && !groupedClause.HasValue) { var __nodeTmpVar = new LocationInfo(); return new VtColumnNameDefinition(name, encodingClause, accessrankClause, groupedClause, ref __nodeTmpVar);} return new VtColumnNameDefinition(name, encodingClause, accessrankClause, groupedClause);}

	#endregion ColumnNameDefinition

    #region CreateTableStart
	/// <summary>
	/// CREATE [OR REPLACE] [scope] [FLEXIBLE-kind keyword] TABLE [IF NOT EXISTS]; CREATE and TABLE
	/// are always emitted and share the comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtCreateTableStart CreateTableStart(SqlOrReplace orReplace = null, SqlTableScope tableScope = null, VtFlexibleKeyword flexibleKeyword = null, SqlIfNotExists ifNotExists = null, Comments comments = default(Comments)) { return this.CreateCreateTableStart(SqlEmit.Instance.Keyword(SqlKeywordKind.Create, comments), Option.New(orReplace), Option.New(tableScope), Option.New(flexibleKeyword), SqlEmit.Instance.Keyword(SqlKeywordKind.Table, comments), Option.New(ifNotExists)); }
	[ExcludeFromCodeCoverage]
	internal VtCreateTableStart CreateCreateTableStart(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlTableScope> tableScope, Option<VtFlexibleKeyword> flexibleKeyword, SqlKeyword table, Option<SqlIfNotExists> ifNotExists){return new VtCreateTableStart(create, orReplace, tableScope, flexibleKeyword, table, ifNotExists);}

	#endregion CreateTableStart

    #region CursorBoundDeclare
	/// <summary>
	/// DECLARE and FOR are decided by two separate flags, each falling back to its own default
	/// field. CursorBoundDeclare(name, declare: true) therefore emits DECLARE and the name but no
	/// FOR. The cursor name is the only required part.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtCursorBoundDeclare CursorBoundDeclare(SqlName cursorName, bool? declare = null, SqlCursorProperties cursorProperties = null, SqlParameterList arguments = null, bool? @for = null, SqlCursorSetQueryOrName setQueryOrName = null, SqlUpdatabilityClause updatabilityClause = null, Comments comments = default(Comments)) { return this.CreateCursorBoundDeclare((declare.HasValue ? declare.Value : this.cursorBoundDeclareDeclareDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywordKind.Declare, comments) : Option<SqlKeyword>.Empty, cursorName, Option.New(cursorProperties), Option.New(arguments), (@for.HasValue ? @for.Value : this.cursorBoundDeclareForDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywordKind.For, comments) : Option<SqlKeyword>.Empty, Option.New(setQueryOrName), Option.New(updatabilityClause)); }
	[ExcludeFromCodeCoverage]
	internal VtCursorBoundDeclare CreateCursorBoundDeclare(Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlParameterList> arguments, Option<SqlKeyword> @for, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause){return new VtCursorBoundDeclare(declare, cursorName, cursorProperties, arguments, @for, setQueryOrName, updatabilityClause);}

	#endregion CursorBoundDeclare

    #region CursorBoundOpenStatement
	/// <summary>
	/// When arguments is null, an empty SqlEmit ArgumentList is built without the caller's
	/// comments, so the statement always holds an argument list. USING stays optional.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtCursorBoundOpenStatement CursorBoundOpenStatement(SqlName cursorName, SqlArgumentList arguments = null, SqlUsing @using = null, Comments comments = default(Comments)) { return this.CreateCursorBoundOpenStatement(SqlEmit.Instance.Keyword(SqlKeywordKind.Open, comments), cursorName, arguments ?? SqlEmit.Instance.ArgumentList(), Option.New(@using)); }
	[ExcludeFromCodeCoverage]
	internal VtCursorBoundOpenStatement CreateCursorBoundOpenStatement(SqlKeyword open, SqlName cursorName, SqlArgumentList arguments, Option<SqlUsing> @using){return new VtCursorBoundOpenStatement(open, cursorName, arguments, @using);}

	#endregion CursorBoundOpenStatement

    #region CursorFetchStatement
	/// <summary>
	/// The node order is variables, :=, FETCH, cursor name; a null variables list is replaced by an
	/// empty SqlEmit NameList. The := operator and FETCH both carry the comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtCursorFetchStatement CursorFetchStatement(SqlName cursorName, SqlNameList variables = null, Comments comments = default(Comments)) { return this.CreateCursorFetchStatement(variables ?? SqlEmit.Instance.NameList(), SqlEmit.Instance.Operator(SqlOperatorKind.ColonAssign, comments), this.Keyword(VtKeywordKind.Fetch, comments), cursorName); }
	[ExcludeFromCodeCoverage]
	internal VtCursorFetchStatement CreateCursorFetchStatement(SqlNameList variables, SqlOperator colonAssign, VtKeyword fetch, SqlName cursorName){return new VtCursorFetchStatement(variables, colonAssign, fetch, cursorName);}

	#endregion CursorFetchStatement

    #region CursorUnboundDeclare
	/// <summary>
	/// Differs from CursorBoundDeclare in requiring a data type and having no argument list.
	/// DECLARE and FOR again come from their own flags.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtCursorUnboundDeclare CursorUnboundDeclare(SqlName cursorName, SqlDataType type, bool? declare = null, SqlCursorProperties cursorProperties = null, bool? @for = null, SqlCursorSetQueryOrName setQueryOrName = null, SqlUpdatabilityClause updatabilityClause = null, Comments comments = default(Comments)) { return this.CreateCursorUnboundDeclare((declare.HasValue ? declare.Value : this.cursorUnboundDeclareDeclareDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywordKind.Declare, comments) : Option<SqlKeyword>.Empty, cursorName, type, Option.New(cursorProperties), (@for.HasValue ? @for.Value : this.cursorUnboundDeclareForDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywordKind.For, comments) : Option<SqlKeyword>.Empty, Option.New(setQueryOrName), Option.New(updatabilityClause)); }
	[ExcludeFromCodeCoverage]
	internal VtCursorUnboundDeclare CreateCursorUnboundDeclare(Option<SqlKeyword> declare, SqlName cursorName, SqlDataType type, Option<SqlCursorProperties> cursorProperties, Option<SqlKeyword> @for, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause){return new VtCursorUnboundDeclare(declare, cursorName, type, cursorProperties, @for, setQueryOrName, updatabilityClause);}

	#endregion CursorUnboundDeclare

    #region CursorUnboundOpenStatement
	/// <summary>
	/// FOR is mandatory here and built as a Vt keyword, between the cursor name and the query; only
	/// USING is optional.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtCursorUnboundOpenStatement CursorUnboundOpenStatement(SqlName cursorName, ISqlQuery query, SqlUsing @using = null, Comments comments = default(Comments)) { return this.CreateCursorUnboundOpenStatement(SqlEmit.Instance.Keyword(SqlKeywordKind.Open, comments), cursorName, this.Keyword(VtKeywordKind.For, comments), query, Option.New(@using)); }
	[ExcludeFromCodeCoverage]
	internal VtCursorUnboundOpenStatement CreateCursorUnboundOpenStatement(SqlKeyword open, SqlName cursorName, VtKeyword @for, ISqlQuery query, Option<SqlUsing> @using){return new VtCursorUnboundOpenStatement(open, cursorName, @for, query, @using);}

	#endregion CursorUnboundOpenStatement

    #region ArrayType
	/// <summary>
	/// ARRAY, then the bracketed element definition, then an optional size.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtArrayType ArrayType(VtComplexTypeDefinition arrayDefinition, SqlDataTypeSize size = null, Comments comments = default(Comments)) { return this.CreateArrayType(SqlEmit.Instance.Keyword(SqlKeywordKind.Array, comments), arrayDefinition, Option.New(size)); }
	[ExcludeFromCodeCoverage]
	internal VtArrayType CreateArrayType(SqlKeyword array, VtComplexTypeDefinition arrayDefinition, Option<SqlDataTypeSize> size){return new VtArrayType(array, arrayDefinition, size);}

	#endregion ArrayType

    #region CanonicalFloatVarcharType
	/// <summary>
	/// A node made of the single Vt keyword of kind CanonicalFloatVarchar.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtCanonicalFloatVarcharType CanonicalFloatVarcharType(Comments comments = default(Comments)) { return this.CreateCanonicalFloatVarcharType(this.Keyword(VtKeywordKind.CanonicalFloatVarchar, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtCanonicalFloatVarcharType CreateCanonicalFloatVarcharType(VtKeyword canonicalFloatVarchar){return new VtCanonicalFloatVarcharType(canonicalFloatVarchar);}

	#endregion CanonicalFloatVarcharType

    #region ComplexTypeDefinition
	/// <summary>
	/// Builds [ type [, max] ]. The brackets are always emitted, while the comma flag and
	/// maxElements are independent, so a maximum can be given without the comma or the comma
	/// without a maximum.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtComplexTypeDefinition ComplexTypeDefinition(SqlDataType dataType, bool? comma = null, SqlSignedNumericLiteral maxElements = null, Comments comments = default(Comments)) { return this.CreateComplexTypeDefinition(SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Lbracket, comments), dataType, (comma.HasValue ? comma.Value : this.complexTypeDefinitionCommaDefaultValue) ? SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Comma, comments) : Option<SqlPunctuator>.Empty, Option.New(maxElements), SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Rbracket, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtComplexTypeDefinition CreateComplexTypeDefinition(SqlPunctuator lbracket, SqlDataType dataType, Option<SqlPunctuator> comma, Option<SqlSignedNumericLiteral> maxElements, SqlPunctuator rbracket){return new VtComplexTypeDefinition(lbracket, dataType, comma, maxElements, rbracket);}

	#endregion ComplexTypeDefinition

    #region Date
	/// <summary>
	/// The time precision is always present: a null argument becomes an empty SqlEmit DataTypeSize.
	/// SmallDateTime below keeps it optional instead.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtDate Date(SqlDataTypeSize timePrecision = null, Comments comments = default(Comments)) { return this.CreateDate(SqlEmit.Instance.Keyword(SqlKeywordKind.Date, comments), timePrecision ?? SqlEmit.Instance.DataTypeSize()); }
	[ExcludeFromCodeCoverage]
	internal VtDate CreateDate(SqlKeyword date, SqlDataTypeSize timePrecision){return new VtDate(date, timePrecision);}

	#endregion Date

    #region LongVarbinaryType
	/// <summary>
	/// LONG VARBINARY, both ANSI keywords sharing the comments, with an optional size.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtLongVarbinaryType LongVarbinaryType(SqlDataTypeSize size = null, Comments comments = default(Comments)) { return this.CreateLongVarbinaryType(SqlEmit.Instance.Keyword(SqlKeywordKind.Long, comments), SqlEmit.Instance.Keyword(SqlKeywordKind.Varbinary, comments), Option.New(size)); }
	[ExcludeFromCodeCoverage]
	internal VtLongVarbinaryType CreateLongVarbinaryType(SqlKeyword @long, SqlKeyword varbinary, Option<SqlDataTypeSize> size){return new VtLongVarbinaryType(@long, varbinary, size);}

	#endregion LongVarbinaryType

    #region LongVarcharType
	/// <summary>
	/// LONG VARCHAR, built the same way as LongVarbinaryType.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtLongVarcharType LongVarcharType(SqlDataTypeSize size = null, Comments comments = default(Comments)) { return this.CreateLongVarcharType(SqlEmit.Instance.Keyword(SqlKeywordKind.Long, comments), SqlEmit.Instance.Keyword(SqlKeywordKind.Varchar, comments), Option.New(size)); }
	[ExcludeFromCodeCoverage]
	internal VtLongVarcharType CreateLongVarcharType(SqlKeyword @long, SqlKeyword varchar, Option<SqlDataTypeSize> size){return new VtLongVarcharType(@long, varchar, size);}

	#endregion LongVarcharType

    #region MapType
	/// <summary>
	/// MAP, then the key and value types between the Ltype and Rtype punctuators. The type sequence
	/// is passed on as given, so the number of types in it is up to the caller.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtMapType MapType(Sequence<SqlDataType, SqlComma> keyValue = null, Comments comments = default(Comments)) { return this.CreateMapType(SqlEmit.Instance.Keyword(SqlKeywordKind.Map, comments), SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Ltype, comments), keyValue == null ? Sequence<SqlDataType, SqlComma>.Empty : keyValue, SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Rtype, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtMapType CreateMapType(SqlKeyword map, SqlPunctuator ltype, Sequence<SqlDataType, SqlComma> keyValue, SqlPunctuator rtype){return new VtMapType(map, ltype, keyValue, rtype);}

	#endregion MapType

    #region RefCursorType
	/// <summary>
	/// A node holding only the Vt REFCURSOR keyword.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtRefCursorType RefCursorType(Comments comments = default(Comments)) { return this.CreateRefCursorType(this.Keyword(VtKeywordKind.Refcursor, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtRefCursorType CreateRefCursorType(VtKeyword refcursor){return new VtRefCursorType(refcursor);}

	#endregion RefCursorType

    #region RowType
	/// <summary>
	/// ROW ( column definitions ), with both parentheses always present; null definitions become an
	/// empty list.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtRowType RowType(Sequence<SqlColumnDefinition, SqlComma> columnDefinition = null, Comments comments = default(Comments)) { return this.CreateRowType(SqlEmit.Instance.Keyword(SqlKeywordKind.Row, comments), SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Lpar, comments), columnDefinition == null ? Sequence<SqlColumnDefinition, SqlComma>.Empty : columnDefinition, SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Rpar, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtRowType CreateRowType(SqlKeyword row, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> columnDefinition, SqlPunctuator rpar){return new VtRowType(row, lpar, columnDefinition, rpar);}

	#endregion RowType

    #region SetType
	/// <summary>
	/// SET, then the bracketed element definition built by ComplexTypeDefinition, then an optional
	/// size, mirroring ArrayType.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtSetType SetType(VtComplexTypeDefinition setDefinition, SqlDataTypeSize size = null, Comments comments = default(Comments)) { return this.CreateSetType(SqlEmit.Instance.Keyword(SqlKeywordKind.Set, comments), setDefinition, Option.New(size)); }
	[ExcludeFromCodeCoverage]
	internal VtSetType CreateSetType(SqlKeyword @set, VtComplexTypeDefinition setDefinition, Option<SqlDataTypeSize> size){return new VtSetType(@set, setDefinition, size);}

	#endregion SetType

    #region SmallDateTime
	/// <summary>
	/// SMALLDATETIME with an optional precision, which may be left out entirely, unlike Date.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtSmallDateTime SmallDateTime(SqlDataTypeSize timePrecision = null, Comments comments = default(Comments)) { return this.CreateSmallDateTime(this.Keyword(VtKeywordKind.Smalldatetime, comments), Option.New(timePrecision)); }
	[ExcludeFromCodeCoverage]
	internal VtSmallDateTime CreateSmallDateTime(VtKeyword smalldatetime, Option<SqlDataTypeSize> timePrecision){return new VtSmallDateTime(smalldatetime, timePrecision);}

	#endregion SmallDateTime

    #region Timezone
	/// <summary>
	/// A single Vt TIMEZONE keyword.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtTimezone Timezone(Comments comments = default(Comments)) { return this.CreateTimezone(this.Keyword(VtKeywordKind.Timezone, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtTimezone CreateTimezone(VtKeyword timezone){return new VtTimezone(timezone);}

	#endregion Timezone

    #region ActivePartitionCountExpr
	/// <summary>
	/// ACTIVEPARTITIONCOUNT followed by a signed numeric literal; the typed parameter rules out
	/// general expressions here.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtActivePartitionCountExpr ActivePartitionCountExpr(SqlSignedNumericLiteral integerValue, Comments comments = default(Comments)) { return this.CreateActivePartitionCountExpr(this.Keyword(VtKeywordKind.ActivePartitionCount, comments), integerValue); }
	[ExcludeFromCodeCoverage]
	internal VtActivePartitionCountExpr CreateActivePartitionCountExpr(VtKeyword activePartitionCount, SqlSignedNumericLiteral integerValue){return new VtActivePartitionCountExpr(activePartitionCount, integerValue);}

	#endregion ActivePartitionCountExpr

    #region ExplicitSafeCast
	/// <summary>
	/// The Vt SAFECAST operator sits between the expression and the target type, so the node reads
	/// expression, operator, type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtExplicitSafeCast ExplicitSafeCast(SqlExpr expr, SqlDataType dataType, Comments comments = default(Comments)) { return this.CreateExplicitSafeCast(expr, this.Operator(VtOperatorKind.SAFECAST, comments), dataType); }
	[ExcludeFromCodeCoverage]
	internal VtExplicitSafeCast CreateExplicitSafeCast(SqlExpr expr, VtOperator sAFECAST, SqlDataType dataType){return new VtExplicitSafeCast(expr, sAFECAST, dataType);}

	#endregion ExplicitSafeCast

    #region NullsEqualExpr
	/// <summary>
	/// The Vt keyword of kind NullsEqual followed by the expression.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtNullsEqualExpr NullsEqualExpr(SqlExpr expr, Comments comments = default(Comments)) { return this.CreateNullsEqualExpr(this.Keyword(VtKeywordKind.NullsEqual, comments), expr); }
	[ExcludeFromCodeCoverage]
	internal VtNullsEqualExpr CreateNullsEqualExpr(VtKeyword nullsEqual, SqlExpr expr){return new VtNullsEqualExpr(nullsEqual, expr);}

	#endregion NullsEqualExpr

    #region ParenthesizedRegex
	[ExcludeFromCodeCoverage]
	public VtParenthesizedRegex ParenthesizedRegex(Sequence<SqlExpr> regex = null, RegexOperator? @operator = null, Comments comments = default(Comments)) { return this.CreateParenthesizedRegex(SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Lpar, comments), regex == null ? Sequence<SqlExpr>.Empty : regex, SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Rpar, comments), @operator.HasValue ? (Option<VtRegexOperator>)this.RegexOperator(@operator.Value, comments) : Option<VtRegexOperator>.Empty); }
	[ExcludeFromCodeCoverage]
	internal VtParenthesizedRegex CreateParenthesizedRegex(SqlPunctuator lpar, Sequence<SqlExpr> regex, SqlPunctuator rpar, Option<VtRegexOperator> @operator){return new VtParenthesizedRegex(lpar, regex, rpar, @operator);}

	#endregion ParenthesizedRegex

    #region Regex
	/// <summary>
	/// The event expression is followed by an optional regex operator, handled exactly as in
	/// ParenthesizedRegex.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtRegex Regex(SqlExpr @event, RegexOperator? @operator = null, Comments comments = default(Comments)) { return this.CreateRegex(@event, @operator.HasValue ? (Option<VtRegexOperator>)this.RegexOperator(@operator.Value, comments) : Option<VtRegexOperator>.Empty); }
	[ExcludeFromCodeCoverage]
	internal VtRegex CreateRegex(SqlExpr @event, Option<VtRegexOperator> @operator){return new VtRegex(@event, @operator);}

	#endregion Regex

    #region RowExpression
	/// <summary>
	/// ROW, then a parenthesized expression that defaults to an empty SqlEmit ParenthesizedExpr,
	/// then an optional correlation name.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtRowExpression RowExpression(SqlParenthesizedExpr parenthesizedExpr = null, SqlAsCorrelationName correlationClause = null, Comments comments = default(Comments)) { return this.CreateRowExpression(SqlEmit.Instance.Keyword(SqlKeywordKind.Row, comments), parenthesizedExpr ?? SqlEmit.Instance.ParenthesizedExpr(), Option.New(correlationClause)); }
	[ExcludeFromCodeCoverage]
	internal VtRowExpression CreateRowExpression(SqlKeyword row, SqlParenthesizedExpr parenthesizedExpr, Option<SqlAsCorrelationName> correlationClause){return new VtRowExpression(row, parenthesizedExpr, correlationClause);}

	#endregion RowExpression

    #region SetExpression
	/// <summary>
	/// SET followed by square brackets around a comma-separated expression list; null becomes an
	/// empty list.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtSetExpression SetExpression(Sequence<SqlExpr, SqlComma> expr = null, Comments comments = default(Comments)) { return this.CreateSetExpression(SqlEmit.Instance.Keyword(SqlKeywordKind.Set, comments), SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Lbracket, comments), expr == null ? Sequence<SqlExpr, SqlComma>.Empty : expr, SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Rbracket, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtSetExpression CreateSetExpression(SqlKeyword @set, SqlPunctuator lbracket, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rbracket){return new VtSetExpression(@set, lbracket, expr, rbracket);}

	#endregion SetExpression

    #region CursorArg
	/// <summary>
	/// The name and := are independent: CursorArg(v, name: n) gives a name with no operator unless
	/// colonAssign is true or its default field is set.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtCursorArg CursorArg(SqlExpr value, SqlName name = null, bool? colonAssign = null, Comments comments = default(Comments)) { return this.CreateCursorArg(Option.New(name), (colonAssign.HasValue ? colonAssign.Value : this.cursorArgColonAssignDefaultValue) ? SqlEmit.Instance.Operator(SqlOperatorKind.ColonAssign, comments) : Option<SqlOperator>.Empty, value); }
	[ExcludeFromCodeCoverage]
	internal VtCursorArg CreateCursorArg(Option<SqlName> name, Option<SqlOperator> colonAssign, SqlExpr value){return new VtCursorArg(name, colonAssign, value);}

	#endregion CursorArg

    #region CursorArgList
	/// <summary>
	/// Parentheses are always emitted around the arguments, so an empty list still prints ().
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtCursorArgList CursorArgList(Sequence<VtCursorArg, SqlComma> argList = null, Comments comments = default(Comments)) { return this.CreateCursorArgList(SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Lpar, comments), argList == null ? Sequence<VtCursorArg, SqlComma>.Empty : argList, SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Rpar, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtCursorArgList CreateCursorArgList(SqlPunctuator lpar, Sequence<VtCursorArg, SqlComma> argList, SqlPunctuator rpar){return new VtCursorArgList(lpar, argList, rpar);}

	#endregion CursorArgList

    #region ForCursorBody
	/// <summary>
	/// CURSOR, the cursor name and an optional argument list.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtForCursorBody ForCursorBody(SqlName cursorName, VtCursorArgList arguments = null, Comments comments = default(Comments)) { return this.CreateForCursorBody(SqlEmit.Instance.Keyword(SqlKeywordKind.Cursor, comments), cursorName, Option.New(arguments)); }
	[ExcludeFromCodeCoverage]
	internal VtForCursorBody CreateForCursorBody(SqlKeyword cursor, SqlName cursorName, Option<VtCursorArgList> arguments){return new VtForCursorBody(cursor, cursorName, arguments);}

	#endregion ForCursorBody

    #region ForRangeBody
	/// <summary>
	/// Builds RANGE [REVERSE] left .. right [BY], with the double-dot punctuator always placed
	/// between the two bounds.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtForRangeBody ForRangeBody(SqlExpr leftExpr, SqlExpr rightExpr, bool? reverse = null, SqlByExpr byExpr = null, Comments comments = default(Comments)) { return this.CreateForRangeBody(SqlEmit.Instance.Keyword(SqlKeywordKind.Range, comments), (reverse.HasValue ? reverse.Value : this.forRangeBodyReverseDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywordKind.Reverse, comments) : Option<SqlKeyword>.Empty, leftExpr, SqlEmit.Instance.Punctuator(SqlPunctuatorKind.DoubleDot, comments), rightExpr, Option.New(byExpr)); }
	[ExcludeFromCodeCoverage]
	internal VtForRangeBody CreateForRangeBody(SqlKeyword range, Option<SqlKeyword> reverse, SqlExpr leftExpr, SqlPunctuator doubleDot, SqlExpr rightExpr, Option<SqlByExpr> byExpr){return new VtForRangeBody(range, reverse, leftExpr, doubleDot, rightExpr, byExpr);}

	#endregion ForRangeBody

    #region DivisionOperator
	/// <summary>
	/// The binary operator productions that follow all place the Vt operator between left and right
	/// and differ only in the operator kind; here it is DOUBLESLASH.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtDivisionOperator DivisionOperator(SqlExpr left, SqlExpr right, Comments comments = default(Comments)) { return this.CreateDivisionOperator(left, this.Operator(VtOperatorKind.DOUBLESLASH, comments), right); }
	[ExcludeFromCodeCoverage]
	internal VtDivisionOperator CreateDivisionOperator(SqlExpr left, VtOperator dOUBLESLASH, SqlExpr right){return new VtDivisionOperator(left, dOUBLESLASH, right);}

	#endregion DivisionOperator

    #region EqualVariantOperator
	/// <summary>
	/// Binary form with the EQUALVARIANT operator between left and right.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtEqualVariantOperator EqualVariantOperator(SqlExpr left, SqlExpr right, Comments comments = default(Comments)) { return this.CreateEqualVariantOperator(left, this.Operator(VtOperatorKind.EQUALVARIANT, comments), right); }
	[ExcludeFromCodeCoverage]
	internal VtEqualVariantOperator CreateEqualVariantOperator(SqlExpr left, VtOperator eQUALVARIANT, SqlExpr right){return new VtEqualVariantOperator(left, eQUALVARIANT, right);}

	#endregion EqualVariantOperator

    #region ExclusiveOrOperator
	/// <summary>
	/// Binary form with the EXCLUSIVEOR operator.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtExclusiveOrOperator ExclusiveOrOperator(SqlExpr left, SqlExpr right, Comments comments = default(Comments)) { return this.CreateExclusiveOrOperator(left, this.Operator(VtOperatorKind.EXCLUSIVEOR, comments), right); }
	[ExcludeFromCodeCoverage]
	internal VtExclusiveOrOperator CreateExclusiveOrOperator(SqlExpr left, VtOperator eXCLUSIVEOR, SqlExpr right){return new VtExclusiveOrOperator(left, eXCLUSIVEOR, right);}

	#endregion ExclusiveOrOperator

    #region ExponentiationOperator
	/// <summary>
	/// Binary form using the CIRCUMFLEX operator.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtExponentiationOperator ExponentiationOperator(SqlExpr left, SqlExpr right, Comments comments = default(Comments)) { return this.CreateExponentiationOperator(left, this.Operator(VtOperatorKind.CIRCUMFLEX, comments), right); }
	[ExcludeFromCodeCoverage]
	internal VtExponentiationOperator CreateExponentiationOperator(SqlExpr left, VtOperator cIRCUMFLEX, SqlExpr right){return new VtExponentiationOperator(left, cIRCUMFLEX, right);}

	#endregion ExponentiationOperator

    #region AbsoluteOperator
	/// <summary>
	/// The prefix operator productions put the operator before the expression; here it is ARROBA.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtAbsoluteOperator AbsoluteOperator(SqlExpr expr, Comments comments = default(Comments)) { return this.CreateAbsoluteOperator(this.Operator(VtOperatorKind.ARROBA, comments), expr); }
	[ExcludeFromCodeCoverage]
	internal VtAbsoluteOperator CreateAbsoluteOperator(VtOperator aRROBA, SqlExpr expr){return new VtAbsoluteOperator(aRROBA, expr);}

	#endregion AbsoluteOperator

    #region CubeRootOperator
	/// <summary>
	/// Prefix form with the CUBEROOT operator.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtCubeRootOperator CubeRootOperator(SqlExpr expr, Comments comments = default(Comments)) { return this.CreateCubeRootOperator(this.Operator(VtOperatorKind.CUBEROOT, comments), expr); }
	[ExcludeFromCodeCoverage]
	internal VtCubeRootOperator CreateCubeRootOperator(VtOperator cUBEROOT, SqlExpr expr){return new VtCubeRootOperator(cUBEROOT, expr);}

	#endregion CubeRootOperator

    #region FactorialOperator
	/// <summary>
	/// The one postfix form: the expression comes first and EXCLAMATIONMARK follows it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtFactorialOperator FactorialOperator(SqlExpr expr, Comments comments = default(Comments)) { return this.CreateFactorialOperator(expr, this.Operator(VtOperatorKind.EXCLAMATIONMARK, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtFactorialOperator CreateFactorialOperator(SqlExpr expr, VtOperator eXCLAMATIONMARK){return new VtFactorialOperator(expr, eXCLAMATIONMARK);}

	#endregion FactorialOperator

    #region FactorialPrefixOperator
	/// <summary>
	/// Prefix counterpart of FactorialOperator, using DOUBLEEXCLAMATION before the expression.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtFactorialPrefixOperator FactorialPrefixOperator(SqlExpr expr, Comments comments = default(Comments)) { return this.CreateFactorialPrefixOperator(this.Operator(VtOperatorKind.DOUBLEEXCLAMATION, comments), expr); }
	[ExcludeFromCodeCoverage]
	internal VtFactorialPrefixOperator CreateFactorialPrefixOperator(VtOperator dOUBLEEXCLAMATION, SqlExpr expr){return new VtFactorialPrefixOperator(dOUBLEEXCLAMATION, expr);}

	#endregion FactorialPrefixOperator

    #region SquareRootOperator
	/// <summary>
	/// Prefix form with the SQUAREROOT operator.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtSquareRootOperator SquareRootOperator(SqlExpr expr, Comments comments = default(Comments)) { return this.CreateSquareRootOperator(this.Operator(VtOperatorKind.SQUAREROOT, comments), expr); }
	[ExcludeFromCodeCoverage]
	internal VtSquareRootOperator CreateSquareRootOperator(VtOperator sQUAREROOT, SqlExpr expr){return new VtSquareRootOperator(sQUAREROOT, expr);}

	#endregion SquareRootOperator

    #region LikePredicate
	/// <summary>
	/// NOT sits between the left expression and the like operator and is added only when not, or
	/// its default field, is true. The escape specifier is optional.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtLikePredicate LikePredicate(SqlExpr leftExpr, VtLikeOperator likeOperator, SqlExpr rightExpr, bool? not = null, SqlEscapeSpecifier escapeSpecifier = null, Comments comments = default(Comments)) { return this.CreateLikePredicate(leftExpr, (not.HasValue ? not.Value : this.likePredicateNotDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywordKind.Not, comments) : Option<SqlKeyword>.Empty, likeOperator, rightExpr, Option.New(escapeSpecifier)); }
	[ExcludeFromCodeCoverage]
	internal VtLikePredicate CreateLikePredicate(SqlExpr leftExpr, Option<SqlKeyword> not, VtLikeOperator likeOperator, SqlExpr rightExpr, Option<SqlEscapeSpecifier> escapeSpecifier){return new VtLikePredicate(leftExpr, not, likeOperator, rightExpr, escapeSpecifier);}

	#endregion LikePredicate

    #region DefineBodyClauses
	/// <summary>
	/// Builds name AS condition; only the AS keyword is created here and carries the comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtDefineBodyClauses DefineBodyClauses(SqlName name, SqlExpr condition, Comments comments = default(Comments)) { return this.CreateDefineBodyClauses(name, SqlEmit.Instance.Keyword(SqlKeywordKind.Aas, comments), condition); }
	[ExcludeFromCodeCoverage]
	internal VtDefineBodyClauses CreateDefineBodyClauses(SqlName name, SqlKeyword aas, SqlExpr condition){return new VtDefineBodyClauses(name, aas, condition);}

	#endregion DefineBodyClauses

    #region DefineEvent
	/// <summary>
	/// DEFINE followed by comma-separated clauses; null gives DEFINE with an empty list.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtDefineEvent DefineEvent(Sequence<VtDefineBodyClauses, SqlComma> defineClauses = null, Comments comments = default(Comments)) { return this.CreateDefineEvent(this.Keyword(VtKeywordKind.Define, comments), defineClauses == null ? Sequence<VtDefineBodyClauses, SqlComma>.Empty : defineClauses); }
	[ExcludeFromCodeCoverage]
	internal VtDefineEvent CreateDefineEvent(VtKeyword define, Sequence<VtDefineBodyClauses, SqlComma> defineClauses){return new VtDefineEvent(define, defineClauses);}

	#endregion DefineEvent

    #region LimitClause
	/// <summary>
	/// The optional offset is placed between LIMIT and the limit value, although it is the third
	/// public parameter. The over expression is required.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtLimitClause LimitClause(SqlExpr limitValue, SqlOverExpression overExpression, SqlOffsetWithinLimitClause offsetWithin = null, Comments comments = default(Comments)) { return this.CreateLimitClause(SqlEmit.Instance.Keyword(SqlKeywordKind.Limit, comments), Option.New(offsetWithin), limitValue, overExpression); }
	[ExcludeFromCodeCoverage]
	internal VtLimitClause CreateLimitClause(SqlKeyword limit, Option<SqlOffsetWithinLimitClause> offsetWithin, SqlExpr limitValue, SqlOverExpression overExpression){return new VtLimitClause(limit, offsetWithin, limitValue, overExpression);}

	#endregion LimitClause

    #region MatchClause
	/// <summary>
	/// MATCH followed by a prebuilt body.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtMatchClause MatchClause(VtMatchClauseBody matchBody, Comments comments = default(Comments)) { return this.CreateMatchClause(SqlEmit.Instance.Keyword(SqlKeywordKind.Match, comments), matchBody); }
	[ExcludeFromCodeCoverage]
	internal VtMatchClause CreateMatchClause(SqlKeyword match, VtMatchClauseBody matchBody){return new VtMatchClause(match, matchBody);}

	#endregion MatchClause

    #region MatchClauseBody
	/// <summary>
	/// The parentheses are always built. The body order is partition, order by, define, pattern,
	/// match rule. A null orderBy or defineEvent is replaced by an empty default built without the
	/// caller's comments, so both are always present while the partition stays optional.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtMatchClauseBody MatchClauseBody(VtPatternClause pattern, VtMatchRule matchRule, SqlWindowPartitionClause partition = null, SqlOrderBy orderBy = null, VtDefineEvent defineEvent = null, Comments comments = default(Comments)) { return this.CreateMatchClauseBody(SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Lpar, comments), Option.New(partition), orderBy ?? SqlEmit.Instance.OrderBy(), defineEvent ?? this.DefineEvent(), pattern, matchRule, SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Rpar, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtMatchClauseBody CreateMatchClauseBody(SqlPunctuator lpar, Option<SqlWindowPartitionClause> partition, SqlOrderBy orderBy, VtDefineEvent defineEvent, VtPatternClause pattern, VtMatchRule matchRule, SqlPunctuator rpar){return new VtMatchClauseBody(lpar, partition, orderBy, defineEvent, pattern, matchRule, rpar);}

	#endregion MatchClauseBody

    #region MatchRule
	/// <summary>
	/// ROWS and MATCH are fixed keywords followed by the caller's all/first and events terminals.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtMatchRule MatchRule(VtAllFirst allFirst, VtEventEvents events, Comments comments = default(Comments)) { return this.CreateMatchRule(SqlEmit.Instance.Keyword(SqlKeywordKind.Rows, comments), SqlEmit.Instance.Keyword(SqlKeywordKind.Match, comments), allFirst, events); }
	[ExcludeFromCodeCoverage]
	internal VtMatchRule CreateMatchRule(SqlKeyword rows, SqlKeyword match, VtAllFirst allFirst, VtEventEvents events){return new VtMatchRule(rows, match, allFirst, events);}

	#endregion MatchRule

    #region PatternClause
	/// <summary>
	/// PATTERN name AS regex. A null regex becomes ParenthesizedRegex(), which is an empty pair of
	/// parentheses with no operator.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtPatternClause PatternClause(SqlName name, VtParenthesizedRegex regex = null, Comments comments = default(Comments)) { return this.CreatePatternClause(this.Keyword(VtKeywordKind.Pattern, comments), name, SqlEmit.Instance.Keyword(SqlKeywordKind.Aas, comments), regex ?? this.ParenthesizedRegex()); }
	[ExcludeFromCodeCoverage]
	internal VtPatternClause CreatePatternClause(VtKeyword pattern, SqlName name, SqlKeyword aas, VtParenthesizedRegex regex){return new VtPatternClause(pattern, name, aas, regex);}

	#endregion PatternClause

    #region TimeSeriesClause
	/// <summary>
	/// TIMESERIES column AS time span, then the over clause and an optional order by; TIMESERIES is
	/// a Vt keyword and AS an ANSI one.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtTimeSeriesClause TimeSeriesClause(SqlName columnName, SqlLiteral timeSpect, SqlOverExpression overClause, SqlOrderBy orderBy = null, Comments comments = default(Comments)) { return this.CreateTimeSeriesClause(this.Keyword(VtKeywordKind.Timeseries, comments), columnName, SqlEmit.Instance.Keyword(SqlKeywordKind.Aas, comments), timeSpect, overClause, Option.New(orderBy)); }
	[ExcludeFromCodeCoverage]
	internal VtTimeSeriesClause CreateTimeSeriesClause(VtKeyword timeseries, SqlName columnName, SqlKeyword aas, SqlLiteral timeSpect, SqlOverExpression overClause, Option<SqlOrderBy> orderBy){return new VtTimeSeriesClause(timeseries, columnName, aas, timeSpect, overClause, orderBy);}

	#endregion TimeSeriesClause

    #region ViewInheritedPrivileges
	/// <summary>
	/// A pure wrapper around an inherited privileges node; it adds no tokens.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtViewInheritedPrivileges ViewInheritedPrivileges(VtInheritedPrivileges include) { return this.CreateViewInheritedPrivileges(include); }
	[ExcludeFromCodeCoverage]
	internal VtViewInheritedPrivileges CreateViewInheritedPrivileges(VtInheritedPrivileges include){return new VtViewInheritedPrivileges(include);}

	#endregion ViewInheritedPrivileges

    #region AccessrankClause
	/// <summary>
	/// The Vt ACCESSRANK keyword with a required signed numeric constant.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtAccessrankClause AccessrankClause(SqlSignedNumericLiteral numericConstant, Comments comments = default(Comments)) { return this.CreateAccessrankClause(this.Keyword(VtKeywordKind.Accessrank, comments), numericConstant); }
	[ExcludeFromCodeCoverage]
	internal VtAccessrankClause CreateAccessrankClause(VtKeyword accessrank, SqlSignedNumericLiteral numericConstant){return new VtAccessrankClause(accessrank, numericConstant);}

	#endregion AccessrankClause

    #region AllProjections
	/// <summary>
	/// ALL from the ANSI set followed by PROJECTIONS from the Vt set.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtAllProjections AllProjections(Comments comments = default(Comments)) { return this.CreateAllProjections(SqlEmit.Instance.Keyword(SqlKeywordKind.All, comments), this.Keyword(VtKeywordKind.Projections, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtAllProjections CreateAllProjections(SqlKeyword all, VtKeyword projections){return new VtAllProjections(all, projections);}

	#endregion AllProjections

    #region EnabledDisabledConstraintOption
	/// <summary>
	/// A wrapper that adds no tokens around the caller's enabled/disabled keyword.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtEnabledDisabledConstraintOption EnabledDisabledConstraintOption(SqlEnabledDisabledKeyword enabledDisabled) { return this.CreateEnabledDisabledConstraintOption(enabledDisabled); }
	[ExcludeFromCodeCoverage]
	internal VtEnabledDisabledConstraintOption CreateEnabledDisabledConstraintOption(SqlEnabledDisabledKeyword enabledDisabled){return new VtEnabledDisabledConstraintOption(enabledDisabled);}

	#endregion EnabledDisabledConstraintOption

    #region EncodedByClause
	/// <summary>
	/// ENCODED BY followed by a comma-separated column list that may be empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtEncodedByClause EncodedByClause(Sequence<SqlName, SqlComma> columnList = null, Comments comments = default(Comments)) { return this.CreateEncodedByClause(this.Keyword(VtKeywordKind.Encoded, comments), SqlEmit.Instance.Keyword(SqlKeywordKind.By, comments), columnList == null ? Sequence<SqlName, SqlComma>.Empty : columnList); }
	[ExcludeFromCodeCoverage]
	internal VtEncodedByClause CreateEncodedByClause(VtKeyword encoded, SqlKeyword by, Sequence<SqlName, SqlComma> columnList){return new VtEncodedByClause(encoded, by, columnList);}

	#endregion EncodedByClause

    #region EncodingClause
	/// <summary>
	/// The Vt ENCODING keyword followed by the prebuilt encoding type terminal.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtEncodingClause EncodingClause(VtEncodingKeyword encodingType, Comments comments = default(Comments)) { return this.CreateEncodingClause(this.Keyword(VtKeywordKind.Encoding, comments), encodingType); }
	[ExcludeFromCodeCoverage]
	internal VtEncodingClause CreateEncodingClause(VtKeyword encoding, VtEncodingKeyword encodingType){return new VtEncodingClause(encoding, encodingType);}

	#endregion EncodingClause

    #region Epoch
	/// <summary>
	/// AT EPOCH, then a Choice between a keyword and a signed numeric literal, supplied ready-made
	/// by the caller, then an optional query.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtEpoch Epoch(Choice<SqlKeyword, SqlSignedNumericLiteral> latestOrNumericLiteral, SqlStat query = null, Comments comments = default(Comments)) { return this.CreateEpoch(SqlEmit.Instance.Keyword(SqlKeywordKind.At, comments), this.Keyword(VtKeywordKind.Epoch, comments), latestOrNumericLiteral, Option.New(query)); }
	[ExcludeFromCodeCoverage]
	internal VtEpoch CreateEpoch(SqlKeyword at, VtKeyword epoch, Choice<SqlKeyword, SqlSignedNumericLiteral> latestOrNumericLiteral, Option<SqlStat> query){return new VtEpoch(at, epoch, latestOrNumericLiteral, query);}

	#endregion Epoch

    #region EpochQuery
	/// <summary>
	/// AT followed only by the optional query; EpochQuery() yields a node holding just AT.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtEpochQuery EpochQuery(SqlStat query = null, Comments comments = default(Comments)) { return this.CreateEpochQuery(SqlEmit.Instance.Keyword(SqlKeywordKind.At, comments), Option.New(query)); }
	[ExcludeFromCodeCoverage]
	internal VtEpochQuery CreateEpochQuery(SqlKeyword at, Option<SqlStat> query){return new VtEpochQuery(at, query);}

	#endregion EpochQuery

    #region EpochTime
	/// <summary>
	/// AT TIME followed by the expression and an optional query.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtEpochTime EpochTime(SqlExpr expr, SqlStat query = null, Comments comments = default(Comments)) { return this.CreateEpochTime(SqlEmit.Instance.Keyword(SqlKeywordKind.At, comments), SqlEmit.Instance.Keyword(SqlKeywordKind.Time, comments), expr, Option.New(query)); }
	[ExcludeFromCodeCoverage]
	internal VtEpochTime CreateEpochTime(SqlKeyword at, SqlKeyword time, SqlExpr expr, Option<SqlStat> query){return new VtEpochTime(at, time, expr, query);}

	#endregion EpochTime

    #region GroupByClause
	/// <summary>
	/// GROUP BY with a single expression, not a list.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtGroupByClause GroupByClause(SqlExpr groupExpr, Comments comments = default(Comments)) { return this.CreateGroupByClause(SqlEmit.Instance.Keyword(SqlKeywordKind.Group, comments), SqlEmit.Instance.Keyword(SqlKeywordKind.By, comments), groupExpr); }
	[ExcludeFromCodeCoverage]
	internal VtGroupByClause CreateGroupByClause(SqlKeyword group, SqlKeyword by, SqlExpr groupExpr){return new VtGroupByClause(group, by, groupExpr);}

	#endregion GroupByClause

    #region GroupedClause
	/// <summary>
	/// The Vt GROUPED keyword, then a parenthesized column definition list whose parentheses are
	/// always emitted.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtGroupedClause GroupedClause(Sequence<SqlColumnDefinition, SqlComma> columReferenceList = null, Comments comments = default(Comments)) { return this.CreateGroupedClause(this.Keyword(VtKeywordKind.Grouped, comments), SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Lpar, comments), columReferenceList == null ? Sequence<SqlColumnDefinition, SqlComma>.Empty : columReferenceList, SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Rpar, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtGroupedClause CreateGroupedClause(VtKeyword grouped, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> columReferenceList, SqlPunctuator rpar){return new VtGroupedClause(grouped, lpar, columReferenceList, rpar);}

	#endregion GroupedClause

    #region HashSegmentationClause
	/// <summary>
	/// SEGMENTED BY expression ALL NODES, with an optional offset at the end. The node mixes Vt
	/// keywords (SEGMENTED, NODES) and ANSI ones (BY, ALL).
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtHashSegmentationClause HashSegmentationClause(SqlExpr expression, SqlResultOffsetClause offset = null, Comments comments = default(Comments)) { return this.CreateHashSegmentationClause(this.Keyword(VtKeywordKind.Segmented, comments), SqlEmit.Instance.Keyword(SqlKeywordKind.By, comments), expression, SqlEmit.Instance.Keyword(SqlKeywordKind.All, comments), this.Keyword(VtKeywordKind.Nodes, comments), Option.New(offset)); }
	[ExcludeFromCodeCoverage]
	internal VtHashSegmentationClause CreateHashSegmentationClause(VtKeyword segmented, SqlKeyword by, SqlExpr expression, SqlKeyword all, VtKeyword nodes, Option<SqlResultOffsetClause> offset){return new VtHashSegmentationClause(segmented, by, expression, all, nodes, offset);}

	#endregion HashSegmentationClause

    #region InheritedPrivileges
	/// <summary>
	/// Takes a built include/exclude node and adds optional SCHEMA and required PRIVILEGES, both
	/// carrying the comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtInheritedPrivileges InheritedPrivileges(SqlIncludeExcludeKeyword includeExclude, bool? schema = null, Comments comments = default(Comments)) { return this.CreateInheritedPrivileges(includeExclude, (schema.HasValue ? schema.Value : this.inheritedPrivilegesSchemaDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywordKind.Schema, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(SqlKeywordKind.Privileges, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtInheritedPrivileges CreateInheritedPrivileges(SqlIncludeExcludeKeyword includeExclude, Option<SqlKeyword> schema, SqlKeyword privileges){return new VtInheritedPrivileges(includeExclude, schema, privileges);}

	#endregion InheritedPrivileges

    #region IntoClause
	/// <summary>
	/// INTO [local/global] [temp/temporary] [TABLE] arguments [on-commit]. The temp choice is a
	/// nullable enum that SqlEmit.TempOrTemporaryKeyword turns into a terminal only when it has a
	/// value. TABLE comes from the table flag or its default field.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtIntoClause IntoClause(VtLocalGlobalKeyword localGlobal = null, TempOrTemporaryKeyword? tempTemporary = null, bool? table = null, Sequence<SqlArgumentBase, SqlComma> arguments = null, VtOnCommitScope onCommitScope = null, Comments comments = default(Comments)) { return this.CreateIntoClause(SqlEmit.Instance.Keyword(SqlKeywordKind.Into, comments), Option.New(localGlobal), tempTemporary.HasValue ? (Option<SqlTempOrTemporaryKeyword>)SqlEmit.Instance.TempOrTemporaryKeyword(tempTemporary.Value, comments) : Option<SqlTempOrTemporaryKeyword>.Empty, (table.HasValue ? table.Value : this.intoClauseTableDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywordKind.Table, comments) : Option<SqlKeyword>.Empty, arguments == null ? Sequence<SqlArgumentBase, SqlComma>.Empty : arguments, Option.New(onCommitScope)); }
	[ExcludeFromCodeCoverage]
	internal VtIntoClause CreateIntoClause(SqlKeyword into, Option<VtLocalGlobalKeyword> localGlobal, Option<SqlTempOrTemporaryKeyword> tempTemporary, Option<SqlKeyword> table, Sequence<SqlArgumentBase, SqlComma> arguments, Option<VtOnCommitScope> onCommitScope){return new VtIntoClause(into, localGlobal, tempTemporary, table, arguments, onCommitScope);}

	#endregion IntoClause

    #region LimitAll
	/// <summary>
	/// A node made of a single ALL keyword.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtLimitAll LimitAll(Comments comments = default(Comments)) { return this.CreateLimitAll(SqlEmit.Instance.Keyword(SqlKeywordKind.All, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtLimitAll CreateLimitAll(SqlKeyword all){return new VtLimitAll(all);}

	#endregion LimitAll

    #region OnCommitScope
	/// <summary>
	/// ON COMMIT, then the caller's delete/preserve terminal, then ROWS.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtOnCommitScope OnCommitScope(VtDeletePreserveKeyword deletePreserve, Comments comments = default(Comments)) { return this.CreateOnCommitScope(SqlEmit.Instance.Keyword(SqlKeywordKind.On, comments), SqlEmit.Instance.Keyword(SqlKeywordKind.Commit, comments), deletePreserve, SqlEmit.Instance.Keyword(SqlKeywordKind.Rows, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtOnCommitScope CreateOnCommitScope(SqlKeyword on, SqlKeyword commit, VtDeletePreserveKeyword deletePreserve, SqlKeyword rows){return new VtOnCommitScope(on, commit, deletePreserve, rows);}

	#endregion OnCommitScope

    #region ProjectionClause
	/// <summary>
	/// The caller's including/excluding keyword followed by the Vt PROJECTIONS keyword.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtProjectionClause ProjectionClause(SqlIncludingOrExcludingKeyword keyword, Comments comments = default(Comments)) { return this.CreateProjectionClause(keyword, this.Keyword(VtKeywordKind.Projections, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtProjectionClause CreateProjectionClause(SqlIncludingOrExcludingKeyword keyword, VtKeyword projections){return new VtProjectionClause(keyword, projections);}

	#endregion ProjectionClause

    #region ProjectionsList
	/// <summary>
	/// PROJECTIONS followed by a column name list. When null, the list defaults to an empty SqlEmit
	/// ColumnNameList without the comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtProjectionsList ProjectionsList(SqlColumnNameList projectionsList = null, Comments comments = default(Comments)) { return this.CreateProjectionsList(this.Keyword(VtKeywordKind.Projections, comments), projectionsList ?? SqlEmit.Instance.ColumnNameList()); }
	[ExcludeFromCodeCoverage]
	internal VtProjectionsList CreateProjectionsList(VtKeyword projections, SqlColumnNameList projectionsList){return new VtProjectionsList(projections, projectionsList);}

	#endregion ProjectionsList

    #region RoutineBodyCompoundStat
	/// <summary>
	/// A wrapper that adds no tokens around a compound statement.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtRoutineBodyCompoundStat RoutineBodyCompoundStat(SqlStat compoundStat) { return this.CreateRoutineBodyCompoundStat(compoundStat); }
	[ExcludeFromCodeCoverage]
	internal VtRoutineBodyCompoundStat CreateRoutineBodyCompoundStat(SqlStat compoundStat){return new VtRoutineBodyCompoundStat(compoundStat);}

	#endregion RoutineBodyCompoundStat

    #region SegmentationSpec
	/// <summary>
	/// ALL NODES; this is also the default used by SegmentationSpecOption.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtSegmentationSpec SegmentationSpec(Comments comments = default(Comments)) { return this.CreateSegmentationSpec(SqlEmit.Instance.Keyword(SqlKeywordKind.All, comments), this.Keyword(VtKeywordKind.Nodes, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtSegmentationSpec CreateSegmentationSpec(SqlKeyword all, VtKeyword nodes){return new VtSegmentationSpec(all, nodes);}

	#endregion SegmentationSpec

    #region SpecificLanguage
	/// <summary>
	/// A wrapper holding only the caller's language name terminal.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtSpecificLanguage SpecificLanguage(VtLanguageNameKeyword keyword) { return this.CreateSpecificLanguage(keyword); }
	[ExcludeFromCodeCoverage]
	internal VtSpecificLanguage CreateSpecificLanguage(VtLanguageNameKeyword keyword){return new VtSpecificLanguage(keyword);}

	#endregion SpecificLanguage

    #region Stat
	/// <summary>
	/// The statement is followed by a semicolon. The comments go on that semicolon alone, because
	/// the statement arrives already built.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtStat Stat(ISqlStatement stat, Comments comments = default(Comments)) { return this.CreateStat(stat, SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Semicolon, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtStat CreateStat(ISqlStatement stat, SqlPunctuator semicolon){return new VtStat(stat, semicolon);}

	#endregion Stat

    #region UnsegmentedClause
	/// <summary>
	/// UNSEGMENTED ALL NODES: Vt, ANSI and Vt keywords in that order, all sharing the comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtUnsegmentedClause UnsegmentedClause(Comments comments = default(Comments)) { return this.CreateUnsegmentedClause(this.Keyword(VtKeywordKind.Unsegmented, comments), SqlEmit.Instance.Keyword(SqlKeywordKind.All, comments), this.Keyword(VtKeywordKind.Nodes, comments)); }
	[ExcludeFromCodeCoverage]
	internal VtUnsegmentedClause CreateUnsegmentedClause(VtKeyword unsegmented, SqlKeyword all, VtKeyword nodes){return new VtUnsegmentedClause(unsegmented, all, nodes);}

	#endregion UnsegmentedClause

    #region ValueArgument
	/// <summary>
	/// The := operator is always present here, unlike CursorArg where both the name and the
	/// operator are optional.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtValueArgument ValueArgument(SqlName name, SqlExpr value, Comments comments = default(Comments)) { return this.CreateValueArgument(name, SqlEmit.Instance.Operator(SqlOperatorKind.ColonAssign, comments), value); }
	[ExcludeFromCodeCoverage]
	internal VtValueArgument CreateValueArgument(SqlName name, SqlOperator colonAssign, SqlExpr value){return new VtValueArgument(name, colonAssign, value);}

	#endregion ValueArgument

    #region Annotations
    #endregion Annotations

    #endregion Productions

    /// <summary>
    /// Starts from an empty default Comments and adds the four position sequences in one call. Null
    /// arguments are passed to Add unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Comments Comments(Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
    {
        Comments comments = default(Comments);
        return comments.Add(above, left, right, below);
    }

    /// <summary>
    /// Same as the overload above, but also passes the atom text to Add.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Comments Comments(string atomText, Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
    {
        Comments comments = default(Comments);
        return comments.Add(atomText, above, left, right, below);
    }

    #region Terminals
	/// <summary>
	/// The terminal methods that follow all follow one pattern: they wrap an enum kind and the
	/// given comments into a token node whose metadata is built for VtLanguageServices.Instance.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtAllFirst AllFirst(AllFirstKeyword kind, Comments comments = default(Comments))
	{
	    // The local must exist before the call, because CreateEmitMetadata receives it by ref and
	    // its ref return is passed straight to the node constructor.
	    EmitMetadata emitMetadata = default(EmitMetadata);
		// The ref result is used directly as the constructor argument, so the metadata comes from
		// this method's local and is not stored anywhere else here.
		return new VtAllFirst(kind, ref Emit.CreateEmitMetadata(VtLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// Terminal for the delete/preserve choice used by OnCommitScope.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtDeletePreserveKeyword DeletePreserveKeyword(VtDeletePreserve kind, Comments comments = default(Comments))
	{
	    EmitMetadata emitMetadata = default(EmitMetadata);
		return new VtDeletePreserveKeyword(kind, ref Emit.CreateEmitMetadata(VtLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// Terminal for the encoding type placed after ENCODING by EncodingClause.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtEncodingKeyword EncodingKeyword(VtEncodingKeywords kind, Comments comments = default(Comments))
	{
	    EmitMetadata emitMetadata = default(EmitMetadata);
		return new VtEncodingKeyword(kind, ref Emit.CreateEmitMetadata(VtLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// Terminal for the events part that MatchRule places after the all/first choice.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtEventEvents EventEvents(VtEventEventsKeywords kind, Comments comments = default(Comments))
	{
	    EmitMetadata emitMetadata = default(EmitMetadata);
		return new VtEventEvents(kind, ref Emit.CreateEmitMetadata(VtLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// Terminal for the optional keyword taken by CreateTableStart.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtFlexibleKeyword FlexibleKeyword(VtFlexibleKeywords kind, Comments comments = default(Comments))
	{
	    EmitMetadata emitMetadata = default(EmitMetadata);
		return new VtFlexibleKeyword(kind, ref Emit.CreateEmitMetadata(VtLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// SchemaPrivileges calls this to turn its enum argument into a node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtIncludeExcludeMaterializeKeyword IncludeExcludeMaterializeKeyword(IncludeExcludeMaterializeKeyword kind, Comments comments = default(Comments))
	{
	    EmitMetadata emitMetadata = default(EmitMetadata);
		return new VtIncludeExcludeMaterializeKeyword(kind, ref Emit.CreateEmitMetadata(VtLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// Terminal for the inherited view privileges keyword; no production in this class calls it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtInheritedViewPrivilegesKeyword InheritedViewPrivilegesKeyword(InheritedViewPrivilegesKeyword kind, Comments comments = default(Comments))
	{
	    EmitMetadata emitMetadata = default(EmitMetadata);
		return new VtInheritedViewPrivilegesKeyword(kind, ref Emit.CreateEmitMetadata(VtLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// The Vt keyword factory used by productions for every keyword taken from VtKeywordKind, such
	/// as MERGEOUT or PROJECTIONS. Its Keyword parameter type is the Vt enum from this namespace.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtKeyword Keyword(Keyword kind, Comments comments = default(Comments))
	{
	    EmitMetadata emitMetadata = default(EmitMetadata);
		return new VtKeyword(kind, ref Emit.CreateEmitMetadata(VtLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// Terminal for the language name wrapped by SpecificLanguage.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtLanguageNameKeyword LanguageNameKeyword(VtLanguageNameKeywords kind, Comments comments = default(Comments))
	{
	    EmitMetadata emitMetadata = default(EmitMetadata);
		return new VtLanguageNameKeyword(kind, ref Emit.CreateEmitMetadata(VtLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// Terminal for the like operator that LikePredicate places after the optional NOT.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtLikeOperator LikeOperator(VtLikeOperators kind, Comments comments = default(Comments))
	{
	    EmitMetadata emitMetadata = default(EmitMetadata);
		return new VtLikeOperator(kind, ref Emit.CreateEmitMetadata(VtLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// Terminal for the local/global choice passed to IntoClause.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtLocalGlobalKeyword LocalGlobalKeyword(VtLocalGlobal kind, Comments comments = default(Comments))
	{
	    EmitMetadata emitMetadata = default(EmitMetadata);
		return new VtLocalGlobalKeyword(kind, ref Emit.CreateEmitMetadata(VtLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// Vt operator factory used by the expression productions, for example DOUBLESLASH or SAFECAST.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtOperator Operator(Operator kind, Comments comments = default(Comments))
	{
	    EmitMetadata emitMetadata = default(EmitMetadata);
		return new VtOperator(kind, ref Emit.CreateEmitMetadata(VtLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// Builds a Vt punctuator token. Productions in this class take every punctuator from SqlEmit
	/// instead of calling this method.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtPunctuator Punctuator(Punctuator kind, Comments comments = default(Comments))
	{
	    EmitMetadata emitMetadata = default(EmitMetadata);
		return new VtPunctuator(kind, ref Emit.CreateEmitMetadata(VtLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// Called by ParenthesizedRegex and Regex when their nullable operator has a value.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtRegexOperator RegexOperator(RegexOperator kind, Comments comments = default(Comments))
	{
	    EmitMetadata emitMetadata = default(EmitMetadata);
		return new VtRegexOperator(kind, ref Emit.CreateEmitMetadata(VtLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// Called by SetDropExpression to convert its enum argument into a node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtSetDropKeyword SetDropKeyword(SetDropKeyword kind, Comments comments = default(Comments))
	{
	    EmitMetadata emitMetadata = default(EmitMetadata);
		return new VtSetDropKeyword(kind, ref Emit.CreateEmitMetadata(VtLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// Terminal for a type alias keyword; no production in this class calls it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public VtTypeAliasKeyword TypeAliasKeyword(VtTypeAlias kind, Comments comments = default(Comments))
	{
	    EmitMetadata emitMetadata = default(EmitMetadata);
		return new VtTypeAliasKeyword(kind, ref Emit.CreateEmitMetadata(VtLanguageServices.Instance, comments, ref emitMetadata));
	}
    #endregion Terminals
}
