/*
 * Turns each parsed node type handled here into a matcher. Every method downcasts the generic
 * compound to its concrete node class, prepares a matcher for each child field with the same
 * context, and passes those child matchers to the matching Factory create method. Required
 * children go straight to PrepareTypeMatcher, or to PrepareAtomValueMatcher for atoms. Optional
 * children are wrapped by PrepareOptionTypeMatcher, which receives null when the field has no
 * value. Nodes with no children get a Factory matcher built with no arguments. All methods are
 * virtual, so a derived processor can replace the handling of any single node type.
 */
namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
        : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        /// <summary>
        /// Builds the matcher for a node whose NoRangeOrUnknow field holds one of two alternatives,
        /// with Kind telling which one is present.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNoRangeUnknownMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            // This cast throws InvalidCastException if xP is any other node type, so a wrong
            // dispatch fails here instead of producing a matcher; the same holds for the opening
            // cast in every method below.
            TdNoRangeUnknown xPa = (TdNoRangeUnknown)xP;
            // Kind chooses the branch and is also passed on as an int, so the choice matcher
            // records which alternative it wraps. With Kind 1, Value1 is prepared as a compound
            // through PrepareTypeMatcher. With any other Kind, for example 2, Value2 is cast to
            // Atom and prepared with PrepareAtomValueMatcher, and a non-Atom Value2 throws there.
            // Only the chosen branch is evaluated, so the other Value is never read.
            return Factory.CreateTdNoRangeUnknownMatcher(PrepareChoiceTypeMatcher((int)xPa.NoRangeOrUnknow.Kind, xPa.NoRangeOrUnknow.Kind == 1 ? PrepareTypeMatcher(xPa.NoRangeOrUnknow.Value1, ctxt) : PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xPa.NoRangeOrUnknow.Value2, ctxt)));
        }

        /// <summary>
        /// Produces the matcher for the all-but form of normalization, whose only child is its
        /// normalize list.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNormalizeAllButMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdNormalizeAllBut xPb = (TdNormalizeAllBut)xP;
            // NormalizeList is handed to PrepareTypeMatcher as one node, and the matcher prepared
            // from it is the created matcher's only argument.
            return Factory.CreateTdNormalizeAllButMatcher(PrepareTypeMatcher(xPb.NormalizeList, ctxt));
        }

        /// <summary>
        /// Combines an optional AllBut clause, a required normalize column and an optional
        /// OnOverlaps clause into one matcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNormalizeOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdNormalizeOption xPc = (TdNormalizeOption)xP;
            // C# evaluates arguments left to right, so AllBut, NormalizeColumn and OnOverlaps are
            // prepared in that order, all with the same ctxt. For an optional field whose HasValue
            // is false, PrepareOptionTypeMatcher is still called but gets null, so the Factory
            // always receives a value in that position. Across this file the flag true goes with
            // compound children prepared by PrepareTypeMatcher and false with atom children
            // prepared by PrepareAtomValueMatcher.
            return Factory.CreateTdNormalizeOptionMatcher(PrepareOptionTypeMatcher(true, xPc.AllBut.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xPc.AllBut.Value, ctxt) : null), PrepareTypeMatcher(xPc.NormalizeColumn, ctxt), PrepareOptionTypeMatcher(true, xPc.OnOverlaps.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xPc.OnOverlaps.Value, ctxt) : null));
        }

        /// <summary>
        /// Produces the set-quantifier matcher, whose only child is an optional OnOverlaps clause.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNormalizeSetQuantifierMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdNormalizeSetQuantifier xPd = (TdNormalizeSetQuantifier)xP;
            // Follows the same optional-compound pattern as the OnOverlaps argument of the
            // normalize option. An absent clause becomes PrepareOptionTypeMatcher(true, null).
            return Factory.CreateTdNormalizeSetQuantifierMatcher(PrepareOptionTypeMatcher(true, xPd.OnOverlaps.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xPd.OnOverlaps.Value, ctxt) : null));
        }

        /// <summary>
        /// Nodes of this kind contribute nothing but their type, so the created matcher takes no
        /// child matchers.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNotNamedMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdNotNamed xPe = (TdNotNamed)xP;
            // No field of the node is read, so ctxt is not used. The cast above is the only use of
            // xP.
            return Factory.CreateTdNotNamedMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNullKeywordMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdNullKeyword xPf = (TdNullKeyword)xP;
            // Like the other argument-free cases, this matcher is distinguished from its siblings
            // solely by which Factory method creates it.
            return Factory.CreateTdNullKeywordMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareEmptyKeywordMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdEmptyKeyword xPg = (TdEmptyKeyword)xP;
            return Factory.CreateTdEmptyKeywordMatcher();
        }

        /// <summary>
        /// Produces the matcher for an on-empty clause, built from its keyword child.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOnEmptyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdOnEmpty xPh = (TdOnEmpty)xP;
            // Keyword is prepared as a compound with PrepareTypeMatcher, so whatever node type it
            // holds is prepared by the method that handles that type.
            return Factory.CreateTdOnEmptyMatcher(PrepareTypeMatcher(xPh.Keyword, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOnExpressionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdOnExpression xPi = (TdOnExpression)xP;
            // Expression is the only child. Its matcher is prepared with the shared ctxt before
            // the outer matcher is created.
            return Factory.CreateTdOnExpressionMatcher(PrepareTypeMatcher(xPi.Expression, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOnOverlapsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdOnOverlaps xPj = (TdOnOverlaps)xP;
            // Neither this overlap form nor the two combined meets/overlaps forms below read any
            // fields. Each yields its own argument-free matcher, so the three stay distinguishable
            // only by node type.
            return Factory.CreateTdOnOverlapsMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOnMeetsOrOverlapsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdOnMeetsOrOverlaps xPk = (TdOnMeetsOrOverlaps)xP;
            return Factory.CreateTdOnMeetsOrOverlapsMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOnOverlapsOrMeetsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdOnOverlapsOrMeets xPl = (TdOnOverlapsOrMeets)xP;
            return Factory.CreateTdOnOverlapsOrMeetsMatcher();
        }

        /// <summary>
        /// Produces the matcher for an options container from its Options sequence.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOptionsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdOptions xPm = (TdOptions)xP;
            // Options is the only child in this file prepared through
            // PrepareCompoundSequenceTypeMatcher rather than as a single node.
            return Factory.CreateTdOptionsMatcher(PrepareCompoundSequenceTypeMatcher(xPm.Options, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAccountMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdAccount xPn = (TdAccount)xP;
            // AccountName is required and prepared directly, with no option wrapper.
            return Factory.CreateTdAccountMatcher(PrepareTypeMatcher(xPn.AccountName, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAfterJournalMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdAfterJournal xPo = (TdAfterJournal)xP;
            // AfterJournalKeyword is optional. When absent, the created matcher receives
            // PrepareOptionTypeMatcher(true, null) instead of a prepared keyword matcher.
            return Factory.CreateTdAfterJournalMatcher(PrepareOptionTypeMatcher(true, xPo.AfterJournalKeyword.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xPo.AfterJournalKeyword.Value, ctxt) : null));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareBlockCompressionAlgorithmOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdBlockCompressionAlgorithmOption xPp = (TdBlockCompressionAlgorithmOption)xP;
            // The algorithm and level options below both prepare their Expression child the same
            // way, and they differ only in the Factory method used.
            return Factory.CreateTdBlockCompressionAlgorithmOptionMatcher(PrepareTypeMatcher(xPp.Expression, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareBlockCompressionLevelOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdBlockCompressionLevelOption xPq = (TdBlockCompressionLevelOption)xP;
            return Factory.CreateTdBlockCompressionLevelOptionMatcher(PrepareTypeMatcher(xPq.Expression, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareBlockCompressionOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdBlockCompressionOption xPr = (TdBlockCompressionOption)xP;
            // BlockCompressionOption is passed to PrepareAtomValueMatcher as it is, without an
            // option wrapper or an Atom cast, unlike the optional atom fields elsewhere that are
            // cast from their Value.
            return Factory.CreateTdBlockCompressionOptionMatcher(PrepareAtomValueMatcher(xPr.BlockCompressionOption, ctxt));
        }

        /// <summary>
        /// This method and the four that follow each map one integrity-checking node type to an
        /// argument-free matcher of the same name.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareChecksumOnIntegrityCheckingOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdChecksumOnIntegrityCheckingOption xPs = (TdChecksumOnIntegrityCheckingOption)xP;
            return Factory.CreateTdChecksumOnIntegrityCheckingOptionMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareChecksumOffIntegrityCheckingOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdChecksumOffIntegrityCheckingOption xPt = (TdChecksumOffIntegrityCheckingOption)xP;
            return Factory.CreateTdChecksumOffIntegrityCheckingOptionMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareChecksumDefaultIntegrityCheckingOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdChecksumDefaultIntegrityCheckingOption xPu = (TdChecksumDefaultIntegrityCheckingOption)xP;
            return Factory.CreateTdChecksumDefaultIntegrityCheckingOptionMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareChecksumNoneIntegrityCheckingOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdChecksumNoneIntegrityCheckingOption xPv = (TdChecksumNoneIntegrityCheckingOption)xP;
            return Factory.CreateTdChecksumNoneIntegrityCheckingOptionMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareChecksumAllIntegrityCheckingOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdChecksumAllIntegrityCheckingOption xPw = (TdChecksumAllIntegrityCheckingOption)xP;
            return Factory.CreateTdChecksumAllIntegrityCheckingOptionMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareChecksumOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdChecksumOption xPx = (TdChecksumOption)xP;
            // IntegrityChecking is prepared as a single compound through PrepareTypeMatcher,
            // whatever concrete node type it holds.
            return Factory.CreateTdChecksumOptionMatcher(PrepareTypeMatcher(xPx.IntegrityChecking, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDatabaseTemporaryMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdDatabaseTemporary xPy = (TdDatabaseTemporary)xP;
            // StorageOption is the only child here. The permanent and spool methods further down
            // prepare a field of the same name in the same way.
            return Factory.CreateTdDatabaseTemporaryMatcher(PrepareTypeMatcher(xPy.StorageOption, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDataBlockSizeBytesMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdDataBlockSizeBytes xPz = (TdDataBlockSizeBytes)xP;
            // The bytes, KBytes and kilobytes size measures below are separate node types, so each
            // has its own argument-free matcher even though none carries a value.
            return Factory.CreateTdDataBlockSizeBytesMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDataBlockSizeKBytesMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdDataBlockSizeKBytes xPaa = (TdDataBlockSizeKBytes)xP;
            return Factory.CreateTdDataBlockSizeKBytesMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDataBlockSizeKilobytesMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdDataBlockSizeKilobytes xPab = (TdDataBlockSizeKilobytes)xP;
            return Factory.CreateTdDataBlockSizeKilobytesMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDataBlockSizeLimitMaximumMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdDataBlockSizeLimitMaximum xPac = (TdDataBlockSizeLimitMaximum)xP;
            // The maximum, minimum and default block-size limits are likewise argument-free
            // matchers told apart only by node type.
            return Factory.CreateTdDataBlockSizeLimitMaximumMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDataBlockSizeLimitMinimumMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdDataBlockSizeLimitMinimum xPad = (TdDataBlockSizeLimitMinimum)xP;
            return Factory.CreateTdDataBlockSizeLimitMinimumMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDataBlockSizeLimitDefaultMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdDataBlockSizeLimitDefault xPae = (TdDataBlockSizeLimitDefault)xP;
            return Factory.CreateTdDataBlockSizeLimitDefaultMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDefaultJournalTableMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdDefaultJournalTable xPaf = (TdDefaultJournalTable)xP;
            // Name is prepared as a compound with PrepareTypeMatcher, not as an atom.
            return Factory.CreateTdDefaultJournalTableMatcher(PrepareTypeMatcher(xPaf.Name, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDefaultMapMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdDefaultMap xPag = (TdDefaultMap)xP;
            // Name is required and goes first. OverrideOnError is optional and goes second,
            // becoming PrepareOptionTypeMatcher(true, null) when HasValue is false.
            return Factory.CreateTdDefaultMapMatcher(PrepareTypeMatcher(xPag.Name, ctxt), PrepareOptionTypeMatcher(true, xPag.OverrideOnError.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xPag.OverrideOnError.Value, ctxt) : null));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDropDefaultJournalTableMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdDropDefaultJournalTable xPah = (TdDropDefaultJournalTable)xP;
            // This is built exactly like the default journal table matcher but through a different
            // Factory method, so the two node types stay distinct.
            return Factory.CreateTdDropDefaultJournalTableMatcher(PrepareTypeMatcher(xPah.Name, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExternalSecurityMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdExternalSecurity xPai = (TdExternalSecurity)xP;
            // Arguments run in this order: optional Privilege as a compound (flag true), optional
            // Trusted as an atom (flag false), then the required Name last. Unlike most methods
            // here, the required child follows the optional ones.
            return Factory.CreateTdExternalSecurityMatcher(PrepareOptionTypeMatcher(true, xPai.Privilege.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xPai.Privilege.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPai.Trusted.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xPai.Trusted.Value, ctxt) : null), PrepareTypeMatcher(xPai.Name, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareFallbackOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdFallbackOption xPaj = (TdFallbackOption)xP;
            // Both children are optional atoms, so there are four cases. For example, with No
            // present and Protection absent, the Factory gets PrepareOptionTypeMatcher(false, atom
            // matcher of No.Value) and PrepareOptionTypeMatcher(false, null).
            return Factory.CreateTdFallbackOptionMatcher(PrepareOptionTypeMatcher(false, xPaj.No.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xPaj.No.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPaj.Protection.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xPaj.Protection.Value, ctxt) : null));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIdentNameOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdIdentNameOption xPak = (TdIdentNameOption)xP;
            // IdentName is required and prepared directly.
            return Factory.CreateTdIdentNameOptionMatcher(PrepareTypeMatcher(xPak.IdentName, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIsolatedLoadingPurposeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdIsolatedLoadingPurpose xPal = (TdIsolatedLoadingPurpose)xP;
            // Value is prepared as a compound. The all, insert and none loading forms below are
            // argument-free node types that this child may hold.
            return Factory.CreateTdIsolatedLoadingPurposeMatcher(PrepareTypeMatcher(xPal.Value, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIsolatedLoadingAllMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdIsolatedLoadingAll xPam = (TdIsolatedLoadingAll)xP;
            return Factory.CreateTdIsolatedLoadingAllMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIsolatedLoadingInsertMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdIsolatedLoadingInsert xPan = (TdIsolatedLoadingInsert)xP;
            return Factory.CreateTdIsolatedLoadingInsertMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIsolatedLoadingNoneMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdIsolatedLoadingNone xPao = (TdIsolatedLoadingNone)xP;
            return Factory.CreateTdIsolatedLoadingNoneMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareJournalMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdJournal xPap = (TdJournal)xP;
            // JournalKeyword is an optional compound (flag true) and Before is an optional atom
            // (flag false). Each one is checked with HasValue on its own, so either can be present
            // without the other.
            return Factory.CreateTdJournalMatcher(PrepareOptionTypeMatcher(true, xPap.JournalKeyword.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xPap.JournalKeyword.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPap.Before.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xPap.Before.Value, ctxt) : null));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMapColocationMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdMapColocation xPaq = (TdMapColocation)xP;
            // The optional Equal atom comes before the required ColocationName. An absent Equal
            // gives PrepareOptionTypeMatcher(false, null).
            return Factory.CreateTdMapColocationMatcher(PrepareOptionTypeMatcher(false, xPaq.Equal.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xPaq.Equal.Value, ctxt) : null), PrepareTypeMatcher(xPaq.ColocationName, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMapOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdMapOption xPar = (TdMapOption)xP;
            // MapName is required. Colocation is optional and, when present, is cast to ICompound
            // and prepared with PrepareTypeMatcher.
            return Factory.CreateTdMapOptionMatcher(PrepareTypeMatcher(xPar.MapName, ctxt), PrepareOptionTypeMatcher(true, xPar.Colocation.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xPar.Colocation.Value, ctxt) : null));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePermanentMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdPermanent xPas = (TdPermanent)xP;
            // This has the same shape as the temporary-database matcher, and a different Factory
            // method keeps permanent storage distinct.
            return Factory.CreateTdPermanentMatcher(PrepareTypeMatcher(xPas.StorageOption, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSpoolMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdSpool xPat = (TdSpool)xP;
            // Spool storage follows the same single StorageOption pattern.
            return Factory.CreateTdSpoolMatcher(PrepareTypeMatcher(xPat.StorageOption, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTableAfterJournalOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdTableAfterJournalOption xPau = (TdTableAfterJournalOption)xP;
            // NoDualLocalNotLocal is the only child and is optional. When absent, the matcher is
            // built from PrepareOptionTypeMatcher(true, null).
            return Factory.CreateTdTableAfterJournalOptionMatcher(PrepareOptionTypeMatcher(true, xPau.NoDualLocalNotLocal.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xPau.NoDualLocalNotLocal.Value, ctxt) : null));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTableDataBlockSizeLimitOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdTableDataBlockSizeLimitOption xPav = (TdTableDataBlockSizeLimitOption)xP;
            // Limit is prepared as a compound, whatever concrete limit node type it holds.
            return Factory.CreateTdTableDataBlockSizeLimitOptionMatcher(PrepareTypeMatcher(xPav.Limit, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTableDataBlockSizeOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdTableDataBlockSizeOption xPaw = (TdTableDataBlockSizeOption)xP;
            // BlockSize is required. SizeMeasure is optional, and when present is prepared as a
            // compound, whatever node type it holds.
            return Factory.CreateTdTableDataBlockSizeOptionMatcher(PrepareTypeMatcher(xPaw.BlockSize, ctxt), PrepareOptionTypeMatcher(true, xPaw.SizeMeasure.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xPaw.SizeMeasure.Value, ctxt) : null));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTableFreeSpaceOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdTableFreeSpaceOption xPax = (TdTableFreeSpaceOption)xP;
            // Integer is required and Percent is an optional atom. For example, a node with
            // Percent absent yields the Integer matcher plus PrepareOptionTypeMatcher(false,
            // null).
            return Factory.CreateTdTableFreeSpaceOptionMatcher(PrepareTypeMatcher(xPax.Integer, ctxt), PrepareOptionTypeMatcher(false, xPax.Percent.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xPax.Percent.Value, ctxt) : null));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTableIsolatedLoadingOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdTableIsolatedLoadingOption xPay = (TdTableIsolatedLoadingOption)xP;
            // There are three optional children in fixed order: two atoms, No and Concurrent, with
            // flag false, then the Purpose compound with flag true. Each absent one contributes
            // its own null-wrapped option matcher.
            return Factory.CreateTdTableIsolatedLoadingOptionMatcher(PrepareOptionTypeMatcher(false, xPay.No.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xPay.No.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPay.Concurrent.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xPay.Concurrent.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPay.Purpose.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xPay.Purpose.Value, ctxt) : null));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTableJournalNoModifierOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdTableJournalNoModifierOption xPaz = (TdTableJournalNoModifierOption)xP;
            // The no and dual journal modifiers are argument-free node types. The
            // local-or-not-local modifier below carries an optional Not atom instead.
            return Factory.CreateTdTableJournalNoModifierOptionMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTableJournalDualModifierOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdTableJournalDualModifierOption xPba = (TdTableJournalDualModifierOption)xP;
            return Factory.CreateTdTableJournalDualModifierOptionMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTableJournalLocalOrNotLocalModifierOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdTableJournalLocalOrNotLocalModifierOption xPbb = (TdTableJournalLocalOrNotLocalModifierOption)xP;
            // Not is an optional atom. Present or absent, exactly one option matcher is passed.
            return Factory.CreateTdTableJournalLocalOrNotLocalModifierOptionMatcher(PrepareOptionTypeMatcher(false, xPbb.Not.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xPbb.Not.Value, ctxt) : null));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTableJournalOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdTableJournalOption xPbc = (TdTableJournalOption)xP;
            // NoOrDual is an optional compound and Before is an optional atom, prepared in that
            // order with the shared ctxt.
            return Factory.CreateTdTableJournalOptionMatcher(PrepareOptionTypeMatcher(true, xPbc.NoOrDual.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xPbc.NoOrDual.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPbc.Before.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xPbc.Before.Value, ctxt) : null));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTableJournalTableOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdTableJournalTableOption xPbd = (TdTableJournalTableOption)xP;
            // Name is the only child and is required.
            return Factory.CreateTdTableJournalTableOptionMatcher(PrepareTypeMatcher(xPbd.Name, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTableLogOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdTableLogOption xPbe = (TdTableLogOption)xP;
            // No is an optional atom, so a node without it still yields a matcher built from
            // PrepareOptionTypeMatcher(false, null).
            return Factory.CreateTdTableLogOptionMatcher(PrepareOptionTypeMatcher(false, xPbe.No.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xPbe.No.Value, ctxt) : null));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTableMergeBlockRatioOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdTableMergeBlockRatioOption xPbf = (TdTableMergeBlockRatioOption)xP;
            // Four optional children alternate between compound (true) and atom (false): Modifier,
            // Assign, PercentValue, Percent. For example, with only PercentValue set, the Factory
            // gets three null-wrapped option matchers plus one wrapping the PercentValue matcher,
            // still in that order.
            return Factory.CreateTdTableMergeBlockRatioOptionMatcher(PrepareOptionTypeMatcher(true, xPbf.Modifier.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xPbf.Modifier.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPbf.Assign.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xPbf.Assign.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPbf.PercentValue.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xPbf.PercentValue.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPbf.Percent.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xPbf.Percent.Value, ctxt) : null));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTableOptionNoModifierMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdTableOptionNoModifier xPbg = (TdTableOptionNoModifier)xP;
            // This is an argument-free matcher for the no modifier, and the default modifier below
            // is built the same way.
            return Factory.CreateTdTableOptionNoModifierMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTableOptionDefaultModifierMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            TdTableOptionDefaultModifier xPbh = (TdTableOptionDefaultModifier)xP;
            // The default modifier carries no fields, so only the Factory method chosen separates
            // it from the no modifier.
            return Factory.CreateTdTableOptionDefaultModifierMatcher();
        }
    }
}
