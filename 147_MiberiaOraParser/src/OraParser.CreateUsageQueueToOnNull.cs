/*
 * Builds Oracle AST nodes for table physical properties, organization and external-table clauses,
 * storage parameters, parallel options, collations and ON NULL, from scanner tokens and child
 * nodes the grammar has already built. Each factory wraps keyword and punctuation tokens with
 * ToAtom, number tokens with CreateLiteral, and lists with ToSeq or ToCommaSeq, then hands them to
 * a single node constructor. Where the grammar allows alternatives, the method picks the branch by
 * token kind, by null checks or by runtime type, and casts the chosen part to the node's Choice
 * type. The ToXxxKeyword helpers share one pattern built on the mapper field and
 * CreateAtomMetadata.
 */
using System.Collections.Generic;

using Miberia.AnsiSql.Parser;
using Tokens = Miberia.AnsiSql.Parser.Tokens;
using Miberia.Oracle.Sql.Parser;

using SchemaObjName = Miberia.AnsiSql.AST.SqlObjectName;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Ast = Miberia.Ora.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Ora.Parser
{
    #region OraParser
    public partial class OraParser: SqlParser
    {

        /// <summary>
        /// Tags the two tokens as USAGE and QUEUE keywords and keeps the queue name as it was
        /// parsed.
        /// </summary>
        protected virtual OraUsageQueue CreateUsageQueue(Token usk, Token quk,
			SqlName name)
		{
			return new OraUsageQueue(ToAtom(usk, Miberia.AnsiSql.AST.Keyword.Usage),
				ToAtom(quk, Miberia.AnsiSql.AST.Keyword.Queue),name);
		}

        /// <summary>
        /// Pairs an already built deferred segment clause with the ORGANIZATION keyword and its
        /// organization body.
        /// </summary>
        protected virtual OraOrganizationPhysicalPropertyStart CreatePhysicalPropertiesDeferredSegmentOrg(OraDeferredSegmentCreation defSeg,
			Token org, OraPhysicalPropertyOrganizationBody orgBody)
		{
			return new OraOrganizationPhysicalPropertyStart(defSeg, ToAtom(org, Ast.Keyword.Organization), orgBody);
		}

		/// <summary>
		/// Each of EXTERNAL, PARTITION and ATTRIBUTES is tagged as its own keyword, so the node
		/// keeps all three source tokens in order before the external table clause and reject
		/// limit.
		/// </summary>
		protected virtual OraExternalPartitionAttributesPhysicalPropertyStart CreatePhysicalPropertiesExternalPartitionAttributes(OraDeferredSegmentCreation defSeg,
			Token external, Token partition, Token attributes, OraExternalTableClause externalTableClause, OraRejectLimit rejectLimit)
		{
			return new OraExternalPartitionAttributesPhysicalPropertyStart(defSeg,ToAtom(external, Miberia.AnsiSql.AST.Keyword.External),
				ToAtom(partition, Miberia.AnsiSql.AST.Keyword.Partition), ToAtom(attributes, Miberia.AnsiSql.AST.Keyword.Attributes),
				externalTableClause, rejectLimit);
		}
        
        /// <summary>
        /// Takes no token, so the node holds only the deferred segment clause.
        /// </summary>
        protected virtual OraDeferredSegmentPhysicalPropertyStart CreateferredSegmentPhysicalPropertyStart(OraDeferredSegmentCreation deferredSegmentCreation)
        {
            return new OraDeferredSegmentPhysicalPropertyStart(deferredSegmentCreation);
        }

        /// <summary>
        /// The REJECT keyword comes from the Oracle keyword set and LIMIT from the ANSI set; both
        /// are kept as separate atoms.
        /// </summary>
        protected virtual OraRejectLimit CreateRejectLimit(Token reject, Token limit)
        {
            return new OraRejectLimit(ToAtom(reject, Ast.Keyword.Reject),
                ToAtom(limit, Miberia.AnsiSql.AST.Keyword.Limit));
        }

		/// <summary>
		/// ToCommaSeq interleaves column names with the separating commas; for CLUSTER c (a, b) it
		/// receives two names and one comma. The result is returned under the
		/// OraStartingPhysicalProperty type.
		/// </summary>
		protected virtual OraStartingPhysicalProperty CreatePhysicalPropertiesCluster(Token cluster,
			SqlName name, Token lpar, IList<SqlName> columnsNames, IList<Token> commas, Token rpar)
        {
			return new OraPhysicalPropertiesCluster(ToAtom(cluster, Miberia.AnsiSql.AST.Keyword.Cluster), 
				name, ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(columnsNames, commas),
				ToAtom(rpar, Punctuator.Rpar));
		}

		protected virtual OraPhysicalPropertiesOrgHeap CreatePhysicalPropertiesOrgHeap(Token heap, OraHeapOrgTableClause heapOrgTC)
        {
			return new OraPhysicalPropertiesOrgHeap(ToAtom(heap, Ast.Keyword.Heap), heapOrgTC);
        }

		/// <summary>
		/// The segment attribute clauses are turned into a sequence with ToSeq before they are
		/// stored on the index-organized node.
		/// </summary>
		protected virtual OraPhysicalPropertiesOrgIndex CreatePhysicalPropertiesOrgIndex(Token index, OraPrefixCompression prefixCompression,
			IList<SqlClause> segmentAttributeClause, OraIndexOrgTableClause indexOrgTableClause)
		{
			return new OraPhysicalPropertiesOrgIndex(ToAtom(index, Miberia.AnsiSql.AST.Keyword.Index), prefixCompression, segmentAttributeClause.ToSeq(), indexOrgTableClause);
		}

		protected virtual OraIndexOrgTableClause CreateIndexOrgTableClause(IList<OraMappingPctthresholdPrefix> items,
			OraIndexOrgOverflowClause indexOrgOverflowClause)
		{
			return new OraIndexOrgTableClause(items.ToSeq(), indexOrgOverflowClause);
		}

		/// <summary>
		/// Keeps the first non-null of mtc, pti and pc in that order; for example, with mtc null
		/// and pti set, pti wins even if pc is also set. If all three are null, the null pc is
		/// wrapped. Each branch is cast to the Choice type because the ternary's branches differ in
		/// type.
		/// </summary>
		protected virtual OraMappingPctthresholdPrefix CreateMappingPctthresholdPrefix(OraMappingTableClause mtc, OraPctthresholdInteger pti, OraPrefixCompression pc)
		{
			return new OraMappingPctthresholdPrefix(mtc!=null?mtc:pti!=null ? (Choice<OraMappingTableClause, OraPctthresholdInteger, OraPrefixCompression>)pti : (Choice<OraMappingTableClause, OraPctthresholdInteger, OraPrefixCompression>)pc);
		}

		protected virtual OraPctthresholdInteger CreatePctthresholdInteger(Token ptd, Token intc)
		{
			return new OraPctthresholdInteger(ToAtom(ptd, Ast.Keyword.Pctthreshold), CreateLiteral(intc));
		}
        
		/// <summary>
		/// A parsed MAPPING TABLE node takes priority; only when mt is null is the token mn tagged
		/// as NOMAPPING.
		/// </summary>
		protected virtual OraMappingTableClause CreateMappingTableClause(OraMappingTable mt, Token mn)
		{
			return new OraMappingTableClause(mt!=null?mt:(Choice<OraMappingTable, OraKeyword>)ToAtom(mn, Ast.Keyword.Nomapping));
		}

		protected virtual OraMappingTable CreateMappingTable(Token mpp, Token tb)
		{
			return new OraMappingTable(ToAtom(mpp, Ast.Keyword.Mapping), ToAtom(tb, Miberia.AnsiSql.AST.Keyword.Table));
		}

		protected virtual OraIndexOrgOverflowClause CreateIndexOrgOverflowClause(Token including, SqlName columnName, Token overflow, IList<Miberia.AnsiSql.AST.SqlClause> segmentAttributeClause)
		{
			// INCLUDING and the column name are optional, so they are stored as Option values,
			// while OVERFLOW is held as a plain keyword.
			Option<SqlKeyword> ii = ToAtom(including, Miberia.AnsiSql.AST.Keyword.Including);
			Option<SqlName> c = columnName;
			SqlKeyword o = ToAtom(overflow, Miberia.AnsiSql.AST.Keyword.Overflow);
			// A null list yields a null sequence here, and the next line replaces it with an empty
			// one, so the node always gets a non-null sequence.
			Sequence<Miberia.AnsiSql.AST.SqlClause> saclause = segmentAttributeClause != null ? segmentAttributeClause.ToSeq() : null;
			if (saclause == null) saclause = new Sequence<Miberia.AnsiSql.AST.SqlClause>();
			return new OraIndexOrgOverflowClause(ii, c, o, saclause);
		}

		protected virtual OraPhysicalPropertiesOrgExternal CreatePhysicalPropertiesOrgExternal(Token external, OraExternalTableClause externalTableClause)
		{
			return new OraPhysicalPropertiesOrgExternal(ToAtom(external, Miberia.AnsiSql.AST.Keyword.External), externalTableClause);
		}

		protected virtual OraExternalTableClause CreateExternalTableClause(Token lpar, Token type, Token accessDriverKeyword,
			OraExternalDataProps externalDataProps, Token rpar, OraRejectLimitValue rejectLimitValue, OraInmemoryTableClause inmemoryTableClause)
		{
			// The access driver token goes through ToAccessDriverTypesKeyword, which returns null
			// when the token is null.
			return new OraExternalTableClause(ToAtom(lpar, Punctuator.Lpar), ToAtom(type, Miberia.AnsiSql.AST.Keyword.Type),
				ToAccessDriverTypesKeyword(accessDriverKeyword), externalDataProps, ToAtom(rpar, Punctuator.Rpar),
				rejectLimitValue, inmemoryTableClause);
		}

		/// <summary>
		/// Returns null for a null token, so an absent optional keyword stays absent. Otherwise the
		/// mapper resolves the token to a LogfileNologfile value, and the atom metadata is built
		/// into the local meta and passed by reference.
		/// </summary>
		protected virtual OraLogfileNologfileKeyword ToLogfileNologfileKeyword(Token tk)
		{
			if (tk == null) return null;
			string name = "LogfileNologfile";
			AtomMetadata meta;
			return new OraLogfileNologfileKeyword(tk.val,
				mapper.GetKeyword<LogfileNologfile>(tk, name),
				ref CreateAtomMetadata(tk, out meta));
		}

		/// <summary>
		/// Follows the same pattern as ToLogfileNologfileKeyword, resolving the token against
		/// CompatibleLatest.
		/// </summary>
		protected virtual OraCompatibleLatestKeyword ToCompatibleLatestKeyword(Token tk)
		{
			if (tk == null) return null;
			string name = "CompatibleLatest";
			AtomMetadata meta;
			return new OraCompatibleLatestKeyword(tk.val,
				mapper.GetKeyword<CompatibleLatest>(tk, name),
				ref CreateAtomMetadata(tk, out meta));
		}

		/// <summary>
		/// Follows the same pattern, resolving the token against DatapumpAccessParameters under the
		/// literal name given here.
		/// </summary>
		protected virtual OraDatapumpAccessParameterKeyword ToDatapumpAccessParameterKeyword(Token tk)
		{
			if (tk == null) return null;
			string name = "DatapumpAccessParameters";
			AtomMetadata meta;
			return new OraDatapumpAccessParameterKeyword(tk.val,
				mapper.GetKeyword<DatapumpAccessParameters>(tk, name),
				ref CreateAtomMetadata(tk, out meta));
		}

		protected virtual OraAccessDriverTypesKeyword ToAccessDriverTypesKeyword(Token token)
		{
			if (token != null)
			{
				// The name passed to the mapper is taken from the enum type's name rather than
				// written as a literal string.
				string name = typeof(AccessDriverTypes).Name;
				AtomMetadata meta;
				return new OraAccessDriverTypesKeyword(token.val,
					mapper.GetKeyword<AccessDriverTypes>(token, name),
					ref CreateAtomMetadata(token, out meta));
			}
			return null;
		}

        /// <summary>
        /// The integer token becomes a literal and the unit token is mapped by ToSizeClauseKeyword.
        /// </summary>
        protected virtual OraSizeClause CreateSizeClause(Token integer, Token key)
        {
            return new OraSizeClause(CreateLiteral(integer), ToSizeClauseKeyword(key));
        }

        /// <summary>
        /// sizeorkeyword must not be null because its kind is read here. An integer constant
        /// becomes a literal, as in MAXEXTENTS 10; any other token is tagged as UNLIMITED.
        /// </summary>
        protected virtual OraMaxextents CreateMaxextents(Token mex, Token sizeorkeyword)
        {
            return new OraMaxextents(ToAtom(mex, Ast.Keyword.Maxextents),
                sizeorkeyword.kind == Tokens._INTCON ? (Choice<Miberia.AnsiSql.AST.SqlLiteral, OraKeyword>)CreateLiteral(sizeorkeyword) :
                (Choice<Miberia.AnsiSql.AST.SqlLiteral, OraKeyword>)ToAtom(sizeorkeyword, Ast.Keyword.Unlimited));
        }

		/// <summary>
		/// The second argument is either a Token, which is tagged as UNLIMITED, or a size clause.
		/// An object of any other type becomes null through the as cast.
		/// </summary>
		protected virtual OraMaxSizeClause CreateMaxSizeClause(Token max, object SizeorKeyword)
		{
			Token tk = SizeorKeyword as Token;
			if(tk != null)
			{
				return new OraMaxSizeClause(ToAtom(max, Ast.Keyword.Maxextents),
				(Choice<OraSizeClause, OraKeyword>)ToAtom(tk, Ast.Keyword.Unlimited));
			}
			else 
			{
				return new OraMaxSizeClause(ToAtom(max, Ast.Keyword.Maxextents),
					(Choice<OraSizeClause, OraKeyword>)(SizeorKeyword as OraSizeClause));
			}
		}

		protected virtual OraInitial CreateInitial(Token initial, OraSizeClause size)
		{
			return new OraInitial(ToAtom(initial, Ast.Keyword.Initial), size);
		}

		protected virtual OraNext CreateNext(Token next, Ast.OraSizeClause size)
		{
			return new OraNext(ToAtom(next, Miberia.AnsiSql.AST.Keyword.Next), size);
		}

        /// <summary>
        /// The extent count is kept as a literal built from the integer token.
        /// </summary>
        protected virtual OraMinextents CreateMinextents(Token minextents, Token integer)
        {
            return new OraMinextents(ToAtom(minextents, Ast.Keyword.Minextents), CreateLiteral(integer));
        }

        protected virtual OraPctIncrease CreatePctIncrease(Token pctincrease, Token integer)
        {
            return new OraPctIncrease(ToAtom(pctincrease, Ast.Keyword.Pctincrease), CreateLiteral(integer));
        }

        protected virtual OraFreeLists CreateFreeLists(Token free, Token integer)
        {
            return new OraFreeLists(ToAtom(free, Ast.Keyword.Freelists), CreateLiteral(integer));
        }

        /// <summary>
        /// The keyword atoms keep the FREELISTS GROUPS pair apart from the count literal.
        /// </summary>
        protected virtual OraFreeList CreateFreeList(Token free, Token groups, Token integer)
        {
            return new OraFreeList(ToAtom(free, Ast.Keyword.Freelists), ToAtom(groups, Miberia.AnsiSql.AST.Keyword.Groups), CreateLiteral(integer));
        }

		/// <summary>
		/// A Token argument is tagged as the NULL keyword, as in OPTIMAL NULL. Anything else is
		/// cast to a size clause, and a non-size object yields null.
		/// </summary>
		protected virtual OraOptimal CreateOptimal(Token optimal, object KeywordOrSize)
        {
			Token tk = KeywordOrSize as Token;
			if(tk != null)
			{
            return new OraOptimal(ToAtom(optimal, Ast.Keyword.Optimal),
				(Choice<Ast.OraSizeClause, Miberia.AnsiSql.AST.SqlKeyword>)ToAtom(tk,Miberia.AnsiSql.AST.Keyword.Null));
			}
			else
			{
				return new OraOptimal(ToAtom(optimal, Ast.Keyword.Optimal),
					(Choice<Ast.OraSizeClause, Miberia.AnsiSql.AST.SqlKeyword>)(KeywordOrSize as Ast.OraSizeClause));
			}
        }

		protected virtual OraEncrypt CreateEncrypt(Token enc)
        {
            return new OraEncrypt(ToAtom(enc, Ast.Keyword.Encrypt));
        }

		/// <summary>
		/// The pool name token is mapped by ToKeepRecycleDefaultKeyword, while the leading token is
		/// tagged as BUFFER_POOL.
		/// </summary>
		protected virtual OraBufferPool CreateBufferPool(Token buffer, Token tk)
		{
			return new OraBufferPool(ToAtom(buffer, Ast.Keyword.Buffer_Pool), 
				ToKeepRecycleDefaultKeyword(tk));
		}

		/// <summary>
		/// The choice token is mapped by ToKeepNoneDefaultKeyword, while the leading token is
		/// tagged as FLASH_CACHE.
		/// </summary>
		protected virtual OraFlashCache CreateFlashCache(Token flash, Token tk)
		{
			return new OraFlashCache(ToAtom(flash, Ast.Keyword.Flash_Cache), ToKeepNoneDefaultKeyword(tk));
		}

		/// <summary>
		/// The storage items keep the order in which they were parsed between the two parenthesis
		/// atoms.
		/// </summary>
		protected virtual OraStorageClause CreateStorageClause(Token storage, Token lpar, 
			IList<OraStorageClauseItem> items, Token rpar)
		{
			return new OraStorageClause(ToAtom(storage, Ast.Keyword.Storage), ToAtom(lpar, Punctuator.Lpar), items.ToSeq(), ToAtom(rpar, Punctuator.Rpar));
		}

		protected virtual OraExceptionsClause CreateExceptionsClause(Token exceptions, Token into, SqlName tablename)
		{
			return new OraExceptionsClause(ToAtom(exceptions, Ast.Keyword.Exceptions), ToAtom(into, Miberia.AnsiSql.AST.Keyword.Into), tablename);
		}

        /// <summary>
        /// The degree literal and the options node are passed through as given.
        /// </summary>
        protected virtual OraParallel CreateParallel(Token parallel, Token integer,
			OraParallelOptions parallelOptions)
        {
			return new OraParallel(ToAtom(parallel, Miberia.AnsiSql.AST.Keyword.Parallel),
				CreateLiteral(integer), parallelOptions);
        }

		protected virtual OraParallelOptions CreateParallelOptions(Token lpar, IList<OraParallelOptionItem> items, Token rpar)
		{
			return new OraParallelOptions(ToAtom(lpar, Punctuator.Lpar), items.ToSeq(), ToAtom(rpar, Punctuator.Rpar));
		}
		
		/// <summary>
		/// intdef must not be null since its kind is read. In (DEGREE 4) it becomes a literal; in
		/// (INSTANCES DEFAULT) it becomes the DEFAULT keyword. The leading token is mapped through
		/// ToOraDegreeOrInstances.
		/// </summary>
		protected virtual OraParallelOptionItem CreateParallelOptionItem(Token dein, Token intdef)
		{
			return new OraParallelOptionItem(ToOraDegreeOrInstances(dein), intdef.kind == Tokens._INTCON ? (Choice<SqlLiteral, SqlKeyword>)CreateLiteral(intdef) : (Choice<SqlLiteral, SqlKeyword>)ToAtom(intdef, Miberia.AnsiSql.AST.Keyword.Default));
		}
		
		/// <summary>
		/// Returns null for a null token; otherwise it maps the token against DegreeOrInstances,
		/// using the same metadata pattern as the other keyword helpers.
		/// </summary>
		protected virtual OraDegreeOrInstancesKeyword ToOraDegreeOrInstances(Token token)
		{
			if (token != null)
			{
				string name = typeof(DegreeOrInstances).Name;
				AtomMetadata meta;
				return new OraDegreeOrInstancesKeyword(token.val,
					mapper.GetKeyword<DegreeOrInstances>(token, name),
					ref CreateAtomMetadata(token, out meta));
			}
			return null;
		}

		protected virtual OraNoParallel CreateNoParallel(Token noparallel)
        {
            return new OraNoParallel(ToAtom(noparallel, Ast.Keyword.Noparallel));
        }

		protected virtual OraCollate CreateCollate(Token collate, SqlName collName)
        {
            return new OraCollate(ToAtom(collate, Miberia.AnsiSql.AST.Keyword.Collate), collName);
        }

		/// <summary>
		/// Tagged as COLLATION, unlike CreateCollate above, which tags its token as COLLATE.
		/// </summary>
		protected virtual OraCollation CreateCollation(Token collation, SqlName collName)
		{
			return new OraCollation(ToAtom(collation, Miberia.AnsiSql.AST.Keyword.Collation), collName);
		}

		/// <summary>
		/// Wraps the already built default collation clause without adding any token of its own.
		/// </summary>
		protected virtual OraRelationalTableDefaultCollation CreateDefaultCollation(OraDefaultCollationClause cs)
        {
            return new OraRelationalTableDefaultCollation(cs);
        }


		/// <summary>
		/// Stores ON and NULL as two separate keyword atoms in source order.
		/// </summary>
		protected virtual OraOnNull CreateOnNull(Token on, Token nll)
		{
			return new OraOnNull(ToAtom(on, Miberia.AnsiSql.AST.Keyword.On),ToAtom(nll, Miberia.AnsiSql.AST.Keyword.Null));
		}
	}
    #endregion
}
