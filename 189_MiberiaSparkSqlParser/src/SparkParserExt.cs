/*
 * Builds Spark SQL syntax-tree nodes from raw parser tokens and from sub-nodes the parser has
 * already built, as a partial part of SparkParser. Each factory wraps every token with ToAtom,
 * tagged with the keyword, punctuator or operator expected at that spot. Item lists that come with
 * their separator tokens are paired through ToCommaSeq, and plain lists are turned into sequences
 * with ToSeq before the node constructor is called. The methods keep no state, but several consume
 * nodes made by others: CreateRowFilter feeds CreateDropRowFilter and CreateRowFilterStatement,
 * which feeds CreateSetRowFilter, and CreateMaskClause feeds CreateMaskSet. Most are virtual, so a
 * derived parser can substitute its own node types.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using Miberia.Hv.Sql.Parser;
using Miberia.Spark.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using Operator = Miberia.AnsiSql.AST.Operator;


namespace Miberia.Spark.Sql.Parser;

partial class SparkParser
{
	protected virtual SparkAddPartition CreateAddPartition(Token tkAdd, SqlIfNotExists ifNotExists, IList<SparkPartitionLocation> values)
	{
		// The ADD token becomes an atom tagged Keyword.Add, and the partition/location pairs are
		// turned into a sequence with ToSeq so the node holds a sequence rather than the parser's
		// list.
		return new SparkAddPartition(ToAtom(tkAdd, Keyword.Add), ifNotExists, values.ToSeq());
	}

	protected virtual SparkPartitionLocation CreatePartitionLocation(HvPartitionClause partitionClause, HvLocation location)
	{
		return new SparkPartitionLocation(partitionClause, location);
	}

	protected virtual SparkPartitionSetLocation CreatePartitionSetLocation(HvPartitionClause partition, Token set, HvLocation location)
	{
		return new SparkPartitionSetLocation(partition, ToAtom(set, Keyword.Set), location);
	}

	protected virtual SparkRenamePartition CreateRenamePartition(HvPartitionClause fromPartition, Token rename, Token to, HvPartitionClause toPartition)
	{
		return new SparkRenamePartition(fromPartition, ToAtom(rename, Keyword.Rename), ToAtom(to, Keyword.To), toPartition);
	}

	protected virtual SparkRecoverPartitions CreateRecoverPartitions(Token recover, Token partitions)
	{
		// Recover exists only in the Spark keyword set, so it is fully qualified, while Partitions
		// resolves through the ANSI Keyword alias declared at the top.
		return new SparkRecoverPartitions(ToAtom(recover, Miberia.Spark.Sql.Ast.Keyword.Recover), ToAtom(partitions, Keyword.Partitions));
	}

	protected virtual SparkNoRelyConstraint CreateNoRelyConstraint(Token relyNorly)
	{
		// The base parser's CreateRelyOrNorelyKeyword decides which of the two keywords the token
		// is, so this node only wraps that result.
		return new SparkNoRelyConstraint(base.CreateRelyOrNorelyKeyword(relyNorly));
	}

	protected virtual SparkTimeSeriesColumnItem CreateTimeSeriesColumnItem(SqlName columnName, Token timeseries)
	{
		return new SparkTimeSeriesColumnItem(columnName, ToAtom(timeseries, Miberia.Spark.Sql.Ast.Keyword.Timeseries));
	}

	protected virtual SqlDeferrable CreateDeferrable(Token not, Token initially, Token deferrable)
	{
		// The constructor takes INITIALLY first, then the NOT part built by CreateNotKeyword, then
		// DEFERRABLE, which is a different order from this method's parameters.
		return new SparkInitiallyDeferrable(ToAtom(initially, Keyword.Initially), CreateNotKeyword(not), ToAtom(deferrable, Keyword.Deferrable));
	}

	protected virtual SqlDropColumnDefinition CreateDropColumnDefinition(SqlColumnKeyword kwColumn, SqlIfNotExists ifExists, IList<SqlName> columnNames, IList<Token> commas)
	{
		// ToCommaSeq pairs each column name with the commas between them, and the final
		// constructor slot is always filled with Option.Empty.
		return new SparkDropColumnDefinition(kwColumn, ifExists, ToCommaSeq<SqlName>(columnNames, commas), Option.Empty);
	}

	protected SparkDropAlterTableAction CreateDropAlterTableAction(Token drp, IList<SparkDropAction> actions)
	{
		return new SparkDropAlterTableAction(
			ToAtom(drp, Keyword.Drop),
			actions.ToSeq()
		);
	}

	protected SparkDropPrimaryKey CreateDropPrimaryKey(Token pr, Token ky, SqlIfNotExists ifEx, SqlCascadeRestrictKeyword casOrRes)
	{
		// The IF EXISTS and CASCADE/RESTRICT parts are wrapped with Option.New because the node
		// stores them as options, while PRIMARY and KEY are required atoms.
		return new SparkDropPrimaryKey(
			ToAtom(pr, Keyword.Primary),
			ToAtom(ky, Keyword.Key),
			Option.New(ifEx),
			Option.New(casOrRes)
		);
	}

	protected SparkDropForeignKey CreateDropForeignKey(Token fr, Token ky, SqlIfNotExists ifEx, SqlParenthesizedNameList cols)
	{
		// Unlike the primary-key variant, no cascade/restrict option is taken, and the
		// parenthesized column list is passed as it is.
		return new SparkDropForeignKey(
				ToAtom(fr, Keyword.Foreign),
				ToAtom(ky, Keyword.Key),
				Option.New(ifEx),
				cols
		);
	}

	protected SparkDropConstraint CreateDropConstraint(Token cns, SqlIfNotExists ifEx, SqlName name, SqlCascadeRestrictKeyword casOrRes)
	{
		return new SparkDropConstraint(
			ToAtom(cns, Keyword.Constraint),
			Option.New(ifEx),
			name,
			Option.New(casOrRes)
		);
	}


	protected virtual SparkSetSerde CreateSetSerde(Token set, Token serde, SqlLiteralExpr serdeClassName, SparkWithSerdeProperties withSerdeProperties)
	{
		return new SparkSetSerde(ToAtom(set, Keyword.Set), ToAtom(serde, Miberia.Spark.Sql.Ast.Keyword.Serde), serdeClassName, withSerdeProperties);
	}

	protected virtual SparkWithSerdeProperties CreateWithSerdeProperties(Token with, Token serdeproperties, SqlParenthesizedExpr properties)
	{
		return new SparkWithSerdeProperties(ToAtom(with, Keyword.With), ToAtom(serdeproperties, Miberia.Spark.Sql.Ast.Keyword.Serdeproperties), properties);
	}

	protected virtual SparkRowFilter CreateRowFilter(Token tkRow, Token tkFilter)
	{
		return new SparkRowFilter(ToAtom(tkRow, Keyword.Row), ToAtom(tkFilter, Keyword.Filter));
	}

	protected virtual SparkDropRowFilter CreateDropRowFilter(SparkRowFilter rowFilter)
	{
		// The second constructor slot is always Option.Empty here.
		return new SparkDropRowFilter(rowFilter, Option.Empty);
	}

	protected virtual SparkRowFilterStatement CreateRowFilterStatement(SparkRowFilter rowFilter, SqlName funcName, Token tkOn, Token lpar, IList<SqlName> names, IList<Token> commas, Token rpar)
	{
		// Both parentheses become separate atoms so the node keeps the exact tokens around the
		// comma-separated column names passed to the filter function.
		return new SparkRowFilterStatement(rowFilter, funcName, ToAtom(tkOn, Keyword.On), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(names, commas), ToAtom(rpar, Punctuator.Rpar));
	}

	protected virtual SparkSetRowFilter CreateSetRowFilter(Token tkSet, SparkRowFilterStatement rowFilter)
	{
		return new SparkSetRowFilter(ToAtom(tkSet, Keyword.Set), rowFilter);
	}

	protected virtual SparkMergeUpdateSpecification CreateMergeUpdateSpecification(Token tku, Token tks, Token pointer, IList<SqlExpr>? set, IList<Token>? commas1)
	{
		// When no assignment list was parsed, set is null and an empty comma sequence is built
		// instead, so the node always gets a sequence; for example UPDATE SET * yields zero items.
		// If set is non-null, commas1 is taken to be non-null as well.
		var items = set != null ? ToCommaSeq(set, commas1!) : ToCommaSeq(new List<SqlExpr>(), new List<Token>());
		return new SparkMergeUpdateSpecification(ToAtom(tku, Keyword.Update), ToAtom(tks, Keyword.Set), ToAtom(pointer, Punctuator.Pointer), items);

	}

	protected virtual SparkMergeInsertSpecification CreateMergeInsertSpecification(Token insert, Token pointer)
	{
		// The insert form keeps just the INSERT keyword and the pointer punctuator and takes no
		// item list.
		return new SparkMergeInsertSpecification(ToAtom(insert, Keyword.Insert), ToAtom(pointer, Punctuator.Pointer));

	}

	protected virtual SparkPositionIdentifierFirst CreatePositionIdentifierFirst(Token tkFirst)
	{
		return new SparkPositionIdentifierFirst(ToAtom(tkFirst, Keyword.First));
	}

	protected virtual SparkPositionIdentifierAfter CreatePositionIdentifierAfter(Token tkAfter, SqlName literal)
	{
		return new SparkPositionIdentifierAfter(ToAtom(tkAfter, Keyword.After), literal);
	}
	protected virtual SparkMaskClause CreateMaskClause(Token tkMask, SqlName literal, SparkUsingColumns? usingCols)
	{
		// usingCols may be null and is passed straight through, since the USING COLUMNS part is
		// optional.
		return new SparkMaskClause(ToAtom(tkMask, Miberia.Spark.Sql.Ast.Keyword.Mask), literal, usingCols);
	}

	protected virtual SparkMaskDrop CreateMaskDrop(Token tkDrop, Token tkMask)
	{
		return new SparkMaskDrop(ToAtom(tkDrop, Keyword.Drop), ToAtom(tkMask, Miberia.Spark.Sql.Ast.Keyword.Mask));
	}

	protected virtual SparkMaskSet CreateMaskSet(Token kwSet, SparkMaskClause maskClause)
	{
		return new SparkMaskSet(ToAtom(kwSet, Keyword.Set), maskClause);
	}

	protected virtual SparkSetDropNotNull CreateSetDropNotNull(SparkSetDropKeyword kwSetDrop, SqlNotNullClause notNullClause)
	{
		// The SET/DROP choice is already a keyword node, so this pairs it with the NOT NULL clause
		// without making any atoms.
		return new SparkSetDropNotNull(kwSetDrop, notNullClause);
	}

	protected virtual SparkSyncIdentity CreateSyncIdentity(Token tkSync, Token tkIdentity)
	{
		return new SparkSyncIdentity(ToAtom(tkSync, Miberia.Spark.Sql.Ast.Keyword.Sync), ToAtom(tkIdentity, Miberia.Spark.Sql.Ast.Keyword.Identity));
	}

	protected virtual SparkSetUnsetTags CreateSetUnsetTags(HvSetUnsetKeyword kwSetUnset, Token tkTags, SqlArgumentList arguments)
	{
		// The set/unset keyword node comes from the Hv layer, while TAGS is a Spark keyword.
		return new SparkSetUnsetTags(kwSetUnset, ToAtom(tkTags, Miberia.Spark.Sql.Ast.Keyword.Tags), arguments);
	}

	protected virtual SparkAlterColumnDefinition CreateAlterColumnDefinition(SparkAlterChangeKeyword kwAlterChange, Token tkColumn, SqlName name, SqlAlterColumnAction aca)
	{
		// The column token is tagged Keyword.Column, and the alter/change choice arrives already
		// built as kwAlterChange.
		return new SparkAlterColumnDefinition(kwAlterChange, ToAtom(tkColumn, Keyword.Column), name, aca);
	}

	protected virtual SparkUsingColumns CreateUsingColumns(Token tkUsing, Token tkColumns, Token lp, IList<SqlName> columns, IList<Token> commas, Token rp)
	{
		return new SparkUsingColumns(ToAtom(tkUsing, Keyword.Using), ToAtom(tkColumns, Keyword.Columns),
		ToAtom(lp, Punctuator.Lpar), ToCommaSeq(columns, commas), ToAtom(rp, Punctuator.Rpar));
	}

	protected SqlParameterDeclarationValue CreateParameterDeclarationValue(SqlBaseParameterMode paramMode, SqlName columnName, SqlDataType columnType, SqlDefaultClause defaultClause)
	{
		// The declared return type is the general SqlParameterDeclarationValue, but the object
		// built is the Spark subtype; the method is not virtual, so derived parsers cannot
		// override it.
		return new SparkParameterDeclarationValue(paramMode, columnName, columnType, defaultClause);
	}

	protected virtual SparkReplaceWhereClause CreateReplaceWhereClause(Token replace, SqlWhereClause whereClause)
	{
		// The REPLACE keyword member is written in upper case in the ANSI keyword set.
		return new SparkReplaceWhereClause(ToAtom(replace, Keyword.REPLACE), whereClause);
	}

	protected virtual SparkInsertIntoBody CreateInsertIntoBody(Token overwriteInto, Token table, SqlInsertionTarget insertionTarget, HvPartitionClause partitionClause, SqlByExpr byExpr, SparkReplaceWhereClause replaceWhereClause, SqlInsertIntoValues intoValues)
	{
		// CreateOverwriteIntoKeywordAST turns the OVERWRITE/INTO token into its keyword node, the
		// third constructor slot is always Option.Empty, and the REPLACE WHERE clause comes from
		// CreateReplaceWhereClause.
		return new SparkInsertIntoBody(CreateOverwriteIntoKeywordAST(overwriteInto), ToAtom(table, Keyword.Table),
			Option.Empty, insertionTarget, partitionClause, byExpr, replaceWhereClause, intoValues);
	}

	protected SparkDatabaseProperties CreateDatabaseProperties(Token tkDbProperties, SqlArgumentList args)
	{
		return new SparkDatabaseProperties(ToAtom(tkDbProperties, Miberia.Spark.Sql.Ast.Keyword.DbProperties), args);
	}

	protected virtual SparkWithDatabaseProperties CreateWithDatabaseProperties(Token tkWith, SparkDatabaseProperties dbProperties)
	{
		// The DBPROPERTIES part is expected to come from CreateDatabaseProperties.
		return new SparkWithDatabaseProperties(ToAtom(tkWith, Keyword.With), dbProperties);
	}

	protected virtual SparkCreateDatabaseSchema CreateDatabaseSchema(Token tkCreate, SparkDatabaseSchemaKeyword kwDbSchema, SqlIfNotExists ifExists, SqlName name, IList<ISparkCreateDbSchemaOption> options)
	{
		// The option list holds ISparkCreateDbSchemaOption items of any kind in parse order,
		// turned into a sequence with ToSeq.
		return new SparkCreateDatabaseSchema(ToAtom(tkCreate, Keyword.Create), kwDbSchema, ifExists, name, options.ToSeq());
	}

	protected virtual SparkSetStatement CreateSetStatement(Token set, IList<SparkSetItem> items, IList<Token> commas)
	{
		// Each SET item is paired with the commas between items, so SET a = 1, b = 2 gives two
		// items and one comma.
		return new SparkSetStatement(ToAtom(set, Keyword.Set), ToCommaSeq(items, commas));
	}

	protected virtual SparkLocalVariableSet CreateLocalVariableSet(SqlName name, Token assi, SqlExpr expression)
	{
		// The assignment token is tagged Operator.Assign, which links the variable name to its
		// expression.
		return new SparkLocalVariableSet(name, ToAtom(assi, Operator.Assign), expression);
	}


	protected virtual SparkLocalVariableSetParen CreateLocalVariableSetParen(Token lpar, SqlNameList names, Token rpar, Token assi, Token lpar2, IList<SqlExpr> items, IList<Token> commas, Token rpar2)
	{
		// Two parenthesis pairs are kept apart: the first wraps the target names and the second
		// wraps the values. For (a, b) = (1, 2), names holds a and b, items holds 1 and 2, and
		// commas holds one comma.
		return new SparkLocalVariableSetParen(ToAtom(lpar, Punctuator.Lpar), names, ToAtom(rpar, Punctuator.Rpar), ToAtom(assi, Operator.Assign), ToAtom(lpar2, Punctuator.Lpar), ToCommaSeq<SqlExpr>(items, commas), ToAtom(rpar2, Punctuator.Rpar));
	}

	protected virtual SparkCreateWidget CreateWidget(Token tkCreate, Token tkWidget, Token tkText, SqlName name, SqlDefaultClause defaultClause)
	{
		// CREATE and TEXT come from the ANSI keyword set and WIDGET from the Spark set; the
		// default clause gives the widget's default value.
		return new SparkCreateWidget(ToAtom(tkCreate, Keyword.Create), ToAtom(tkWidget, Miberia.Spark.Sql.Ast.Keyword.Widget), ToAtom(tkText, Keyword.Text), name, defaultClause);
	}

	protected virtual SparkRemoveWidget CreateRemoveWidget(Token tkRemove, Token tkWidget, SqlName name)
	{
		// REMOVE and WIDGET both come from the Spark keyword set, and only the widget name follows
		// them.
		return new SparkRemoveWidget(ToAtom(tkRemove, Miberia.Spark.Sql.Ast.Keyword.Remove), ToAtom(tkWidget, Miberia.Spark.Sql.Ast.Keyword.Widget), name);
	}
}
