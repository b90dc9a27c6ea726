// Added: the first commit uses this interface (SparkCreateDatabaseSchema holds a sequence of them;
// SparkComment and SparkWithDatabaseProperties implement it) but does not hold it; written from its
// callers. It is a DDL option: 189's DdlOption rule returns SparkWithDatabaseProperties as an ISqlDdlOption.
using Miberia.AnsiSql.AST;

namespace Miberia.Spark.Sql.Ast;

/// <summary>An option of CREATE DATABASE/SCHEMA: COMMENT, LOCATION, WITH DBPROPERTIES ...</summary>
public interface ISparkCreateDbSchemaOption : ISqlDdlOption
{
}
