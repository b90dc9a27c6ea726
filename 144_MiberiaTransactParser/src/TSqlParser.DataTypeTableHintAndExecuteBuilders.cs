/*
 * Builds T-SQL syntax tree nodes from scanner tokens and already-built child nodes. It covers
 * OPTIMIZE FOR hints, data types, table hints, IS comparisons, money literals, EXECUTE bodies with
 * their WITH options, DELETE and CREATE INDEX. Most factories wrap each token with ToAtom, tagging
 * it with the keyword, operator or punctuator it is expected to be, and use ToCommaSeq to merge a
 * list of items with the comma tokens between them. A few methods choose between node kinds. Type
 * names fall back from the T-SQL mapping to the ANSI one, bracketed type names are tried against
 * both alias enums, and EXECUTE bodies switch node type for sp_executesql. Most members are
 * protected virtual, so a derived parser can replace a single node construction.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Parsers.Coco;

namespace Miberia.Transact.Parser
{

public partial class TSqlParser: SqlParser
{
	/// <summary>
	/// The variable items and the comma tokens from one parenthesised list are merged by ToCommaSeq
	/// into a single comma-separated sequence between the two parenthesis atoms.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlOptimizeForVariable CreateOptimizeForVariable (Zenletia.Parsers.Coco.Token lpar, System.Collections.Generic.IList<Miberia.Transact.Sql.Ast.TSqlOptimizeForVariableItem> item, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas, Zenletia.Parsers.Coco.Token rpar)
	{
		return new Miberia.Transact.Sql.Ast.TSqlOptimizeForVariable(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(item, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
	}

	protected virtual Miberia.Transact.Sql.Ast.TSqlOptimizeForQueryHint CreateOptimizeForQueryHint (Zenletia.Parsers.Coco.Token tkop, Zenletia.Parsers.Coco.Token tkfor, Miberia.Transact.Sql.Ast.TSqlOptimizeForValue ofv)
	{
		return new Miberia.Transact.Sql.Ast.TSqlOptimizeForQueryHint(ToAtom(tkop, Miberia.Transact.Sql.Ast.Keyword.Optimize), ToAtom(tkfor, Miberia.AnsiSql.AST.Keyword.For), ofv);
	}

	/// <summary>
	/// Treats one token as a one-part qualified name: the name list holds just that token and the
	/// dot list is empty, so CreateQualifiedNameExpr gets no separators.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlExpr GetNameExprValueExpr (Zenletia.Parsers.Coco.Token tk)
	{
		return CreateQualifiedNameExpr(new List<Token>() { tk}, new List<Token>());
	}

	protected virtual Miberia.Transact.Sql.Ast.TSqlLanguageArgument CreateLanguageArgument (Zenletia.Parsers.Coco.Token languageToken, Miberia.AnsiSql.AST.SqlExpr languageName)
	{
		return new Miberia.Transact.Sql.Ast.TSqlLanguageArgument(ToAtom(languageToken, Miberia.AnsiSql.AST.Keyword.Language), languageName);
	}

	protected virtual Miberia.Transact.Sql.Ast.TSqlDataTypeArgument CreateDataTypeArgument (Miberia.AnsiSql.AST.SqlDataType t)
	{
		return new Miberia.Transact.Sql.Ast.TSqlDataTypeArgument(t);
	}

	protected virtual Miberia.Transact.Sql.Ast.TSqlSimpleDataType CreateTSqlSimpleDataType (Miberia.AnsiSql.AST.SqlName schemaName, Zenletia.Parsers.Coco.Token dot, Zenletia.Parsers.Coco.Token lbrack, Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase typeAlias, Zenletia.Parsers.Coco.Token rbrack, Miberia.AnsiSql.AST.SqlDataTypeSize dataTypeSize)
	{
		return new Miberia.Transact.Sql.Ast.TSqlSimpleDataType(schemaName, ToAtom(dot, Miberia.AnsiSql.AST.Operator.Dot), ToAtom(lbrack, Miberia.AnsiSql.AST.Punctuator.Lbracket), typeAlias, ToAtom(rbrack, Miberia.AnsiSql.AST.Punctuator.Rbracket), dataTypeSize);
	}

	/// <summary>
	/// Looks the token up in the mapper's TSqlTypeAlias keywords. A result equal to the enum's
	/// default value counts as no match and hands the token to the ANSI base mapping, so only
	/// T-SQL-specific type names become TSqlTypeAliasKeyword nodes.
	/// </summary>
	protected override SqlTypeAliasKeywordBase ToSqlTypeAlias(Token tk)
	{
		var typeAlias = mapper.GetKeyword<TSqlTypeAlias>(tk, typeof(TSqlTypeAlias).Name);
		if (typeAlias == default(TSqlTypeAlias))
			return base.ToSqlTypeAlias(tk);

		// The metadata is a local that CreateAtomMetadata fills by reference, and the returned
		// reference goes straight into the keyword constructor.
		AtomMetadata metadata = default;
		return new TSqlTypeAliasKeyword(tk.val, typeAlias, ref CreateAtomMetadata(tk, ref metadata, false));
	}

	/// <summary>
	/// Trim removes every leading and trailing bracket, so "[int]" becomes "int" before the enum
	/// lookups. The ANSI enum is tried first, so a name present in both enums becomes the ANSI
	/// keyword. Lookups ignore case, and a parse to the enum's default value counts as a miss. If
	/// neither enum matches, the method returns null and the caller must handle that.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlDataType CreateTSqlBracketedSimpleDataType (Token bracketedIdent, SqlDataTypeSize dataTypeSize)
	{
		var noBracketString = bracketedIdent.val.Trim('[', ']');
		if (Enum.TryParse<Miberia.AnsiSql.AST.SqlTypeAlias>(noBracketString, ignoreCase: true, out var ansiTypeAlias) && ansiTypeAlias != default(SqlTypeAlias))
		{
			// The keyword node comes from the emit helper rather than from the token, so it
			// carries the enum value, and the size node is passed through unchanged.
			var ansiTypeAliasKeyword = SqlEmit.Instance.TypeAliasKeyword(ansiTypeAlias);
			return TSqlEmit.Instance.SimpleDataType(ansiTypeAliasKeyword, dataTypeSize: dataTypeSize);
		}

		// Reached only when the ANSI lookup failed or gave its default value; the same
		// default-value rule applies to the T-SQL enum.
		if (Enum.TryParse<Miberia.Transact.Sql.Ast.TSqlTypeAlias>(noBracketString, ignoreCase: true, out var tSqltypeAlias) && tSqltypeAlias != default(TSqlTypeAlias))
		{
			var tSqltypeAliasKeyword = TSqlEmit.Instance.TypeAliasKeyword(tSqltypeAlias);
			return TSqlEmit.Instance.SimpleDataType(tSqltypeAliasKeyword, dataTypeSize: dataTypeSize);
		}

		return null;
	}

	protected virtual Miberia.Transact.Sql.Ast.TSqlWithTableHintClause CreateWithTableHintClause (Zenletia.Parsers.Coco.Token with, Zenletia.Parsers.Coco.Token lpar, Miberia.Transact.Sql.Ast.ITSqlTableHints tableHints, Zenletia.Parsers.Coco.Token rpar)
	{
		return new Miberia.Transact.Sql.Ast.TSqlWithTableHintClause(ToAtom(with, Miberia.AnsiSql.AST.Keyword.With), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), tableHints, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
	}

	protected virtual Miberia.Transact.Sql.Ast.TSqlOpenXmlWithTableNameClause CreateOpenXmlWithTableNameClause (Zenletia.Parsers.Coco.Token with, Miberia.AnsiSql.AST.SqlName tableName)
	{
		return new Miberia.Transact.Sql.Ast.TSqlOpenXmlWithTableNameClause(ToAtom(with, Miberia.AnsiSql.AST.Keyword.With), tableName);
	}

	/// <summary>
	/// The WITH table-name clause is put first in the option list passed to the generic
	/// table-valued call, followed by any other options. A null options list is treated as empty,
	/// so the result always has at least the WITH clause.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlTableValuedFunctionCall CreateOpenXmlWithTableNameCall (Zenletia.Parsers.Coco.Token openXmlToken, Miberia.AnsiSql.AST.SqlArgumentList argumentList, Miberia.Transact.Sql.Ast.TSqlOpenXmlWithTableNameClause withTableName, System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlTableFactorOption> options)
	{
		return CreateTableValuedFunctionCall(openXmlToken, argumentList, new[] { withTableName }.Concat(options ?? new List<ISqlTableFactorOption>()).ToList());
	}

	/// <summary>
	/// Overload for comma-separated hints: the hints and their commas are merged into one sequence
	/// inside a TSqlCommaSeparatedTableHints node.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.ITSqlTableHints CreateTableHints (IList<TSqlTableHint> tableHints, IList<Token> commas)
	{
		return new TSqlCommaSeparatedTableHints(ToCommaSeq(tableHints, commas));
	}

	/// <summary>
	/// Overload for hints written without commas: the list becomes a plain sequence in a
	/// TSqlTableHints node.
	/// </summary>
	protected virtual ITSqlTableHints CreateTableHints(IList<TSqlTableHint> tableHints)
	{
		return new TSqlTableHints(tableHints.ToSeq());
	}

	protected virtual TSqlKeywordTableHint CreateKeywordTableHint(Token hint)
	{
		return new TSqlKeywordTableHint(ToTableHintKeyword(hint));
	}

	/// <summary>
	/// Unlike ToSqlTypeAlias, there is no fallback: the hint keyword is built from whatever value
	/// the mapper returns, including the enum's default.
	/// </summary>
	protected virtual TSqlTableHintKeyword ToTableHintKeyword(Token tk)
	{
		var hintKeyword = mapper.GetKeyword<
			Miberia.Transact.Sql.Ast.TSqlTableHintKeywordEnum>(tk, typeof(Miberia.Transact.Sql.Ast.TSqlTableHintKeywordEnum).Name);
		AtomMetadata metadata = default;
		return new TSqlTableHintKeyword(tk.val, hintKeyword, ref CreateAtomMetadata(tk, ref metadata, false));
	}

	/// <summary>
	/// Builds the same TSqlIs node as CreateBinaryOperationIs, with the IS and NOT tokens wrapped
	/// as atoms between the two operands.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlExpr CreateComparisonExpressionIs (Miberia.AnsiSql.AST.SqlExpr leftExpr, Zenletia.Parsers.Coco.Token tkis, Zenletia.Parsers.Coco.Token tknot, Miberia.AnsiSql.AST.SqlExpr rightExpr)
	{
		return new Miberia.Transact.Sql.Ast.TSqlIs(leftExpr, ToAtom(tkis, Miberia.Transact.Sql.Ast.Operator.Is), ToAtom(tknot, Miberia.AnsiSql.AST.Keyword.Not), rightExpr);
	}

	/// <summary>
	/// A money literal without a number token gets an integer literal "0" as its value, so "$" on
	/// its own becomes a dollar expression of 0.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlExpr CreateMoneyLiteral (Zenletia.Parsers.Coco.Token dollar, Zenletia.Parsers.Coco.Token sign, Zenletia.Parsers.Coco.Token number)
	{
		SqlExpr sqle = null;
		if (number == null)
		{
			sqle = CreateDollarExpression(dollar, SqlEmit.Instance.Literal("0", LiteralKind.Int));
		}
		else
		{
			sqle = CreateDollarExpression(dollar, number);
		}
		// With a sign token, the whole dollar expression becomes the operand of a unary operation
		// built from that sign. For "$" with sign "-" and number 5, the result is unary minus
		// applied to dollar(5).
		if (sign == null)
			return sqle;
		return ToUnaryOperation(sign, sqle);
	}

	/// <summary>
	/// The options sequence is always empty here, and both branches get the same arguments. Only
	/// the node type differs, and it depends on whether the module name refers to sp_executesql.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlExecuteBody CreateExecuteBody (Miberia.AnsiSql.AST.SqlName name, Zenletia.Parsers.Coco.Token assign, Miberia.Transact.Sql.Ast.TSqlModuleName moduleName, System.Collections.Generic.IList<Miberia.Transact.Sql.Ast.TSqlExecuteArg> executeArgs, Miberia.Transact.Sql.Ast.TSqlWithExecuteClause withExecuteClause)
	{
		var nameOption = name;
		var assignOption = ToAtom(assign, Miberia.AnsiSql.AST.Operator.Equal);
		var argsSeq = executeArgs.ToSeq();
		// The empty array is converted to the Sequence type through an explicit cast.
		var optionsSeq = (Sequence<SqlExecuteBodyOption>)Array.Empty<SqlExecuteBodyOption>();

		if (!IsSpExecuteSql(moduleName))
		{
			return new TSqlExecuteBody(nameOption, assignOption, moduleName, argsSeq, withExecuteClause, optionsSeq);
		}

		return new TSqlExecuteSpExecSqlBody(nameOption, assignOption, moduleName, argsSeq, withExecuteClause, optionsSeq);
	}

	/// <summary>
	/// Returns true for "sp_executesql" or "sys.sp_executesql", compared without regard to case.
	/// Returns false for a null module or name, for another qualifier such as "dbo.sp_executesql",
	/// or when the qualifier is not a simple name.
	/// </summary>
	private static bool IsSpExecuteSql(TSqlModuleName moduleName)
	{
		var isNamed = moduleName?.Name;
		if (isNamed is null)
			return false;

		// For a dotted name only the right-hand part is checked; an undotted name is checked
		// directly, and anything that is not a simple name fails.
		var isSimpleName = ((isNamed as Miberia.AnsiSql.AST.SqlDotName)?.Right ?? isNamed) as Miberia.AnsiSql.AST.SqlSimpleName;
		if (isSimpleName is null || !isSimpleName.Name.GetText().Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
			return false;

		// A qualified name passes only when its left part is a simple name reading "sys".
		if (isNamed is Miberia.AnsiSql.AST.SqlDotName qualified)
		{
			return (qualified.Left as Miberia.AnsiSql.AST.SqlSimpleName)
				?.Name.GetText().Equals("sys", StringComparison.OrdinalIgnoreCase) == true;
		}

		return true;
	}

	protected virtual Miberia.Transact.Sql.Ast.TSqlModuleName CreateModuleName (Miberia.AnsiSql.AST.SqlName name, Zenletia.Parsers.Coco.Token semicolon, Miberia.AnsiSql.AST.SqlLiteralExpr literalExpr)
	{
		return new Miberia.Transact.Sql.Ast.TSqlModuleName(name, ToAtom(semicolon, Miberia.AnsiSql.AST.Punctuator.Semicolon), literalExpr);
	}

	/// <summary>
	/// The WITH keyword is followed by the execute options merged with their separating commas.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlWithExecuteClause CreateWithExecuteClause (Token wt, IList<Miberia.Transact.Sql.Ast.TSqlExecuteWithOption> opt, IList<Token> cm)
	{
		return new Miberia.Transact.Sql.Ast.TSqlWithExecuteClause(ToAtom(wt, Miberia.AnsiSql.AST.Keyword.With), ToCommaSeq(opt, cm));
	}

	/// <summary>
	/// Builds RESULT SETS ( ... ), with the definition items and commas merged into one sequence
	/// between the parenthesis atoms.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlExecuteResultSetOption CreateExecuteResultSetOption (Token result, Token sets, Token lpar, IList<Miberia.Transact.Sql.Ast.TSqlResultSetsDefinitionItem> resultSetsDefinitionItems, IList<Token> commas, Token rpar)
	{
		return new Miberia.Transact.Sql.Ast.TSqlExecuteResultSetOption(ToAtom(result, Miberia.AnsiSql.AST.Keyword.Result), ToAtom(sets, Miberia.AnsiSql.AST.Keyword.Sets), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(resultSetsDefinitionItems, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
	}

	protected virtual Miberia.Transact.Sql.Ast.TSqlExecuteRecompileOption CreateExecuteRecompileOption (Token rc)
	{
		return new Miberia.Transact.Sql.Ast.TSqlExecuteRecompileOption(ToAtom(rc, Miberia.Transact.Sql.Ast.Keyword.Recompile));
	}

	/// <summary>
	/// The undefined, none and column-list result-set nodes all take Option.Empty as their first
	/// constructor argument; the AS OBJECT, AS TYPE and AS FOR XML forms do not.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlResultSetsUndefined CreateResultSetsUndefined (Token und)
	{
		return new Miberia.Transact.Sql.Ast.TSqlResultSetsUndefined(Option.Empty, ToAtom(und, Miberia.Transact.Sql.Ast.Keyword.Undefined));
	}

	protected virtual Miberia.Transact.Sql.Ast.TSqlResultSetsNone CreateResultSetsNone (Token nn)
	{
		return new Miberia.Transact.Sql.Ast.TSqlResultSetsNone(Option.Empty, ToAtom(nn, Miberia.AnsiSql.AST.Keyword.None));
	}

	protected virtual Miberia.Transact.Sql.Ast.TSqlResultSetsDefinitionColumn CreateResultSetsDefinitionColumn (Token lp, IList<Miberia.AnsiSql.AST.SqlColumnDefinition> cl, IList<Token> cm, Token rp)
	{
		return new Miberia.Transact.Sql.Ast.TSqlResultSetsDefinitionColumn(Option.Empty, ToAtom(lp, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(cl, cm), ToAtom(rp, Miberia.AnsiSql.AST.Punctuator.Rpar));
	}

	protected virtual Miberia.Transact.Sql.Ast.TSqlResultSetsDefinitionObject CreateResultSetsDefinitionObject (Token aas, Token objectToken, Miberia.AnsiSql.AST.SqlName name)
	{
		return new Miberia.Transact.Sql.Ast.TSqlResultSetsDefinitionObject(ToAtom(aas, Miberia.AnsiSql.AST.Keyword.Aas), ToAtom(objectToken, Miberia.AnsiSql.AST.Keyword.Object), name);
	}

	protected virtual Miberia.Transact.Sql.Ast.TSqlResultSetsDefinitionType CreateResultSetsDefinitionType (Token aas, Token type, Miberia.AnsiSql.AST.SqlName name)
	{
		return new Miberia.Transact.Sql.Ast.TSqlResultSetsDefinitionType(ToAtom(aas, Miberia.AnsiSql.AST.Keyword.Aas), ToAtom(type, Miberia.AnsiSql.AST.Keyword.Type), name);
	}

	protected virtual Miberia.Transact.Sql.Ast.TSqlResultSetsDefinitionForXml CreateResultSetsDefinitionForXml (Token aas, Token @for, Token xml)
	{
		return new Miberia.Transact.Sql.Ast.TSqlResultSetsDefinitionForXml(ToAtom(aas, Miberia.AnsiSql.AST.Keyword.Aas), ToAtom(@for, Miberia.AnsiSql.AST.Keyword.For), ToAtom(xml, Miberia.AnsiSql.AST.Keyword.Xml));
	}

	/// <summary>
	/// Returns null unless at least one of the FROM clause, target name, WHERE clause or USING
	/// clause is present. A DELETE with only TOP, table hints, OUTPUT or OPTION yields no node, so
	/// callers must check for null. The target name goes through ToReferencedName before it is
	/// stored.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlDelete CreateDelete (Token delete, Miberia.Transact.Sql.Ast.TSqlTopClause top, Token tkf, Miberia.AnsiSql.AST.SqlName nm, Miberia.Transact.Sql.Ast.TSqlWithTableHintLimitedClause withTable, Miberia.AnsiSql.AST.SqlOutputClause opt, Miberia.AnsiSql.AST.SqlFromClause fr, Miberia.AnsiSql.AST.SqlWhereClause wh, Miberia.Transact.Sql.Ast.TSqlOptionClause option, Miberia.AnsiSql.AST.SqlUsing us)
	{
		if (fr != null || nm != null || wh != null || us != null)
			return new Miberia.Transact.Sql.Ast.TSqlDelete(ToAtom(delete, Miberia.AnsiSql.AST.Keyword.Delete), top, ToAtom(tkf, Miberia.AnsiSql.AST.Keyword.From), ToReferencedName(nm), withTable, opt, fr, wh, option, us);
		
		return null;
	}

	/// <summary>
	/// Not virtual, unlike most factories here. The index options list is turned into a sequence,
	/// and the COLUMNSTORE token is wrapped with the T-SQL keyword alongside the ANSI CREATE, INDEX
	/// and ON atoms.
	/// </summary>
	protected Miberia.Transact.Sql.Ast.TSqlCreateIndex CreateCreateIndex (Token create, Miberia.AnsiSql.AST.SqlCreateIndexProperties createIndexProperties, Miberia.Transact.Sql.Ast.TSqlClusteredNonClusteredKeyword clusteredNonClusteredKeyword, Token columnstore, Token index, Miberia.AnsiSql.AST.SqlName indexName, Token on, Miberia.AnsiSql.AST.SqlIndexDefinition indexDefinition, IList<ISqlCreateIndexOption> indexOption)
	{
		return new Miberia.Transact.Sql.Ast.TSqlCreateIndex(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), createIndexProperties, clusteredNonClusteredKeyword, ToAtom(columnstore, Miberia.Transact.Sql.Ast.Keyword.Columnstore), ToAtom(index, Miberia.AnsiSql.AST.Keyword.Index), indexName, ToAtom(on, Miberia.AnsiSql.AST.Keyword.On), indexDefinition, indexOption.ToSeq());
	}

	/// <summary>
	/// Wraps the INCLUDE token as a T-SQL keyword ahead of the column name list.
	/// </summary>
	protected Miberia.Transact.Sql.Ast.TSqlIncludeColumns CreateIncludeColumns (Token tk, Miberia.AnsiSql.AST.SqlColumnNameList columnList)
	{
		return new Miberia.Transact.Sql.Ast.TSqlIncludeColumns(ToAtom(tk, Miberia.Transact.Sql.Ast.Keyword.Include), columnList);
	}

	/// <summary>
	/// Builds the same node as CreateComparisonExpressionIs, so both entry points produce a TSqlIs
	/// with the T-SQL IS operator and the ANSI NOT keyword.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlExpr CreateBinaryOperationIs (Miberia.AnsiSql.AST.SqlExpr leftExpr, Zenletia.Parsers.Coco.Token tkis, Zenletia.Parsers.Coco.Token tknot, Miberia.AnsiSql.AST.SqlExpr rightExpr)
	{
		return new Miberia.Transact.Sql.Ast.TSqlIs(leftExpr, ToAtom(tkis, Miberia.Transact.Sql.Ast.Operator.Is), ToAtom(tknot, Miberia.AnsiSql.AST.Keyword.Not), rightExpr);
	}
}
}
