// Added: the first commit uses these marker interfaces of the Greenplum nodes (the node classes
// implement them; GPEmit, the matchers, 132's parser and 115's replacers take them as types) but
// does not hold them; written from their callers, in the form of 059's IPgCompound.
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast
{
    /// <summary>
    /// Marks the Greenplum compound nodes.
    /// </summary>
    public interface IGPCompound : ISqlCompound, IGPAst
    {
    }

    /// <summary>
    /// An option of CREATE EXTERNAL TABLE (LOCATION, EXECUTE, FORMAT, ENCODING, SEGMENT REJECT, DISTRIBUTED ...).
    /// </summary>
    public interface IGPExternalTableOption : ISqlCreateTableOption
    {
    }

    /// <summary>
    /// An option that follows PARTITION BY (SUBPARTITION BY, SUBPARTITION TEMPLATE, the partition spec ...).
    /// </summary>
    public interface IGPPartitionOption : IGPCompound
    {
    }
}
