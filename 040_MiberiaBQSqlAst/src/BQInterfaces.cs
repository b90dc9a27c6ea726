// Added: the interfaces of the BigQuery SQL nodes that the first commit uses (in its node classes, the
// parser 198 and the converter 199) but does not hold; written from their callers. They are roles: the
// node classes implement them and callers take them as member types.
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.BQ.Sql.Ast;

/// <summary>A BigQuery SQL node.</summary>
public interface IBQAst : ISql
{
}

/// <summary>A BigQuery SQL compound node.</summary>
public interface IBQCompound : IBQAst, ISqlCompound
{
}

/// <summary>The partition expression of PARTITION BY (a column, DATE(...), DATE_TRUNC(...), RANGE_BUCKET(...)).</summary>
public interface IBQPartitionExpr : IBQCompound
{
}

/// <summary>The action of ALTER SCHEMA (SET DEFAULT COLLATE / SET OPTIONS, ADD / DROP REPLICA).</summary>
public interface IBQAlterSchemaAction : IBQCompound
{
}
