/*
 * Turns the tokens and child nodes parsed for hash partitioning, system partitioning and
 * subpartition templates into syntax tree nodes. Each Create method is a virtual factory that
 * works in three ways. Keyword and punctuation tokens are wrapped as atoms with ToAtom, children
 * that are already built are passed through, and item lists are joined with their separate comma
 * lists by ToCommaSeq. Smaller nodes feed larger ones: the three sequence builders produce the
 * OraSubpartsSequence that CreateSequenceOptions wraps in parentheses, and
 * CreateSubpartitionTemplate takes that result. Two private helpers map a token to a typed keyword
 * node through mapper and CreateAtomMetadata, and both return null when there is no token.
 */
namespace Miberia.Ora.Parser
{
    using Zenletia.Common.AST;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.Ora.Sql.Ast;
    using Miberia.Oracle.Sql.Parser;
    using System.Collections.Generic;
    using static Miberia.Ora.Parser.OraParser;
    using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
    using OraKeyword = Miberia.Ora.Sql.Ast.Keyword;
    using Punctuator = Miberia.AnsiSql.AST.Punctuator;

    public partial class OraParser
    {
        // Partitioning Hash clauses

        private OraHashListRangeKeyword ToHashListRangeKeyword(Token token)
        {
            // A missing token gives null rather than a node, so callers can pass optional keywords
            // straight through.
            if (token != null)
            {
                // The type name of RangeListHash is handed to mapper.GetKeyword together with the
                // token. The generic argument and this name refer to the same type.
                string Name = typeof(RangeListHash).Name;
                AtomMetadata metadata = default;
                // metadata is a local set to default so that it can be passed by reference.
                // CreateAtomMetadata fills it from the token and returns it by reference, and the
                // constructor receives it as a ref argument.
                return new OraHashListRangeKeyword(token.val, mapper.GetKeyword<RangeListHash>(token, Name), ref CreateAtomMetadata(token, ref metadata));
            }
            
            return null;
        }


        /// <param name="tk">§overFlow_overflow:keyword:αOraSTORAGEαOverFlow|405§</param>
        /// <param name="sti">§overFlow_tablespaces:?keyword:αOraSTORAGEαSTOREIN|1164§</param>
        protected virtual OraOverFlowStoreIn CreateOverFlowStoreIn(Token tk, OraStoreIn sti)
        {
            // Has the same shape as CreatePartitioningStorageOverFlow, but keeps a store-in clause
            // instead of a tablespace clause. The OVERFLOW atom comes from the ANSI keyword set.
            return new OraOverFlowStoreIn(ToAtom(tk, AnsiKeyword.Overflow), sti);
        }



        /// <param name="partitions">§table_partitioning:keyword:αOraPARTITIONαPARTITIONS|978§</param>
        /// <param name="quantity">§hashQty_INT:punctuator:αΦ|119§</param>
        /// <param name="storeIn">?{§hashOpt_storeIn:keyword:αOraSTOREINPARTITIONS|749§}</param>
        /// <param name="tableOrIndexCompression">§hashQty_tableOrIndexCompression:%?OraTableOrIndexCompression%|698§</param>
        /// <param name="overFlowStoreIn">§hashQty_overFlowStoreIn:%?OraOverFlowStoreIn%|610§</param>
        protected virtual OraHashPartitionByQuantity CreateHashPartitionsByQuantity(Token partitions
            , Token quantity
            , OraStoreIn storeIn
            , OraTableOrIndexCompression tableOrIndexCompression
            , OraOverFlowStoreIn overFlowStoreIn)
        {
            // The quantity token becomes a literal through CreateLiteral, not through the ToAtom
            // and ToLiteral pair that CreateSubpartitionByHashClause uses. The store-in,
            // compression and overflow children are passed on as given.
            return new OraHashPartitionByQuantity(
                ToAtom(partitions, AnsiKeyword.Partitions),
                CreateLiteral(quantity),
                storeIn,
                tableOrIndexCompression,
                overFlowStoreIn);
        }

        /// <param name="partition">§oratab_tab_sub_part:keyword:αOraIndividualHashPartitionitemαPARTITION|506§</param>
        /// <param name="name">§OraIndividualHashPartitionitem_name:%?SqlName%|1195§</param>
        /// <param name="readOnlyClause">?{§OraIndividualHashPartitionitem_readOnlyClause:keyword:αOraIndividualHashPartitionitemαREADWRITE|755§}</param>
        /// <param name="indexingClause">§OraIndividualHashPartitionitem_indexingClause:?keyword:αOraINDEXClauseαINDEXING|911§</param>
        /// <param name="deferredSegmentCreation">§ortab_physicalAttributes:?keyword:αORTABPHYSICALATTRIBUTESαSEGMENT|109§</param>
        /// <param name="partitioningStorageClause">?{§hashOpt_partitioningStorageClause:keyword:αOraSTOREINPARTITIONS|749§}</param>
        protected virtual OraIndividualHashPartitionItem CreateIndividualHashPartitionItem(Token partition
            , SqlName name
            , OraReadOnlyClause readOnlyClause
            , OraIndexingClause indexingClause
            , OraDeferredSegmentCreation deferredSegmentCreation
            , OraPartitioningStorageClause partitioningStorageClause)
        {
            // The PARTITION token goes through ToPartitionSubPartitionKeyword, which maps it onto
            // the PartitionSubpartition keyword type instead of a fixed keyword.
            // CreateIndividualHashSubpartsSequence takes this same item type for its entries. The
            // other five children are passed through.
            return new OraIndividualHashPartitionItem(
                ToPartitionSubPartitionKeyword(partition),
                name,
                readOnlyClause,
                indexingClause,
                deferredSegmentCreation,
                partitioningStorageClause);
        }

