// Added: the interfaces of the DB2 SQL nodes that the first commit uses (in its node classes, the
// emitter and the delegate provider) but does not hold; written from their callers. They are roles:
// the node classes implement them.
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast;

/// <summary>A DB2 SQL node.</summary>
public interface IDb2Ast : ISql
{
}

/// <summary>A DB2 SQL compound node.</summary>
public interface IDb2Compound : IDb2Ast, ISqlCompound
{
}

/// <summary>An option of a partition element of a partitioned index (PARTITION n ... option*): GBPCACHE, PCTFREE, ...</summary>
public interface IDb2PartitionByIndexElementOption : ISqlCompound
{
}
