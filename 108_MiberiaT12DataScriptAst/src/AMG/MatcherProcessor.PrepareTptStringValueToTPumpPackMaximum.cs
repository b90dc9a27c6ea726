/*
 * Builds matcher objects for one group of syntax-tree node kinds, with one virtual method per kind
 * that turns a node into an IMatcher through this.Factory. Each method casts the incoming
 * ICompound to its concrete node type, prepares a child matcher for each field, and passes those
 * children to the matching Factory create method. Child preparation goes through shared helpers:
 * PrepareTypeMatcher for compound children, PrepareAtomValueMatcher for atom values,
 * PrepareOptionTypeMatcher for optional fields, PrepareChoiceTypeMatcher for two-way alternatives,
 * and two sequence helpers for lists. The same IPrepareContext is passed into every child call, so
 * the matcher built for a node is assembled from matchers built for its children.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// The direct cast throws InvalidCastException for a node of any other type before any
        /// child is prepared. C# evaluates arguments left to right, so the Concatenation atom is
        /// prepared before ValueExpression, and the factory receives them in that order.
        /// </summary>
        public virtual IMatcher PrepareTptStringValueExprConcatenationMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTptStringValueExprConcatenation)xP;
            return this.Factory.CreateTdsTptStringValueExprConcatenationMatcher(this.PrepareAtomValueMatcher(_xP.Concatenation, ctxt), this.PrepareTypeMatcher(_xP.ValueExpression, ctxt));
        }

        /// <summary>
        /// An optional field becomes PrepareOptionTypeMatcher(flag, child), where child is the
        /// prepared matcher when HasValue is set and null when it is not. Here an absent
        /// Concatenation gives PrepareOptionTypeMatcher(true, null). In this file the flag is true
        /// with every optional child prepared through PrepareTypeMatcher and false with every
        /// optional atom.
        /// </summary>
        public virtual IMatcher PrepareTptStringValueExpressionMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTptStringValueExpression)xP;
            return this.Factory.CreateTdsTptStringValueExpressionMatcher(this.PrepareTypeMatcher(_xP.Expr, ctxt), this.PrepareOptionTypeMatcher(true, _xP.Concatenation.HasValue ? this.PrepareTypeMatcher(_xP.Concatenation.Value, ctxt) : null));
        }

        /// <summary>
        /// The atom comes second here, after the compound, unlike the concatenation method above.
        /// The argument order has to match the factory's parameter order for each node kind.
        /// </summary>
        public virtual IMatcher PrepareTptStringValueExprWithSignMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTptStringValueExprWithSign)xP;
            return this.Factory.CreateTdsTptStringValueExprWithSignMatcher(this.PrepareTypeMatcher(_xP.StringValueExpr, ctxt), this.PrepareAtomValueMatcher(_xP.Operator, ctxt));
        }

        /// <summary>
        /// The single Applyqueryspec child is prepared with the same context and wrapped directly
        /// by the factory.
        /// </summary>
        public virtual IMatcher PrepareTptUnionAllMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTptUnionAll)xP;
            return this.Factory.CreateTdsTptUnionAllMatcher(this.PrepareTypeMatcher(_xP.Applyqueryspec, ctxt));
        }

        /// <summary>
        /// Stats is a list of compound children, so it goes through
        /// PrepareCompoundSequenceTypeMatcher rather than PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareTptUnitMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTptUnit)xP;
            return this.Factory.CreateTdsTptUnitMatcher(this.PrepareCompoundSequenceTypeMatcher(_xP.Stats, ctxt));
        }

        /// <summary>
        /// The node has no fields that are prepared, so the factory is called with no arguments.
        /// The cast still runs first, so a node of the wrong type throws before a matcher is
        /// created.
        /// </summary>
        public virtual IMatcher PrepareTptUpdateStandaloneMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTptUpdateStandalone)xP;
            return this.Factory.CreateTdsTptUpdateStandaloneMatcher();
        }

        public virtual IMatcher PrepareTptUseColumnNamesMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTptUseColumnNames)xP;
            // The Kind is cast to int and passed along with the prepared branch. Kind 1 selects
            // Value1, and any other Kind selects Value2. For example, a ColumnNames whose Kind is
            // 2 yields PrepareChoiceTypeMatcher(2, matcher of Value2). Only the selected branch is
            // prepared.
            return this.Factory.CreateTdsTptUseColumnNamesMatcher(this.PrepareChoiceTypeMatcher((int)_xP.ColumnNames.Kind, _xP.ColumnNames.Kind == 1 ? this.PrepareTypeMatcher(_xP.ColumnNames.Value1, ctxt) : this.PrepareTypeMatcher(_xP.ColumnNames.Value2, ctxt)));
        }

        public virtual IMatcher PrepareTptUsingCharacterMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTptUsingCharacter)xP;
            // The Keyword atom is prepared first, then the CharsetId choice, which follows the
            // same Kind 1 versus otherwise rule, with both branches prepared as compounds.
            return this.Factory.CreateTdsTptUsingCharacterMatcher(this.PrepareAtomValueMatcher(_xP.Keyword, ctxt), this.PrepareChoiceTypeMatcher((int)_xP.CharsetId.Kind, _xP.CharsetId.Kind == 1 ? this.PrepareTypeMatcher(_xP.CharsetId.Value1, ctxt) : this.PrepareTypeMatcher(_xP.CharsetId.Value2, ctxt)));
        }

        public virtual IMatcher PrepareTptUsingExtensionMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTptUsingExtension)xP;
            // The Literal child is prepared as a compound, not an atom, and is the factory's only
            // argument.
            return this.Factory.CreateTdsTptUsingExtensionMatcher(this.PrepareTypeMatcher(_xP.Literal, ctxt));
        }

        public virtual IMatcher PrepareTptValueExpressionAsMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTptValueExpressionAs)xP;
            // The Expression child is prepared as a compound and is the factory's only argument.
            return this.Factory.CreateTdsTptValueExpressionAsMatcher(this.PrepareTypeMatcher(_xP.Expression, ctxt));
        }

        public virtual IMatcher PrepareTptVarcharAttributeDeclarationMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTptVarcharAttributeDeclaration)xP;
            // There are three children in field order. AttributeName is required. Equals is an
            // optional atom, so its flag is false. Value is an optional compound, so its flag is
            // true. When both optional fields are absent, the factory still receives two option
            // matchers, each built with a null child.
            return this.Factory.CreateTdsTptVarcharAttributeDeclarationMatcher(this.PrepareTypeMatcher(_xP.AttributeName, ctxt), this.PrepareOptionTypeMatcher(false, _xP.Equals.HasValue ? this.PrepareAtomValueMatcher(_xP.Equals.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, _xP.Value.HasValue ? this.PrepareTypeMatcher(_xP.Value.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareTptViaOperatorMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTptViaOperator)xP;
            // OperatorSpec is the only child and is prepared as a compound.
            return this.Factory.CreateTdsTptViaOperatorMatcher(this.PrepareTypeMatcher(_xP.OperatorSpec, ctxt));
        }

        public virtual IMatcher PrepareTPumpExitMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpExit)xP;
            // Exit and Name are both required atoms. Only Text is optional, and when it is missing
            // the call is PrepareOptionTypeMatcher(true, null).
            return this.Factory.CreateTdsTPumpExitMatcher(this.PrepareAtomValueMatcher(_xP.Exit, ctxt), this.PrepareAtomValueMatcher(_xP.Name, ctxt), this.PrepareOptionTypeMatcher(true, _xP.Text.HasValue ? this.PrepareTypeMatcher(_xP.Text.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareTPumpMsgMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpMsg)xP;
            // Message is the only child and is prepared as a compound.
            return this.Factory.CreateTdsTPumpMsgMatcher(this.PrepareTypeMatcher(_xP.Message, ctxt));
        }

        public virtual IMatcher PrepareTPumpNameMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpName)xP;
            // The optional Point atom comes before the required JobName, so the factory's first
            // argument is the option matcher.
            return this.Factory.CreateTdsTPumpNameMatcher(this.PrepareOptionTypeMatcher(false, _xP.Point.HasValue ? this.PrepareAtomValueMatcher(_xP.Point.Value, ctxt) : null), this.PrepareTypeMatcher(_xP.JobName, ctxt));
        }

        public virtual IMatcher PrepareTPumpNotifyMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpNotify)xP;
            // The two branches of this choice are prepared differently. Kind 1 prepares Value1 as
            // an atom, and any other Kind prepares Value2 as a compound.
            return this.Factory.CreateTdsTPumpNotifyMatcher(this.PrepareChoiceTypeMatcher((int)_xP.Mode.Kind, _xP.Mode.Kind == 1 ? this.PrepareAtomValueMatcher(_xP.Mode.Value1, ctxt) : this.PrepareTypeMatcher(_xP.Mode.Value2, ctxt)));
        }

        public virtual IMatcher PrepareTPumpNotifyModeMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpNotifyMode)xP;
            // NotifyKeyword is prepared as an atom, then ExitOrMsg as a choice whose branches are
            // both compounds.
            return this.Factory.CreateTdsTPumpNotifyModeMatcher(this.PrepareAtomValueMatcher(_xP.NotifyKeyword, ctxt), this.PrepareChoiceTypeMatcher((int)_xP.ExitOrMsg.Kind, _xP.ExitOrMsg.Kind == 1 ? this.PrepareTypeMatcher(_xP.ExitOrMsg.Value1, ctxt) : this.PrepareTypeMatcher(_xP.ExitOrMsg.Value2, ctxt)));
        }

        public virtual IMatcher PrepareTPumpTextMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpText)xP;
            // Value is the only child and is prepared as a compound.
            return this.Factory.CreateTdsTPumpTextMatcher(this.PrepareTypeMatcher(_xP.Value, ctxt));
        }
        public virtual IMatcher PrepareTPImportMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPImport)xP;
            // CommonImport is the only child and is prepared as a compound.
            return this.Factory.CreateTdsTPImportMatcher(this.PrepareTypeMatcher(_xP.CommonImport, ctxt));
        }        
        public virtual IMatcher PrepareTPumpArraySupportMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpArraySupport)xP;
            // OnOff is held as an atom value, so it goes through PrepareAtomValueMatcher.
            return this.Factory.CreateTdsTPumpArraySupportMatcher(this.PrepareAtomValueMatcher(_xP.OnOff, ctxt));
        }

        public virtual IMatcher PrepareTPumpBeginLoadMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpBeginLoad)xP;
            // There are four factory arguments in this order: the optional Point atom, the
            // required Number atom, the optional Threshold atom, and the BeginLoadOption compound
            // sequence. Each optional absent value becomes PrepareOptionTypeMatcher(false, null).
            return this.Factory.CreateTdsTPumpBeginLoadMatcher(this.PrepareOptionTypeMatcher(false, _xP.Point.HasValue ? this.PrepareAtomValueMatcher(_xP.Point.Value, ctxt) : null), this.PrepareAtomValueMatcher(_xP.Number, ctxt), this.PrepareOptionTypeMatcher(false, _xP.Threshold.HasValue ? this.PrepareAtomValueMatcher(_xP.Threshold.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(_xP.BeginLoadOption, ctxt));
        }

        public virtual IMatcher PrepareTPumpCheckpointMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpCheckpoint)xP;
            // Frequency is the only child and is prepared as an atom.
            return this.Factory.CreateTdsTPumpCheckpointMatcher(this.PrepareAtomValueMatcher(_xP.Frequency, ctxt));
        }

        public virtual IMatcher PrepareTPumpDataEncryptionMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpDataEncryption)xP;
            // DataEncryption is the only child and is prepared as a compound.
            return this.Factory.CreateTdsTPumpDataEncryptionMatcher(this.PrepareTypeMatcher(_xP.DataEncryption, ctxt));
        }

        public virtual IMatcher PrepareTPumpDmlLabelMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpDmlLabel)xP;
            // The optional Point atom comes first, then LabelName as a required atom, then Action
            // as an optional compound with flag true.
            return this.Factory.CreateTdsTPumpDmlLabelMatcher(this.PrepareOptionTypeMatcher(false, _xP.Point.HasValue ? this.PrepareAtomValueMatcher(_xP.Point.Value, ctxt) : null), this.PrepareAtomValueMatcher(_xP.LabelName, ctxt), this.PrepareOptionTypeMatcher(true, _xP.Action.HasValue ? this.PrepareTypeMatcher(_xP.Action.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareTPumpDmlLabelDoInsertMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpDmlLabelDoInsert)xP;
            // Missing and Update are independent optional atoms. Each one that is absent becomes
            // its own null-child option matcher, so the factory always receives two arguments.
            return this.Factory.CreateTdsTPumpDmlLabelDoInsertMatcher(this.PrepareOptionTypeMatcher(false, _xP.Missing.HasValue ? this.PrepareAtomValueMatcher(_xP.Missing.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, _xP.Update.HasValue ? this.PrepareAtomValueMatcher(_xP.Update.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareTPumpDmlLabelDuplicateMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpDmlLabelDuplicate)xP;
            // The factory receives a single optional atom, InsertUpdate, which may hold a null
            // child.
            return this.Factory.CreateTdsTPumpDmlLabelDuplicateMatcher(this.PrepareOptionTypeMatcher(false, _xP.InsertUpdate.HasValue ? this.PrepareAtomValueMatcher(_xP.InsertUpdate.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareTPumpDmlLabelExtraMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpDmlLabelExtra)xP;
            // The factory receives a single optional atom, UpdateDelete, which may hold a null
            // child.
            return this.Factory.CreateTdsTPumpDmlLabelExtraMatcher(this.PrepareOptionTypeMatcher(false, _xP.UpdateDelete.HasValue ? this.PrepareAtomValueMatcher(_xP.UpdateDelete.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareTPumpDmlLabelMarkIgnoreMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpDmlLabelMarkIgnore)xP;
            // MarkIgnoreKeyword is prepared as an atom, then DuplicateMissingExtra as a choice.
            // Kind 1 takes Value1, and any other Kind takes Value2, with both prepared as
            // compounds.
            return this.Factory.CreateTdsTPumpDmlLabelMarkIgnoreMatcher(this.PrepareAtomValueMatcher(_xP.MarkIgnoreKeyword, ctxt), this.PrepareChoiceTypeMatcher((int)_xP.DuplicateMissingExtra.Kind, _xP.DuplicateMissingExtra.Kind == 1 ? this.PrepareTypeMatcher(_xP.DuplicateMissingExtra.Value1, ctxt) : this.PrepareTypeMatcher(_xP.DuplicateMissingExtra.Value2, ctxt)));
        }

        public virtual IMatcher PrepareTPumpDmlLabelMissingMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpDmlLabelMissing)xP;
            // The factory receives a single optional atom, UpdateDelete, which may hold a null
            // child.
            return this.Factory.CreateTdsTPumpDmlLabelMissingMatcher(this.PrepareOptionTypeMatcher(false, _xP.UpdateDelete.HasValue ? this.PrepareAtomValueMatcher(_xP.UpdateDelete.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareTPumpDmlLabelPartitionMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpDmlLabelPartition)xP;
            // ParitionName is read under that exact property name and prepared as a compound.
            return this.Factory.CreateTdsTPumpDmlLabelPartitionMatcher(this.PrepareTypeMatcher(_xP.ParitionName, ctxt));
        }

        public virtual IMatcher PrepareTPumpDmlLabelSerializeOnMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpDmlLabelSerializeOn)xP;
            // SerizalizeOnField goes through PrepareSequenceTypeMatcher, not the compound-sequence
            // helper used for Stats and BeginLoadOption.
            return this.Factory.CreateTdsTPumpDmlLabelSerializeOnMatcher(this.PrepareSequenceTypeMatcher(_xP.SerizalizeOnField, ctxt));
        }

        public virtual IMatcher PrepareTPumpDmlLabelUseMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpDmlLabelUse)xP;
            // UseField is also prepared with PrepareSequenceTypeMatcher.
            return this.Factory.CreateTdsTPumpDmlLabelUseMatcher(this.PrepareSequenceTypeMatcher(_xP.UseField, ctxt));
        }

        public virtual IMatcher PrepareTPumpEndLoadMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpEndLoad)xP;
            // The only argument is the optional Point atom, so an absent Point gives the factory
            // PrepareOptionTypeMatcher(false, null).
            return this.Factory.CreateTdsTPumpEndLoadMatcher(this.PrepareOptionTypeMatcher(false, _xP.Point.HasValue ? this.PrepareAtomValueMatcher(_xP.Point.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareTPumpErrorTableMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpErrorTable)xP;
            // TableName is required. Append, NoDrop and QueueTable are independent optional atoms,
            // each with flag false, so any combination of them may be present.
            return this.Factory.CreateTdsTPumpErrorTableMatcher(this.PrepareTypeMatcher(_xP.TableName, ctxt), this.PrepareOptionTypeMatcher(false, _xP.Append.HasValue ? this.PrepareAtomValueMatcher(_xP.Append.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, _xP.NoDrop.HasValue ? this.PrepareAtomValueMatcher(_xP.NoDrop.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, _xP.QueueTable.HasValue ? this.PrepareAtomValueMatcher(_xP.QueueTable.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareTPumpErrorTableErrCountMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpErrorTableErrCount)xP;
            // ErrCount is a required atom, and Empercent is an optional atom that follows it.
            return this.Factory.CreateTdsTPumpErrorTableErrCountMatcher(this.PrepareAtomValueMatcher(_xP.ErrCount, ctxt), this.PrepareOptionTypeMatcher(false, _xP.Empercent.HasValue ? this.PrepareAtomValueMatcher(_xP.Empercent.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareTPumpFieldMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpField)xP;
            // There are seven arguments in field order: optional Point atom, FieldName atom,
            // FieldStatement compound, then optional Servername, NullIfExpr and DropStatement
            // compounds with flag true, and finally an optional Key atom with flag false.
            return this.Factory.CreateTdsTPumpFieldMatcher(this.PrepareOptionTypeMatcher(false, _xP.Point.HasValue ? this.PrepareAtomValueMatcher(_xP.Point.Value, ctxt) : null), this.PrepareAtomValueMatcher(_xP.FieldName, ctxt), this.PrepareTypeMatcher(_xP.FieldStatement, ctxt), this.PrepareOptionTypeMatcher(true, _xP.Servername.HasValue ? this.PrepareTypeMatcher(_xP.Servername.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, _xP.NullIfExpr.HasValue ? this.PrepareTypeMatcher(_xP.NullIfExpr.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, _xP.DropStatement.HasValue ? this.PrepareTypeMatcher(_xP.DropStatement.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, _xP.Key.HasValue ? this.PrepareAtomValueMatcher(_xP.Key.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareTPumpFieldStatementMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpFieldStatement)xP;
            // StartPosition and DataType are both required compounds and are prepared in that
            // order.
            return this.Factory.CreateTdsTPumpFieldStatementMatcher(this.PrepareTypeMatcher(_xP.StartPosition, ctxt), this.PrepareTypeMatcher(_xP.DataType, ctxt));
        }

        public virtual IMatcher PrepareTPumpFillerMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpFiller)xP;
            // Filler is the only child and is prepared as a compound.
            return this.Factory.CreateTdsTPumpFillerMatcher(this.PrepareTypeMatcher(_xP.Filler, ctxt));
        }

        public virtual IMatcher PrepareTPumpLatencyMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpLatency)xP;
            // Seconds is a required atom. NoTimerProcess is an optional atom with flag false.
            return this.Factory.CreateTdsTPumpLatencyMatcher(this.PrepareAtomValueMatcher(_xP.Seconds, ctxt), this.PrepareOptionTypeMatcher(false, _xP.NoTimerProcess.HasValue ? this.PrepareAtomValueMatcher(_xP.NoTimerProcess.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareTPumpLayoutMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpLayout)xP;
            // The optional Point atom comes first, then Layoutname as a required atom, then
            // Macrocharset and Indicators as optional compounds with flag true.
            return this.Factory.CreateTdsTPumpLayoutMatcher(this.PrepareOptionTypeMatcher(false, _xP.Point.HasValue ? this.PrepareAtomValueMatcher(_xP.Point.Value, ctxt) : null), this.PrepareAtomValueMatcher(_xP.Layoutname, ctxt), this.PrepareOptionTypeMatcher(true, _xP.Macrocharset.HasValue ? this.PrepareTypeMatcher(_xP.Macrocharset.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, _xP.Indicators.HasValue ? this.PrepareTypeMatcher(_xP.Indicators.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareTPumpLogOffMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpLogOff)xP;
            // LogOff is the only child and is prepared as a compound.
            return this.Factory.CreateTdsTPumpLogOffMatcher(this.PrepareTypeMatcher(_xP.LogOff, ctxt));
        }

        public virtual IMatcher PrepareTPumpLogOnMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpLogOn)xP;
            // LogOn is the only child and is prepared as a compound.
            return this.Factory.CreateTdsTPumpLogOnMatcher(this.PrepareTypeMatcher(_xP.LogOn, ctxt));
        }

        public virtual IMatcher PrepareTPumpLogTableMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpLogTable)xP;
            // LogTable is the only child and is prepared as a compound.
            return this.Factory.CreateTdsTPumpLogTableMatcher(this.PrepareTypeMatcher(_xP.LogTable, ctxt));
        }

        public virtual IMatcher PrepareTPumpMacroDBMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpMacroDB)xP;
            // DBName is prepared as an atom value, not a compound.
            return this.Factory.CreateTdsTPumpMacroDBMatcher(this.PrepareAtomValueMatcher(_xP.DBName, ctxt));
        }

        public virtual IMatcher PrepareTPumpNoAtomicUpsertMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpNoAtomicUpsert)xP;
            // This factory call takes no arguments. The cast serves only to reject a node of
            // another type.
            return this.Factory.CreateTdsTPumpNoAtomicUpsertMatcher();
        }

        public virtual IMatcher PrepareTPumpNoMonitorMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpNoMonitor)xP;
            // This factory call takes no arguments. As in the method above, only the cast runs
            // before it.
            return this.Factory.CreateTdsTPumpNoMonitorMatcher();
        }

        public virtual IMatcher PrepareTPumpNullIfMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpNullIf)xP;
            // Condition is the only child and is prepared as a compound.
            return this.Factory.CreateTdsTPumpNullIfMatcher(this.PrepareTypeMatcher(_xP.Condition, ctxt));
        }

        public virtual IMatcher PrepareTPumpPackMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpPack)xP;
            // Statements is prepared as an atom value and is the factory's only argument.
            return this.Factory.CreateTdsTPumpPackMatcher(this.PrepareAtomValueMatcher(_xP.Statements, ctxt));
        }

        public virtual IMatcher PrepareTPumpPackMaximumMatcher(ICompound xP, IPrepareContext ctxt) {
            var _xP = (TdsTPumpPackMaximum)xP;
            // This factory call takes no arguments. The cast still throws for a node that is not
            // this type.
            return this.Factory.CreateTdsTPumpPackMaximumMatcher();
        }
    }


}