        private OraPartitionSubpartitionKeyword ToPartitionSubPartitionKeyword(Token token)
        {
            // Follows the same pattern as ToHashListRangeKeyword, but uses PartitionSubpartition
            // as the keyword type. A null token gives a null keyword.
            if (token != null)
            {
                string Name = typeof(PartitionSubpartition).Name;
                AtomMetadata metadata = default;
                return new OraPartitionSubpartitionKeyword(token.val, mapper.GetKeyword<PartitionSubpartition>(token, Name), ref CreateAtomMetadata(token, ref metadata));
            }

            return null;
        }

        /// <param name="lpar">§oratab_tab_lp:punctuator:αorpartition_lp|901§</param>
        /// <param name="items">§IndividualHash_partition_items:*OraIndividualHashPartition_item:αOraIndividualHashPartitionitemαcomma.512|1394§</param>
        /// <param name="commas">§IndividualHash_partition_items_commas:*punctuator:αOraIndividualHashPartitionitemαcomma.512|1394§</param>
        /// <param name="rpar">§oratab_tab_rp:punctuator:αorpartition_rp|345§</param>
        protected virtual OraIndividualHashPartitions CreateIndividualHashPartitions(Token lpar
            , IList<OraIndividualHashPartitionItem> items, IList<Token> commas
            , Token rpar)
        {
            // items and commas arrive as separate lists, and ToCommaSeq joins them. For example,
            // with two partition items, commas holds the one separator between them. The
            // parentheses become Lpar and Rpar atoms around that sequence.
            return new OraIndividualHashPartitions(
                ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(items, commas),
                ToAtom(rpar, Punctuator.Rpar));
        }

        /// <param name="partition">§ora_TablePartitioningClause:keyword:αOraCompositeHashPartitionαPARTITION|482§</param>
        /// <param name="by">§ora_partition_clause_by:keyword:αDefaultαBY|773§</param>
        /// <param name="hash">§hash_partitions_hash:keyword:αOraCompositeHashPartitionαHASH|399§</param>
        /// <param name="lpar">§hash_partitions_lp:punctuator:αorpartition_lp|901§</param>
        /// <param name="nameList">§hash_partitions_nms:SqlNameList|547§</param>
        /// <param name="rpar">§hash_partitions_rp:punctuator:αorpartition_rp|345§</param>
        /// <param name="subPartitionOption">§IndividualHash_OraTablePartitioningClause:OraSubPartitionOption|860§</param>
        /// <param name="individualOrPartitionHash">§IndividualHash_OraTablePartitioningClause:OraIndividualHashPartitions or OraHashPartitionByQuantity|812§</param>
        protected virtual OraCompositeHashPartition CreateCompositeHashPartitions(Token partition
            , Token by
            , Token hash
            , Token lpar
            , SqlNameList nameList
            , Token rpar
            , OraSubPartitionOption subPartitionOption
            , Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualOrPartitionHash)
        {
            // All eight parts are kept in source order: PARTITION BY HASH, the parenthesised
            // column name list, the subpartition option, and then the Choice. The Choice carries
            // either the explicit partition list or the by-quantity form.
            return new OraCompositeHashPartition(
                ToAtom(partition, Miberia.Ora.Sql.Ast.Keyword.Partition),
                ToAtom(by, AnsiKeyword.By),
                ToAtom(hash, AnsiKeyword.Hash),
                ToAtom(lpar, Punctuator.Lpar),
                nameList,
                ToAtom(rpar, Punctuator.Rpar),
                subPartitionOption,
                individualOrPartitionHash);
        }

        /// <param name="partition">§ora_TablePartitioningClause:keyword:αOraSystemPartitioningαPARTITION|831§</param>
        /// <param name="by">§ora_partition_clause_by:keyword:αOraSystemPartitioningαBY|579§</param>
        /// <param name="system">§system_partitions_system:keyword:αOraSystemPartitioningαSYSTEM|834§</param>
        /// <param name="individualOrPartitionHash">§IndividualHash_OraTablePartitioningClause:OraIndividualHashPartitions or OraHashPartitionByQuantity|812§</param>
        protected virtual OraSystemPartitioning CreateSystemPartitioning(Token partition
            , Token by
            , Token system
            , Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualOrPartitionHash)
        {
            // Unlike the hash form, there is no column list and no subpartition option. Only the
            // three keywords are kept, plus the same Choice of explicit partitions or a partition
            // count.
            return new OraSystemPartitioning(
                ToAtom(partition, Miberia.Ora.Sql.Ast.Keyword.Partition),
                ToAtom(by, AnsiKeyword.By),
                ToAtom(system, AnsiKeyword.System),
                individualOrPartitionHash);
        }

