/*
 * Builds Oracle SQL syntax-tree nodes through paired factory methods. Each public method takes the
 * meaningful parts of a clause and creates the fixed keyword, punctuator and operator tokens
 * itself, giving every token it creates the same comments value. It then hands the parts, in the
 * order the node's constructor expects, to an internal Create method that only calls that
 * constructor. Null sequences become the matching Empty sequence and optional nodes are wrapped
 * with Option.New. A nullable bool decides whether an optional keyword is present, with null
 * falling back to a per-method default-value field. For the sequence-shaped nodes, an empty input
 * takes a constructor overload that receives a default LocationInfo by ref.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
		/// <summary>
		/// Receives every token ready-made, with the optional element and type keywords already
		/// wrapped as Options, and forwards them unchanged in the same order; no public builder
		/// creates tokens for it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraIsOfType CreateIsOfType(Option<SqlKeyword> element, SqlKeyword @is, SqlKeyword of, Option<SqlKeyword> type, SqlPunctuator lpar, SqlKeyword only, SqlDataType dataType, SqlPunctuator rpar)
		{
			return new OraIsOfType(element, @is, of, type, lpar, only, dataType, rpar);
		}
		/// <summary>
		/// A null argument for either sequence becomes the matching Empty sequence, so
		/// CreateLabeledStat never receives null; calling it with no arguments yields a node with
		/// no labels and no statements.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraLabeledStat LabeledStat(Sequence<SqlLabelTagged> labels = null, Sequence<ISqlStatement> statement = null)
		{
			return CreateLabeledStat(labels == null ? Sequence<SqlLabelTagged>.Empty : labels, statement == null ? Sequence<ISqlStatement>.Empty : statement);
		}
		[ExcludeFromCodeCoverage]
		internal OraLabeledStat CreateLabeledStat(Sequence<SqlLabelTagged> labels, Sequence<ISqlStatement> statement)
		{
			// Only when both labels and statements are empty does the node get the by-ref overload
			// with a default location; one label and zero statements still goes through the
			// two-argument constructor.
			if (labels.IsEmpty && statement.IsEmpty)
			{
				LocationInfo locationInfo;
				locationInfo = default(LocationInfo);
				return new OraLabeledStat(labels, statement, ref locationInfo);
			}
			return new OraLabeledStat(labels, statement);
		}
		/// <summary>
		/// The LIBRARY keyword comes from Instance.Keyword, which yields an OraKeyword as
		/// CreateLibraryClause requires, and carries the caller's comments ahead of the name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraLibraryClause LibraryClause(SqlName name, Comments comments = default)
		{
			return CreateLibraryClause(Instance.Keyword(Ast.Keyword.Library, comments), name);
		}
		[ExcludeFromCodeCoverage]
		internal OraLibraryClause CreateLibraryClause(OraKeyword library, SqlName name)
		{
			return new OraLibraryClause(library, name);
		}
		/// <summary>
		/// EXCLUSIVE is the only token in this clause, so the comments attach to it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraLockExclusiveClause LockExclusiveClause(Comments comments = default)
		{
			return CreateLockExclusiveClause(Instance.Keyword(Ast.Keyword.Exclusive, comments));
		}
		[ExcludeFromCodeCoverage]
		internal OraLockExclusiveClause CreateLockExclusiveClause(OraKeyword exclusive)
		{
			return new OraLockExclusiveClause(exclusive);
		}
		/// <summary>
		/// ROW comes from the ANSI SQL keyword set through SqlEmit.Instance, so it is a SqlKeyword
		/// rather than an OraKeyword, which matches CreateLockRowClause's parameter type; the lock
		/// mode keyword is required here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraLockRowClause LockRowClause(OraLockModeKeyword lockModeKeyword, Comments comments = default)
		{
			return CreateLockRowClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments), lockModeKeyword);
		}
		[ExcludeFromCodeCoverage]
		internal OraLockRowClause CreateLockRowClause(SqlKeyword row, OraLockModeKeyword lockModeKeyword)
		{
			return new OraLockRowClause(row, lockModeKeyword);
		}
		/// <summary>
		/// exclusive controls whether an EXCLUSIVE keyword exists: true adds it, false gives
		/// Option.Empty, and null defers to lockShareClauseExclusiveDefaultValue. For example,
		/// LockShareClause(mode, true) yields SHARE, mode, EXCLUSIVE, with the same comments on
		/// both created keywords. lockModeKeyword is wrapped with Option.New as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraLockShareClause LockShareClause(OraLockModeKeyword lockModeKeyword = null, bool? exclusive = default, Comments comments = default)
		{
			return CreateLockShareClause(Instance.Keyword(Ast.Keyword.Share, comments), Option.New(lockModeKeyword), (exclusive ?? lockShareClauseExclusiveDefaultValue) ? (Option<OraKeyword>)Instance.Keyword(Ast.Keyword.Exclusive, comments) : Option<OraKeyword>.Empty);
		}
		[ExcludeFromCodeCoverage]
		internal OraLockShareClause CreateLockShareClause(OraKeyword share, Option<OraLockModeKeyword> lockModeKeyword, Option<OraKeyword> exclusive)
		{
			return new OraLockShareClause(share, lockModeKeyword, exclusive);
		}
		/// <summary>
		/// LOCK comes from the Oracle keyword set and TABLE from the ANSI set, both carrying the
		/// same comments. A null table-name list becomes an empty comma-separated sequence. The
		/// constructor receives the names before inMode, the reverse of the public parameter order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraLockTable LockTable(OraLockTableInMode inMode, Sequence<OraLockTableName, SqlComma> lockTableName = null, Comments comments = default)
		{
			return CreateLockTable(Instance.Keyword(Ast.Keyword.Lock, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), lockTableName == null ? Sequence<OraLockTableName, SqlComma>.Empty : lockTableName, inMode);
		}
		[ExcludeFromCodeCoverage]
		internal OraLockTable CreateLockTable(OraKeyword @lock, SqlKeyword table, Sequence<OraLockTableName, SqlComma> lockTableName, OraLockTableInMode inMode)
		{
			return new OraLockTable(@lock, table, lockTableName, inMode);
		}
		/// <summary>
		/// Places the lock mode clause between the IN and MODE keywords; the trailing wait option
		/// is optional and wrapped with Option.New.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraLockTableInMode LockTableInMode(IOraLockModeClause lockModeClause, OraNowaitOrWaitOrSkipLocked nowaitOrWait = null, Comments comments = default)
		{
			return CreateLockTableInMode(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments), lockModeClause, Instance.Keyword(Ast.Keyword.Mode, comments), Option.New(nowaitOrWait));
		}
		[ExcludeFromCodeCoverage]
		internal OraLockTableInMode CreateLockTableInMode(SqlKeyword @in, IOraLockModeClause lockModeClause, OraKeyword mode, Option<OraNowaitOrWaitOrSkipLocked> nowaitOrWait)
		{
			return new OraLockTableInMode(@in, lockModeClause, mode, nowaitOrWait);
		}
		/// <summary>
		/// Creates no tokens, so it takes no comments; the partition or database-link suffix is
		/// optional.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraLockTableName LockTableName(SqlName name, OraArrobaDblinkOrPartition partitionOrDblink = null)
		{
			return CreateLockTableName(name, Option.New(partitionOrDblink));
		}
		[ExcludeFromCodeCoverage]
		internal OraLockTableName CreateLockTableName(SqlName name, Option<OraArrobaDblinkOrPartition> partitionOrDblink)
		{
			return new OraLockTableName(name, partitionOrDblink);
		}
		/// <summary>
		/// Required parts come first in the public signature, but CreateMergeStatement receives
		/// them in clause order: MERGE, optional INTO, target, optional partition clause, optional
		/// alias, USING, source, ON, condition, match operations, optional error logging. into null
		/// falls back to mergeStatementIntoDefaultValue. All four created keywords share the
		/// comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraMergeStatement MergeStatement(SqlMergeTarget target, SqlMergeUsing mergeUsing, SqlExpr searchCondition, bool? into = default, OraPartitionExtensionClause partitionClause = null, SqlAsCorrelationName asCorrelationName = null, Sequence<ISqlMergeMatchOperation> mergeOperation = null, OraErrorLoggingClause errorLogging = null, Comments comments = default)
		{
			return CreateMergeStatement(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Merge, comments), (into ?? mergeStatementIntoDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into, comments) : Option<SqlKeyword>.Empty, target, Option.New(partitionClause), Option.New(asCorrelationName), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), mergeUsing, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), searchCondition, mergeOperation == null ? Sequence<ISqlMergeMatchOperation>.Empty : mergeOperation, Option.New(errorLogging));
		}
		[ExcludeFromCodeCoverage]
		internal OraMergeStatement CreateMergeStatement(SqlKeyword merge, Option<SqlKeyword> into, SqlMergeTarget target, Option<OraPartitionExtensionClause> partitionClause, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation, Option<OraErrorLoggingClause> errorLogging)
		{
			return new OraMergeStatement(merge, into, target, partitionClause, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation, errorLogging);
		}
		/// <summary>
		/// UPDATE and SET are always created and a null set list becomes empty. DELETE is present
		/// only when delete, or mergeUpdateSpecificationDeleteDefaultValue when delete is null, is
		/// true. The delete WHERE clause is wrapped on its own, independently of that flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraMergeUpdateSpecification MergeUpdateSpecification(Sequence<SqlExpr, SqlComma> setClauseList = null, SqlWhereClause whereClause = null, bool? delete = default, SqlWhereClause deleteWhereClause = null, Comments comments = default)
		{
			return CreateMergeUpdateSpecification(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Update, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), setClauseList == null ? Sequence<SqlExpr, SqlComma>.Empty : setClauseList, Option.New(whereClause), (delete ?? mergeUpdateSpecificationDeleteDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Delete, comments) : Option<SqlKeyword>.Empty, Option.New(deleteWhereClause));
		}
		[ExcludeFromCodeCoverage]
		internal OraMergeUpdateSpecification CreateMergeUpdateSpecification(SqlKeyword update, SqlKeyword @set, Sequence<SqlExpr, SqlComma> setClauseList, Option<SqlWhereClause> whereClause, Option<SqlKeyword> delete, Option<SqlWhereClause> deleteWhereClause)
		{
			return new OraMergeUpdateSpecification(update, @set, setClauseList, whereClause, delete, deleteWhereClause);
		}
		/// <summary>
		/// The NAME keyword is taken from the ANSI set and precedes nameValue.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraNameClause NameClause(SqlName nameValue, Comments comments = default)
		{
			return CreateNameClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Name, comments), nameValue);
		}
		[ExcludeFromCodeCoverage]
		internal OraNameClause CreateNameClause(SqlKeyword name, SqlName nameValue)
		{
			return new OraNameClause(name, nameValue);
		}
		/// <summary>
		/// Pairs the Oracle EDITION keyword with the edition name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraNamedEdition NamedEdition(SqlName name, Comments comments = default)
		{
			return CreateNamedEdition(Instance.Keyword(Ast.Keyword.Edition, comments), name);
		}
		[ExcludeFromCodeCoverage]
		internal OraNamedEdition CreateNamedEdition(OraKeyword edition, SqlName name)
		{
			return new OraNamedEdition(edition, name);
		}
		/// <summary>
		/// Wraps only the name and creates no tokens, so there is no comments parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraNameReturnType NameReturnType(SqlName name)
		{
			return CreateNameReturnType(name);
		}
		[ExcludeFromCodeCoverage]
		internal OraNameReturnType CreateNameReturnType(SqlName name)
		{
			return new OraNameReturnType(name);
		}
		/// <summary>
		/// FORCE is always created, and NO is placed before it only when no, or
		/// noForceNoDefaultValue when no is null, is true. For example, NoForce(true) gives NO
		/// FORCE and NoForce(false) gives FORCE.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraNoForce NoForce(bool? no = default, Comments comments = default)
		{
			return CreateNoForce((no ?? noForceNoDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Force, comments));
		}
		[ExcludeFromCodeCoverage]
		internal OraNoForce CreateNoForce(Option<SqlKeyword> no, SqlKeyword force)
		{
			return new OraNoForce(no, force);
		}
		/// <summary>
		/// The caller picks exactly one of the three alternatives inside the Choice; both methods
		/// pass it through untouched.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraNowaitOrWaitOrSkipLocked NowaitOrWaitOrSkipLocked(Choice<OraKeyword, OraWait, OraSkipLocked> item)
		{
			return CreateNowaitOrWaitOrSkipLocked(item);
		}
		[ExcludeFromCodeCoverage]
		internal OraNowaitOrWaitOrSkipLocked CreateNowaitOrWaitOrSkipLocked(Choice<OraKeyword, OraWait, OraSkipLocked> item)
		{
			return new OraNowaitOrWaitOrSkipLocked(item);
		}
		/// <summary>
		/// NULL comes from the ANSI set and EDITION from the Oracle set, so the constructor takes
		/// one SqlKeyword and one OraKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraNullEdition NullEdition(Comments comments = default)
		{
			return CreateNullEdition(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments), Instance.Keyword(Ast.Keyword.Edition, comments));
		}
		[ExcludeFromCodeCoverage]
		internal OraNullEdition CreateNullEdition(SqlKeyword @null, OraKeyword edition)
		{
			return new OraNullEdition(@null, edition);
		}
		/// <summary>
		/// Wraps the literal as PARAMETERS ( literal ), creating three tokens that each carry the
		/// same comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraODCIParameters ODCIParameters(SqlLiteral oDCIParameters, Comments comments = default)
		{
			return CreateODCIParameters(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Parameters, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), oDCIParameters, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
		}
		[ExcludeFromCodeCoverage]
		internal OraODCIParameters CreateODCIParameters(SqlKeyword parameters, SqlPunctuator lpar, SqlLiteral oDCIParameters, SqlPunctuator rpar)
		{
			return new OraODCIParameters(parameters, lpar, oDCIParameters, rpar);
		}
		/// <summary>
		/// Creates the two ANSI keywords ON and NULL with no other content.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraOnNull OnNull(Comments comments = default)
		{
			return CreateOnNull(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments));
		}
		[ExcludeFromCodeCoverage]
		internal OraOnNull CreateOnNull(SqlKeyword on, SqlKeyword @null)
		{
			return new OraOnNull(on, @null);
		}
		/// <summary>
		/// OPAQUE is an Oracle keyword while TYPE comes from the ANSI set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraOpaqueType OpaqueType(Comments comments = default)
		{
			return CreateOpaqueType(Instance.Keyword(Ast.Keyword.Opaque, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments));
		}
		[ExcludeFromCodeCoverage]
		internal OraOpaqueType CreateOpaqueType(OraKeyword opaque, SqlKeyword type)
		{
			return new OraOpaqueType(opaque, type);
		}
		/// <summary>
		/// A null literal list becomes an empty sequence, so the result is still a pair of
		/// parentheses with nothing between them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraParenthesizedLiteralList ParenthesizedLiteralList(Sequence<SqlLiteral, SqlComma> literalList = null, Comments comments = default)
		{
			return CreateParenthesizedLiteralList(SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), literalList == null ? Sequence<SqlLiteral, SqlComma>.Empty : literalList, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
		}
		[ExcludeFromCodeCoverage]
		internal OraParenthesizedLiteralList CreateParenthesizedLiteralList(SqlPunctuator lpar, Sequence<SqlLiteral, SqlComma> literalList, SqlPunctuator rpar)
		{
			return new OraParenthesizedLiteralList(lpar, literalList, rpar);
		}
		/// <summary>
		/// Surrounds a single name with left and right parenthesis punctuators that share the
		/// comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraParenthesizedName ParenthesizedName(SqlName name, Comments comments = default)
		{
			return CreateParenthesizedName(SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), name, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
		}
		[ExcludeFromCodeCoverage]
		internal OraParenthesizedName CreateParenthesizedName(SqlPunctuator lpar, SqlName name, SqlPunctuator rpar)
		{
			return new OraParenthesizedName(lpar, name, rpar);
		}
		/// <summary>
		/// Builds the parenthesized plus sign from Lpar, the Plus operator and Rpar; it is the only
		/// builder here that creates an operator token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraParenthesizedPlus ParenthesizedPlus(Comments comments = default)
		{
			return CreateParenthesizedPlus(SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Plus, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
		}
		[ExcludeFromCodeCoverage]
		internal OraParenthesizedPlus CreateParenthesizedPlus(SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar)
		{
			return new OraParenthesizedPlus(lpar, plus, rpar);
		}
		/// <summary>
		/// Places the Oracle INDEXING keyword before the caller's partial-or-full keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPartialIndexClause PartialIndexClause(OraPartialOrFullKeyword partialOrFull, Comments comments = default)
		{
			return CreatePartialIndexClause(Instance.Keyword(Ast.Keyword.Indexing, comments), partialOrFull);
		}
		[ExcludeFromCodeCoverage]
		internal OraPartialIndexClause CreatePartialIndexClause(OraKeyword indexing, OraPartialOrFullKeyword partialOrFull)
		{
			return new OraPartialIndexClause(indexing, partialOrFull);
		}
		/// <summary>
		/// Creates the PARTITION keyword and follows it with the partition name; the ODCI
		/// parameters are optional and wrapped with Option.New.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPartitionODCIParameters PartitionODCIParameters(SqlName partitionName, OraODCIParameters oDCIParameters = null, Comments comments = default)
		{
			return CreatePartitionODCIParameters(Instance.Keyword(Ast.Keyword.Partition, comments), partitionName, Option.New(oDCIParameters));
		}
		[ExcludeFromCodeCoverage]
		internal OraPartitionODCIParameters CreatePartitionODCIParameters(OraKeyword partition, SqlName partitionName, Option<OraODCIParameters> oDCIParameters)
		{
			return new OraPartitionODCIParameters(partition, partitionName, oDCIParameters);
		}
		/// <summary>
		/// A null argument becomes an empty comma-separated sequence before delegating.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPartitionODCIParametersSeq PartitionODCIParametersSeq(Sequence<OraPartitionODCIParameters, SqlComma> partitionODCIParametersSeq = null)
		{
			return CreatePartitionODCIParametersSeq(partitionODCIParametersSeq == null ? Sequence<OraPartitionODCIParameters, SqlComma>.Empty : partitionODCIParametersSeq);
		}
		[ExcludeFromCodeCoverage]
		internal OraPartitionODCIParametersSeq CreatePartitionODCIParametersSeq(Sequence<OraPartitionODCIParameters, SqlComma> partitionODCIParametersSeq)
		{
			// An empty sequence takes the overload with a default LocationInfo passed by ref; any
			// non-empty one goes through the one-argument constructor.
			if (partitionODCIParametersSeq.IsEmpty && partitionODCIParametersSeq.IsEmpty)
			{
				LocationInfo locationInfo;
				locationInfo = default(LocationInfo);
				return new OraPartitionODCIParametersSeq(partitionODCIParametersSeq, ref locationInfo);
			}
			return new OraPartitionODCIParametersSeq(partitionODCIParametersSeq);
		}
		/// <summary>
		/// Mirrors PartitionODCIParameters, except that the optional part after PARTITION and the
		/// name is an XML index parameter clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPartitionXMLIndexParametersClause PartitionXMLIndexParametersClause(SqlName partitionName, OraXMLIndexParameterClause xMLIndexParametersClause = null, Comments comments = default)
		{
			return CreatePartitionXMLIndexParametersClause(Instance.Keyword(Ast.Keyword.Partition, comments), partitionName, Option.New(xMLIndexParametersClause));
		}
		[ExcludeFromCodeCoverage]
		internal OraPartitionXMLIndexParametersClause CreatePartitionXMLIndexParametersClause(OraKeyword partition, SqlName partitionName, Option<OraXMLIndexParameterClause> xMLIndexParametersClause)
		{
			return new OraPartitionXMLIndexParametersClause(partition, partitionName, xMLIndexParametersClause);
		}
		/// <summary>
		/// Replaces a null argument with an empty sequence, so the Create method always receives a
		/// sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPartitionXMLIndexParametersClauseSeq PartitionXMLIndexParametersClauseSeq(Sequence<OraPartitionXMLIndexParametersClause, SqlComma> partitionXMLIndexParametersClause = null)
		{
			return CreatePartitionXMLIndexParametersClauseSeq(partitionXMLIndexParametersClause == null ? Sequence<OraPartitionXMLIndexParametersClause, SqlComma>.Empty : partitionXMLIndexParametersClause);
		}
		[ExcludeFromCodeCoverage]
		internal OraPartitionXMLIndexParametersClauseSeq CreatePartitionXMLIndexParametersClauseSeq(Sequence<OraPartitionXMLIndexParametersClause, SqlComma> partitionXMLIndexParametersClause)
		{
			// As with the ODCI sequence, an empty input builds the node with a default location
			// passed by ref, and a non-empty one uses the single-argument constructor.
			if (partitionXMLIndexParametersClause.IsEmpty && partitionXMLIndexParametersClause.IsEmpty)
			{
				LocationInfo locationInfo;
				locationInfo = default(LocationInfo);
				return new OraPartitionXMLIndexParametersClauseSeq(partitionXMLIndexParametersClause, ref locationInfo);
			}
			return new OraPartitionXMLIndexParametersClauseSeq(partitionXMLIndexParametersClause);
		}
	}
}
