/*
 * Turns parsed script syntax nodes into matcher trees. Each Prepare method takes a node typed as
 * ICompound and casts it to one concrete node class. It then builds one child matcher per field
 * and passes them, in field order, to the matching Factory.Create method. Nested nodes go through
 * PrepareTypeMatcher, atom values through PrepareAtomValueMatcher, fields that may be absent
 * through PrepareOptionTypeMatcher, two-way alternatives through PrepareChoiceTypeMatcher, and
 * lists through the sequence helpers. The same IPrepareContext reaches every child call, and C#
 * evaluates arguments left to right, so children are prepared in the order their fields are
 * listed.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// Builds five child matchers in field order. Point is an optional atom, so when it is
        /// missing PrepareOptionTypeMatcher gets (false, null) and Point.Value is never read.
        /// NullIfExpr and DropStatement are optional nested nodes and use the flag true. Throughout
        /// these methods the flag is true exactly when the wrapped matcher comes from
        /// PrepareTypeMatcher, and false when it comes from PrepareAtomValueMatcher. Example: Point
        /// absent, NullIfExpr present and DropStatement absent gives (false, null), name,
        /// statement, (true, null-if matcher), (true, null).
        /// </summary>
        public virtual IMatcher PrepareMLFieldMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // This is a direct cast, so a node of any other class throws InvalidCastException. A
            // null node passes the cast but throws on the first field read.
            var x = (TdsMLField)xP;
            return Factory.CreateTdsMLFieldMatcher(
                PrepareOptionTypeMatcher(false, x.Point.HasValue ? PrepareAtomValueMatcher(x.Point.Value, ctxt) : null),
                PrepareAtomValueMatcher(x.FieldName, ctxt),
                PrepareTypeMatcher(x.FieldStatement, ctxt),
                PrepareOptionTypeMatcher(true, x.NullIfExpr.HasValue ? PrepareTypeMatcher(x.NullIfExpr.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, x.DropStatement.HasValue ? PrepareTypeMatcher(x.DropStatement.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Both fields are required nested nodes, so each goes straight through PrepareTypeMatcher.
        /// The start position matcher is passed before the data type matcher.
        /// </summary>
        public virtual IMatcher PrepareMLFieldStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLFieldStatement)xP;
            return Factory.CreateTdsMLFieldStatementMatcher(
                PrepareTypeMatcher(x.StartPosition, ctxt),
                PrepareTypeMatcher(x.DataType, ctxt)
            );
        }

        /// <summary>
        /// Filler is a single required nested node, so this node's matcher has exactly one child.
        /// </summary>
        public virtual IMatcher PrepareMLFillerMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLFiller)xP;
            return Factory.CreateTdsMLFillerMatcher(
                PrepareTypeMatcher(x.Filler, ctxt)
            );
        }

        public virtual IMatcher PrepareMLImportMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLImport)xP;
            return Factory.CreateTdsMLImportMatcher(
                PrepareTypeMatcher(x.CommonImport, ctxt)
            );
        }

        /// <summary>
        /// Uses the same optional-Point pattern as PrepareMLFieldMatcher. Layoutname is a required
        /// atom. Indicators is prepared as a nested node and wrapped with the flag true only when
        /// present; otherwise null is wrapped.
        /// </summary>
        public virtual IMatcher PrepareMLLayoutMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLLayout)xP;
            return Factory.CreateTdsMLLayoutMatcher(
                PrepareOptionTypeMatcher(false, x.Point.HasValue ? PrepareAtomValueMatcher(x.Point.Value, ctxt) : null),
                PrepareAtomValueMatcher(x.Layoutname, ctxt),
                PrepareOptionTypeMatcher(true, x.Indicators.HasValue ? PrepareTypeMatcher(x.Indicators.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// The keyword is kept as an atom, so the matcher compares the keyword value itself rather
        /// than a nested structure.
        /// </summary>
        public virtual IMatcher PrepareMLLeadingOrTrailingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLLeadingOrTrailing)xP;
            return Factory.CreateTdsMLLeadingOrTrailingMatcher(
                PrepareAtomValueMatcher(x.LeadingOrTrailingKeyword, ctxt)
            );
        }

        /// <summary>
        /// The only field is the optional Point atom, so the result wraps either the Point matcher
        /// or null. PrepareMLLogMechMatcher, PrepareMLPauseAcquisitionMatcher,
        /// PrepareMLSystemMatcher and PrepareMLVersionMatcher have the same shape.
        /// </summary>
        public virtual IMatcher PrepareMLLogDataMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLLogData)xP;
            return Factory.CreateTdsMLLogDataMatcher(
                PrepareOptionTypeMatcher(false, x.Point.HasValue ? PrepareAtomValueMatcher(x.Point.Value, ctxt) : null)
            );
        }

        public virtual IMatcher PrepareMLLogMechMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLLogMech)xP;
            return Factory.CreateTdsMLLogMechMatcher(
                PrepareOptionTypeMatcher(false, x.Point.HasValue ? PrepareAtomValueMatcher(x.Point.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Passes a single required nested field straight through. PrepareMLLogOnMatcher,
        /// PrepareMLLogTableMatcher, PrepareMLSleepMatcher, PrepareMLTableWaitMatcher and
        /// PrepareMLTenacityMatcher use the same one-child shape.
        /// </summary>
        public virtual IMatcher PrepareMLLogOffMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLLogOff)xP;
            return Factory.CreateTdsMLLogOffMatcher(
                PrepareTypeMatcher(x.LogOff, ctxt)
            );
        }

        public virtual IMatcher PrepareMLLogOnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLLogOn)xP;
            return Factory.CreateTdsMLLogOnMatcher(
                PrepareTypeMatcher(x.LogOn, ctxt)
            );
        }

        public virtual IMatcher PrepareMLLogTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLLogTable)xP;
            return Factory.CreateTdsMLLogTableMatcher(
                PrepareTypeMatcher(x.LogTable, ctxt)
            );
        }

        /// <summary>
        /// Both fields are required atoms, so no option wrapper is used. The exit keyword matcher
        /// comes before the value matcher.
        /// </summary>
        public virtual IMatcher PrepareMLMsgMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLMsg)xP;
            return Factory.CreateTdsMLMsgMatcher(
                PrepareAtomValueMatcher(x.ExitKeyword, ctxt),
                PrepareAtomValueMatcher(x.Value, ctxt)
            );
        }

        /// <summary>
        /// Mode holds one of two alternatives, and only the branch named by Kind is prepared. Kind
        /// 1 reads Value1 as an atom; any other Kind reads Value2 as a nested node. Kind, cast to
        /// int, is passed along with the branch matcher. For example, Kind 2 gives
        /// PrepareChoiceTypeMatcher(2, PrepareTypeMatcher(Mode.Value2, ctxt)).
        /// </summary>
        public virtual IMatcher PrepareMLNotifyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLNotify)xP;
            return Factory.CreateTdsMLNotifyMatcher(
                PrepareChoiceTypeMatcher((int)x.Mode.Kind, x.Mode.Kind == 1 ? PrepareAtomValueMatcher(x.Mode.Value1, ctxt) : PrepareTypeMatcher(x.Mode.Value2, ctxt))
            );
        }

        /// <summary>
        /// The keyword is always matched as an atom. ExitOrMsg is a choice whose two branches are
        /// both nested nodes, so both go through PrepareTypeMatcher and only the Kind number tells
        /// them apart.
        /// </summary>
        public virtual IMatcher PrepareMLNotifyHighOrMediumMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLNotifyHighOrMedium)xP;
            return Factory.CreateTdsMLNotifyHighOrMediumMatcher(
                PrepareAtomValueMatcher(x.HighOrMediumKeyword, ctxt),
                PrepareChoiceTypeMatcher((int)x.ExitOrMsg.Kind, x.ExitOrMsg.Kind == 1 ? PrepareTypeMatcher(x.ExitOrMsg.Value1, ctxt) : PrepareTypeMatcher(x.ExitOrMsg.Value2, ctxt))
            );
        }

        /// <summary>
        /// Same choice shape as ExitOrMsg in PrepareMLNotifyHighOrMediumMatcher: both branches are
        /// nested nodes, and only the branch selected by Kind is prepared.
        /// </summary>
        public virtual IMatcher PrepareMLNotifyLowMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLNotifyLow)xP;
            return Factory.CreateTdsMLNotifyLowMatcher(
                PrepareChoiceTypeMatcher((int)x.ExitOrMsgOrQueque.Kind, x.ExitOrMsgOrQueque.Kind == 1 ? PrepareTypeMatcher(x.ExitOrMsgOrQueque.Value1, ctxt) : PrepareTypeMatcher(x.ExitOrMsgOrQueque.Value2, ctxt))
            );
        }

        /// <summary>
        /// Condition is required, so a null-if expression node always yields a matcher with one
        /// nested child.
        /// </summary>
        public virtual IMatcher PrepareMLNullIfExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLNullIfExpression)xP;
            return Factory.CreateTdsMLNullIfExpressionMatcher(
                PrepareTypeMatcher(x.Condition, ctxt)
            );
        }

        /// <summary>
        /// The keyword is the only field and is matched as an atom.
        /// </summary>
        public virtual IMatcher PrepareMLNullsOrBlanksMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLNullsOrBlanks)xP;
            return Factory.CreateTdsMLNullsOrBlanksMatcher(
                PrepareAtomValueMatcher(x.NullsOrBlanksKeyword, ctxt)
            );
        }

        /// <summary>
        /// The whole unit is matched as its list of statements. The list is handed to the sequence
        /// helper as it is, so an empty Stats list is passed on rather than handled here.
        /// </summary>
        public virtual IMatcher PrepareMloadUnitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMloadUnit)xP;
            return Factory.CreateTdsMloadUnitMatcher(
                PrepareCompoundSequenceTypeMatcher(x.Stats, ctxt)
            );
        }

        public virtual IMatcher PrepareMLPauseAcquisitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLPauseAcquisition)xP;
            return Factory.CreateTdsMLPauseAcquisitionMatcher(
                PrepareOptionTypeMatcher(false, x.Point.HasValue ? PrepareAtomValueMatcher(x.Point.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Value is the only field and is optional. A queue with no value still produces a matcher,
        /// one that wraps null with the flag true.
        /// </summary>
        public virtual IMatcher PrepareMLQueueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLQueue)xP;
            return Factory.CreateTdsMLQueueMatcher(
                PrepareOptionTypeMatcher(true, x.Value.HasValue ? PrepareTypeMatcher(x.Value.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// The node has no fields to match, so the Factory is called with no arguments. The cast
        /// still runs, so a node of another class fails here even though nothing is read from it.
        /// </summary>
        public virtual IMatcher PrepareMLQuitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLQuit)xP;
            return Factory.CreateTdsMLQuitMatcher();
        }

        /// <summary>
        /// Three independent optional atoms surround the required table-name list. Each option is
        /// tested on its own, so any mix of present and absent Point, In and Apply is accepted. For
        /// example, with only Apply present the arguments are (false, null), tables, (false, null),
        /// (false, apply matcher).
        /// </summary>
        public virtual IMatcher PrepareMLReleaseMLoadMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLReleaseMLoad)xP;
            return Factory.CreateTdsMLReleaseMLoadMatcher(
                PrepareOptionTypeMatcher(false, x.Point.HasValue ? PrepareAtomValueMatcher(x.Point.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(x.TableNames, ctxt),
                PrepareOptionTypeMatcher(false, x.In.HasValue ? PrepareAtomValueMatcher(x.In.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, x.Apply.HasValue ? PrepareAtomValueMatcher(x.Apply.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// An optional Point atom is followed by a required choice whose two branches are both
        /// nested nodes.
        /// </summary>
        public virtual IMatcher PrepareMLRouteMessagesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLRouteMessages)xP;
            return Factory.CreateTdsMLRouteMessagesMatcher(
                PrepareOptionTypeMatcher(false, x.Point.HasValue ? PrepareAtomValueMatcher(x.Point.Value, ctxt) : null),
                PrepareChoiceTypeMatcher((int)x.ToFileOrEchoOptions.Kind, x.ToFileOrEchoOptions.Kind == 1 ? PrepareTypeMatcher(x.ToFileOrEchoOptions.Value1, ctxt) : PrepareTypeMatcher(x.ToFileOrEchoOptions.Value2, ctxt))
            );
        }

        /// <summary>
        /// Max is a choice whose first branch is a nested node and whose second is an atom, so Kind
        /// decides which helper runs. Min is an optional nested node, prepared independently of
        /// Max.
        /// </summary>
        public virtual IMatcher PrepareMLSessionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLSessions)xP;
            return Factory.CreateTdsMLSessionsMatcher(
                PrepareChoiceTypeMatcher((int)x.Max.Kind, x.Max.Kind == 1 ? PrepareTypeMatcher(x.Max.Value1, ctxt) : PrepareAtomValueMatcher(x.Max.Value2, ctxt)),
                PrepareOptionTypeMatcher(true, x.Min.HasValue ? PrepareTypeMatcher(x.Min.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Same choice shape as Max in PrepareMLSessionsMatcher: Kind 1 prepares Value1 as a nested
        /// node, and any other Kind prepares Value2 as an atom.
        /// </summary>
        public virtual IMatcher PrepareMLSessionsMinMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLSessionsMin)xP;
            return Factory.CreateTdsMLSessionsMinMatcher(
                PrepareChoiceTypeMatcher((int)x.Min.Kind, x.Min.Kind == 1 ? PrepareTypeMatcher(x.Min.Value1, ctxt) : PrepareAtomValueMatcher(x.Min.Value2, ctxt))
            );
        }

        /// <summary>
        /// InitialVariable is matched as an atom. The following concatenations are matched as a
        /// sequence of nested nodes, in their stored order.
        /// </summary>
        public virtual IMatcher PrepareMLSetVariableConcatenationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLSetVariableConcatenation)xP;
            return Factory.CreateTdsMLSetVariableConcatenationMatcher(
                PrepareAtomValueMatcher(x.InitialVariable, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.VariableConcatenations, ctxt)
            );
        }

        public virtual IMatcher PrepareMLSleepMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLSleep)xP;
            return Factory.CreateTdsMLSleepMatcher(
                PrepareTypeMatcher(x.Sleep, ctxt)
            );
        }

        public virtual IMatcher PrepareMLSystemMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLSystem)xP;
            return Factory.CreateTdsMLSystemMatcher(
                PrepareOptionTypeMatcher(false, x.Point.HasValue ? PrepareAtomValueMatcher(x.Point.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// An optional Point atom is followed by the required table reference, which is a nested
        /// node.
        /// </summary>
        public virtual IMatcher PrepareMLTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLTable)xP;
            return Factory.CreateTdsMLTableMatcher(
                PrepareOptionTypeMatcher(false, x.Point.HasValue ? PrepareAtomValueMatcher(x.Point.Value, ctxt) : null),
                PrepareTypeMatcher(x.TableRef, ctxt)
            );
        }

        public virtual IMatcher PrepareMLTableWaitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLTableWait)xP;
            return Factory.CreateTdsMLTableWaitMatcher(
                PrepareTypeMatcher(x.Hours, ctxt)
            );
        }

        public virtual IMatcher PrepareMLTenacityMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLTenacity)xP;
            return Factory.CreateTdsMLTenacityMatcher(
                PrepareTypeMatcher(x.Tenacity, ctxt)
            );
        }

        /// <summary>
        /// Value is matched as an atom, so the text content itself is what gets compared.
        /// </summary>
        public virtual IMatcher PrepareMLTextMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLText)xP;
            return Factory.CreateTdsMLTextMatcher(
                PrepareAtomValueMatcher(x.Value, ctxt)
            );
        }

        /// <summary>
        /// To is an optional atom. FileId is a required choice between a nested node (Kind 1) and
        /// an atom (any other Kind).
        /// </summary>
        public virtual IMatcher PrepareMLToFileMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLToFile)xP;
            return Factory.CreateTdsMLToFileMatcher(
                PrepareOptionTypeMatcher(false, x.To.HasValue ? PrepareAtomValueMatcher(x.To.Value, ctxt) : null),
                PrepareChoiceTypeMatcher((int)x.FileId.Kind, x.FileId.Kind == 1 ? PrepareTypeMatcher(x.FileId.Value1, ctxt) : PrepareAtomValueMatcher(x.FileId.Value2, ctxt))
            );
        }

        /// <summary>
        /// ToFile is required. EchoOptions is an optional nested node, wrapped with the flag true
        /// when present and as null otherwise.
        /// </summary>
        public virtual IMatcher PrepareMLToFileEchoOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLToFileEchoOptions)xP;
            return Factory.CreateTdsMLToFileEchoOptionsMatcher(
                PrepareTypeMatcher(x.ToFile, ctxt),
                PrepareOptionTypeMatcher(true, x.EchoOptions.HasValue ? PrepareTypeMatcher(x.EchoOptions.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Point is required here and Point2 is optional, so only Point2 goes through the option
        /// wrapper. Variable is matched after both.
        /// </summary>
        public virtual IMatcher PrepareMLVariableConcatenationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLVariableConcatenation)xP;
            return Factory.CreateTdsMLVariableConcatenationMatcher(
                PrepareAtomValueMatcher(x.Point, ctxt),
                PrepareOptionTypeMatcher(false, x.Point2.HasValue ? PrepareAtomValueMatcher(x.Point2.Value, ctxt) : null),
                PrepareAtomValueMatcher(x.Variable, ctxt)
            );
        }

        public virtual IMatcher PrepareMLVersionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLVersion)xP;
            return Factory.CreateTdsMLVersionMatcher(
                PrepareOptionTypeMatcher(false, x.Point.HasValue ? PrepareAtomValueMatcher(x.Point.Value, ctxt) : null)
            );
        }

        public virtual IMatcher PrepareMLWorkTablesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsMLWorkTables)xP;
            return Factory.CreateTdsMLWorkTablesMatcher(
                PrepareCompoundSequenceTypeMatcher(x.TablesName, ctxt)
            );
        }

        /// <summary>
        /// Position is a single required nested node.
        /// </summary>
        public virtual IMatcher PreparePositionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsPosition)xP;
            return Factory.CreateTdsPositionMatcher(
                PrepareTypeMatcher(x.Position, ctxt)
            );
        }

        /// <summary>
        /// Star is matched as an atom value.
        /// </summary>
        public virtual IMatcher PrepareStarMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsStar)xP;
            return Factory.CreateTdsStarMatcher(
                PrepareAtomValueMatcher(x.Star, ctxt)
            );
        }

        /// <summary>
        /// Like PrepareDataTypeMatcher, this wraps a single DataType field through
        /// PrepareTypeMatcher, but it calls a different Factory method, so the two node kinds get
        /// separate matchers.
        /// </summary>
        public virtual IMatcher PrepareConcatenationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsConcatenation)xP;
            return Factory.CreateTdsConcatenationMatcher(
                PrepareTypeMatcher(x.DataType, ctxt)
            );
        }

        public virtual IMatcher PrepareDataTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsDataType)xP;
            return Factory.CreateTdsDataTypeMatcher(
                PrepareTypeMatcher(x.DataType, ctxt)
            );
        }

        /// <summary>
        /// DBName and Point are required atoms, and Point2 is an optional atom. A name with no
        /// second Point gives (false, null) as the last argument.
        /// </summary>
        public virtual IMatcher PrepareDBNameDotMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsDBNameDot)xP;
            return Factory.CreateTdsDBNameDotMatcher(
                PrepareAtomValueMatcher(x.DBName, ctxt),
                PrepareAtomValueMatcher(x.Point, ctxt),
                PrepareOptionTypeMatcher(false, x.Point2.HasValue ? PrepareAtomValueMatcher(x.Point2.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// The list field is named Literal but is a sequence of nested nodes, handed whole to
        /// PrepareCompoundSequenceTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareExpressionListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsExpressionList)xP;
            return Factory.CreateTdsExpressionListMatcher(
                PrepareCompoundSequenceTypeMatcher(x.Literal, ctxt)
            );
        }

        /// <summary>
        /// Thru is a choice whose two branches are both nested nodes. Only the branch chosen by
        /// Kind is prepared.
        /// </summary>
        public virtual IMatcher PrepareIgnoreMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsIgnore)xP;
            return Factory.CreateTdsIgnoreMatcher(
                PrepareChoiceTypeMatcher((int)x.Thru.Kind, x.Thru.Kind == 1 ? PrepareTypeMatcher(x.Thru.Value1, ctxt) : PrepareTypeMatcher(x.Thru.Value2, ctxt))
            );
        }

        public virtual IMatcher PrepareLiteralHeadingArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsLiteralHeadingArgument)xP;
            return Factory.CreateTdsLiteralHeadingArgumentMatcher(
                PrepareAtomValueMatcher(x.Literal, ctxt)
            );
        }

        /// <summary>
        /// The name list is passed whole to PrepareCompoundSequenceTypeMatcher, which keeps the
        /// element order.
        /// </summary>
        public virtual IMatcher PrepareNameSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsNameSequence)xP;
            return Factory.CreateTdsNameSequenceMatcher(
                PrepareCompoundSequenceTypeMatcher(x.NameSequence, ctxt)
            );
        }

        public virtual IMatcher PrepareOnOffArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsOnOffArgument)xP;
            return Factory.CreateTdsOnOffArgumentMatcher(
                PrepareAtomValueMatcher(x.OnOff, ctxt)
            );
        }

        /// <summary>
        /// Names goes to PrepareCompoundSequenceTypeMatcher, just as in PrepareNameSequenceMatcher,
        /// but each node kind gets its own Factory method.
        /// </summary>
        public virtual IMatcher PrepareParenthesizedNameSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsParenthesizedNameSequence)xP;
            return Factory.CreateTdsParenthesizedNameSequenceMatcher(
                PrepareCompoundSequenceTypeMatcher(x.Names, ctxt)
            );
        }

        /// <summary>
        /// Parts goes through PrepareSequenceTypeMatcher, the only field in these methods that
        /// does. Every other list field uses PrepareCompoundSequenceTypeMatcher.
        /// </summary>
        public virtual IMatcher PreparePathMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsPath)xP;
            return Factory.CreateTdsPathMatcher(
                PrepareSequenceTypeMatcher(x.Parts, ctxt)
            );
        }

        /// <summary>
        /// Point is an optional atom before the required FileId, and Ignore is an optional nested
        /// node after it. Ignore is prepared only when present.
        /// </summary>
        public virtual IMatcher PrepareRunWithIgnoreMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsRunWithIgnore)xP;
            return Factory.CreateTdsRunWithIgnoreMatcher(
                PrepareOptionTypeMatcher(false, x.Point.HasValue ? PrepareAtomValueMatcher(x.Point.Value, ctxt) : null),
                PrepareTypeMatcher(x.FileId, ctxt),
                PrepareOptionTypeMatcher(true, x.Ignore.HasValue ? PrepareTypeMatcher(x.Ignore.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// The optional database qualifier comes before the required table name. A bare table name
        /// gives (true, null) followed by the name matcher.
        /// </summary>
        public virtual IMatcher PrepareTableNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsTableName)xP;
            return Factory.CreateTdsTableNameMatcher(
                PrepareOptionTypeMatcher(true, x.DBName.HasValue ? PrepareTypeMatcher(x.DBName.Value, ctxt) : null),
                PrepareAtomValueMatcher(x.TableName, ctxt)
            );
        }

        /// <summary>
        /// The identifier value is a list of nested nodes, passed whole to the sequence helper.
        /// </summary>
        public virtual IMatcher PrepareTdpidMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (TdsTdpid)xP;
            return Factory.CreateTdsTdpidMatcher(
                PrepareCompoundSequenceTypeMatcher(x.TdPidValue, ctxt)
            );
        }
    }

}
