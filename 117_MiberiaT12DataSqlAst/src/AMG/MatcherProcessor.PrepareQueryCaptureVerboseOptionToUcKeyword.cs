/*
 * Turns parsed SQL syntax-tree nodes into matcher objects, with one virtual method per node kind.
 * Each method casts the incoming ICompound to its concrete Td node type and prepares a matcher for
 * each child part through the shared Prepare* helpers. It then passes those child matchers, in a
 * fixed order, to the matching Create method on Factory, so child matchers always exist before
 * their parent's matcher is built. Optional children are checked with HasValue and wrapped by
 * PrepareOptionTypeMatcher, two-way choices go through PrepareChoiceTypeMatcher with their Kind,
 * and lists go through the sequence helpers. The same IPrepareContext is handed unchanged to every
 * child call, and any one node kind's preparation can be overridden in a subclass.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public virtual IMatcher PrepareQueryCaptureVerboseOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// The cast throws InvalidCastException if the caller routes any other node type here.
			// The node has no child parts, so ctxt is not needed and the factory call takes no
			// arguments.
			TdQueryCaptureVerboseOption y = (TdQueryCaptureVerboseOption)(xP);
			return Factory.CreateTdQueryCaptureVerboseOptionMatcher();
		}
		public virtual IMatcher PrepareBegingQueryLoggingWithOptionsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdBegingQueryLoggingWithOptions y = (TdBegingQueryLoggingWithOptions)(xP);
			// Options is a list of compound nodes, so it goes through
			// PrepareCompoundSequenceTypeMatcher, which prepares the list as one sequence matcher.
			return Factory.CreateTdBegingQueryLoggingWithOptionsMatcher(PrepareCompoundSequenceTypeMatcher(y.Options, ctxt));
		}
		public virtual IMatcher PrepareBeginLoggingMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdBeginLogging y = (TdBeginLogging)(xP);
			// Eight child matchers are passed in the order the factory expects. Denials, With and
			// Text are atom values, prepared with PrepareAtomValueMatcher and flagged false, while
			// the other optional parts are compound nodes flagged true. Operations is required and
			// is not wrapped. For example, a node without a WITH part has With.HasValue false and
			// yields PrepareOptionTypeMatcher(false, null).
			return Factory.CreateTdBeginLoggingMatcher(PrepareOptionTypeMatcher(false, y.Denials.HasValue ? PrepareAtomValueMatcher(y.Denials.Value, ctxt) : null),
			PrepareOptionTypeMatcher(false, y.With.HasValue ? PrepareAtomValueMatcher(y.With.Value, ctxt) : null),
			PrepareOptionTypeMatcher(false, y.Text.HasValue ? PrepareAtomValueMatcher(y.Text.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, y.LoggingFrecuency.HasValue ? PrepareTypeMatcher(y.LoggingFrecuency.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, y.ForConstraint.HasValue ? PrepareTypeMatcher(y.ForConstraint.Value, ctxt) : null),
			PrepareTypeMatcher(y.Operations, ctxt),
			PrepareOptionTypeMatcher(true, y.ByUsers.HasValue ? PrepareTypeMatcher(y.ByUsers.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, y.ObjectsLogAccess.HasValue ? PrepareTypeMatcher(y.ObjectsLogAccess.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareBeginQueryCaptureMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdBeginQueryCapture y = (TdBeginQueryCapture)(xP);
			// Three optional compound parts come first and the required AsWorkload part comes
			// last. Reordering these arguments would bind matchers to the wrong factory
			// parameters.
			return Factory.CreateTdBeginQueryCaptureMatcher(PrepareOptionTypeMatcher(true, y.ForIndezalnoTiais.HasValue ? PrepareTypeMatcher(y.ForIndezalnoTiais.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, y.With.HasValue ? PrepareTypeMatcher(y.With.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, y.Into.HasValue ? PrepareTypeMatcher(y.Into.Value, ctxt) : null),
			PrepareTypeMatcher(y.AsWorkload, ctxt));
		}
		public virtual IMatcher PrepareBeginQueryLoggingMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdBeginQueryLogging y = (TdBeginQueryLogging)(xP);
			// WithOptions, Mode and Limit are optional compound parts, flagged true and given null
			// when absent. The On target is always present and is prepared directly.
			return Factory.CreateTdBeginQueryLoggingMatcher(PrepareOptionTypeMatcher(true, y.WithOptions.HasValue ? PrepareTypeMatcher(y.WithOptions.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, y.Mode.HasValue ? PrepareTypeMatcher(y.Mode.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, y.Limit.HasValue ? PrepareTypeMatcher(y.Limit.Value, ctxt) : null),
			PrepareTypeMatcher(y.On, ctxt));
		}
		public virtual IMatcher PrepareByUsersMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdByUsers y = (TdByUsers)(xP);
			// UserNames is a list of compound nodes prepared as a single sequence matcher.
			return Factory.CreateTdByUsersMatcher(PrepareCompoundSequenceTypeMatcher(y.UserNames, ctxt));
		}
		public virtual IMatcher PrepareEndLoggingMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdEndLogging y = (TdEndLogging)(xP);
			// Takes the same children as PrepareBeginLoggingMatcher minus LoggingFrecuency, but
			// Operations comes before ForConstraint here. Copying one argument list over the other
			// would misplace children.
			return Factory.CreateTdEndLoggingMatcher(PrepareOptionTypeMatcher(false, y.Denials.HasValue ? PrepareAtomValueMatcher(y.Denials.Value, ctxt) : null),
			PrepareOptionTypeMatcher(false, y.With.HasValue ? PrepareAtomValueMatcher(y.With.Value, ctxt) : null),
			PrepareOptionTypeMatcher(false, y.Text.HasValue ? PrepareAtomValueMatcher(y.Text.Value, ctxt) : null),
			PrepareTypeMatcher(y.Operations, ctxt),
			PrepareOptionTypeMatcher(true, y.ForConstraint.HasValue ? PrepareTypeMatcher(y.ForConstraint.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, y.ByUsers.HasValue ? PrepareTypeMatcher(y.ByUsers.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, y.ObjectsLogAccess.HasValue ? PrepareTypeMatcher(y.ObjectsLogAccess.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareEndQueryCaptureMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdEndQueryCapture y = (TdEndQueryCapture)(xP);
			// Has no child parts, so the matcher is created without arguments.
			return Factory.CreateTdEndQueryCaptureMatcher();
		}
		public virtual IMatcher PrepareEndQueryLoggingMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdEndQueryLogging y = (TdEndQueryLogging)(xP);
			// Only the required On target is prepared.
			return Factory.CreateTdEndQueryLoggingMatcher(PrepareTypeMatcher(y.On, ctxt));
		}
		public virtual IMatcher PrepareFlushQueryLoggingMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdFlushQueryLogging y = (TdFlushQueryLogging)(xP);
			// FlushOptions is a required atom value, so it is prepared directly rather than
			// wrapped as an option.
			return Factory.CreateTdFlushQueryLoggingMatcher(PrepareAtomValueMatcher(y.FlushOptions, ctxt));
		}
		public virtual IMatcher PrepareForConstraintMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdForConstraint y = (TdForConstraint)(xP);
			return Factory.CreateTdForConstraintMatcher(PrepareTypeMatcher(y.Name, ctxt));
		}
		public virtual IMatcher PrepareOnLogAccessObjectsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdOnLogAccessObjects y = (TdOnLogAccessObjects)(xP);
			// LogAccessObject is a list of compound nodes prepared as one sequence matcher.
			return Factory.CreateTdOnLogAccessObjectsMatcher(PrepareCompoundSequenceTypeMatcher(y.LogAccessObject, ctxt));
		}
		public virtual IMatcher PrepareQueryCaptureAsWorkloadMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdQueryCaptureAsWorkload y = (TdQueryCaptureAsWorkload)(xP);
			return Factory.CreateTdQueryCaptureAsWorkloadMatcher(PrepareTypeMatcher(y.Name, ctxt));
		}
		public virtual IMatcher PrepareQueryCaptureForIndezalnoTiaisMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdQueryCaptureForIndezalnoTiais y = (TdQueryCaptureForIndezalnoTiais)(xP);
			// Has no child parts, so the factory call takes no arguments.
			return Factory.CreateTdQueryCaptureForIndezalnoTiaisMatcher();
		}
		public virtual IMatcher PrepareQueryCaptureIntoMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdQueryCaptureInto y = (TdQueryCaptureInto)(xP);
			// QcdName is a required compound part.
			return Factory.CreateTdQueryCaptureIntoMatcher(PrepareTypeMatcher(y.QcdName, ctxt));
		}
		public virtual IMatcher PrepareQueryCaptureWithMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdQueryCaptureWith y = (TdQueryCaptureWith)(xP);
			return Factory.CreateTdQueryCaptureWithMatcher(PrepareCompoundSequenceTypeMatcher(y.Options, ctxt));
		}
		public virtual IMatcher PrepareQueryLoggingLimitMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdQueryLoggingLimit y = (TdQueryLoggingLimit)(xP);
			// Condition1 is required; Condition2 is optional and passes null to the option wrapper
			// when absent.
			return Factory.CreateTdQueryLoggingLimitMatcher(PrepareTypeMatcher(y.Condition1, ctxt),
			PrepareOptionTypeMatcher(true, y.Condition2.HasValue ? PrepareTypeMatcher(y.Condition2.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareQueryLoggingModeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdQueryLoggingMode y = (TdQueryLoggingMode)(xP);
			// AssignNumber is the single required compound part.
			return Factory.CreateTdQueryLoggingModeMatcher(PrepareTypeMatcher(y.AssignNumber, ctxt));
		}
		public virtual IMatcher PrepareQueryLoggingOnAllUserMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdQueryLoggingOnAllUser y = (TdQueryLoggingOnAllUser)(xP);
			// Kind is passed as an int together with the chosen branch's matcher. Kind 1 prepares
			// Value1 as an atom value, and any other Kind prepares Value2 as a compound node, so
			// Kind 2 yields PrepareChoiceTypeMatcher(2, PrepareTypeMatcher(Value2, ctxt)). Account
			// is an optional compound part.
			return Factory.CreateTdQueryLoggingOnAllUserMatcher(PrepareChoiceTypeMatcher((int)y.AllOrUserName.Kind,
			y.AllOrUserName.Kind == 1 ? PrepareAtomValueMatcher(y.AllOrUserName.Value1, ctxt) : PrepareTypeMatcher(y.AllOrUserName.Value2, ctxt)), 
			PrepareOptionTypeMatcher(true, y.Account.HasValue ? PrepareTypeMatcher(y.Account.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareQueryLoggingOnAllUserAccountMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdQueryLoggingOnAllUserAccount y = (TdQueryLoggingOnAllUserAccount)(xP);
			// Both choice branches are compound nodes, yet Kind still selects Value1 when it is 1
			// and Value2 otherwise.
			return Factory.CreateTdQueryLoggingOnAllUserAccountMatcher(PrepareChoiceTypeMatcher((int)y.UserAccounts.Kind,
			y.UserAccounts.Kind == 1 ? PrepareTypeMatcher(y.UserAccounts.Value1, ctxt) : PrepareTypeMatcher(y.UserAccounts.Value2, ctxt)));
		}
		public virtual IMatcher PrepareQueryLoggingOnApplNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdQueryLoggingOnApplName y = (TdQueryLoggingOnApplName)(xP);
			// Uses the same two-way choice as the user-account case: Kind 1 takes Value1 and any
			// other Kind takes Value2, both as compound parts.
			return Factory.CreateTdQueryLoggingOnApplNameMatcher(PrepareChoiceTypeMatcher((int)y.ApplicationNames.Kind,
			y.ApplicationNames.Kind == 1 ? PrepareTypeMatcher(y.ApplicationNames.Value1, ctxt) : PrepareTypeMatcher(y.ApplicationNames.Value2, ctxt)));
		}
		public virtual IMatcher PrepareQueryLoggingOnUserOrDatabaseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdQueryLoggingOnUserOrDatabase y = (TdQueryLoggingOnUserOrDatabase)(xP);
			// UserOrDabataseNames is prepared as one compound sequence matcher.
			return Factory.CreateTdQueryLoggingOnUserOrDatabaseMatcher(PrepareCompoundSequenceTypeMatcher(y.UserOrDabataseNames, ctxt));
		}
		public virtual IMatcher PrepareReplaceQueryLoggingMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdReplaceQueryLogging y = (TdReplaceQueryLogging)(xP);
			// Has the same child shape and argument order as PrepareBeginQueryLoggingMatcher:
			// three optional parts, then the required On.
			return Factory.CreateTdReplaceQueryLoggingMatcher(PrepareOptionTypeMatcher(true, y.WithOptions.HasValue ? PrepareTypeMatcher(y.WithOptions.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, y.Mode.HasValue ? PrepareTypeMatcher(y.Mode.Value, ctxt) : null),
			PrepareOptionTypeMatcher(true, y.Limit.HasValue ? PrepareTypeMatcher(y.Limit.Value, ctxt) : null),
			PrepareTypeMatcher(y.On, ctxt));
		}
		public virtual IMatcher PrepareShowQueryLoggingMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdShowQueryLogging y = (TdShowQueryLogging)(xP);
			return Factory.CreateTdShowQueryLoggingMatcher(PrepareTypeMatcher(y.On, ctxt));
		}
		public virtual IMatcher PrepareDropProcedureStatementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdDropProcedureStatement y = (TdDropProcedureStatement)(xP);
			// ProcedureName is the single required compound part.
			return Factory.CreateTdDropProcedureStatementMatcher(PrepareTypeMatcher(y.ProcedureName, ctxt));
		}
		public virtual IMatcher PrepareBashTemplatedNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdBashTemplatedName y = (TdBashTemplatedName)(xP);
			// Name is held as an atom value, not a compound node, so PrepareAtomValueMatcher is
			// used.
			return Factory.CreateTdBashTemplatedNameMatcher(PrepareAtomValueMatcher(y.Name, ctxt));
		}
		public virtual IMatcher PrepareAllOperationsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdAllOperations y = (TdAllOperations)(xP);
			return Factory.CreateTdAllOperationsMatcher();
		}
		public virtual IMatcher PrepareGrantOperationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdGrantOperation y = (TdGrantOperation)(xP);
			return Factory.CreateTdGrantOperationMatcher();
		}
		public virtual IMatcher PrepareOperationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdOperation y = (TdOperation)(xP);
			// Uses PrepareSequenceTypeMatcher, not the compound variant used for the other
			// operation list in this file.
			return Factory.CreateTdOperationMatcher(PrepareSequenceTypeMatcher(y.Operations, ctxt));
		}
		public virtual IMatcher PrepareOperationsListMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdOperationsList y = (TdOperationsList)(xP);
			// Operations here is a list of compound nodes, prepared with
			// PrepareCompoundSequenceTypeMatcher.
			return Factory.CreateTdOperationsListMatcher(PrepareCompoundSequenceTypeMatcher(y.Operations, ctxt));
		}
		public virtual IMatcher PrepareEqlMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdEql y = (TdEql)(xP);
			// Comparison nodes share one shape: Left, an optional atom Alias flagged false, then
			// Right. The middle argument is the alias, so it must stay between the two operands.
			return Factory.CreateTdEqlMatcher(PrepareTypeMatcher(y.Left, ctxt),
			PrepareOptionTypeMatcher(false, y.Alias.HasValue ? PrepareAtomValueMatcher(y.Alias.Value, ctxt) : null),
			PrepareTypeMatcher(y.Right, ctxt));
		}
		public virtual IMatcher PrepareGtMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdGt y = (TdGt)(xP);
			// Follows the same Left, optional Alias, Right order as the equality matcher.
			return Factory.CreateTdGtMatcher(PrepareTypeMatcher(y.Left, ctxt),
			PrepareOptionTypeMatcher(false, y.Alias.HasValue ? PrepareAtomValueMatcher(y.Alias.Value, ctxt) : null),
			PrepareTypeMatcher(y.Right, ctxt));
		}
		public virtual IMatcher PrepareGtEqMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdGtEq y = (TdGtEq)(xP);
			// Follows the same Left, optional Alias, Right order as the equality matcher.
			return Factory.CreateTdGtEqMatcher(PrepareTypeMatcher(y.Left, ctxt),
			PrepareOptionTypeMatcher(false, y.Alias.HasValue ? PrepareAtomValueMatcher(y.Alias.Value, ctxt) : null),
			PrepareTypeMatcher(y.Right, ctxt));
		}
		public virtual IMatcher PrepareLtMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdLt y = (TdLt)(xP);
			// Follows the same Left, optional Alias, Right order as the equality matcher.
			return Factory.CreateTdLtMatcher(PrepareTypeMatcher(y.Left, ctxt),
			PrepareOptionTypeMatcher(false, y.Alias.HasValue ? PrepareAtomValueMatcher(y.Alias.Value, ctxt) : null),
			PrepareTypeMatcher(y.Right, ctxt));
		}
		public virtual IMatcher PrepareLtEqMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdLtEq y = (TdLtEq)(xP);
			// Follows the same Left, optional Alias, Right order as the equality matcher.
			return Factory.CreateTdLtEqMatcher(PrepareTypeMatcher(y.Left, ctxt),
			PrepareOptionTypeMatcher(false, y.Alias.HasValue ? PrepareAtomValueMatcher(y.Alias.Value, ctxt) : null),
			PrepareTypeMatcher(y.Right, ctxt));
		}
		public virtual IMatcher PrepareNeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdNe y = (TdNe)(xP);
			// Follows the same Left, optional Alias, Right order as the equality matcher.
			return Factory.CreateTdNeMatcher(PrepareTypeMatcher(y.Left, ctxt),
			PrepareOptionTypeMatcher(false, y.Alias.HasValue ? PrepareAtomValueMatcher(y.Alias.Value, ctxt) : null),
			PrepareTypeMatcher(y.Right, ctxt));
		}
		public virtual IMatcher PrepareNotEqMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdNotEq y = (TdNotEq)(xP);
			// Adds a required two-way choice for Not between Left and Alias, with both branches as
			// atom values. Kind 1 takes Value1 and any other Kind takes Value2, so the factory
			// receives four matchers here instead of three.
			return Factory.CreateTdNotEqMatcher(PrepareTypeMatcher(y.Left, ctxt),
			PrepareChoiceTypeMatcher((int)y.Not.Kind, y.Not.Kind == 1 ? PrepareAtomValueMatcher(y.Not.Value1, ctxt) : PrepareAtomValueMatcher(y.Not.Value2, ctxt)), 
			PrepareOptionTypeMatcher(false, y.Alias.HasValue ? PrepareAtomValueMatcher(y.Alias.Value, ctxt) : null),
			PrepareTypeMatcher(y.Right, ctxt));
		}
		public virtual IMatcher PrepareConcatenationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdConcatenation y = (TdConcatenation)(xP);
			// Has no alias part, only the two required operands in Left then Right order.
			return Factory.CreateTdConcatenationMatcher(PrepareTypeMatcher(y.Left, ctxt),
			PrepareTypeMatcher(y.Right, ctxt));
		}
		public virtual IMatcher PreparePIntersectExprMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdPIntersectExpr y = (TdPIntersectExpr)(xP);
			// Like concatenation, takes only Left and Right operands.
			return Factory.CreateTdPIntersectExprMatcher(PrepareTypeMatcher(y.Left, ctxt),
			PrepareTypeMatcher(y.Right, ctxt));
		}
		public virtual IMatcher PrepareOptionAbsentOnNullMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdOptionAbsentOnNull y = (TdOptionAbsentOnNull)(xP);
			// The null-handling option nodes through PrepareOptionNullOnNullMatcher carry no child
			// parts, so each returns a factory matcher built without arguments.
			return Factory.CreateTdOptionAbsentOnNullMatcher();
		}
		public virtual IMatcher PrepareOptionEmptyOnNullMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdOptionEmptyOnNull y = (TdOptionEmptyOnNull)(xP);
			return Factory.CreateTdOptionEmptyOnNullMatcher();
		}
		public virtual IMatcher PrepareOptionNilOnNoContentMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdOptionNilOnNoContent y = (TdOptionNilOnNoContent)(xP);
			return Factory.CreateTdOptionNilOnNoContentMatcher();
		}
		public virtual IMatcher PrepareOptionNilOnNullMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdOptionNilOnNull y = (TdOptionNilOnNull)(xP);
			return Factory.CreateTdOptionNilOnNullMatcher();
		}
		public virtual IMatcher PrepareOptionNullOnNullMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdOptionNullOnNull y = (TdOptionNullOnNull)(xP);
			return Factory.CreateTdOptionNullOnNullMatcher();
		}
		public virtual IMatcher PrepareCaseSpecificKeywordMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdCaseSpecificKeyword y = (TdCaseSpecificKeyword)(xP);
			return Factory.CreateTdCaseSpecificKeywordMatcher();
		}
		public virtual IMatcher PrepareCaseSpecificPhraseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdCaseSpecificPhrase y = (TdCaseSpecificPhrase)(xP);
			// Not is an optional compound part placed before the required Keyword part.
			return Factory.CreateTdCaseSpecificPhraseMatcher(PrepareOptionTypeMatcher(true, y.Not.HasValue ? PrepareTypeMatcher(y.Not.Value, ctxt) : null),
			PrepareTypeMatcher(y.Keyword, ctxt));
		}
		public virtual IMatcher PrepareCSKeywordMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdCSKeyword y = (TdCSKeyword)(xP);
			return Factory.CreateTdCSKeywordMatcher();
		}
		public virtual IMatcher PrepareCharacterSetPhraseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdCharacterSetPhrase y = (TdCharacterSetPhrase)(xP);
			// The three character-set phrase variants each prepare only their required
			// ServerCharacterSet part, in the same way.
			return Factory.CreateTdCharacterSetPhraseMatcher(PrepareTypeMatcher(y.ServerCharacterSet, ctxt));
		}
		public virtual IMatcher PrepareCharactersSetPhraseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdCharactersSetPhrase y = (TdCharactersSetPhrase)(xP);
			return Factory.CreateTdCharactersSetPhraseMatcher(PrepareTypeMatcher(y.ServerCharacterSet, ctxt));
		}
		public virtual IMatcher PrepareCharSetPhraseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdCharSetPhrase y = (TdCharSetPhrase)(xP);
			return Factory.CreateTdCharSetPhraseMatcher(PrepareTypeMatcher(y.ServerCharacterSet, ctxt));
		}
		public virtual IMatcher PrepareUcKeywordMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdUcKeyword y = (TdUcKeyword)(xP);
			// Has no child parts, so the matcher is created without arguments.
			return Factory.CreateTdUcKeywordMatcher();
		}
	}
}
