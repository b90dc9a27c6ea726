/*
 * Builds matcher trees from AST nodes. Each virtual method casts the incoming ICompound to one
 * concrete node type, prepares a sub-matcher for each of that node's fields in declaration order,
 * and hands them to the matching Factory.Create...Matcher call. Single atoms go through
 * PrepareAtomValueMatcher, nested nodes through PrepareTypeMatcher, lists through
 * PrepareCompoundSequenceTypeMatcher, optional fields through PrepareOptionTypeMatcher (given null
 * when absent), and two-way choices through PrepareChoiceTypeMatcher together with their Kind tag.
 * The same ctxt is passed to every nested prepare call. None of these methods calls another
 * directly, and each can be overridden on its own.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
         : BaseMatcherProcessor
    {
        /// <summary>
        /// Keyword and Value are both required atoms, so the factory always gets exactly two
        /// sub-matchers. If xP is not an OraDnfsSkipDateCache, the cast throws InvalidCastException
        /// before anything is prepared.
        /// </summary>
        public virtual IMatcher PrepareDnfsSkipDateCacheMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraDnfsSkipDateCache xF = (OraDnfsSkipDateCache)xP;	
			return Factory.CreateOraDnfsSkipDateCacheMatcher(
			     PrepareAtomValueMatcher(xF.Keyword, ctxt),
			     PrepareAtomValueMatcher(xF.Value, ctxt));
        }
        /// <summary>
        /// Equal sits between Keyword and Value. When Equal has no value, PrepareOptionTypeMatcher
        /// receives null with flag false, so the middle argument slot is still filled and the
        /// factory's argument order never shifts.
        /// </summary>
        public virtual IMatcher PrepareDnfsSkipDateCacheReadsizeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraDnfsSkipDateCacheReadsize xF = (OraDnfsSkipDateCacheReadsize)xP;	
			return Factory.CreateOraDnfsSkipDateCacheReadsizeMatcher(
			     PrepareAtomValueMatcher(xF.Keyword, ctxt),
			     PrepareOptionTypeMatcher(false, !xF.Equal.HasValue ? (IMatcher)null : PrepareAtomValueMatcher(xF.Equal.Value, ctxt)),
			     PrepareAtomValueMatcher(xF.Value, ctxt));
        }
        /// <summary>
        /// A Kind of 1 selects the atom Value1. Any other Kind, for example 2, selects Value2 and
        /// prepares it as a nested node. The conditional operator evaluates only the chosen side,
        /// so the unused branch is never prepared.
        /// </summary>
        public virtual IMatcher PrepareEtOutputFilesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraEtOutputFiles xF = (OraEtOutputFiles)xP;	
			return Factory.CreateOraEtOutputFilesMatcher(
			     PrepareChoiceTypeMatcher(xF.FileOption.Kind, 
			     xF.FileOption.Kind == 1 ? PrepareAtomValueMatcher(xF.FileOption.Value1, ctxt) :
			       PrepareTypeMatcher(xF.FileOption.Value2, ctxt)));
        }
        /// <summary>
        /// Directory and FileName are both optional nested nodes wrapped with flag true. A node
        /// with neither set still yields three arguments: the keyword matcher and two option
        /// matchers over null.
        /// </summary>
        public virtual IMatcher PrepareEtOutputFilesOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraEtOutputFilesOption xF = (OraEtOutputFilesOption)xP;	
			return Factory.CreateOraEtOutputFilesOptionMatcher(
			     PrepareAtomValueMatcher(xF.Keyword, ctxt),
			     PrepareOptionTypeMatcher(true, !xF.Directory.HasValue ? null : PrepareTypeMatcher(xF.Directory.Value, ctxt)),
			     PrepareOptionTypeMatcher(true, !xF.FileName.HasValue ? null : PrepareTypeMatcher(xF.FileName.Value, ctxt)));
        }
        /// <summary>
        /// The whole OutputFilesOptions list is turned into one sequence matcher, so the factory
        /// gets a single argument however many options the node holds.
        /// </summary>
        public virtual IMatcher PrepareEtOutputFilesSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraEtOutputFilesSequence xF = (OraEtOutputFilesSequence)xP;	
			return Factory.CreateOraEtOutputFilesSequenceMatcher(
			     PrepareCompoundSequenceTypeMatcher(xF.OutputFilesOptions, ctxt));
        }
        /// <summary>
        /// Both choice branches are nested nodes. Kind therefore only decides which field is read
        /// (Value1 for Kind 1, Value2 otherwise); both branches use the same prepare method.
        /// </summary>
        public virtual IMatcher PrepareNameColonMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraNameColon xF = (OraNameColon)xP;	
			return Factory.CreateOraNameColonMatcher(
			     PrepareChoiceTypeMatcher(xF.Name.Kind, 
			     xF.Name.Kind == 1 ? PrepareTypeMatcher(xF.Name.Value1, ctxt) :
			       PrepareTypeMatcher(xF.Name.Value2, ctxt)));
        }
        /// <summary>
        /// The only field is the optional atom Ignore. When it is absent the factory still receives
        /// one argument, an option matcher built from null with flag false.
        /// </summary>
        public virtual IMatcher PrepareRecordSpecAllFilesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraRecordSpecAllFiles xF = (OraRecordSpecAllFiles)xP;	
			return Factory.CreateOraRecordSpecAllFilesMatcher(
			     PrepareOptionTypeMatcher(false, !xF.Ignore.HasValue ? null : PrepareAtomValueMatcher(xF.Ignore.Value, ctxt)));
        }
        /// <summary>
        /// Prepares the single required Keyword atom and nothing else from the node.
        /// </summary>
        public virtual IMatcher PrepareRecordSpecByteorderMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraRecordSpecByteorder xF = (OraRecordSpecByteorder)xP;	
			return Factory.CreateOraRecordSpecByteorderMatcher(
			     PrepareAtomValueMatcher(xF.Keyword, ctxt));
        }
        /// <summary>
        /// Both branches are nested nodes prepared with the same ctxt. Kind 1 reads Value1, and
        /// every other Kind reads Value2.
        /// </summary>
        public virtual IMatcher PrepareRecordSpecCredentialMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraRecordSpecCredential xF = (OraRecordSpecCredential)xP;	
			return Factory.CreateOraRecordSpecCredentialMatcher(
			     PrepareChoiceTypeMatcher(xF.Value.Kind, 
			     xF.Value.Kind == 1 ? PrepareTypeMatcher(xF.Value.Value1, ctxt) :
			       PrepareTypeMatcher(xF.Value.Value2, ctxt)));
        }
        /// <summary>
        /// Prepares only the node's required Keyword atom.
        /// </summary>
        public virtual IMatcher PrepareRecordSpecDataIsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraRecordSpecDataIs xF = (OraRecordSpecDataIs)xP;	
			return Factory.CreateOraRecordSpecDataIsMatcher(
			     PrepareAtomValueMatcher(xF.Keyword, ctxt));
        }
        /// <summary>
        /// Prepares only the node's required Keyword atom.
        /// </summary>
        public virtual IMatcher PrepareRecordSpecDNFSDisableDirectoryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraRecordSpecDNFSDisableDirectory xF = (OraRecordSpecDNFSDisableDirectory)xP;	
			return Factory.CreateOraRecordSpecDNFSDisableDirectoryMatcher(
			     PrepareAtomValueMatcher(xF.Keyword, ctxt));
        }
        /// <summary>
        /// Kind 1 takes the atom branch Value1. Any other Kind takes Value2, which is prepared as a
        /// nested node, so the two branches go through different prepare methods.
        /// </summary>
        public virtual IMatcher PrepareRecordSpecFieldNamesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraRecordSpecFieldNames xF = (OraRecordSpecFieldNames)xP;	
			return Factory.CreateOraRecordSpecFieldNamesMatcher(
			     PrepareChoiceTypeMatcher(xF.Value.Kind, 
			     xF.Value.Kind == 1 ? PrepareAtomValueMatcher(xF.Value.Value1, ctxt) :
			       PrepareTypeMatcher(xF.Value.Value2, ctxt)));
        }
        /// <summary>
        /// Has the same shape as PrepareRecordSpecAllFilesMatcher: an optional Ignore atom given as
        /// null with flag false when absent, but for its own node type and factory method.
        /// </summary>
        public virtual IMatcher PrepareRecordSpecFirstFileMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraRecordSpecFirstFile xF = (OraRecordSpecFirstFile)xP;	
			return Factory.CreateOraRecordSpecFirstFileMatcher(
			     PrepareOptionTypeMatcher(false, !xF.Ignore.HasValue ? null : PrepareAtomValueMatcher(xF.Ignore.Value, ctxt)));
        }
        /// <summary>
        /// Prepares only the required Value atom.
        /// </summary>
        public virtual IMatcher PrepareRecordSpecIoOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraRecordSpecIoOptions xF = (OraRecordSpecIoOptions)xP;	
			return Factory.CreateOraRecordSpecIoOptionsMatcher(
			     PrepareAtomValueMatcher(xF.Value, ctxt));
        }
        /// <summary>
        /// Condition is required and is prepared as a nested node, so its own structure is matched
        /// through PrepareTypeMatcher rather than as one atom.
        /// </summary>
        public virtual IMatcher PrepareRecordSpecLoadWhenMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraRecordSpecLoadWhen xF = (OraRecordSpecLoadWhen)xP;	
			return Factory.CreateOraRecordSpecLoadWhenMatcher(
			     PrepareTypeMatcher(xF.Condition, ctxt));
        }
        /// <summary>
        /// Items becomes one sequence matcher. The factory therefore sees a single argument for the
        /// whole list.
        /// </summary>
        public virtual IMatcher PrepareRecordSpecOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraRecordSpecOption xF = (OraRecordSpecOption)xP;	
			return Factory.CreateOraRecordSpecOptionMatcher(
			     PrepareCompoundSequenceTypeMatcher(xF.Items, ctxt));
        }
        /// <summary>
        /// The optional Directory comes before the required Name atom. Argument order follows the
        /// node's field order rather than grouping optional fields last.
        /// </summary>
        public virtual IMatcher PrepareRecordSpecPreprocessorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraRecordSpecPreprocessor xF = (OraRecordSpecPreprocessor)xP;	
			return Factory.CreateOraRecordSpecPreprocessorMatcher(
			     PrepareOptionTypeMatcher(true, !xF.Directory.HasValue ? null : PrepareTypeMatcher(xF.Directory.Value, ctxt)),
			     PrepareAtomValueMatcher(xF.Name, ctxt));
        }
        /// <summary>
        /// Prepares only the required Value atom.
        /// </summary>
        public virtual IMatcher PrepareRecordSpecStringSizeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraRecordSpecStringSize xF = (OraRecordSpecStringSize)xP;	
			return Factory.CreateOraRecordSpecStringSizeMatcher(
			     PrepareAtomValueMatcher(xF.Value, ctxt));
        }
        /// <summary>
        /// Has the same shape as PrepareRecordSpecByteorderMatcher but handles the separate
        /// OraRecoredSpecByteorder type through its own factory method, so changing one does not
        /// affect the other.
        /// </summary>
        public virtual IMatcher PrepareRecoredSpecByteorderMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraRecoredSpecByteorder xF = (OraRecoredSpecByteorder)xP;	
			return Factory.CreateOraRecoredSpecByteorderMatcher(
			     PrepareAtomValueMatcher(xF.Keyword, ctxt));
        }
        /// <summary>
        /// Prepares the single BlobOrClob atom as the only argument.
        /// </summary>
        public virtual IMatcher PrepareBlobClobClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraBlobClobClause xF = (OraBlobClobClause)xP;	
			return Factory.CreateOraBlobClobClauseMatcher(
			     PrepareAtomValueMatcher(xF.BlobOrClob, ctxt));
        }
        /// <summary>
        /// The CharacterSetClause field is a nested node, prepared through PrepareTypeMatcher with
        /// the shared ctxt.
        /// </summary>
        public virtual IMatcher PrepareCharacterSetClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraCharacterSetClause xF = (OraCharacterSetClause)xP;	
			return Factory.CreateOraCharacterSetClauseMatcher(
			     PrepareTypeMatcher(xF.CharacterSetClause, ctxt));
        }
        /// <summary>
        /// TransformDescription is a list and is passed whole to
        /// PrepareCompoundSequenceTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareColumnTransformsClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraColumnTransformsClause xF = (OraColumnTransformsClause)xP;	
			return Factory.CreateOraColumnTransformsClauseMatcher(
			     PrepareCompoundSequenceTypeMatcher(xF.TransformDescription, ctxt));
        }
        /// <summary>
        /// FieldOrConstantSequence becomes one sequence matcher, so the factory receives a single
        /// argument.
        /// </summary>
        public virtual IMatcher PrepareConcatDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraConcatDefinition xF = (OraConcatDefinition)xP;	
			return Factory.CreateOraConcatDefinitionMatcher(
			     PrepareCompoundSequenceTypeMatcher(xF.FieldOrConstantSequence, ctxt));
        }
        /// <summary>
        /// The required nested ConstantName comes first, followed by the optional Colon atom, which
        /// becomes an option matcher over null when absent.
        /// </summary>
        public virtual IMatcher PrepareConstantDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraConstantDefinition xF = (OraConstantDefinition)xP;	
			return Factory.CreateOraConstantDefinitionMatcher(
			     PrepareTypeMatcher(xF.ConstantName, ctxt),
			     PrepareOptionTypeMatcher(false, !xF.Colon.HasValue ? null : PrepareAtomValueMatcher(xF.Colon.Value, ctxt)));
        }
        /// <summary>
        /// Ten arguments: one required Type and nine optional fields. In this file the option flag
        /// is true exactly where the inner value goes through PrepareTypeMatcher, and false where
        /// it goes through PrepareAtomValueMatcher. Example: a node with only Type and Size set
        /// gives Type's matcher, Size wrapped with flag true, and eight option matchers over null.
        /// </summary>
        public virtual IMatcher PrepareDataTypeSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraDataTypeSpec xF = (OraDataTypeSpec)xP;	
			return Factory.CreateOraDataTypeSpecMatcher(
			     PrepareOptionTypeMatcher(false, !xF.Unsigned.HasValue ? (IMatcher)null : PrepareAtomValueMatcher(xF.Unsigned.Value, ctxt)),
			     PrepareTypeMatcher(xF.Type, ctxt),
			     PrepareOptionTypeMatcher(true, !xF.Size.HasValue ? (IMatcher)null : PrepareTypeMatcher(xF.Size.Value, ctxt)),
			     PrepareOptionTypeMatcher(false, !xF.Format.HasValue ? (IMatcher)null : PrepareAtomValueMatcher(xF.Format.Value, ctxt)),
			     PrepareOptionTypeMatcher(false, !xF.Counted.HasValue ? (IMatcher)null : PrepareAtomValueMatcher(xF.Counted.Value, ctxt)),
			     PrepareOptionTypeMatcher(false, !xF.External.HasValue ? (IMatcher)null : PrepareAtomValueMatcher(xF.External.Value, ctxt)),
			     PrepareOptionTypeMatcher(true, !xF.ExternalSize.HasValue ? (IMatcher)null : PrepareTypeMatcher(xF.ExternalSize.Value, ctxt)),
			     PrepareOptionTypeMatcher(true, !xF.DelimSpec.HasValue ? (IMatcher)null : PrepareTypeMatcher(xF.DelimSpec.Value, ctxt)),
			     PrepareOptionTypeMatcher(true, !xF.TrimSpec.HasValue ? (IMatcher)null : PrepareTypeMatcher(xF.TrimSpec.Value, ctxt)),
			     PrepareOptionTypeMatcher(true, !xF.DateFormat.HasValue ? (IMatcher)null : PrepareTypeMatcher(xF.DateFormat.Value, ctxt)));
        }
        /// <summary>
        /// The factory is called with no sub-matchers, so none of the node's fields contribute to
        /// the resulting matcher.
        /// </summary>
        public virtual IMatcher PrepareFieldDefinitionAllMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraFieldDefinitionAll xF = (OraFieldDefinitionAll)xP;	
			return Factory.CreateOraFieldDefinitionAllMatcher(
			     );
        }
        /// <summary>
        /// Keyword and Embedded are both optional atoms. Each becomes an option matcher with flag
        /// false, over null when absent.
        /// </summary>
        public virtual IMatcher PrepareFieldDefinitionCsvMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraFieldDefinitionCsv xF = (OraFieldDefinitionCsv)xP;	
			return Factory.CreateOraFieldDefinitionCsvMatcher(
			     PrepareOptionTypeMatcher(false, !xF.Keyword.HasValue ? null : PrepareAtomValueMatcher(xF.Keyword.Value, ctxt)),
			     PrepareOptionTypeMatcher(false, !xF.Embedded.HasValue ? null : PrepareAtomValueMatcher(xF.Embedded.Value, ctxt)));
        }
        /// <summary>
        /// Four optional fields alternate between atoms (Date_Format, Mask, flag false) and nested
        /// nodes (DateType, Value, flag true). Note that xF.Value.Value reads the payload of the
        /// optional field named Value.
        /// </summary>
        public virtual IMatcher PrepareFieldDefinitionDateFormatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraFieldDefinitionDateFormat xF = (OraFieldDefinitionDateFormat)xP;	
			return Factory.CreateOraFieldDefinitionDateFormatMatcher(
			     PrepareOptionTypeMatcher(false, !xF.Date_Format.HasValue ? (IMatcher)null : PrepareAtomValueMatcher(xF.Date_Format.Value, ctxt)),
			     PrepareOptionTypeMatcher(true, !xF.DateType.HasValue ? (IMatcher)null : PrepareTypeMatcher(xF.DateType.Value, ctxt)),
			     PrepareOptionTypeMatcher(false, !xF.Mask.HasValue ? (IMatcher)null : PrepareAtomValueMatcher(xF.Mask.Value, ctxt)),
			     PrepareOptionTypeMatcher(true, !xF.Value.HasValue ? (IMatcher)null : PrepareTypeMatcher(xF.Value.Value, ctxt)));
        }
        /// <summary>
        /// TerminatedBy and EnclosedBy are nested nodes with flag true, and Optionally between them
        /// is an atom with flag false. Any subset may be absent without changing the argument
        /// positions.
        /// </summary>
        public virtual IMatcher PrepareFieldDefinitionDelimSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraFieldDefinitionDelimSpec xF = (OraFieldDefinitionDelimSpec)xP;	
			return Factory.CreateOraFieldDefinitionDelimSpecMatcher(
			     PrepareOptionTypeMatcher(true, !xF.TerminatedBy.HasValue ? (IMatcher)null : PrepareTypeMatcher(xF.TerminatedBy.Value, ctxt)),
			     PrepareOptionTypeMatcher(false, !xF.Optionally.HasValue ? (IMatcher)null : PrepareAtomValueMatcher(xF.Optionally.Value, ctxt)),
			     PrepareOptionTypeMatcher(true, !xF.EnclosedBy.HasValue ? (IMatcher)null : PrepareTypeMatcher(xF.EnclosedBy.Value, ctxt)));
        }
        /// <summary>
        /// No sub-matchers are prepared, so nothing from the node's fields goes into the matcher.
        /// </summary>
        public virtual IMatcher PrepareFieldDefinitionIgnoreCharsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraFieldDefinitionIgnoreChars xF = (OraFieldDefinitionIgnoreChars)xP;	
			return Factory.CreateOraFieldDefinitionIgnoreCharsMatcher(
			     );
        }
        /// <summary>
        /// No sub-matchers are prepared, so nothing from the node's fields goes into the matcher.
        /// </summary>
        public virtual IMatcher PrepareFieldDefinitionMissingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraFieldDefinitionMissing xF = (OraFieldDefinitionMissing)xP;	
			return Factory.CreateOraFieldDefinitionMissingMatcher(
			     );
        }
        /// <summary>
        /// Keyword and Comparison are required atoms. The trailing choice prepares Value1 when Kind
        /// is 1 and Value2 otherwise; both branches are atoms.
        /// </summary>
        public virtual IMatcher PrepareFieldDefinitionNullifMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraFieldDefinitionNullif xF = (OraFieldDefinitionNullif)xP;	
			return Factory.CreateOraFieldDefinitionNullifMatcher(
			     PrepareAtomValueMatcher(xF.Keyword, ctxt),
			     PrepareAtomValueMatcher(xF.Comparison, ctxt),
			     PrepareChoiceTypeMatcher(xF.Value.Kind, 
			     xF.Value.Kind == 1 ? PrepareAtomValueMatcher(xF.Value.Value1, ctxt) :
			       PrepareAtomValueMatcher(xF.Value.Value2, ctxt)));
        }
        public virtual IMatcher PrepareFieldDefinitionRejectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // No sub-matchers are prepared, so nothing from the node's fields goes into the
            // matcher.
            OraFieldDefinitionReject xF = (OraFieldDefinitionReject)xP;	
			return Factory.CreateOraFieldDefinitionRejectMatcher(
			     );
        }
        /// <summary>
        /// The Definitions list becomes one sequence matcher. The optional nested FieldList follows
        /// it with flag true, or as null when absent.
        /// </summary>
        public virtual IMatcher PrepareFieldDefinitionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraFieldDefinitions xF = (OraFieldDefinitions)xP;	
			return Factory.CreateOraFieldDefinitionsMatcher(
			     PrepareCompoundSequenceTypeMatcher(xF.Definitions, ctxt),
			     PrepareOptionTypeMatcher(true, !xF.FieldList.HasValue ? null : PrepareTypeMatcher(xF.FieldList.Value, ctxt)));
        }
        /// <summary>
        /// Prepares only the required Trim atom.
        /// </summary>
        public virtual IMatcher PrepareFieldDefinitionTrimSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraFieldDefinitionTrimSpec xF = (OraFieldDefinitionTrimSpec)xP;	
			return Factory.CreateOraFieldDefinitionTrimSpecMatcher(
			     PrepareAtomValueMatcher(xF.Trim, ctxt));
        }
        /// <summary>
        /// Items is passed whole to PrepareCompoundSequenceTypeMatcher, giving one argument for the
        /// entire list.
        /// </summary>
        public virtual IMatcher PrepareFieldListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraFieldList xF = (OraFieldList)xP;	
			return Factory.CreateOraFieldListMatcher(
			     PrepareCompoundSequenceTypeMatcher(xF.Items, ctxt));
        }
        /// <summary>
        /// FieldName is a choice: Kind 1 gives a nested node, any other Kind gives an atom. It is
        /// followed by four optional nested fields (flag true) and an optional Comma atom (flag
        /// false). A bare field name yields six arguments, five of them option matchers over null.
        /// </summary>
        public virtual IMatcher PrepareFieldListItemMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraFieldListItem xF = (OraFieldListItem)xP;	
			return Factory.CreateOraFieldListItemMatcher(
			     PrepareChoiceTypeMatcher(xF.FieldName.Kind, 
			     xF.FieldName.Kind == 1 ? PrepareTypeMatcher(xF.FieldName.Value1, ctxt) :
			       PrepareAtomValueMatcher(xF.FieldName.Value2, ctxt)),
			     PrepareOptionTypeMatcher(true, !xF.PosSpec.HasValue ? null : PrepareTypeMatcher(xF.PosSpec.Value, ctxt)),
			     PrepareOptionTypeMatcher(true, !xF.DataTypeSpec.HasValue ? null : PrepareTypeMatcher(xF.DataTypeSpec.Value, ctxt)),
			     PrepareOptionTypeMatcher(true, !xF.InitSpec.HasValue ? null : PrepareTypeMatcher(xF.InitSpec.Value, ctxt)),
			     PrepareOptionTypeMatcher(true, !xF.LLSClause.HasValue ? null : PrepareTypeMatcher(xF.LLSClause.Value, ctxt)),
			     PrepareOptionTypeMatcher(false, !xF.Comma.HasValue ? null : PrepareAtomValueMatcher(xF.Comma.Value, ctxt)));
        }
        /// <summary>
        /// The optional Position atom comes before the required choice, where Kind 1 gives an atom
        /// and any other Kind gives a nested node. Colon, Plus and EndOrLength then follow as
        /// optional atoms, each present or null independently.
        /// </summary>
        public virtual IMatcher PrepareFieldListPosSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraFieldListPosSpec xF = (OraFieldListPosSpec)xP;	
			return Factory.CreateOraFieldListPosSpecMatcher(
			     PrepareOptionTypeMatcher(false, !xF.Position.HasValue ? null : PrepareAtomValueMatcher(xF.Position.Value, ctxt)),
			     PrepareChoiceTypeMatcher(xF.Value.Kind, 
			     xF.Value.Kind == 1 ? PrepareAtomValueMatcher(xF.Value.Value1, ctxt) :
			       PrepareTypeMatcher(xF.Value.Value2, ctxt)),
			     PrepareOptionTypeMatcher(false, !xF.Colon.HasValue ? null : PrepareAtomValueMatcher(xF.Colon.Value, ctxt)),
			     PrepareOptionTypeMatcher(false, !xF.Plus.HasValue ? null : PrepareAtomValueMatcher(xF.Plus.Value, ctxt)),
			     PrepareOptionTypeMatcher(false, !xF.EndOrLength.HasValue ? null : PrepareAtomValueMatcher(xF.EndOrLength.Value, ctxt)));
        }
        /// <summary>
        /// Both branches of FieldNameOrConstant are nested nodes. Kind only selects which field is
        /// read, with 1 reading Value1 and any other value reading Value2.
        /// </summary>
        public virtual IMatcher PrepareFieldOrConstantDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraFieldOrConstantDefinition xF = (OraFieldOrConstantDefinition)xP;	
			return Factory.CreateOraFieldOrConstantDefinitionMatcher(
			     PrepareChoiceTypeMatcher(xF.FieldNameOrConstant.Kind, 
			     xF.FieldNameOrConstant.Kind == 1 ? PrepareTypeMatcher(xF.FieldNameOrConstant.Value1, ctxt) :
			       PrepareTypeMatcher(xF.FieldNameOrConstant.Value2, ctxt)));
        }
        /// <summary>
        /// LowerRange is passed before UpperRange. Both are required atoms, so swapping the two
        /// lines would swap their positions in the factory call.
        /// </summary>
        public virtual IMatcher PrepareFieldRangeConditionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraFieldRangeCondition xF = (OraFieldRangeCondition)xP;	
			return Factory.CreateOraFieldRangeConditionMatcher(
			     PrepareAtomValueMatcher(xF.LowerRange, ctxt),
			     PrepareAtomValueMatcher(xF.UpperRange, ctxt));
        }
        /// <summary>
        /// DirectoryName is a list and becomes a single sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareFromDirectoryClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraFromDirectoryClause xF = (OraFromDirectoryClause)xP;	
			return Factory.CreateOraFromDirectoryClauseMatcher(
			     PrepareCompoundSequenceTypeMatcher(xF.DirectoryName, ctxt));
        }
        /// <summary>
        /// The Keyword atom is followed by Condition, a required nested node prepared with the
        /// shared ctxt.
        /// </summary>
        public virtual IMatcher PrepareInitSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraInitSpec xF = (OraInitSpec)xP;	
			return Factory.CreateOraInitSpecMatcher(
			     PrepareAtomValueMatcher(xF.Keyword, ctxt),
			     PrepareTypeMatcher(xF.Condition, ctxt));
        }
        /// <summary>
        /// Name is the only field. When absent, the factory gets an option matcher over null with
        /// flag true.
        /// </summary>
        public virtual IMatcher PrepareLLSClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraLLSClause xF = (OraLLSClause)xP;	
			return Factory.CreateOraLLSClauseMatcher(
			     PrepareOptionTypeMatcher(true, !xF.Name.HasValue ? null : PrepareTypeMatcher(xF.Name.Value, ctxt)));
        }
        /// <summary>
        /// ColumnName and TransformOption are both required nested nodes, prepared in that order.
        /// </summary>
        public virtual IMatcher PrepareLoaderTransformMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraLoaderTransform xF = (OraLoaderTransform)xP;	
			return Factory.CreateOraLoaderTransformMatcher(
			     PrepareTypeMatcher(xF.ColumnName, ctxt),
			     PrepareTypeMatcher(xF.TransformOption, ctxt));
        }
        /// <summary>
        /// No sub-matchers are prepared, so nothing from the node's fields goes into the matcher.
        /// </summary>
        public virtual IMatcher PrepareLoaderTransformNullMatcher(ICompound xP, IPrepareContext ctxt)
        {
            OraLoaderTransformNull xF = (OraLoaderTransformNull)xP;	
			return Factory.CreateOraLoaderTransformNullMatcher(
			     );
        }
    }
}
