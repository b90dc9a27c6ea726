/*
 * Builds matcher objects for T-SQL syntax tree nodes. Each method casts the generic compound node
 * to its concrete node type, turns every child into a sub-matcher through the shared Prepare
 * helpers, and passes them to the matching Factory method. Required compound children go through
 * PrepareTypeMatcher, token values through PrepareAtomValueMatcher, lists through
 * PrepareCompoundSequenceTypeMatcher, optional children through PrepareOptionTypeMatcher, and
 * two-way alternatives through PrepareChoiceTypeMatcher. The same ctxt is handed to every nested
 * call, so recursion through PrepareTypeMatcher walks the whole subtree with one context. The
 * methods are virtual, so a subclass can replace the handling of a single node kind.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <remarks>
		/// MatcherProcessor.PrepareCrossOuterApplyClauseMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareCrossOuterApplyClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// The cast throws InvalidCastException when xP is not a TSqlCrossOuterApplyClause, so
			// each node must be routed to its own Prepare method.
			TSqlCrossOuterApplyClause value = (TSqlCrossOuterApplyClause)xP;
			// Arguments go in node order: the CROSS/OUTER keyword atom, then three optional
			// children. TableReference2 is read through the SqlJoinElement base type. An absent
			// optional passes null into PrepareOptionTypeMatcher instead of dropping the slot, so
			// the factory always receives four arguments.
			return Factory.CreateTSqlCrossOuterApplyClauseMatcher(PrepareAtomValueMatcher(value.CrossOuter, ctxt), PrepareOptionTypeMatcher(true, ((SqlJoinElement)value).TableReference2.HasValue ? PrepareTypeMatcher(((SqlJoinElement)value).TableReference2.Value, ctxt) : null), PrepareOptionTypeMatcher(true, value.RightNode.HasValue ? PrepareTypeMatcher(value.RightNode.Value, ctxt) : null), PrepareOptionTypeMatcher(true, value.AsReferenceClause.HasValue ? PrepareTypeMatcher(value.AsReferenceClause.Value, ctxt) : null));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareCursorPropertiesMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareCursorPropertiesMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlCursorProperties value = (TSqlCursorProperties)xP;
			// The option flag is true for the two compound options and false for Type_Warning,
			// whose value is built by PrepareAtomValueMatcher. In every call in this class, true
			// goes with PrepareTypeMatcher results and false with PrepareAtomValueMatcher results.
			// CursorOptions is a list and is passed whole to the sequence helper.
			return Factory.CreateTSqlCursorPropertiesMatcher(PrepareOptionTypeMatcher(true, value.Sensitivity.HasValue ? PrepareTypeMatcher(value.Sensitivity.Value, ctxt) : null), PrepareOptionTypeMatcher(true, value.Scrollability.HasValue ? PrepareTypeMatcher(value.Scrollability.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(value.CursorOptions, ctxt), PrepareOptionTypeMatcher(false, value.Type_Warning.HasValue ? PrepareAtomValueMatcher(value.Type_Warning.Value, ctxt) : null));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareDataTypeArgumentMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareDataTypeArgumentMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlDataTypeArgument value = (TSqlDataTypeArgument)xP;
			// DataType is required, so it goes straight to PrepareTypeMatcher with no option
			// wrapper.
			return Factory.CreateTSqlDataTypeArgumentMatcher(PrepareTypeMatcher(value.DataType, ctxt));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareDeleteMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareDeleteMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlDelete value = (TSqlDelete)xP;
			// Nine slots, in order. Where and Using are read through the SqlDelete base type, and
			// the rest come from TSqlDelete. From is a token, so its flag is false. For example,
			// DELETE FROM t WHERE x = 1 fills From, TableName and Where with matchers. The other
			// six slots get options wrapping null.
			return Factory.CreateTSqlDeleteMatcher(PrepareOptionTypeMatcher(true, value.TopClause.HasValue ? PrepareTypeMatcher(value.TopClause.Value, ctxt) : null), PrepareOptionTypeMatcher(false, value.From.HasValue ? PrepareAtomValueMatcher(value.From.Value, ctxt) : null), PrepareOptionTypeMatcher(true, value.TableName.HasValue ? PrepareTypeMatcher(value.TableName.Value, ctxt) : null), PrepareOptionTypeMatcher(true, value.WithHint.HasValue ? PrepareTypeMatcher(value.WithHint.Value, ctxt) : null), PrepareOptionTypeMatcher(true, value.OutputClause.HasValue ? PrepareTypeMatcher(value.OutputClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, value.FromClause.HasValue ? PrepareTypeMatcher(value.FromClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, ((SqlDelete)value).Where.HasValue ? PrepareTypeMatcher(((SqlDelete)value).Where.Value, ctxt) : null), PrepareOptionTypeMatcher(true, value.OptionClause.HasValue ? PrepareTypeMatcher(value.OptionClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, ((SqlDelete)value).Using.HasValue ? PrepareTypeMatcher(((SqlDelete)value).Using.Value, ctxt) : null));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareDeleteTableValuedFunctionCallMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareDeleteTableValuedFunctionCallMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlDeleteTableValuedFunctionCall value = (TSqlDeleteTableValuedFunctionCall)xP;
			// This follows the shape of PrepareDeleteMatcher, but a required table-valued call
			// takes the place of the optional table name. There are no hint, output, FROM-clause
			// or OPTION slots, which leaves five arguments.
			return Factory.CreateTSqlDeleteTableValuedFunctionCallMatcher(PrepareOptionTypeMatcher(true, value.TopClause.HasValue ? PrepareTypeMatcher(value.TopClause.Value, ctxt) : null), PrepareOptionTypeMatcher(false, value.From.HasValue ? PrepareAtomValueMatcher(value.From.Value, ctxt) : null), PrepareTypeMatcher(value.TableValued, ctxt), PrepareOptionTypeMatcher(true, value.Where.HasValue ? PrepareTypeMatcher(value.Where.Value, ctxt) : null), PrepareOptionTypeMatcher(true, value.Using.HasValue ? PrepareTypeMatcher(value.Using.Value, ctxt) : null));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareDoubleDotIdentifierMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareDoubleDotIdentifierMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlDoubleDotIdentifier value = (TSqlDoubleDotIdentifier)xP;
			// Only the left part may be absent. The right part is always prepared.
			return Factory.CreateTSqlDoubleDotIdentifierMatcher(PrepareOptionTypeMatcher(true, value.Left.HasValue ? PrepareTypeMatcher(value.Left.Value, ctxt) : null), PrepareTypeMatcher(value.Right, ctxt));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareEmptyStatMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareEmptyStatMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// The discard keeps the cast, so a node of the wrong type still fails with
			// InvalidCastException even though nothing is read from it.
			_ = (TSqlEmptyStat)xP;
			// The factory receives no sub-matchers because the node has no children to pass on.
			return Factory.CreateTSqlEmptyStatMatcher();
		}

		/// <remarks>
		/// MatcherProcessor.PrepareEqualDefaultMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareEqualDefaultMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlEqualDefault value = (TSqlEqualDefault)xP;
			// Default is required and compound, so it is prepared directly.
			return Factory.CreateTSqlEqualDefaultMatcher(PrepareTypeMatcher(value.Default, ctxt));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareExprOrColumnPointerMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareExprOrColumnPointerMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlExprOrColumnPointer value = (TSqlExprOrColumnPointer)xP;
			// The choice kind goes as its integer value, together with a matcher for the active
			// branch only. Any kind other than Value1 takes the Value2 branch. For example, Kind
			// == Value2 gives PrepareChoiceTypeMatcher((int)ChoiceKind.Value2, matcher of Value2),
			// and Value1 is never read.
			return Factory.CreateTSqlExprOrColumnPointerMatcher(PrepareChoiceTypeMatcher((int)value.Data.Kind, (value.Data.Kind == ChoiceKind.Value1) ? PrepareTypeMatcher(value.Data.Value1, ctxt) : PrepareTypeMatcher(value.Data.Value2, ctxt)));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareForArgumentsMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareForArgumentsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlForArguments value = (TSqlForArguments)xP;
			// Browse is a required token and Arguments is a list. Neither is wrapped in an option.
			return Factory.CreateTSqlForArgumentsMatcher(PrepareAtomValueMatcher(value.Browse, ctxt), PrepareCompoundSequenceTypeMatcher(value.Arguments, ctxt));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareForArgumentsCallsOptionsMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareForArgumentsCallsOptionsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlForArgumentsCallsOptions value = (TSqlForArgumentsCallsOptions)xP;
			// Three option slots hold tokens with flag false, and Name is compound with flag true.
			// If only Auto is present, the Lpar, Name and Rpar slots each get an option wrapping
			// null.
			return Factory.CreateTSqlForArgumentsCallsOptionsMatcher(PrepareOptionTypeMatcher(false, value.Auto.HasValue ? PrepareAtomValueMatcher(value.Auto.Value, ctxt) : null), PrepareOptionTypeMatcher(false, value.Lpar.HasValue ? PrepareAtomValueMatcher(value.Lpar.Value, ctxt) : null), PrepareOptionTypeMatcher(true, value.Name.HasValue ? PrepareTypeMatcher(value.Name.Value, ctxt) : null), PrepareOptionTypeMatcher(false, value.Rpar.HasValue ? PrepareAtomValueMatcher(value.Rpar.Value, ctxt) : null));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareForArgumentsOptionMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareForArgumentsOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlForArgumentsOption value = (TSqlForArgumentsOption)xP;
			// Binary is an optional token and Mode is an optional compound child, so their flags
			// differ.
			return Factory.CreateTSqlForArgumentsOptionMatcher(PrepareOptionTypeMatcher(false, value.Binary.HasValue ? PrepareAtomValueMatcher(value.Binary.Value, ctxt) : null), PrepareOptionTypeMatcher(true, value.Mode.HasValue ? PrepareTypeMatcher(value.Mode.Value, ctxt) : null));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareForClauseMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareForClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlForClause value = (TSqlForClause)xP;
			// The FOR keyword is an atom, while Arguments is a required compound node that
			// recurses through PrepareTypeMatcher.
			return Factory.CreateTSqlForClauseMatcher(PrepareAtomValueMatcher(value.For, ctxt), PrepareTypeMatcher(value.Arguments, ctxt));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareForSystemTimeAllMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareForSystemTimeAllMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlForSystemTimeAll value = (TSqlForSystemTimeAll)xP;
			// Only the SYSTEM_TIME token is carried.
			return Factory.CreateTSqlForSystemTimeAllMatcher(PrepareAtomValueMatcher(value.SystemTime, ctxt));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareForSystemTimeContainedInMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareForSystemTimeContainedInMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlForSystemTimeContainedIn value = (TSqlForSystemTimeContainedIn)xP;
			// The token comes first and the required Dates child second, matching the node's field
			// order.
			return Factory.CreateTSqlForSystemTimeContainedInMatcher(PrepareAtomValueMatcher(value.SystemTime, ctxt), PrepareTypeMatcher(value.Dates, ctxt));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareIfExistsMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareIfExistsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			_ = (TSqlIfExists)xP;
			// This follows the same pattern as PrepareEmptyStatMatcher: a type-checking cast and a
			// factory call without arguments.
			return Factory.CreateTSqlIfExistsMatcher();
		}

		/// <remarks>
		/// MatcherProcessor.PrepareIndexPartitionMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareIndexPartitionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlIndexPartition value = (TSqlIndexPartition)xP;
			// Uses the same choice pattern as PrepareExprOrColumnPointerMatcher, but the
			// alternative is read from the node's Value property rather than Data.
			return Factory.CreateTSqlIndexPartitionMatcher(PrepareChoiceTypeMatcher((int)value.Value.Kind, (value.Value.Kind == ChoiceKind.Value1) ? PrepareTypeMatcher(value.Value.Value1, ctxt) : PrepareTypeMatcher(value.Value.Value2, ctxt)));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareInsertionTargetTableValuedFunctionCallMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareInsertionTargetTableValuedFunctionCallMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlInsertionTargetTableValuedFunctionCall value = (TSqlInsertionTargetTableValuedFunctionCall)xP;
			// The table-valued call is required, so the matcher wraps exactly one sub-matcher.
			return Factory.CreateTSqlInsertionTargetTableValuedFunctionCallMatcher(PrepareTypeMatcher(value.TableValued, ctxt));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareKeywordEqualsExprMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareKeywordEqualsExprMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlKeywordEqualsExpr value = (TSqlKeywordEqualsExpr)xP;
			// The keyword is prepared as a compound node through PrepareTypeMatcher, not as an
			// atom. Both parts are required.
			return Factory.CreateTSqlKeywordEqualsExprMatcher(PrepareTypeMatcher(value.Keyword, ctxt), PrepareTypeMatcher(value.Expr, ctxt));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareLabeledMultiStatMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareLabeledMultiStatMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlLabeledMultiStat value = (TSqlLabeledMultiStat)xP;
			// Label is a required child, and Statements is a list passed to the sequence helper.
			return Factory.CreateTSqlLabeledMultiStatMatcher(PrepareTypeMatcher(value.Label, ctxt), PrepareCompoundSequenceTypeMatcher(value.Statements, ctxt));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareLanguageArgumentMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareLanguageArgumentMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlLanguageArgument value = (TSqlLanguageArgument)xP;
			// The language name is required and prepared recursively.
			return Factory.CreateTSqlLanguageArgumentMatcher(PrepareTypeMatcher(value.LanguageName, ctxt));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareLinenoStatementMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareLinenoStatementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlLinenoStatement value = (TSqlLinenoStatement)xP;
			// Line is required and prepared as a compound node.
			return Factory.CreateTSqlLinenoStatementMatcher(PrepareTypeMatcher(value.Line, ctxt));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareLocalVariableAssignExpressionMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareLocalVariableAssignExpressionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlLocalVariableAssignExpression value = (TSqlLocalVariableAssignExpression)xP;
			// The operator token sits between variable and expression, and argument order must
			// match that field order.
			return Factory.CreateTSqlLocalVariableAssignExpressionMatcher(PrepareTypeMatcher(value.Variable, ctxt), PrepareAtomValueMatcher(value.Operator, ctxt), PrepareTypeMatcher(value.Expression, ctxt));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareLocalVariableDeclareMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareLocalVariableDeclareMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlLocalVariableDeclare value = (TSqlLocalVariableDeclare)xP;
			// VariablesNames is required. Aas is an optional token with flag false, while DataType
			// and AssignExpression are optional compound children with flag true.
			return Factory.CreateTSqlLocalVariableDeclareMatcher(PrepareTypeMatcher(value.VariablesNames, ctxt), PrepareOptionTypeMatcher(false, value.Aas.HasValue ? PrepareAtomValueMatcher(value.Aas.Value, ctxt) : null), PrepareOptionTypeMatcher(true, value.DataType.HasValue ? PrepareTypeMatcher(value.DataType.Value, ctxt) : null), PrepareOptionTypeMatcher(true, value.AssignExpression.HasValue ? PrepareTypeMatcher(value.AssignExpression.Value, ctxt) : null));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareMergeHintMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareMergeHintMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlMergeHint value = (TSqlMergeHint)xP;
			// Two lists, TableHintLimitedSequence and IndexValSequence, are passed unwrapped. The
			// comma, INDEX, and parenthesis tokens between them are each optional atoms with flag
			// false.
			return Factory.CreateTSqlMergeHintMatcher(PrepareCompoundSequenceTypeMatcher(value.TableHintLimitedSequence, ctxt), PrepareOptionTypeMatcher(false, value.Comma.HasValue ? PrepareAtomValueMatcher(value.Comma.Value, ctxt) : null), PrepareOptionTypeMatcher(false, value.Index.HasValue ? PrepareAtomValueMatcher(value.Index.Value, ctxt) : null), PrepareOptionTypeMatcher(false, value.Lpar.HasValue ? PrepareAtomValueMatcher(value.Lpar.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(value.IndexValSequence, ctxt), PrepareOptionTypeMatcher(false, value.Rpar.HasValue ? PrepareAtomValueMatcher(value.Rpar.Value, ctxt) : null));
		}

		/// <remarks>
		/// MatcherProcessor.PrepareMergeSetQueryMatcher: public Method
		/// </remarks>
		public virtual IMatcher PrepareMergeSetQueryMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TSqlMergeSetQuery value = (TSqlMergeSetQuery)xP;
			// MergeStatement is required. OrderBy, ResultOffset and FetchFirstClause are optional
			// compound clauses, and each absent one yields an option wrapping null.
			return Factory.CreateTSqlMergeSetQueryMatcher(PrepareTypeMatcher(value.MergeStatement, ctxt), PrepareOptionTypeMatcher(true, value.OrderBy.HasValue ? PrepareTypeMatcher(value.OrderBy.Value, ctxt) : null), PrepareOptionTypeMatcher(true, value.ResultOffset.HasValue ? PrepareTypeMatcher(value.ResultOffset.Value, ctxt) : null), PrepareOptionTypeMatcher(true, value.FetchFirstClause.HasValue ? PrepareTypeMatcher(value.FetchFirstClause.Value, ctxt) : null));
		}
	}
}
