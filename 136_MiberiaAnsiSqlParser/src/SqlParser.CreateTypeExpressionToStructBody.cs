/*
 * Factory methods that turn scanned tokens and already-built child nodes into SQL syntax-tree
 * nodes. They cover type tests, collection literals, window frames, session and transaction
 * settings, temporal table periods, ALTER actions and struct types. Each raw token is wrapped by
 * ToAtom, which is told the keyword, punctuator or operator that token is expected to be.
 * Comma-separated lists are passed to ToCommaSeq together with their separator tokens, so the
 * commas stay part of the tree. Two methods pick the node type from a token's numeric kind, and
 * most methods are virtual so a subclass can replace how a node is built.
 */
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
	/// Builds the node for a type test of the form left IS [NOT] OF (types). The optional NOT token
	/// goes through CreateNotKeyword instead of ToAtom, so that helper decides what an absent NOT
	/// becomes.
	/// </summary>
	protected virtual SqlExpr CreateTypeExpression(SqlExpr left, Token isToken, Token not, Token of, SqlTypeList typeList)
	{
		return new SqlTypeExpression(left, ToAtom(isToken, Keyword.Is), CreateNotKeyword(not), ToAtom(of, Keyword.Of), typeList);
	}

	protected virtual SqlTypeList CreateTypeList(Token lpar, IList<SqlTypeListItem> tli, IList<Token> comma, Token rpar)
	{
		// Both parentheses are kept as atoms. The type items and their comma tokens are handed to
		// ToCommaSeq together, so the separators are kept alongside the items.
		return new SqlTypeList(ToAtom(lpar, Punctuator.Lpar), this.ToCommaSeq(tli, comma), ToAtom(rpar, Punctuator.Rpar));
	}

	protected virtual SqlTypeListItem CreateTypeListItem(Token tkonly, SqlName tn)
	{
		// The ONLY token is wrapped as Keyword.Only and stored next to the type name. The parser
		// passes whatever token it matched there.
		return new SqlTypeListItem(ToAtom(tkonly, Keyword.Only), tn);
	}

	protected virtual SqlWithinGroup CreateWithinGroup(Token within, Token group, Token lpar, SqlOrderBy orderBy, Token rpar)
	{
		// Keeps every token of the clause, from WITHIN and GROUP through both parentheses, around
		// the ORDER BY node, so the node can reproduce the source text.
		return new SqlWithinGroup(ToAtom(within, Keyword.Within), ToAtom(group, Keyword.Group), ToAtom(lpar, Punctuator.Lpar), orderBy, ToAtom(rpar, Punctuator.Rpar));
	}

	protected virtual SqlFilterClause CreateFilter(Token filter, Token lpar, SqlWhereClause where, Token rpar)
	{
		return new SqlFilterClause(ToAtom(filter, Keyword.Filter), ToAtom(lpar, Punctuator.Lpar), where, ToAtom(rpar, Punctuator.Rpar));
	}

	protected virtual SqlExprCollate CreateExprCollate(SqlExpr expr, SqlCollate collate)
	{
		return new SqlExprCollate(expr, collate);
	}

	protected virtual SqlExprByQuery CreateExprByQuery(Token startTk, SqlSubQuery subquery)
	{
		// The leading token is mapped by ToByQueryKeyword, not by a fixed Keyword, so the same
		// node type serves whichever starting keyword that helper accepts.
		return new SqlExprByQuery(ToByQueryKeyword(startTk), subquery);
	}

	protected virtual SqlExplicitCast CreateExplicitCast(SqlExpr expression, Token doubleColon, SqlDataType type)
	{
		// Builds the postfix cast expression::type, storing the double-colon token as
		// Operator.DoubleColon between the operand and the target type.
		return new SqlExplicitCast(expression, ToAtom(doubleColon, Operator.DoubleColon), type);
	}

	protected virtual SqlNextValueExpr CreateNextValueForExpr(Token next, Token value, Token _for, SqlName name)
	{
		// The sequence name goes through ToReferencedName, so it is recorded as a reference to an
		// existing object and not as a new declaration.
		return new SqlNextValueExpr(ToAtom(next, Keyword.Next), ToAtom(value, Keyword.Value), ToAtom(_for, Keyword.For), ToReferencedName(name));
	}

	protected virtual SqlExpr CreateColletionExpression(Token tk, SqlLbOrLbT tkleft, IList<SqlExpr> expr, IList<Token> c, SqlRbOrRbT tkright)
	{
		// Tokens of kind 27 are sent to CreateArrayExpression. A subclass that overrides that
		// method therefore also changes this path.
		if (tk.kind == 27)
		{
			return CreateArrayExpression(tk, tkleft, expr, c, tkright);
		}
		// Every kind other than 27 falls through to a multiset. The token is then wrapped as
		// Keyword.Multiset without any further check.
		return new SqlMultiSetExpression(ToAtom(tk, Keyword.Multiset), tkleft, this.ToCommaSeq(expr, c), tkright);
	}

	protected virtual SqlExpr CreateArrayExpression(Token tk, SqlLbOrLbT tkleft, IList<SqlExpr> expr, IList<Token> c, SqlRbOrRbT tkright)
	{
		return new SqlArrayExpression(ToAtom(tk, Keyword.Array), tkleft, this.ToCommaSeq(expr, c), tkright);
	}

	protected virtual SqlExpr CreateBracketArrayExpression(SqlLbOrLbT tkleft, IList<SqlExpr> expr, IList<Token> c, SqlRbOrRbT tkright)
	{
		// A bracket-only array literal has no leading keyword, so default fills the keyword slot.
		// The same SqlArrayExpression type as the keyword form is reused.
		return new SqlArrayExpression(default, tkleft, this.ToCommaSeq(expr, c), tkright);
	}

	protected virtual SqlCollate CreateCollate(Token collate, SqlName name)
	{
		return new SqlCollate(ToAtom(collate, Keyword.Collate), name);
	}

	protected virtual SqlWindowPartitionColumnReference CreateWindowPartitionColumnReference(SqlExpr member, SqlCollate collate)
	{
		// Pairs a partition expression with its optional COLLATE node and adds no tokens of its
		// own.
		return new SqlWindowPartitionColumnReference(member, collate);
	}

	protected virtual SqlWindowCurrentRow CreateCurrentRow(Token current, Token row)
	{
		return new SqlWindowCurrentRow(ToAtom(current, Keyword.Current), ToAtom(row, Keyword.Row));
	}

	protected virtual SqlWindowFrameExclusion CreateExcludeCurrentRow(Token exclude, Token current, Token row)
	{
		// Each frame-exclusion variant gets its own node type, and every word of the clause is
		// kept as its own atom. The same holds for the three exclusion methods that follow.
		return new SqlWindowFrameExcludeCurrentRow(ToAtom(exclude, Keyword.Exclude), ToAtom(current, Keyword.Current), ToAtom(row, Keyword.Row));
	}

	protected virtual SqlWindowFrameExcludeGroup CreateExcludeGroup(Token exclude, Token group)
	{
		return new SqlWindowFrameExcludeGroup(ToAtom(exclude, Keyword.Exclude), ToAtom(group, Keyword.Group));
	}

	protected virtual SqlWindowFrameExcludeTies CreateExcludeTies(Token exclude, Token ties)
	{
		return new SqlWindowFrameExcludeTies(ToAtom(exclude, Keyword.Exclude), ToAtom(ties, Keyword.Ties));
	}

	protected virtual SqlWindowFrameExcludeNoOthers CreateExcludeNoOthers(Token exclude, Token no, Token others)
	{
		return new SqlWindowFrameExcludeNoOthers(ToAtom(exclude, Keyword.Exclude), ToAtom(no, Keyword.No), ToAtom(others, Keyword.Others));
	}

	protected virtual SqlNullTreatment CreateNullTreatment(Token token, Token nulls)
	{
		// Kind 457 yields a respect-nulls node. Any other kind yields an ignore-nulls node whose
		// first token is wrapped as Keyword.Ignore.
		if (token.kind == 457)
		{
			return new SqlRespectNulls(ToAtom(token, Keyword.Respect), ToAtom(nulls, Keyword.Nulls));
		}
		return new SqlIgnoreNulls(ToAtom(token, Keyword.Ignore), ToAtom(nulls, Keyword.Nulls));
	}

	/// <summary>
	/// Returns the abstract type, but the object it builds is always the concrete SqlSetSession
	/// that the next method expects.
	/// </summary>
	protected SqlSetSessionAbstract CreateSetSession(Token set, Token session)
	{
		return new SqlSetSession(ToAtom(set, Keyword.Set), ToAtom(session, Keyword.Session));
	}

	protected SqlSetSessionCharacteristics CreateSetSessionCharacteristicsStatement(SqlSetSessionAbstract setSession, Token characteristics, Token aas, IList<SqlSessionCharacteristic> sessionCharacteristics, IList<Token> commas)
	{
		// The cast requires setSession to be a SqlSetSession at run time. Any other subtype passed
		// here would throw InvalidCastException.
		return new SqlSetSessionCharacteristics((SqlSetSession)setSession, ToAtom(characteristics, Keyword.Characteristics), ToAtom(aas, Keyword.Aas), this.ToCommaSeq(sessionCharacteristics, commas));
	}

	protected SqlSessionTransactionCharacteristics CreateSessionTransactionCharacteristics(Token transaction, IList<SqlTransactionMode> sessionCharacteristics, IList<Token> commas)
	{
		// The transaction modes and their commas become one comma sequence behind the TRANSACTION
		// keyword.
		return new SqlSessionTransactionCharacteristics(ToAtom(transaction, Keyword.Transaction), this.ToCommaSeq(sessionCharacteristics, commas));
	}

	protected SqlTransactionMode CreateTransactionModeDiagnosticSize(Token diagnostics, Token size, SqlSimpleValueSpecification simpleValueSpecification)
	{
		// The size value is kept as a simple value specification node, so it can be either a
		// literal or a reference, depending on what the parser built.
		return new SqlTransactionModeDiagnosticsSize(ToAtom(diagnostics, Keyword.Diagnostics), ToAtom(size, Keyword.Size), simpleValueSpecification);
	}

	protected SqlTransactionMode CreateTransactionModeAccessReadOnly(Token read, Token only)
	{
		return new SqlTransactionModeAccessReadOnly(ToAtom(read, Keyword.Read), ToAtom(only, Keyword.Only));
	}

	protected SqlTransactionMode CreateTransactionModeAccessReadWrite(Token read, Token write)
	{
		return new SqlTransactionModeAccessReadWrite(ToAtom(read, Keyword.Read), ToAtom(write, Keyword.Write));
	}

	protected SqlTransactionMode CreateTransactionModeIsolationLevel(Token isolation, Token level, SqlIsolationLevel levelOfIsolation)
	{
		// Wraps the ISOLATION and LEVEL keywords around an isolation-level node built by one of
		// the four methods below.
		return new SqlTransactionModeIsolationLevel(ToAtom(isolation, Keyword.Isolation), ToAtom(level, Keyword.Level), levelOfIsolation);
	}

	protected SqlIsolationLevel CreateIsolationLevelReadUncommitted(Token read, Token uncommitted)
	{
		return new SqlIsolationLevelReadUncommitted(ToAtom(read, Keyword.Read), ToAtom(uncommitted, Keyword.Uncommitted));
	}

	protected SqlIsolationLevel CreateIsolationLevelReadCommitted(Token read, Token committed)
	{
		return new SqlIsolationLevelReadCommitted(ToAtom(read, Keyword.Read), ToAtom(committed, Keyword.Committed));
	}

	protected SqlIsolationLevel CreateIsolationLevelRepeatableRead(Token repeatable, Token read)
	{
		return new SqlIsolationLevelRepeatableRead(ToAtom(repeatable, Keyword.Repeatable), ToAtom(read, Keyword.Read));
	}

	protected SqlIsolationLevel CreateIsolationLevelSerializable(Token serializable)
	{
		return new SqlIsolationLevelSerializable(ToAtom(serializable, Keyword.Serializable));
	}

	protected virtual SqlExpr CreateDeferenceExpr(SqlExpr l, Token op, SqlExpr r)
	{
		// Builds a binary dereference node from the left operand, the operator token and the right
		// operand, in that order.
		return new SqlDeference(l, ToAtom(op, Operator.Deference), r);
	}

	protected virtual SqlExpr CreateArrayAggFunction(Token tkar, Token lpar, SqlExpr expr, SqlOrderBy ob, Token rpar)
	{
		// The ORDER BY node sits inside the parentheses, after the aggregated expression, in the
		// same order as the source.
		return new SqlArrayAgg(ToAtom(tkar, Keyword.Array_Agg), ToAtom(lpar, Punctuator.Lpar), expr, ob, ToAtom(rpar, Punctuator.Rpar));
	}

	protected virtual SqlTablePeriodDefinition CreateTablePeriodDefinition(SqlPeriodSpecification ps, SqlArgumentList be, IList<SqlAddSystemTimePeriodColumnList> pcl)
	{
		// The period-column list is converted with ToSeq, which takes no separator tokens. These
		// items therefore carry no commas.
		return new SqlTablePeriodDefinition(ps, be, pcl.ToSeq());
	}

	protected virtual SqlPeriodSpecification CreatePeriodSpecification(Token tkp, Token tkf, SqlName tk)
	{
		// Forwards straight to CreatePeriodIdentifier, so overriding that method also changes what
		// this one returns.
		return CreatePeriodIdentifier(tkp, tkf, tk);
	}

	protected virtual SqlPeriodSpecification CreatePeriodSystemTime(Token tkp, Token tkf, Token tk)
	{
		// The system-time form keeps its third token as Keyword.SystemTime. The identifier form
		// below stores a name node in that place instead.
		return new SqlPeriodSystemTime(ToAtom(tkp, Keyword.Period), ToAtom(tkf, Keyword.For), ToAtom(tk, Keyword.SystemTime));
	}

	protected virtual SqlPeriodSpecification CreatePeriodIdentifier(Token tkp, Token tkf, SqlName tk)
	{
		return new SqlPeriodIdentifier(ToAtom(tkp, Keyword.Period), ToAtom(tkf, Keyword.For), tk);
	}

	protected SqlColumnKeyword ToColumnKeyword(Token keyword)
	{
		// A null token yields null, so callers can pass an optional column keyword without
		// checking it first.
		if (keyword != null)
		{
			// The name of the ColumnKeywords type is passed to the mapper along with the token.
			// The mapper then resolves the keyword as a ColumnKeywords value, and
			// CreateAtomMetadata supplies the token's metadata by reference.
			string kinfo = typeof(ColumnKeywords).Name;
			return new SqlColumnKeyword(keyword.val, mapper.GetKeyword<ColumnKeywords>(keyword, kinfo), ref CreateAtomMetadata(keyword));
		}
		return null;
	}

	protected virtual SqlDropColumnDefinition CreateDropColumnDefinition(Token column, SqlIfNotExists ifExists, SqlName name, SqlDropBehavior dropBehavior)
	{
		// The single column name is put into a one-element list with null for the commas. This
		// lets the node store a comma sequence with no separators.
		return new SqlDropColumnDefinition(ToAtom(column, Keyword.Column), ifExists, this.ToCommaSeq(new List<SqlName> { name }, null), dropBehavior);
	}

	protected virtual SqlAlterTableConstraintDefinition CreateAlterTableConstraintDefinition(Token tka, SqlConstraintNameDefinition constraintName, IList<ISqlConstraintCharacteristics> ce)
	{
		return new SqlAlterTableConstraintDefinition(ToAtom(tka, Keyword.Alter), constraintName, ce.ToSeq());
	}

	protected virtual SqlDropTableConstraintDefinition CreateDropTableConstraintDefinition(Token constraint, SqlName name, SqlDropBehavior dropBehavior)
	{
		// Uses the same one-element, no-comma sequence as the drop-column method above. A single
		// constraint name thus fits a node that holds a name sequence.
		return new SqlDropTableConstraintDefinition(ToAtom(constraint, Keyword.Constraint), this.ToCommaSeq(new List<SqlName> { name }, null), dropBehavior);
	}

	protected virtual SqlAddSystemTimePeriodColumnList CreateAddSystemTimePeriodColumnList(Token tka, Token tkc, SqlColumnDefinition cd)
	{
		return new SqlAddSystemTimePeriodColumnList(ToAtom(tka, Keyword.Add), ToAtom(tkc, Keyword.Column), cd);
	}

	protected virtual SqlAddSystemVersioningClause CreateAddSystemVersioningClause(Token tka, Token tks, Token tkv)
	{
		return new SqlAddSystemVersioningClause(ToAtom(tka, Keyword.Add), ToAtom(tks, Keyword.System), ToAtom(tkv, Keyword.Versioning));
	}

	protected virtual SqlDropTablePeriodDefinition CreateDropTablePeriodDefinition(SqlPeriodSpecification periodSpecification, SqlDropBehavior dropBehavior)
	{
		return new SqlDropTablePeriodDefinition(periodSpecification, dropBehavior);
	}

	protected virtual SqlDropSystemVersioningClause CreateDropSystemVersioningClause(Token tks, Token tkv, SqlDropBehavior db)
	{
		return new SqlDropSystemVersioningClause(ToAtom(tks, Keyword.System), ToAtom(tkv, Keyword.Versioning), db);
	}

	protected virtual SqlAlterColumnDefinition CreateAlterColumnDefinition(Token tkal, Token tkc, SqlName tkid, SqlAlterColumnAction aca)
	{
		// The first token goes through ToAlterModifyKeyword instead of a fixed Keyword, so the
		// keyword it records is chosen by that helper.
		return new SqlAlterColumnDefinition(ToAlterModifyKeyword(tkal), ToAtom(tkc, Keyword.Column), tkid, aca);
	}

	protected virtual SqlAlterSynonym CreateAlterSynonym(Token alter, Token synonym, SqlName name, ISqlAlterStatementAction action)
	{
		// The synonym name is stored as a reference to an existing object. The action node is
		// passed through as it was built.
		return new SqlAlterSynonym(ToAtom(alter, Keyword.Alter), ToAtom(synonym, Keyword.Synonym), ToReferencedName(name), action);
	}

	protected virtual SqlAlterIndex CreateAlterIndex(Token alter, Token index, SqlName name, ISqlAlterStatementAction action)
	{
		// Follows the same pattern as the synonym method: the index name is a reference and the
		// action is passed through unchanged.
		return new SqlAlterIndex(ToAtom(alter, Keyword.Alter), ToAtom(index, Keyword.Index), ToReferencedName(name), action);
	}

	protected virtual SqlTableSetColumnDefaultClause CreateTableSetColumnDefaultClause(SqlSetColumnDefaultClause setdefault)
	{
		return new SqlTableSetColumnDefaultClause(setdefault);
	}

	protected virtual SqlSetColumnDefaultClause CreateSetColumnDefaultClause(Token tks, SqlDefaultClause dc)
	{
		return new SqlSetColumnDefaultClause(ToAtom(tks, Keyword.Set), dc);
	}

	protected virtual SqlStructDefinition CreateStructDefinition(Token ltype, IList<SqlStructBody> dataType, IList<Token> commas, Token rtype)
	{
		// The struct's field list is delimited by the Ltype and Rtype punctuators, not by
		// parentheses. The fields and their commas form one comma sequence.
		return new SqlStructDefinition(ToAtom(ltype, Punctuator.Ltype), this.ToCommaSeq(dataType, commas), ToAtom(rtype, Punctuator.Rtype));
	}

	protected virtual SqlStructBody CreateStructBody(SqlName fieldName, Token colon, SqlDataType dataType, SqlNotNullClause notNull, SqlCommentClause comment)
	{
		// Each field keeps its name, colon token and data type. Its NOT NULL and comment clause
		// nodes are stored as they were passed.
		return new SqlStructBody(fieldName, ToAtom(colon, Punctuator.Colon), dataType, notNull, comment);
	}
}
