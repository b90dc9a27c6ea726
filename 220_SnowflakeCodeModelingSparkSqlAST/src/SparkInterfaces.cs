// Added: the interfaces ISparkAst, ISparkCompound, ISparkAtom and ISparkCreateDbSchemaOption are used by the first
// commit (SparkCompound, SparkAtom and the node classes implement them) but not held by it; they are 062's
// (062_MiberiaSparkSqlAst/src/Interfaces) on 220's Ansi SQL bases instead of the Hive ones.
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST;

/// <summary>The root of every Spark SQL syntax node.</summary>
public interface ISparkAst : ISql
{
}

/// <summary>A Spark SQL token node (keyword, operator, punctuator ...).</summary>
public interface ISparkAtom : ISparkAst
{
}

/// <summary>A Spark SQL node made of child members.</summary>
public interface ISparkCompound : ISqlCompound, ISparkAst
{
}

/// <summary>An option of CREATE DATABASE/SCHEMA: COMMENT, LOCATION, WITH DBPROPERTIES ...</summary>
public interface ISparkCreateDbSchemaOption : ISqlDdlOption
{
}
