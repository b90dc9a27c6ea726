/*
 * Turns parsed script statement nodes into matcher objects. Each Prepare...Matcher method casts
 * the incoming compound to one concrete node type and builds a child matcher for every field. It
 * then passes those child matchers positionally, in field order, to the matching
 * Factory.Create...Matcher call. Fields that may be absent go through PrepareOptionTypeMatcher,
 * two-way alternatives through PrepareChoiceTypeMatcher, and repeated children through
 * PrepareCompoundSequenceTypeMatcher. Leaf values are prepared with PrepareAtomValueMatcher and
 * nested nodes with PrepareTypeMatcher. The same ctxt is threaded through every call, so all child
 * matchers of one node are prepared against a single context.
 */
namespace Miberia.T12Data.Script.Ast.AMG {

    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor  {
        /// <summary>
        /// The cast throws InvalidCastException for any node that is not a TdsRecordMode, so
        /// callers must route only that type here. Each absent optional yields a null inner
        /// matcher, but PrepareOptionTypeMatcher is still called, so the factory always receives
        /// three arguments in Point, Set, OnOrOff order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRecordModeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsRecordMode)xP;
            // The conditional operator evaluates only the chosen branch, so
            // PrepareAtomValueMatcher never sees an empty optional. The first argument is false
            // for every option in this class whose inner matcher comes from
            // PrepareAtomValueMatcher, and true only where it comes from PrepareTypeMatcher.
            return Factory.CreateTdsRecordModeMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.OnOrOff.HasValue ? PrepareAtomValueMatcher(node.OnOrOff.Value, ctxt) : null));
        }
        /// <summary>
        /// RemarkParameters is prepared directly with no HasValue check, so this node always has
        /// it. The factory gets one optional Point matcher followed by one plain atom matcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRemarkMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsRemark)xP;
            return Factory.CreateTdsRemarkMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareAtomValueMatcher(node.RemarkParameters, ctxt));
        }
        /// <summary>
        /// LoopArg is a two-way choice whose Kind is passed on as an int. Only Kind 1 prepares
        /// Value1; any other Kind, such as 0 or 2, prepares Value2. PackConfiguration and
        /// ReqBufLenConfiguration are nested nodes, hence PrepareTypeMatcher with true.
        /// StatementRequest becomes a sequence matcher. C# evaluates arguments left to right, so
        /// ctxt sees these children in exactly this order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRepeatMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsRepeat)xP;
            return Factory.CreateTdsRepeatMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareChoiceTypeMatcher((int)node.LoopArg.Kind, node.LoopArg.Kind == 1 ? PrepareAtomValueMatcher(node.LoopArg.Value1, ctxt) : PrepareAtomValueMatcher(node.LoopArg.Value2, ctxt)), PrepareOptionTypeMatcher(true, node.PackConfiguration.HasValue ? PrepareTypeMatcher(node.PackConfiguration.Value, ctxt) : null), PrepareOptionTypeMatcher(true, node.ReqBufLenConfiguration.HasValue ? PrepareTypeMatcher(node.ReqBufLenConfiguration.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(node.StatementRequest, ctxt));
        }
        /// <summary>
        /// Equals is required and is prepared unconditionally. It sits between two optional atoms,
        /// Point and Times, and the factory relies on that position.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRepeatPreviousMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsRepeatPrevious)xP;
            return Factory.CreateTdsRepeatPreviousMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareAtomValueMatcher(node.Equals, ctxt), PrepareOptionTypeMatcher(false, node.Times.HasValue ? PrepareAtomValueMatcher(node.Times.Value, ctxt) : null));
        }
        /// <summary>
        /// Same three-optional shape as PrepareRecordModeMatcher: Point, Set and OnOrOff are each
        /// atoms that may be missing.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRepeatStopMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsRepeatStop)xP;
            return Factory.CreateTdsRepeatStopMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.OnOrOff.HasValue ? PrepareAtomValueMatcher(node.OnOrOff.Value, ctxt) : null));
        }
        /// <summary>
        /// Like the Set/OnOrOff statements, except the third optional is ReportAlignParameter. It
        /// is still an atom, so the option flag stays false.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareReportAlignMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsReportAlign)xP;
            return Factory.CreateTdsReportAlignMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.ReportAlignParameter.HasValue ? PrepareAtomValueMatcher(node.ReportAlignParameter.Value, ctxt) : null));
        }
        /// <summary>
        /// Same three-optional atom layout as PrepareRecordModeMatcher and PrepareRetryMatcher. A
        /// node with all three absent still produces a matcher built from three option matchers
        /// over null.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRetCancelMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsRetCancel)xP;
            return Factory.CreateTdsRetCancelMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.OnOrOff.HasValue ? PrepareAtomValueMatcher(node.OnOrOff.Value, ctxt) : null));
        }
        /// <summary>
        /// The argument order mixes all three wrappers: two optional atoms, then a required choice,
        /// then an optional nested node. RetLimitParameterN1 with Kind 1 uses Value1; any other
        /// Kind uses Value2. RetLimitParameterN2 is prepared through PrepareTypeMatcher, which is
        /// why its option flag is true.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRetLimitMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsRetLimit)xP;
            return Factory.CreateTdsRetLimitMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareChoiceTypeMatcher((int)node.RetLimitParameterN1.Kind, node.RetLimitParameterN1.Kind == 1 ? PrepareAtomValueMatcher(node.RetLimitParameterN1.Value1, ctxt) : PrepareAtomValueMatcher(node.RetLimitParameterN1.Value2, ctxt)), PrepareOptionTypeMatcher(true, node.RetLimitParameterN2.HasValue ? PrepareTypeMatcher(node.RetLimitParameterN2.Value, ctxt) : null));
        }
        /// <summary>
        /// Holds only the N2 choice, and both alternatives are atoms. For example, Kind 2 prepares
        /// N2.Value2, and the factory still receives 2 as the choice index.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRetLimitParameterMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsRetLimitParameter)xP;
            return Factory.CreateTdsRetLimitParameterMatcher(PrepareChoiceTypeMatcher((int)node.N2.Kind, node.N2.Kind == 1 ? PrepareAtomValueMatcher(node.N2.Value1, ctxt) : PrepareAtomValueMatcher(node.N2.Value2, ctxt)));
        }
        /// <summary>
        /// Three optional atoms in Point, Set, OnOrOff order, identical in shape to the other
        /// on/off switch statements in this class.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRetryMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsRetry)xP;
            return Factory.CreateTdsRetryMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.OnOrOff.HasValue ? PrepareAtomValueMatcher(node.OnOrOff.Value, ctxt) : null));
        }
        /// <summary>
        /// RTitleParameters is required and comes last, after the optional Point and Set. It is
        /// prepared without a HasValue check.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRTitleMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsRTitle)xP;
            return Factory.CreateTdsRTitleMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareAtomValueMatcher(node.RTitleParameters, ctxt));
        }
        /// <summary>
        /// Five arguments. Point, RunCommand and Equals are optional atoms. Filename and Skip are
        /// optional nested nodes, so they use PrepareTypeMatcher with the flag true. Skip is
        /// presumably matched through PrepareTypeMatcher, which dispatches to a method such as
        /// PrepareSkipMatcher below.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRunMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsRun)xP;
            return Factory.CreateTdsRunMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.RunCommand.HasValue ? PrepareAtomValueMatcher(node.RunCommand.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Equals.HasValue ? PrepareAtomValueMatcher(node.Equals.Value, ctxt) : null), PrepareOptionTypeMatcher(true, node.Filename.HasValue ? PrepareTypeMatcher(node.Filename.Value, ctxt) : null), PrepareOptionTypeMatcher(true, node.Skip.HasValue ? PrepareTypeMatcher(node.Skip.Value, ctxt) : null));
        }
        /// <summary>
        /// Four optional atoms. ColumSeparator and All follow Point and Set, and the factory
        /// expects them in that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSeparatorMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSeparator)xP;
            return Factory.CreateTdsSeparatorMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.ColumSeparator.HasValue ? PrepareAtomValueMatcher(node.ColumSeparator.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.All.HasValue ? PrepareAtomValueMatcher(node.All.Value, ctxt) : null));
        }
        /// <summary>
        /// The node field is itself named Value, so Value.Value unwraps the optional to reach the
        /// atom. Absent, it yields a null inner matcher like the other options.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSessionCharsetMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSessionCharset)xP;
            return Factory.CreateTdsSessionCharsetMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Value.HasValue ? PrepareAtomValueMatcher(node.Value.Value, ctxt) : null));
        }
        /// <summary>
        /// BufferLength is a required choice with two atom alternatives. Kind 1 selects Value1, and
        /// every other Kind selects Value2.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSessionRespbuflenMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSessionRespbuflen)xP;
            return Factory.CreateTdsSessionRespbuflenMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareChoiceTypeMatcher((int)node.BufferLength.Kind, node.BufferLength.Kind == 1 ? PrepareAtomValueMatcher(node.BufferLength.Value1, ctxt) : PrepareAtomValueMatcher(node.BufferLength.Value2, ctxt)));
        }
        /// <summary>
        /// Same layout as PrepareSessionCharsetMatcher: optional Point, Set and an optional atom
        /// field named Value, unwrapped through Value.Value.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSessionsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSessions)xP;
            return Factory.CreateTdsSessionsMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Value.HasValue ? PrepareAtomValueMatcher(node.Value.Value, ctxt) : null));
        }
        /// <summary>
        /// Only the optional Point and Set are matched; this node carries no further value.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSessionSqlflagMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSessionSqlflag)xP;
            return Factory.CreateTdsSessionSqlflagMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null));
        }
        /// <summary>
        /// Two optional atoms only, Point and Set, the same shape as PrepareSessionSqlflagMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSessionTransactionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSessionTransaction)xP;
            return Factory.CreateTdsSessionTransactionMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null));
        }
        /// <summary>
        /// Point, Set and OnOrOff optional atoms, in the same order as the other switch statements.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSessionTworespbufsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSessionTworespbufs)xP;
            return Factory.CreateTdsSessionTworespbufsMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.OnOrOff.HasValue ? PrepareAtomValueMatcher(node.OnOrOff.Value, ctxt) : null));
        }
        /// <summary>
        /// Name and Value are required and are prepared without checks. Name is an atom, while
        /// Value is a nested node prepared through PrepareTypeMatcher. To is an optional atom
        /// between them, so a node without To still passes five arguments.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSetVariableMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSetVariable)xP;
            return Factory.CreateTdsSetVariableMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareAtomValueMatcher(node.Name, ctxt), PrepareOptionTypeMatcher(false, node.To.HasValue ? PrepareAtomValueMatcher(node.To.Value, ctxt) : null), PrepareTypeMatcher(node.Value, ctxt));
        }
        /// <summary>
        /// The argument order is the reverse of most methods here: the optional nested
        /// SeverityParameter comes first with flag true, then the optional atom N with flag false.
        /// There is no Point field.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSeverityMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSeverity)xP;
            return Factory.CreateTdsSeverityMatcher(PrepareOptionTypeMatcher(true, node.SeverityParameter.HasValue ? PrepareTypeMatcher(node.SeverityParameter.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.N.HasValue ? PrepareAtomValueMatcher(node.N.Value, ctxt) : null));
        }
        /// <summary>
        /// ErrorCode's alternatives differ in kind. Kind 1 prepares Value1 as an atom, and any
        /// other Kind prepares Value2 as a nested node through PrepareTypeMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSeverityParameterMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSeverityParameter)xP;
            return Factory.CreateTdsSeverityParameterMatcher(PrepareChoiceTypeMatcher((int)node.ErrorCode.Kind, node.ErrorCode.Kind == 1 ? PrepareAtomValueMatcher(node.ErrorCode.Value1, ctxt) : PrepareTypeMatcher(node.ErrorCode.Value2, ctxt)));
        }
        /// <summary>
        /// Wraps only the SeverityPunctuator sequence. Each element is handled by
        /// PrepareCompoundSequenceTypeMatcher with the shared ctxt.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSeveritySequenceMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSeveritySequence)xP;
            return Factory.CreateTdsSeveritySequenceMatcher(PrepareCompoundSequenceTypeMatcher(node.SeverityPunctuator, ctxt));
        }
        /// <summary>
        /// The only child is the optional Point, so a node without it yields a matcher over a
        /// single null-inner option.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareShowMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsShow)xP;
            return Factory.CreateTdsShowMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null));
        }
        /// <summary>
        /// Two optional command atoms follow Point: OptionalCMD first, then CMD. Either can be
        /// absent independently.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareShowControlsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsShowControls)xP;
            return Factory.CreateTdsShowControlsMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.OptionalCMD.HasValue ? PrepareAtomValueMatcher(node.OptionalCMD.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.CMD.HasValue ? PrepareAtomValueMatcher(node.CMD.Value, ctxt) : null));
        }
        /// <summary>
        /// Single optional Point, like PrepareShowMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareShowErrorMapMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsShowErrorMap)xP;
            return Factory.CreateTdsShowErrorMapMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null));
        }
        /// <summary>
        /// Single optional Point, like PrepareShowMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareShowVersionsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsShowVersions)xP;
            return Factory.CreateTdsShowVersionsMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null));
        }
        /// <summary>
        /// Three optional atoms, then an optional nested Parameters node prepared via
        /// PrepareTypeMatcher with flag true. PrepareSkipDoubleMatcher and PrepareSkipLineMatcher
        /// use the same layout.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSideTitlesMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSideTitles)xP;
            return Factory.CreateTdsSideTitlesMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.OnOrOff.HasValue ? PrepareAtomValueMatcher(node.OnOrOff.Value, ctxt) : null), PrepareOptionTypeMatcher(true, node.Parameters.HasValue ? PrepareTypeMatcher(node.Parameters.Value, ctxt) : null));
        }
        /// <summary>
        /// The Parameters choice is an atom for Kind 1 and a nested node for any other Kind.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSideTitlesParametersMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSideTitlesParameters)xP;
            return Factory.CreateTdsSideTitlesParametersMatcher(PrepareChoiceTypeMatcher((int)node.Parameters.Kind, node.Parameters.Kind == 1 ? PrepareAtomValueMatcher(node.Parameters.Value1, ctxt) : PrepareTypeMatcher(node.Parameters.Value2, ctxt)));
        }
        /// <summary>
        /// Both children are required atoms and there is no Point field. Equals must precede N in
        /// the factory call.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSkipMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSkip)xP;
            return Factory.CreateTdsSkipMatcher(PrepareAtomValueMatcher(node.Equals, ctxt), PrepareAtomValueMatcher(node.N, ctxt));
        }
        /// <summary>
        /// Same four-argument layout as PrepareSideTitlesMatcher: three optional atoms and one
        /// optional nested Parameters.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSkipDoubleMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSkipDouble)xP;
            return Factory.CreateTdsSkipDoubleMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.OnOrOff.HasValue ? PrepareAtomValueMatcher(node.OnOrOff.Value, ctxt) : null), PrepareOptionTypeMatcher(true, node.Parameters.HasValue ? PrepareTypeMatcher(node.Parameters.Value, ctxt) : null));
        }
        /// <summary>
        /// Kind 1 prepares Parameters.Value1 as an atom, and other Kinds prepare Value2 as a nested
        /// node.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSkipDoubleParametersMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSkipDoubleParameters)xP;
            return Factory.CreateTdsSkipDoubleParametersMatcher(PrepareChoiceTypeMatcher((int)node.Parameters.Kind, node.Parameters.Kind == 1 ? PrepareAtomValueMatcher(node.Parameters.Value1, ctxt) : PrepareTypeMatcher(node.Parameters.Value2, ctxt)));
        }
        /// <summary>
        /// Same four-argument layout as PrepareSideTitlesMatcher and PrepareSkipDoubleMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSkipLineMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSkipLine)xP;
            return Factory.CreateTdsSkipLineMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.OnOrOff.HasValue ? PrepareAtomValueMatcher(node.OnOrOff.Value, ctxt) : null), PrepareOptionTypeMatcher(true, node.Parameters.HasValue ? PrepareTypeMatcher(node.Parameters.Value, ctxt) : null));
        }
        /// <summary>
        /// A choice between an atom (Kind 1) and a nested node (any other Kind), like the other
        /// Parameters wrappers.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSkipLineParametersMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsSkipLineParameters)xP;
            return Factory.CreateTdsSkipLineParametersMatcher(PrepareChoiceTypeMatcher((int)node.Parameters.Kind, node.Parameters.Kind == 1 ? PrepareAtomValueMatcher(node.Parameters.Value1, ctxt) : PrepareTypeMatcher(node.Parameters.Value2, ctxt)));
        }
        /// <summary>
        /// Three optional atoms in Point, Set, OnOrOff order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareStatementIndependenceMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsStatementIndependence)xP;
            return Factory.CreateTdsStatementIndependenceMatcher(PrepareOptionTypeMatcher(false, node.Point.HasValue ? PrepareAtomValueMatcher(node.Point.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.Set.HasValue ? PrepareAtomValueMatcher(node.Set.Value, ctxt) : null), PrepareOptionTypeMatcher(false, node.OnOrOff.HasValue ? PrepareAtomValueMatcher(node.OnOrOff.Value, ctxt) : null));
        }
        /// <summary>
        /// Statement is a required nested node matched through PrepareTypeMatcher. It dispatches
        /// back into the per-statement methods, so matchers for whole statements are built
        /// recursively. The trailing Semicolon is an optional atom and may be absent.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareStatementSColonMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            var node = (Miberia.T12Data.Script.Ast.TdsStatementSColon)xP;
            return Factory.CreateTdsStatementSColonMatcher(PrepareTypeMatcher(node.Statement, ctxt), PrepareOptionTypeMatcher(false, node.Semicolon.HasValue ? PrepareAtomValueMatcher(node.Semicolon.Value, ctxt) : null));
        }
    }
}
