using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.AST.Details;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using Miberia.Hv.Sql.Parser;
using Miberia.Spark.Sql.Ast;
using SqlScanner = Miberia.Spark.Sql.Scanner.SparkScanner;


namespace Miberia.Spark.Sql.Parser;

partial class SparkParser
{
	/// <summary>
	/// Each partition in ADD PARTITION may have its own location, kept in source order.
	/// </summary>
	protected virtual SparkAddPartition CreateAddPartition(Token tkAdd, SqlIfNotExists ifNotExists, IList<SparkPartitionLocation> values)
	{
		return new SparkAddPartition(ToAtom(tkAdd, Keyword.ADD), ifNotExists, values.ToSeq());
	}

	protected virtual SparkPartitionLocation CreatePartitionLocation(HvPartitionClause partitionClause, HvLocation location)
	{
		return new SparkPartitionLocation(partitionClause, location);
	}

	protected virtual SparkPartitionSetLocation CreatePartitionSetLocation(HvPartitionClause partition, Token set, HvLocation location)
	{
		return new SparkPartitionSetLocation(partition, ToAtom(set, Keyword.SET), location);
	}

	protected virtual SparkRenamePartition CreateRenamePartition(HvPartitionClause fromPartition, Token rename, Token to, HvPartitionClause toPartition)
	{
		return new SparkRenamePartition(fromPartition, ToAtom(rename, Keyword.RENAME), ToAtom(to, Keyword.TO), toPartition);
	}

	protected virtual SparkRecoverPartitions CreateRecoverPartitions(Token recover, Token partitions)
	{
		return new SparkRecoverPartitions(ToAtom(recover, SparkKeyword.RECOVER), ToAtom(partitions, Keyword.PARTITIONS));
	}

	/// <summary>
	/// The RELY or NORELY token is mapped by the base parser, which decides which of the two
	/// keywords it is.
	/// </summary>
	protected virtual SparkNoRelyConstraint CreateNoRelyConstraint(Token relyNorly)
	{
		return new SparkNoRelyConstraint(base.CreateRelyOrNorelyKeyword(relyNorly));
	}

	protected virtual SparkTimeSeriesColumnItem CreateTimeSeriesColumnItem(SqlName columnName, Token timeseries)
	{
		return new SparkTimeSeriesColumnItem(columnName, ToAtom(timeseries, SparkKeyword.TIMESERIES));
	}

	/// <summary>
	/// NOT is optional and is built by the shared helper, so the node holds INITIALLY, then NOT,
	/// then DEFERRABLE regardless of source order.
	/// </summary>
	protected virtual SqlDeferrable CreateDeferrable(Token not, Token initially, Token deferrable)
	{
		return new SparkInitiallyDeferrable(ToAtom(initially, Keyword.INITIALLY), CreateNotKeyword(not), ToAtom(deferrable, Keyword.DEFERRABLE));
	}

	/// <summary>
	/// The trailing option is always empty here, so Spark column drops never carry the extra part
	/// the node allows.
	/// </summary>
	protected virtual SqlDropColumnDefinition CreateDropColumnDefinition(SqlColumnKeyword kwColumn, SqlIfNotExists ifExists, IList<SqlName> columnNames, IList<Token> commas)
	{
		return new SparkDropColumnDefinition(kwColumn, ifExists, ToCommaSeq<SqlName>(columnNames, commas), Option.Empty);
	}

	protected SparkDropAlterTableAction CreateDropAlterTableAction(Token drp, IList<SparkDropAction> actions)
	{
		return new SparkDropAlterTableAction(
			ToAtom(drp, Keyword.DROP),
			actions.ToSeq()
		);
	}

	/// <summary>
	/// The IF EXISTS and CASCADE/RESTRICT parts are optional in the syntax, so they are wrapped
	/// with Option.New and may arrive null from the grammar.
	/// </summary>
	protected SparkDropPrimaryKey CreateDropPrimaryKey(Token pr, Token ky, SqlIfNotExists ifEx, SqlCascadeRestrictKeyword casOrRes)
	{
		return new SparkDropPrimaryKey(
			ToAtom(pr, Keyword.PRIMARY),
			ToAtom(ky, Keyword.KEY),
			Option.New(ifEx),
			Option.New(casOrRes)
		);
	}

