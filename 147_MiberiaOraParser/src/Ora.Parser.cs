/*
 * Factory methods that turn scanned tokens and already-built child nodes into Oracle-specific AST
 * nodes for identity columns, column encryption, index attributes, partitioned indexes and
 * constraint clauses. Each method wraps its tokens with ToAtom, which pairs the token text with a
 * fixed keyword or punctuator kind and attaches metadata taken from the token. Lists of children
 * become sequences through ToSeq, or through ToCommaSeq when the separating commas are kept. Where
 * a node holds one of two alternatives, the method fills a Choice by testing the first candidate
 * for null. The only state read here is the shared mapper field, used when a keyword kind has to
 * be looked up from the token.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Oracle.Sql.Parser;
using Miberia.Ora.Sql.Ast;
using Zenletia.Parsers.Coco;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using Keyword = Miberia.Ora.Sql.Ast.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser
	{
		protected virtual OraIdentitySequenceOptions CreateIdentitySequenceOptions
(Token lpar, IList<ISqlCommonSequenceGeneratorOption> commonSequenceGeneratorOptions
, Token rpar)
		{
			// Parentheses become punctuator atoms so the node keeps their source positions. Unlike
			// CreateIndexPartitioningClause, the option list goes straight to ToSeq with no
			// empty-sequence fallback.
			return new OraIdentitySequenceOptions(ToAtom(lpar, Punctuator.Lpar)
												, commonSequenceGeneratorOptions.ToSeq()
												, ToAtom(rpar, Punctuator.Rpar));
		}

		protected virtual SqlGeneratedClauseValue CreateGeneratedAsIdentity(Token tkas
, Token tkidentity, OraIdentitySequenceOptions cs)
		{
			// The ANSI common-options slot is always Option.Empty, because the Oracle identity
			// options arrive through cs. The method's declared return type is the base
			// SqlGeneratedClauseValue, so callers see the ANSI type.
			return new OraGeneratedAsIdentity(ToAtom(tkas, AnsiKeyword.Aas), ToAtom(tkidentity, AnsiKeyword.Identity)
										, (Option<SqlCommonSequenceGeneratorOptions>)Option.Empty
										, cs);
		}

		protected virtual SqlByDefault CreateByDefault(Token by, Token defaultt
, OraOnNull onNull)
		{
			// The ON NULL part is passed through unchanged.
			return new OraByDefault(ToAtom(by, AnsiKeyword.By), ToAtom(defaultt, AnsiKeyword.Default), onNull);
		}
		
		protected virtual OraIdentityStartWithOption CreateIdentityStartWithOption
(Token keys, Token keyw, SqlSequenceGeneratorStartValue snl, OraIdentityLimitValue ilv)
		{
			// The value is the start value when snl is set, and otherwise the LIMIT VALUE node.
			// For START WITH 10, snl is non-null and ilv is ignored. If both are null, the Choice
			// is built from the null ilv.
			return new OraIdentityStartWithOption(ToAtom(keys, Miberia.AnsiSql.AST.Keyword.Startt)
												, ToAtom(keyw, AnsiKeyword.With)
												, snl != null
													? (Choice<SqlSequenceGeneratorStartValue,
														OraIdentityLimitValue>)snl
													: (Choice<SqlSequenceGeneratorStartValue,
														OraIdentityLimitValue>)ilv);
		}

		protected virtual OraIdentityLimitValue CreateIdentityLimitValue
(Token keyl, Token keyv)
		{
			return new OraIdentityLimitValue(ToAtom(keyl, AnsiKeyword.Limit), ToAtom(keyv, AnsiKeyword.Value));
		}

		protected virtual OraColumnEncrypt CreateColumnEncrypt(Token encr
, OraEncryptionSpec encrSpec)
		{
			return new OraColumnEncrypt(ToAtom(encr, Keyword.Encrypt), encrSpec);
		}

		protected virtual OraEncryptionSpec CreateEncryptionSpec(Token usingToken
, Token encryptAlgorithm, OraIdentifiedByPasswordClause identified
, Token integrityAlgorithm, OraSaltNoSalt salt)
		{
			// Each algorithm name is optional: a present token becomes a literal atom built with
			// ToLiteral and wrapped in Option, and an absent one becomes Option.Empty. The
			// password clause and the salt node pass through as given.
			return new OraEncryptionSpec(ToAtom(usingToken, AnsiKeyword.Using)
										, encryptAlgorithm != null
											? (Option<SqlLiteral>)ToAtom(encryptAlgorithm
													, ToLiteral(encryptAlgorithm))
											: (Option<SqlLiteral>)Option.Empty
										, identified
										, integrityAlgorithm != null
											? (Option<SqlLiteral>)ToAtom(integrityAlgorithm
													, ToLiteral(integrityAlgorithm))
											: (Option<SqlLiteral>)Option.Empty
										, salt);
		}
		
		protected virtual OraSaltNoSalt CreateSaltNoSalt(Token no, Token salt)
		{
			return new OraSaltNoSalt(ToAtom(no, AnsiKeyword.No), ToAtom(salt, Keyword.Salt));
		}

		protected virtual OraColumnConstraintSequence CreateColumnConstraintSequence
(IList<OraColumnInlineConstraint> contr)
		{
			return new OraColumnConstraintSequence(contr.ToSeq());
		}

		protected virtual OraPartialIndexClause CreatePartialIndexClause
(Token indexing, Token partialorfull)
		{
			// The second token is converted by ToPartialOrFullKeyword rather than given a fixed
			// kind, since it may hold either word.
			return new OraPartialIndexClause(ToAtom(indexing, Keyword.Indexing), ToPartialOrFullKeyword(partialorfull));
		}

		protected virtual OraIndexAttibuteOnline CreateIndexAttributeOnline
(Token online)
		{
			return new OraIndexAttibuteOnline(ToAtom(online, Keyword.Online));
		}

		protected virtual OraIndexAttributeTablespace CreateIndexAttributeTablespace
(Token tb, Token d, SqlName n)
		{
			// A DEFAULT token wins over a tablespace name. Only when d is null is the name n
			// stored in the Choice.
			return new OraIndexAttributeTablespace(ToAtom(tb, AnsiKeyword.Tablespace)
													, d != null
														? (Choice<SqlKeyword, SqlName>)ToAtom(d, AnsiKeyword.Default)
														: (Choice<SqlKeyword, SqlName>)n);
		}

		protected virtual OraIndexAttributeSortNoSort CreateIndexAttributeSortNoSort
(Token tk)
		{
			return new OraIndexAttributeSortNoSort(ToSortOrNoSortKeyword(tk));
		}

		protected virtual OraIndexAttributeReverse CreateIndexAttributeReverse
(Token tk)
		{
			return new OraIndexAttributeReverse(ToAtom(tk, AnsiKeyword.Reverse));
		}

		protected virtual OraIndexAttributeVisibleInvisible CreateIndexAttributeVisibleInvisible
(Token tk)
		{
			return new OraIndexAttributeVisibleInvisible(ToVisibleOrInvisibleKeyword(tk));
		}

		protected virtual OraIndexType CreateIndexType(Token indextype, Token iis
, Choice<OraDomainIndexClause, OraXMLIndexClause> domainorxml)
		{
			return new OraIndexType(ToAtom(indextype, Keyword.Indextype), ToAtom(iis, AnsiKeyword.Is), domainorxml);
		}

		protected virtual OraIndexPropertySequence CreateIndexPropertySequence
(IList<SqlClause> items)
		{
			return new OraIndexPropertySequence(items.ToSeq());
		}

		protected virtual OraUsingIndexClause CreateUsingIndexClause(Token us, Token index
, OraUsingIndexElement element)
		{
			return new OraUsingIndexClause(ToAtom(us, AnsiKeyword.Using), ToAtom(index, AnsiKeyword.Index), element);
		}

		protected virtual OraCreateIndexWithParenthesis CreateIndexWithParenthesis
(Token lpar, SqlCreateIndex st, Token rpar)
		{
			return new OraCreateIndexWithParenthesis(ToAtom(lpar, Punctuator.Lpar), st, ToAtom(rpar, Punctuator.Rpar));
		}

		protected virtual OraIndexCompression CreateIndexCompression
(OraAdvancedIndexCompression aic, OraPrefixCompression pc)
		{
			// Advanced compression is chosen when aic is non-null, and prefix compression
			// otherwise.
			return new OraIndexCompression(aic != null
											? (Choice<OraAdvancedIndexCompression, OraPrefixCompression>)aic
											: (Choice<OraAdvancedIndexCompression, OraPrefixCompression>)pc);
		}

		protected virtual OraAdvancedIndexCompression CreateAdvancedIndexCompression
(OraPrefixCompressionNoCompress tk, OraCompressAdvanced ca)
		{
			// The NOCOMPRESS form is preferred when tk is non-null, and the COMPRESS ADVANCED node
			// is used otherwise.
			return new OraAdvancedIndexCompression(tk != null 
													? (Choice<OraPrefixCompressionNoCompress, OraCompressAdvanced>)tk
													: (Choice<OraPrefixCompressionNoCompress, OraCompressAdvanced>)ca);
		}

		protected virtual OraCompressAdvanced CreateCompressAdvanced(Token keyc
, Token keya, Token keyhl)
		{
			// The trailing HIGH or LOW word is mapped by ToHighOrLowKeyword, so it carries no
			// fixed kind here.
			return new OraCompressAdvanced(ToAtom(keyc, Keyword.Compress), ToAtom(keya, Keyword.Advanced), ToHighOrLowKeyword(keyhl));
		}

		protected virtual OraLocalPartitionedIndex CreateLocalPartitionedIndex
(Token local, OraPartitionedTable partitionedTable)
		{
			return new OraLocalPartitionedIndex(ToAtom(local, AnsiKeyword.Local), partitionedTable);
		}

		protected virtual OraPartitionedTable CreatePartitionedTable(OraStoreIn storeIn
, OraOnPartitionedTableSequence onPartitionedTableSequence)
		{
			// The node type follows from which parts are present. A STORE IN clause plus a
			// partition list makes a composite node, STORE IN alone makes a hash node, and no
			// STORE IN makes a range-or-list node. That last node receives the sequence even when
			// it is null.
			if (storeIn is object)
			{
				if (onPartitionedTableSequence is object)
				{
					return new OraOnCompPartitionedTable(storeIn, onPartitionedTableSequence);
				}
				else
				{
					return new OraOnHashPartitionedTable(storeIn);
				}
			}
			else
			{
				return new OraOnRangeOrListPartitionedTable(onPartitionedTableSequence);
			}
		}

		protected virtual OraOnPartitionedTableSequence CreateOnPartitionedTableSequence
(Token lpar, IList<OraOnPartitionedTableItem> items
, IList<Token> commas, Token rpar)
		{
			// ToCommaSeq pairs each item with its separating comma, so the list keeps the original
			// punctuation.
			return new OraOnPartitionedTableSequence(ToAtom(lpar, Punctuator.Lpar)
													,ToCommaSeq(items, commas)
													, ToAtom(rpar, Punctuator.Rpar));
		}

		protected virtual OraOnPartitionedTableItem CreateOnPartitionedTableItem
(Token partition, SqlName name, OraOnPartitionedTableItemDescription onPartitionedTableItemDescription)
		{
			// The token kind selects the node. Only _PARTITION gives a partition item, and every
			// other kind is treated as SUBPARTITION. The partition token is dereferenced, so it
			// must be non-null.
			if(partition.kind == Tokens._PARTITION)
				return new OraOnPartitionedTablePartitionItem(ToAtom(partition, AnsiKeyword.Partition)
															, name
															, onPartitionedTableItemDescription);
			else
				return new OraOnPartitionedTableSubpartitionItem(ToAtom(partition, Keyword.Subpartition)
															, name
															, onPartitionedTableItemDescription);
		}

		/// <summary>
		/// A null token returns null, so an absent optional word needs no check at the call site.
		/// The keyword kind is looked up through mapper, using the nameof of PartitionSubpartition
		/// as the category.
		/// </summary>
		OraPartitionSubpartitionKeyword ToPartitionSubpartitionKeyword(Token token)
		{
			if(token == null) return null;
			var c = nameof(PartitionSubpartition);
			var u=new AtomMetadata();
			var metadata = CreateAtomMetadata(token, ref u);
			return new OraPartitionSubpartitionKeyword(token.val, mapper.GetKeyword<PartitionSubpartition>(token, c), ref metadata);
		}

		protected virtual OraOnPartitionedTableItemDescription
CreateOnPartitionedTableItemDescription(IList<OraSegmentAttrOrIndexCompression> 
segmentAttrOrIndexCompressions, Token usable
, IList<OraSegmentAttrOrIndexCompression> trailingSegmentAttrOrIndexCompressions
, OraIndexSubpartitionClause indexSubpartitionClause)
		{
			// Segment attributes are kept in two lists, the ones before and the ones after the
			// USABLE or UNUSABLE word. This keeps each attribute in its source position around
			// that word.
			return new OraOnPartitionedTableItemDescription(segmentAttrOrIndexCompressions.ToSeq()
															, ToUsableUnusableKeyword(usable)
															, trailingSegmentAttrOrIndexCompressions.ToSeq()
															, indexSubpartitionClause);
		}

		protected virtual OraSegmentAttrOrIndexCompression CreateSegmentAttrOrIndexCompression
(OraSegmentAttributesClause sac, OraIndexCompression ic)
		{
			// Segment attributes take precedence, and the compression node is stored only when sac
			// is null.
			return new OraSegmentAttrOrIndexCompression(sac != null
														? (Choice<OraSegmentAttributesClause, OraIndexCompression>)sac
														: (Choice<OraSegmentAttributesClause, OraIndexCompression>)ic);
		}

		protected virtual OraIndexSubpartitionClause CreateIndexSubpartitionClause(OraStoreIn si, OraOnPartitionedTableSequence opts)
		{
			// A STORE IN clause is preferred, and the subpartition list is used when si is null.
			return new OraIndexSubpartitionClause(si != null
					? (Choice<OraStoreIn, OraOnPartitionedTableSequence>)si
					: (Choice<OraStoreIn, OraOnPartitionedTableSequence>)opts);
		}

		protected virtual OraGlobalPartitionedIndex CreateGlobalPartitionedIndex(Token gl
, Choice<OraGlobalPartitionedRange, OraCompositeHashPartition> gprh)
		{
			return new OraGlobalPartitionedIndex(ToAtom(gl, AnsiKeyword.Global), gprh);
		}

		protected virtual OraGlobalPartitionedRange CreateGlobalPartitionedRange
(OraPartitionByRange partitionByRange, Token lpar, IList<OraIndexPartitioningClause> 
indexPartitioningClauses, IList<Token> commas, Token rpar)
		{
			// The ranged partitions keep their separating commas between the parentheses, through
			// ToCommaSeq.
			return new OraGlobalPartitionedRange(partitionByRange
												, ToAtom(lpar, Punctuator.Lpar)
												,ToCommaSeq(indexPartitioningClauses, commas)
												, ToAtom(rpar, Punctuator.Rpar));
		}

		protected virtual OraIndexPartitioningClause CreateIndexPartitioningClause
(Token partition, SqlName partitionName
, OraRangeValuesClause rangeValuesClause
, IList<OraSegmentAttrOrIndexCompression> segmentAttributes)
		{
			
			// When segmentAttributes is null, an empty sequence is stored instead. This way the
			// node always holds a sequence even though the clause may list no attributes.
			return new OraIndexPartitioningClause(ToAtom(partition, Keyword.Partition)
				, partitionName
				, rangeValuesClause
				, segmentAttributes?.ToSeq() ?? new Sequence<OraSegmentAttrOrIndexCompression>()
				);
		}

		/// <summary>
		/// This overload takes the Oracle Keyword enum and yields an OraKeyword. It returns null
		/// for a null token, so optional Oracle keywords can be passed through it directly.
		/// </summary>
		protected virtual OraKeyword ToAtom(Token tk, Keyword kind)
		{
			if(tk == null) return null;
			var metadata = new AtomMetadata();
			metadata = CreateAtomMetadata(tk, ref metadata);
			return new OraKeyword(tk.val, kind, ref metadata);
		}
		
		protected virtual OraConstraintState CreateConstraintState
(IList<OraConstraintStateItem> items)
		{
			return new OraConstraintState(items.ToSeq());
		}

		protected virtual OraInitially CreateInitially(Token ini
, Token inmediateordeferred)
		{
			// The second word may be either of two keywords, so ToInmediateOrDeferredKeyword
			// chooses its kind instead of this method.
			return new OraInitially(ToAtom(ini, AnsiKeyword.Initially), ToInmediateOrDeferredKeyword(inmediateordeferred));
		}

		protected virtual OraNotDeferrable CreateNotDeferrable(Token not, Token deferrable)
		{
			return new OraNotDeferrable(ToAtom(not, AnsiKeyword.Not), ToAtom(deferrable, AnsiKeyword.Deferrable));
		}

		protected virtual OraSetNull CreateSetNull(Token set, Token nil)
		{
			return new OraSetNull(ToAtom(set, AnsiKeyword.Set), ToAtom(nil, AnsiKeyword.Null));
		}

		protected virtual SqlKeyword CreateCascadeKeyword(Token tk)
		{
			// The result is typed as SqlKeyword so that it fits the keyword side of the Choice
			// taken by CreateOnDelete.
			return ToAtom(tk, AnsiKeyword.Cascade);
		}

		protected virtual OraOnDelete CreateOnDelete(Token on, Token delete
, Choice<SqlKeyword, OraSetNull> tk)
		{
			// tk holds either the CASCADE keyword or a SET NULL node. ON and DELETE become fixed
			// ANSI keyword atoms.
			return new OraOnDelete(ToAtom(on, AnsiKeyword.On), ToAtom(delete, AnsiKeyword.Delete), tk);
		}

		protected virtual OraReferencesClause CreateReferencesClause(Token 
references
, SqlReferencedTableAndColumns referencedTableAndColumns
, OraOnDelete onDelete)
		{
			// No column-definition options are collected here, so an empty sequence is passed
			// before the ON DELETE clause.
			return new OraReferencesClause(ToAtom(references, AnsiKeyword.References), referencedTableAndColumns
					, Sequence<ISqlColumnDefinitionOption>.Empty, onDelete);
		}
	}
}
