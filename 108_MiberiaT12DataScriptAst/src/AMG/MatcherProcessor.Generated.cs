/*
 * Turns typed script syntax-tree nodes into matcher objects. Each Prepare…Matcher method casts the
 * incoming ICompound to one node class, builds a child matcher for each of that node's fields, and
 * passes them by position to the matching Factory.Create…Matcher call. Each kind of field maps to
 * a fixed helper inherited from BaseMatcherProcessor: optional atoms and compounds go through
 * PrepareOptionTypeMatcher, plain atoms through PrepareAtomValueMatcher, plain compounds through
 * PrepareTypeMatcher, lists through PrepareCompoundSequenceTypeMatcher, and two-way fields through
 * PrepareChoiceTypeMatcher. The same IPrepareContext is passed into every nested call, and C#
 * evaluates arguments left to right, so children are prepared in the node's field order.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Every method is virtual, so a derived processor can change how one node kind is matched
        /// without touching the others.
        /// </summary>
        public virtual IMatcher PrepareSuppressMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The direct cast throws InvalidCastException if the dispatcher passes a node of
            // another class, so each method must only be reached for its own node type.
            TdsSuppress src = (TdsSuppress)xP;
            // Each optional field follows one pattern: if it has a value, a matcher is prepared
            // for it, otherwise null is passed. PrepareOptionTypeMatcher then receives a flag that
            // is false for Atom fields and true for ICompound fields. The four resulting matchers
            // go to the factory in the order Point, Set, OnOrOff, Parameters, and that order must
            // match the factory's parameter order.
            return this.Factory.CreateTdsSuppressMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Point.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Point.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.Set.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Set.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.OnOrOff.HasValue ? this.PrepareAtomValueMatcher((Atom) src.OnOrOff.Value, ctxt) : null), this.PrepareOptionTypeMatcher<ICompound>(true, src.Parameters.HasValue ? this.PrepareTypeMatcher((ICompound) src.Parameters.Value, ctxt) : null));
        }

        /// <summary>
        /// Handles a field that holds one of two alternatives. Only the branch named by Kind is
        /// read, so the other branch is never touched.
        /// </summary>
        public virtual IMatcher PrepareSuppressParametersMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsSuppressParameters src = (TdsSuppressParameters)xP;
            // Kind is cast to short once here and passed to PrepareChoiceTypeMatcher, so the
            // choice matcher records which branch was taken along with that branch's matcher.
            short kind = (short)src.Parameters.Kind;
            // The test is exactly Kind == 1. For example, Kind 1 gives an atom matcher built from
            // Value1, while Kind 2, or any other value, gives a compound matcher built from
            // Value2. Both results are cast to IMatcher so the conditional expression has a single
            // type.
            return this.Factory.CreateTdsSuppressParametersMatcher(this.PrepareChoiceTypeMatcher(kind, (short) 1 == src.Parameters.Kind ? (IMatcher) this.PrepareAtomValueMatcher((Atom) src.Parameters.Value1, ctxt) : (IMatcher) this.PrepareTypeMatcher((ICompound) src.Parameters.Value2, ctxt)));
        }

        /// <summary>
        /// Has the same leading Point and Set atoms as the suppress node, but ends with an optional
        /// compound Tdpid instead of an on/off atom and parameters.
        /// </summary>
        public virtual IMatcher PrepareTdpMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTdp src = (TdsTdp)xP;
            return this.Factory.CreateTdsTdpMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Point.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Point.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.Set.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Set.Value, ctxt) : null), this.PrepareOptionTypeMatcher<ICompound>(true, src.Tdpid.HasValue ? this.PrepareTypeMatcher((ICompound) src.Tdpid.Value, ctxt) : null));
        }

        /// <summary>
        /// All three fields are optional atoms, so every PrepareOptionTypeMatcher call here passes
        /// false. TimemsgParameter is prepared after Point and Set.
        /// </summary>
        public virtual IMatcher PrepareTimemsgMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTimemsg src = (TdsTimemsg)xP;
            return this.Factory.CreateTdsTimemsgMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Point.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Point.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.Set.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Set.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.TimemsgParameter.HasValue ? this.PrepareAtomValueMatcher((Atom) src.TimemsgParameter.Value, ctxt) : null));
        }

        /// <summary>
        /// Follows the same four-field layout as PrepareSuppressMatcher, and its optional
        /// Parameters compound is the node handled by PrepareTitleDashesParametersMatcher.
        /// </summary>
        public virtual IMatcher PrepareTitleDashesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTitleDashes src = (TdsTitleDashes)xP;
            return this.Factory.CreateTdsTitleDashesMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Point.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Point.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.Set.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Set.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.OnOrOff.HasValue ? this.PrepareAtomValueMatcher((Atom) src.OnOrOff.Value, ctxt) : null), this.PrepareOptionTypeMatcher<ICompound>(true, src.Parameters.HasValue ? this.PrepareTypeMatcher((ICompound) src.Parameters.Value, ctxt) : null));
        }

        /// <summary>
        /// Uses the same Kind-based choice as the other parameter nodes: Kind 1 selects the atom in
        /// Value1, and anything else selects the compound in Value2.
        /// </summary>
        public virtual IMatcher PrepareTitleDashesParametersMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTitleDashesParameters src = (TdsTitleDashesParameters)xP;
            short kind = (short)src.Parameters.Kind;
            return this.Factory.CreateTdsTitleDashesParametersMatcher(this.PrepareChoiceTypeMatcher(kind, (short) 1 == src.Parameters.Kind ? (IMatcher) this.PrepareAtomValueMatcher((Atom) src.Parameters.Value1, ctxt) : (IMatcher) this.PrepareTypeMatcher((ICompound) src.Parameters.Value2, ctxt)));
        }

        /// <summary>
        /// Like the title-dashes node, but with no Parameters field, so only three optional atom
        /// matchers reach the factory.
        /// </summary>
        public virtual IMatcher PrepareTitlesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTitles src = (TdsTitles)xP;
            return this.Factory.CreateTdsTitlesMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Point.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Point.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.Set.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Set.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.OnOrOff.HasValue ? this.PrepareAtomValueMatcher((Atom) src.OnOrOff.Value, ctxt) : null));
        }

        /// <summary>
        /// Only Point and OnOrOff are present here. There is no Set, so the factory receives two
        /// matchers.
        /// </summary>
        public virtual IMatcher PrepareTmsmmsgMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTmsmmsg src = (TdsTmsmmsg)xP;
            return this.Factory.CreateTdsTmsmmsgMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Point.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Point.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.OnOrOff.HasValue ? this.PrepareAtomValueMatcher((Atom) src.OnOrOff.Value, ctxt) : null));
        }

        /// <summary>
        /// The field named Equals is a node property and is unrelated to object.Equals. Only the
        /// optional Equals atom goes through PrepareOptionTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareTotColsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTotCols src = (TdsTotCols)xP;
            // N is read without a HasValue check and goes straight to PrepareAtomValueMatcher, so
            // its matcher is always passed to the factory as the second argument.
            return this.Factory.CreateTdsTotColsMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Equals.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Equals.Value, ctxt) : null), this.PrepareAtomValueMatcher((Atom) src.N, ctxt));
        }

        /// <summary>
        /// Uses the same three optional atoms, Point, Set and OnOrOff, as PrepareTitlesMatcher.
        /// </summary>
        public virtual IMatcher PrepareTrimTrailingSpacesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTrimTrailingSpaces src = (TdsTrimTrailingSpaces)xP;
            return this.Factory.CreateTdsTrimTrailingSpacesMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Point.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Point.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.Set.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Set.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.OnOrOff.HasValue ? this.PrepareAtomValueMatcher((Atom) src.OnOrOff.Value, ctxt) : null));
        }

        /// <summary>
        /// Has a single optional Point atom, so the factory gets one matcher, built from null when
        /// Point is absent.
        /// </summary>
        public virtual IMatcher PrepareTsoMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsTso src = (TdsTso)xP;
            return this.Factory.CreateTdsTsoMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Point.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Point.Value, ctxt) : null));
        }

        /// <summary>
        /// Same shape as the suppress and title-dashes nodes. The optional Parameters compound is
        /// prepared through PrepareTypeMatcher, which dispatches on its own node type.
        /// </summary>
        public virtual IMatcher PrepareUnderLineMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsUnderLine src = (TdsUnderLine)xP;
            return this.Factory.CreateTdsUnderLineMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Point.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Point.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.Set.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Set.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.OnOrOff.HasValue ? this.PrepareAtomValueMatcher((Atom) src.OnOrOff.Value, ctxt) : null), this.PrepareOptionTypeMatcher<ICompound>(true, src.Parameters.HasValue ? this.PrepareTypeMatcher((ICompound) src.Parameters.Value, ctxt) : null));
        }

        /// <summary>
        /// Same Kind-based choice as the suppress and title-dashes parameter nodes.
        /// </summary>
        public virtual IMatcher PrepareUnderLineParametersMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsUnderLineParameters src = (TdsUnderLineParameters)xP;
            short kind = (short)src.Parameters.Kind;
            return this.Factory.CreateTdsUnderLineParametersMatcher(this.PrepareChoiceTypeMatcher(kind, (short) 1 == src.Parameters.Kind ? (IMatcher) this.PrepareAtomValueMatcher((Atom) src.Parameters.Value1, ctxt) : (IMatcher) this.PrepareTypeMatcher((ICompound) src.Parameters.Value2, ctxt)));
        }

        /// <summary>
        /// Point and Set are optional, but N is read directly, so the last factory argument never
        /// depends on a HasValue check.
        /// </summary>
        public virtual IMatcher PrepareWidthMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsWidth src = (TdsWidth)xP;
            return this.Factory.CreateTdsWidthMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Point.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Point.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.Set.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Set.Value, ctxt) : null), this.PrepareAtomValueMatcher((Atom) src.N, ctxt));
        }

        /// <summary>
        /// The only field is the optional SPL atom.
        /// </summary>
        public virtual IMatcher PrepareWithParameterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsWithParameter src = (TdsWithParameter)xP;
            return this.Factory.CreateTdsWithParameterMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.SPL.HasValue ? this.PrepareAtomValueMatcher((Atom) src.SPL.Value, ctxt) : null));
        }

        /// <summary>
        /// OnOffKeyword is not optional, so this method makes a single direct atom matcher.
        /// </summary>
        public virtual IMatcher PrepareCommonDataEncryptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonDataEncryption src = (TdsCommonDataEncryption)xP;
            return this.Factory.CreateTdsCommonDataEncryptionMatcher(this.PrepareAtomValueMatcher((Atom) src.OnOffKeyword, ctxt));
        }

        /// <summary>
        /// Only the leading Point is optional. FieldName is prepared as an atom, while
        /// StartPosition and DataType are compounds that recurse through PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareCommonFillerMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonFiller src = (TdsCommonFiller)xP;
            return this.Factory.CreateTdsCommonFillerMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Point.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Point.Value, ctxt) : null), this.PrepareAtomValueMatcher((Atom) src.FieldName, ctxt), this.PrepareTypeMatcher((ICompound) src.StartPosition, ctxt), this.PrepareTypeMatcher((ICompound) src.DataType, ctxt));
        }

        /// <summary>
        /// Mixes every non-choice pattern: an optional atom, two optional compounds, and two
        /// sequences. Parts and ApplyNode are given to PrepareCompoundSequenceTypeMatcher as whole
        /// collections rather than item by item. The factory receives the five matchers in the
        /// order Point, InFileNode, InModOrHoldFreeNode, Parts, ApplyNode.
        /// </summary>
        public virtual IMatcher PrepareCommonImportMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImport src = (TdsCommonImport)xP;
            return this.Factory.CreateTdsCommonImportMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Point.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Point.Value, ctxt) : null), this.PrepareOptionTypeMatcher<ICompound>(true, src.InFileNode.HasValue ? this.PrepareTypeMatcher((ICompound) src.InFileNode.Value, ctxt) : null), this.PrepareOptionTypeMatcher<ICompound>(true, src.InModOrHoldFreeNode.HasValue ? this.PrepareTypeMatcher((ICompound) src.InModOrHoldFreeNode.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher<ICompound>(src.Parts, ctxt), this.PrepareCompoundSequenceTypeMatcher<ICompound>(src.ApplyNode, ctxt));
        }

        /// <summary>
        /// Label is always prepared, while Where and Condition are separate optional fields. Each
        /// is checked on its own, so a Where without a Condition, or the reverse, is handled
        /// without special cases.
        /// </summary>
        public virtual IMatcher PrepareCommonImportApplyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImportApply src = (TdsCommonImportApply)xP;
            return this.Factory.CreateTdsCommonImportApplyMatcher(this.PrepareAtomValueMatcher((Atom) src.Label, ctxt), this.PrepareOptionTypeMatcher<Atom>(false, src.Where.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Where.Value, ctxt) : null), this.PrepareOptionTypeMatcher<ICompound>(true, src.Condition.HasValue ? this.PrepareTypeMatcher((ICompound) src.Condition.Value, ctxt) : null));
        }

        /// <summary>
        /// Wraps one compound, FormatSpecification, whose own node type decides which format
        /// matcher PrepareTypeMatcher produces.
        /// </summary>
        public virtual IMatcher PrepareCommonImportFormatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImportFormat src = (TdsCommonImportFormat)xP;
            return this.Factory.CreateTdsCommonImportFormatMatcher(this.PrepareTypeMatcher((ICompound) src.FormatSpecification, ctxt));
        }

        /// <summary>
        /// Efile and Ddname are independent optional atoms, so either one, both, or neither can be
        /// present.
        /// </summary>
        public virtual IMatcher PrepareCommonImportFormatDisplayMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImportFormatDisplay src = (TdsCommonImportFormatDisplay)xP;
            return this.Factory.CreateTdsCommonImportFormatDisplayMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Efile.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Efile.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.Ddname.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Ddname.Value, ctxt) : null));
        }

        /// <summary>
        /// Delegates its only field, Expr, to PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareCommonImportFormatExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImportFormatExpr src = (TdsCommonImportFormatExpr)xP;
            return this.Factory.CreateTdsCommonImportFormatExprMatcher(this.PrepareTypeMatcher((ICompound) src.Expr, ctxt));
        }

        /// <summary>
        /// ValueKeywords is a plain atom here, unlike the vartext variant, which also carries a
        /// sequence of values.
        /// </summary>
        public virtual IMatcher PrepareCommonImportFormatNonVartextMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImportFormatNonVartext src = (TdsCommonImportFormatNonVartext)xP;
            return this.Factory.CreateTdsCommonImportFormatNonVartextMatcher(this.PrepareAtomValueMatcher((Atom) src.ValueKeywords, ctxt));
        }

        /// <summary>
        /// The factory call takes no child matchers, so nothing from this node's contents is passed
        /// to the resulting matcher.
        /// </summary>
        public virtual IMatcher PrepareCommonImportFormatNoStopMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImportFormatNoStop src = (TdsCommonImportFormatNoStop)xP;
            return this.Factory.CreateTdsCommonImportFormatNoStopMatcher();
        }

        /// <summary>
        /// QuoteOption is a compound, so the kind of quote option is decided by its own node type
        /// through PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareCommonImportFormatQuoteMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImportFormatQuote src = (TdsCommonImportFormatQuote)xP;
            return this.Factory.CreateTdsCommonImportFormatQuoteMatcher(this.PrepareTypeMatcher((ICompound) src.QuoteOption, ctxt));
        }

        /// <summary>
        /// Like the no-stop node, it builds its matcher from the factory alone.
        /// </summary>
        public virtual IMatcher PrepareCommonImportFormatTextMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImportFormatText src = (TdsCommonImportFormatText)xP;
            return this.Factory.CreateTdsCommonImportFormatTextMatcher();
        }

        /// <summary>
        /// TrimOption is handled the same way as QuoteOption in the quote node.
        /// </summary>
        public virtual IMatcher PrepareCommonImportFormatTrimMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImportFormatTrim src = (TdsCommonImportFormatTrim)xP;
            return this.Factory.CreateTdsCommonImportFormatTrimMatcher(this.PrepareTypeMatcher((ICompound) src.TrimOption, ctxt));
        }

        /// <summary>
        /// Has the same keyword atom as the non-vartext variant, followed by a matcher over the
        /// Value sequence.
        /// </summary>
        public virtual IMatcher PrepareCommonImportFormatVartextMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImportFormatVartext src = (TdsCommonImportFormatVartext)xP;
            return this.Factory.CreateTdsCommonImportFormatVartextMatcher(this.PrepareAtomValueMatcher((Atom) src.ValueKeywords, ctxt), this.PrepareCompoundSequenceTypeMatcher<ICompound>(src.Value, ctxt));
        }

        /// <summary>
        /// Both the keyword and its value are plain atoms, prepared in keyword-then-value order.
        /// </summary>
        public virtual IMatcher PrepareCommonImportForThruMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImportForThru src = (TdsCommonImportForThru)xP;
            return this.Factory.CreateTdsCommonImportForThruMatcher(this.PrepareAtomValueMatcher((Atom) src.ForThruKeyword, ctxt), this.PrepareAtomValueMatcher((Atom) src.ForOrThruValue, ctxt));
        }

        /// <summary>
        /// FromValue is the only field, a plain atom.
        /// </summary>
        public virtual IMatcher PrepareCommonImportFromMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImportFrom src = (TdsCommonImportFrom)xP;
            return this.Factory.CreateTdsCommonImportFromMatcher(this.PrepareAtomValueMatcher((Atom) src.FromValue, ctxt));
        }

        /// <summary>
        /// HoldFree is prepared as a plain atom, not an optional one.
        /// </summary>
        public virtual IMatcher PrepareCommonImportHoldFreeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImportHoldFree src = (TdsCommonImportHoldFree)xP;
            return this.Factory.CreateTdsCommonImportHoldFreeMatcher(this.PrepareAtomValueMatcher((Atom) src.HoldFree, ctxt));
        }

        /// <summary>
        /// InfileValue is required and comes first. Axsmod, AxsmodName and InitString are each
        /// optional, and each is checked on its own.
        /// </summary>
        public virtual IMatcher PrepareCommonImportInFileMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImportInFile src = (TdsCommonImportInFile)xP;
            return this.Factory.CreateTdsCommonImportInFileMatcher(this.PrepareTypeMatcher((ICompound) src.InfileValue, ctxt), this.PrepareOptionTypeMatcher<Atom>(false, src.Axsmod.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Axsmod.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.AxsmodName.HasValue ? this.PrepareAtomValueMatcher((Atom) src.AxsmodName.Value, ctxt) : null), this.PrepareOptionTypeMatcher<ICompound>(true, src.InitString.HasValue ? this.PrepareTypeMatcher((ICompound) src.InitString.Value, ctxt) : null));
        }

        /// <summary>
        /// The optional Lpar and Rpar atoms surround the Params sequence in argument order. Each is
        /// checked separately, so one can be present without the other.
        /// </summary>
        public virtual IMatcher PrepareCommonImportInModMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImportInMod src = (TdsCommonImportInMod)xP;
            return this.Factory.CreateTdsCommonImportInModMatcher(this.PrepareAtomValueMatcher((Atom) src.ModuleName, ctxt), this.PrepareOptionTypeMatcher<Atom>(false, src.Using.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Using.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.Lpar.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Lpar.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher<ICompound>(src.Params, ctxt), this.PrepareOptionTypeMatcher<Atom>(false, src.Rpar.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Rpar.Value, ctxt) : null));
        }

        /// <summary>
        /// LayoutName is the only field, a plain atom.
        /// </summary>
        public virtual IMatcher PrepareCommonImportLayoutNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonImportLayoutName src = (TdsCommonImportLayoutName)xP;
            return this.Factory.CreateTdsCommonImportLayoutNameMatcher(this.PrepareAtomValueMatcher((Atom) src.LayoutName, ctxt));
        }

        /// <summary>
        /// Retcode is an optional compound, so its PrepareOptionTypeMatcher call passes true.
        /// </summary>
        public virtual IMatcher PrepareCommonLogOffMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonLogOff src = (TdsCommonLogOff)xP;
            return this.Factory.CreateTdsCommonLogOffMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Point.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Point.Value, ctxt) : null), this.PrepareOptionTypeMatcher<ICompound>(true, src.Retcode.HasValue ? this.PrepareTypeMatcher((ICompound) src.Retcode.Value, ctxt) : null));
        }

        /// <summary>
        /// Six optional fields are prepared in order. The Comma1 atom sits between UserId and
        /// Password, and it is the only atom after Point, so its flag is false while the compound
        /// fields use true.
        /// </summary>
        public virtual IMatcher PrepareCommonLogOnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonLogOn src = (TdsCommonLogOn)xP;
            return this.Factory.CreateTdsCommonLogOnMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Point.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Point.Value, ctxt) : null), this.PrepareOptionTypeMatcher<ICompound>(true, src.Tdpid.HasValue ? this.PrepareTypeMatcher((ICompound) src.Tdpid.Value, ctxt) : null), this.PrepareOptionTypeMatcher<ICompound>(true, src.UserId.HasValue ? this.PrepareTypeMatcher((ICompound) src.UserId.Value, ctxt) : null), this.PrepareOptionTypeMatcher<Atom>(false, src.Comma1.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Comma1.Value, ctxt) : null), this.PrepareOptionTypeMatcher<ICompound>(true, src.Password.HasValue ? this.PrepareTypeMatcher((ICompound) src.Password.Value, ctxt) : null), this.PrepareOptionTypeMatcher<ICompound>(true, src.AcctId.HasValue ? this.PrepareTypeMatcher((ICompound) src.AcctId.Value, ctxt) : null));
        }

        /// <summary>
        /// TableName is required and goes through PrepareTypeMatcher after the optional Point.
        /// </summary>
        public virtual IMatcher PrepareCommonLogTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonLogTable src = (TdsCommonLogTable)xP;
            return this.Factory.CreateTdsCommonLogTableMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Point.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Point.Value, ctxt) : null), this.PrepareTypeMatcher((ICompound) src.TableName, ctxt));
        }

        /// <summary>
        /// Same optional parentheses pattern as the in-mod node, here around the required
        /// ServerCharsetName compound.
        /// </summary>
        public virtual IMatcher PrepareCommonMacrocharsetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonMacrocharset src = (TdsCommonMacrocharset)xP;
            return this.Factory.CreateTdsCommonMacrocharsetMatcher(this.PrepareOptionTypeMatcher<Atom>(false, src.Lpar.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Lpar.Value, ctxt) : null), this.PrepareTypeMatcher((ICompound) src.ServerCharsetName, ctxt), this.PrepareOptionTypeMatcher<Atom>(false, src.Rpar.HasValue ? this.PrepareAtomValueMatcher((Atom) src.Rpar.Value, ctxt) : null));
        }

        /// <summary>
        /// Another matcher built from the factory alone, with no child matchers.
        /// </summary>
        public virtual IMatcher PrepareCommonQuoteNoMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonQuoteNo src = (TdsCommonQuoteNo)xP;
            return this.Factory.CreateTdsCommonQuoteNoMatcher();
        }

        /// <summary>
        /// Keyword is always prepared, while FirstLiteral and SecondLiteral are independent
        /// optional compounds.
        /// </summary>
        public virtual IMatcher PrepareCommonQuoteOptionalYesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonQuoteOptionalYes src = (TdsCommonQuoteOptionalYes)xP;
            return this.Factory.CreateTdsCommonQuoteOptionalYesMatcher(this.PrepareAtomValueMatcher((Atom) src.Keyword, ctxt), this.PrepareOptionTypeMatcher<ICompound>(true, src.FirstLiteral.HasValue ? this.PrepareTypeMatcher((ICompound) src.FirstLiteral.Value, ctxt) : null), this.PrepareOptionTypeMatcher<ICompound>(true, src.SecondLiteral.HasValue ? this.PrepareTypeMatcher((ICompound) src.SecondLiteral.Value, ctxt) : null));
        }

        /// <summary>
        /// Minutes is a compound prepared through PrepareTypeMatcher, not an atom.
        /// </summary>
        public virtual IMatcher PrepareCommonSleepMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonSleep src = (TdsCommonSleep)xP;
            return this.Factory.CreateTdsCommonSleepMatcher(this.PrepareTypeMatcher((ICompound) src.Minutes, ctxt));
        }

        /// <summary>
        /// Hours is prepared the same way as Minutes in the sleep node.
        /// </summary>
        public virtual IMatcher PrepareCommonTenacityMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsCommonTenacity src = (TdsCommonTenacity)xP;
            return this.Factory.CreateTdsCommonTenacityMatcher(this.PrepareTypeMatcher((ICompound) src.Hours, ctxt));
        }
    }
}
