/*
 * Builds the syntax nodes for list partitioning. CreateCommonListPartition captures the shared
 * PARTITION BY LIST head, with its column list and an optional automatic store-in. Both
 * CreateListPartition and CreateCompositeListPartitions take that head as their first child, and
 * CreateListOrCompositeListPartition then picks between the two results. Inner pieces are built
 * bottom-up: null-or-literal values form value specifications, those form OraListValues, a VALUES
 * clause wraps that, and the clause becomes a child of each partition item or description. Item
 * lists and their comma lists are joined with ToCommaSeq.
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
        // Partitioning List clauses

        /// <param name="auto">§list_partition_automatic_clause_automatic:keyword:αOraAutomaticStoreInαAUTOMATIC|378§</param>
        /// <param name="storein">§list_partition_defined_clause_storein:%?OraStoreIn%|572§</param>
        protected virtual OraAutomaticStoreIn CreateAutomaticStoreIn(Token auto, OraStoreIn storein)
        {
            // Keeps the AUTOMATIC atom, taken from the Oracle keyword set, together with the
            // store-in clause that may follow it.
            return new OraAutomaticStoreIn(ToAtom(auto, Miberia.Ora.Sql.Ast.Keyword.Automatic), storein);
        }

        /// <param name="comp">?{§list_partitions_clause:%OraCompositeListPartitions%}</param>
        /// <param name="lstp">§list_partitions_clause:%OraListPartition%</param>
        protected virtual OraTablePartitioningClause CreateListOrCompositeListPartition(OraCompositeListPartitions comp, OraListPartition lstp)
        {
            // The composite form is returned whenever it was built; otherwise the plain list
            // partition is returned. If both arguments are null the result is null. If both are
            // set, lstp is dropped.
            return comp == null ? lstp : comp;
        }

        /// <param name="clp">§list_partition_clause:%OraCommonListPartition%|658§</param>
        /// <param name="ch">§list_partition_defined_clause_subpartition_option:OraSubPartitionOptionList|555§</param>
        /// <param name="lpar2">§list_partition_defined_clause_lpar2:punctuator:αorpartition_lp|901§</param>
        /// <param name="items">§list_partition_defined_clause_items:*OraListPartitionDescription:αOraListPartitionDescriptionαcomma.45|107§</param>
        /// <param name="commas">§list_partition_defined_clause_commas:*punctuator:αOraListPartitionDescriptionαcomma.45|107§</param>
        /// <param name="rpar2">§list_partition_defined_clause_rpar2:punctuator:αorpartition_rp|345§</param>
        protected virtual OraCompositeListPartitions CreateCompositeListPartitions(OraCommonListPartition clp
            , OraSubPartitionOption ch
            , Token lpar2
            , IList<OraListPartitionDescription> items, IList<Token> commas
            , Token rpar2)
        {
            // The composite form holds the common head, the subpartition option, and then a
            // parenthesised, comma-joined list of partition descriptions. Each description can
            // carry its own subpartition options.
            return new OraCompositeListPartitions(
                clp,
                ch,
                ToAtom(lpar2, Punctuator.Lpar),
                ToCommaSeq(items, commas),
                ToAtom(rpar2, Punctuator.Rpar));
        }

        /// <param name="partition">§ora_TablePartitioningClause:keyword:αOraCommonListPartitionαPARTITION|555§</param>
        /// <param name="by">§ora_partition_clause_by:keyword:αOraCommonListPartitionαBY|607§</param>
        /// <param name="list">§list_partition_defined_clause_list:keyword:αOraCommonListPartitionαLIST|587§</param>
        /// <param name="lpar">§list_partition_defined_clause_lpar:punctuator:αorpartition_lp|901§</param>
        /// <param name="nms">§list_partition_defined_clause_nms:?SqlNameList|930§</param>
        /// <param name="rpar">§list_partition_defined_clause_rpar:punctuator:αorpartition_rp|345§</param>
        /// <param name="au">?{§list_partition_defined_clause_storein:%OraAutomaticStoreIn%}</param>
        protected virtual OraCommonListPartition CreateCommonListPartition(Token partition
            , Token by
            , Token list
            , Token lpar
            , SqlNameList nms
            , Token rpar
            , OraAutomaticStoreIn au)
        {
            // The Lpar and Rpar atoms surround the partitioning column names in nms. au carries
            // the AUTOMATIC clause built by CreateAutomaticStoreIn.
            return new OraCommonListPartition(
                ToAtom(partition, Miberia.Ora.Sql.Ast.Keyword.Partition),
                ToAtom(by, AnsiKeyword.By),
                ToAtom(list, Miberia.Ora.Sql.Ast.Keyword.List),
                ToAtom(lpar, Punctuator.Lpar),
                nms,
                ToAtom(rpar, Punctuator.Rpar),
                au);
        }

        /// <param name="cmn">§list_partition_clause:OraCommonListPartition|658§</param>
        /// <param name="lpar">§list_partition_defined_clause_lpar:punctuator:αorpartition_lp|901§</param>
        /// <param name="items">§list_partition_defined_clause_items:+OraListPartitionItem|DEF1§</param>
        /// <param name="commas">§list_partition_defined_clause_commas:*punctuator|DEF1§</param>
        /// <param name="rpar">§list_partition_defined_clause_rpar:punctuator:αorpartition_rp|345§</param>
        protected virtual OraListPartition CreateListPartition(OraCommonListPartition cmn
            , Token lpar
            , IList<OraListPartitionItem> items, IList<Token> commas
            , Token rpar)
        {
            // The plain list form holds the same common head followed by a parenthesised list of
            // OraListPartitionItem. Unlike descriptions, these items have no subpartition part.
            return new OraListPartition(
                cmn,
                ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(items, commas),
                ToAtom(rpar, Punctuator.Rpar));
        }



        /// <param name="partition">§list_description_for_range:keyword:αOraListPartitionItemαPARTITION|418§</param>
        /// <param name="name">§range_partition_desc_keyword_name:%?SqlName%|1195§</param>
        /// <param name="listValuesClause">§range_partition_desc_keyword_name:OraListValuesClause|324§</param>
        /// <param name="tablePartitionDescription">§OraListPartitionItem_tablePartitionDescription:?OraTablePartitionDescription|514§</param>
        /// <param name="externalDataProps">§OraListPartitionItem_cmn13:?OraExternalDataProps|830§</param>
        protected virtual OraListPartitionItem CreateListPartitionItem(Token partition
            , SqlName name
            , OraListValuesClause listValuesClause
            , OraTablePartitionDescription tablePartitionDescription
            , OraExternalDataProps externalDataProps
            )
        {
            // Here the PARTITION atom is made from the ANSI keyword set, as in
            // CreateListPartitionDescription, while the head clauses use the Oracle keyword set.
            return new OraListPartitionItem(ToAtom(partition, AnsiKeyword.Partition), name, listValuesClause, tablePartitionDescription, externalDataProps);
        }


        /// <param name="partition">§list_description_for_range:keyword:αOraListPartitionDescriptionαPARTITION|418§</param>
        /// <param name="name">§range_partition_desc_keyword_name:%?SqlName%|1195§</param>
        /// <param name="listValuesClause">§range_partition_desc_keyword_name:OraListValuesClause|324§</param>
        /// <param name="tablePartitionDescription">§range_partition_desc_keyword_tablePartitionDescription:?OraTablePartitionDescription|514§</param>
        /// <param name="SubpartitionSequenceOrByQuantity">§OraRangePartitionDesc_SubpartitionSequenceOrByQuantity:OraSubpartitionSequenceOptions or OraSubpartitioningHashByQuantity|301§</param>
        protected virtual OraListPartitionDescription CreateListPartitionDescription(Token partition
            , SqlName name
            , OraListValuesClause listValuesClause
            , OraTablePartitionDescription tablePartitionDescription
            , Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> SubpartitionSequenceOrByQuantity
            )
        {
            // The options node is built only if either side of the Choice has a value; otherwise
            // null is passed. For example, PARTITION p1 VALUES (1) with nothing after it leaves
            // HasValue1 and HasValue2 both false, so there are no options. The range version tests
            // Value1 and Value2 for null and uses Option.Empty instead.
            return new OraListPartitionDescription(
                ToAtom(partition, AnsiKeyword.Partition),
                name,
                listValuesClause,
                tablePartitionDescription,
                SubpartitionSequenceOrByQuantity.HasValue1 || SubpartitionSequenceOrByQuantity.HasValue2 ? new OraPartitionDescOptions(SubpartitionSequenceOrByQuantity) : null);
        }

        /// <param name="vl">§list_partition_values_values:keyword:αSQLValuesαValues|906§</param>
        /// <param name="lpar">?{§list_partition_values_lpar:punctuator:αLParCommaαRParen|968§}</param>
        /// <param name="vs">§list_partition_values_vs:%OraListValues%|236§</param>
        /// <param name="def">§list_partition_values_default:keyword:αSQLValuesαDEFAULT|971§</param>
        /// <param name="rpar">?{§list_partition_description_rpar:punctuator:αLParCommaαRParen|968§}</param>
        protected virtual OraListValuesClause CreateListValuesClause(Token vl
            , Token lpar
            , OraListValues vs
            , Token def
            , Token rpar)
        {
            // A VALUES clause holds either a list of values or the DEFAULT keyword. A non-null vs
            // is used; otherwise the atom built from def is used. The casts give both branches the
            // one Choice type.
            return new OraListValuesClause(
                ToAtom(vl, AnsiKeyword.Values),
                ToAtom(lpar, Punctuator.Lpar),
                vs != null ? (Choice<OraListValues, SqlKeyword>)(vs) : (Choice<OraListValues, SqlKeyword>)(ToAtom(def, AnsiKeyword.Default)),
                ToAtom(rpar, Punctuator.Rpar));
        }

        /// <param name="items">§list_partition_values_items:*OraListValuesSpecification:αOraListValuesprecificationαcomma.784|560§</param>
        /// <param name="commas">§list_partition_values_commas:*punctuator:αOraListValuesprecificationαcomma.784|560§</param>
        protected virtual OraListValues CreateListValues(IList<OraListValuesSpecification> items, IList<Token> commas)
        {
            // Joins the parenthesised value specifications with their separating commas. For
            // example, (1, 2), (3) gives two items and one comma.
            return new OraListValues(ToCommaSeq(items, commas));
        }

        /// <param name="lpar">§list_partition_values_list_lpar:punctuator:αLParCommaαLParen|442§</param>
        /// <param name="properties">§list_partition_values_list_properties:*OraLiteralorNull:αOraNullOrLiteralαcomma.198|547§</param>
        /// <param name="commas">§list_partition_values_list_commas:*punctuator:αOraNullOrLiteralαcomma.198|547§</param>
        /// <param name="rpar">§list_partition_values_list_rpar:punctuator:αLParCommaαRParen|968§</param>
        protected virtual OraListValuesSpecification CreateListValuesSpecification(Token lpar
            , IList<OraNullOrLiteral> properties, IList<Token> commas
            , Token rpar)
        {
            // One parenthesised group of values. For (1, NULL), properties holds two
            // OraNullOrLiteral entries and commas holds one.
            return new OraListValuesSpecification(
                ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(properties, commas),
                ToAtom(rpar, Punctuator.Rpar));
        }

        /// <param name="nl">§list_partition_value_properties:#keyword:αSQLNullαNULL|820§</param>
        /// <param name="expr">§list_partition_value_properties:UnarOraryExpression:λminusλlocalLOBs_in_row_clause_SIZE_InMemoryTableCompression|116§</param>
        protected virtual OraNullOrLiteral CreateNullOrLiteral(Token nl, SqlExpr expr)
        {
            // A NULL token takes precedence: when nl is present the NULL keyword atom is used and
            // expr is ignored; otherwise expr is kept. Casting only the expr branch gives the
            // conditional the Choice type, to which the keyword branch converts.
            return new OraNullOrLiteral((nl != null) ? ToAtom(nl, AnsiKeyword.Null) : (Choice<SqlExpr, SqlKeyword>)(expr));
        }
    }
}
