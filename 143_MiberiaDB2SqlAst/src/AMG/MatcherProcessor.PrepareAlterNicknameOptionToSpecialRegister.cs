/*
 * Turns parsed DB2 SQL syntax nodes into matcher objects, with one preparer per node kind in this
 * part of the partial MatcherProcessor. Each preparer casts the incoming ICompound to its concrete
 * node type. It then builds a child matcher for each field through the shared helpers
 * PrepareAtomValueMatcher, PrepareTypeMatcher, PrepareOptionTypeMatcher and
 * PrepareCompoundSequenceTypeMatcher, and passes those children to the matching Factory create
 * call. Optional fields are tested with HasValue, become null when absent, and are then wrapped by
 * PrepareOptionTypeMatcher. The same IPrepareContext is passed unchanged into every helper call.
 * The methods write no fields and rely on no call order, and each is virtual, so a derived
 * processor can override one node kind without touching the rest.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;


namespace Miberia.DB2.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// The cast to Db2AlterNicknameOptionClause is the only type check: passing any other node
        /// throws InvalidCastException before any matcher is built. OptionActions is a sequence, so
        /// it goes through PrepareCompoundSequenceTypeMatcher, and the factory receives one matcher
        /// for the whole list rather than one per action.
        /// </summary>
        public virtual IMatcher PrepareAlterNicknameOptionClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2AlterNicknameOptionClause) xP;
            return Factory.CreateDb2AlterNicknameOptionClauseMatcher(
                PrepareCompoundSequenceTypeMatcher(actual.OptionActions, ctxt));
        }
        /// <summary>
        /// Keyword is required, so it is matched as a single atom value with no option wrapper. The
        /// same single-keyword shape recurs in the CopyYesNo, DeferYesNo, Define, EraseYesNo,
        /// Gbpcache, ColumnOptionHidden, AppendOption and CcsidAsciiUnicode preparers.
        /// </summary>
        public virtual IMatcher PrepareCloseYesNoMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2CloseYesNo) xP;
            return Factory.CreateDb2CloseYesNoMatcher(
                PrepareAtomValueMatcher(actual.Keyword, ctxt));
        }
        /// <summary>
        /// Not is optional. When it has a value, an atom matcher is built from Not.Value; otherwise
        /// null is passed. In both cases PrepareOptionTypeMatcher receives false as its first
        /// argument, so a node with an empty Not yields PrepareOptionTypeMatcher(false, null).
        /// </summary>
        public virtual IMatcher PrepareClusterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2Cluster) xP;
            return Factory.CreateDb2ClusterMatcher(
                PrepareOptionTypeMatcher(false , 
                    actual.Not.HasValue ? PrepareAtomValueMatcher(actual.Not.Value, ctxt) : null));
        }
        /// <summary>
        /// DetailedClause is a compound node, so it is prepared with PrepareTypeMatcher and its
        /// wrapper gets true. Across these preparers, true always goes with PrepareTypeMatcher and
        /// false with PrepareAtomValueMatcher, so keep that pairing when adding an optional field.
        /// </summary>
        public virtual IMatcher PrepareCollectStatisticsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2CollectStatistics) xP;
            return Factory.CreateDb2CollectStatisticsMatcher(
                PrepareOptionTypeMatcher(true , 
                    actual.DetailedClause.HasValue ? PrepareTypeMatcher(actual.DetailedClause.Value, ctxt) : null));
        }
        /// <summary>
        /// Same single-keyword shape as PrepareCloseYesNoMatcher; only the cast target and the
        /// factory call differ.
        /// </summary>
        public virtual IMatcher PrepareCopyYesNoMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2CopyYesNo) xP;
            return Factory.CreateDb2CopyYesNoMatcher(
                PrepareAtomValueMatcher(actual.Keyword, ctxt));
        }
        public virtual IMatcher PrepareDeferYesNoMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2DeferYesNo) xP;
            return Factory.CreateDb2DeferYesNoMatcher(
                PrepareAtomValueMatcher(actual.Keyword, ctxt));
        }
        public virtual IMatcher PrepareDefineMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2Define) xP;
            return Factory.CreateDb2DefineMatcher(
                PrepareAtomValueMatcher(actual.Keyword, ctxt));
        }
        /// <summary>
        /// SampledUnsampled is an optional atom, so its wrapper takes false, and null is passed
        /// when the field has no value.
        /// </summary>
        public virtual IMatcher PrepareDetailedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2Detailed) xP;
            return Factory.CreateDb2DetailedMatcher(
                PrepareOptionTypeMatcher(false , 
                    actual.SampledUnsampled.HasValue ? PrepareAtomValueMatcher(actual.SampledUnsampled.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareEraseYesNoMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2EraseYesNo) xP;
            return Factory.CreateDb2EraseYesNoMatcher(
                PrepareAtomValueMatcher(actual.Keyword, ctxt));
        }
        /// <summary>
        /// Four child matchers are passed in the order the factory takes them: the required
        /// IndexExtensionName, an optional Lpar atom, the ConstantExpressionList sequence and an
        /// optional Rpar atom. Lpar and Rpar are tested independently, so a node with only one of
        /// them present still gets an option matcher built from null for the other slot. Swapping
        /// any two arguments would put a child matcher into the wrong factory slot.
        /// </summary>
        public virtual IMatcher PrepareExtendUsingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2ExtendUsing) xP;
            return Factory.CreateDb2ExtendUsingMatcher(
                PrepareTypeMatcher(actual.IndexExtensionName, ctxt),
                PrepareOptionTypeMatcher(false , 
                    actual.Lpar.HasValue ? PrepareAtomValueMatcher(actual.Lpar.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(actual.ConstantExpressionList, ctxt),
                PrepareOptionTypeMatcher(false , 
                    actual.Rpar.HasValue ? PrepareAtomValueMatcher(actual.Rpar.Value, ctxt) : null));
        }
        /// <summary>
        /// IntegerValue goes through PrepareTypeMatcher, not PrepareAtomValueMatcher. Priqty and
        /// PiecesizeInteger use the same path for their IntegerValue fields.
        /// </summary>
        public virtual IMatcher PrepareFreePageMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2FreePage) xP;
            return Factory.CreateDb2FreePageMatcher(
                PrepareTypeMatcher(actual.IntegerValue, ctxt));
        }
        public virtual IMatcher PrepareGbpcacheMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2Gbpcache) xP;
            return Factory.CreateDb2GbpcacheMatcher(
                PrepareAtomValueMatcher(actual.Keyword, ctxt));
        }
        /// <summary>
        /// The optional LEVELTWO atom is passed before the required Pctfree. If LEVELTWO is absent,
        /// its slot gets PrepareOptionTypeMatcher(false, null), while Pctfree is prepared in every
        /// case.
        /// </summary>
        public virtual IMatcher PrepareIndexOptionPctfreeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2IndexOptionPctfree) xP;
            return Factory.CreateDb2IndexOptionPctfreeMatcher(
                PrepareOptionTypeMatcher(false , 
                    actual.LEVELTWO.HasValue ? PrepareAtomValueMatcher(actual.LEVELTWO.Value, ctxt) : null),
                PrepareTypeMatcher(actual.Pctfree, ctxt));
        }
        public virtual IMatcher PrepareInTablespaceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2InTablespace) xP;
            return Factory.CreateDb2InTablespaceMatcher(
                PrepareTypeMatcher(actual.TablespaceName, ctxt));
        }
        public virtual IMatcher PrepareMinpctusedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2Minpctused) xP;
            return Factory.CreateDb2MinpctusedMatcher(
                PrepareTypeMatcher(actual.Value, ctxt));
        }
        /// <summary>
        /// No child matchers are built, so the factory is called with no arguments. The cast still
        /// runs, so a node of another type throws InvalidCastException here just as in the
        /// preparers with fields. RandomOption, SpecificationOnly, AsRowChangeTimestampClause,
        /// AsRowTransactionStartIdClause, ColumnOptionCompressSystem and ColumnAttributes use the
        /// same zero-argument form.
        /// </summary>
        public virtual IMatcher PrepareNoneIndexOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2NoneIndexOption) xP;
            return Factory.CreateDb2NoneIndexOptionMatcher(
                );
        }
        /// <summary>
        /// IncludeExcludeKeyword is required and is matched as a single atom value.
        /// </summary>
        public virtual IMatcher PrepareNullKeysMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2NullKeys) xP;
            return Factory.CreateDb2NullKeysMatcher(
                PrepareAtomValueMatcher(actual.IncludeExcludeKeyword, ctxt));
        }
        /// <summary>
        /// Same optional-Not shape as PrepareClusterMatcher: a false flag with either an atom
        /// matcher or null.
        /// </summary>
        public virtual IMatcher PreparePaddedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2Padded) xP;
            return Factory.CreateDb2PaddedMatcher(
                PrepareOptionTypeMatcher(false , 
                    actual.Not.HasValue ? PrepareAtomValueMatcher(actual.Not.Value, ctxt) : null));
        }
        /// <summary>
        /// SymmetricHighLow is required, so it is prepared directly without an option wrapper.
        /// </summary>
        public virtual IMatcher PreparePageSplitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2PageSplit) xP;
            return Factory.CreateDb2PageSplitMatcher(
                PrepareAtomValueMatcher(actual.SymmetricHighLow, ctxt));
        }
        /// <summary>
        /// Three children are passed: the required IntegerValue, an optional Value that is a
        /// compound node (true flag with PrepareTypeMatcher), and the Options sequence. Value.Value
        /// reads the content of the optional field named Value; it is not a second property of the
        /// node.
        /// </summary>
        public virtual IMatcher PreparePartitionByIndexElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2PartitionByIndexElement) xP;
            return Factory.CreateDb2PartitionByIndexElementMatcher(
                PrepareTypeMatcher(actual.IntegerValue, ctxt),
                PrepareOptionTypeMatcher(true , 
                    actual.Value.HasValue ? PrepareTypeMatcher(actual.Value.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(actual.Options, ctxt));
        }
        /// <summary>
        /// Range is an optional atom with a false flag. Elements is handed whole to the sequence
        /// helper, so the factory gets one matcher for all elements.
        /// </summary>
        public virtual IMatcher PreparePartitionByIndexOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2PartitionByIndexOption) xP;
            return Factory.CreateDb2PartitionByIndexOptionMatcher(
                PrepareOptionTypeMatcher(false , 
                    actual.Range.HasValue ? PrepareAtomValueMatcher(actual.Range.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(actual.Elements, ctxt));
        }
        /// <summary>
        /// Same optional-Not shape as PrepareClusterMatcher and PreparePaddedMatcher.
        /// </summary>
        public virtual IMatcher PreparePartitionedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2Partitioned) xP;
            return Factory.CreateDb2PartitionedMatcher(
                PrepareOptionTypeMatcher(false , 
                    actual.Not.HasValue ? PrepareAtomValueMatcher(actual.Not.Value, ctxt) : null));
        }
        /// <summary>
        /// Both children are required and are passed in this order: IntegerValue prepared as a
        /// typed node, then SizeKind as an atom.
        /// </summary>
        public virtual IMatcher PreparePiecesizeIntegerMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2PiecesizeInteger) xP;
            return Factory.CreateDb2PiecesizeIntegerMatcher(
                PrepareTypeMatcher(actual.IntegerValue, ctxt),
                PrepareAtomValueMatcher(actual.SizeKind, ctxt));
        }
        public virtual IMatcher PreparePriqtyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2Priqty) xP;
            return Factory.CreateDb2PriqtyMatcher(
                PrepareTypeMatcher(actual.IntegerValue, ctxt));
        }
        public virtual IMatcher PrepareRandomOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2RandomOption) xP;
            return Factory.CreateDb2RandomOptionMatcher(
                );
        }
        /// <summary>
        /// AllowDisallow is required and is matched as one atom value.
        /// </summary>
        public virtual IMatcher PrepareReverseScansMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2ReverseScans) xP;
            return Factory.CreateDb2ReverseScansMatcher(
                PrepareAtomValueMatcher(actual.AllowDisallow, ctxt));
        }
        /// <summary>
        /// Same single IntegerValue path as PrepareFreePageMatcher and PreparePriqtyMatcher.
        /// </summary>
        public virtual IMatcher PrepareSecqtyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2Secqty) xP;
            return Factory.CreateDb2SecqtyMatcher(
                PrepareTypeMatcher(actual.IntegerValue, ctxt));
        }
        public virtual IMatcher PrepareSpecificationOnlyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2SpecificationOnly) xP;
            return Factory.CreateDb2SpecificationOnlyMatcher(
                );
        }
        /// <summary>
        /// Value here is a required child node, not an optional field, so it is prepared with
        /// PrepareTypeMatcher and passed without a wrapper.
        /// </summary>
        public virtual IMatcher PrepareUsingSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2UsingSpecification) xP;
            return Factory.CreateDb2UsingSpecificationMatcher(
                PrepareTypeMatcher(actual.Value, ctxt));
        }
        /// <summary>
        /// StogroupName is a required node and Elements a sequence. Both are prepared for every
        /// node, and the name matcher comes first in the factory call.
        /// </summary>
        public virtual IMatcher PrepareUsingStogroupMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2UsingStogroup) xP;
            return Factory.CreateDb2UsingStogroupMatcher(
                PrepareTypeMatcher(actual.StogroupName, ctxt),
                PrepareCompoundSequenceTypeMatcher(actual.Elements, ctxt));
        }
        /// <summary>
        /// CatalogName is a required node and is prepared directly.
        /// </summary>
        public virtual IMatcher PrepareVcatCatalogNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2VcatCatalogName) xP;
            return Factory.CreateDb2VcatCatalogNameMatcher(
                PrepareTypeMatcher(actual.CatalogName, ctxt));
        }
        /// <summary>
        /// Expr is required and prepared as a typed node, so the factory receives the expression's
        /// matcher as its only argument.
        /// </summary>
        public virtual IMatcher PrepareAsGeneratedExpressionClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2AsGeneratedExpressionClause) xP;
            return Factory.CreateDb2AsGeneratedExpressionClauseMatcher(
                PrepareTypeMatcher(actual.Expr, ctxt));
        }
        public virtual IMatcher PrepareAsRowChangeTimestampClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2AsRowChangeTimestampClause) xP;
            return Factory.CreateDb2AsRowChangeTimestampClauseMatcher(
                );
        }
        public virtual IMatcher PrepareAsRowTransactionStartIdClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2AsRowTransactionStartIdClause) xP;
            return Factory.CreateDb2AsRowTransactionStartIdClauseMatcher(
                );
        }
        public virtual IMatcher PrepareColumnOptionCompressSystemMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2ColumnOptionCompressSystem) xP;
            return Factory.CreateDb2ColumnOptionCompressSystemMatcher(
                );
        }
        public virtual IMatcher PrepareColumnOptionHiddenMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2ColumnOptionHidden) xP;
            return Factory.CreateDb2ColumnOptionHiddenMatcher(
                PrepareAtomValueMatcher(actual.Keyword, ctxt));
        }
        /// <summary>
        /// Integer is a required node and is passed as the only child matcher.
        /// </summary>
        public virtual IMatcher PrepareColumnOptionInlineLengthMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2ColumnOptionInlineLength) xP;
            return Factory.CreateDb2ColumnOptionInlineLengthMatcher(
                PrepareTypeMatcher(actual.Integer, ctxt));
        }
        /// <summary>
        /// Name is a required node and is passed as the only child matcher.
        /// </summary>
        public virtual IMatcher PrepareColumnOptionScopeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2ColumnOptionScope) xP;
            return Factory.CreateDb2ColumnOptionScopeMatcher(
                PrepareTypeMatcher(actual.Name, ctxt));
        }
        /// <summary>
        /// The optional Column atom (false flag) precedes the required Secured node, which is
        /// prepared in every case.
        /// </summary>
        public virtual IMatcher PrepareColumnOptionSecuredWithMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2ColumnOptionSecuredWith) xP;
            return Factory.CreateDb2ColumnOptionSecuredWithMatcher(
                PrepareOptionTypeMatcher(false , 
                    actual.Column.HasValue ? PrepareAtomValueMatcher(actual.Column.Value, ctxt) : null),
                PrepareTypeMatcher(actual.Secured, ctxt));
        }
        /// <summary>
        /// The two optional fields differ in kind. With is an atom, so its wrapper gets false;
        /// DefaultOption is a compound node, so its wrapper gets true. For example, With absent and
        /// DefaultOption present yields PrepareOptionTypeMatcher(false, null) followed by
        /// PrepareOptionTypeMatcher(true, PrepareTypeMatcher(DefaultOption.Value, ctxt)).
        /// </summary>
        public virtual IMatcher PrepareDefaultOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2DefaultOption) xP;
            return Factory.CreateDb2DefaultOptionMatcher(
                PrepareOptionTypeMatcher(false , 
                    actual.With.HasValue ? PrepareAtomValueMatcher(actual.With.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true , 
                    actual.DefaultOption.HasValue ? PrepareTypeMatcher(actual.DefaultOption.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareEnableDisableQueryOptimizationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2EnableDisableQueryOptimization) xP;
            return Factory.CreateDb2EnableDisableQueryOptimizationMatcher(
                PrepareAtomValueMatcher(actual.Keyword, ctxt));
        }
        /// <summary>
        /// Here Not and Trusted are both optional compound nodes, unlike the atom Not in Cluster or
        /// TrustedKeyword, so both wrappers get true with PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareEnforcedTrustedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2EnforcedTrusted) xP;
            return Factory.CreateDb2EnforcedTrustedMatcher(
                PrepareOptionTypeMatcher(true , 
                    actual.Not.HasValue ? PrepareTypeMatcher(actual.Not.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true , 
                    actual.Trusted.HasValue ? PrepareTypeMatcher(actual.Trusted.Value, ctxt) : null));
        }
        /// <summary>
        /// The optional Not atom is passed first, then the required Keyword atom, which is prepared
        /// in every case.
        /// </summary>
        public virtual IMatcher PrepareLobOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2LobOption) xP;
            return Factory.CreateDb2LobOptionMatcher(
                PrepareOptionTypeMatcher(false , 
                    actual.Not.HasValue ? PrepareAtomValueMatcher(actual.Not.Value, ctxt) : null),
                PrepareAtomValueMatcher(actual.Keyword, ctxt));
        }
        /// <summary>
        /// Same optional-Not atom shape with a false flag.
        /// </summary>
        public virtual IMatcher PrepareTrustedKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2TrustedKeyword) xP;
            return Factory.CreateDb2TrustedKeywordMatcher(
                PrepareOptionTypeMatcher(false , 
                    actual.Not.HasValue ? PrepareAtomValueMatcher(actual.Not.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareColumnAttributesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2ColumnAttributes) xP;
            return Factory.CreateDb2ColumnAttributesMatcher(
                );
        }
        /// <summary>
        /// The required Keyword atom comes first and the optional Column atom second; Column is
        /// wrapped with false or given null when absent.
        /// </summary>
        public virtual IMatcher PrepareLikeClauseColumnDefaultOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2LikeClauseColumnDefaultOption) xP;
            return Factory.CreateDb2LikeClauseColumnDefaultOptionMatcher(
                PrepareAtomValueMatcher(actual.Keyword, ctxt),
                PrepareOptionTypeMatcher(false , 
                    actual.Column.HasValue ? PrepareAtomValueMatcher(actual.Column.Value, ctxt) : null));
        }
        /// <summary>
        /// The required Keyword atom comes first, then the optional ColumnAttribute node, which
        /// takes the true flag because it is prepared with PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareLikeClauseIdentityOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2LikeClauseIdentityOption) xP;
            return Factory.CreateDb2LikeClauseIdentityOptionMatcher(
                PrepareAtomValueMatcher(actual.Keyword, ctxt),
                PrepareOptionTypeMatcher(true , 
                    actual.ColumnAttribute.HasValue ? PrepareTypeMatcher(actual.ColumnAttribute.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareAppendOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2AppendOption) xP;
            return Factory.CreateDb2AppendOptionMatcher(
                PrepareAtomValueMatcher(actual.Keyword, ctxt));
        }
        /// <summary>
        /// The two Starting fields are optional nodes wrapped with true, while EndingClause and
        /// EndingOptions are required and prepared directly. The ending half is therefore always
        /// present in the four-argument call, while either starting slot may be built from null.
        /// </summary>
        public virtual IMatcher PrepareBoundarySpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2BoundarySpec) xP;
            return Factory.CreateDb2BoundarySpecMatcher(
                PrepareOptionTypeMatcher(true , 
                    actual.StartingClause.HasValue ? PrepareTypeMatcher(actual.StartingClause.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true , 
                    actual.StartingOptions.HasValue ? PrepareTypeMatcher(actual.StartingOptions.Value, ctxt) : null),
                PrepareTypeMatcher(actual.EndingClause, ctxt),
                PrepareTypeMatcher(actual.EndingOptions, ctxt));
        }
        public virtual IMatcher PrepareCcsidAsciiUnicodeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2CcsidAsciiUnicode) xP;
            return Factory.CreateDb2CcsidAsciiUnicodeMatcher(
                PrepareAtomValueMatcher(actual.Keyword, ctxt));
        }
        /// <summary>
        /// YesNo is a required atom. StaticAdaptive is an optional atom wrapped with false, or
        /// given null when absent.
        /// </summary>
        public virtual IMatcher PrepareCompressClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2CompressClause) xP;
            return Factory.CreateDb2CompressClauseMatcher(
                PrepareAtomValueMatcher(actual.YesNo, ctxt),
                PrepareOptionTypeMatcher(false , 
                    actual.StaticAdaptive.HasValue ? PrepareAtomValueMatcher(actual.StaticAdaptive.Value, ctxt) : null));
        }
        /// <summary>
        /// Elements is handed whole to PrepareCompoundSequenceTypeMatcher, and that single result
        /// is the factory's only argument.
        /// </summary>
        public virtual IMatcher PrepareCreateTableOptionsClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2CreateTableOptionsClause) xP;
            return Factory.CreateDb2CreateTableOptionsClauseMatcher(
                PrepareCompoundSequenceTypeMatcher(actual.Elements, ctxt));
        }
        /// <summary>
        /// The optional Add atom is passed first, then the required TableOptionName and
        /// StringConstant nodes in that order, both prepared with PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareCreateTableOptionsElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2CreateTableOptionsElement) xP;
            return Factory.CreateDb2CreateTableOptionsElementMatcher(
                PrepareOptionTypeMatcher(false , 
                    actual.Add.HasValue ? PrepareAtomValueMatcher(actual.Add.Value, ctxt) : null),
                PrepareTypeMatcher(actual.TableOptionName, ctxt),
                PrepareTypeMatcher(actual.StringConstant, ctxt));
        }
        /// <summary>
        /// CurrentSpecialRegisterValue is required and is matched as one atom value, the only
        /// argument to the factory.
        /// </summary>
        public virtual IMatcher PrepareCurrentSpecialRegisterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var actual = (Db2CurrentSpecialRegister) xP;
            return Factory.CreateDb2CurrentSpecialRegisterMatcher(
                PrepareAtomValueMatcher(actual.CurrentSpecialRegisterValue, ctxt));
        }
    }
}
