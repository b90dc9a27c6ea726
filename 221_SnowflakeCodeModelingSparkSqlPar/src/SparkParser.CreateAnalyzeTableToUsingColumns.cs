/*
 * Factory methods for a Spark SQL parser that turn Coco tokens and already-built subnodes into
 * Spark AST nodes. Keyword and punctuation tokens become atoms through ToAtom, tagged with the
 * kind they must be; some kinds come from the ANSI Keyword enum and some from the Spark one.
 * Separated lists are merged with their comma tokens through ToCommaSeq, unseparated lists go
 * through ToSeq, and optional parts are wrapped in Option. Composite nodes are built bottom-up: a
 * location, row filter or using-columns node must be created first and then passed into the method
 * for the enclosing clause. Many methods are virtual so a derived parser can change how a node is
 * built.
 */
using System.Collections.Generic;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Snowflake.CodeModeling.Spark.Sql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.Parser {
    public partial class SparkParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Wraps the ANALYZE and TABLE tokens as atoms and stores them with the table name, the
        /// partition clause and the compute-statistics node that the caller has already built.
        /// </summary>
        protected virtual SparkAnalyzeTable CreateAnalyzeTable(Zenletia.Parsers.Coco.Token tkanalyze, Zenletia.Parsers.Coco.Token tktable, Miberia.AnsiSql.AST.SqlName name, Snowflake.CodeModeling.Spark.Sql.AST.SparkPartitionClause partitionClause, Snowflake.CodeModeling.Spark.Sql.AST.SparkComputeStatistics computeStatistics)
        {
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkAnalyzeTable(ToAtom(tkanalyze, Miberia.AnsiSql.AST.Keyword.Analyze), ToAtom(tktable, Miberia.AnsiSql.AST.Keyword.Table), name, partitionClause, computeStatistics);
        }
        /// <summary>
        /// Builds the LOCATION node that CreatePartitionLocation and CreateSetLocation take as an
        /// argument, so it must be created before either of them. The path is kept as a literal
        /// expression.
        /// </summary>
        protected Snowflake.CodeModeling.Spark.Sql.AST.SparkLocation CreateLocation(Zenletia.Parsers.Coco.Token tkLocation, Miberia.AnsiSql.AST.SqlLiteralExpr path)
        {
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkLocation(ToAtom(tkLocation, Miberia.AnsiSql.AST.Keyword.Location), path);
        }
        /// <summary>
        /// Turns an optional SHALLOW/DEEP token into a keyword node. The enum value is resolved
        /// through the mapper, while the token's own text is stored alongside it.
        /// </summary>
        protected SparkShallowDeepKeyword ToShallowDeepKeyword(Zenletia.Parsers.Coco.Token keyword)
        {
            AtomMetadata cloneClauseMetadata;
            if (keyword != null)
            {
                // typeof(...).Name gives the simple type name with no namespace, and this is the
                // lookup key passed to the mapper with the token.
                var mappeableType = typeof(Snowflake.CodeModeling.Spark.Sql.AST.SparkShallowDeepKeywords).Name;
                // CreateAtomMetadata is passed with ref, so it has to return by reference for this
                // call to compile. The node takes the token's position metadata directly.
                return new SparkShallowDeepKeyword(keyword.val, mapper.GetKeyword<SparkShallowDeepKeywords>(keyword, mappeableType), ref CreateAtomMetadata(keyword));
            }
            // With no SHALLOW/DEEP token the result is null, and that null reaches
            // CreateCloneClause as kwClause.
            return null;
        }
        /// <summary>
        /// The clone clause combines the already-resolved SHALLOW/DEEP keyword (which may be null),
        /// the CLONE atom and the source table name.
        /// </summary>
        protected SparkTableCloneClause CreateCloneClause(SparkShallowDeepKeyword kwClause, Token tkClone, SqlName sourceTable)
        {
            return new SparkTableCloneClause(kwClause, ToAtom(tkClone, Miberia.AnsiSql.AST.Keyword.Clone),sourceTable);
        }

        /// <summary>
        /// The declared return type is the ANSI insert body, but a Spark node is built so the
        /// OVERWRITE and TABLE atoms can be kept. Callers that use the base type get the Spark
        /// shape.
        /// </summary>
        protected virtual SqlInsertStatementBody CreateInsertStatementBody(Token overWrite, SqlName nameTargetTable, Token table, SqlName nameSourceTable)
        {
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkInsertStatementBody(ToAtom(overWrite, Miberia.AnsiSql.AST.Keyword.Overwrite), nameTargetTable, ToAtom(table, Miberia.AnsiSql.AST.Keyword.Table), nameSourceTable);
        }
        /// <summary>
        /// Shared helper behind the three binary-expression factories below. The operator node
        /// keeps the token text, the enum value chosen by the caller and the token's metadata, and
        /// it sits between the two operands.
        /// </summary>
        protected SparkExpr CreateBinaryExpr(SqlExpr left, Token op, SqlExpr right, BinaryOperator binaryOperator)
        {
            var oper = new SparkBinaryOperator(op.val,binaryOperator, ref CreateAtomMetadata(op));
            return new SparkBinaryExpr(left, oper, right);
        }
        /// <summary>
        /// The operator enum is fixed at RLike regardless of the token text. For example, any token
        /// passed here yields a SparkBinaryExpr with BinaryOperator.RLike, while op.val still holds
        /// its spelling.
        /// </summary>
        protected SparkExpr CreateDoubleBinaryExpr(SqlExpr left, Zenletia.Parsers.Coco.Token op, SqlExpr right)
        {
            return CreateBinaryExpr(left, op, right, BinaryOperator.RLike);
        }
        /// <summary>
        /// Like CreateDoubleBinaryExpr, but the enum value is fixed at BinaryOperator.regexp,
        /// whatever op.val holds.
        /// </summary>
        protected SparkExpr CreateTripleBinaryExpr(SqlExpr left, Zenletia.Parsers.Coco.Token op, SqlExpr right)
        {
            return CreateBinaryExpr(left, op, right, BinaryOperator.regexp);
        }
        protected SparkExpr CreateBinaryExpression(SqlExpr left, Zenletia.Parsers.Coco.Token op, SqlExpr right)
        {
            // The operator enum is resolved from the token through the mapper, and the node is
            // built with that value.
            var binaryOperator = mapper.GetKeyword<BinaryOperator>(op, typeof(BinaryOperator).Name);
            // The original operator spelling survives in op.val, so output can still print the
            // token as written.
            return CreateBinaryExpr(left, op, right, binaryOperator);
        }
        /// <summary>
        /// Integer division gets its own node type, SparkIntegerDivision, and its own operator
        /// class, SparkOperator with Operator.IntegerDivision, rather than going through
        /// CreateBinaryExpr. The result is typed as the base SqlExpr.
        /// </summary>
        protected Miberia.AnsiSql.AST.SqlExpr CreateIntegerDivision(Miberia.AnsiSql.AST.SqlExpr left, Zenletia.Parsers.Coco.Token oper, Miberia.AnsiSql.AST.SqlExpr right)
        {
            var op = new Snowflake.CodeModeling.Spark.Sql.AST.SparkOperator(oper.val, Snowflake.CodeModeling.Spark.Sql.AST.Operator.IntegerDivision, ref CreateAtomMetadata(oper));
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkIntegerDivision(left, op, right);
        }
        /// <summary>
        /// The if-exists argument is typed SqlIfNotExists and is passed on as is. The partition
        /// clauses and their comma tokens are merged into one comma sequence, and the PURGE token
        /// becomes an atom.
        /// </summary>
        protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkDropPartition CreateDropPartition(Miberia.AnsiSql.AST.SqlIfNotExists ifExists, System.Collections.Generic.IList<Snowflake.CodeModeling.Spark.Sql.AST.SparkPartitionClause> values, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas0, Zenletia.Parsers.Coco.Token tkPurge)
        {
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkDropPartition(ifExists, ToCommaSeq<Snowflake.CodeModeling.Spark.Sql.AST.SparkPartitionClause>(values, commas0), ToAtom(tkPurge, Miberia.AnsiSql.AST.Keyword.Purge));
        }
        protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkAddPartition CreateAddPartition(Zenletia.Parsers.Coco.Token tkAdd, Miberia.AnsiSql.AST.SqlIfNotExists ifNotExists, System.Collections.Generic.IList<Snowflake.CodeModeling.Spark.Sql.AST.SparkPartitionLocation> values)
        {
            // Partition locations are converted with ToSeq and no separator tokens, so this node
            // keeps no commas between its items.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkAddPartition(ToAtom(tkAdd, Miberia.AnsiSql.AST.Keyword.Add), ifNotExists, values.ToSeq());
        }
        /// <summary>
        /// Pairs a partition clause with a LOCATION node that CreateLocation has already built.
        /// </summary>
        protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkPartitionLocation CreatePartitionLocation(Snowflake.CodeModeling.Spark.Sql.AST.SparkPartitionClause partitionClause, Snowflake.CodeModeling.Spark.Sql.AST.SparkLocation location)
        {
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkPartitionLocation(partitionClause, location);
        }
        protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkPartitionSetLocation CreatePartitionSetLocation(Snowflake.CodeModeling.Spark.Sql.AST.SparkPartitionClause partition, Zenletia.Parsers.Coco.Token set, Snowflake.CodeModeling.Spark.Sql.AST.SparkLocation location)
        {
            // Stored in source order: the partition clause, then the SET atom, then the location.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkPartitionSetLocation(partition, ToAtom(set, Miberia.AnsiSql.AST.Keyword.Set), location);
        }
        protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkRenamePartition CreateRenamePartition(Snowflake.CodeModeling.Spark.Sql.AST.SparkPartitionClause fromPartition, Zenletia.Parsers.Coco.Token rename, Zenletia.Parsers.Coco.Token to, Snowflake.CodeModeling.Spark.Sql.AST.SparkPartitionClause toPartition)
        {
            // Keeps both partition clauses in order, with the RENAME and TO atoms between them, so
            // output can rebuild the text as written.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkRenamePartition(fromPartition, ToAtom(rename, Miberia.AnsiSql.AST.Keyword.Rename), ToAtom(to, Miberia.AnsiSql.AST.Keyword.To), toPartition);
        }
        protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkSetLocation CreateSetLocation(Zenletia.Parsers.Coco.Token set, Snowflake.CodeModeling.Spark.Sql.AST.SparkLocation location)
        {
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkSetLocation(ToAtom(set, Miberia.AnsiSql.AST.Keyword.Set), location);
        }
        protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkRecoverPartitions CreateRecoverPartitions(Zenletia.Parsers.Coco.Token recover, Zenletia.Parsers.Coco.Token partitions)
        {
            // RECOVER is tagged with the Spark Keyword enum and PARTITIONS with the ANSI one,
            // because each keyword is defined in a different enum.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkRecoverPartitions(ToAtom(recover, Snowflake.CodeModeling.Spark.Sql.AST.Keyword.Recover), ToAtom(partitions, Miberia.AnsiSql.AST.Keyword.Partitions));
        }
        protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkNoRelyConstraint CreateNoRelyConstraint(Zenletia.Parsers.Coco.Token relyNorly)
        {
            // The RELY or NORELY token is turned into a keyword node by CreateRelyOrNorelyKeyword,
            // and that node is the only thing the constraint holds.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkNoRelyConstraint(CreateRelyOrNorelyKeyword(relyNorly));
        }
        protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkTimeSeriesColumnItem CreateTimeSeriesColumnItem(Miberia.AnsiSql.AST.SqlName columnName, Zenletia.Parsers.Coco.Token timeseries)
        {
            // TIMESERIES is a Spark keyword, so it is tagged from the Spark Keyword enum.
            return new SparkTimeSeriesColumnItem(columnName, ToAtom(timeseries, Snowflake.CodeModeling.Spark.Sql.AST.Keyword.Timeseries));
        }
        protected virtual Miberia.AnsiSql.AST.SqlDeferrable CreateDeferrable(Zenletia.Parsers.Coco.Token not, Zenletia.Parsers.Coco.Token initially, Zenletia.Parsers.Coco.Token deferrable)
        {
            // The constructor's argument order differs from the parameter order. INITIALLY goes
            // first, then the NOT keyword node, then DEFERRABLE, so the not and initially
            // arguments are swapped relative to the signature.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkInitiallyDeferrable(ToAtom(initially, Miberia.AnsiSql.AST.Keyword.Initially), CreateNotKeyword(not), ToAtom(deferrable, Miberia.AnsiSql.AST.Keyword.Deferrable));
        }
        protected virtual Miberia.AnsiSql.AST.SqlDropColumnDefinition CreateDropColumnDefinition(Miberia.AnsiSql.AST.SqlColumnKeyword kwColumn, Miberia.AnsiSql.AST.SqlIfNotExists ifExists, System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlName> columnNames, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas)
        {
            // The if-exists part is wrapped in an Option only when it is non-null, and
            // Option.Empty is used otherwise. The trailing argument is always Option.Empty here,
            // so this factory never fills it.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkDropColumnDefinition(kwColumn, (ifExists!=null)? new Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists>(ifExists) : Zenletia.Common.AST.Option.Empty, ToCommaSeq<Miberia.AnsiSql.AST.SqlName>(columnNames, commas), Zenletia.Common.AST.Option.Empty);
        }
        protected SparkDropAlterTableAction CreateDropAlterTableAction(Zenletia.Parsers.Coco.Token drp, IList<SparkDropAction> actions)
        {
            // Collects the individual drop actions under a single DROP atom, with no separators
            // between them.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkDropAlterTableAction(ToAtom(drp, Miberia.AnsiSql.AST.Keyword.Drop), actions.ToSeq());
        }
        protected SparkDropPrimaryKey CreateDropPrimaryKey(Token pr, Token ky, SqlIfNotExists ifEx, SqlCascadeRestrictKeyword casOrRes)
        {
            // IF EXISTS and CASCADE/RESTRICT are both optional and are wrapped with Option.New,
            // while PRIMARY and KEY are required atoms.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkDropPrimaryKey(ToAtom(pr, Miberia.AnsiSql.AST.Keyword.Primary), ToAtom(ky, Miberia.AnsiSql.AST.Keyword.Key), Option.New(ifEx),Option.New(casOrRes));
        }
        protected SparkDropForeignKey CreateDropForeignKey(Token fr, Token ky, SqlIfNotExists ifEx, SqlParenthesizedNameList cols)
        {
            // The column list arrives already parenthesized, so only the FOREIGN and KEY tokens
            // and the optional IF EXISTS are wrapped here.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkDropForeignKey(ToAtom(fr, Miberia.AnsiSql.AST.Keyword.Foreign), ToAtom(ky, Miberia.AnsiSql.AST.Keyword.Key), Option.New(ifEx), cols);
        }
        protected SparkDropConstraint CreateDropConstraint(Token cns, SqlIfNotExists ifEx, SqlName name, SqlCascadeRestrictKeyword casOrRes)
        {
            // The constraint name is required; IF EXISTS and CASCADE/RESTRICT are optional and
            // wrapped with Option.New.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkDropConstraint(ToAtom(cns, Miberia.AnsiSql.AST.Keyword.Constraint), Option.New(ifEx), name, Option.New(casOrRes));
        }
        protected virtual SparkSetSerde CreateSetSerde(Token set, Token serde, SqlLiteralExpr serdeClassName, SparkWithSerdeProperties withSerdeProperties)
        {
            // SERDE is tagged from the Spark Keyword enum and SET from the ANSI one. The
            // properties clause is a node that CreateWithSerdeProperties has already built.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkSetSerde(ToAtom(set, Miberia.AnsiSql.AST.Keyword.Set), ToAtom(serde, Snowflake.CodeModeling.Spark.Sql.AST.Keyword.Serde), serdeClassName, withSerdeProperties);
        }
        protected virtual SparkWithSerdeProperties CreateWithSerdeProperties(Token with, Token serdeproperties, SqlParenthesizedExpr properties)
        {
            // The property list is kept as one parenthesized expression and is not split into
            // key/value pairs.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkWithSerdeProperties(ToAtom(with, Miberia.AnsiSql.AST.Keyword.With), ToAtom(serdeproperties, Snowflake.CodeModeling.Spark.Sql.AST.Keyword.Serdeproperties), properties);
        }
        protected virtual SparkRowFilter CreateRowFilter(Token tkRow, Token tkFilter)
        {
            // ROW FILTER is kept as two atoms. The resulting node is reused both by
            // CreateDropRowFilter and by CreateRowFilterStatement.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkRowFilter(ToAtom(tkRow, Miberia.AnsiSql.AST.Keyword.Row), ToAtom(tkFilter, Miberia.AnsiSql.AST.Keyword.Filter));
        }
        protected virtual SparkDropRowFilter CreateDropRowFilter(SparkRowFilter rowFilter)
        {
            // The second part of the drop node is always Option.Empty, so only the ROW FILTER
            // keywords are recorded.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkDropRowFilter(rowFilter, Zenletia.Common.AST.Option.Empty);
        }
        protected virtual SparkRowFilterStatement CreateRowFilterStatement(SparkRowFilter rowFilter, SqlName funcName, Token tkOn, Token lpar, IList<SqlName> names, IList<Token> commas, Token rpar)
        {
            // The ON keyword and both parentheses are kept as atoms. The column names and their
            // commas are merged with ToCommaSeq, whose element type is inferred from names.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkRowFilterStatement(rowFilter, funcName, ToAtom(tkOn,Miberia.AnsiSql.AST.Keyword.On), ToAtom(lpar,Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(names, commas), ToAtom(rpar,Miberia.AnsiSql.AST.Punctuator.Rpar));
        }
        protected virtual SparkSetRowFilter CreateSetRowFilter(Token tkSet, SparkRowFilterStatement rowFilter)
        {
            // Takes a full row-filter statement from CreateRowFilterStatement and prefixes it with
            // the SET atom.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkSetRowFilter(ToAtom(tkSet, Miberia.AnsiSql.AST.Keyword.Set), rowFilter);
        }
        protected virtual SparkMergeUpdateSpecification CreateMergeUpdateSpecification(Token tku, Token tks, Token pointer, IList<SqlExpr> set, IList<Token> commas1)
        {
            // When set is null, an empty comma sequence is built from two new empty lists, so the
            // node never receives a null sequence.
            var expressions = set!=null ? ToCommaSeq(set, commas1) : ToCommaSeq(new List<SqlExpr>(), new List<Token>());
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkMergeUpdateSpecification(ToAtom(tku,Miberia.AnsiSql.AST.Keyword.Update), ToAtom(tks,Miberia.AnsiSql.AST.Keyword.Set), ToAtom(pointer,Miberia.AnsiSql.AST.Punctuator.Pointer), expressions);
        }
        protected virtual SparkMergeInsertSpecification CreateMergeInsertSpecification(Token insert, Token pointer)
        {
            // Holds only the INSERT atom and the pointer punctuator, with no column or value list.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkMergeInsertSpecification(ToAtom(insert,Miberia.AnsiSql.AST.Keyword.Insert), ToAtom(pointer,Miberia.AnsiSql.AST.Punctuator.Pointer));
        }
        protected virtual SparkPositionIdentifierFirst CreatePositionIdentifierFirst(Token tkFirst)
        {
            // FIRST takes no operand, unlike AFTER, which also carries a column name.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkPositionIdentifierFirst(ToAtom(tkFirst,Miberia.AnsiSql.AST.Keyword.First));
        }
        protected virtual SparkPositionIdentifierAfter CreatePositionIdentifierAfter(Token tkAfter, SqlName literal)
        {
            // The name after AFTER is stored as a SqlName, even though the parameter is called
            // literal.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkPositionIdentifierAfter(ToAtom(tkAfter,Miberia.AnsiSql.AST.Keyword.After), literal);
        }
        protected virtual SparkMaskClause CreateMaskClause(Token tkMask, SqlName literal, SparkUsingColumns usingCols)
        {
            // MASK is a Spark keyword. The using-columns node comes from CreateUsingColumns and is
            // passed through unchanged.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkMaskClause(ToAtom(tkMask,Snowflake.CodeModeling.Spark.Sql.AST.Keyword.Mask), literal, usingCols);
        }
        protected virtual SparkMaskDrop CreateMaskDrop(Token tkDrop, Token tkMask)
        {
            // Both DROP and MASK are kept as atoms, so the node can reproduce the two keywords in
            // order.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkMaskDrop(ToAtom(tkDrop,Miberia.AnsiSql.AST.Keyword.Drop), ToAtom(tkMask,Snowflake.CodeModeling.Spark.Sql.AST.Keyword.Mask));
        }
        protected virtual SparkMaskSet CreateMaskSet(Token kwSet, SparkMaskClause maskClause)
        {
            // Wraps a mask clause that has already been built behind a SET atom.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkMaskSet(ToAtom(kwSet,Miberia.AnsiSql.AST.Keyword.Set), maskClause);
        }
        protected virtual SparkSetDropNotNull CreateSetDropNotNull(SparkSetDropKeyword kwSetDrop, SqlNotNullClause notNullClause)
        {
            // The SET/DROP keyword node and the NOT NULL clause are both prebuilt, so this method
            // only pairs them.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkSetDropNotNull(kwSetDrop, notNullClause);
        }
        protected virtual SparkSyncIdentity CreateSyncIdentity(Token tkSync, Token tkIdentity)
        {
            // SYNC and IDENTITY are both taken from the Spark Keyword enum.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkSyncIdentity(ToAtom(tkSync,Snowflake.CodeModeling.Spark.Sql.AST.Keyword.Sync), ToAtom(tkIdentity,Snowflake.CodeModeling.Spark.Sql.AST.Keyword.Identity));
        }
        protected virtual SparkSetUnsetTags CreateSetUnsetTags(SqlSetUnsetKeyword kwSetUnset, Token tkTags, SqlArgumentList arguments)
        {
            // The SET/UNSET choice arrives as a keyword node, and the tag values arrive as an
            // argument list. Only the TAGS token is wrapped here.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkSetUnsetTags(kwSetUnset, ToAtom(tkTags,Snowflake.CodeModeling.Spark.Sql.AST.Keyword.Tags), arguments);
        }
        protected virtual SparkAlterColumnDefinition CreateAlterColumnDefinition(SparkAlterChangeKeyword kwAlterChange, Token tkColumn, SqlName name, SqlAlterColumnAction aca)
        {
            // The ALTER/CHANGE keyword node and the column action are already built, so only the
            // COLUMN token is wrapped before everything is combined under the column name.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkAlterColumnDefinition(kwAlterChange, ToAtom(tkColumn,Miberia.AnsiSql.AST.Keyword.Column), name, aca);
        }
        protected virtual SparkUsingColumns CreateUsingColumns(Token tkUsing, Token tkColumns, Token lp, IList<SqlName> columns, IList<Token> commas, Token rp)
        {
            // Keeps USING, COLUMNS and both parentheses as atoms, with the column names merged
            // with their commas. The result is what CreateMaskClause expects as usingCols.
            return new Snowflake.CodeModeling.Spark.Sql.AST.SparkUsingColumns(ToAtom(tkUsing,Miberia.AnsiSql.AST.Keyword.Using), ToAtom(tkColumns,Miberia.AnsiSql.AST.Keyword.Columns), ToAtom(lp,Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(columns, commas), ToAtom(rp,Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

    }
}
