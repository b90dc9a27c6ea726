using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{

    /// <summary>
    /// Oracle index subpartition clause: a STORE IN clause or a sequence of subpartitions.
    /// </summary>
    public partial class OraIndexSubpartitionClause : OraPartitionedTable
    {
        /// <summary>OraStoreIn or OraOnPartitionedTableSequence</summary>
        [Ast] public readonly Choice<OraStoreIn, OraOnPartitionedTableSequence> StoreInOrPartitionSequence;
    }

    /// <summary>
    /// Oracle LOCAL clause of a domain index with optional partition parameters.
    /// Parameters are in <see cref="OraPartitionODCIParametersSeq"/>.
    /// </summary>
    public partial class OraLocalDomainIndexClause : OraCompound
    {
        /// <summary><b>LOCAL</b> keyword</summary>
        [Ast] public readonly SqlKeyword Local;
        /// <summary>Opening parenthesis of the parameters</summary>
        [Ast] public readonly Option<SqlPunctuator> Lpar;
        /// <summary>Partition parameters</summary>
        [Ast] public readonly Option<OraPartitionODCIParametersSeq> PartitionODCIParametersSeq;
        /// <summary>Closing parenthesis of the parameters</summary>
        [Ast] public readonly Option<SqlPunctuator> Rpar;
    }
}