	/// <summary>
	/// Unlike the primary-key drop, a foreign-key drop takes no CASCADE/RESTRICT part but carries
	/// the parenthesized column list as is.
	/// </summary>
	protected SparkDropForeignKey CreateDropForeignKey(Token fr, Token ky, SqlIfNotExists ifEx, SqlParenthesizedNameList cols)
	{
		return new SparkDropForeignKey(
				ToAtom(fr, Keyword.FOREIGN),
				ToAtom(ky, Keyword.KEY),
				Option.New(ifEx),
				cols
		);
	}

	/// <summary>
	/// The constraint name is required, while IF EXISTS and CASCADE/RESTRICT are optional and
	/// wrapped as options.
	/// </summary>
	protected SparkDropConstraint CreateDropConstraint(Token cns, SqlIfNotExists ifEx, SqlName name, SqlCascadeRestrictKeyword casOrRes)
	{
		return new SparkDropConstraint(
			ToAtom(cns, Keyword.CONSTRAINT),
			Option.New(ifEx),
			name,
			Option.New(casOrRes)
		);
	}


	protected virtual SparkSetSerde CreateSetSerde(Token set, Token serde, SqlLiteralExpr serdeClassName, SparkWithSerdeProperties withSerdeProperties)
	{
		return new SparkSetSerde(ToAtom(set, Keyword.SET), ToAtom(serde, SparkKeyword.SERDE), serdeClassName, withSerdeProperties);
	}

	protected virtual SparkWithSerdeProperties CreateWithSerdeProperties(Token with, Token serdeproperties, SqlParenthesizedExpr properties)
	{
		return new SparkWithSerdeProperties(ToAtom(with, Keyword.WITH), ToAtom(serdeproperties, SparkKeyword.SERDEPROPERTIES), properties);
	}

	protected virtual SparkRowFilter CreateRowFilter(Token tkRow, Token tkFilter)
	{
		return new SparkRowFilter(ToAtom(tkRow, Keyword.ROW), ToAtom(tkFilter, Keyword.FILTER));
	}

	/// <summary>
	/// The drop node's second part is always empty when built from the parser.
	/// </summary>
	protected virtual SparkDropRowFilter CreateDropRowFilter(SparkRowFilter rowFilter)
	{
		return new SparkDropRowFilter(rowFilter, Option.Empty);
	}

	/// <summary>
	/// Builds ROW FILTER func ON (col, ...); the column list keeps its commas so the output can be
	/// printed back exactly.
	/// </summary>
	protected virtual SparkRowFilterStatement CreateRowFilterStatement(SparkRowFilter rowFilter, SqlName funcName, Token tkOn, Token lpar, IList<SqlName> names, IList<Token> commas, Token rpar)
	{
		return new SparkRowFilterStatement(rowFilter, funcName, ToAtom(tkOn, Keyword.ON), ToAtom(lpar, Punctuator.LEFT_PAREN), ToCommaSeq(names, commas), ToAtom(rpar, Punctuator.RIGHT_PAREN));
	}

	protected virtual SparkSetRowFilter CreateSetRowFilter(Token tkSet, SparkRowFilterStatement rowFilter)
	{
		return new SparkSetRowFilter(ToAtom(tkSet, Keyword.SET), rowFilter);
	}

	/// <summary>
	/// When set is null the update carries an empty comma sequence, so SET with no assignments
	/// still builds a node; commas1 is assumed non-null whenever set is non-null.
	/// </summary>
	protected virtual SparkMergeUpdateSpecification CreateMergeUpdateSpecification(Token tku, Token tks, Token pointer, IList<SqlExpr>? set, IList<Token>? commas1)
	{
		// Each separator in commas1 sits between two items of set, so for three assignments the
		// parser is expected to pass two commas.
		var items = set != null ? ToCommaSeq(set, commas1!) : ToCommaSeq(new List<SqlExpr>(), new List<Token>());
		return new SparkMergeUpdateSpecification(ToAtom(tku, Keyword.UPDATE), ToAtom(tks, Keyword.SET), ToAtom(pointer, Punctuator.DOT), items);

	}

