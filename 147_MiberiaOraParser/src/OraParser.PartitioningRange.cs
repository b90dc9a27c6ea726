/*
 * Builds the syntax nodes for range partitions, range and list subpartition descriptions,
 * partition storage clauses and reference partitioning. Each factory wraps keyword and punctuation
 * tokens as atoms and passes parsed children through, and comma-separated lists go through
 * ToCommaSeq. The subpartition descriptions made here are the items that
 * CreateRangeSubpartitionDescSequence and CreateListSubpartitionDescSequence join.
 * CreateReferencePartitioningDescSequence produces the trailing sequence that
 * CreateReferencePartitioning takes.
 */
namespace Miberia.Ora.Parser
{
    using Zenletia.Common.AST;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.Ora.Sql.Ast;
    using System.Collections.Generic;
    using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
    using OraKeyword = Miberia.Ora.Sql.Ast.Keyword;
    using Punctuator = Miberia.AnsiSql.AST.Punctuator;

    public partial class OraParser
    {
        // Partitioning Range clauses

        /// <param name="partition">§range_description_for_range:keyword:αOraRangePartitionDescPARTITION|790§</param>
        /// <param name="name">§range_partition_desc_keyword_name:%?SqlName%|1195§</param>
        /// <param name="rangeValuesClause">§range_partition_desc_keyword_name:OraRangeValuesClause|1326§</param>
        /// <param name="tablePartitionDescription">§range_partition_desc_keyword_tablePartitionDescription:?OraTablePartitionDescription|514§</param>
        /// <param name="SubpartitionOrSubpartsHash">§OraRangePartitionDesc_SubpartitionSequenceOrByQuantity:OraSubpartitionSequenceOptions or OraSubpartitioningHashByQuantity|1321§</param>
        protected virtual OraRangePartitionDesc CreateRangePartitionDesc(Token partition
            , SqlName name, OraRangeValuesClause rangeValuesClause
            , OraTablePartitionDescription tablePartitionDescription
            , Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> SubpartitionOrSubpartsHash
            )
        {
            // The trailing options are Option.Empty when neither a subpartition sequence nor a
            // by-quantity form is present; otherwise they wrap the whole Choice. The cast on the
            // empty branch gives the conditional the Option type, to which the new options node
            // converts. This differs from CreateListPartitionDescription, which tests HasValue1
            // and HasValue2 and passes null.
            return new OraRangePartitionDesc(
                ToAtom(partition, AnsiKeyword.Partition),
                name,
                rangeValuesClause,
                tablePartitionDescription,
                SubpartitionOrSubpartsHash.Value1 == null && SubpartitionOrSubpartsHash.Value2 == null ? (Option<OraPartitionDescOptions>)Option.Empty :
                        new OraPartitionDescOptions(SubpartitionOrSubpartsHash));
        }

        /// <param name="subpartition">§OraListSubpartitionDesc_cmn7:keyword:αOraSubpartitionαSUBPARTITION|571§</param>
        /// <param name="name">§range_subpartition_desc_name:%?SqlName%|986§</param>
        /// <param name="listValuesClause">§list_partition_description_subpart_listValuesClause:OraListValuesClause|324§</param>
        /// <param name="readOnlyClause">?{§list_partition_description_subpart_readOnlyClause:OraReadOnlyClause|513§}</param>
        /// <param name="indexingClause">§list_part_desc_subpart_indexingClause:?OraIndexingClause|898§</param>
        /// <param name="partitioningStorageClause">§list_partition:OraPartitioningStorageClause|264§</param>
        /// <param name="externalDataProps">§list_part_desc_subparts_cmn13:?OraExternalDataProps|830§</param>
        protected virtual OraListSubpartitionDesc CreateListSubpartitionDesc(Token subpartition, SqlName name
                , OraListValuesClause listValuesClause, OraReadOnlyClause readOnlyClause, OraIndexingClause indexingClause
                , OraPartitioningStorageClause partitioningStorageClause
                , OraExternalDataProps externalDataProps)
        {
            // A list subpartition holds a SUBPARTITION atom from the Oracle keyword set, a name,
            // and the list VALUES clause. The read-only, indexing, storage and external-data
            // children are passed through. CreateListSubpartitionDescSequence joins these items.
            return new OraListSubpartitionDesc(
                ToAtom(subpartition, Miberia.Ora.Sql.Ast.Keyword.Subpartition),
                name,
                listValuesClause,
                readOnlyClause,
                indexingClause,
                partitioningStorageClause,
                externalDataProps);
        }

        /// <param name="items">§OraPartitioningStorageClause:*SqlClause|694§</param>
        protected virtual OraPartitioningStorageClause CreatePartitioningStorageClause(IList<SqlClause> items)
        {
            // The storage clause keeps no structure of its own. It is the list of already built
            // SqlClause items converted with ToSeq, with no commas between them.
            return new OraPartitioningStorageClause(items.ToSeq());
        }