        /// <param name="opt">§IndividualHash_subPartitionOption:OraSubpartitionByHash|941§</param>
        protected virtual OraSubPartitionOption CreateSubPartitionOption(Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash> opt)
        {
            // The Choice holds whichever of range, list or hash subpartitioning was parsed, and it
            // is wrapped without being inspected.
            return new OraSubPartitionOption(opt);
        }



        /// <param name="sub">§IndividualHashSubpartitionTemplate:keyword:αOraSubpartitionTemplateαSUBPARTITION|556§</param>
        /// <param name="templ">§IndividualHashSubpartitionTemplate:keyword:αOraSubpartitionTemplateαTEMPLATE|596§</param>
        /// <param name="seqOpt">§OraSubpartition_template:OraSubpartitionSequenceOptions|340§</param>
        /// <param name="intc">§OraSubpartition_template:SqlLiteral|234§</param>
        protected virtual OraSubpartitionTemplate CreateSubpartitionTemplate(Token sub, Token templ, OraSubpartitionSequenceOptions seqOpt, Token intc)
        {
            // A non-null sequence of options wins; otherwise the template is the literal built
            // from intc. Both branches are cast to the same Choice type so that the conditional
            // expression has one type. For a template written as a bare count, seqOpt is null and
            // the second branch is taken.
            return new OraSubpartitionTemplate(
                ToAtom(sub, Miberia.Ora.Sql.Ast.Keyword.Subpartition),
                ToAtom(templ, AnsiKeyword.Template),
                seqOpt != null ? (Choice<OraSubpartitionSequenceOptions, SqlLiteral>)(seqOpt) : (Choice<OraSubpartitionSequenceOptions, SqlLiteral>)(ToAtom(intc, ToLiteral(intc))));
        }

        /// <param name="lpar">§ora_SUBPartitions_for_range:punctuator:αorpartition_lp|901§</param>
        /// <param name="subseq">§OraSubpartitionSequenceOptions:OraSubpartsSequence|213§</param>
        /// <param name="rpar">§ora_SUBPartitions_for_range:punctuator:αorpartition_rp|345§</param>
        protected virtual OraSubpartitionSequenceOptions CreateSequenceOptions(Token lpar, OraSubpartsSequence subseq, Token rpar)
        {
            // Wraps in its parentheses whichever OraSubpartsSequence one of the three sequence
            // factories below built.
            return new OraSubpartitionSequenceOptions(
                ToAtom(lpar, Punctuator.Lpar),
                subseq,
                ToAtom(rpar, Punctuator.Rpar));
        }

        /// <param name="rngSubDesc">§OraSubpartitionSequenceOptions:*OraRangeSubpartitionDesc|734§</param>
        /// <param name="commas">§OraSubpartitionSequenceOptions:{punctuator}|734§</param>
        protected virtual OraSubpartsSequence CreateRangeSubpartitionDescSequence(IList<OraRangeSubpartitionDesc> rngSubDesc, IList<Token> commas)
        {
            // Returns the base type OraSubpartsSequence, so CreateSequenceOptions can accept
            // range, list or hash subpartition sequences alike.
            return new OraRangeSubpartitionDescSequence(ToCommaSeq(rngSubDesc, commas));
        }

        /// <param name="listSubDesc">§OraSubpartitionSequenceOptions:*OraListSubpartitionDesc|734§</param>
        /// <param name="commas">§OraSubpartitionSequenceOptions:{punctuator}|734§</param>
        protected virtual OraSubpartsSequence CreateListSubpartitionDescSequence(IList<OraListSubpartitionDesc> listSubDesc, IList<Token> commas)
        {
            // The list counterpart of the range sequence above, built the same way from items and
            // commas.
            return new OraListSubpartitionDescSequence(ToCommaSeq(listSubDesc, commas));
        }

        /// <param name="listSubDesc">§OraSubpartitionSequenceOptions:*OraIndividualHashPartitionItem|734§</param>
        /// <param name="commas">§OraSubpartitionSequenceOptions:{punctuator}|734§</param>
        protected virtual OraSubpartsSequence CreateIndividualHashSubpartsSequence(IList<OraIndividualHashPartitionItem> listSubDesc, IList<Token> commas)
        {
            // Hash subpartitions reuse OraIndividualHashPartitionItem, the same item type that
            // CreateIndividualHashPartitionItem builds for partitions.
            return new OraIndividualHashSubpartsSequence(ToCommaSeq(listSubDesc, commas));
        }


    }
}
