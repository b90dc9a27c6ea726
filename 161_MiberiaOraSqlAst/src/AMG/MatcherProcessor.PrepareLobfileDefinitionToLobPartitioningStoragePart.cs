/*
 * Turns parsed SQL syntax nodes into matcher objects, with one virtual method for each node kind
 * that takes the node as an ICompound and a prepare context. Each method casts the node to its
 * concrete type and builds a matcher for every child through shared helpers. There are helpers for
 * plain children, atom values, optional parts, two-way choices and sequences. The child matchers
 * are then passed to the Factory create method for that node. The context goes unchanged into
 * every helper call, so nested nodes are prepared with the same context, and these methods store
 * nothing themselves.
 */
#pragma warning disable CA1721
#pragma warning disable IDE0041

using System;
using System.Reflection;
using System.Xml.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Immutable;
using static System.Collections.Specialized.BitVector32;
using System.Diagnostics.CodeAnalysis;
using Microsoft.CSharp;


namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{

				
		/// <summary>
		/// Both children are sequences, so each goes through PrepareCompoundSequenceTypeMatcher
		/// rather than PrepareTypeMatcher. The results are positional arguments, so swapping them
		/// would hand the field/constant sequence to the attribute-list parameter.
		/// </summary>
		public virtual IMatcher PrepareLobfileDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// The cast is the only type check. A node of any other type throws
			// InvalidCastException here, before any child matcher is built.
			var x = (OraLobfileDefinition)xP;
			return Factory.CreateOraLobfileDefinitionMatcher(
					PrepareCompoundSequenceTypeMatcher(x.FieldOrConstantSequence, ctxt),
					PrepareCompoundSequenceTypeMatcher(x.LobfileAttrList, ctxt)
					);
		}
				
		/// <summary>
		/// All five children are optional atoms. Each present one (HasValue true) becomes an atom
		/// matcher and each absent one becomes null, and either is passed to
		/// PrepareOptionTypeMatcher with false. In this file that flag is false wherever the
		/// wrapped matcher is an atom and true wherever it comes from PrepareTypeMatcher. For a
		/// node with only Plus and IncrementValue set, the factory gets three option matchers over
		/// null and two over atom matchers.
		/// </summary>
		public virtual IMatcher PreparePosSpecIncrementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraPosSpecIncrement)xP;
			return Factory.CreateOraPosSpecIncrementMatcher(
					PrepareOptionTypeMatcher(false, x.Pointer.HasValue ? PrepareAtomValueMatcher(x.Pointer.Value, ctxt) : null),
					PrepareOptionTypeMatcher(false, x.Plus.HasValue ? PrepareAtomValueMatcher(x.Plus.Value, ctxt) : null),
					PrepareOptionTypeMatcher(false, x.Minus.HasValue ? PrepareAtomValueMatcher(x.Minus.Value, ctxt) : null),
					PrepareOptionTypeMatcher(false, x.Increment.HasValue ? PrepareAtomValueMatcher(x.Increment.Value, ctxt) : null),
					PrepareOptionTypeMatcher(false, x.IncrementValue.HasValue ? PrepareAtomValueMatcher(x.IncrementValue.Value, ctxt) : null)
					);
		}
				
		/// <summary>
		/// A single required child is prepared with PrepareTypeMatcher and passed straight to the
		/// factory, with no option or choice wrapping.
		/// </summary>
		public virtual IMatcher PrepareRejectLimitValueAsFieldListIemMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraRejectLimitValueAsFieldListIem)xP;
			return Factory.CreateOraRejectLimitValueAsFieldListIemMatcher(
					PrepareTypeMatcher(x.Reject, ctxt)
					);
		}
				
		public virtual IMatcher PrepareStartofDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraStartofDefinition)xP;
			return Factory.CreateOraStartofDefinitionMatcher(
					PrepareTypeMatcher(x.SourceField, ctxt),
					PrepareTypeMatcher(x.Length, ctxt)
					);
		}
				
		public virtual IMatcher PrepareCompatibleLatestOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraCompatibleLatestOption)xP;
			return Factory.CreateOraCompatibleLatestOptionMatcher(
					PrepareAtomValueMatcher(x.CompatibleLatest, ctxt)
					);
		}
				
		public virtual IMatcher PrepareCompressionClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraCompressionClause)xP;
			return Factory.CreateOraCompressionClauseMatcher(
					PrepareOptionTypeMatcher(false, x.EnabledDisabled.HasValue ? PrepareAtomValueMatcher(x.EnabledDisabled.Value, ctxt) : null),
					PrepareOptionTypeMatcher(false, x.CompressionOption.HasValue ? PrepareAtomValueMatcher(x.CompressionOption.Value, ctxt) : null)
					);
		}
				
		public virtual IMatcher PrepareDatapumpAccessParameterMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraDatapumpAccessParameter)xP;
			return Factory.CreateOraDatapumpAccessParameterMatcher(
					PrepareAtomValueMatcher(x.DatapumpAccessParameter, ctxt)
					);
		}
				
		public virtual IMatcher PrepareDatapumpClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraDatapumpClause)xP;
			return Factory.CreateOraDatapumpClauseMatcher(
					PrepareTypeMatcher(x.TableName, ctxt)
					);
		}
				
		public virtual IMatcher PrepareDebugClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraDebugClause)xP;
			return Factory.CreateOraDebugClauseMatcher(
					PrepareTypeMatcher(x.ParenthesizedExpr, ctxt)
					);
		}
				
		/// <summary>
		/// Value is a two-way choice: Kind == 1 prepares only Value1, and every other Kind, not
		/// just 2, prepares Value2. The Kind is also passed as an int, so the choice matcher
		/// receives which branch was taken. For Kind 2 the call is PrepareChoiceTypeMatcher(2,
		/// matcher of Value2), and Value1 is never read.
		/// </summary>
		public virtual IMatcher PrepareDelimitedByMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraDelimitedBy)xP;
			return Factory.CreateOraDelimitedByMatcher(
					PrepareChoiceTypeMatcher((int)x.Value.Kind, x.Value.Kind == 1 ? PrepareTypeMatcher(x.Value.Value1, ctxt) : PrepareTypeMatcher(x.Value.Value2, ctxt))
					);
		}
				
		public virtual IMatcher PrepareDetectedNewlineMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraDetectedNewline)xP;
			return Factory.CreateOraDetectedNewlineMatcher(
					PrepareOptionTypeMatcher(false, x.Detected.HasValue ? PrepareAtomValueMatcher(x.Detected.Value, ctxt) : null)
					);
		}
				
		/// <summary>
		/// The string is required and always prepared. And and String2 are optional atoms checked
		/// separately, so either may be present without the other.
		/// </summary>
		public virtual IMatcher PrepareEnclosedByMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraEnclosedBy)xP;
			return Factory.CreateOraEnclosedByMatcher(
					PrepareAtomValueMatcher(x.String, ctxt),
					PrepareOptionTypeMatcher(false, x.And.HasValue ? PrepareAtomValueMatcher(x.And.Value, ctxt) : null),
					PrepareOptionTypeMatcher(false, x.String2.HasValue ? PrepareAtomValueMatcher(x.String2.Value, ctxt) : null)
					);
		}
				
		public virtual IMatcher PrepareEncryptionClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraEncryptionClause)xP;
			return Factory.CreateOraEncryptionClauseMatcher(
					PrepareOptionTypeMatcher(false, x.EnabledDisabled.HasValue ? PrepareAtomValueMatcher(x.EnabledDisabled.Value, ctxt) : null)
					);
		}
				
		/// <summary>
		/// All three optional children are compound nodes, so present ones go through
		/// PrepareTypeMatcher with the option flag true. Absent ones still yield an option matcher,
		/// built over null.
		/// </summary>
		public virtual IMatcher PrepareExternalDataPropsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraExternalDataProps)xP;
			return Factory.CreateOraExternalDataPropsMatcher(
					PrepareOptionTypeMatcher(true, x.DefaultDirectory.HasValue ? PrepareTypeMatcher(x.DefaultDirectory.Value, ctxt) : null),
					PrepareOptionTypeMatcher(true, x.AccessParameters.HasValue ? PrepareTypeMatcher(x.AccessParameters.Value, ctxt) : null),
					PrepareOptionTypeMatcher(true, x.DirectoryLocation.HasValue ? PrepareTypeMatcher(x.DirectoryLocation.Value, ctxt) : null)
					);
		}
				
		/// <summary>
		/// Mixes both kinds of optional child: the first two are atoms with flag false, and the
		/// last three are compound nodes with flag true. When adding a field, keep each flag paired
		/// with the matching helper, since that pairing holds for every option call in this file.
		/// </summary>
		public virtual IMatcher PrepareExternalTableClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraExternalTableClause)xP;
			return Factory.CreateOraExternalTableClauseMatcher(
					PrepareOptionTypeMatcher(false, x.Type.HasValue ? PrepareAtomValueMatcher(x.Type.Value, ctxt) : null),
					PrepareOptionTypeMatcher(false, x.AccessDriverKeyword.HasValue ? PrepareAtomValueMatcher(x.AccessDriverKeyword.Value, ctxt) : null),
					PrepareOptionTypeMatcher(true, x.DataProps.HasValue ? PrepareTypeMatcher(x.DataProps.Value, ctxt) : null),
					PrepareOptionTypeMatcher(true, x.Reject.HasValue ? PrepareTypeMatcher(x.Reject.Value, ctxt) : null),
					PrepareOptionTypeMatcher(true, x.Inmemory.HasValue ? PrepareTypeMatcher(x.Inmemory.Value, ctxt) : null)
					);
		}
				
		public virtual IMatcher PrepareHadoopTrailersClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraHadoopTrailersClause)xP;
			return Factory.CreateOraHadoopTrailersClauseMatcher(
					PrepareOptionTypeMatcher(false, x.EnabledDisabled.HasValue ? PrepareAtomValueMatcher(x.EnabledDisabled.Value, ctxt) : null)
					);
		}
				
		/// <summary>
		/// All three parts are optional atoms, so a node with none of them set still produces a
		/// matcher whose three options each wrap null.
		/// </summary>
		public virtual IMatcher PrepareHexadecimalStringMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraHexadecimalString)xP;
			return Factory.CreateOraHexadecimalStringMatcher(
					PrepareOptionTypeMatcher(false, x.FirstLiteral.HasValue ? PrepareAtomValueMatcher(x.FirstLiteral.Value, ctxt) : null),
					PrepareOptionTypeMatcher(false, x.Ident.HasValue ? PrepareAtomValueMatcher(x.Ident.Value, ctxt) : null),
					PrepareOptionTypeMatcher(false, x.SecondLiteral.HasValue ? PrepareAtomValueMatcher(x.SecondLiteral.Value, ctxt) : null)
					);
		}
				
		public virtual IMatcher PrepareJobClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraJobClause)xP;
			return Factory.CreateOraJobClauseMatcher(
					PrepareTypeMatcher(x.ParenthesizedExpr, ctxt)
					);
		}
				
		/// <summary>
		/// The keyword is a required atom and is always prepared; the label and file name are
		/// optional compounds with flag true.
		/// </summary>
		public virtual IMatcher PrepareLogfileNologfileClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraLogfileNologfileClause)xP;
			return Factory.CreateOraLogfileNologfileClauseMatcher(
					PrepareAtomValueMatcher(x.LogfileNologfile, ctxt),
					PrepareOptionTypeMatcher(true, x.LabelNameColon.HasValue ? PrepareTypeMatcher(x.LabelNameColon.Value, ctxt) : null),
					PrepareOptionTypeMatcher(true, x.LogFileName.HasValue ? PrepareTypeMatcher(x.LogFileName.Value, ctxt) : null)
					);
		}
				
		public virtual IMatcher PrepareOpaqueFormatSpecMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraOpaqueFormatSpec)xP;
			return Factory.CreateOraOpaqueFormatSpecMatcher(
					PrepareCompoundSequenceTypeMatcher(x.OpaqueFormat, ctxt)
					);
		}
				
		/// <summary>
		/// The required RecordOption choice sits between two optional compounds, so the factory
		/// receives option, choice, option in that order. A Kind of 1 picks Value1 and any other
		/// Kind picks Value2.
		/// </summary>
		public virtual IMatcher PrepareRecordFormatInfoMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraRecordFormatInfo)xP;
			return Factory.CreateOraRecordFormatInfoMatcher(
					PrepareOptionTypeMatcher(true, x.LeadingSpecOption.HasValue ? PrepareTypeMatcher(x.LeadingSpecOption.Value, ctxt) : null),
					PrepareChoiceTypeMatcher((int)x.RecordOption.Kind, x.RecordOption.Kind == 1 ? PrepareTypeMatcher(x.RecordOption.Value1, ctxt) : PrepareTypeMatcher(x.RecordOption.Value2, ctxt)),
					PrepareOptionTypeMatcher(true, x.SpecOption.HasValue ? PrepareTypeMatcher(x.SpecOption.Value, ctxt) : null)
					);
		}
				
		/// <summary>
		/// Unlike PrepareDelimitedByMatcher, the two branches differ in kind: Kind 1 is an atom
		/// value and any other Kind is a compound node. The helper used therefore depends on the
		/// branch as well as on the Kind.
		/// </summary>
		public virtual IMatcher PrepareTerminatedByMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraTerminatedBy)xP;
			return Factory.CreateOraTerminatedByMatcher(
					PrepareChoiceTypeMatcher((int)x.Value.Kind, x.Value.Kind == 1 ? PrepareAtomValueMatcher(x.Value.Value1, ctxt) : PrepareTypeMatcher(x.Value.Value2, ctxt))
					);
		}
				
		/// <summary>
		/// An optional atom is followed by a required compound. When Equal is absent, only the
		/// first argument changes, to an option matcher over null.
		/// </summary>
		public virtual IMatcher PrepareVersionClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraVersionClause)xP;
			return Factory.CreateOraVersionClauseMatcher(
					PrepareOptionTypeMatcher(false, x.Equal.HasValue ? PrepareAtomValueMatcher(x.Equal.Value, ctxt) : null),
					PrepareTypeMatcher(x.VersionOption, ctxt)
					);
		}
				
		public virtual IMatcher PrepareVersionStringMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraVersionString)xP;
			return Factory.CreateOraVersionStringMatcher(
					PrepareTypeMatcher(x.Version, ctxt)
					);
		}
				
		public virtual IMatcher PrepareWorkeridClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraWorkeridClause)xP;
			return Factory.CreateOraWorkeridClauseMatcher(
					PrepareTypeMatcher(x.Number, ctxt)
					);
		}
				
		public virtual IMatcher PrepareXmlTagMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraXmlTag)xP;
			return Factory.CreateOraXmlTagMatcher(
					PrepareAtomValueMatcher(x.Literal, ctxt)
					);
		}
				
		/// <summary>
		/// The choice takes Value1 through PrepareTypeMatcher when Kind is 1 and Value2 as an atom
		/// otherwise, the reverse of PrepareTerminatedByMatcher. The optional logging clause is
		/// prepared whichever branch was taken.
		/// </summary>
		public virtual IMatcher PrepareCacheNoCacheCacheReadsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraCacheNoCacheCacheReads)xP;
			return Factory.CreateOraCacheNoCacheCacheReadsMatcher(
					PrepareChoiceTypeMatcher((int)x.CacheReadsOrCacheNoCache.Kind, x.CacheReadsOrCacheNoCache.Kind == 1 ? PrepareTypeMatcher(x.CacheReadsOrCacheNoCache.Value1, ctxt) : PrepareAtomValueMatcher(x.CacheReadsOrCacheNoCache.Value2, ctxt)),
					PrepareOptionTypeMatcher(true, x.LoggingClause.HasValue ? PrepareTypeMatcher(x.LoggingClause.Value, ctxt) : null)
					);
		}
				
		/// <summary>
		/// The factory takes no arguments, so every node of this type yields a matcher with no
		/// children. The cast still rejects a node of another type, and ctxt is not used.
		/// </summary>
		public virtual IMatcher PrepareCacheReadsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraCacheReads)xP;
			return Factory.CreateOraCacheReadsMatcher(
					);
		}
				
		public virtual IMatcher PrepareEnableDisableStorageInRowMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraEnableDisableStorageInRow)xP;
			return Factory.CreateOraEnableDisableStorageInRowMatcher(
					PrepareAtomValueMatcher(x.EnableDisable, ctxt)
					);
		}
				
		/// <summary>
		/// Kind 1 yields a compound matcher for Value1; any other Kind yields an atom matcher for
		/// Value2.
		/// </summary>
		public virtual IMatcher PrepareEncryptDecryptMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraEncryptDecrypt)xP;
			return Factory.CreateOraEncryptDecryptMatcher(
					PrepareChoiceTypeMatcher((int)x.EncryptOrDecrypt.Kind, x.EncryptOrDecrypt.Kind == 1 ? PrepareTypeMatcher(x.EncryptOrDecrypt.Value1, ctxt) : PrepareAtomValueMatcher(x.EncryptOrDecrypt.Value2, ctxt))
					);
		}
				
		/// <summary>
		/// Two required atoms, keyword then integer, are each prepared with PrepareAtomValueMatcher
		/// and passed in that order.
		/// </summary>
		public virtual IMatcher PrepareLobChunkPctversionFreepoolsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraLobChunkPctversionFreepools)xP;
			return Factory.CreateOraLobChunkPctversionFreepoolsMatcher(
					PrepareAtomValueMatcher(x.ChunkPctVersionFreepoolsKeyword, ctxt),
					PrepareAtomValueMatcher(x.Integer, ctxt)
					);
		}
				
		public virtual IMatcher PrepareLobCompressMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraLobCompress)xP;
			return Factory.CreateOraLobCompressMatcher(
					PrepareAtomValueMatcher(x.HighMediumLowKeyword, ctxt)
					);
		}
				
		/// <summary>
		/// Kind 1 means a keyword atom; any other Kind means a nested LOB compress node, prepared
		/// as a compound.
		/// </summary>
		public virtual IMatcher PrepareLobCompressionClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraLobCompressionClause)xP;
			return Factory.CreateOraLobCompressionClauseMatcher(
					PrepareChoiceTypeMatcher((int)x.KeywordOrLobCompress.Kind, x.KeywordOrLobCompress.Kind == 1 ? PrepareAtomValueMatcher(x.KeywordOrLobCompress.Value1, ctxt) : PrepareTypeMatcher(x.KeywordOrLobCompress.Value2, ctxt))
					);
		}
				
		public virtual IMatcher PrepareLobDeduplicatedClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraLobDeduplicatedClause)xP;
			return Factory.CreateOraLobDeduplicatedClauseMatcher(
					PrepareAtomValueMatcher(x.DeduplicatedOrKeepDuplicates, ctxt)
					);
		}
				
		/// <summary>
		/// Like PrepareCacheReadsMatcher, the factory takes no arguments and the node contributes
		/// nothing beyond its type.
		/// </summary>
		public virtual IMatcher PrepareLobKeywordAsParameterMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraLobKeywordAsParameter)xP;
			return Factory.CreateOraLobKeywordAsParameterMatcher(
					);
		}
				
		/// <summary>
		/// Items is a sequence, so the whole list is handed to PrepareCompoundSequenceTypeMatcher
		/// in one call rather than element by element.
		/// </summary>
		public virtual IMatcher PrepareLobParametersMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraLobParameters)xP;
			return Factory.CreateOraLobParametersMatcher(
					PrepareCompoundSequenceTypeMatcher(x.Items, ctxt)
					);
		}
				
		/// <summary>
		/// RetentionOpt is an optional compound node, so its matcher is built with
		/// PrepareTypeMatcher and flag true.
		/// </summary>
		public virtual IMatcher PrepareLobRetentionClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraLobRetentionClause)xP;
			return Factory.CreateOraLobRetentionClauseMatcher(
					PrepareOptionTypeMatcher(true, x.RetentionOpt.HasValue ? PrepareTypeMatcher(x.RetentionOpt.Value, ctxt) : null)
					);
		}
				
		public virtual IMatcher PrepareLobRetentionMinMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraLobRetentionMin)xP;
			return Factory.CreateOraLobRetentionMinMatcher(
					PrepareAtomValueMatcher(x.Integer, ctxt)
					);
		}
				
		public virtual IMatcher PrepareLobRetentionOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraLobRetentionOption)xP;
			return Factory.CreateOraLobRetentionOptionMatcher(
					PrepareChoiceTypeMatcher((int)x.KeywordOrMin.Kind, x.KeywordOrMin.Kind == 1 ? PrepareAtomValueMatcher(x.KeywordOrMin.Value1, ctxt) : PrepareTypeMatcher(x.KeywordOrMin.Value2, ctxt))
					);
		}
				
		/// <summary>
		/// The property choice is always present and prepared first. The storage part is optional
		/// and becomes an option matcher over null when absent.
		/// </summary>
		public virtual IMatcher PrepareLobParameterOrTablespaceMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraLobParameterOrTablespace)xP;
			return Factory.CreateOraLobParameterOrTablespaceMatcher(
					PrepareChoiceTypeMatcher((int)x.Property.Kind, x.Property.Kind == 1 ? PrepareTypeMatcher(x.Property.Value1, ctxt) : PrepareTypeMatcher(x.Property.Value2, ctxt)),
					PrepareOptionTypeMatcher(true, x.Storage.HasValue ? PrepareTypeMatcher(x.Storage.Value, ctxt) : null)
					);
		}
				
		public virtual IMatcher PrepareLobParameterOrTablespaceSeqMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraLobParameterOrTablespaceSeq)xP;
			return Factory.CreateOraLobParameterOrTablespaceSeqMatcher(
					PrepareCompoundSequenceTypeMatcher(x.ParameterOrTablespace, ctxt)
					);
		}
				
		/// <summary>
		/// The item name is required. SecureOrBasicFile is an optional atom (flag false) and
		/// PartTwo is an optional compound (flag true).
		/// </summary>
		public virtual IMatcher PrepareLobPartitioningStorageMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraLobPartitioningStorage)xP;
			return Factory.CreateOraLobPartitioningStorageMatcher(
					PrepareTypeMatcher(x.LobItemName, ctxt),
					PrepareOptionTypeMatcher(false, x.SecureOrBasicFile.HasValue ? PrepareAtomValueMatcher(x.SecureOrBasicFile.Value, ctxt) : null),
					PrepareOptionTypeMatcher(true, x.PartTwo.HasValue ? PrepareTypeMatcher(x.PartTwo.Value, ctxt) : null)
					);
		}
				
		/// <summary>
		/// Both branches are compound nodes, so only the Kind decides which child is prepared; with
		/// Kind 1 the second alternative is never touched.
		/// </summary>
		public virtual IMatcher PrepareLobPartitioningStorageOrVarrayColPropertiesMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraLobPartitioningStorageOrVarrayColProperties)xP;
			return Factory.CreateOraLobPartitioningStorageOrVarrayColPropertiesMatcher(
					PrepareChoiceTypeMatcher((int)x.Item.Kind, x.Item.Kind == 1 ? PrepareTypeMatcher(x.Item.Value1, ctxt) : PrepareTypeMatcher(x.Item.Value2, ctxt))
					);
		}
				
		/// <summary>
		/// Four independent optional children have flags that alternate true, false, true, false,
		/// following compound, atom, compound, atom. Lpar and Rpar are handled separately, so a
		/// node with Lpar set and Rpar absent still produces a matcher. Its second option then
		/// holds an atom matcher and its fourth holds null.
		/// </summary>
		public virtual IMatcher PrepareLobPartitioningStoragePartMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (OraLobPartitioningStoragePart)xP;
			return Factory.CreateOraLobPartitioningStoragePartMatcher(
					PrepareOptionTypeMatcher(true, x.LobSegname.HasValue ? PrepareTypeMatcher(x.LobSegname.Value, ctxt) : null),
					PrepareOptionTypeMatcher(false, x.Lpar.HasValue ? PrepareAtomValueMatcher(x.Lpar.Value, ctxt) : null),
					PrepareOptionTypeMatcher(true, x.Tablespace.HasValue ? PrepareTypeMatcher(x.Tablespace.Value, ctxt) : null),
					PrepareOptionTypeMatcher(false, x.Rpar.HasValue ? PrepareAtomValueMatcher(x.Rpar.Value, ctxt) : null)
					);
		}
	}
}