	protected virtual SparkMergeInsertSpecification CreateMergeInsertSpecification(Token insert, Token pointer)
	{
		return new SparkMergeInsertSpecification(ToAtom(insert, Keyword.INSERT), ToAtom(pointer, Punctuator.DOT));

	}

	protected virtual SparkPositionIdentifierFirst CreatePositionIdentifierFirst(Token tkFirst)
	{
		return new SparkPositionIdentifierFirst(ToAtom(tkFirst, Keyword.FIRST));
	}

	protected virtual SparkPositionIdentifierAfter CreatePositionIdentifierAfter(Token tkAfter, SqlName literal)
	{
		return new SparkPositionIdentifierAfter(ToAtom(tkAfter, Keyword.AFTER), literal);
	}
	/// <summary>
	/// The USING COLUMNS part is optional and is passed through as null when absent.
	/// </summary>
	protected virtual SparkMaskClause CreateMaskClause(Token tkMask, SqlName literal, SparkUsingColumns? usingCols)
	{
		return new SparkMaskClause(ToAtom(tkMask, SparkKeyword.MASK), literal, usingCols);
	}

	protected virtual SparkMaskDrop CreateMaskDrop(Token tkDrop, Token tkMask)
	{
		return new SparkMaskDrop(ToAtom(tkDrop, Keyword.DROP), ToAtom(tkMask, SparkKeyword.MASK));
	}

	protected virtual SparkMaskSet CreateMaskSet(Token kwSet, SparkMaskClause maskClause)
	{
		return new SparkMaskSet(ToAtom(kwSet, Keyword.SET), maskClause);
	}

	protected virtual SparkSetDropNotNull CreateSetDropNotNull(SparkSetDropKeyword kwSetDrop, SqlNotNullClause notNullClause)
	{
		return new SparkSetDropNotNull(kwSetDrop, notNullClause);
	}

	protected virtual SparkSyncIdentity CreateSyncIdentity(Token tkSync, Token tkIdentity)
	{
		return new SparkSyncIdentity(ToAtom(tkSync, SparkKeyword.SYNC), ToAtom(tkIdentity, SparkKeyword.IDENTITY));
	}

	protected virtual SparkSetUnsetTags CreateSetUnsetTags(HvSetUnsetKeyword kwSetUnset, Token tkTags, SqlArgumentList arguments)
	{
		return new SparkSetUnsetTags(kwSetUnset, ToAtom(tkTags, SparkKeyword.TAGS), arguments);
	}

	protected virtual SparkAlterColumnDefinition CreateAlterColumnDefinition(SparkAlterChangeKeyword kwAlterChange, Token tkColumn, SqlName name, SqlAlterColumnAction aca)
	{
		return new SparkAlterColumnDefinition(kwAlterChange, ToAtom(tkColumn, Keyword.COLUMN), name, aca);
	}

	protected virtual SparkUsingColumns CreateUsingColumns(Token tkUsing, Token tkColumns, Token lp, IList<SqlName> columns, IList<Token> commas, Token rp)
	{
		return new SparkUsingColumns(ToAtom(tkUsing, Keyword.USING), ToAtom(tkColumns, Keyword.COLUMNS),
		ToAtom(lp, Punctuator.LEFT_PAREN), ToCommaSeq(columns, commas), ToAtom(rp, Punctuator.RIGHT_PAREN));
	}

	/// <summary>
	/// The parameter mode and default clause come from the shared grammar and are passed through
	/// unchanged.
	/// </summary>
	protected SqlParameterDeclarationValue CreateParameterDeclarationValue(SqlBaseParameterMode paramMode, SqlName columnName, SqlDataType columnType, SqlDefaultClause defaultClause)
	{
		return new SparkParameterDeclarationValue(paramMode, columnName, columnType, defaultClause);
	}

	protected virtual SparkReplaceWhereClause CreateReplaceWhereClause(Token replace, SqlWhereClause whereClause)
	{
		return new SparkReplaceWhereClause(ToAtom(replace, Keyword.REPLACE), whereClause);
	}

