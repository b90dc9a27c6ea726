/*
 * Builds Snowflake syntax-tree nodes for stage query options, a WHEN clause and a family of Dcm
 * constructs: project creation, definitions, selects, conditional actions, and semantic
 * dimensions, metrics and relationships. Most nodes come as a pair of methods. The public method
 * takes only the variable parts, creates the fixed keywords, punctuators and operators, fills null
 * optional arguments with empty sequences or default sub-nodes, and calls an internal Create
 * method. The Create method only invokes the node constructor. Fixed tokens come from the shared
 * ANSI emitter SqlEmit.Instance, or from this emitter's own Instance for Snowflake-only keywords.
 * Because the internal methods take every token ready-made, code in this assembly that already
 * holds the tokens can skip the public layer. Default sub-nodes chain: DcmAsQuery and DcmIfAction
 * fall back to DcmSelect, which falls back to DcmSelectList.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public partial class SfEmit: global::Zenletia.Common.AST.Emit
{
	/// <summary>
	/// Internal only, with no public wrapper in this class: the caller supplies both parentheses
	/// and the comma-separated option sequence, and all three are stored unchanged.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfStageQueryOptions CreateStageQueryOptions(SqlPunctuator lpar, Sequence<SfStageQueryOption, SqlComma> options, SqlPunctuator rpar)
	{
		return new SfStageQueryOptions(lpar: lpar, options: options, rpar: rpar);
	}

	/// <summary>
	/// Pairs a newly created WHEN keyword with an expression that is already built, so the comments
	/// can only attach to that one keyword token.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfWhenClause WhenClause(SqlExpr expression, Comments comments = default(Comments))
	{
		var when = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.When, comments);
		return CreateWhenClause(when, expression);
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfWhenClause CreateWhenClause(SqlKeyword when, SqlExpr expression)
	{
		return new SfWhenClause(when: when, expression: expression);
	}
	
	/// <summary>
	/// Builds the create statement from CREATE, the optional OR REPLACE part, the dcm identifier,
	/// PROJECT, the name and the clauses, in that parameter order. The dcm token is an identifier
	/// from the caller; CREATE and PROJECT are created here.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfCreateDcmProject CreateDcmProject(SqlIdent dcm, SqlName name, SqlOrReplace? orReplace = default(SqlOrReplace?), Sequence<SfDcmClause>? clauses = default(Sequence<SfDcmClause>?), Comments comments = default(Comments))
	{
		var create = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Create, comments);
		// PROJECT comes from this emitter's Instance and the Snowflake Keyword enum, while CREATE
		// comes from the ANSI emitter. Both receive the same comments value.
		var project = Instance.Keyword(global::Miberia.SnowFlake.Sql.Ast.Keyword.Project, comments);
		// A null orReplace is wrapped through Option.New rather than stored as null. A null clause
		// list becomes Sequence.Empty, so this path never hands the constructor a null sequence.
		var createDcmProject = CreateCreateDcmProject(create: create, orReplace: Option.New<SqlOrReplace>(orReplace), dcm: dcm, project: project, name: name, clauses: clauses ?? Sequence<SfDcmClause>.Empty);
		return createDcmProject;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfCreateDcmProject CreateCreateDcmProject(SqlKeyword create, Option<SqlOrReplace> orReplace, SqlIdent dcm, SfKeyword project, SqlName name, Sequence<SfDcmClause> clauses)
	{
		return new SfCreateDcmProject(create: create, orReplace: orReplace, dcm: dcm, project: project, name: name, clauses: clauses);
	}
	
	/// <summary>
	/// Pairs a newly created AFTER keyword, which carries the comments, with the caller's
	/// predecessor name.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmAfter DcmAfter(SqlName predecessor, Comments comments = default(Comments))
	{
		var after = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.After, comments);
		return CreateDcmAfter(after: after, predecessor: predecessor);
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmAfter CreateDcmAfter(SqlKeyword after, SqlName predecessor)
	{
		return new SfDcmAfter(after: after, predecessor: predecessor);
	}

	/// <summary>
	/// Creates no tokens and takes no comments. Both the allowedValues identifier and the value
	/// come from the caller and pass straight through.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmAllowedValues DcmAllowedValues(SqlIdent allowedValues, SqlExpr value)
	{
		var dcmAllowedValues = CreateDcmAllowedValues(allowedValues: allowedValues, value: value);
		return dcmAllowedValues;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmAllowedValues CreateDcmAllowedValues(SqlIdent allowedValues, SqlExpr value)
	{
		return new SfDcmAllowedValues(allowedValues: allowedValues, value: value);
	}
	
	/// <summary>
	/// Builds AS, COPY, INTO, the target, FROM, the stage, then an optional dot and qualifier, in
	/// the order the constructor receives them. The same comments value goes to every token created
	/// here.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmAsCopy DcmAsCopy(SqlName target, SqlIdent stage, bool? dot = default, SqlName? qualifier = default(SqlName?), Comments comments = default(Comments))
	{
		var aas = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Aas, comments);
		var copy_ = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Copy_, comments);
		var into = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Into, comments);
		var from = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.From, comments);
		// The Dot operator exists only when the flag resolves to true, and a null flag falls back
		// to the dcmAsCopyDotDefaultValue field. The flag is independent of the qualifier: dot:
		// true with no qualifier still yields a Dot operator, and dot: false with a qualifier
		// yields Option.Empty.
		Option<SqlOperator> dot_ = (dot ?? dcmAsCopyDotDefaultValue) ? global::Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Dot, comments: comments) : Option<SqlOperator>.Empty;
		// The qualifier is wrapped through Option.New, not checked here. Whether a dot accompanies
		// it depends only on the flag resolved above.
		var dcmAsCopy = CreateDcmAsCopy(aas: aas, copy_: copy_, into: into, target: target, from: from, stage: stage, dot: dot_, qualifier: Option.New<SqlName>(qualifier));
		return dcmAsCopy;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmAsCopy CreateDcmAsCopy(SqlKeyword aas, SqlKeyword copy_, SqlKeyword into, SqlName target, SqlKeyword from, SqlIdent stage, Option<SqlOperator> dot, Option<SqlName> qualifier)
	{
		return new SfDcmAsCopy(aas: aas, copy_: copy_, into: into, target: target, from: from, stage: stage, dot: dot, qualifier: qualifier);
	}

	/// <summary>
	/// With no query given, a default select is built, and its list and FROM part are defaulted in
	/// turn by DcmSelect.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmAsQuery DcmAsQuery(SfDcmSelect? query = default(SfDcmSelect?), Comments comments = default(Comments))
	{
		var aas = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Aas, comments);
		// The fallback select is built with default comments, so the caller's comments land only
		// on the AS keyword and not on the generated SELECT.
		var dcmAsQuery = CreateDcmAsQuery(aas: aas, query: query ?? Instance.DcmSelect(comments: default(Comments)));
		return dcmAsQuery;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmAsQuery CreateDcmAsQuery(SqlKeyword aas, SfDcmSelect query)
	{
		return new SfDcmAsQuery(aas: aas, query: query);
	}

	/// <summary>
	/// Wraps a routine body that is already built; no tokens of its own are created.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmAsRoutine DcmAsRoutine(SqlRoutineBody routineBody)
	{
		var dcmAsRoutine = CreateDcmAsRoutine(routineBody: routineBody);
		return dcmAsRoutine;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmAsRoutine CreateDcmAsRoutine(SqlRoutineBody routineBody)
	{
		return new SfDcmAsRoutine(routineBody: routineBody);
	}

	/// <summary>
	/// Builds name = value, using the ANSI Equal operator as the assignment token. The comments go
	/// on that operator.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmAssignment DcmAssignment(SqlName name, SqlExpr value, Comments comments = default(Comments))
	{
		var assign = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Equal, comments);
		return CreateDcmAssignment(name: name, assign: assign, value: value);
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmAssignment CreateDcmAssignment(SqlName name, SqlOperator assign, SqlExpr value)
	{
		return new SfDcmAssignment(name: name, assign: assign, value: value);
	}
	
	/// <summary>
	/// The define token is a caller-made identifier rather than a keyword built here, and there is
	/// no comments parameter. Null kind and clauses become empty sequences, so DcmDefine(define,
	/// name) yields a definition with no kind words and no clauses.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmDefine DcmDefine(SqlIdent define, SqlName name, Sequence<SqlIdent>? kind = default(Sequence<SqlIdent>?), SfDcmSignature? signature = default(SfDcmSignature?), Sequence<SfDcmClause>? clauses = default(Sequence<SfDcmClause>?))
	{
		var dcmDefine = CreateDcmDefine(define: define, kind: kind ?? Sequence<SqlIdent>.Empty, name: name, signature: Option.New<SfDcmSignature>(signature), clauses: clauses ?? Sequence<SfDcmClause>.Empty);
		return dcmDefine;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmDefine CreateDcmDefine(SqlIdent define, Sequence<SqlIdent> kind, SqlName name, Option<SfDcmSignature> signature, Sequence<SfDcmClause> clauses)
	{
		return new SfDcmDefine(define: define, kind: kind, name: name, signature: signature, clauses: clauses);
	}
	
	/// <summary>
	/// Builds FROM followed by a name, with an optional where part wrapped through Option.New.
	/// DcmFromClause below differs: it takes an arbitrary expression and has no where part.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmFrom DcmFrom(SqlName name, SfDcmWhere? @where = default(SfDcmWhere?), Comments comments = default(Comments))
	{
		var from = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.From, comments);
		return CreateDcmFrom(from: from, name: name, where: Option.New<SfDcmWhere>(@where));
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmFrom CreateDcmFrom(SqlKeyword from, SqlName name, Option<SfDcmWhere> where)
	{
		return new SfDcmFrom(from: from, name: name, where: where);
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmFromClause DcmFromClause(SqlExpr value, Comments comments = default(Comments))
	{
		var from = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.From, comments);
		return CreateDcmFromClause(from: from, value: value);
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmFromClause CreateDcmFromClause(SqlKeyword from, SqlExpr value)
	{
		return new SfDcmFromClause(from: from, value: value);
	}

	/// <summary>
	/// Builds IF ( EXISTS ( query ) ) THEN call. With no query, it falls back to a DcmSelect built
	/// with default comments, so the caller's comments reach only the tokens created here.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmIfAction DcmIfAction(SqlCall call, SfDcmSelect? query = default(SfDcmSelect?), Comments comments = default(Comments))
	{
		var if_ = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.If, comments);
		var lpar = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Lpar, comments);
		var exists = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Exists, comments);
		// The outer left parenthesis follows IF and the inner one follows EXISTS, so two separate
		// tokens are needed; the same holds for the two right parentheses.
		var lpar_2 = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Lpar, comments);
		var rpar = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Rpar, comments);
		var rpar_2 = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Rpar, comments);
		var then = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Then, comments);
		var dcmIfAction = CreateDcmIfAction(@if: if_, lpar: lpar, exists: exists, lpar2: lpar_2, query: query ?? Instance.DcmSelect(comments: default(Comments)), rpar: rpar, rpar2: rpar_2, then: then, call: call);
		return dcmIfAction;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmIfAction CreateDcmIfAction(SqlKeyword @if, SqlPunctuator lpar, SqlKeyword exists, SqlPunctuator lpar2, SfDcmSelect query, SqlPunctuator rpar, SqlPunctuator rpar2, SqlKeyword then, SqlCall call)
	{
		// Arguments are positional and several share a type, so swapping lpar with lpar2, or rpar
		// with rpar2, would still compile. Keep the order of the constructor's parameters.
		return new SfDcmIfAction(@if, lpar, exists, lpar2, query, rpar, rpar2, then, call);
	}

	/// <summary>
	/// Like DcmReturns and DcmAsRoutine, wraps an existing ANSI clause node unchanged and creates
	/// no tokens.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmLanguage DcmLanguage(SqlLanguageClause languageClause)
	{
		var dcmLanguage = CreateDcmLanguage(languageClause: languageClause);
		return dcmLanguage;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmLanguage CreateDcmLanguage(SqlLanguageClause languageClause)
	{
		return new SfDcmLanguage(languageClause: languageClause);
	}

	/// <summary>
	/// Builds ( name TABLE ( columnName columnType ) ): a nested pair of parentheses around one
	/// typed column. Every created token gets the same comments value.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmMetricParameters DcmMetricParameters(SqlName name, SqlName columnName, SqlDataType columnType, Comments comments = default(Comments))
	{
		var lpar = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Lpar, comments);
		var table = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Table, comments);
		var lpar_2 = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Lpar, comments);
		var rpar = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Rpar, comments);
		var rpar_2 = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Rpar, comments);
		var dcmMetricParameters = CreateDcmMetricParameters(lpar: lpar, name: name, table: table, lpar2: lpar_2, columnName: columnName, columnType: columnType, rpar: rpar, rpar2: rpar_2);
		return dcmMetricParameters;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmMetricParameters CreateDcmMetricParameters(SqlPunctuator lpar, SqlName name, SqlKeyword table, SqlPunctuator lpar2, SqlName columnName, SqlDataType columnType, SqlPunctuator rpar, SqlPunctuator rpar2)
	{
		// The call is positional, name and columnName are both SqlName, and the two parenthesis
		// pairs share types. The argument order must therefore match the constructor exactly, or
		// the compiler will not catch a swap.
		return new SfDcmMetricParameters(lpar, name, table, lpar2, columnName, columnType, rpar, rpar2);
	}

	/// <summary>
	/// Builds ON TABLE followed by the name; both keywords receive the comments value.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmOnTable DcmOnTable(SqlName name, Comments comments = default(Comments))
	{
		var on = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.On, comments);
		var table = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Table, comments);
		var dcmOnTable = CreateDcmOnTable(on: on, table: table, name: name);
		return dcmOnTable;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmOnTable CreateDcmOnTable(SqlKeyword on, SqlKeyword table, SqlName name)
	{
		return new SfDcmOnTable(on: on, table: table, name: name);
	}

	/// <summary>
	/// A null parameter list is replaced by the result of calling SqlEmit.Instance.ParameterList()
	/// with no arguments.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmParameters DcmParameters(SqlParameterList? parameters = default(SqlParameterList?))
	{
		var dcmParameters = CreateDcmParameters(parameters: parameters ?? global::Miberia.AnsiSql.AST.SqlEmit.Instance.ParameterList());
		return dcmParameters;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmParameters CreateDcmParameters(SqlParameterList parameters)
	{
		var location = default(LocationInfo);
		// When GetStart() returns null, the list offers no start, so the constructor overload
		// taking a default LocationInfo by reference is chosen. Otherwise the node is built from
		// the list alone.
		return parameters.GetStart() is null
			? new SfDcmParameters(parameters, ref location)
			: new SfDcmParameters(parameters);
	}

	/// <summary>
	/// Stores three caller-made identifiers (open, body and close) as given. Nothing is created
	/// here and no comments are taken.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmRawBlock DcmRawBlock(SqlIdent open, SqlIdent body, SqlIdent close)
	{
		return CreateDcmRawBlock(open: open, body: body, close: close);
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmRawBlock CreateDcmRawBlock(SqlIdent open, SqlIdent body, SqlIdent close)
	{
		return new SfDcmRawBlock(open: open, body: body, close: close);
	}

	/// <summary>
	/// Wraps an existing ANSI returns clause; no tokens are created.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmReturns DcmReturns(SqlReturnsClause returnsClause)
	{
		var dcmReturns = CreateDcmReturns(returnsClause: returnsClause);
		return dcmReturns;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmReturns CreateDcmReturns(SqlReturnsClause returnsClause)
	{
		return new SfDcmReturns(returnsClause: returnsClause);
	}

	/// <summary>
	/// Builds SELECT, a list and an optional FROM part. A null list becomes a DcmSelectList built
	/// with default comments, and a null from is wrapped through Option.New. So DcmSelect() alone
	/// still yields a SELECT keyword with a defaulted list.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmSelect DcmSelect(SfDcmSelectList? list = default(SfDcmSelectList?), SfDcmFrom? from = default(SfDcmFrom?), Comments comments = default(Comments))
	{
		var select = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Select, comments);
		var dcmSelect = CreateDcmSelect(select: select, list: list ?? Instance.DcmSelectList(comments: default(Comments)), from: Option.New<SfDcmFrom>(from));
		return dcmSelect;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmSelect CreateDcmSelect(SqlKeyword select, SfDcmSelectList list, Option<SfDcmFrom> from)
	{
		return new SfDcmSelect(select: select, list: list, from: from);
	}

	/// <summary>
	/// The pointer flag decides whether a Pointer punctuator is included, and a null flag falls
	/// back to the dcmSelectListPointerDefaultValue field. Null items become an empty
	/// comma-separated sequence.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmSelectList DcmSelectList(bool? pointer = default(bool?), Sequence<SqlExpr, SqlComma>? items = default(Sequence<SqlExpr, SqlComma>?), Comments comments = default(Comments))
	{
		Option<SqlPunctuator> pointer_ = (pointer ?? dcmSelectListPointerDefaultValue) ? global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Pointer, comments) : Option<SqlPunctuator>.Empty;
		var dcmSelectList = CreateDcmSelectList(pointer: pointer_, items: items ?? Sequence<SqlExpr, SqlComma>.Empty);
		return dcmSelectList;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmSelectList CreateDcmSelectList(Option<SqlPunctuator> pointer, Sequence<SqlExpr, SqlComma> items)
	{
		var location = default(LocationInfo);
		// With no pointer and no items, the node has no tokens of its own, so the overload taking
		// a default LocationInfo by reference is used. For example, pointer: false with null items
		// takes this branch, while pointer: true or a single item takes the other.
		return !pointer.HasValue && items.IsEmpty && items.IsEmpty
			? new SfDcmSelectList(pointer, items, ref location)
			: new SfDcmSelectList(pointer: pointer, items: items);
	}

	/// <summary>
	/// Builds name AS source, with the comments on the AS keyword.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmSemanticDimension DcmSemanticDimension(SqlName name, SqlName source, Comments comments = default(Comments))
	{
		var aas = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Aas, comments);
		var dcmSemanticDimension = CreateDcmSemanticDimension(name: name, aas: aas, source: source);
		return dcmSemanticDimension;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmSemanticDimension CreateDcmSemanticDimension(SqlName name, SqlKeyword aas, SqlName source)
	{
		return new SfDcmSemanticDimension(name: name, aas: aas, source: source);
	}

	/// <summary>
	/// Builds the dimensions identifier, then parentheses around the comma-separated items. Null
	/// items become empty, giving the identifier followed by an empty pair of parentheses.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmSemanticDimensions DcmSemanticDimensions(SqlIdent dimensions, Sequence<SfDcmSemanticDimension, SqlComma>? items = default(Sequence<SfDcmSemanticDimension, SqlComma>?), Comments comments = default(Comments))
	{
		var lpar = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Lpar, comments);
		var rpar = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Rpar, comments);
		var dcmSemanticDimensions = CreateDcmSemanticDimensions(dimensions: dimensions, lpar: lpar, items: items ?? Sequence<SfDcmSemanticDimension, SqlComma>.Empty, rpar: rpar);
		return dcmSemanticDimensions;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmSemanticDimensions CreateDcmSemanticDimensions(SqlIdent dimensions, SqlPunctuator lpar, Sequence<SfDcmSemanticDimension, SqlComma> items, SqlPunctuator rpar)
	{
		return new SfDcmSemanticDimensions(dimensions: dimensions, lpar: lpar, items: items, rpar: rpar);
	}

	/// <summary>
	/// Builds name AS function ( argument ), where function is an identifier and argument a name.
	/// One AS keyword and one pair of parentheses are created here.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmSemanticMetric DcmSemanticMetric(SqlName name, SqlIdent function, SqlName argument, Comments comments = default(Comments))
	{
		var aas = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Aas, comments);
		var lpar = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Lpar, comments);
		var rpar = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Rpar, comments);
		var dcmSemanticMetric = CreateDcmSemanticMetric(name: name, aas: aas, function: function, lpar: lpar, argument: argument, rpar: rpar);
		return dcmSemanticMetric;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmSemanticMetric CreateDcmSemanticMetric(SqlName name, SqlKeyword aas, SqlIdent function, SqlPunctuator lpar, SqlName argument, SqlPunctuator rpar)
	{
		return new SfDcmSemanticMetric(name: name, aas: aas, function: function, lpar: lpar, argument: argument, rpar: rpar);
	}

	/// <summary>
	/// Same shape as DcmSemanticDimensions: the metrics identifier, parentheses created here, and
	/// comma-separated metrics that default to an empty sequence.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmSemanticMetrics DcmSemanticMetrics(SqlIdent metrics, Sequence<SfDcmSemanticMetric, SqlComma>? items = default(Sequence<SfDcmSemanticMetric, SqlComma>?), Comments comments = default(Comments))
	{
		var lpar = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Lpar, comments);
		var rpar = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Rpar, comments);
		var dcmSemanticMetrics = CreateDcmSemanticMetrics(metrics: metrics, lpar: lpar, items: items ?? Sequence<SfDcmSemanticMetric, SqlComma>.Empty, rpar: rpar);
		return dcmSemanticMetrics;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmSemanticMetrics CreateDcmSemanticMetrics(SqlIdent metrics, SqlPunctuator lpar, Sequence<SfDcmSemanticMetric, SqlComma> items, SqlPunctuator rpar)
	{
		return new SfDcmSemanticMetrics(metrics: metrics, lpar: lpar, items: items, rpar: rpar);
	}

	/// <summary>
	/// Builds name AS leftAlias ( leftColumn ) REFERENCES rightAlias ( rightColumn ). Each side
	/// gets its own pair of parentheses, and all six created tokens share the comments value.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SfDcmSemanticRelationship DcmSemanticRelationship(SqlName name, SqlName leftAlias, SqlName leftColumn, SqlName rightAlias, SqlName rightColumn, Comments comments = default(Comments))
	{
		var aas = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Aas, comments);
		var lpar = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Lpar, comments);
		var rpar = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Rpar, comments);
		var references = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.References, comments);
		var lpar_2 = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Lpar, comments);
		var rpar_2 = global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Rpar, comments);
		var dcmSemanticRelationship = CreateDcmSemanticRelationship(name: name, aas: aas, leftAlias: leftAlias, lpar: lpar, leftColumn: leftColumn, rpar: rpar, references: references, rightAlias: rightAlias, lpar2: lpar_2, rightColumn: rightColumn, rpar2: rpar_2);
		return dcmSemanticRelationship;
	}

	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SfDcmSemanticRelationship CreateDcmSemanticRelationship(SqlName name, SqlKeyword aas, SqlName leftAlias, SqlPunctuator lpar, SqlName leftColumn, SqlPunctuator rpar, SqlKeyword references, SqlName rightAlias, SqlPunctuator lpar2, SqlName rightColumn, SqlPunctuator rpar2)
	{
		// All five name arguments are SqlName and are passed positionally. Swapping left with
		// right, or an alias with a column, compiles but reverses or breaks the relationship.
		return new SfDcmSemanticRelationship(name, aas, leftAlias, lpar, leftColumn, rpar, references, rightAlias, lpar2, rightColumn, rpar2);
	}
}
