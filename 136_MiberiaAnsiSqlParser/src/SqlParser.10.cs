using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser.KeywordMapping;

namespace Miberia.AnsiSql.Parser;

public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
{
	/// <summary>
	/// Builds the "IS [NOT] OF (type, ...)" test; the not token may be absent, and CreateNotKeyword
	/// receives it as given.
	/// </summary>
	protected virtual SqlExpr CreateTypeExpression(SqlExpr left, Token isToken, Token not, Token of, SqlTypeList typeList)
	{
		return new SqlTypeExpression(left, ToAtom<Keyword>(isToken, Keyword.Is), CreateNotKeyword(not), ToAtom<Keyword>(of, Keyword.OF), typeList);
	}

	protected virtual SqlTypeList CreateTypeList(Token lpar, IList<SqlTypeListItem> tli, IList<Token> comma, Token rpar)
	{
		// Type list entries are kept as a comma sequence with their separators, so the
		// parenthesised list round-trips.
		return new SqlTypeList(ToAtom<Punctuator>(lpar, Punctuator.LPAR), this.ToCommaSeq(tli, comma), ToAtom<Punctuator>(rpar, Punctuator.RPAR));
	}

	protected virtual SqlTypeListItem CreateTypeListItem(Token tkonly, SqlName tn)
	{
		// The ONLY token is optional and marks a type item that applies to that exact type alone.
		return new SqlTypeListItem(ToAtom<Keyword>(tkonly, Keyword.ONLY), tn);
	}

	protected virtual SqlWithinGroup CreateWithinGroup(Token within, Token group, Token lpar, SqlOrderBy orderBy, Token rpar)
	{
		return new SqlWithinGroup(ToAtom<Keyword>(within, Keyword.WITHIN), ToAtom<Keyword>(group, Keyword.GROUP), ToAtom<Punctuator>(lpar, Punctuator.LPAR), orderBy, ToAtom<Punctuator>(rpar, Punctuator.RPAR));
	}

	protected virtual SqlFilterClause CreateFilter(Token filter, Token lpar, SqlWhereClause where, Token rpar)
	{
		return new SqlFilterClause(ToAtom<Keyword>(filter, Keyword.FILTER), ToAtom<Punctuator>(lpar, Punctuator.LPAR), where, ToAtom<Punctuator>(rpar, Punctuator.RPAR));
	}

	protected virtual SqlExprCollate CreateExprCollate(SqlExpr expr, SqlCollate collate)
	{
		return new SqlExprCollate(expr, collate);
	}

	protected virtual SqlExprByQuery CreateExprByQuery(Token startTk, SqlSubQuery subquery)
	{
		// ToByQueryKeyword maps the opening token, so the node records which keyword introduced
		// the subquery.
		return new SqlExprByQuery(ToByQueryKeyword(startTk), subquery);
	}

	protected virtual SqlExplicitCast CreateExplicitCast(SqlExpr expression, Token doubleColon, SqlDataType type)
	{
		// Records the "::" form of a cast; the operator token is kept so the source can be
		// reproduced.
		return new SqlExplicitCast(expression, ToAtom<Operator>(doubleColon, Operator.DBLCOLON), type);
	}

	protected virtual SqlNextValueExpr CreateNextValueForExpr(Token next, Token value, Token _for, SqlName name)
	{
		// The sequence name is stored as a reference to an existing object, not as a declared
		// name.
		return new SqlNextValueExpr(ToAtom<Keyword>(next, Keyword.NEXT), ToAtom<Keyword>(value, Keyword.VALUE), ToAtom<Keyword>(_for, Keyword.FOR), ToReferencedName(name));
	}

	protected virtual SqlExpr CreateColletionExpression(Token tk, SqlLbOrLbT tkleft, IList<SqlExpr> expr, IList<Token> c, SqlRbOrRbT tkright)
	{
		// Token kind 27 is treated as the ARRAY keyword and every other kind as MULTISET, so a new
		// collection keyword routed here would silently become a multiset node.
		if (tk.kind == 27)
		{
			return CreateArrayExpression(tk, tkleft, expr, c, tkright);
		}
		return new SqlMultiSetExpression(ToAtom<Keyword>(tk, Keyword.MULTISET), tkleft, this.ToCommaSeq(expr, c), tkright);
	}

	protected virtual SqlExpr CreateArrayExpression(Token tk, SqlLbOrLbT tkleft, IList<SqlExpr> expr, IList<Token> c, SqlRbOrRbT tkright)
	{
		return new SqlArrayExpression(ToAtom<Keyword>(tk, Keyword.ARRAY), tkleft, this.ToCommaSeq(expr, c), tkright);
	}

	protected virtual SqlExpr CreateBracketArrayExpression(SqlLbOrLbT tkleft, IList<SqlExpr> expr, IList<Token> c, SqlRbOrRbT tkright)
	{
		// The bracket form has no leading keyword, so the keyword slot is left at its default and
		// consumers of SqlArrayExpression must allow it to be empty.
		return new SqlArrayExpression(default, tkleft, this.ToCommaSeq(expr, c), tkright);
	}

	protected virtual SqlCollate CreateCollate(Token collate, SqlName name)
	{
		return new SqlCollate(ToAtom<Keyword>(collate, Keyword.COLLATE), name);
	}

	protected virtual SqlWindowPartitionColumnReference CreateWindowPartitionColumnReference(SqlExpr member, SqlCollate collate)
	{
		return new SqlWindowPartitionColumnReference(member, collate);
	}

	protected virtual SqlWindowCurrentRow CreateCurrentRow(Token current, Token row)
	{
		return new SqlWindowCurrentRow(ToAtom<Keyword>(current, Keyword.CURRENT), ToAtom<Keyword>(row, Keyword.ROW));
	}

	protected virtual SqlWindowFrameExclusion CreateExcludeCurrentRow(Token exclude, Token current, Token row)
	{
		// The current-row exclusion is returned as the base exclusion type, unlike the group, ties
		// and no-others forms.
		return new SqlWindowFrameExcludeCurrentRow(ToAtom<Keyword>(exclude, Keyword.EXCLUDE), ToAtom<Keyword>(current, Keyword.CURRENT), ToAtom<Keyword>(row, Keyword.ROW));
	}

	protected virtual SqlWindowFrameExcludeGroup CreateExcludeGroup(Token exclude, Token group)
	{
		return new SqlWindowFrameExcludeGroup(ToAtom<Keyword>(exclude, Keyword.EXCLUDE), ToAtom<Keyword>(group, Keyword.GROUP));
	}

	protected virtual SqlWindowFrameExcludeTies CreateExcludeTies(Token exclude, Token ties)
	{
		return new SqlWindowFrameExcludeTies(ToAtom<Keyword>(exclude, Keyword.EXCLUDE), ToAtom<Keyword>(ties, Keyword.TIES));
	}

	protected virtual SqlWindowFrameExcludeNoOthers CreateExcludeNoOthers(Token exclude, Token no, Token others)
	{
		return new SqlWindowFrameExcludeNoOthers(ToAtom<Keyword>(exclude, Keyword.EXCLUDE), ToAtom<Keyword>(no, Keyword.NO), ToAtom<Keyword>(others, Keyword.OTHERS));
	}

	protected virtual SqlNullTreatment CreateNullTreatment(Token token, Token nulls)
	{
		// Kind 457 selects RESPECT NULLS; any other kind yields IGNORE NULLS, so only these two
		// keywords should reach this method.
		if (token.kind == 457)
		{
			return new SqlRespectNulls(ToAtom<Keyword>(token, Keyword.RESPECT), ToAtom<Keyword>(nulls, Keyword.NULLS));
		}
		return new SqlIgnoreNulls(ToAtom<Keyword>(token, Keyword.IGNORE), ToAtom<Keyword>(nulls, Keyword.NULLS));
	}

	protected SqlSetSessionAbstract CreateSetSession(Token set, Token session)
	{
		return new SqlSetSession(ToAtom<Keyword>(set, Keyword.SET), ToAtom<Keyword>(session, Keyword.SESSION));
	}

	protected SqlSetSessionCharacteristics CreateSetSessionCharacteristicsStatement(SqlSetSessionAbstract setSession, Token characteristics, Token aas, IList<SqlSessionCharacteristic> sessionCharacteristics, IList<Token> commas)
	{
		// The cast assumes setSession came from CreateSetSession; any other SqlSetSessionAbstract
		// subtype passed here throws InvalidCastException.
		return new SqlSetSessionCharacteristics((SqlSetSession)setSession, ToAtom<Keyword>(characteristics, Keyword.CHARACTERISTICS), ToAtom<Keyword>(aas, Keyword.AS), this.ToCommaSeq(sessionCharacteristics, commas));
	}

	protected SqlSessionTransactionCharacteristics CreateSessionTransactionCharacteristics(Token transaction, IList<SqlTransactionMode> sessionCharacteristics, IList<Token> commas)
	{
		return new SqlSessionTransactionCharacteristics(ToAtom<Keyword>(transaction, Keyword.TRANSACTION), this.ToCommaSeq(sessionCharacteristics, commas));
	}

	/// <summary>
	/// The DIAGNOSTICS SIZE value is kept as a simple value specification and is not checked here.
	/// </summary>
	protected SqlTransactionMode CreateTransactionModeDiagnosticSize(Token diagnostics, Token size, SqlSimpleValueSpecification simpleValueSpecification)
	{
		return new SqlTransactionModeDiagnosticsSize(ToAtom<Keyword>(diagnostics, Keyword.DIAGNOSTICS), ToAtom<Keyword>(size, Keyword.SIZE), simpleValueSpecification);
	}

	protected SqlTransactionMode CreateTransactionModeAccessReadOnly(Token read, Token only)
	{
		return new SqlTransactionModeAccessReadOnly(ToAtom<Keyword>(read, Keyword.READ), ToAtom<Keyword>(only, Keyword.ONLY));
	}

	protected SqlTransactionMode CreateTransactionModeAccessReadWrite(Token read, Token write)
	{
		return new SqlTransactionModeAccessReadWrite(ToAtom<Keyword>(read, Keyword.READ), ToAtom<Keyword>(write, Keyword.WRITE));
	}

	protected SqlTransactionMode CreateTransactionModeIsolationLevel(Token isolation, Token level, SqlIsolationLevel levelOfIsolation)
	{
		return new SqlTransactionModeIsolationLevel(ToAtom<Keyword>(isolation, Keyword.ISOLATION), ToAtom<Keyword>(level, Keyword.LEVEL), levelOfIsolation);
	}

	protected SqlIsolationLevel CreateIsolationLevelReadUncommitted(Token read, Token uncommitted)
	{
		return new SqlIsolationLevelReadUncommitted(ToAtom<Keyword>(read, Keyword.READ), ToAtom<Keyword>(uncommitted, Keyword.UNCOMMITTED));
	}

	protected SqlIsolationLevel CreateIsolationLevelReadCommitted(Token read, Token committed)
	{
		return new SqlIsolationLevelReadCommitted(ToAtom<Keyword>(read, Keyword.READ), ToAtom<Keyword>(committed, Keyword.COMMITTED));
	}

	protected SqlIsolationLevel CreateIsolationLevelRepeatableRead(Token repeatable, Token read)
	{
		return new SqlIsolationLevelRepeatableRead(ToAtom<Keyword>(repeatable, Keyword.REPEATABLE), ToAtom<Keyword>(read, Keyword.READ));
	}

	protected SqlIsolationLevel CreateIsolationLevelSerializable(Token serializable)
	{
		return new SqlIsolationLevelSerializable(ToAtom<Keyword>(serializable, Keyword.SERIALIZABLE));
	}

	protected virtual SqlExpr CreateDeferenceExpr(SqlExpr l, Token op, SqlExpr r)
	{
		// Builds the "->" dereference with the left and right operands kept in source order.
		return new SqlDeference(l, ToAtom<Operator>(op, Operator.MINUSGREATER), r);
	}

	/// <summary>
	/// The ORDER BY inside ARRAY_AGG is kept as its own child, between the argument and the closing
	/// parenthesis.
	/// </summary>
	protected virtual SqlExpr CreateArrayAggFunction(Token tkar, Token lpar, SqlExpr expr, SqlOrderBy ob, Token rpar)
	{
		return new SqlArrayAgg(ToAtom<Keyword>(tkar, Keyword.ARRAY_AGG), ToAtom<Punctuator>(lpar, Punctuator.LPAR), expr, ob, ToAtom<Punctuator>(rpar, Punctuator.RPAR));
	}

	protected virtual SqlTablePeriodDefinition CreateTablePeriodDefinition(SqlPeriodSpecification ps, SqlArgumentList be, IList<SqlAddSystemTimePeriodColumnList> pcl)
	{
		// Added period columns are turned into a plain sequence, since they carry no separators.
		return new SqlTablePeriodDefinition(ps, be, pcl.ToSeq());
	}

	/// <summary>
	/// Any period given by name becomes a period identifier; the SYSTEM_TIME form is built
	/// separately by CreatePeriodSystemTime.
	/// </summary>
	protected virtual SqlPeriodSpecification CreatePeriodSpecification(Token tkp, Token tkf, SqlName tk)
	{
		return CreatePeriodIdentifier(tkp, tkf, tk);
	}

	protected virtual SqlPeriodSpecification CreatePeriodSystemTime(Token tkp, Token tkf, Token tk)
	{
		return new SqlPeriodSystemTime(ToAtom<Keyword>(tkp, Keyword.PERIOD), ToAtom<Keyword>(tkf, Keyword.FOR), ToAtom<Keyword>(tk, Keyword.SYSTEM_TIME));
	}

	protected virtual SqlPeriodSpecification CreatePeriodIdentifier(Token tkp, Token tkf, SqlName tk)
	{
		return new SqlPeriodIdentifier(ToAtom<Keyword>(tkp, Keyword.PERIOD), ToAtom<Keyword>(tkf, Keyword.FOR), tk);
	}

	/// <summary>
	/// Column keywords are resolved through the keyword mapper rather than ToAtom, keeping the
	/// original spelling in keyword.val alongside the mapped value.
	/// </summary>
	protected SqlColumnKeyword ToColumnKeyword(Token keyword)
	{
		if (keyword != null)
		{
			// The ColumnKeywords type name is passed to the mapper as the keyword category.
			string kinfo = typeof(ColumnKeywords).Name;
			return new SqlColumnKeyword(keyword.val, mapper.GetKeyword<ColumnKeywords>(keyword, kinfo), CreateAtomMetadata(keyword));
		}
		// A missing keyword gives null instead of an empty node, so callers can pass an optional
		// token straight through.
		return null;
	}

	protected virtual SqlDropColumnDefinition CreateDropColumnDefinition(Token column, SqlIfNotExists ifExists, SqlName name, SqlDropBehavior dropBehavior)
	{
		// The single column name is wrapped as a one-element comma sequence with no separators, so
		// the node shape matches drop statements that list several names.
		return new SqlDropColumnDefinition(ToAtom<Keyword>(column, Keyword.COLUMN), ifExists, this.ToCommaSeq(new List<SqlName> { name }, null), dropBehavior);
	}

	protected virtual SqlAlterTableConstraintDefinition CreateAlterTableConstraintDefinition(Token tka, SqlConstraintNameDefinition constraintName, IList<ISqlConstraintCharacteristics> ce)
	{
		// Constraint characteristics are stored as a plain sequence in the order they were parsed.
		return new SqlAlterTableConstraintDefinition(ToAtom<Keyword>(tka, Keyword.ALTER), constraintName, ce.ToSeq());
	}

	protected virtual SqlDropTableConstraintDefinition CreateDropTableConstraintDefinition(Token constraint, SqlName name, SqlDropBehavior dropBehavior)
	{
		// Same one-element sequence as for dropped columns, so constraint drops share the
		// list-shaped node.
		return new SqlDropTableConstraintDefinition(ToAtom<Keyword>(constraint, Keyword.CONSTRAINT), this.ToCommaSeq(new List<SqlName> { name }, null), dropBehavior);
	}

	protected virtual SqlAddSystemTimePeriodColumnList CreateAddSystemTimePeriodColumnList(Token tka, Token tkc, SqlColumnDefinition cd)
	{
		return new SqlAddSystemTimePeriodColumnList(ToAtom<Keyword>(tka, Keyword.ADD), ToAtom<Keyword>(tkc, Keyword.COLUMN), cd);
	}

	protected virtual SqlAddSystemVersioningClause CreateAddSystemVersioningClause(Token tka, Token tks, Token tkv)
	{
		return new SqlAddSystemVersioningClause(ToAtom<Keyword>(tka, Keyword.ADD), ToAtom<Keyword>(tks, Keyword.SYSTEM), ToAtom<Keyword>(tkv, Keyword.VERSIONING));
	}

	protected virtual SqlDropTablePeriodDefinition CreateDropTablePeriodDefinition(SqlPeriodSpecification periodSpecification, SqlDropBehavior dropBehavior)
	{
		return new SqlDropTablePeriodDefinition(periodSpecification, dropBehavior);
	}

	protected virtual SqlDropSystemVersioningClause CreateDropSystemVersioningClause(Token tks, Token tkv, SqlDropBehavior db)
	{
		return new SqlDropSystemVersioningClause(ToAtom<Keyword>(tks, Keyword.SYSTEM), ToAtom<Keyword>(tkv, Keyword.VERSIONING), db);
	}

	protected virtual SqlAlterColumnDefinition CreateAlterColumnDefinition(Token tkal, Token tkc, SqlName tkid, SqlAlterColumnAction aca)
	{
		// The leading token is mapped by ToAlterModifyKeyword rather than a fixed keyword, so the
		// node keeps whichever of the accepted words appeared.
		return new SqlAlterColumnDefinition(ToAlterModifyKeyword(tkal), ToAtom<Keyword>(tkc, Keyword.COLUMN), tkid, aca);
	}

	protected virtual SqlAlterSynonym CreateAlterSynonym(Token alter, Token synonym, SqlName name, ISqlAlterStatementAction action)
	{
		// The synonym name is stored as a reference, since ALTER acts on an existing object.
		return new SqlAlterSynonym(ToAtom<Keyword>(alter, Keyword.ALTER), ToAtom<Keyword>(synonym, Keyword.SYNONYM), ToReferencedName(name), action);
	}

	protected virtual SqlAlterIndex CreateAlterIndex(Token alter, Token index, SqlName name, ISqlAlterStatementAction action)
	{
		// The index name is stored as a reference, as for synonyms.
		return new SqlAlterIndex(ToAtom<Keyword>(alter, Keyword.ALTER), ToAtom<Keyword>(index, Keyword.INDEX), ToReferencedName(name), action);
	}

	protected virtual SqlTableSetColumnDefaultClause CreateTableSetColumnDefaultClause(SqlSetColumnDefaultClause setdefault)
	{
		return new SqlTableSetColumnDefaultClause(setdefault);
	}

	protected virtual SqlSetColumnDefaultClause CreateSetColumnDefaultClause(Token tks, SqlDefaultClause dc)
	{
		return new SqlSetColumnDefaultClause(ToAtom<Keyword>(tks, Keyword.SET), dc);
	}

	protected virtual SqlStructDefinition CreateStructDefinition(Token ltype, IList<SqlStructBody> dataType, IList<Token> commas, Token rtype)
	{
		// The struct field list sits between angle brackets, which are stored as the less-than and
		// greater-than punctuators.
		return new SqlStructDefinition(ToAtom<Punctuator>(ltype, Punctuator.LT), this.ToCommaSeq(dataType, commas), ToAtom<Punctuator>(rtype, Punctuator.GT));
	}

	protected virtual SqlStructBody CreateStructBody(SqlName fieldName, Token colon, SqlDataType dataType, SqlNotNullClause notNull, SqlCommentClause comment)
	{
		// Each struct field is a name, a colon and a type, followed by an optional NOT NULL and an
		// optional comment clause.
		return new SqlStructBody(fieldName, ToAtom<Punctuator>(colon, Punctuator.COLON), dataType, notNull, comment);
	}
}
