/*
 * Builds matcher objects from parsed script syntax-tree nodes, one method per node class. Each
 * method receives a node typed as ICompound, casts it to one concrete node class and prepares a
 * child matcher for every field in declaration order. Those child matchers go, in that order, to
 * the matching creation method on Factory. Single tokens go through PrepareAtomValueMatcher,
 * nested nodes through PrepareTypeMatcher, optional fields through PrepareOptionTypeMatcher,
 * two-way alternatives through PrepareChoiceTypeMatcher and lists through
 * PrepareCompoundSequenceTypeMatcher. The same ctxt is handed unchanged to every helper call, and
 * every method is virtual so one node type can be overridden alone.
 */
using System; using System.Diagnostics.CodeAnalysis; using System.Text; using System.Text.RegularExpressions; using System.Linq; using System.Collections; using System.Collections.Generic; using System.Collections.Immutable; using System.ComponentModel.Composition; using Zenletia.Common.AST; using Miberia.AnsiSql.AST; using Zenletia.Common.Tools.Matching; using Miberia.T12Data.Script.Ast; namespace Miberia.T12Data.Script.Ast.AMG {
    /// <summary>
    ///  A base implementation for the generated nodes Matcher builder
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        /// <summary>
        /// TdsAutoKeyRetrieve has three optional atom children: Point, Set and
        /// AutoKeyRetrieveParameter. An absent child is not dropped. Null is passed to
        /// PrepareOptionTypeMatcher instead, so the factory always gets three arguments in this
        /// order. A node of another class in xP throws InvalidCastException at the first cast. A
        /// null xP fails later, with NullReferenceException, when n.Point is read.
        /// </summary>
        public virtual IMatcher PrepareAutoKeyRetrieveMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsAutoKeyRetrieve)xP; return Factory.CreateTdsAutoKeyRetrieveMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Set.HasValue)? PrepareAtomValueMatcher((Atom)n.Set.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.AutoKeyRetrieveParameter.HasValue)? PrepareAtomValueMatcher((Atom)n.AutoKeyRetrieveParameter.Value, ctxt) : (IMatcher)null));}
        /// <summary>
        /// This is the only list-shaped child in the class. Stats is cast to
        /// ISequence&lt;ICompound&gt; and given whole to PrepareCompoundSequenceTypeMatcher, which
        /// handles the elements rather than this method looping over them.
        /// </summary>
        public virtual IMatcher PrepareBteqUnitMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsBteqUnit)xP; return Factory.CreateTdsBteqUnitMatcher (PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)n.Stats, ctxt));}
        /// <summary>
        /// LogOn is required, so it goes straight to PrepareTypeMatcher with no option wrapper and
        /// no null check here.
        /// </summary>
        public virtual IMatcher PrepareBTLogOnMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsBTLogOn)xP; return Factory.CreateTdsBTLogOnMatcher (PrepareTypeMatcher((ICompound)n.LogOn, ctxt));}
        /// <summary>
        /// Both kinds of optional appear here. The atom options Point and Equals pass false as the
        /// first argument of PrepareOptionTypeMatcher, while the compound option With passes true.
        /// Throughout this class the flag is false exactly when the wrapped matcher comes from
        /// PrepareAtomValueMatcher and true when it comes from PrepareTypeMatcher, so keep that
        /// pairing when adding fields. FileName is required and sits third, between the options.
        /// </summary>
        public virtual IMatcher PrepareCompileMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsCompile)xP; return Factory.CreateTdsCompileMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Equals.HasValue)? PrepareAtomValueMatcher((Atom)n.Equals.Value, ctxt) : (IMatcher)null), PrepareTypeMatcher((ICompound)n.FileName, ctxt), PrepareOptionTypeMatcher(true, (n.With.HasValue)? PrepareTypeMatcher((ICompound)n.With.Value, ctxt) : (IMatcher)null));}
        /// <summary>
        /// This node starts with the optional Point and Set atoms shared by most statement nodes
        /// here. DecimalDigitsParameter is an optional compound, hence the true flag.
        /// </summary>
        public virtual IMatcher PrepareDecimalDigitsMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsDecimalDigits)xP; return Factory.CreateTdsDecimalDigitsMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Set.HasValue)? PrepareAtomValueMatcher((Atom)n.Set.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(true, (n.DecimalDigitsParameter.HasValue)? PrepareTypeMatcher((ICompound)n.DecimalDigitsParameter.Value, ctxt) : (IMatcher)null));}
        /// <summary>
        /// The node has only the optional Point and Set atoms. If neither is present, the matcher
        /// is still built, from two options that each wrap null.
        /// </summary>
        public virtual IMatcher PrepareDefaultsMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsDefaults)xP; return Factory.CreateTdsDefaultsMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Set.HasValue)? PrepareAtomValueMatcher((Atom)n.Set.Value, ctxt) : (IMatcher)null));}
        /// <summary>
        /// N is a required atom, cast and prepared directly without an option wrapper. It is passed
        /// after the optional Equals, matching the factory's parameter order.
        /// </summary>
        public virtual IMatcher PrepareDeferColsMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsDeferCols)xP; return Factory.CreateTdsDeferColsMatcher (PrepareOptionTypeMatcher(false, (n.Equals.HasValue)? PrepareAtomValueMatcher((Atom)n.Equals.Value, ctxt) : (IMatcher)null), PrepareAtomValueMatcher((Atom)n.N, ctxt));}
        /// <summary>
        /// The factory takes four positional arguments: optional Equals, required N1, optional
        /// Comma and required N2. N1 and N2 are both atom matchers, so swapping them would still
        /// compile. The order therefore has to be checked against the factory's parameters by hand.
        /// </summary>
        public virtual IMatcher PrepareDeferLimitMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsDeferLimit)xP; return Factory.CreateTdsDeferLimitMatcher (PrepareOptionTypeMatcher(false, (n.Equals.HasValue)? PrepareAtomValueMatcher((Atom)n.Equals.Value, ctxt) : (IMatcher)null), PrepareAtomValueMatcher((Atom)n.N1, ctxt), PrepareOptionTypeMatcher(false, (n.Comma.HasValue)? PrepareAtomValueMatcher((Atom)n.Comma.Value, ctxt) : (IMatcher)null), PrepareAtomValueMatcher((Atom)n.N2, ctxt));}
        /// <summary>
        /// For a choice field, Kind is passed as an int together with the one matcher built for the
        /// active branch. Kind 1 selects the atom Value1. Every other Kind value, not just 2, falls
        /// to Value2 and is cast to ICompound. For example, Kind 2 prepares Value2 with
        /// PrepareTypeMatcher and passes (2, that matcher). The option BomOrNoBom comes first.
        /// </summary>
        public virtual IMatcher PrepareDeferTransOrDeferLimitMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsDeferTransOrDeferLimit)xP; return Factory.CreateTdsDeferTransOrDeferLimitMatcher (PrepareOptionTypeMatcher(false, (n.BomOrNoBom.HasValue)? PrepareAtomValueMatcher((Atom)n.BomOrNoBom.Value, ctxt) : (IMatcher)null), PrepareChoiceTypeMatcher((int)n.DeferTransOrLimit.Kind, (n.DeferTransOrLimit.Kind == 1)? PrepareAtomValueMatcher((Atom)n.DeferTransOrLimit.Value1, ctxt) : PrepareTypeMatcher((ICompound)n.DeferTransOrLimit.Value2, ctxt)));}
        /// <summary>
        /// Point, Set and EchoreqParameters are all optional atoms, giving the same three-slot
        /// shape as TdsAutoKeyRetrieve.
        /// </summary>
        public virtual IMatcher PrepareEchoreqMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsEchoreq)xP; return Factory.CreateTdsEchoreqMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Set.HasValue)? PrepareAtomValueMatcher((Atom)n.Set.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.EchoreqParameters.HasValue)? PrepareAtomValueMatcher((Atom)n.EchoreqParameters.Value, ctxt) : (IMatcher)null));}
        /// <summary>
        /// There is a single optional Point. An empty statement without one still yields a matcher,
        /// built from an option wrapping null.
        /// </summary>
        public virtual IMatcher PrepareEmptyStatMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsEmptyStat)xP; return Factory.CreateTdsEmptyStatMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null));}
        /// <summary>
        /// This uses the Point, Set and OnOrOff layout of three optional atoms.
        /// TdsErrorOnDBSWarning, TdsExportEject, TdsFormat and TdsFullyear share it, and
        /// TdsFoldLine starts with it.
        /// </summary>
        public virtual IMatcher PrepareEncryptionMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsEncryption)xP; return Factory.CreateTdsEncryptionMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Set.HasValue)? PrepareAtomValueMatcher((Atom)n.Set.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.OnOrOff.HasValue)? PrepareAtomValueMatcher((Atom)n.OnOrOff.Value, ctxt) : (IMatcher)null));}
        /// <summary>
        /// DollarStatement is one required compound child, prepared by recursion through
        /// PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareEnvVariableCallMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsEnvVariableCall)xP; return Factory.CreateTdsEnvVariableCallMatcher (PrepareTypeMatcher((ICompound)n.DollarStatement, ctxt));}
        /// <summary>
        /// ErrNos is prepared as a single compound through PrepareTypeMatcher, not through the
        /// sequence helper.
        /// </summary>
        public virtual IMatcher PrepareErroNoParametersMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsErroNoParameters)xP; return Factory.CreateTdsErroNoParametersMatcher (PrepareTypeMatcher((ICompound)n.ErrNos, ctxt));}
        /// <summary>
        /// A required choice follows the two optional atoms. Kind 1 picks the atom Value1, and any
        /// other Kind picks the compound Value2.
        /// </summary>
        public virtual IMatcher PrepareErrorLevelMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsErrorLevel)xP; return Factory.CreateTdsErrorLevelMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Set.HasValue)? PrepareAtomValueMatcher((Atom)n.Set.Value, ctxt) : (IMatcher)null), PrepareChoiceTypeMatcher((int)n.Parameters.Kind, (n.Parameters.Kind == 1)? PrepareAtomValueMatcher((Atom)n.Parameters.Value1, ctxt) : PrepareTypeMatcher((ICompound)n.Parameters.Value2, ctxt)));}
        public virtual IMatcher PrepareErrorOnDBSWarningMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsErrorOnDBSWarning)xP; return Factory.CreateTdsErrorOnDBSWarningMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Set.HasValue)? PrepareAtomValueMatcher((Atom)n.Set.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.OnOrOff.HasValue)? PrepareAtomValueMatcher((Atom)n.OnOrOff.Value, ctxt) : (IMatcher)null));}
        /// <summary>
        /// ErrorOutParameter is an optional atom, so its flag is false like Point and Set.
        /// </summary>
        public virtual IMatcher PrepareErrorOutMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsErrorOut)xP; return Factory.CreateTdsErrorOutMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Set.HasValue)? PrepareAtomValueMatcher((Atom)n.Set.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.ErrorOutParameter.HasValue)? PrepareAtomValueMatcher((Atom)n.ErrorOutParameter.Value, ctxt) : (IMatcher)null));}
        /// <summary>
        /// Both children are required atoms, including LessThan. Neither is wrapped in an option,
        /// so a missing value is not guarded here.
        /// </summary>
        public virtual IMatcher PrepareExecuteFileMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsExecuteFile)xP; return Factory.CreateTdsExecuteFileMatcher (PrepareAtomValueMatcher((Atom)n.LessThan, ctxt), PrepareAtomValueMatcher((Atom)n.FileName, ctxt));}
        /// <summary>
        /// This uses the same choice rule: Kind 1 builds an atom matcher from Value1, and every
        /// other Kind builds a compound matcher from Value2.
        /// </summary>
        public virtual IMatcher PrepareExitOnDelayMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsExitOnDelay)xP; return Factory.CreateTdsExitOnDelayMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Set.HasValue)? PrepareAtomValueMatcher((Atom)n.Set.Value, ctxt) : (IMatcher)null), PrepareChoiceTypeMatcher((int)n.ExitOnDelayParameter.Kind, (n.ExitOnDelayParameter.Kind == 1)? PrepareAtomValueMatcher((Atom)n.ExitOnDelayParameter.Value1, ctxt) : PrepareTypeMatcher((ICompound)n.ExitOnDelayParameter.Value2, ctxt)));}
        /// <summary>
        /// The node's only child is optional. A node without OnParameters still produces a matcher,
        /// from an option wrapping null.
        /// </summary>
        public virtual IMatcher PrepareExitOnDelayOnParameterMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsExitOnDelayOnParameter)xP; return Factory.CreateTdsExitOnDelayOnParameterMatcher (PrepareOptionTypeMatcher(true, (n.OnParameters.HasValue)? PrepareTypeMatcher((ICompound)n.OnParameters.Value, ctxt) : (IMatcher)null));}
        /// <summary>
        /// Argument is a compound option, with flag true, placed after the optional atom Point.
        /// </summary>
        public virtual IMatcher PrepareExitOrQuitMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsExitOrQuit)xP; return Factory.CreateTdsExitOrQuitMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(true, (n.Argument.HasValue)? PrepareTypeMatcher((ICompound)n.Argument.Value, ctxt) : (IMatcher)null));}
        /// <summary>
        /// The branch types are reversed from the other choice methods. Kind 1 selects the compound
        /// Value1, and every other Kind selects the atom Value2. Copying the branch code from
        /// PrepareErrorLevelMatcher would cast each value to the wrong type.
        /// </summary>
        public virtual IMatcher PrepareExitOrQuitArgumentsMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsExitOrQuitArguments)xP; return Factory.CreateTdsExitOrQuitArgumentsMatcher (PrepareChoiceTypeMatcher((int)n.Arguments.Kind, (n.Arguments.Kind == 1)? PrepareTypeMatcher((ICompound)n.Arguments.Value1, ctxt) : PrepareAtomValueMatcher((Atom)n.Arguments.Value2, ctxt)));}
        /// <summary>
        /// File is a required compound placed after the optional Point. TdsExportFile has the same
        /// shape but calls its own factory method, so the two stay distinct matchers.
        /// </summary>
        public virtual IMatcher PrepareExportDataMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsExportData)xP; return Factory.CreateTdsExportDataMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareTypeMatcher((ICompound)n.File, ctxt));}
        /// <summary>
        /// There are four slots: three optional atoms (Point, BomOrNoBom, Datalabels), then the
        /// required compound File.
        /// </summary>
        public virtual IMatcher PrepareExportDifMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsExportDif)xP; return Factory.CreateTdsExportDifMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.BomOrNoBom.HasValue)? PrepareAtomValueMatcher((Atom)n.BomOrNoBom.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Datalabels.HasValue)? PrepareAtomValueMatcher((Atom)n.Datalabels.Value, ctxt) : (IMatcher)null), PrepareTypeMatcher((ICompound)n.File, ctxt));}
        public virtual IMatcher PrepareExportEjectMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsExportEject)xP; return Factory.CreateTdsExportEjectMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Set.HasValue)? PrepareAtomValueMatcher((Atom)n.Set.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.OnOrOff.HasValue)? PrepareAtomValueMatcher((Atom)n.OnOrOff.Value, ctxt) : (IMatcher)null));}
        public virtual IMatcher PrepareExportFileMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsExportFile)xP; return Factory.CreateTdsExportFileMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareTypeMatcher((ICompound)n.File, ctxt));}
        /// <summary>
        /// DeferTransOrLimit here is an optional compound with flag true. It is not the choice
        /// field of the same name inside TdsDeferTransOrDeferLimit.
        /// </summary>
        public virtual IMatcher PrepareExportIndicDataMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsExportIndicData)xP; return Factory.CreateTdsExportIndicDataMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(true, (n.DeferTransOrLimit.HasValue)? PrepareTypeMatcher((ICompound)n.DeferTransOrLimit.Value, ctxt) : (IMatcher)null), PrepareTypeMatcher((ICompound)n.File, ctxt));}
        /// <summary>
        /// The layout matches PrepareExportDifMatcher, with EjectOrNoEject in the third slot in
        /// place of Datalabels.
        /// </summary>
        public virtual IMatcher PrepareExportReportMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsExportReport)xP; return Factory.CreateTdsExportReportMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.BomOrNoBom.HasValue)? PrepareAtomValueMatcher((Atom)n.BomOrNoBom.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.EjectOrNoEject.HasValue)? PrepareAtomValueMatcher((Atom)n.EjectOrNoEject.Value, ctxt) : (IMatcher)null), PrepareTypeMatcher((ICompound)n.File, ctxt));}
        public virtual IMatcher PrepareExportResetMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsExportReset)xP; return Factory.CreateTdsExportResetMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null));}
        /// <summary>
        /// Name is a required atom in the second slot. It is followed by the optional Equals and
        /// then Filename, a required compound.
        /// </summary>
        public virtual IMatcher PrepareExportWithUserDefineNameMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsExportWithUserDefineName)xP; return Factory.CreateTdsExportWithUserDefineNameMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareAtomValueMatcher((Atom)n.Name, ctxt), PrepareOptionTypeMatcher(false, (n.Equals.HasValue)? PrepareAtomValueMatcher((Atom)n.Equals.Value, ctxt) : (IMatcher)null), PrepareTypeMatcher((ICompound)n.Filename, ctxt));}
        /// <summary>
        /// There are five slots. The required atom FileOrDDname comes first and the required
        /// compound Filename third. The optional compounds Skip and Limit come last, each with flag
        /// true.
        /// </summary>
        public virtual IMatcher PrepareFileOrDdNameMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsFileOrDdName)xP; return Factory.CreateTdsFileOrDdNameMatcher (PrepareAtomValueMatcher((Atom)n.FileOrDDname, ctxt), PrepareOptionTypeMatcher(false, (n.Equals.HasValue)? PrepareAtomValueMatcher((Atom)n.Equals.Value, ctxt) : (IMatcher)null), PrepareTypeMatcher((ICompound)n.Filename, ctxt), PrepareOptionTypeMatcher(true, (n.Skip.HasValue)? PrepareTypeMatcher((ICompound)n.Skip.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(true, (n.Limit.HasValue)? PrepareTypeMatcher((ICompound)n.Limit.Value, ctxt) : (IMatcher)null));}
        /// <summary>
        /// The three optional atoms are followed by the optional compound Parameters, which
        /// PrepareFoldLineParametersMatcher handles when PrepareTypeMatcher dispatches on it.
        /// </summary>
        public virtual IMatcher PrepareFoldLineMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsFoldLine)xP; return Factory.CreateTdsFoldLineMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Set.HasValue)? PrepareAtomValueMatcher((Atom)n.Set.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.OnOrOff.HasValue)? PrepareAtomValueMatcher((Atom)n.OnOrOff.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(true, (n.Parameters.HasValue)? PrepareTypeMatcher((ICompound)n.Parameters.Value, ctxt) : (IMatcher)null));}
        /// <summary>
        /// Kind 1 selects the atom Value1, and any other Kind casts Value2 to ICompound.
        /// </summary>
        public virtual IMatcher PrepareFoldLineParametersMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsFoldLineParameters)xP; return Factory.CreateTdsFoldLineParametersMatcher (PrepareChoiceTypeMatcher((int)n.Parameters.Kind, (n.Parameters.Kind == 1)? PrepareAtomValueMatcher((Atom)n.Parameters.Value1, ctxt) : PrepareTypeMatcher((ICompound)n.Parameters.Value2, ctxt)));}
        /// <summary>
        /// Value is a required atom field of this node. It is read directly, unlike the .Value
        /// accessor used to unwrap the optional fields.
        /// </summary>
        public virtual IMatcher PrepareFootingMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsFooting)xP; return Factory.CreateTdsFootingMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Set.HasValue)? PrepareAtomValueMatcher((Atom)n.Set.Value, ctxt) : (IMatcher)null), PrepareAtomValueMatcher((Atom)n.Value, ctxt));}
        public virtual IMatcher PrepareFormatMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsFormat)xP; return Factory.CreateTdsFormatMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Set.HasValue)? PrepareAtomValueMatcher((Atom)n.Set.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.OnOrOff.HasValue)? PrepareAtomValueMatcher((Atom)n.OnOrOff.Value, ctxt) : (IMatcher)null));}
        /// <summary>
        /// Here the node's Value field is itself optional, so n.Value.Value unwraps the option to
        /// reach the compound child.
        /// </summary>
        public virtual IMatcher PrepareFormcharMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsFormchar)xP; return Factory.CreateTdsFormcharMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Set.HasValue)? PrepareAtomValueMatcher((Atom)n.Set.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(true, (n.Value.HasValue)? PrepareTypeMatcher((ICompound)n.Value.Value, ctxt) : (IMatcher)null));}
        public virtual IMatcher PrepareFullyearMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsFullyear)xP; return Factory.CreateTdsFullyearMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.Set.HasValue)? PrepareAtomValueMatcher((Atom)n.Set.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.OnOrOff.HasValue)? PrepareAtomValueMatcher((Atom)n.OnOrOff.Value, ctxt) : (IMatcher)null));}
        /// <summary>
        /// LabelName is an optional atom and Label an optional compound. Both can be absent at
        /// once, and the factory still receives three slots in the order Point, LabelName, Label.
        /// </summary>
        public virtual IMatcher PrepareGotoMatcher(ICompound xP, IPrepareContext ctxt) { var n = (TdsGoto)xP; return Factory.CreateTdsGotoMatcher (PrepareOptionTypeMatcher(false, (n.Point.HasValue)? PrepareAtomValueMatcher((Atom)n.Point.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(false, (n.LabelName.HasValue)? PrepareAtomValueMatcher((Atom)n.LabelName.Value, ctxt) : (IMatcher)null), PrepareOptionTypeMatcher(true, (n.Label.HasValue)? PrepareTypeMatcher((ICompound)n.Label.Value, ctxt) : (IMatcher)null));}
    }}
