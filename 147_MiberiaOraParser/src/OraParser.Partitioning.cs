/*
 * Builds the node for hash subpartitioning by count. The SUBPARTITIONS keyword and the count token
 * become atoms, and the store-in clause that was already built is passed through unchanged.
 */
namespace Miberia.Ora.Parser
{
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.Parser;
    using Miberia.Ora.Sql.Ast;
    using OraKeyword = Miberia.Ora.Sql.Ast.Keyword;

    public partial class OraParser : SqlParser
    {
        // Partitioning clauses
        /// <param name="subpartitions">§range_partitions:keyword:αOraSPBYHASHαSUBPARTITIONS|697§</param>
        /// <param name="integer">?{§hashSubpartition_integer:punctuator:αnoneαINTEGER|983§}</param>
        /// <param name="storeIn">?{§storeInClause:keyword:αOraSPBYHASHαSTOREIN|451§}</param>
        protected virtual OraSubpartitionByHashSubpartitions CreateSubpartitionByHashClause(
            Token subpartitions, Token integer
            , OraStoreIn storeIn)
        {
            // The count token is used twice here: ToLiteral makes the literal value from it, and
            // ToAtom attaches that value to the same token.
            return new OraSubpartitionByHashSubpartitions(
                ToAtom(subpartitions, Miberia.Ora.Sql.Ast.Keyword.Subpartitions),
                ToAtom(integer, ToLiteral(integer)),
                storeIn);
        }
    }
}
