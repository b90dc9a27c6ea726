/*
 * Factory methods that the parser calls as it recognizes Oracle table, partitioning, storage and
 * cursor syntax. Each method turns scanned Token objects into AST atoms, through ToAtom or a
 * To...Keyword converter, and wraps them with child nodes that were built earlier into one
 * Oracle-specific node. A node's children are therefore always created before the node that holds
 * them. The atom builders share the parser's mapper field and CreateAtomMetadata, which give each
 * atom its keyword kind and its source metadata. Every method is protected virtual, so a derived
 * parser can replace how any node is built.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.Oracle.Sql.Parser;
using System.Collections.Generic;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using OraKeywordKind = Miberia.Ora.Sql.Ast.Keyword;
using Operator = Miberia.Ora.Sql.Ast.Operator;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
namespace Miberia.Ora.Parser
{
    /// <summary>
    /// Parser for Oracle PL/SQL
    /// </summary>
    public partial class OraParser : SqlParser
    {

        /// <summary>
        /// Makes an operator atom from a token; the shown overload takes an Ora Operator kind,
        /// while calls with Keyword or Punctuator kinds resolve to other ToAtom overloads.
        /// </summary>
        protected virtual OraOperator ToAtom(Token tk, Operator kind)
        {
          // A null token, meaning an optional operator that was not present, yields null instead
          // of an atom. Otherwise the token text and the metadata from CreateAtomMetadata, which
          // is passed by reference, go into the new OraOperator.
          return tk==null? null: new OraOperator(tk.val, kind, ref CreateAtomMetadata(tk));
        }

        /// <summary>
        /// Combines the CURSOR keyword token, the cursor name and its parameter sequence into a
        /// single node.
        /// </summary>
        protected virtual OraPlCursorNameParameters CreatePlCursorNameParameters(
            Token tkcursor,
            SqlName tkident,
            OraPlCursorParameterSeq cp
            )
        {
            return new OraPlCursorNameParameters(ToAtom(tkcursor, Keyword.Cursor), tkident, cp);
        }

        /// <summary>
        /// Wraps the MAXVALUE token as a keyword atom so it can stand in for a literal bound.
        /// </summary>
        protected virtual SqlKeyword CreateMaxValueKeyword(Token tk)
        {
            return ToAtom(tk, Keyword.Maxvalue);
        }

        /// <summary>
        /// Holds either the MAXVALUE keyword or an expression, as a two-way Choice, for use in
        /// range partition bound lists.
        /// </summary>
        protected virtual OraLiteralOrMaxValue CreateLiteralOrMaxValue(
            Choice<SqlKeyword, SqlExpr> item)
        {
            return new OraLiteralOrMaxValue(item);
        }


        /// <summary>
        /// Assembles an enable/disable constraint clause; the constraint target is a three-way
        /// Choice among primary key, named constraint and unique column list.
        /// </summary>
        protected virtual OraEnableDisableClause CreateEnableDisableClause(
            Token ed,
            Token nv,
            Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> ch,
            OraUsingIndexClause ui,
            OraExceptionsClause ec,
            Token cc)
        {
            // The leading and trailing optional tokens are each converted by their own helper, so
            // a CASCADE token of null is handled by the ToAtom overload for Keyword.
            return new OraEnableDisableClause(
                CreateEnableDisableKeyword(ed),
                ToValidateNoValidateKeyword(nv),
                ch,
                ui,
                ec,
                ToAtom(cc, Keyword.Cascade));
        }

        /// <summary>
        /// Builds varray column properties; the opening choice is either the VARRAY keyword node or
        /// an opaque type node.
        /// </summary>
        protected virtual OraVarrayColProperties CreateVarrayColProperties(
            Choice<OraKeyword, OraOpaqueType> varrayOrOpaqueType,
            Token lpar,
            SqlName name,
            Token rpar,
            Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> varrayOrSusbtitutableColumn)
        {
            // The parenthesis tokens become Lpar and Rpar punctuator atoms so the node can keep
            // the exact source brackets around the name.
            return new OraVarrayColProperties(
                varrayOrOpaqueType,
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                name,
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                varrayOrSusbtitutableColumn);
        }

        /// <summary>
        /// Produces the keyword node that CreateVarrayColProperties accepts as the VARRAY side of
        /// its first Choice.
        /// </summary>
        protected virtual OraKeyword CreateVarray(Token vrr)
        {            
            return ToAtom(vrr,OraKeywordKind.Varray);
        }

        /// <summary>
        /// Pairs the OPAQUE and TYPE tokens into the other alternative of that same Choice.
        /// </summary>
        protected virtual OraOpaqueType CreateOpaqueType(Token op, Token tp)
        {
            return new OraOpaqueType(
                ToAtom(op,OraKeywordKind.Opaque),
                ToAtom(tp, Keyword.Type));
        }

        /// <summary>
        /// Combines an optional substitutable column clause with a varray storage clause.
        /// </summary>
        protected virtual OraVarrayColumnPropertyDescription CreateVarrayColumnPropertyDescription(
            OraSubstitutableColumnClause substitutableColumnClause,
            OraVarrayStorageClause varrayStorageClause)
        {
            return new OraVarrayColumnPropertyDescription(
                substitutableColumnClause, varrayStorageClause);
        }

        /// <summary>
        /// Builds the storage clause for a varray held as a LOB. The SecureFile/BasicFile token
        /// goes through its own keyword converter, and the tail is a LOB segment name or a set of
        /// LOB parameters.
        /// </summary>
        protected virtual OraVarrayStorageClause CreateVarrayStorageClause(
            Token store, 
            Token aas, 
            Token secureBasicFile, 
            Token lob, 
            OraLobSegnameOrLobParameters lobSegnameOrLobParameters)
        {
            return new OraVarrayStorageClause(
                ToAtom(store, OraKeywordKind.Store),
                ToAtom(aas, Keyword.Aas),
                ToSecureBasicFileKeyword(secureBasicFile),
                ToAtom(lob,OraKeywordKind.Lob),
                lobSegnameOrLobParameters
                );
        }

        /// <summary>
        /// Pairs a LOB segment identifier with its storage parameters.
        /// </summary>
        protected virtual OraVarrayStorageLobSegment CreateVarrayStorageLobSegment(SqlName ident, OraLobStorageParameters lsp)
        {
            return new OraVarrayStorageLobSegment(ident, lsp);
        }


        /// <summary>
        /// Builds a RETURN AS clause. The final token, which chooses between LOCATOR and VALUE, is
        /// mapped by ToLocatorOrValueKeyword and not by a fixed kind.
        /// </summary>
        protected virtual OraReturnAs CreateReturnAs(Token @return, Token @as, Token lv)
        {
            return new OraReturnAs(
                ToAtom(@return, Keyword.Return),
                ToAtom(@as, Keyword.Aas),
                ToLocatorOrValueKeyword(lv));
        }
        /// <summary>
        /// Wraps a parenthesized list of clauses for nested table storage, turning the list into a
        /// Sequence with ToSeq.
        /// </summary>
        protected virtual OraNestedTableProperties CreateNestedTableProperties(
            Token lpar,
            IList<SqlClause> items,
            Token rpar) {
            return new OraNestedTableProperties(
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                items.ToSeq(),
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Builds the nested table column properties. The column is given either as an identifier
        /// or as the COLUMN_VALUE keyword.
        /// </summary>
        protected virtual OraNestedTableColProperties CreateNestedTableColProperties(
            Token nested,
            Token table,
            SqlName n,
            Token cv,
            OraSubstitutableColumnClause sc,
            Token globalorlocal,
            Token store,
            Token aas,
            SqlName id,
            OraNestedTableProperties np,
            OraReturnAs rs)
        {
            // If n is non-null it is used and cv is ignored; otherwise the COLUMN_VALUE token is
            // converted. The explicit casts give both branches of the conditional the same Choice
            // type.
            return new OraNestedTableColProperties(
                ToAtom(nested, Keyword.Nested),
                ToAtom(table, Keyword.Table),
                n!=null?(Choice<SqlName,OraKeyword>)n:(Choice<SqlName,OraKeyword>)ToAtom(cv, OraKeywordKind.Column_Value),
                sc,
                ToGlobalOrLocalKeyword(globalorlocal),
                ToAtom(store, OraKeywordKind.Store),
                ToAtom(aas, Keyword.Aas),
                id,
                np,
                rs);
        }

        /// <summary>
        /// Pairs the COLUMN keyword and a column name with a substitutable column clause for an
        /// object type column.
        /// </summary>
        protected virtual OraObjectTypeColProperties CreateObjectTypeColProperties(
            Token column,
            SqlName columnName,
            OraSubstitutableColumnClause clause)
        {
            return new OraObjectTypeColProperties(
                ToAtom(column, Keyword.Column),
                columnName,
                clause);
        }

        /// <summary>
        /// Builds a VALUES LESS THAN clause. The bound values, each a literal or MAXVALUE, are
        /// passed to ToCommaSeq together with the comma tokens that separate them.
        /// </summary>
        protected virtual OraRangeValuesClause CreateRangeValuesClause(
            Token values,
            Token less,
            Token than,
            Token lpar,
            IList<OraLiteralOrMaxValue> items, 
            IList<Token> commas,
            Token rpar
            )
        {
            return new OraRangeValuesClause(
              ToAtom(values, Keyword.Values),
              ToAtom(less, OraKeywordKind.Less),
              ToAtom(than, OraKeywordKind.Than),
              ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
              ToCommaSeq(items, commas),
              ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar)
            );
        }

        /// <summary>
        /// Converts an ONLY or WRITE token into a typed keyword atom; a missing token gives null.
        /// </summary>
        protected virtual OraOnlyOrWriteKeyword ToOnlyOrWriteKeyword(Token token)
        {
            // The keyword kind comes from mapper.GetKeyword, which is given the token and the name
            // of the OnlyOrWrite type, so the same helper shape can serve other keyword enums.
            return
                token == null ? null :
                new OraOnlyOrWriteKeyword(
                    token.val,
                    mapper.GetKeyword<OnlyOrWrite>(token, typeof(OnlyOrWrite).Name),
                    ref this.CreateAtomMetadata(token));
        }
        /// <summary>
        /// Pairs the INDEXING keyword with an ON/OFF keyword node that the caller has already
        /// built.
        /// </summary>
        protected virtual OraIndexingClause CreateIndexingClause(
            Token indexing,
            SqlOnOffKeyword onoff)
        {
            return new OraIndexingClause(ToAtom(indexing, OraKeywordKind.Indexing), onoff);
            
        }
        
        /// <summary>
        /// Builds a READ ONLY or READ WRITE clause; the second token is sent to
        /// ToOnlyOrWriteKeyword so its kind records which word was used.
        /// </summary>
        protected virtual OraReadOnlyClause CreateReadOnlyClause(
            Token read,
            Token onlywrite
            )
        {
            return new OraReadOnlyClause(ToAtom(read, Keyword.Read), ToOnlyOrWriteKeyword(onlywrite));
                
        }
        /// <summary>
        /// Builds COMPRESS with an integer prefix length; the integer token becomes a literal
        /// through CreateLiteral.
        /// </summary>
        protected virtual OraPrefixCompressionCompress CreatePrefixCompressionCompress(Token compress, Token integer)
        {
            return new OraPrefixCompressionCompress(
                ToAtom(compress, OraKeywordKind.Compress),
                CreateLiteral(integer)
                );
        }
        /// <summary>
        /// Builds the NOCOMPRESS alternative, which has no length.
        /// </summary>
        protected virtual OraPrefixCompressionNoCompress CreatePrefixCompressionNoCompress(Token nocompress)
        {
            return new OraPrefixCompressionNoCompress(ToAtom(nocompress, OraKeywordKind.Nocompress));
        }
        /// <summary>
        /// Builds an OVERFLOW clause with its following segment clauses.
        /// </summary>
        protected virtual OraOverFlow CreateOverFlow(Token overflow, IList<SqlClause> sc)
        {
            // A null clause list becomes an empty Sequence, so an OVERFLOW with no attributes
            // still gives a node with an empty list.
            return new OraOverFlow(ToAtom(overflow, Keyword.Overflow),sc==null? new Sequence<SqlClause>(): sc.ToSeq());
        }

        /// <summary>
        /// Same null check and mapper lookup as ToOnlyOrWriteKeyword, here using the
        /// InternalExternal keyword type.
        /// </summary>
        protected virtual OraInternalExternalKeyword ToInternalExternalKeyword(Token token)
        {
            return
                token == null ? null :
                new OraInternalExternalKeyword(
                    token.val,
                    mapper.GetKeyword<InternalExternal>(token, typeof(InternalExternal).Name),
                    ref this.CreateAtomMetadata(token));
        }

        /// <summary>
        /// Gathers the table partition description items into a Sequence.
        /// </summary>
        protected virtual OraTablePartitionDescription CreateTablePartitionDescription(IList<OraTablePartitionDescriptionItem> items)
        {
            return new OraTablePartitionDescription(items.ToSeq());
        }

        /// <summary>
        /// Gathers the partition description options into one item node.
        /// </summary>
        protected virtual OraTablePartitionDescriptionOptionItem CreateTablePartitionDescriptionOption(IList<OraTablePartitionDescriptionOption> items)
        {
            return new OraTablePartitionDescriptionOptionItem(items.ToSeq());
        }

        /// <summary>
        /// Combines the in-memory attributes and the in-memory text part into one child node of the
        /// in-memory clause.
        /// </summary>
        protected virtual OraInmemoryClauseChild CreateInmemoryClauseChild(
            OraInmemoryAttributes inmemoryAttributes,
            OraInmemoryText inmemoryText
            )
        {
            return new OraInmemoryClauseChild(inmemoryAttributes, inmemoryText);
        }

        /// <summary>
        /// Pairs the TEXT keyword with either a plain name list or a list of column USING entries.
        /// </summary>
        protected virtual OraInmemoryText CreateInmemoryText(Token text, Choice<SqlNameList,OraColumnNameUsingSequence> list)
        {
            return new OraInmemoryText(ToAtom(text, Keyword.Text), list);
        }

        /// <summary>
        /// One entry of the form column USING policy name.
        /// </summary>
        protected virtual OraColumnNameUsingItem CreateColumnNameUsingItem(
            SqlName id,
            Token @using,
            SqlName pident)
        {
            return new OraColumnNameUsingItem(
                id,
                ToAtom(@using, Keyword.Using),
                pident);
        }

        /// <summary>
        /// Joins the column USING entries and their separating commas into the list that
        /// CreateInmemoryText accepts.
        /// </summary>
        protected virtual OraColumnNameUsingSequence CreateColumnNameUsingSequence(
           IList<OraColumnNameUsingItem> items,
           IList<Token> commas)
        {
            return new OraColumnNameUsingSequence(ToCommaSeq(items, commas));
        }

        /// <summary>
        /// Describes one range partition: the PARTITION keyword, an optional name, its VALUES LESS
        /// THAN clause, then the description and external data properties.
        /// </summary>
        protected virtual OraRangePartitionsItemFromSequence CreateRangePartitionsItemFromSequence(
            Token partition,
            SqlName name,
            OraRangeValuesClause rangeValuesClause,
            OraTablePartitionDescription tablePartitionDescription,
            OraExternalDataProps externalDataProps
            )
        {
            return new OraRangePartitionsItemFromSequence(
                ToAtom(partition, OraKeywordKind.Partition),
                name,
                rangeValuesClause,
                tablePartitionDescription,
                externalDataProps);
        }

        /// <summary>
        /// Builds the full range partitions clause: the PARTITION BY RANGE header node followed by
        /// the parenthesized, comma-separated partition items.
        /// </summary>
        protected virtual OraRangePartitions CreateRangePartitions(
            OraPartitionByRange pbr,
            Token lpar2,
            IList<OraRangePartitionsItemFromSequence> items,
            IList<Token> commas,
            Token rpar2

            )
        {
            return new OraRangePartitions(pbr, 
                ToAtom(lpar2, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(items, commas),
                ToAtom(rpar2, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Builds STORE IN ( names ), with the parenthesis tokens kept as punctuator atoms.
        /// </summary>
        protected virtual OraStoreIn CreateStoreIn(
            Token store,
            Token @in,
            Token lpar,
            SqlNameList nms,
            Token rpar
            )
        {
            return new OraStoreIn(
                ToAtom(store, OraKeywordKind.Store),
                ToAtom(@in, Keyword.In),
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                nms,
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Builds the INTERVAL ( expr ) part with its optional STORE IN node;
        /// CreatePartitionByRange receives it as its last argument.
        /// </summary>
        protected virtual OraPartitionByInterval CreatePartitionByInterval(
            Token interval,
            Token lpar,
            SqlExpr expr,
            Token rpar,
            OraStoreIn storeIn
            )
        {
            return new OraPartitionByInterval(ToAtom(interval,Keyword.Interval), 
                ToAtom(lpar,Miberia.AnsiSql.AST.Punctuator.Lpar), expr,
                ToAtom(rpar,Miberia.AnsiSql.AST.Punctuator.Rpar),storeIn);
        }

        /// <summary>
        /// Builds the PARTITION BY RANGE ( columns ) header; the interval node is attached to the
        /// header, not listed as a separate clause.
        /// </summary>
        protected virtual OraPartitionByRange CreatePartitionByRange(
            Token partition,
            Token by,
            Token range,
            Token lpar,
            SqlNameList nameList,
            Token rpar,
            OraPartitionByInterval partitionByInterval
            )
        {
            return new OraPartitionByRange(
                ToAtom(partition, OraKeywordKind.Partition),
                ToAtom(by, Keyword.By),
                ToAtom(range, Keyword.Range),
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                nameList,
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                partitionByInterval);
        }

        /// <summary>
        /// Builds composite range partitioning from the range header, the subpartition option and
        /// the parenthesized range partition descriptions.
        /// </summary>
        protected virtual OraCompositeRangePartitions CreateCompositeRangePartitions(
            OraPartitionByRange parByRng,
            OraSubPartitionOption st,
            Token lpar,
            IList<OraRangePartitionDesc> rngParDescSeq,
            IList<Token> commas,
            Token rpar
            )
        {
            return new OraCompositeRangePartitions(
                parByRng,
                st,
                ToAtom(lpar,Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(rngParDescSeq,commas),
                ToAtom(rpar,Miberia.AnsiSql.AST.Punctuator.Rpar)
                );
        }

        /// <summary>
        /// Builds a SUBPARTITION BY clause; the method kind token is mapped by
        /// ToHashListRangeKeyword and the column names follow in parentheses.
        /// </summary>
        protected virtual OraTableSubpartitioningClause CreateTablePartitioningClause(
            Token subpartition,
            Token by,
            Token keyw,
            Token lpar,
            SqlNameList nms,
            Token rpar)
        {
            return new OraTableSubpartitioningClause(
                ToAtom(subpartition,OraKeywordKind.Subpartition),
                ToAtom(by, Keyword.By),
                ToHashListRangeKeyword(keyw),
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                nms,
                ToAtom(rpar,Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Pairs the subpartitioning clause with an optional subpartition template for range
        /// subpartitioning.
        /// </summary>
        protected virtual OraSubpartitionByRange CreateSubpartitionByRange(
            OraTableSubpartitioningClause tableSubpartitioningClause,
            OraSubpartitionTemplate subpartitionTemplate)
        {
            return new OraSubpartitionByRange(
                tableSubpartitioningClause,
                subpartitionTemplate);
        }
        /// <summary>
        /// Same pairing as range subpartitioning, but the node type records list subpartitioning.
        /// </summary>
        protected virtual OraSubpartitionByList CreateSubpartitionByList(
            OraTableSubpartitioningClause tableSubpartitioningClause,
            OraSubpartitionTemplate subpartitionTemplate)
        {
            return new OraSubpartitionByList(
                tableSubpartitioningClause,
                subpartitionTemplate);
        }

        /// <summary>
        /// For hash subpartitioning, the second part is the either/or node built by
        /// CreateSubpartitionByHashOptions.
        /// </summary>
        protected virtual OraSubpartitionByHash CreateSubpartitionByHash(
             OraTableSubpartitioningClause tableSubpartitioningClause,
             OraSubpartitionsOrSubpartitionTemplate subpartitionsOrSubpartitionTemplate
            )
        {
            return new OraSubpartitionByHash(tableSubpartitioningClause, subpartitionsOrSubpartitionTemplate);
        }

        /// <summary>
        /// Picks between an explicit SUBPARTITIONS clause and a subpartition template.
        /// </summary>
        protected virtual OraSubpartitionsOrSubpartitionTemplate CreateSubpartitionByHashOptions(
            OraSubpartitionByHashSubpartitions subByHashCl,
            OraSubpartitionTemplate subTmpl)
        {
            // A non-null subByHashCl is stored and subTmpl is ignored. For example, passing (null,
            // template) stores the template, and passing (clause, template) stores only the
            // clause.
            return new OraSubpartitionsOrSubpartitionTemplate(subByHashCl != null?(Choice<OraSubpartitionByHashSubpartitions,OraSubpartitionTemplate>)subByHashCl: subTmpl);
        }
    }
}
