/*
 * Each method turns one kind of parsed script node into a matcher. It casts the generic compound
 * to its concrete node type and passes the Factory one child matcher per node field, in field
 * order. Atom fields go through PrepareAtomValueMatcher and nested compounds through
 * PrepareTypeMatcher. Optional fields go through PrepareOptionTypeMatcher, which gets null when
 * the value is absent, and sequences go through PrepareCompoundSequenceTypeMatcher. Two-way
 * alternatives go through PrepareChoiceTypeMatcher, keyed by their Kind. The same ctxt is handed
 * to every child call, and every method is virtual, so a subclass can override how a single node
 * kind is prepared.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// Builds a matcher from the keyword atom plus an optional literal. In this file, the first
		/// argument to PrepareOptionTypeMatcher is true exactly when the optional holds a compound
		/// (prepared with PrepareTypeMatcher), and false when it holds an atom. New optional fields
		/// should follow the same pairing.
		/// </summary>
		public virtual IMatcher PrepareCommonTrimLeadingTrailingBothMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// The direct cast throws InvalidCastException if xP is any other node type, so a
			// caller must pick this method by the node's kind. Every method below has the same
			// precondition.
			var x = (TdsCommonTrimLeadingTrailingBoth)xP; 
			// When LiteralValue has no value, the inner matcher is null, but an option matcher is
			// still built and passed. The factory therefore always receives the same number of
			// arguments whether or not the literal was written.
			return Factory.CreateTdsCommonTrimLeadingTrailingBothMatcher(
				PrepareAtomValueMatcher((Atom)x.Keyword, ctxt),
				PrepareOptionTypeMatcher(true,
				x.LiteralValue.HasValue ? PrepareTypeMatcher((ICompound)x.LiteralValue.Value, ctxt) : null)
			);
		}

		/// <summary>
		/// Nothing from the node reaches the factory, so the resulting matcher carries no per-node
		/// data. The same holds for every method below whose factory call has no arguments.
		/// </summary>
		public virtual IMatcher PrepareCommonTrimNoneMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsCommonTrimNone)xP; 
			return Factory.CreateTdsCommonTrimNoneMatcher(
			);
		}

		/// <summary>
		/// The condition is a compound of any concrete expression kind, so its matcher comes from
		/// PrepareTypeMatcher rather than a fixed node-specific method.
		/// </summary>
		public virtual IMatcher PrepareContinueIfMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsContinueIf)xP; 
			return Factory.CreateTdsContinueIfMatcher(
				PrepareTypeMatcher((ICompound)x.Condition, ctxt)
			);
		}

		/// <summary>
		/// Kind selects the branch: when Kind is 1, Value1 is read as an atom; any other Kind reads
		/// Value2 as a compound. For example, Kind 1 gives PrepareChoiceTypeMatcher(1, atom
		/// matcher), and Kind 2 gives PrepareChoiceTypeMatcher(2, compound matcher). Only the
		/// chosen side is prepared; the other value is never touched.
		/// </summary>
		public virtual IMatcher PrepareContinueIfOrIndicatorsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsContinueIfOrIndicators)xP; 
			return Factory.CreateTdsContinueIfOrIndicatorsMatcher(
				PrepareChoiceTypeMatcher((int)x.ContinueOrIndicators.Kind,
				x.ContinueOrIndicators.Kind == 1 ? 
				PrepareAtomValueMatcher((Atom)x.ContinueOrIndicators.Value1, ctxt) :  
				PrepareTypeMatcher((ICompound)x.ContinueOrIndicators.Value2, ctxt)
				)
			);
		}

		/// <summary>
		/// The single optional atom is wrapped even when absent, so the factory always receives one
		/// argument.
		/// </summary>
		public virtual IMatcher PrepareDmlDuplicateMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsDmlDuplicate)xP; 
			return Factory.CreateTdsDmlDuplicateMatcher(
				PrepareOptionTypeMatcher(false,
				x.InsertUpdate.HasValue ? PrepareAtomValueMatcher((Atom)x.InsertUpdate.Value, ctxt) : null)
			);
		}

		/// <summary>
		/// Two required atoms come first, then three optional atoms, and the argument order must
		/// match the factory's parameter order. For a node with only the required parts, the
		/// factory receives two atom matchers and three option matchers each wrapping null.
		/// </summary>
		public virtual IMatcher PrepareFieldDropMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFieldDrop)xP; 
			return Factory.CreateTdsFieldDropMatcher(
				PrepareAtomValueMatcher((Atom)x.LeadingOrTrailing, ctxt),
				PrepareAtomValueMatcher((Atom)x.NullsOrBlanks, ctxt),
				PrepareOptionTypeMatcher(false,
				x.And.HasValue ? PrepareAtomValueMatcher((Atom)x.And.Value, ctxt) : null),
				PrepareOptionTypeMatcher(false,
				x.LeadingOrTrailingOptional.HasValue ? PrepareAtomValueMatcher((Atom)x.LeadingOrTrailingOptional.Value, ctxt) : null),
				PrepareOptionTypeMatcher(false,
				x.NullsOrBlanksOptional.HasValue ? PrepareAtomValueMatcher((Atom)x.NullsOrBlanksOptional.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareUsingPipeParameterMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsUsingPipeParameter)xP; 
			return Factory.CreateTdsUsingPipeParameterMatcher(
			);
		}
		/// <summary>
		/// The five status-code methods from here on read no fields from their nodes, and each
		/// builds its matcher from the factory with no arguments.
		/// </summary>
		public virtual IMatcher PrepareActivityCountStatusCodeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsActivityCountStatusCode)xP; 
			return Factory.CreateTdsActivityCountStatusCodeMatcher(
			);
		}

		public virtual IMatcher PrepareErrorCodeStatusCodeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsErrorCodeStatusCode)xP; 
			return Factory.CreateTdsErrorCodeStatusCodeMatcher(
			);
		}

		public virtual IMatcher PrepareErrorLevelStatusCodeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsErrorLevelStatusCode)xP; 
			return Factory.CreateTdsErrorLevelStatusCodeMatcher(
			);
		}

		public virtual IMatcher PrepareSystemReturnStatusCodeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsSystemReturnStatusCode)xP; 
			return Factory.CreateTdsSystemReturnStatusCodeMatcher(
			);
		}

		public virtual IMatcher PrepareWarningStatusCodeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsWarningStatusCode)xP; 
			return Factory.CreateTdsWarningStatusCodeMatcher(
			);
		}

		/// <summary>
		/// Left and right operands are compounds prepared with PrepareTypeMatcher, so nested
		/// expressions become nested matchers. The operator is matched as an atom value between
		/// them, keeping the node's left-operator-right order.
		/// </summary>
		public virtual IMatcher PrepareBinaryOperationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsBinaryOperation)xP; 
			return Factory.CreateTdsBinaryOperationMatcher(
				PrepareTypeMatcher((ICompound)x.Left, ctxt),
				PrepareAtomValueMatcher((Atom)x.Operator, ctxt),
				PrepareTypeMatcher((ICompound)x.Right, ctxt)
			);
		}

		/// <summary>
		/// Values is cast to ISequence&lt;ICompound&gt;; a sequence holding another element type
		/// would fail the cast. Each element is prepared by PrepareCompoundSequenceTypeMatcher, not
		/// here.
		/// </summary>
		public virtual IMatcher PrepareExpressionValuesMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsExpressionValues)xP; 
			return Factory.CreateTdsExpressionValuesMatcher(
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)x.Values, ctxt)
			);
		}
		public virtual IMatcher PrepareLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsLiteralExpr)xP; 
			return Factory.CreateTdsLiteralExprMatcher(
				PrepareAtomValueMatcher((Atom)x.Literal, ctxt)
			);
		}

		/// <summary>
		/// The expression is stored as a first operand plus a list of parts. Each part is matched
		/// by PrepareLogicalOperationPartMatcher as an operator and right operand. For example, a
		/// chain a op1 b op2 c is held as Left a with parts (op1, b) and (op2, c).
		/// </summary>
		public virtual IMatcher PrepareLogicalOperationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsLogicalOperation)xP; 
			return Factory.CreateTdsLogicalOperationMatcher(
				PrepareTypeMatcher((ICompound)x.Left, ctxt),
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)x.LogicalOperationParts, ctxt)
			);
		}

		public virtual IMatcher PrepareLogicalOperationPartMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsLogicalOperationPart)xP; 
			return Factory.CreateTdsLogicalOperationPartMatcher(
				PrepareAtomValueMatcher((Atom)x.LogicalOperator, ctxt),
				PrepareTypeMatcher((ICompound)x.Right, ctxt)
			);
		}

		/// <summary>
		/// The optional not-operator atom precedes the inner expression in the argument list. When
		/// it is absent, an option matcher wrapping null is still passed.
		/// </summary>
		public virtual IMatcher PrepareParentizedOperationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsParentizedOperation)xP; 
			return Factory.CreateTdsParentizedOperationMatcher(
				PrepareOptionTypeMatcher(false,
				x.NotOperator.HasValue ? PrepareAtomValueMatcher((Atom)x.NotOperator.Value, ctxt) : null),
				PrepareTypeMatcher((ICompound)x.Expression, ctxt)
			);
		}

		public virtual IMatcher PrepareSingleAccessMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsSingleAccess)xP; 
			return Factory.CreateTdsSingleAccessMatcher(
				PrepareAtomValueMatcher((Atom)x.Name, ctxt)
			);
		}

		public virtual IMatcher PrepareFEExportFormatOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFEExportFormatOption)xP; 
			return Factory.CreateTdsFEExportFormatOptionMatcher(
				PrepareAtomValueMatcher((Atom)x.ValueKeywords, ctxt)
			);
		}

		public virtual IMatcher PrepareFEExportModeOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFEExportModeOption)xP; 
			return Factory.CreateTdsFEExportModeOptionMatcher(
			);
		}

		/// <summary>
		/// One optional atom, a required compound file id and a sequence of option compounds are
		/// passed in that order. An empty Options sequence still yields a sequence matcher.
		/// </summary>
		public virtual IMatcher PrepareFEExportOutfileMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFEExportOutfile)xP; 
			return Factory.CreateTdsFEExportOutfileMatcher(
				PrepareOptionTypeMatcher(false,
				x.Point.HasValue ? PrepareAtomValueMatcher((Atom)x.Point.Value, ctxt) : null),
				PrepareTypeMatcher((ICompound)x.FileId, ctxt),
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)x.Options, ctxt)
			);
		}

		/// <summary>
		/// The optional file name is a compound, so its option matcher is built with true.
		/// </summary>
		public virtual IMatcher PrepareFLDisplayErrorsSetRecordOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLDisplayErrorsSetRecordOption)xP; 
			return Factory.CreateTdsFLDisplayErrorsSetRecordOptionMatcher(
				PrepareOptionTypeMatcher(true,
				x.Efilename.HasValue ? PrepareTypeMatcher((ICompound)x.Efilename.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareFLNoStopSetRecordOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLNoStopSetRecordOption)xP; 
			return Factory.CreateTdsFLNoStopSetRecordOptionMatcher(
			);
		}

		/// <summary>
		/// Three independent optionals: two atoms (flag false) and a compound literal (flag true).
		/// Any combination of them may be absent, and each absent one becomes null inside its
		/// option matcher.
		/// </summary>
		public virtual IMatcher PrepareFLQuoteSetRecordOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLQuoteSetRecordOption)xP; 
			return Factory.CreateTdsFLQuoteSetRecordOptionMatcher(
				PrepareOptionTypeMatcher(false,
				x.No.HasValue ? PrepareAtomValueMatcher((Atom)x.No.Value, ctxt) : null),
				PrepareOptionTypeMatcher(false,
				x.Keyword.HasValue ? PrepareAtomValueMatcher((Atom)x.Keyword.Value, ctxt) : null),
				PrepareOptionTypeMatcher(true,
				x.Literal.HasValue ? PrepareTypeMatcher((ICompound)x.Literal.Value, ctxt) : null)
			);
		}

		/// <summary>
		/// One required keyword atom is followed by three optional compounds, each prepared with
		/// PrepareTypeMatcher only when present.
		/// </summary>
		public virtual IMatcher PrepareFLSetRecordMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLSetRecord)xP; 
			return Factory.CreateTdsFLSetRecordMatcher(
				PrepareAtomValueMatcher((Atom)x.Keyword, ctxt),
				PrepareOptionTypeMatcher(true,
				x.DelimiterOrL.HasValue ? PrepareTypeMatcher((ICompound)x.DelimiterOrL.Value, ctxt) : null),
				PrepareOptionTypeMatcher(true,
				x.CorL.HasValue ? PrepareTypeMatcher((ICompound)x.CorL.Value, ctxt) : null),
				PrepareOptionTypeMatcher(true,
				x.SetRecordOption.HasValue ? PrepareTypeMatcher((ICompound)x.SetRecordOption.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareFLTrimSetRecordOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLTrimSetRecordOption)xP; 
			return Factory.CreateTdsFLTrimSetRecordOptionMatcher(
				PrepareOptionTypeMatcher(false,
				x.None.HasValue ? PrepareAtomValueMatcher((Atom)x.None.Value, ctxt) : null),
				PrepareOptionTypeMatcher(false,
				x.Keyword.HasValue ? PrepareAtomValueMatcher((Atom)x.Keyword.Value, ctxt) : null),
				PrepareOptionTypeMatcher(true,
				x.P.HasValue ? PrepareTypeMatcher((ICompound)x.P.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareAcctidMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsAcctid)xP; 
			return Factory.CreateTdsAcctidMatcher(
				PrepareTypeMatcher((ICompound)x.AcctId, ctxt)
			);
		}

		public virtual IMatcher PrepareFLAxsmodMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLAxsmod)xP; 
			return Factory.CreateTdsFLAxsmodMatcher(
				PrepareAtomValueMatcher((Atom)x.Name, ctxt),
				PrepareOptionTypeMatcher(true,
				x.InitString.HasValue ? PrepareTypeMatcher((ICompound)x.InitString.Value, ctxt) : null)
			);
		}

		/// <summary>
		/// Three required compounds come first, then an optional atom, then two optional compounds,
		/// and the factory receives all six in this order.
		/// </summary>
		public virtual IMatcher PrepareFLBeginLoadingMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLBeginLoading)xP; 
			return Factory.CreateTdsFLBeginLoadingMatcher(
				PrepareTypeMatcher((ICompound)x.TableName, ctxt),
				PrepareTypeMatcher((ICompound)x.ErrorTableName01, ctxt),
				PrepareTypeMatcher((ICompound)x.ErrorTableName02, ctxt),
				PrepareOptionTypeMatcher(false,
				x.NoDrop.HasValue ? PrepareAtomValueMatcher((Atom)x.NoDrop.Value, ctxt) : null),
				PrepareOptionTypeMatcher(true,
				x.CheckPointOrIndicadors.HasValue ? PrepareTypeMatcher((ICompound)x.CheckPointOrIndicadors.Value, ctxt) : null),
				PrepareOptionTypeMatcher(true,
				x.DataEncryption.HasValue ? PrepareTypeMatcher((ICompound)x.DataEncryption.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareFLCheckPointMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLCheckPoint)xP; 
			return Factory.CreateTdsFLCheckPointMatcher(
				PrepareTypeMatcher((ICompound)x.Integer, ctxt)
			);
		}

		/// <summary>
		/// The branch types here are the reverse of PrepareContinueIfOrIndicatorsMatcher: Kind 1
		/// reads Value1 as a compound, and any other Kind reads Value2 as an atom. Each choice node
		/// fixes its own pairing, so code copied between them must swap the calls accordingly.
		/// </summary>
		public virtual IMatcher PrepareFLCheckPointOrIndicatorsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLCheckPointOrIndicators)xP; 
			return Factory.CreateTdsFLCheckPointOrIndicatorsMatcher(
				PrepareChoiceTypeMatcher((int)x.CheckpointOrIndicators.Kind,
				x.CheckpointOrIndicators.Kind == 1 ? 
				PrepareTypeMatcher((ICompound)x.CheckpointOrIndicators.Value1, ctxt) :  
				PrepareAtomValueMatcher((Atom)x.CheckpointOrIndicators.Value2, ctxt)
				)
			);
		}

		public virtual IMatcher PrepareFLClearMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLClear)xP; 
			return Factory.CreateTdsFLClearMatcher(
			);
		}

		/// <summary>
		/// The optional atom comes before the required Value atom in the argument list, which keeps
		/// the node's field order.
		/// </summary>
		public virtual IMatcher PrepareFLCommaNullIfMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLCommaNullIf)xP; 
			return Factory.CreateTdsFLCommaNullIfMatcher(
				PrepareOptionTypeMatcher(false,
				x.Equals.HasValue ? PrepareAtomValueMatcher((Atom)x.Equals.Value, ctxt) : null),
				PrepareAtomValueMatcher((Atom)x.Value, ctxt)
			);
		}

		public virtual IMatcher PrepareFLDataEncryptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLDataEncryption)xP; 
			return Factory.CreateTdsFLDataEncryptionMatcher(
				PrepareTypeMatcher((ICompound)x.DataEncryption, ctxt)
			);
		}

		public virtual IMatcher PrepareFLDateFormMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLDateForm)xP; 
			return Factory.CreateTdsFLDateFormMatcher(
				PrepareAtomValueMatcher((Atom)x.IntegerDateOrAnsidate, ctxt)
			);
		}

		/// <summary>
		/// The define keyword is required, while the field-name sequence and the assignment are
		/// both optional compounds. A bare define keyword therefore yields two option matchers
		/// wrapping null.
		/// </summary>
		public virtual IMatcher PrepareFLDefineStatementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLDefineStatement)xP; 
			return Factory.CreateTdsFLDefineStatementMatcher(
				PrepareAtomValueMatcher((Atom)x.DefineKeyword, ctxt),
				PrepareOptionTypeMatcher(true,
				x.FieldNameSequence.HasValue ? PrepareTypeMatcher((ICompound)x.FieldNameSequence.Value, ctxt) : null),
				PrepareOptionTypeMatcher(true,
				x.DefineAssign.HasValue ? PrepareTypeMatcher((ICompound)x.DefineAssign.Value, ctxt) : null)
			);
		}

		/// <summary>
		/// Same branch layout as PrepareContinueIfOrIndicatorsMatcher: Kind 1 is an atom in Value1,
		/// and anything else is a compound in Value2.
		/// </summary>
		public virtual IMatcher PrepareFLDelimiterOrLiteralMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLDelimiterOrLiteral)xP; 
			return Factory.CreateTdsFLDelimiterOrLiteralMatcher(
				PrepareChoiceTypeMatcher((int)x.DelimiterOrL.Kind,
				x.DelimiterOrL.Kind == 1 ? 
				PrepareAtomValueMatcher((Atom)x.DelimiterOrL.Value1, ctxt) :  
				PrepareTypeMatcher((ICompound)x.DelimiterOrL.Value2, ctxt)
				)
			);
		}

		public virtual IMatcher PrepareFLEndLoadingMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLEndLoading)xP; 
			return Factory.CreateTdsFLEndLoadingMatcher(
			);
		}

		public virtual IMatcher PrepareFLErrLimitMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLErrLimit)xP; 
			return Factory.CreateTdsFLErrLimitMatcher(
				PrepareTypeMatcher((ICompound)x.Maximum, ctxt)
			);
		}

		public virtual IMatcher PrepareFLExitMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLExit)xP; 
			return Factory.CreateTdsFLExitMatcher(
				PrepareAtomValueMatcher((Atom)x.ExitKeyword, ctxt),
				PrepareAtomValueMatcher((Atom)x.Name, ctxt),
				PrepareOptionTypeMatcher(true,
				x.Text.HasValue ? PrepareTypeMatcher((ICompound)x.Text.Value, ctxt) : null)
			);
		}

		/// <summary>
		/// The field name is an atom, while its data type is a compound prepared by
		/// PrepareTypeMatcher. The trailing optional compound is prepared only when present.
		/// </summary>
		public virtual IMatcher PrepareFLFieldNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLFieldName)xP; 
			return Factory.CreateTdsFLFieldNameMatcher(
				PrepareAtomValueMatcher((Atom)x.FieldName, ctxt),
				PrepareTypeMatcher((ICompound)x.DataType, ctxt),
				PrepareOptionTypeMatcher(true,
				x.CommaNullIf.HasValue ? PrepareTypeMatcher((ICompound)x.CommaNullIf.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareFLFieldNameSequenceMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLFieldNameSequence)xP; 
			return Factory.CreateTdsFLFieldNameSequenceMatcher(
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)x.FieldNameSequence, ctxt)
			);
		}

		/// <summary>
		/// All three parts are required: keyword atom, equals atom and a compound file id, passed
		/// in that order.
		/// </summary>
		public virtual IMatcher PrepareFLFileDDnameAssignMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLFileDDnameAssign)xP; 
			return Factory.CreateTdsFLFileDDnameAssignMatcher(
				PrepareAtomValueMatcher((Atom)x.FileDDnameKeyword, ctxt),
				PrepareAtomValueMatcher((Atom)x.Equals, ctxt),
				PrepareTypeMatcher((ICompound)x.FiledID, ctxt)
			);
		}

		public virtual IMatcher PrepareFLHelpMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLHelp)xP; 
			return Factory.CreateTdsFLHelpMatcher(
			);
		}

		public virtual IMatcher PrepareFLHelpTableMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLHelpTable)xP; 
			return Factory.CreateTdsFLHelpTableMatcher(
				PrepareTypeMatcher((ICompound)x.TableName, ctxt)
			);
		}

		/// <summary>
		/// Only the equals atom and the name atom are passed to the factory.
		/// </summary>
		public virtual IMatcher PrepareFLINMODAssignMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLINMODAssign)xP; 
			return Factory.CreateTdsFLINMODAssignMatcher(
				PrepareAtomValueMatcher((Atom)x.Equals, ctxt),
				PrepareAtomValueMatcher((Atom)x.Name, ctxt)
			);
		} 

		/// <summary>
		/// Holds just one optional atom, so an absent Point still produces an option matcher
		/// wrapping null.
		/// </summary>
		public virtual IMatcher PrepareFLLogDataMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLLogData)xP; 
			return Factory.CreateTdsFLLogDataMatcher(
				PrepareOptionTypeMatcher(false,
				x.Point.HasValue ? PrepareAtomValueMatcher((Atom)x.Point.Value, ctxt) : null)
			);
		}

		/// <summary>
		/// Same shape as PrepareFLLogDataMatcher: one optional Point atom, always wrapped in an
		/// option matcher.
		/// </summary>
		public virtual IMatcher PrepareFLLogMechMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLLogMech)xP; 
			return Factory.CreateTdsFLLogMechMatcher(
				PrepareOptionTypeMatcher(false,
				x.Point.HasValue ? PrepareAtomValueMatcher((Atom)x.Point.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareFLLogOffOrQuitMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLLogOffOrQuit)xP; 
			return Factory.CreateTdsFLLogOffOrQuitMatcher(
				PrepareAtomValueMatcher((Atom)x.LogOrQuitKeyword, ctxt)
			);
		}

		public virtual IMatcher PrepareFLLogOnMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLLogOn)xP; 
			return Factory.CreateTdsFLLogOnMatcher(
				PrepareTypeMatcher((ICompound)x.LogOn, ctxt)
			);
		}

		/// <summary>
		/// Both fields are atoms and both are required, so the factory receives two atom value
		/// matchers in field order.
		/// </summary>
		public virtual IMatcher PrepareFLMsgMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (TdsFLMsg)xP; 
			return Factory.CreateTdsFLMsgMatcher(
				PrepareAtomValueMatcher((Atom)x.ExitKeyword, ctxt),
				PrepareAtomValueMatcher((Atom)x.Value, ctxt)
			);
		}

	}
}
