/*
 * Builds Netezza SQL syntax tree nodes through one shared factory instance. Each public node
 * method creates its keyword and punctuator tokens, fills in defaults for any optional argument
 * left out, and passes the parts to an internal Create method that only calls the node
 * constructor. Netezza keywords come from this class's own Keyword method, and ANSI keywords,
 * punctuators and operators come from AU.SqlEmit.Instance. The token methods at the end build each
 * token with fresh emit metadata tied to NzLanguageServices.Instance and the given comments.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

using AU = Miberia.AnsiSql.AST;
using PU = Miberia.Pg.Sql.Ast;

namespace Miberia.Netezza.Sql.Ast;

/// <summary>
/// Factory for creating Netezza SQL AST nodes with sensible defaults
/// </summary>
public class NzEmit : Emit
{
	/// <summary>
	/// The shared factory; the constructor is private, so this is the only instance, and node
	/// methods call Instance.Keyword on it.
	/// </summary>
	public static readonly NzEmit Instance = new NzEmit();

	/// <summary>
	/// Evaluates to false: i0 is 0, 1 &lt;&lt; 0 is 1, and 0 &amp; 1 is 0. So DistributeOnHash
	/// leaves out the HASH keyword unless hash is true.
	/// </summary>
	private bool distributeOnHashHashDefaultValue = 0 is int i0 ? (0 & (1 << i0)) != 0 : false;
	/// <summary>
	/// Also false: i1 is 16 and 0 &amp; 65536 is 0. So Stat adds no semicolon unless semicolon is
	/// true.
	/// </summary>
	private bool statSemicolonDefaultValue = 16 is int i1 ? (0 & (1 << i1)) != 0 : false;

	[ExcludeFromCodeCoverage]
	private NzEmit()
	{
	}

	#region AST.Nodes

	/// <summary>
	/// Pairs a Netezza keyword token carrying the comments with the caller's days literal; the
	/// literal is passed through unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public NzDataVersionRetentionTime DataVersionRetentionTime(AU.SqlSignedNumericLiteral days, Comments comments = default) => CreateDataVersionRetentionTime(
		Instance.Keyword(Netezza.Sql.Ast.Keyword.DataVersionRetentionTime, comments)
		, days
	);

	/// <summary>
	/// Like every internal Create method here, this adds no tokens or defaults and only forwards
	/// its already-built parts to the constructor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal NzDataVersionRetentionTime CreateDataVersionRetentionTime(NzKeyword dataVersionRetentionTime, AU.SqlSignedNumericLiteral days) => new NzDataVersionRetentionTime(
		dataVersionRetentionTime
		, days
	);

	/// <summary>
	/// The same comments value goes to both the Netezza DISTRIBUTE keyword and the ANSI ON keyword,
	/// so each token carries a copy of it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public NzDistributeOn DistributeOn(INzDistributeOnType type, Comments comments = default) => CreateDistributeOn(
		Instance.Keyword(Netezza.Sql.Ast.Keyword.Distribute, comments)
		, AU.SqlEmit.Instance.Keyword(AU.Keyword.On, comments)
		, type
	);

	[ExcludeFromCodeCoverage]
	internal NzDistributeOn CreateDistributeOn(NzKeyword distribute, AU.SqlKeyword on, INzDistributeOnType type) => new NzDistributeOn(
		distribute
		, on
		, type
	);

	/// <summary>
	/// A null hash falls back to the false default, giving an empty Option. Passing true adds a
	/// HASH keyword. A null column list becomes ColumnNameList(default), so DistributeOnHash()
	/// yields no keyword and that list.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public NzDistributeOnHash DistributeOnHash(bool? hash = default, AU.SqlColumnNameList hashColumns = default, Comments comments = default) => CreateDistributeOnHash(
		((!hash.HasValue ? distributeOnHashHashDefaultValue : hash.Value) ? (Option<AU.SqlKeyword>)AU.SqlEmit.Instance.Keyword(AU.Keyword.Hash, comments) : Option<AU.SqlKeyword>.Empty)
		, (hashColumns ?? AU.SqlEmit.Instance.ColumnNameList(default))
	);

	[ExcludeFromCodeCoverage]
	internal NzDistributeOnHash CreateDistributeOnHash(Option<AU.SqlKeyword> hash, AU.SqlColumnNameList hashColumns) => new NzDistributeOnHash(
		hash
		, hashColumns
	);

	/// <summary>
	/// The RANDOM keyword is the node's only token, so the comments attach to it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public NzDistributeOnRandom DistributeOnRandom(Comments comments = default) => CreateDistributeOnRandom(
		Instance.Keyword(Netezza.Sql.Ast.Keyword.Random, comments)
	);

	[ExcludeFromCodeCoverage]
	internal NzDistributeOnRandom CreateDistributeOnRandom(NzKeyword random) => new NzDistributeOnRandom(
		random
	);

	[ExcludeFromCodeCoverage]
	public NzExternalTableOnClause ExternalTableOnClause(AU.SqlName tableName, Comments comments = default) => CreateExternalTableOnClause(
		AU.SqlEmit.Instance.Keyword(AU.Keyword.On, comments)
		, tableName
	);

	[ExcludeFromCodeCoverage]
	internal NzExternalTableOnClause CreateExternalTableOnClause(AU.SqlKeyword on, AU.SqlName tableName) => new NzExternalTableOnClause(
		on
		, tableName
	);

	/// <summary>
	/// A null options list becomes Sequence.Empty, so the node still has USING and both parentheses
	/// around zero options; all three tokens get the comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public NzExternalTableOptions ExternalTableOptions(Sequence<AU.SqlNameExprValue> optionsList = default, Comments comments = default) => CreateExternalTableOptions(
		AU.SqlEmit.Instance.Keyword(AU.Keyword.Using, comments)
		, AU.SqlEmit.Instance.Punctuator(AU.Punctuator.Lpar, comments)
		, (optionsList ?? Sequence<AU.SqlNameExprValue>.Empty)
		, AU.SqlEmit.Instance.Punctuator(AU.Punctuator.Rpar, comments)
	);

	[ExcludeFromCodeCoverage]
	internal NzExternalTableOptions CreateExternalTableOptions(AU.SqlKeyword @using, AU.SqlPunctuator lpar, Sequence<AU.SqlNameExprValue> optionsList, AU.SqlPunctuator rpar) => new NzExternalTableOptions(
		@using
		, lpar
		, optionsList
		, rpar
	);

	/// <summary>
	/// Combines the Netezza SAMEAS keyword with the table name the caller supplies.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public NzExternalTableSameas ExternalTableSameas(AU.SqlName tableName, Comments comments = default) => CreateExternalTableSameas(
		Instance.Keyword(Netezza.Sql.Ast.Keyword.Sameas, comments)
		, tableName
	);

	[ExcludeFromCodeCoverage]
	internal NzExternalTableSameas CreateExternalTableSameas(NzKeyword sameas, AU.SqlName tableName) => new NzExternalTableSameas(
		sameas
		, tableName
	);

	/// <summary>
	/// Uses the same two-keyword pattern as DistributeOn, with a Netezza ORGANIZE keyword and an
	/// ANSI ON keyword sharing the comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public NzOrganizeOn OrganizeOn(INzOrganizeOnType type, Comments comments = default) => CreateOrganizeOn(
		Instance.Keyword(Netezza.Sql.Ast.Keyword.Organize, comments)
		, AU.SqlEmit.Instance.Keyword(AU.Keyword.On, comments)
		, type
	);

	[ExcludeFromCodeCoverage]
	internal NzOrganizeOn CreateOrganizeOn(NzKeyword organize, AU.SqlKeyword on, INzOrganizeOnType type) => new NzOrganizeOn(
		organize
		, on
		, type
	);

	/// <summary>
	/// Takes no comments because the node has no tokens of its own; a null list is replaced with
	/// ColumnNameList(default).
	/// </summary>
	[ExcludeFromCodeCoverage]
	public NzOrganizeOnColumn OrganizeOnColumn(AU.SqlColumnNameList columnName = default) => CreateOrganizeOnColumn(
		(columnName ?? AU.SqlEmit.Instance.ColumnNameList(default))
	);

	[ExcludeFromCodeCoverage]
	internal NzOrganizeOnColumn CreateOrganizeOnColumn(AU.SqlColumnNameList columnName) => new NzOrganizeOnColumn(
		columnName
	);

	[ExcludeFromCodeCoverage]
	public NzOrganizeOnNone OrganizeOnNone(Comments comments = default) => CreateOrganizeOnNone(
		AU.SqlEmit.Instance.Keyword(AU.Keyword.None, comments)
	);

	[ExcludeFromCodeCoverage]
	internal NzOrganizeOnNone CreateOrganizeOnNone(AU.SqlKeyword none) => new NzOrganizeOnNone(
		none
	);

	/// <summary>
	/// Builds two ANSI keywords, ROW then SECURITY, both with the same comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public NzRowSecurity RowSecurity(Comments comments = default) => CreateRowSecurity(
		AU.SqlEmit.Instance.Keyword(AU.Keyword.Row, comments)
		, AU.SqlEmit.Instance.Keyword(AU.Keyword.Security, comments)
	);

	[ExcludeFromCodeCoverage]
	internal NzRowSecurity CreateRowSecurity(AU.SqlKeyword row, AU.SqlKeyword security) => new NzRowSecurity(
		row
		, security
	);

	/// <summary>
	/// The DoubleDot operator always sits between the two simple names, and only the operator
	/// receives the comments; the names keep whatever they already carry.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public NzDoubleDotIdentifier DoubleDotIdentifier(AU.SqlSimpleName left, AU.SqlSimpleName right, Comments comments = default) => CreateDoubleDotIdentifier(
		left
		, AU.SqlEmit.Instance.Operator(AU.Operator.DoubleDot, comments)
		, right
	);

	[ExcludeFromCodeCoverage]
	internal NzDoubleDotIdentifier CreateDoubleDotIdentifier(AU.SqlSimpleName left, AU.SqlOperator doubleDot, AU.SqlSimpleName right) => new NzDoubleDotIdentifier(
		left
		, doubleDot
		, right
	);

	/// <summary>
	/// Builds the keywords SET and CATALOG before the caller's name; both keywords get the
	/// comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public NzSetCatalogStatement SetCatalogStatement(AU.SqlName name, Comments comments = default) => CreateSetCatalogStatement(
		AU.SqlEmit.Instance.Keyword(AU.Keyword.Set, comments)
		, AU.SqlEmit.Instance.Keyword(AU.Keyword.Catalog, comments)
		, name
	);

	[ExcludeFromCodeCoverage]
	internal NzSetCatalogStatement CreateSetCatalogStatement(AU.SqlKeyword @set, AU.SqlKeyword catalog, AU.SqlName name) => new NzSetCatalogStatement(
		@set
		, catalog
		, name
	);

	/// <summary>
	/// A null semicolon falls back to the false default. Stat(s, true) wraps s with a Semicolon
	/// punctuator that carries the comments, while Stat(s) leaves the Option empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public NzStat Stat(AU.ISqlStatement stat, bool? semicolon = default, Comments comments = default) => CreateStat(
		stat
		, (!semicolon.HasValue ? statSemicolonDefaultValue : semicolon.Value) ? (Option<AU.SqlPunctuator>)AU.SqlEmit.Instance.Punctuator(AU.Punctuator.Semicolon, comments) : Option<AU.SqlPunctuator>.Empty
	);

	[ExcludeFromCodeCoverage]
	internal NzStat CreateStat(AU.ISqlStatement stat, Option<AU.SqlPunctuator> semicolon) => new NzStat(
		stat
		, semicolon
	);

	#endregion

	#region Language elements

	/// <summary>
	/// Starts from an empty default Comments and adds the four position sequences; any of them may
	/// be left as default.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public Comments Comments(Sequence<IComment> above = default, Sequence<IComment> left = default, Sequence<IComment> right = default, Sequence<IComment> below = default) => default(Comments).Add(above, left, right, below);

	/// <summary>
	/// Same as the overload above, but also passes atomText to Add with the four sequences.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public Comments Comments(string atomText, Sequence<IComment> above = default, Sequence<IComment> left = default, Sequence<IComment> right = default, Sequence<IComment> below = default) => default(Comments).Add(atomText, above, left, right, below);

	[ExcludeFromCodeCoverage]
	public NzOperator Operator(Miberia.Netezza.Sql.Ast.Operator kind, Comments comments = default)
	{
		// md starts as default and is handed by ref to CreateEmitMetadata with
		// NzLanguageServices.Instance and the comments. The ref it returns goes straight into the
		// constructor, so md has to be a local that exists for that call.
		EmitMetadata md = default;
		return new NzOperator(
		kind
		, ref CreateEmitMetadata(NzLanguageServices.Instance, comments, ref md)
		);
	}

	[ExcludeFromCodeCoverage]
	public NzPunctuator Punctuator(Miberia.Netezza.Sql.Ast.Punctuator kind, Comments comments = default)
	{
		// Follows the same metadata steps as Operator, with a Netezza punctuator kind.
		EmitMetadata md = default;
		return new NzPunctuator(
		kind
		, ref CreateEmitMetadata(NzLanguageServices.Instance, comments, ref md)
		);
	}

	[ExcludeFromCodeCoverage]
	public NzTypeAliasKeyword TypeAliasKeyword(NzTypeAlias kind, Comments comments = default)
	{
		// Follows the same metadata steps, with an NzTypeAlias kind.
		EmitMetadata md = default;
		return new NzTypeAliasKeyword(
		kind
		, ref CreateEmitMetadata(NzLanguageServices.Instance, comments, ref md)
		);
	}

	[ExcludeFromCodeCoverage]
	public NzKeyword Keyword(Miberia.Netezza.Sql.Ast.Keyword kind, Comments comments = default)
	{
		// This is the method that node factories reach through Instance.Keyword for every Netezza
		// keyword, using the same metadata steps.
		EmitMetadata md = default;
		return new NzKeyword(
		kind
		, ref CreateEmitMetadata(NzLanguageServices.Instance, comments, ref md)
		);
	}
	#endregion
}
