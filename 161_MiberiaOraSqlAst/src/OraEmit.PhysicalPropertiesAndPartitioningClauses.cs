/*
 * Factory methods on the Oracle emitter that build syntax-tree nodes for organization,
 * compression, in-memory, directory and partitioning clauses. Each node kind has a public builder
 * and an internal Create method. The public builder makes its own keyword and punctuator tokens,
 * using Instance.Keyword for the Ora keyword set and SqlEmit.Instance for ANSI keywords and
 * punctuators, and attaches the caller's comments to each token it makes. It then fills in omitted
 * arguments and hands everything to Create, which only calls the node constructor. Omitted
 * optional children go through Option.New, omitted sequences become the type's Empty instance,
 * some omitted children are replaced by nodes from other builders called with no arguments, and
 * parameters with no default are passed through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
		#region OraOrganizationPhysicalPropertyStart
		/// <remarks>
		/// OraOrganizationPhysicalPropertyStart grammar:
		/// ( Keyword.Organization | OraKeyword.Organization ) OraPhysicalPropertyOrganizationBody [OraDeferredSegmentCreation]
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraOrganizationPhysicalPropertyStart OrganizationPhysicalPropertyStart(OraPhysicalPropertyOrganizationBody organizationBody, OraDeferredSegmentCreation deferredSegment = null, Zenletia.Common.AST.Comments comments = default)
		{
			// The keyword comes from the Ora keyword set, and the optional deferred segment is
			// wrapped with Option.New rather than replaced by a default. The Create call takes the
			// deferred segment first, ahead of the keyword, which is not the order the grammar
			// lists them in.
			return CreateOrganizationPhysicalPropertyStart(Option.New(deferredSegment), Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Organization, comments), organizationBody);
		}

		/// <summary>
		/// Constructor argument order here is deferredSegment, keyword, body; callers that build
		/// tokens themselves must pass them in this order, and nothing is defaulted or null-checked
		/// on this path.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraOrganizationPhysicalPropertyStart CreateOrganizationPhysicalPropertyStart(Option<OraDeferredSegmentCreation> deferredSegment, OraKeyword organization, OraPhysicalPropertyOrganizationBody organizationBody)
		{
			return new OraOrganizationPhysicalPropertyStart(deferredSegment, organization, organizationBody);
		}
		#endregion OraOrganizationPhysicalPropertyStart

		#region OraPctthresholdInteger
		/// <remarks>
		/// OraPctthresholdInteger grammar:
		/// ( Keyword.Pctthreshold | OraKeyword.Pctthreshold ) SqlLiteral
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraPctthresholdInteger PctthresholdInteger(Miberia.AnsiSql.AST.SqlLiteral number, Zenletia.Common.AST.Comments comments = default)
		{
			// Only the PCTTHRESHOLD keyword is created here; the literal is passed on unchanged,
			// with no check of its value or kind in this method.
			return CreatePctthresholdInteger(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Pctthreshold, comments), number);
		}

		[ExcludeFromCodeCoverage]
		internal OraPctthresholdInteger CreatePctthresholdInteger(OraKeyword pctthreshold, Miberia.AnsiSql.AST.SqlLiteral number)
		{
			return new OraPctthresholdInteger(pctthreshold, number);
		}
		#endregion OraPctthresholdInteger

		#region OraPhysicalPropertiesCluster
		/// <remarks>
		/// OraPhysicalPropertiesCluster grammar:
		/// ( Keyword.Cluster | OraKeyword.Cluster ) SqlName SqlPunctuator SqlName *(SqlPunctuator SqlName) SqlPunctuator
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraPhysicalPropertiesCluster PhysicalPropertiesCluster(SqlName clusterName, Sequence<SqlName, SqlComma> clusterKeyColumnList = null, Zenletia.Common.AST.Comments comments = default)
		{
			// The same comments value is attached to the CLUSTER keyword and to both parentheses.
			// A null key-column list becomes Sequence.Empty, so PhysicalPropertiesCluster(name)
			// still builds a node holding the keyword, the name, both parentheses and a column
			// sequence with zero items.
			return CreatePhysicalPropertiesCluster(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cluster, comments), clusterName, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (clusterKeyColumnList is null ? Sequence<SqlName, SqlComma>.Empty : clusterKeyColumnList), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		/// <summary>
		/// The parentheses are separate arguments, so a caller using this method directly supplies
		/// its own punctuator tokens and their comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPhysicalPropertiesCluster CreatePhysicalPropertiesCluster(Miberia.AnsiSql.AST.SqlKeyword cluster, Miberia.AnsiSql.AST.SqlName clusterName, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<SqlName, SqlComma> clusterKeyColumnList, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			return new OraPhysicalPropertiesCluster(cluster, clusterName, lpar, clusterKeyColumnList, rpar);
		}
		#endregion OraPhysicalPropertiesCluster

		#region OraPhysicalPropertiesOrgExternal
		/// <remarks>
		/// OraPhysicalPropertiesOrgExternal grammar:
		/// ( Keyword.External | OraKeyword.External ) [OraExternalTableClause]
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraPhysicalPropertiesOrgExternal PhysicalPropertiesOrgExternal(OraExternalTableClause orgExternalTableClause = null, Zenletia.Common.AST.Comments comments = default)
		{
			// A missing external table clause is not left absent: it is replaced by the node from
			// Instance.ExternalTableClause(), so the built node always holds a clause object even
			// though the grammar marks it optional.
			return CreatePhysicalPropertiesOrgExternal(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External, comments), (orgExternalTableClause is null ? Instance.ExternalTableClause() : orgExternalTableClause));
		}

		/// <summary>
		/// Unlike the heap variant, the external table clause is a plain parameter rather than an
		/// Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPhysicalPropertiesOrgExternal CreatePhysicalPropertiesOrgExternal(Miberia.AnsiSql.AST.SqlKeyword external, OraExternalTableClause orgExternalTableClause)
		{
			return new OraPhysicalPropertiesOrgExternal(external, orgExternalTableClause);
		}
		#endregion OraPhysicalPropertiesOrgExternal

		#region OraPhysicalPropertiesOrgHeap
		/// <remarks>
		/// OraPhysicalPropertiesOrgHeap grammar:
		/// ( Keyword.Heap | OraKeyword.Heap ) [OraHeapOrgTableClause]
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraPhysicalPropertiesOrgHeap PhysicalPropertiesOrgHeap(OraHeapOrgTableClause heapOrgTableClause = null, Zenletia.Common.AST.Comments comments = default)
		{
			// The optional clause goes through Option.New instead of being replaced by a default
			// node, in contrast to the external and index-organized variants; HEAP comes from the
			// Ora keyword set.
			return CreatePhysicalPropertiesOrgHeap(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Heap, comments), Option.New(heapOrgTableClause));
		}

		/// <summary>
		/// Takes the heap clause as an Option, matching its optional place in the grammar.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPhysicalPropertiesOrgHeap CreatePhysicalPropertiesOrgHeap(OraKeyword heap, Option<OraHeapOrgTableClause> heapOrgTableClause)
		{
			return new OraPhysicalPropertiesOrgHeap(heap, heapOrgTableClause);
		}
		#endregion OraPhysicalPropertiesOrgHeap

		#region OraPhysicalPropertiesOrgIndex
		/// <remarks>
		/// OraPhysicalPropertiesOrgIndex grammar:
		/// ( Keyword.Index_ | OraKeyword.Index ) [OraPrefixCompression] *(SqlClause) [OraIndexOrgTableClause]
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraPhysicalPropertiesOrgIndex PhysicalPropertiesOrgIndex(OraPrefixCompression prefixCompression = null, Sequence<SqlClause> segmentAttributeClause = null, OraIndexOrgTableClause indexOrgTableClause = null, Zenletia.Common.AST.Comments comments = default)
		{
			// Each optional part is handled differently: prefix compression goes through
			// Option.New, a null segment attribute sequence becomes Sequence<SqlClause>.Empty, and
			// a null index-organized table clause is replaced with Instance.IndexOrgTableClause().
			// INDEX is taken from the ANSI keyword set via SqlEmit.
			return CreatePhysicalPropertiesOrgIndex(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments), Option.New(prefixCompression), (segmentAttributeClause is null ? Sequence<SqlClause>.Empty : segmentAttributeClause), (indexOrgTableClause ?? Instance.IndexOrgTableClause()));
		}

		/// <summary>
		/// Only prefix compression arrives as an Option; the segment sequence and the
		/// index-organized clause are plain values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPhysicalPropertiesOrgIndex CreatePhysicalPropertiesOrgIndex(Miberia.AnsiSql.AST.SqlKeyword index, Option<OraPrefixCompression> prefixCompression, Sequence<SqlClause> segmentAttributeClause, OraIndexOrgTableClause indexOrgTableClause)
		{
			return new OraPhysicalPropertiesOrgIndex(index, prefixCompression, segmentAttributeClause, indexOrgTableClause);
		}
		#endregion OraPhysicalPropertiesOrgIndex

		#region OraPrefixCompressionCompress
		/// <remarks>
		/// OraPrefixCompressionCompress grammar:
		/// ( OraKeyword.Compress ) [SqlLiteral]
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraPrefixCompressionCompress PrefixCompressionCompress(SqlLiteral integer = null, Zenletia.Common.AST.Comments comments = default)
		{
			// The integer literal, null when omitted, goes through Option.New; COMPRESS comes from
			// the Ora keyword set.
			return CreatePrefixCompressionCompress(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Compress, comments), Option.New(integer));
		}

		[ExcludeFromCodeCoverage]
		internal OraPrefixCompressionCompress CreatePrefixCompressionCompress(OraKeyword compress, Option<SqlLiteral> integer)
		{
			return new OraPrefixCompressionCompress(compress, integer);
		}
		#endregion OraPrefixCompressionCompress

		#region OraPrefixCompressionNoCompress
		/// <remarks>
		/// OraPrefixCompressionNoCompress grammar:
		/// ( OraKeyword.Nocompress )
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraPrefixCompressionNoCompress PrefixCompressionNoCompress(Zenletia.Common.AST.Comments comments = default)
		{
			// The clause is the keyword alone, so the only input is the comments attached to it.
			return CreatePrefixCompressionNoCompress(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Nocompress, comments));
		}

		[ExcludeFromCodeCoverage]
		internal OraPrefixCompressionNoCompress CreatePrefixCompressionNoCompress(OraKeyword nocompress)
		{
			return new OraPrefixCompressionNoCompress(nocompress);
		}
		#endregion OraPrefixCompressionNoCompress

		#region OraColumnNameUsingItem
		/// <remarks>
		/// OraColumnNameUsingItem grammar:
		/// SqlName ( Keyword.Using ) SqlName
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraColumnNameUsingItem ColumnNameUsingItem(SqlName columnName, SqlName policyName, Zenletia.Common.AST.Comments comments = default)
		{
			// The USING keyword sits between the two names and takes the comments; the column name
			// is stored first and the policy name last.
			return CreateColumnNameUsingItem(columnName, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), policyName);
		}

		[ExcludeFromCodeCoverage]
		internal OraColumnNameUsingItem CreateColumnNameUsingItem(Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlKeyword @using, Miberia.AnsiSql.AST.SqlName policyName)
		{
			return new OraColumnNameUsingItem(columnName, @using, policyName);
		}
		#endregion OraColumnNameUsingItem

		#region OraColumnNameUsingSequence
		/// <remarks>
		/// OraColumnNameUsingSequence grammar:
		/// *(OraColumnNameUsingItem SqlComma)
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraColumnNameUsingSequence ColumnNameUsingSequence(Sequence<OraColumnNameUsingItem, SqlComma> items = null)
		{
			// There is no comments parameter because no token is created here; a null list is
			// replaced with Sequence.Empty, so Create never receives null from this path.
			return CreateColumnNameUsingSequence((items is null ? Sequence<OraColumnNameUsingItem, SqlComma>.Empty : items));
		}

		[ExcludeFromCodeCoverage]
		internal OraColumnNameUsingSequence CreateColumnNameUsingSequence(Sequence<OraColumnNameUsingItem, SqlComma> items)
		{
			// Empty input goes to the constructor overload that also receives a LocationInfo by
			// reference; any non-empty sequence uses the single-argument overload.
			if (items.IsEmpty && items.IsEmpty)
			{
				// A default-constructed LocationInfo is held in a local so that it can be passed
				// by ref.
				var location = new LocationInfo();
				return new OraColumnNameUsingSequence(items, ref location);
			}

			return new OraColumnNameUsingSequence(items);
		}
		#endregion OraColumnNameUsingSequence

		#region OraInmemoryClause
		/// <remarks>
		/// OraInmemoryClause grammar:
		/// OraNoInmemory | OraInmemoryClauseChild
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraInmemoryClause InmemoryClause(Choice<OraNoInmemory, OraInmemoryClauseChild> item)
		{
			// The caller picks the NO INMEMORY form or the attributes form by building the Choice;
			// no token or default is added here, so there is no comments parameter.
			return CreateInmemoryClause(item);
		}

		[ExcludeFromCodeCoverage]
		internal OraInmemoryClause CreateInmemoryClause(Choice<OraNoInmemory, OraInmemoryClauseChild> item)
		{
			return new OraInmemoryClause(item);
		}
		#endregion OraInmemoryClause

		#region OraInmemoryClauseChild
		/// <remarks>
		/// OraInmemoryClauseChild grammar:
		/// OraInmemoryAttributes [ OraInmemoryText ]
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraInmemoryClauseChild InmemoryClauseChild(OraInmemoryAttributes attributes = null, OraInmemoryText inmemoryText = null)
		{
			// No keyword is made here. A null attributes argument is replaced by
			// Instance.InmemoryAttributes(), while the TEXT part stays optional through
			// Option.New.
			return CreateInmemoryClauseChild((attributes is null ? Instance.InmemoryAttributes() : attributes), Option.New(inmemoryText));
		}

		/// <summary>
		/// Attributes are a plain value and only the TEXT part is an Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraInmemoryClauseChild CreateInmemoryClauseChild(OraInmemoryAttributes attributes, Option<OraInmemoryText> inmemoryText)
		{
			return new OraInmemoryClauseChild(attributes, inmemoryText);
		}
		#endregion OraInmemoryClauseChild

		#region OraInmemoryText
		/// <remarks>
		/// OraInmemoryText grammar:
		/// ( OraKeyword.Text ) OraNameListOrOraColumnNameUsing
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraInmemoryText InmemoryText(Choice<SqlNameList, OraColumnNameUsingSequence> items, Zenletia.Common.AST.Comments comments = default)
		{
			// TEXT is taken from the ANSI keyword set via SqlEmit; the Choice decides whether a
			// plain name list or a sequence of column USING policy items follows it.
			return CreateInmemoryText(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Text, comments), items);
		}

		[ExcludeFromCodeCoverage]
		internal OraInmemoryText CreateInmemoryText(Miberia.AnsiSql.AST.SqlKeyword text, Choice<SqlNameList, OraColumnNameUsingSequence> items)
		{
			return new OraInmemoryText(text, items);
		}
		#endregion OraInmemoryText

		#region OraAutomaticStoreIn
		/// <remarks>
		/// OraAutomaticStoreIn grammar:
		/// ( OraKeyword.Automatic ) [OraStoreIn]
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraAutomaticStoreIn AutomaticStoreIn(OraStoreIn storeIn = null, Zenletia.Common.AST.Comments comments = default)
		{
			// Only the AUTOMATIC keyword is created; the store-in part goes through Option.New.
			return CreateAutomaticStoreIn(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Automatic, comments), Option.New(storeIn));
		}

		[ExcludeFromCodeCoverage]
		internal OraAutomaticStoreIn CreateAutomaticStoreIn(OraKeyword automatic, Option<OraStoreIn> storeIn)
		{
			return new OraAutomaticStoreIn(automatic, storeIn);
		}
		#endregion OraAutomaticStoreIn

		#region OraCommonListPartition
		/// <remarks>
		/// OraCommonListPartition grammar:
		/// ( OraKeyword.Partition ) ( Keyword.By | OraKeyword.By2 ) ( OraKeyword.List ) SqlPunctuator SqlNameList SqlPunctuator [OraAutomaticStoreIn]
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraCommonListPartition CommonListPartition(SqlNameList columns = null, OraAutomaticStoreIn automatic = null, Zenletia.Common.AST.Comments comments = default)
		{
			// Builds three keywords (PARTITION and LIST from the Ora set, BY from the ANSI set)
			// and both parentheses, each carrying the same comments. With no arguments, as in
			// CommonListPartition(), the columns become the list from SqlEmit.Instance.NameList()
			// and the automatic part is Option.New(null).
			return CreateCommonListPartition(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Partition, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.List, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (columns ?? SqlEmit.Instance.NameList()), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), Option.New(automatic));
		}

		/// <summary>
		/// Parameters follow the grammar order, so the seven values are stored in the order they
		/// appear in the clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCommonListPartition CreateCommonListPartition(OraKeyword partition, Miberia.AnsiSql.AST.SqlKeyword by, OraKeyword list, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlNameList columns, Miberia.AnsiSql.AST.SqlPunctuator rpar, Option<OraAutomaticStoreIn> automatic)
		{
			return new OraCommonListPartition(partition, by, list, lpar, columns, rpar, automatic);
		}
		#endregion OraCommonListPartition

		#region OraCompositeHashPartition
		/// <remarks>
		/// OraCompositeHashPartition grammar:
		/// ( OraKeyword.Partition ) ( Keyword.By | OraKeyword.By2 ) ( Keyword.Hash | OraKeyword.Hash2 ) SqlPunctuator SqlNameList SqlPunctuator [OraSubPartitionOption] ( OraIndividualHashPartitions | OraHashPartitionByQuantity )
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraCompositeHashPartition CompositeHashPartition(Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity, SqlNameList columns = null, OraSubPartitionOption subPartitionByRangeOrListOrHash = null, Zenletia.Common.AST.Comments comments = default)
		{
			// The hash-partition Choice is required and comes first in this signature but last in
			// the Create call and in the grammar. Columns fall back to
			// SqlEmit.Instance.NameList(), the subpartition option goes through Option.New, and
			// HASH is taken from the ANSI keyword set.
			return CreateCompositeHashPartition(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Partition, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Hash, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (columns ?? SqlEmit.Instance.NameList()), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), Option.New(subPartitionByRangeOrListOrHash), individualHashPartitionsOrHashPartitionsByQuantity);
		}

		/// <summary>
		/// Parameter order matches the grammar: head tokens, column list, optional subpartition
		/// option, then the hash-partition Choice.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCompositeHashPartition CreateCompositeHashPartition(OraKeyword partition, Miberia.AnsiSql.AST.SqlKeyword by, Miberia.AnsiSql.AST.SqlKeyword hash, Miberia.AnsiSql.AST.SqlPunctuator lpar, SqlNameList columns, Miberia.AnsiSql.AST.SqlPunctuator rpar, Option<OraSubPartitionOption> subPartitionByRangeOrListOrHash, Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity)
		{
			return new OraCompositeHashPartition(partition, by, hash, lpar, columns, rpar, subPartitionByRangeOrListOrHash, individualHashPartitionsOrHashPartitionsByQuantity);
		}
		#endregion OraCompositeHashPartition

		#region OraCompositeListPartitions
		/// <remarks>
		/// OraCompositeListPartitions grammar:
		/// OraCommonListPartition OraSubPartitionOption SqlPunctuator OraListPartitionOption *(OraListPartitionOption) SqlPunctuator
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraCompositeListPartitions CompositeListPartitions(OraSubPartitionOption subPartitionByRangeOrListOrHash, OraCommonListPartition body = null, Sequence<OraListPartitionDescription, SqlComma> listPartitionDesc = null, Zenletia.Common.AST.Comments comments = default)
		{
			// A null body is replaced by Instance.CommonListPartition() called with no arguments.
			// The subpartition option is required and passed unchanged, and a null description
			// sequence becomes Empty, leaving only the two parentheses around zero items.
			return CreateCompositeListPartitions((body is null ? Instance.CommonListPartition() : body), subPartitionByRangeOrListOrHash, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (listPartitionDesc is null ? Sequence<OraListPartitionDescription, SqlComma>.Empty : listPartitionDesc), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		/// <summary>
		/// The subpartition option is a plain parameter, not an Option, so a null passed here
		/// reaches the constructor as null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCompositeListPartitions CreateCompositeListPartitions(OraCommonListPartition body, OraSubPartitionOption subPartitionByRangeOrListOrHash, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<OraListPartitionDescription, SqlComma> listPartitionDesc, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			return new OraCompositeListPartitions(body, subPartitionByRangeOrListOrHash, lpar, listPartitionDesc, rpar);
		}
		#endregion OraCompositeListPartitions

		#region OraCompositeRangePartitions
		/// <remarks>
		/// OraCompositeRangePartitions grammar:
		/// OraPartitionByRange OraSubPartitionOption SqlPunctuator OraRangePartitionDesc *(OraRangePartitionDesc) SqlPunctuator
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraCompositeRangePartitions CompositeRangePartitions(OraSubPartitionOption subpartitionOption, OraPartitionByRange partitionByRange = null, Sequence<OraRangePartitionDesc, SqlComma> rangePartitionDescSequence = null, Zenletia.Common.AST.Comments comments = default)
		{
			// Same pattern as the list form: a null range head is replaced by
			// Instance.PartitionByRange(), the required subpartition option is passed through, and
			// the descriptions default to an empty comma-separated sequence between the
			// parentheses.
			return CreateCompositeRangePartitions((partitionByRange is null ? Instance.PartitionByRange() : partitionByRange), subpartitionOption, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (rangePartitionDescSequence is null ? Sequence<OraRangePartitionDesc, SqlComma>.Empty : rangePartitionDescSequence), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal OraCompositeRangePartitions CreateCompositeRangePartitions(OraPartitionByRange partitionByRange, OraSubPartitionOption subpartitionOption, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<OraRangePartitionDesc, SqlComma> rangePartitionDescSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			return new OraCompositeRangePartitions(partitionByRange, subpartitionOption, lpar, rangePartitionDescSequence, rpar);
		}
		#endregion OraCompositeRangePartitions

		#region OraDefaultDirectory
		/// <remarks>
		/// OraDefaultDirectory grammar:
		/// ( Keyword.Default ) ( OraKeyword.Directory ) SqlName
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraDefaultDirectory DefaultDirectory(SqlName directoryName, Zenletia.Common.AST.Comments comments = default)
		{
			// Creates two keywords from different sets, DEFAULT from ANSI and DIRECTORY from Ora,
			// both with the same comments, followed by the directory name.
			return CreateDefaultDirectory(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments), Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Directory, comments), directoryName);
		}

		[ExcludeFromCodeCoverage]
		internal OraDefaultDirectory CreateDefaultDirectory(Miberia.AnsiSql.AST.SqlKeyword @default, OraKeyword directory, Miberia.AnsiSql.AST.SqlName directoryName)
		{
			return new OraDefaultDirectory(@default, directory, directoryName);
		}
		#endregion OraDefaultDirectory

		#region OraDirectoryLocationSpecifier
		/// <remarks>
		/// OraDirectoryLocationSpecifier grammar:
		/// [SqlExpr] [( SqlPunctuator )] SqlLiteral
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraDirectoryLocationSpecifier DirectoryLocationSpecifier(SqlLiteral locationSpecifier, SqlExpr directoryName = null, bool? colon = null, Zenletia.Common.AST.Comments comments = default)
		{
			// The colon is chosen in two steps: a null colon falls back to the
			// directoryLocationSpecifierColonDefaultValue field, and the resulting bool picks
			// either a Colon punctuator or Option<SqlPunctuator>.Empty. So colon: true always adds
			// the token, colon: false never does, and an omitted colon follows the field. The
			// directory expression goes through Option.New.
			return CreateDirectoryLocationSpecifier(Option.New(directoryName), ((!colon.HasValue ? this.directoryLocationSpecifierColonDefaultValue : colon.Value) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Colon, comments) : Option<SqlPunctuator>.Empty), locationSpecifier);
		}

		/// <summary>
		/// Here the colon is already an Option, so the bool and the default field play no part;
		/// locationSpecifier is the only value that is not optional.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDirectoryLocationSpecifier CreateDirectoryLocationSpecifier(Option<SqlExpr> directoryName, Option<SqlPunctuator> colon, Miberia.AnsiSql.AST.SqlLiteral locationSpecifier)
		{
			return new OraDirectoryLocationSpecifier(directoryName, colon, locationSpecifier);
		}
		#endregion OraDirectoryLocationSpecifier

		#region OraGlobalPartitionedIndex
		/// <remarks>
		/// OraGlobalPartitionedIndex grammar:
		/// ( Keyword.Global ) ( OraGlobalPartitionedRange | OraCompositeHashPartition )
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraGlobalPartitionedIndex GlobalPartitionedIndex(Choice<OraGlobalPartitionedRange, OraCompositeHashPartition> rangeOrHash, Zenletia.Common.AST.Comments comments = default)
		{
			// GLOBAL comes from the ANSI keyword set; the caller chooses the range or the hash
			// form by building the Choice.
			return CreateGlobalPartitionedIndex(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Global, comments), rangeOrHash);
		}

		[ExcludeFromCodeCoverage]
		internal OraGlobalPartitionedIndex CreateGlobalPartitionedIndex(Miberia.AnsiSql.AST.SqlKeyword global, Choice<OraGlobalPartitionedRange, OraCompositeHashPartition> rangeOrHash)
		{
			return new OraGlobalPartitionedIndex(global, rangeOrHash);
		}
		#endregion OraGlobalPartitionedIndex

		#region OraGlobalPartitionedRange
		/// <remarks>
		/// OraGlobalPartitionedRange grammar:
		/// OraPartitionByRange SqlPunctuator OraIndexPartitioningClause *(OraIndexPartitioningClause) SqlPunctuator
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraGlobalPartitionedRange GlobalPartitionedRange(OraPartitionByRange partitionByRange = null, Sequence<OraIndexPartitioningClause, SqlComma> indexPartitioningClauses = null, Zenletia.Common.AST.Comments comments = default)
		{
			// A null range head becomes Instance.PartitionByRange() and a null clause list becomes
			// an empty comma-separated sequence, so GlobalPartitionedRange() builds that head
			// followed by parentheses holding zero clauses.
			return CreateGlobalPartitionedRange((partitionByRange is null ? Instance.PartitionByRange() : partitionByRange), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (indexPartitioningClauses is null ? Sequence<OraIndexPartitioningClause, SqlComma>.Empty : indexPartitioningClauses), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal OraGlobalPartitionedRange CreateGlobalPartitionedRange(OraPartitionByRange partitionByRange, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<OraIndexPartitioningClause, SqlComma> indexPartitioningClauses, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			return new OraGlobalPartitionedRange(partitionByRange, lpar, indexPartitioningClauses, rpar);
		}
		#endregion OraGlobalPartitionedRange

		#region OraHashPartitionByQuantity
		/// <remarks>
		/// OraHashPartitionByQuantity grammar:
		/// ( Keyword.Partitions ) SqlLiteral [OraStoreIn] [(OraTableOrIndexCompression)]* [OraOverFlowStoreIn]
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraHashPartitionByQuantity HashPartitionByQuantity(SqlLiteral hashPartitionQuantity, OraStoreIn storeIn = null, OraTableOrIndexCompression tableOrIndexCompression = null, OraOverFlowStoreIn overflow = null, Zenletia.Common.AST.Comments comments = default)
		{
			// Only the PARTITIONS keyword and the required count literal are fixed; store-in,
			// compression and overflow each go through Option.New, and a single compression node
			// is accepted.
			return CreateHashPartitionByQuantity(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partitions, comments), hashPartitionQuantity, Option.New(storeIn), Option.New(tableOrIndexCompression), Option.New(overflow));
		}

		/// <summary>
		/// The five arguments are stored in grammar order; the three optional parts must already be
		/// Options here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraHashPartitionByQuantity CreateHashPartitionByQuantity(Miberia.AnsiSql.AST.SqlKeyword partitions, Miberia.AnsiSql.AST.SqlLiteral hashPartitionQuantity, Option<OraStoreIn> storeIn, Option<OraTableOrIndexCompression> tableOrIndexCompression, Option<OraOverFlowStoreIn> overflow)
		{
			return new OraHashPartitionByQuantity(partitions, hashPartitionQuantity, storeIn, tableOrIndexCompression, overflow);
		}
		#endregion OraHashPartitionByQuantity

		#region OraIndexingClause
		/// <remarks>
		/// OraIndexingClause grammar:
		/// ( OraKeyword.Indexing ) SqlOnOffKeyword
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraIndexingClause IndexingClause(Miberia.AnsiSql.AST.OnOffKeyword onOrOff, Zenletia.Common.AST.Comments comments = default)
		{
			// The on/off enum value is turned into a token by SqlEmit.Instance.OnOffKeyword, which
			// also receives the comments, so the INDEXING keyword and the on/off token carry the
			// same comments.
			return CreateIndexingClause(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Indexing, comments), SqlEmit.Instance.OnOffKeyword(onOrOff, comments));
		}

		/// <summary>
		/// Expects an already-built SqlOnOffKeyword token rather than the enum taken by the public
		/// builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraIndexingClause CreateIndexingClause(OraKeyword indexing, Miberia.AnsiSql.AST.SqlOnOffKeyword onOrOff)
		{
			return new OraIndexingClause(indexing, onOrOff);
		}
		#endregion OraIndexingClause

		#region OraIndexPartitioningClause
		/// <remarks>
		/// OraIndexPartitioningClause grammar:
		/// ( OraKeyword.Partition ) [SqlName] [OraRangeValuesClause] *(OraSegmentAttrOrIndexCompression)
		/// </remarks>

		[ExcludeFromCodeCoverage]
		public OraIndexPartitioningClause IndexPartitioningClause(SqlName partitionName = null, OraRangeValuesClause rangeValuesClause = null, Sequence<OraSegmentAttrOrIndexCompression> segmentAttributeClause = null, Zenletia.Common.AST.Comments comments = default)
		{
			// The partition name goes through Option.New, but a null range values clause is
			// replaced by Instance.RangeValuesClause(), so the built node always holds one even
			// though the grammar marks it optional; a null segment attribute sequence becomes
			// Empty.
			return CreateIndexPartitioningClause(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Partition, comments), Option.New(partitionName), (rangeValuesClause is null ? Instance.RangeValuesClause() : rangeValuesClause), (segmentAttributeClause is null ? Sequence<OraSegmentAttrOrIndexCompression>.Empty : segmentAttributeClause));
		}

		/// <summary>
		/// The range values clause is a plain parameter, unlike the name, so callers using this
		/// method directly supply it themselves.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraIndexPartitioningClause CreateIndexPartitioningClause(OraKeyword partition, Option<SqlName> partitionName, OraRangeValuesClause rangeValuesClause, Sequence<OraSegmentAttrOrIndexCompression> segmentAttributeClause)
		{
			return new OraIndexPartitioningClause(partition, partitionName, rangeValuesClause, segmentAttributeClause);
		}
		#endregion OraIndexPartitioningClause

	}
}
