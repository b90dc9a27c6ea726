/*
 * Builds syntax-tree nodes for SQL clauses and procedural statements, from USING items through
 * WHILE ... DO bodies, as part of the partial SqlEmit class. Most nodes have a public builder that
 * takes the caller's parts and an internal Create method that only hands finished parts to the
 * node constructor. The public builders create the fixed keyword and punctuator tokens through
 * Instance and give every token they create the one Comments value of the call. They turn null
 * sequences into the matching Sequence.Empty and wrap nullable child nodes with Option.New.
 * Nullable bool flags fall back to the class's default-value fields to decide whether an optional
 * keyword or parenthesis is present.
 */
namespace Miberia.AnsiSql.AST;

partial class SqlEmit
{
	/// <summary>
	/// Internal only, with no public builder in this group: the argument expression goes straight
	/// into a new SqlUsingItem.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlUsingItem CreateUsingItem(SqlExpr argument)
		=> new SqlUsingItem(argument);
	/// <summary>
	/// Builds WITH [level] CHECK OPTION: the three fixed keywords are always created with the same
	/// comments, and only the level is optional, wrapped by Option.New rather than checked here.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlViewWith ViewWith (SqlViewWithLevel level = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateViewWith(
			Instance.Keyword (Miberia.AnsiSql.AST.Keyword.With, comments),
			Zenletia.Common.AST.Option.New<SqlViewWithLevel>(level),
			Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Check, comments),
			Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Option_, comments)
		)
	;
	/// <summary>
	/// Constructor pass-through; the parameters with, level, check, option_ follow the order in
	/// which the public builder supplies them.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlViewWith CreateViewWith(SqlKeyword with, Zenletia.Common.AST.Option<SqlViewWithLevel> level, SqlKeyword check, SqlKeyword option_)
		=> new SqlViewWith(with, level, check, option_);
	/// <summary>
	/// Builds an optionally parenthesised WITH list ahead of a statement. lpar and rpar are
	/// resolved separately: a null flag takes withCteLparDefaultValue or withCteRparDefaultValue,
	/// true adds the parenthesis token and false passes Option&lt;SqlPunctuator&gt;.Empty. A null
	/// cTEs becomes an empty comma-separated sequence, so the node never holds a null list, and the
	/// statement goes last.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlWithCte WithCte(ISqlStatement statement, bool? lpar = null, Zenletia.Common.AST.Sequence<SqlWithElement, SqlComma> cTEs = null, bool? rpar = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateWithCte((lpar ?? withCteLparDefaultValue)
			? Instance.Punctuator (Miberia.AnsiSql.AST.Punctuator.Lpar, comments)
			: Zenletia.Common.AST.Option<SqlPunctuator>.Empty,
			Instance.Keyword (Miberia.AnsiSql.AST.Keyword.With, comments),
			(null == cTEs)
			? Zenletia.Common.AST.Sequence<SqlWithElement, SqlComma>.Empty
			: cTEs,
			(rpar ?? withCteRparDefaultValue)
			? Instance.Punctuator (Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
			: Zenletia.Common.AST.Option<SqlPunctuator>.Empty,
			statement)
	;
	/// <summary>
	/// Internal callers that already hold built tokens can use this to skip the flag and null
	/// handling done by WithCte.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlWithCte CreateWithCte(Zenletia.Common.AST.Option<SqlPunctuator> lpar, SqlKeyword with, Zenletia.Common.AST.Sequence<SqlWithElement, SqlComma> cTEs, Zenletia.Common.AST.Option<SqlPunctuator> rpar, ISqlStatement statement)
		=> new SqlWithCte(lpar, with, cTEs, rpar, statement);
	/// <summary>
	/// Builds [WITHIN] [GROUP] ( order-by ). The flags use the inverted form !(flag ?? default) ?
	/// Empty : keyword, which picks the same branch as flag ? keyword : Empty: with within null and
	/// withinGroupWithinDefaultValue true, the negation is false and WITHIN is emitted. Both
	/// parentheses are always created, and a null orderBy is replaced by Instance.OrderBy() with no
	/// arguments.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlWithinGroup WithinGroup(bool? within = null, bool? group = null, SqlOrderBy orderBy = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateWithinGroup(!(within ?? withinGroupWithinDefaultValue)
			? Zenletia.Common.AST.Option<SqlKeyword>.Empty
			: Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Within, comments),
			!(group ?? withinGroupGroupDefaultValue)
			? Zenletia.Common.AST.Option<SqlKeyword>.Empty
			: Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Group, comments),
			Instance.Punctuator (Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
			orderBy??(Instance.OrderBy ()),
			Instance.Punctuator (Miberia.AnsiSql.AST.Punctuator.Rpar, comments))
	;
	/// <summary>
	/// Constructor pass-through; here both parentheses are required tokens, not options.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlWithinGroup CreateWithinGroup (Zenletia.Common.AST.Option<SqlKeyword> within, Zenletia.Common.AST.Option<SqlKeyword> group, SqlPunctuator lpar, SqlOrderBy orderBy, SqlPunctuator rpar)
		=> new SqlWithinGroup(within, group, lpar, orderBy, rpar);
	/// <summary>
	/// WITH ORDINALITY has no optional parts, so the builder only needs the comments to attach to
	/// both keywords.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlWithOrdinality WithOrdinality (Zenletia.Common.AST.Comments comments = default)
		=> CreateWithOrdinality(Instance.Keyword (Miberia.AnsiSql.AST.Keyword.With, comments), Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Ordinality, comments));
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlWithOrdinality CreateWithOrdinality (SqlKeyword with, SqlKeyword ordinality)
		=> new SqlWithOrdinality(with, ordinality);
	/// <summary>
	/// Builds WITH [NO] DATA; NO appears only when no, or withOrWithoutDataNoDefaultValue when no
	/// is null, is true. Example: no = true gives WITH NO DATA, and no = false gives WITH DATA
	/// whatever the default field holds.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlWithOrWithoutData WithOrWithoutData(bool? no = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateWithOrWithoutData(Instance.Keyword (Miberia.AnsiSql.AST.Keyword.With, comments),
			!(no ?? withOrWithoutDataNoDefaultValue)
			? Zenletia.Common.AST.Option<SqlKeyword>.Empty
			: Instance.Keyword (Miberia.AnsiSql.AST.Keyword.No, comments),
			Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Data, comments))
	;
	/// <summary>
	/// Constructor pass-through; the optional NO sits between the two required keywords.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlWithOrWithoutData CreateWithOrWithoutData (SqlKeyword with, Zenletia.Common.AST.Option<SqlKeyword> no, SqlKeyword data)
		=> new SqlWithOrWithoutData(with, no, data);
	/// <summary>
	/// WITHOUT OVERLAPS is fixed text, so both keywords are always built with the given comments.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlWithoutOverlapSpecification WithoutOverlapSpecification(Zenletia.Common.AST.Comments comments = default)
		=> CreateWithoutOverlapSpecification(Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Without, comments), Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Overlaps, comments));
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlWithoutOverlapSpecification CreateWithoutOverlapSpecification (SqlKeyword without, SqlKeyword overlaps)
		=> new SqlWithoutOverlapSpecification(without, overlaps);
	/// <summary>
	/// WITH TIES likewise has no optional parts.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlWithTies WithTies(Zenletia.Common.AST.Comments comments = default)
		=> CreateWithTies(Instance.Keyword (Miberia.AnsiSql.AST.Keyword.With, comments), Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Ties, comments));
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlWithTies CreateWithTies(SqlKeyword with, SqlKeyword ties)
		=> new SqlWithTies(with, ties);
	/// <summary>
	/// Builds XMLNAMESPACES ( values ), always with both parentheses; a null list becomes the empty
	/// comma-separated sequence, so an empty declaration still has a list child instead of null.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlXmlNamespacesDeclaration XmlNamespacesDeclaration(Zenletia.Common.AST.Sequence<SqlXmlNamespacesValue, SqlComma> namespacesValue = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateXmlNamespacesDeclaration(Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Xmlnamespaces, comments),
			Instance.Punctuator (Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
			(null == namespacesValue)
			? Zenletia.Common.AST.Sequence<SqlXmlNamespacesValue, SqlComma>.Empty
			: namespacesValue,
			Instance.Punctuator (Miberia.AnsiSql.AST.Punctuator.Rpar, comments))
	;
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlXmlNamespacesDeclaration CreateXmlNamespacesDeclaration (SqlKeyword xmlnamespaces, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlXmlNamespacesValue, SqlComma> namespacesValue, SqlPunctuator rpar)
		=> new SqlXmlNamespacesDeclaration(xmlnamespaces, lpar, namespacesValue, rpar);
	/// <summary>
	/// DEFAULT followed by the literal expression; only the DEFAULT keyword receives the comments,
	/// and the literal is stored as given.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlXmlNamespacesDeclarationDefault XmlNamespacesDeclarationDefault(SqlExpr literal, Zenletia.Common.AST.Comments comments = default)
		=> CreateXmlNamespacesDeclarationDefault(Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Default, comments), literal)
	;
	/// <summary>
	/// The @ prefix lets the C# keyword default serve as a parameter name.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlXmlNamespacesDeclarationDefault CreateXmlNamespacesDeclarationDefault(SqlKeyword @default, SqlExpr literal)
		=> new SqlXmlNamespacesDeclarationDefault(@default, literal);
	/// <summary>
	/// Creates no token and takes no comments: the whole content of the node is exprAs, handed on
	/// unchanged.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlXmlNamespacesDeclarationLiteralAs XmlNamespacesDeclarationLiteralAs(SqlExpr exprAs)
		=> CreateXmlNamespacesDeclarationLiteralAs(exprAs)
	;
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlXmlNamespacesDeclarationLiteralAs CreateXmlNamespacesDeclarationLiteralAs(SqlExpr exprAs)
		=> new SqlXmlNamespacesDeclarationLiteralAs(exprAs);
	/// <summary>
	/// NO DEFAULT; both keywords are fixed and share the given comments.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlXmlNamespacesDeclarationNoDefault XmlNamespacesDeclarationNoDefault(Zenletia.Common.AST.Comments comments = default)
		=> CreateXmlNamespacesDeclarationNoDefault(Instance.Keyword (Miberia.AnsiSql.AST.Keyword.No, comments), Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Default, comments))
	;
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlXmlNamespacesDeclarationNoDefault CreateXmlNamespacesDeclarationNoDefault(SqlKeyword no, SqlKeyword @default)
		=> new SqlXmlNamespacesDeclarationNoDefault(no, @default);
	/// <summary>
	/// BY followed by the expression; this is the node type ForRangeBody accepts for its optional
	/// BY part.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlByExpr ByExpr(SqlExpr expr, Zenletia.Common.AST.Comments comments = default)
		=> CreateByExpr(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), expr)
	;
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlByExpr CreateByExpr(SqlKeyword by, SqlExpr expr)
		=> new SqlByExpr(by, expr);
	/// <summary>
	/// A null properties argument is replaced by Instance.CursorProperties() with no arguments, so
	/// the node always has a properties child; the FOR keyword is passed after the name and the
	/// properties.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlCursorCall CursorCall(SqlName name, SqlCursorProperties properties = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateCursorCall(name, properties ?? Instance.CursorProperties(), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments))
	;
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlCursorCall CreateCursorCall (SqlName name, SqlCursorProperties properties, SqlKeyword @for)
		=> new SqlCursorCall(name, properties, @for);
	/// <summary>
	/// Builds DO statements [END] FOR [label]. Null statements become
	/// Sequence&lt;ISqlStatement&gt;.Empty, END follows end_ or forDoLoopBodyEnd_DefaultValue, and
	/// the closing FOR keyword is always created, even when END is left out.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlForDoLoopBody ForDoLoopBody(Zenletia.Common.AST.Sequence<ISqlStatement> statements = null, bool? end_ = null, SqlName endLabelName = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateForDoLoopBody(Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Do, comments),
			(null == statements) 
			? Zenletia.Common.AST.Sequence<ISqlStatement>.Empty 
			: statements,
			!(end_ ?? forDoLoopBodyEnd_DefaultValue)
			? Zenletia.Common.AST.Option<SqlKeyword>.Empty
			: Instance.Keyword (Miberia.AnsiSql.AST.Keyword.End_, comments),
			Instance.Keyword (Miberia.AnsiSql.AST.Keyword.For, comments),
			Zenletia.Common.AST.Option.New<SqlName>(endLabelName))
	;
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlForDoLoopBody CreateForDoLoopBody (SqlKeyword @do, Zenletia.Common.AST.Sequence<ISqlStatement> statements, Zenletia.Common.AST.Option<SqlKeyword> end_, SqlKeyword @for, Zenletia.Common.AST.Option<SqlName> endLabelName)
		=> new SqlForDoLoopBody(@do, statements, end_, @for, endLabelName);
	/// <summary>
	/// Builds [QUERY] [cursor call] [(] cursor specification [)]. QUERY, lpar and rpar each fall
	/// back to their own default field when null, the cursor call is wrapped with Option.New, and
	/// cursorSpecification is the only required part. Example: query true with lpar and rpar false
	/// gives QUERY followed directly by the query.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlForQueryBody ForQueryBody(ISqlQuery cursorSpecification, bool? query = null, SqlCursorCall cursorCall = null, bool? lpar = null, bool? rpar = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateForQueryBody(!(query ?? forQueryBodyQueryDefaultValue)
			? Zenletia.Common.AST.Option<SqlKeyword>.Empty
			: Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Query, comments),
			Zenletia.Common.AST.Option.New<SqlCursorCall>(cursorCall),
			(lpar ?? forQueryBodyLparDefaultValue)
			? Instance.Punctuator (Miberia.AnsiSql.AST.Punctuator.Lpar, comments)
			: Zenletia.Common.AST.Option<SqlPunctuator>.Empty,
			cursorSpecification,
			(rpar ?? forQueryBodyRparDefaultValue)
			? Instance.Punctuator (Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
			: Zenletia.Common.AST.Option<SqlPunctuator>.Empty)
	;
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlForQueryBody CreateForQueryBody (Zenletia.Common.AST.Option<SqlKeyword> query, Zenletia.Common.AST.Option<SqlCursorCall> cursorCall, Zenletia.Common.AST.Option<SqlPunctuator> lpar, ISqlQuery cursorSpecification, Zenletia.Common.AST.Option<SqlPunctuator> rpar)
		=> new SqlForQueryBody(query, cursorCall, lpar, cursorSpecification, rpar);
	/// <summary>
	/// Builds the optional REVERSE, then the two required range ends, then the optional BY part
	/// wrapped with Option.New; REVERSE follows reverse or forRangeBodyReverseDefaultValue.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlForRangeBody ForRangeBody(SqlExpr leftExpr, SqlExpr rightExpr, bool? reverse = null, SqlByExpr byExpr = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateForRangeBody(!(reverse ?? forRangeBodyReverseDefaultValue)
			? Zenletia.Common.AST.Option<SqlKeyword>.Empty
			: Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Reverse, comments), leftExpr, rightExpr, Zenletia.Common.AST.Option.New<SqlByExpr>(byExpr))
	;
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlForRangeBody CreateForRangeBody (Zenletia.Common.AST.Option<SqlKeyword> reverse, SqlExpr leftExpr, SqlExpr rightExpr, Zenletia.Common.AST.Option<SqlByExpr> byExpr)
		=> new SqlForRangeBody(reverse, leftExpr, rightExpr, byExpr);
	/// <summary>
	/// The AsInKeyword value is turned into a SqlAsInKeyword by Instance.AsInKeyword with the same
	/// comments as FOR, and a null nameList becomes Instance.NameList() with no arguments; forBody
	/// and loopBody are required.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlForStatement ForStatement(AsInKeyword asIn, SqlBaseForBody forBody, SqlBaseLoopBody loopBody, SqlNameList nameList = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateForStatement(Instance.Keyword (Miberia.AnsiSql.AST.Keyword.For, comments), nameList??Instance.NameList(), Instance.AsInKeyword(asIn, comments), forBody, loopBody)
	;
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlForStatement CreateForStatement (SqlKeyword @for, SqlNameList nameList, SqlAsInKeyword asIn, SqlBaseForBody forBody, SqlBaseLoopBody loopBody)
		=> new SqlForStatement(@for, nameList, asIn, forBody, loopBody);
	/// <summary>
	/// ELSE followed by statements; a null list becomes an empty sequence, so an ELSE branch with
	/// no statements can be built.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlCaseElseStatement CaseElseStatement(Zenletia.Common.AST.Sequence<ISqlStatement> stats = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateCaseElseStatement(Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Else, comments),
			(null == stats)
			? Zenletia.Common.AST.Sequence<ISqlStatement>.Empty
			: stats)
	;
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlCaseElseStatement CreateCaseElseStatement (SqlKeyword @else, Zenletia.Common.AST.Sequence<ISqlStatement> stats)
		=> new SqlCaseElseStatement(@else, stats);
	/// <summary>
	/// Builds CASE [value] WHEN... [ELSE] END [CASE]. END is always built, while the trailing CASE
	/// after it follows case2 or caseStatementCase2DefaultValue. A null whenCases gives an empty
	/// sequence, and the match value and ELSE branch are wrapped with Option.New.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlCaseStatement CaseStatement(SqlExpr valueToMatch = null, Zenletia.Common.AST.Sequence<SqlCaseWhenStatement> whenCases = null, SqlCaseElseStatement elseCase = null, bool? case2 = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateCaseStatement(Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Case, comments), Zenletia.Common.AST.Option.New<SqlExpr>(valueToMatch),
			(null == whenCases)
			? Zenletia.Common.AST.Sequence<SqlCaseWhenStatement>.Empty
			: whenCases,
			Zenletia.Common.AST.Option.New<SqlCaseElseStatement>(elseCase),
			Instance.Keyword (Miberia.AnsiSql.AST.Keyword.End_, comments),
			!(case2 ?? caseStatementCase2DefaultValue)
			? Zenletia.Common.AST.Option<SqlKeyword>.Empty
			: Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Case, comments))
	;
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlCaseStatement CreateCaseStatement (SqlKeyword @case, Zenletia.Common.AST.Option<SqlExpr> valueToMatch, Zenletia.Common.AST.Sequence<SqlCaseWhenStatement> whenCases, Zenletia.Common.AST.Option<SqlCaseElseStatement> elseCase, SqlKeyword end_, Zenletia.Common.AST.Option<SqlKeyword> case2)
		=> new SqlCaseStatement(@case, valueToMatch, whenCases, elseCase, end_, case2);
	/// <summary>
	/// WHEN conditions THEN statements; the conditions form a comma-separated sequence, the
	/// statements a plain one, and either null list becomes its empty sequence.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlCaseWhenStatement CaseWhenStatement(Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> caseExpr = null, Zenletia.Common.AST.Sequence<ISqlStatement> stats = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateCaseWhenStatement(Instance.Keyword (Miberia.AnsiSql.AST.Keyword.When, comments),
			(null == caseExpr)
			? Zenletia.Common.AST.Sequence<SqlExpr, SqlComma>.Empty
			: caseExpr,
			Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Then, comments),
			(null == stats)
			? Zenletia.Common.AST.Sequence<ISqlStatement>.Empty
			: stats)
	;
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlCaseWhenStatement CreateCaseWhenStatement (SqlKeyword @when, Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> caseExpr, SqlKeyword then, Zenletia.Common.AST.Sequence<ISqlStatement> stats)
		=> new SqlCaseWhenStatement(@when, caseExpr, then, stats);
	/// <summary>
	/// Builds BEGIN statements [exception section] END [label]. BEGIN and END are always built, and
	/// null statements become an empty sequence, so a call with no arguments gives an empty BEGIN
	/// END block.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlCompoundStat CompoundStat(Zenletia.Common.AST.Sequence<ISqlStatement> statements = null, SqlExceptionHandlerSection exception = null, SqlName endLabelName = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateCompoundStat(Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Begin, comments),
			(null == statements)
			? Zenletia.Common.AST.Sequence<ISqlStatement>.Empty
			: statements,
			Zenletia.Common.AST.Option.New<SqlExceptionHandlerSection>(exception),
			Instance.Keyword (Miberia.AnsiSql.AST.Keyword.End_, comments),
			Zenletia.Common.AST.Option.New<SqlName>(endLabelName)) 
	;
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlCompoundStat CreateCompoundStat (SqlKeyword begin, Zenletia.Common.AST.Sequence<ISqlStatement> statements, Zenletia.Common.AST.Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, Zenletia.Common.AST.Option<SqlName> endLabelName)
		=> new SqlCompoundStat(begin, statements, exception, end_, endLabelName);
	/// <summary>
	/// A null body is replaced by Instance.LoopBody() with no arguments; there is no comments
	/// parameter because this builder creates no token of its own.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlLoop Loop(SqlLoopBody body = null)
		=> CreateLoop(body ?? Instance.LoopBody())
	;
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlLoop CreateLoop (SqlLoopBody body)
		=> new SqlLoop(body);
	/// <summary>
	/// Builds LOOP statements [END] LOOP [label]: Keyword.Loop is used twice, once to open the body
	/// and once to close it after the optional END, which follows end_ or loopBodyEnd_DefaultValue.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlLoopBody LoopBody(Zenletia.Common.AST.Sequence<ISqlStatement> statements = null, bool? end_ = null, SqlName endLabelName = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateLoopBody(Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Loop, comments),
			(null == statements) 
			? Zenletia.Common.AST.Sequence<ISqlStatement>.Empty
			: statements,
			!(end_ ?? loopBodyEnd_DefaultValue)
			? Zenletia.Common.AST.Option<SqlKeyword>.Empty
			: Instance.Keyword (Miberia.AnsiSql.AST.Keyword.End_, comments),
			Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Loop, comments),
			Zenletia.Common.AST.Option.New<SqlName>(endLabelName)) // con endLabeName @TPBDST2.10.03
	;
	/// <summary>
	/// loop and loop2 are the opening and closing LOOP keywords.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlLoopBody CreateLoopBody (SqlKeyword loop, Zenletia.Common.AST.Sequence<ISqlStatement> statements, Zenletia.Common.AST.Option<SqlKeyword> end_, SqlKeyword loop2, Zenletia.Common.AST.Option<SqlName> endLabelName)
		=> new SqlLoopBody(loop, statements, end_, loop2, endLabelName);
	/// <summary>
	/// REPEAT followed by the required body, which holds the statements and the UNTIL condition.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlRepeat Repeat(SqlRepeatBody body, Zenletia.Common.AST.Comments comments = default)
		=> CreateRepeat(Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Repeat, comments), body)
	;
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlRepeat CreateRepeat (SqlKeyword repeat, SqlRepeatBody body)
		=> new SqlRepeat(repeat, body);
	/// <summary>
	/// Builds statements UNTIL condition [END] REPEAT [label]; the opening REPEAT comes from
	/// Repeat, and this closing REPEAT is always built even when END is turned off through end_ or
	/// repeatBodyEnd_DefaultValue.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlRepeatBody RepeatBody(SqlExpr condition, Zenletia.Common.AST.Sequence<ISqlStatement> statements = null, bool? end_ = null, SqlName endLabelName = null, Zenletia.Common.AST.Comments comments = default) // con label name opcional TPBDST2.10.04
		=> CreateRepeatBody((null == statements) 
			? Zenletia.Common.AST.Sequence<ISqlStatement>.Empty
			: statements,
			Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Until, comments), condition, !(end_ ?? repeatBodyEnd_DefaultValue)
			? Zenletia.Common.AST.Option<SqlKeyword>.Empty
			: Instance.Keyword (Miberia.AnsiSql.AST.Keyword.End_, comments), 
			Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Repeat, comments),
			Zenletia.Common.AST.Option.New<SqlName>(endLabelName)) 
	;
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlRepeatBody CreateRepeatBody (Zenletia.Common.AST.Sequence<ISqlStatement> statements, SqlKeyword until, SqlExpr condition, Zenletia.Common.AST.Option<SqlKeyword> end_, SqlKeyword repeat, Zenletia.Common.AST.Option<SqlName> endLabelName)
		=> new SqlRepeatBody(statements, until, condition, end_, repeat, endLabelName);
	/// <summary>
	/// WHILE condition body; the body is typed as SqlBaseLoopBody, so any body of that base type
	/// can follow the condition.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlWhile While(SqlExpr condition, SqlBaseLoopBody body, Zenletia.Common.AST.Comments comments = default)
		=> CreateWhile(Instance.Keyword (Miberia.AnsiSql.AST.Keyword.While, comments), condition, body)
	;
	/// <summary>
	/// Constructor pass-through.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlWhile CreateWhile (SqlKeyword @while, SqlExpr condition, SqlBaseLoopBody body)
		=> new SqlWhile(@while, condition, body);
	/// <summary>
	/// Builds [BEGIN] statements [END] [label]. Unlike the other bodies, BEGIN is optional too,
	/// each flag falling back to its own whileBeginEndBody default field, so with both flags false
	/// the body can have no keywords at all.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlWhileBeginEndBody WhileBeginEndBody(bool? begin = null, Zenletia.Common.AST.Sequence<ISqlStatement> statements = null, bool? end_ = null, SqlName endLabelName = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateWhileBeginEndBody(!(begin ?? whileBeginEndBodyBeginDefaultValue)
			? Zenletia.Common.AST.Option<SqlKeyword>.Empty
			: Instance.Keyword (Miberia.AnsiSql.AST.Keyword.Begin, comments),
			(null == statements) 
			? Zenletia.Common.AST.Sequence<ISqlStatement>.Empty
			: statements,
			!(end_ ?? whileBeginEndBodyEnd_DefaultValue)
			? Zenletia.Common.AST.Option<SqlKeyword>.Empty
			: Instance.Keyword (Miberia.AnsiSql.AST.Keyword.End_, comments),
			Zenletia.Common.AST.Option.New<SqlName>(endLabelName)
		);
	/// <summary>
	/// Chooses between two constructors depending on whether the body has any content.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal SqlWhileBeginEndBody CreateWhileBeginEndBody (Zenletia.Common.AST.Option<SqlKeyword> begin, Zenletia.Common.AST.Sequence<ISqlStatement> statements, Zenletia.Common.AST.Option<SqlKeyword> end_, Zenletia.Common.AST.Option<SqlName> endLabelName)
	{
		// A present keyword, a non-empty statement list or a label with a value takes the plain
		// constructor; for example, BEGIN alone with no statements, no END and no label goes here.
		if (begin.HasValue || !statements.IsEmpty || end_.HasValue || endLabelName.HasValue)
			return new SqlWhileBeginEndBody(begin, statements, end_, endLabelName);
		// All four parts are absent, for instance both flags false with no statements and no
		// label, so the overload that takes a location is used, given a default LocationInfo.
		var location = default (Zenletia.Common.AST.LocationInfo);
		// The location is passed by ref, which in C# needs a variable, hence the local instead of
		// an inline default expression.
		return new SqlWhileBeginEndBody(begin, statements, end_, endLabelName, ref location);
	}
	/// <summary>
	/// Builds DO statements [END] WHILE [label], the same shape as ForDoLoopBody with WHILE as the
	/// closing keyword; END follows end_ or whileDoBodyEnd_DefaultValue.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlWhileDoBody WhileDoBody(Zenletia.Common.AST.Sequence<ISqlStatement> statements = null, bool? end_ = null, SqlName endLabelName = null, Zenletia.Common.AST.Comments comments = default)
		=> CreateWhileDoBody(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Do, comments),
			(null == statements) 
			? Zenletia.Common.AST.Sequence<ISqlStatement>.Empty
			: statements,
			!(end_ ?? whileDoBodyEnd_DefaultValue)
			? Zenletia.Common.AST.Option<SqlKeyword>.Empty
			: Instance.Keyword (Miberia.AnsiSql.AST.Keyword.End_, comments),
			Instance.Keyword (Miberia.AnsiSql.AST.Keyword.While, comments),
			Zenletia.Common.AST.Option.New<SqlName>(endLabelName))
	;
}