        /// <param name="tk">§storageInClause:#keyword:αOraPartitioningStorageClauseαOVERFLOW|322§</param>
        /// <param name="tb">§overFlow_tablespaces:?OraTablespaceClause|172§</param>
        protected virtual OraPartitioningStorageOverFlow CreatePartitioningStorageOverFlow(Token tk, OraTablespaceClause tb)
        {
            // Holds an OVERFLOW keyword atom plus a tablespace clause. CreateOverFlowStoreIn is
            // the store-in variant built on the same keyword.
            return new OraPartitioningStorageOverFlow(ToAtom(tk, AnsiKeyword.Overflow), tb);
        }

        /// <param name="subpartition">§rangeSubpartitionDescription_subpart:keyword:αOraSubpartitionαSUBPARTITION|571§</param>
        /// <param name="name">§range_subpartition_desc_name:%?SqlName%|986§</param>
        /// <param name="rangeValuesClause">§range_subpartition_desc_name:OraRangeValuesClause|1326§</param>
        /// <param name="readOnlyClause">§rangeSubpartitionDescription_readOnlyClause:?OraReadOnlyClause|281§</param>
        /// <param name="indexingClause">§rangeSubpartitionDescription_indexingClause:?OraIndexingClause|898§</param>
        /// <param name="partitioningStorageClause">§range_partition_desc_partitioningStorageClause:%?OraPartitioningStorageClause%|137§</param>
        /// <param name="externalDataProps">§list_part_desc_subparts_cmn13:?OraExternalDataProps|830§</param>
        protected virtual OraRangeSubpartitionDesc CreateRangeSubpartitionDesc(Token subpartition, SqlName name
            , OraRangeValuesClause rangeValuesClause, OraReadOnlyClause readOnlyClause, OraIndexingClause indexingClause
            , OraPartitioningStorageClause partitioningStorageClause
            , OraExternalDataProps externalDataProps)
        {
            // The range counterpart of CreateListSubpartitionDesc, with the same fields except
            // that a range VALUES clause replaces the list one.
            // CreateRangeSubpartitionDescSequence joins these items.
            return new OraRangeSubpartitionDesc(
                ToAtom(subpartition, Miberia.Ora.Sql.Ast.Keyword.Subpartition),
                name,
                rangeValuesClause,
                readOnlyClause,
                indexingClause,
                partitioningStorageClause,
                externalDataProps);
        }


        /// <param name="partition">§ora_TablePartitioningClause:keyword:αΦ|657§</param>
        /// <param name="by">§partitioning_by:keyword:αDefaultαBY|773§</param>
        /// <param name="refernce">§reference_partitioning_reference:keyword:αPartitionByReferenceαREFERENCE|381§</param>
        /// <param name="lpar">§partitioning_attribute_lp:punctuator:αorpartition_lp|901§</param>
        /// <param name="name">§partitioning_attribute_name:SqlName|600§</param>
        /// <param name="rpar">§partitioning_attribute_rp:punctuator:αorpartition_rp|345§</param>
        /// <param name="referencePartitioningDescSequence">?{§partitioning_attribute_refPart:%OraReferencePartitioningDescSequence%}</param>
        protected virtual OraReferencePartitioning CreateReferencePartitioning(Token partition
            , Token by
            , Token refernce
            , Token lpar
            , SqlName name
            , Token rpar
            , OraReferencePartitioningDescSequence referencePartitioningDescSequence)
        {
            // The parenthesised part is a single SqlName rather than a name list. The trailing
            // sequence of partition descriptions, built by
            // CreateReferencePartitioningDescSequence, is passed through as received.
            return new OraReferencePartitioning(
                ToAtom(partition, Miberia.Ora.Sql.Ast.Keyword.Partition),
                ToAtom(by, AnsiKeyword.By),
                ToAtom(refernce, AnsiKeyword.Reference),
                ToAtom(lpar, Punctuator.Lpar),
                name,
                ToAtom(rpar, Punctuator.Rpar),
                referencePartitioningDescSequence);
        }

        /// <param name="lpar">§reference_partitioning_desc_sequence_lpar:punctuator:αorpartition_lp|901§</param>
        /// <param name="items">§reference_partitioning_desc_sequence_items:*OraReferencePartitioningDesc:αOraReferencePartitioningDescαcomma.452|121§</param>
        /// <param name="commas">§reference_partitioning_desc_sequence_commas:*punctuator:αOraReferencePartitioningDescαcomma.452|121§</param>
        /// <param name="rpar">§reference_partitioning_desc_sequence_rpar:punctuator:αorpartition_rp|345§</param>
        protected virtual OraReferencePartitioningDescSequence CreateReferencePartitioningDescSequence(Token lpar
            , IList<OraReferencePartitioningDesc> items, IList<Token> commas
            , Token rpar)
        {
            // Has the same parenthesised, comma-joined shape as CreateIndividualHashPartitions,
            // but over reference partitioning descriptions. For example, two descriptions come
            // with one comma between them.
            return new OraReferencePartitioningDescSequence(
                ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(items, commas),
                ToAtom(rpar, Punctuator.Rpar));
        }
    }
}