	/// <summary>
	/// The overwrite/into token is turned into its keyword node by the shared helper, and the slot
	/// after TABLE is always left empty.
	/// </summary>
	protected virtual SparkInsertIntoBody CreateInsertIntoBody(Token overwriteInto, Token table, SqlInsertionTarget insertionTarget, HvPartitionClause partitionClause, SqlByExpr byExpr, SparkReplaceWhereClause replaceWhereClause, SqlInsertIntoValues intoValues)
	{
		return new SparkInsertIntoBody(CreateOverwriteIntoKeywordAST(overwriteInto), ToAtom(table, Keyword.TABLE),
			Option.Empty, insertionTarget, partitionClause, byExpr, replaceWhereClause, intoValues);
	}

	protected SparkDatabaseProperties CreateDatabaseProperties(Token tkDbProperties, SqlArgumentList args)
	{
		return new SparkDatabaseProperties(ToAtom(tkDbProperties, SparkKeyword.DBPROPERTIES), args);
	}

	protected virtual SparkWithDatabaseProperties CreateWithDatabaseProperties(Token tkWith, SparkDatabaseProperties dbProperties)
	{
		return new SparkWithDatabaseProperties(ToAtom(tkWith, Keyword.WITH), dbProperties);
	}

	/// <summary>
	/// Options keep the order in which they were parsed.
	/// </summary>
	protected virtual SparkCreateDatabaseSchema CreateDatabaseSchema(Token tkCreate, SparkDatabaseSchemaKeyword kwDbSchema, SqlIfNotExists ifExists, SqlName name, IList<ISparkCreateDbSchemaOption> options)
	{
		return new SparkCreateDatabaseSchema(ToAtom(tkCreate, Keyword.CREATE), kwDbSchema, ifExists, name, options.ToSeq());
	}

	/// <summary>
	/// A SET statement may list several items separated by commas, kept in source order.
	/// </summary>
	protected virtual SparkSetStatement CreateSetStatement(Token set, IList<SparkSetItem> items, IList<Token> commas)
	{
		return new SparkSetStatement(ToAtom(set, Keyword.SET), ToCommaSeq(items, commas));
	}

	/// <summary>
	/// The assignment token is stored as the assignment operator, not as an equality comparison.
	/// </summary>
	protected virtual SparkLocalVariableSet CreateLocalVariableSet(SqlName name, Token assi, SqlExpr expression)
	{
		return new SparkLocalVariableSet(name, ToAtom(assi, Operator.ASSIGNMENT), expression);
	}


	/// <summary>
	/// Handles the form (a, b) = (x, y); names and values are separate lists, and the counts are
	/// not checked against each other here.
	/// </summary>
	protected virtual SparkLocalVariableSetParen CreateLocalVariableSetParen(Token lpar, SqlNameList names, Token rpar, Token assi, Token lpar2, IList<SqlExpr> items, IList<Token> commas, Token rpar2)
	{
		return new SparkLocalVariableSetParen(ToAtom(lpar, Punctuator.LEFT_PAREN), names, ToAtom(rpar, Punctuator.RIGHT_PAREN), ToAtom(assi, Operator.ASSIGNMENT), ToAtom(lpar2, Punctuator.LEFT_PAREN), ToCommaSeq<SqlExpr>(items, commas), ToAtom(rpar2, Punctuator.RIGHT_PAREN));
	}

	/// <summary>
	/// Only text widgets are built here, so the TEXT keyword is required.
	/// </summary>
	protected virtual SparkCreateWidget CreateWidget(Token tkCreate, Token tkWidget, Token tkText, SqlName name, SqlDefaultClause defaultClause)
	{
		return new SparkCreateWidget(ToAtom(tkCreate, Keyword.CREATE), ToAtom(tkWidget, SparkKeyword.WIDGET), ToAtom(tkText, Keyword.TEXT), name, defaultClause);
	}

	protected virtual SparkRemoveWidget CreateRemoveWidget(Token tkRemove, Token tkWidget, SqlName name)
	{
		return new SparkRemoveWidget(ToAtom(tkRemove, SparkKeyword.REMOVE), ToAtom(tkWidget, SparkKeyword.WIDGET), name);
	}
}
