/*
 * Turns parsed script nodes into matcher objects. Each Prepare…Matcher method receives a compound
 * node, casts it to its concrete Tds node type, builds one sub-matcher per child field and passes
 * them to the matching Create method on Factory. Child compounds go through PrepareTypeMatcher,
 * atom tokens through PrepareAtomValueMatcher, lists through PrepareCompoundSequenceTypeMatcher,
 * optional fields through PrepareOptionTypeMatcher and two-way alternatives through
 * PrepareChoiceTypeMatcher, so nested nodes give a matcher tree that mirrors the node tree. The
 * same ctxt is handed unchanged to every helper call. Every method is virtual, so a subclass can
 * replace how any single node kind is prepared.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Mode is a two-way choice: Kind 1 prepares Value1 as an atom, and any other Kind prepares
        /// Value2 as a compound. Only the selected arm is prepared, because the conditional
        /// operator evaluates just one side. The Kind, converted to int, is passed to
        /// PrepareChoiceTypeMatcher along with that matcher. For example, Kind 2 gives the choice
        /// helper the value 2 plus the matcher built from Value2.
        /// </summary>
        public virtual IMatcher PrepareFLNotifyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The explicit cast throws InvalidCastException if a node of another type reaches this
            // method, so the caller has to route nodes by type before calling; every method below
            // starts with the same kind of cast.
            TdsFLNotify xpFLNotify = (TdsFLNotify)xP;
            return Factory.CreateTdsFLNotifyMatcher(
    PrepareChoiceTypeMatcher((int)xpFLNotify.Mode.Kind, xpFLNotify.Mode.Kind == 1 ? PrepareAtomValueMatcher((Atom)xpFLNotify.Mode.Value1, ctxt) : PrepareTypeMatcher((ICompound)xpFLNotify.Mode.Value2, ctxt)));
        }

        /// <summary>
        /// The keyword atom matcher is built before the exit-or-message choice, since C# evaluates
        /// arguments left to right, so sub-matchers are always prepared in the node's field order.
        /// Both arms of ExitOrMsg are compounds, so they are prepared the same way and only the
        /// Kind value tells them apart.
        /// </summary>
        public virtual IMatcher PrepareFLNotifyHighOrMediumMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsFLNotifyHighOrMedium xpFLNotifyHighOrMedium = (TdsFLNotifyHighOrMedium)xP;
            return Factory.CreateTdsFLNotifyHighOrMediumMatcher(
    PrepareAtomValueMatcher((Atom)xpFLNotifyHighOrMedium.HighOrMediumKeyword, ctxt),
    PrepareChoiceTypeMatcher((int)xpFLNotifyHighOrMedium.ExitOrMsg.Kind, xpFLNotifyHighOrMedium.ExitOrMsg.Kind == 1 ? PrepareTypeMatcher((ICompound)xpFLNotifyHighOrMedium.ExitOrMsg.Value1, ctxt) : PrepareTypeMatcher((ICompound)xpFLNotifyHighOrMedium.ExitOrMsg.Value2, ctxt)));
        }

        /// <summary>
        /// Same choice layout as the high-or-medium form without the keyword: Kind 1 takes Value1
        /// and every other Kind takes Value2, both prepared as compounds.
        /// </summary>
        public virtual IMatcher PrepareFLNotifyLowMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsFLNotifyLow xpFLNotifyLow = (TdsFLNotifyLow)xP;
            return Factory.CreateTdsFLNotifyLowMatcher(
    PrepareChoiceTypeMatcher((int)xpFLNotifyLow.ExitOrMsgOrQueque.Kind, xpFLNotifyLow.ExitOrMsgOrQueque.Kind == 1 ? PrepareTypeMatcher((ICompound)xpFLNotifyLow.ExitOrMsgOrQueque.Value1, ctxt) : PrepareTypeMatcher((ICompound)xpFLNotifyLow.ExitOrMsgOrQueque.Value2, ctxt)));
        }

        /// <summary>
        /// Stats is cast to ISequence&lt;ICompound&gt;, which throws if the field holds any other
        /// kind of sequence; nothing here checks for an empty sequence, so an empty one still goes
        /// to the sequence helper.
        /// </summary>
        public virtual IMatcher PrepareFloadUnitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsFloadUnit xpFloadUnit = (TdsFloadUnit)xP;
            return Factory.CreateTdsFloadUnitMatcher(
    PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xpFloadUnit.Stats, ctxt));
        }

        /// <summary>
        /// The cast is the only use of the node: it rejects a wrong node type before the
        /// argument-less factory call, so the resulting matcher cannot depend on anything inside
        /// the node.
        /// </summary>
        public virtual IMatcher PrepareFLOsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsFLOs xpFLOs = (TdsFLOs)xP;
            return Factory.CreateTdsFLOsMatcher();
        }

        /// <summary>
        /// Value is optional: when HasValue is false, no child preparation runs and
        /// PrepareOptionTypeMatcher receives null in place of a matcher. Throughout this file the
        /// first argument is true exactly where the inner value is a compound prepared by
        /// PrepareTypeMatcher, and false exactly where it is an atom prepared by
        /// PrepareAtomValueMatcher.
        /// </summary>
        public virtual IMatcher PrepareFLQueueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsFLQueue xpFLQueue = (TdsFLQueue)xP;
            return Factory.CreateTdsFLQueueMatcher(
    PrepareOptionTypeMatcher(true, xpFLQueue.Value.HasValue ? PrepareTypeMatcher((ICompound)xpFLQueue.Value.Value, ctxt) : null));
        }

        /// <summary>
        /// The two bounds are optional and independent, so four shapes are possible. For instance,
        /// a statement with only StarRecordNumber set yields a prepared first option and a second
        /// option whose inner matcher is null.
        /// </summary>
        public virtual IMatcher PrepareFLRecordStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsFLRecordStatement xpFLRecordStatement = (TdsFLRecordStatement)xP;
            return Factory.CreateTdsFLRecordStatementMatcher(
    PrepareOptionTypeMatcher(true, xpFLRecordStatement.StarRecordNumber.HasValue ? PrepareTypeMatcher((ICompound)xpFLRecordStatement.StarRecordNumber.Value, ctxt) : null),
    PrepareOptionTypeMatcher(true, xpFLRecordStatement.EndRecord.HasValue ? PrepareTypeMatcher((ICompound)xpFLRecordStatement.EndRecord.Value, ctxt) : null));
        }

        /// <summary>
        /// EndRecordNumber is required, unlike EndRecord in the record statement, so it is prepared
        /// unconditionally and a non-compound value makes the cast throw.
        /// </summary>
        public virtual IMatcher PrepareFLRecordThruEndNumberMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsFLRecordThruEndNumber xpFLRecordThruEndNumber = (TdsFLRecordThruEndNumber)xP;
            return Factory.CreateTdsFLRecordThruEndNumberMatcher(
    PrepareTypeMatcher((ICompound)xpFLRecordThruEndNumber.EndRecordNumber, ctxt));
        }

        /// <summary>
        /// Point and File are optional atoms and get the false flag; FileId is required and is
        /// always prepared as a compound, after both options.
        /// </summary>
        public virtual IMatcher PrepareFLRunMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsFLRun xpFLRun = (TdsFLRun)xP;
            return Factory.CreateTdsFLRunMatcher(
    PrepareOptionTypeMatcher(false, xpFLRun.Point.HasValue ? PrepareAtomValueMatcher((Atom)xpFLRun.Point.Value, ctxt) : null),
    PrepareOptionTypeMatcher(false, xpFLRun.File.HasValue ? PrepareAtomValueMatcher((Atom)xpFLRun.File.Value, ctxt) : null),
    PrepareTypeMatcher((ICompound)xpFLRun.FileId, ctxt));
        }

        /// <summary>
        /// The arms of Max are the reverse of FLNotify's Mode: Kind 1 selects a compound in Value1,
        /// and any other Kind selects an atom in Value2. The helper therefore has to be chosen per
        /// field, not by arm position. Min is an optional compound and gets the true flag.
        /// </summary>
        public virtual IMatcher PrepareFLSessionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsFLSessions xpFLSessions = (TdsFLSessions)xP;
            return Factory.CreateTdsFLSessionsMatcher(
    PrepareChoiceTypeMatcher((int)xpFLSessions.Max.Kind, xpFLSessions.Max.Kind == 1 ? PrepareTypeMatcher((ICompound)xpFLSessions.Max.Value1, ctxt) : PrepareAtomValueMatcher((Atom)xpFLSessions.Max.Value2, ctxt)),
    PrepareOptionTypeMatcher(true, xpFLSessions.Min.HasValue ? PrepareTypeMatcher((ICompound)xpFLSessions.Min.Value, ctxt) : null));
        }

        /// <summary>
        /// Here Min is a required choice with the same compound-then-atom arm layout as Max in
        /// FLSessions, not the optional compound Min used there.
        /// </summary>
        public virtual IMatcher PrepareFLSessionsMinMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsFLSessionsMin xpFLSessionsMin = (TdsFLSessionsMin)xP;
            return Factory.CreateTdsFLSessionsMinMatcher(
    PrepareChoiceTypeMatcher((int)xpFLSessionsMin.Min.Kind, xpFLSessionsMin.Min.Kind == 1 ? PrepareTypeMatcher((ICompound)xpFLSessionsMin.Min.Value1, ctxt) : PrepareAtomValueMatcher((Atom)xpFLSessionsMin.Min.Value2, ctxt)));
        }

        /// <summary>
        /// CharacterSet is a single required compound with no option or choice wrapper.
        /// </summary>
        public virtual IMatcher PrepareFLSetSessionCharsetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsFLSetSessionCharset xpFLSetSessionCharset = (TdsFLSetSessionCharset)xP;
            return Factory.CreateTdsFLSetSessionCharsetMatcher(
    PrepareTypeMatcher((ICompound)xpFLSetSessionCharset.CharacterSet, ctxt));
        }

        /// <summary>
        /// Like FLOs, the node has no fields to match, so only its type, enforced by the cast,
        /// matters.
        /// </summary>
        public virtual IMatcher PrepareFLShowStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsFLShowStatement xpFLShowStatement = (TdsFLShowStatement)xP;
            return Factory.CreateTdsFLShowStatementMatcher();
        }

        /// <summary>
        /// VersionKeyword is an optional atom; when it is absent, the option helper receives null
        /// and the factory still gets exactly one argument.
        /// </summary>
        public virtual IMatcher PrepareFLShowVersionStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsFLShowVersionStatement xpFLShowVersionStatement = (TdsFLShowVersionStatement)xP;
            return Factory.CreateTdsFLShowVersionStatementMatcher(
    PrepareOptionTypeMatcher(false, xpFLShowVersionStatement.VersionKeyword.HasValue ? PrepareAtomValueMatcher((Atom)xpFLShowVersionStatement.VersionKeyword.Value, ctxt) : null));
        }

        /// <summary>
        /// Sleep and, in the next method, Tenacity are each a single required compound passed
        /// straight to PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareFLSleepMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsFLSleep xpFLSleep = (TdsFLSleep)xP;
            return Factory.CreateTdsFLSleepMatcher(PrepareTypeMatcher((ICompound)xpFLSleep.Sleep, ctxt));
        }

        public virtual IMatcher PrepareFLTenacityMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsFLTenacity xpFLTenacity = (TdsFLTenacity)xP;
            return Factory.CreateTdsFLTenacityMatcher(PrepareTypeMatcher((ICompound)xpFLTenacity.Tenacity, ctxt));
        }

        /// <summary>
        /// Value is cast to Atom and goes to PrepareAtomValueMatcher rather than
        /// PrepareTypeMatcher, so it must hold an atom, not a compound.
        /// </summary>
        public virtual IMatcher PrepareFLTextMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsFLText xpFLText = (TdsFLText)xP;
            return Factory.CreateTdsFLTextMatcher(
    PrepareAtomValueMatcher((Atom)xpFLText.Value, ctxt));
        }

        /// <summary>
        /// Else is required and always prepared; Statements is optional, so an else with no
        /// statements gives a null inner matcher in the second argument.
        /// </summary>
        public virtual IMatcher PrepareMLElseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLElse xpMLElse = (TdsMLElse)xP;
            return Factory.CreateTdsMLElseMatcher(
    PrepareTypeMatcher((ICompound)xpMLElse.Else, ctxt),
    PrepareOptionTypeMatcher(true, xpMLElse.Statements.HasValue ? PrepareTypeMatcher((ICompound)xpMLElse.Statements.Value, ctxt) : null));
        }

        /// <summary>
        /// The only field is an optional Point atom, so an else command without it yields a matcher
        /// built from a null-inner option. The end-if command below has the same layout.
        /// </summary>
        public virtual IMatcher PrepareMLElseCommandMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLElseCommand xpMLElseCommand = (TdsMLElseCommand)xP;
            return Factory.CreateTdsMLElseCommandMatcher(
    PrepareOptionTypeMatcher(false, xpMLElseCommand.Point.HasValue ? PrepareAtomValueMatcher((Atom)xpMLElseCommand.Point.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareMLEndIfCommandMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLEndIfCommand xpMLEndIfCommand = (TdsMLEndIfCommand)xP;
            return Factory.CreateTdsMLEndIfCommandMatcher(
    PrepareOptionTypeMatcher(false, xpMLEndIfCommand.Point.HasValue ? PrepareAtomValueMatcher((Atom)xpMLEndIfCommand.Point.Value, ctxt) : null));
        }

        /// <summary>
        /// The four parts are prepared in order: the if command, the statement list, an optional
        /// else and a required end-if. Statements is a sequence, not an option, so an if with no
        /// statements still passes through the sequence helper.
        /// </summary>
        public virtual IMatcher PrepareMLIfMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLIf xpMLIf = (TdsMLIf)xP;
            return Factory.CreateTdsMLIfMatcher(
    PrepareTypeMatcher((ICompound)xpMLIf.IfCommand, ctxt),
    PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xpMLIf.Statements, ctxt),
    PrepareOptionTypeMatcher(true, xpMLIf.Else.HasValue ? PrepareTypeMatcher((ICompound)xpMLIf.Else.Value, ctxt) : null),
    PrepareTypeMatcher((ICompound)xpMLIf.EndIf, ctxt));
        }

        /// <summary>
        /// Point and Then are optional atoms on either side of the required ConditionalExpression.
        /// For example, a command with Then but no Point gives a null-inner first option, the
        /// expression matcher, then a prepared third option.
        /// </summary>
        public virtual IMatcher PrepareMLIfCommandMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLIfCommand xpMLIfCommand = (TdsMLIfCommand)xP;
            return Factory.CreateTdsMLIfCommandMatcher(
    PrepareOptionTypeMatcher(false, xpMLIfCommand.Point.HasValue ? PrepareAtomValueMatcher((Atom)xpMLIfCommand.Point.Value, ctxt) : null),
    PrepareTypeMatcher((ICompound)xpMLIfCommand.ConditionalExpression, ctxt),
    PrepareOptionTypeMatcher(false, xpMLIfCommand.Then.HasValue ? PrepareAtomValueMatcher((Atom)xpMLIfCommand.Then.Value, ctxt) : null));
        }

        /// <summary>
        /// The node wraps a single sequence, so its matcher receives exactly one sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareMLStatementSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLStatementSequence xpMLStatementSequence = (TdsMLStatementSequence)xP;
            return Factory.CreateTdsMLStatementSequenceMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xpMLStatementSequence.StatementSequence, ctxt));
        }

        /// <summary>
        /// Point and From are optional atoms, and Variables is a sequence of compounds.
        /// FileOrEnvironment is a two-way choice whose arms are both compounds: Kind 1 takes Value1
        /// and any other Kind takes Value2.
        /// </summary>
        public virtual IMatcher PrepareMLAcceptMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLAccept xpMLAccept = (TdsMLAccept)xP;
            return Factory.CreateTdsMLAcceptMatcher(
    PrepareOptionTypeMatcher(false, xpMLAccept.Point.HasValue ? PrepareAtomValueMatcher((Atom)xpMLAccept.Point.Value, ctxt) : null),
    PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xpMLAccept.Variables, ctxt),
    PrepareOptionTypeMatcher(false, xpMLAccept.From.HasValue ? PrepareAtomValueMatcher((Atom)xpMLAccept.From.Value, ctxt) : null),
    PrepareChoiceTypeMatcher((int)xpMLAccept.FileOrEnvironment.Kind, xpMLAccept.FileOrEnvironment.Kind == 1 ? PrepareTypeMatcher((ICompound)xpMLAccept.FileOrEnvironment.Value1, ctxt) : PrepareTypeMatcher((ICompound)xpMLAccept.FileOrEnvironment.Value2, ctxt)));
        }

        /// <summary>
        /// All three fields are required atoms, with no option wrappers, so each must hold an Atom
        /// or its cast throws.
        /// </summary>
        public virtual IMatcher PrepareMLAcceptEnvironmentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLAcceptEnvironment xpMLAcceptEnvironment = (TdsMLAcceptEnvironment)xP;
            return Factory.CreateTdsMLAcceptEnvironmentMatcher(
    PrepareAtomValueMatcher((Atom)xpMLAcceptEnvironment.Environment, ctxt),
    PrepareAtomValueMatcher((Atom)xpMLAcceptEnvironment.Variable, ctxt),
    PrepareAtomValueMatcher((Atom)xpMLAcceptEnvironment.VariableName, ctxt));
        }

        /// <summary>
        /// FileId is a required compound; Ignore is an optional compound and gets the true flag.
        /// </summary>
        public virtual IMatcher PrepareMLAcceptFileMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLAcceptFile xpMLAcceptFile = (TdsMLAcceptFile)xP;
            return Factory.CreateTdsMLAcceptFileMatcher(
    PrepareTypeMatcher((ICompound)xpMLAcceptFile.FileId, ctxt),
    PrepareOptionTypeMatcher(true, xpMLAcceptFile.Ignore.HasValue ? PrepareTypeMatcher((ICompound)xpMLAcceptFile.Ignore.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareMLAmpCheckMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLAmpCheck xpMLAmpCheck = (TdsMLAmpCheck)xP;
            return Factory.CreateTdsMLAmpCheckMatcher(
    PrepareAtomValueMatcher((Atom)xpMLAmpCheck.AmpcheckKeyword, ctxt));
        }

        /// <summary>
        /// Name is a required atom; InitString is an optional compound and gets the true flag.
        /// </summary>
        public virtual IMatcher PrepareMLAxsmodMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLAxsmod xpMLAxsmod = (TdsMLAxsmod)xP;
            return Factory.CreateTdsMLAxsmodMatcher(
    PrepareAtomValueMatcher((Atom)xpMLAxsmod.Name, ctxt),
    PrepareOptionTypeMatcher(true, xpMLAxsmod.InitString.HasValue ? PrepareTypeMatcher((ICompound)xpMLAxsmod.InitString.Value, ctxt) : null));
        }

        /// <summary>
        /// Point is an optional atom, TableName is a required compound, and BeginOption is a single
        /// optional compound.
        /// </summary>
        public virtual IMatcher PrepareMLBeginDeleteMLoadMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLBeginDeleteMLoad xpMLBeginDeleteMLoad = (TdsMLBeginDeleteMLoad)xP;
            return Factory.CreateTdsMLBeginDeleteMLoadMatcher(
    PrepareOptionTypeMatcher(false, xpMLBeginDeleteMLoad.Point.HasValue ? PrepareAtomValueMatcher((Atom)xpMLBeginDeleteMLoad.Point.Value, ctxt) : null),
    PrepareTypeMatcher((ICompound)xpMLBeginDeleteMLoad.TableName, ctxt),
    PrepareOptionTypeMatcher(true, xpMLBeginDeleteMLoad.BeginOption.HasValue ? PrepareTypeMatcher((ICompound)xpMLBeginDeleteMLoad.BeginOption.Value, ctxt) : null));
        }

        /// <summary>
        /// The three leading optional atoms are prepared in the order Point, Import, NoDrop. After
        /// them come two sequences. Here BeginOption is a sequence of compounds, unlike the single
        /// optional BeginOption of the delete form, so each node's field needs its own helper.
        /// </summary>
        public virtual IMatcher PrepareMLBeginMLoadMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLBeginMLoad xpMLBeginMLoad = (TdsMLBeginMLoad)xP;
            return Factory.CreateTdsMLBeginMLoadMatcher(
    PrepareOptionTypeMatcher(false, xpMLBeginMLoad.Point.HasValue ? PrepareAtomValueMatcher((Atom)xpMLBeginMLoad.Point.Value, ctxt) : null),
    PrepareOptionTypeMatcher(false, xpMLBeginMLoad.Import.HasValue ? PrepareAtomValueMatcher((Atom)xpMLBeginMLoad.Import.Value, ctxt) : null),
    PrepareOptionTypeMatcher(false, xpMLBeginMLoad.NoDrop.HasValue ? PrepareAtomValueMatcher((Atom)xpMLBeginMLoad.NoDrop.Value, ctxt) : null),
    PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xpMLBeginMLoad.TableNames, ctxt),
    PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xpMLBeginMLoad.BeginOption, ctxt));
        }

        /// <summary>
        /// Rate and, in the next method, Value are single required compounds.
        /// </summary>
        public virtual IMatcher PrepareMLCheckpointMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLCheckpoint xpMLCheckpoint = (TdsMLCheckpoint)xP;
            return Factory.CreateTdsMLCheckpointMatcher(
    PrepareTypeMatcher((ICompound)xpMLCheckpoint.Rate, ctxt));
        }

        public virtual IMatcher PrepareMLDataEncryptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLDataEncryption xpMLDataEncryption = (TdsMLDataEncryption)xP;
            return Factory.CreateTdsMLDataEncryptionMatcher(
    PrepareTypeMatcher((ICompound)xpMLDataEncryption.Value, ctxt));
        }

        /// <summary>
        /// IntegerDateOrAnsidate is one atom, not a choice, so it goes straight to
        /// PrepareAtomValueMatcher after the optional Point.
        /// </summary>
        public virtual IMatcher PrepareMLDateFormMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLDateForm xpMLDateForm = (TdsMLDateForm)xP;
            return Factory.CreateTdsMLDateFormMatcher(
    PrepareOptionTypeMatcher(false, xpMLDateForm.Point.HasValue ? PrepareAtomValueMatcher((Atom)xpMLDateForm.Point.Value, ctxt) : null),
    PrepareAtomValueMatcher((Atom)xpMLDateForm.IntegerDateOrAnsidate, ctxt));
        }

        /// <summary>
        /// The order is an optional Point atom, the required Text atom, an optional To atom and
        /// then the required FileId compound.
        /// </summary>
        public virtual IMatcher PrepareMLDisplayMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLDisplay xpMLDisplay = (TdsMLDisplay)xP;
            return Factory.CreateTdsMLDisplayMatcher(
    PrepareOptionTypeMatcher(false, xpMLDisplay.Point.HasValue ? PrepareAtomValueMatcher((Atom)xpMLDisplay.Point.Value, ctxt) : null),
    PrepareAtomValueMatcher((Atom)xpMLDisplay.Text, ctxt),
    PrepareOptionTypeMatcher(false, xpMLDisplay.To.HasValue ? PrepareAtomValueMatcher((Atom)xpMLDisplay.To.Value, ctxt) : null),
    PrepareTypeMatcher((ICompound)xpMLDisplay.FileId, ctxt));
        }

        /// <summary>
        /// LabelName is a required atom. The insert and mark-ignore clauses are optional compounds
        /// and may appear independently of each other.
        /// </summary>
        public virtual IMatcher PrepareMLDmlLabelMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLDmlLabel xpMLDmlLabel = (TdsMLDmlLabel)xP;
            return Factory.CreateTdsMLDmlLabelMatcher(
    PrepareOptionTypeMatcher(false, xpMLDmlLabel.Point.HasValue ? PrepareAtomValueMatcher((Atom)xpMLDmlLabel.Point.Value, ctxt) : null),
    PrepareAtomValueMatcher((Atom)xpMLDmlLabel.LabelName, ctxt),
    PrepareOptionTypeMatcher(true, xpMLDmlLabel.DoInsertClause.HasValue ? PrepareTypeMatcher((ICompound)xpMLDmlLabel.DoInsertClause.Value, ctxt) : null),
    PrepareOptionTypeMatcher(true, xpMLDmlLabel.MarkIgnoreClause.HasValue ? PrepareTypeMatcher((ICompound)xpMLDmlLabel.MarkIgnoreClause.Value, ctxt) : null));
        }

        /// <summary>
        /// Both fields are optional atoms, so a bare clause yields two options whose inner matchers
        /// are null.
        /// </summary>
        public virtual IMatcher PrepareMLDmlLabelDoInsertMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLDmlLabelDoInsert xpMLDmlLabelDoInsert = (TdsMLDmlLabelDoInsert)xP;
            return Factory.CreateTdsMLDmlLabelDoInsertMatcher(
    PrepareOptionTypeMatcher(false, xpMLDmlLabelDoInsert.Missing.HasValue ? PrepareAtomValueMatcher((Atom)xpMLDmlLabelDoInsert.Missing.Value, ctxt) : null),
    PrepareOptionTypeMatcher(false, xpMLDmlLabelDoInsert.Update.HasValue ? PrepareAtomValueMatcher((Atom)xpMLDmlLabelDoInsert.Update.Value, ctxt) : null));
        }

        /// <summary>
        /// The keyword atom comes first. DuplicateMissing is a choice whose arms are both
        /// compounds, so only Kind separates them.
        /// </summary>
        public virtual IMatcher PrepareMLDmlLabelMarkIgnoreMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLDmlLabelMarkIgnore xpMLDmlLabelMarkIgnore = (TdsMLDmlLabelMarkIgnore)xP;
            return Factory.CreateTdsMLDmlLabelMarkIgnoreMatcher(
    PrepareAtomValueMatcher((Atom)xpMLDmlLabelMarkIgnore.MarkIgnoreKeyword, ctxt),
    PrepareChoiceTypeMatcher((int)xpMLDmlLabelMarkIgnore.DuplicateMissing.Kind, xpMLDmlLabelMarkIgnore.DuplicateMissing.Kind == 1 ? PrepareTypeMatcher((ICompound)xpMLDmlLabelMarkIgnore.DuplicateMissing.Value1, ctxt) : PrepareTypeMatcher((ICompound)xpMLDmlLabelMarkIgnore.DuplicateMissing.Value2, ctxt)));
        }

        /// <summary>
        /// UpdateDelete is the only field and is an optional atom.
        /// </summary>
        public virtual IMatcher PrepareMLDmlLabelMissingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLDmlLabelMissing xpMLDmlLabelMissing = (TdsMLDmlLabelMissing)xP;
            return Factory.CreateTdsMLDmlLabelMissingMatcher(
    PrepareOptionTypeMatcher(false, xpMLDmlLabelMissing.UpdateDelete.HasValue ? PrepareAtomValueMatcher((Atom)xpMLDmlLabelMissing.UpdateDelete.Value, ctxt) : null));
        }

        /// <summary>
        /// With is an optional atom. In ToFileOrOff, Kind 1 selects a compound in Value1 and any
        /// other Kind selects an atom in Value2, the same layout as FLSessions' Max.
        /// </summary>
        public virtual IMatcher PrepareMLEchoOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLEchoOptions xpMLEchoOptions = (TdsMLEchoOptions)xP;
            return Factory.CreateTdsMLEchoOptionsMatcher(
    PrepareOptionTypeMatcher(false, xpMLEchoOptions.With.HasValue ? PrepareAtomValueMatcher((Atom)xpMLEchoOptions.With.Value, ctxt) : null),
    PrepareChoiceTypeMatcher((int)xpMLEchoOptions.ToFileOrOff.Kind, xpMLEchoOptions.ToFileOrOff.Kind == 1 ? PrepareTypeMatcher((ICompound)xpMLEchoOptions.ToFileOrOff.Value1, ctxt) : PrepareAtomValueMatcher((Atom)xpMLEchoOptions.ToFileOrOff.Value2, ctxt)));
        }

        /// <summary>
        /// The only field is an optional Point atom; the end-of-command node below has the same
        /// layout.
        /// </summary>
        public virtual IMatcher PrepareMLEndMloadMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLEndMload xpMLEndMload = (TdsMLEndMload)xP;
            return Factory.CreateTdsMLEndMloadMatcher(
    PrepareOptionTypeMatcher(false, xpMLEndMload.Point.HasValue ? PrepareAtomValueMatcher((Atom)xpMLEndMload.Point.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareMLEocMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLEoc xpMLEoc = (TdsMLEoc)xP;
            return Factory.CreateTdsMLEocMatcher(
    PrepareOptionTypeMatcher(false, xpMLEoc.Point.HasValue ? PrepareAtomValueMatcher((Atom)xpMLEoc.Point.Value, ctxt) : null));
        }

        /// <summary>
        /// ErrCount is required and always prepared. ErrPercent is an optional compound, so a limit
        /// given only as a count gives a null inner matcher in the second argument.
        /// </summary>
        public virtual IMatcher PrepareMLErrLimitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLErrLimit xpMLErrLimit = (TdsMLErrLimit)xP;
            return Factory.CreateTdsMLErrLimitMatcher(
    PrepareTypeMatcher((ICompound)xpMLErrLimit.ErrCount, ctxt),
    PrepareOptionTypeMatcher(true, xpMLErrLimit.ErrPercent.HasValue ? PrepareTypeMatcher((ICompound)xpMLErrLimit.ErrPercent.Value, ctxt) : null));
        }

        /// <summary>
        /// TablesNames is a sequence of compounds prepared as a whole by the sequence helper.
        /// </summary>
        public virtual IMatcher PrepareMLErrorTablesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLErrorTables xpMLErrorTables = (TdsMLErrorTables)xP;
            return Factory.CreateTdsMLErrorTablesMatcher(
    PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xpMLErrorTables.TablesNames, ctxt));
        }

        /// <summary>
        /// Both table names are required compounds, prepared in the fixed order TableName01 then
        /// TableName02.
        /// </summary>
        public virtual IMatcher PrepareMLErrorTablesNamesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLErrorTablesNames xpMLErrorTablesNames = (TdsMLErrorTablesNames)xP;
            return Factory.CreateTdsMLErrorTablesNamesMatcher(
    PrepareTypeMatcher((ICompound)xpMLErrorTablesNames.TableName01, ctxt),
    PrepareTypeMatcher((ICompound)xpMLErrorTablesNames.TableName02, ctxt));
        }

        /// <summary>
        /// The keyword and name are required atoms. Text is an optional compound, prepared only
        /// when present and passed with the true flag.
        /// </summary>
        public virtual IMatcher PrepareMLExitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TdsMLExit xpMLExit = (TdsMLExit)xP;
            return Factory.CreateTdsMLExitMatcher(
    PrepareAtomValueMatcher((Atom)xpMLExit.ExitKeyword, ctxt),
    PrepareAtomValueMatcher((Atom)xpMLExit.Name, ctxt),
    PrepareOptionTypeMatcher(true, xpMLExit.Text.HasValue ? PrepareTypeMatcher((ICompound)xpMLExit.Text.Value, ctxt) : null));
        }
    }
}
