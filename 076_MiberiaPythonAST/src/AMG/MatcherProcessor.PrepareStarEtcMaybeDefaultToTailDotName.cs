/*
 * Builds a matcher for each of many Python syntax nodes by casting the incoming compound to its
 * concrete node type, preparing a matcher for each child, and passing those to the matching
 * Factory create method. Required compound children go through PrepareTypeMatcher and token
 * children through PrepareAtomValueMatcher. Lists go through PrepareCompoundSequenceTypeMatcher or
 * PrepareSequenceTypeMatcher, and optional children through PrepareOptionTypeMatcher, which
 * receives null when the child is absent. The same ctxt is passed down to every child call, so
 * preparation recurses through the tree with one shared context. Because each method is virtual, a
 * derived processor can replace how a single node type is prepared without touching the others.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Python.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public virtual IMatcher PrepareStarEtcMaybeDefaultMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// The cast throws InvalidCastException if xP is not a PyStarEtcMaybeDefault, so each
			// compound must reach only the Prepare method for its own node type; every method
			// below depends on the same kind of cast.
			var x = (PyStarEtcMaybeDefault) xP;

			// C# evaluates arguments left to right, so the parameter list is prepared before Kwds.
			// When Kwds has no value, an option matcher is still built from null, so the factory
			// always receives both arguments. The true flag is the value this class passes for
			// every optional child prepared with PrepareTypeMatcher.
			return Factory.CreatePyStarEtcMaybeDefaultMatcher(PrepareCompoundSequenceTypeMatcher(x.ParamMaybeDefault, ctxt), PrepareOptionTypeMatcher(true, x.Kwds.HasValue ? PrepareTypeMatcher(x.Kwds.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareStarEtcNoDefaultMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyStarEtcNoDefault) xP;

			// This has the same shape as the maybe-default variant plus a leading required
			// parameter. The factory receives three matchers in the order: single parameter,
			// parameter list, optional Kwds.
			return Factory.CreatePyStarEtcNoDefaultMatcher(PrepareTypeMatcher(x.ParamNoDefault, ctxt), PrepareCompoundSequenceTypeMatcher(x.ParamsMaybeDefault, ctxt), PrepareOptionTypeMatcher(true, x.Kwds.HasValue ? PrepareTypeMatcher(x.Kwds.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareTypeCommentSuffixCommaMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyTypeCommentSuffixComma) xP;

			// When TypeComment has no value, PrepareOptionTypeMatcher is called with null instead
			// of being skipped, so the suffix matcher always wraps exactly one option matcher.
			return Factory.CreatePyTypeCommentSuffixCommaMatcher(PrepareOptionTypeMatcher(true, x.TypeComment.HasValue ? PrepareTypeMatcher(x.TypeComment.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareTypeCommentSuffixSingleMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyTypeCommentSuffixSingle) xP;

			// This has the same shape as the comma suffix method; only the cast target and the
			// factory method differ.
			return Factory.CreatePyTypeCommentSuffixSingleMatcher(PrepareOptionTypeMatcher(true, x.TypeComment.HasValue ? PrepareTypeMatcher(x.TypeComment.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareIf2Matcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyIf2) xP;

			// Children are prepared in the order condition, then, else. An If2 without Else still
			// produces an option matcher, built from null, so it differs from one with Else only
			// inside that option.
			return Factory.CreatePyIf2Matcher(PrepareTypeMatcher(x.Condition, ctxt), PrepareTypeMatcher(x.Then, ctxt), PrepareOptionTypeMatcher(true, x.Else.HasValue ? PrepareTypeMatcher(x.Else.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareAssignment2Matcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyAssignment2) xP;

			// Both sides are required compound children, so neither is wrapped in an option
			// matcher.
			return Factory.CreatePyAssignment2Matcher(PrepareTypeMatcher(x.Left, ctxt), PrepareTypeMatcher(x.Right, ctxt));
		}

		public virtual IMatcher PrepareAugAssignMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyAugAssign) xP;

			// The operator is a token, so it is prepared as an atom value rather than through
			// PrepareTypeMatcher.
			return Factory.CreatePyAugAssignMatcher(PrepareAtomValueMatcher(x.AssignOperator, ctxt));
		}

		public virtual IMatcher PrepareCommaExprMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyCommaExpr) xP;

			return Factory.CreatePyCommaExprMatcher(PrepareTypeMatcher(x.Expr, ctxt));
		}

		public virtual IMatcher PrepareExprStatMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyExprStat) xP;

			return Factory.CreatePyExprStatMatcher(PrepareTypeMatcher(x.Expr, ctxt));
		}

		public virtual IMatcher PrepareFor2Matcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyFor2) xP;

			// There are three required children in the order variable, sequence, body; unlike the
			// while form, no optional else is prepared here.
			return Factory.CreatePyFor2Matcher(PrepareTypeMatcher(x.Variable, ctxt), PrepareTypeMatcher(x.ASequence, ctxt), PrepareTypeMatcher(x.Body, ctxt));
		}

		public virtual IMatcher PrepareWhile2Matcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyWhile2) xP;

			// This follows the If2 pattern: condition and body are required, and Else is optional,
			// with null passed when it has no value.
			return Factory.CreatePyWhile2Matcher(PrepareTypeMatcher(x.Condition, ctxt), PrepareTypeMatcher(x.Body, ctxt), PrepareOptionTypeMatcher(true, x.Else.HasValue ? PrepareTypeMatcher(x.Else.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareAssignAnnotatedRhsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyAssignAnnotatedRhs) xP;

			return Factory.CreatePyAssignAnnotatedRhsMatcher(PrepareTypeMatcher(x.AnnottatedRhs, ctxt));
		}

		public virtual IMatcher PrepareAssignAugAssignMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyAssignAugAssign) xP;

			// All three children are required, so no option matcher appears in this node's
			// matcher.
			return Factory.CreatePyAssignAugAssignMatcher(PrepareTypeMatcher(x.SingleTarget, ctxt), PrepareTypeMatcher(x.AugAssign, ctxt), PrepareTypeMatcher(x.Annotated, ctxt));
		}

		public virtual IMatcher PrepareAssignNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyAssignName) xP;

			// Name is a token prepared as an atom value, while Expr is a compound. The annotated
			// right-hand side is optional and becomes an option matcher built from null when
			// absent.
			return Factory.CreatePyAssignNameMatcher(PrepareAtomValueMatcher(x.Name, ctxt), PrepareTypeMatcher(x.Expr, ctxt), PrepareOptionTypeMatcher(true, x.AssignAnnotatedRhs.HasValue ? PrepareTypeMatcher(x.AssignAnnotatedRhs.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareAssignSingleMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyAssignSingle) xP;

			// This is the same shape as the name form, except the target is a compound prepared
			// through PrepareTypeMatcher instead of an atom value.
			return Factory.CreatePyAssignSingleMatcher(PrepareTypeMatcher(x.SingleTarget, ctxt), PrepareTypeMatcher(x.Expr, ctxt), PrepareOptionTypeMatcher(true, x.AssignAnnotatedRhs.HasValue ? PrepareTypeMatcher(x.AssignAnnotatedRhs.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareAssignSingleSubsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyAssignSingleSubs) xP;

			// This is the same three-part shape as the single-target form, with the subscript or
			// attribute target prepared as a compound.
			return Factory.CreatePyAssignSingleSubsMatcher(PrepareTypeMatcher(x.SingleSubscrptAttributeTarget, ctxt), PrepareTypeMatcher(x.Expr, ctxt), PrepareOptionTypeMatcher(true, x.AssignAnnotatedRhs.HasValue ? PrepareTypeMatcher(x.AssignAnnotatedRhs.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareAssignStarMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyAssignStar) xP;

			// Each element of the target list is a compound, so the list goes through
			// PrepareCompoundSequenceTypeMatcher; one required right-hand side follows it.
			return Factory.CreatePyAssignStarMatcher(PrepareCompoundSequenceTypeMatcher(x.StarTargetsAssign, ctxt), PrepareTypeMatcher(x.AnnotatedRhs, ctxt));
		}

		public virtual IMatcher PrepareStarTargetsAssignMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyStarTargetsAssign) xP;

			return Factory.CreatePyStarTargetsAssignMatcher(PrepareTypeMatcher(x.StarTargets, ctxt));
		}

		public virtual IMatcher PrepareAsNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyAsName) xP;

			return Factory.CreatePyAsNameMatcher(PrepareAtomValueMatcher(x.Name, ctxt));
		}

		public virtual IMatcher PrepareExceptMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyExcept) xP;

			// The optional expression-with-alias part comes first and the required body second,
			// matching the factory's argument order.
			return Factory.CreatePyExceptMatcher(PrepareOptionTypeMatcher(true, x.ExprAsName.HasValue ? PrepareTypeMatcher(x.ExprAsName.Value, ctxt) : null), PrepareTypeMatcher(x.Body, ctxt));
		}

		public virtual IMatcher PrepareExceptsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyExcepts) xP;

			// Else and Finally are independent options. Any of the four present/absent
			// combinations still produces the same three-argument factory call, with null inside
			// the missing options.
			return Factory.CreatePyExceptsMatcher(PrepareCompoundSequenceTypeMatcher(x.Excepts, ctxt), PrepareOptionTypeMatcher(true, x.Else.HasValue ? PrepareTypeMatcher(x.Else.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.Finally.HasValue ? PrepareTypeMatcher(x.Finally.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareExprAsNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyExprAsName) xP;

			return Factory.CreatePyExprAsNameMatcher(PrepareTypeMatcher(x.Expr, ctxt), PrepareOptionTypeMatcher(true, x.AsName.HasValue ? PrepareTypeMatcher(x.AsName.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareDotOrEllipsisMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyDotOrEllipsis) xP;

			return Factory.CreatePyDotOrEllipsisMatcher(PrepareAtomValueMatcher(x.Punctuator, ctxt));
		}

		public virtual IMatcher PrepareDottedAsNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyDottedAsName) xP;

			// The alias is optional; without it the dotted name alone is paired with an option
			// matcher built from null.
			return Factory.CreatePyDottedAsNameMatcher(PrepareTypeMatcher(x.DottedName, ctxt), PrepareOptionTypeMatcher(true, x.Alias.HasValue ? PrepareTypeMatcher(x.Alias.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareDottedNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyDottedName) xP;

			// Names goes to PrepareSequenceTypeMatcher, not the compound sequence helper used for
			// other lists here. The global and nonlocal statements below use the same helper for
			// their names.
			return Factory.CreatePyDottedNameMatcher(PrepareSequenceTypeMatcher(x.Names, ctxt));
		}

		public virtual IMatcher PrepareImportFromAsNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyImportFromAsName) xP;

			// The imported name is a token, while its alias is an optional compound.
			return Factory.CreatePyImportFromAsNameMatcher(PrepareAtomValueMatcher(x.Name, ctxt), PrepareOptionTypeMatcher(true, x.AsName.HasValue ? PrepareTypeMatcher(x.AsName.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareImportFromAsNamesMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyImportFromAsNames) xP;

			return Factory.CreatePyImportFromAsNamesMatcher(PrepareCompoundSequenceTypeMatcher(x.ImportFromAsNames, ctxt));
		}

		public virtual IMatcher PrepareImportFromAsNameSeqMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyImportFromAsNameSeq) xP;

			return Factory.CreatePyImportFromAsNameSeqMatcher(PrepareTypeMatcher(x.ImportFromAsNames, ctxt));
		}

		public virtual IMatcher PrepareImportFromAsNamesPSeqMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyImportFromAsNamesPSeq) xP;

			// The trailing comma is an optional token. Its matcher comes from
			// PrepareAtomValueMatcher, and the flag is false, which is the value this class passes
			// for every optional token; optional compound children get true.
			return Factory.CreatePyImportFromAsNamesPSeqMatcher(PrepareTypeMatcher(x.ImportFromAsNames, ctxt), PrepareOptionTypeMatcher(false, x.Comma.HasValue ? PrepareAtomValueMatcher(x.Comma.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareImportFromAsStarMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyImportFromAsStar) xP;


			// The node has no children, so the factory call takes no arguments. The cast still
			// throws when xP is the wrong node type, and the same holds for the other childless
			// statements below.
			return Factory.CreatePyImportFromAsStarMatcher();
		}

		public virtual IMatcher PrepareImportFromDotMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyImportFromDot) xP;

			// The leading dots or ellipses form a compound list and come before the required
			// import targets.
			return Factory.CreatePyImportFromDotMatcher(PrepareCompoundSequenceTypeMatcher(x.DotOrEllipsis, ctxt), PrepareTypeMatcher(x.ImportFromTargets, ctxt));
		}

		public virtual IMatcher PrepareImportFromDotNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyImportFromDotName) xP;

			// This differs from the dot-only form by a required dotted name prepared between the
			// dots and the targets.
			return Factory.CreatePyImportFromDotNameMatcher(PrepareCompoundSequenceTypeMatcher(x.DotOrEllipses, ctxt), PrepareTypeMatcher(x.DottedName, ctxt), PrepareTypeMatcher(x.ImportFromTargets, ctxt));
		}

		public virtual IMatcher PrepareImportNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyImportName) xP;

			return Factory.CreatePyImportNameMatcher(PrepareCompoundSequenceTypeMatcher(x.DottedAsNames, ctxt));
		}

		public virtual IMatcher PrepareAssertStatMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyAssertStat) xP;

			// The second part, introduced by a comma, is optional and becomes an option matcher
			// built from null when absent.
			return Factory.CreatePyAssertStatMatcher(PrepareTypeMatcher(x.Expr, ctxt), PrepareOptionTypeMatcher(true, x.CommaExpr.HasValue ? PrepareTypeMatcher(x.CommaExpr.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareBreakMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyBreak) xP;


			return Factory.CreatePyBreakMatcher();
		}

		public virtual IMatcher PrepareContinueMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyContinue) xP;


			return Factory.CreatePyContinueMatcher();
		}

		public virtual IMatcher PrepareDelStatMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyDelStat) xP;

			return Factory.CreatePyDelStatMatcher(PrepareTypeMatcher(x.Targets, ctxt));
		}

		public virtual IMatcher PrepareEmptyStatMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyEmptyStat) xP;


			return Factory.CreatePyEmptyStatMatcher();
		}

		public virtual IMatcher PrepareGlobalStatMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyGlobalStat) xP;

			return Factory.CreatePyGlobalStatMatcher(PrepareSequenceTypeMatcher(x.Names, ctxt));
		}

		public virtual IMatcher PrepareMigrationNoteMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyMigrationNote) xP;


			return Factory.CreatePyMigrationNoteMatcher();
		}

		public virtual IMatcher PrepareNonLocalStatMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyNonLocalStat) xP;

			return Factory.CreatePyNonLocalStatMatcher(PrepareSequenceTypeMatcher(x.Names, ctxt));
		}

		public virtual IMatcher PreparePassMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyPass) xP;


			return Factory.CreatePyPassMatcher();
		}

		public virtual IMatcher PrepareReturnMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyReturn) xP;

			// In x.Value.Value, the first Value is the node's optional property and the second
			// reads its content, which is only done after HasValue is checked.
			return Factory.CreatePyReturnMatcher(PrepareOptionTypeMatcher(true, x.Value.HasValue ? PrepareTypeMatcher(x.Value.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareSimpleStatMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PySimpleStat) xP;

			// The statement list is a compound sequence. The trailing semicolon is an optional
			// token, so it uses flag false like the other optional tokens.
			return Factory.CreatePySimpleStatMatcher(PrepareCompoundSequenceTypeMatcher(x.SmallStats, ctxt), PrepareOptionTypeMatcher(false, x.SemiColon.HasValue ? PrepareAtomValueMatcher(x.SemiColon.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareStarExprsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyStarExprs) xP;

			// This follows the same pattern as the simple statement: a compound list followed by
			// an optional trailing comma token with flag false.
			return Factory.CreatePyStarExprsMatcher(PrepareCompoundSequenceTypeMatcher(x.StarExprs, ctxt), PrepareOptionTypeMatcher(false, x.Comma.HasValue ? PrepareAtomValueMatcher(x.Comma.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareUnsupportedStatMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyUnsupportedStat) xP;


			return Factory.CreatePyUnsupportedStatMatcher();
		}

		public virtual IMatcher PrepareYieldStatMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyYieldStat) xP;

			return Factory.CreatePyYieldStatMatcher(PrepareTypeMatcher(x.YieldExpr, ctxt));
		}

		public virtual IMatcher PrepareFromExprMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyFromExpr) xP;

			return Factory.CreatePyFromExprMatcher(PrepareTypeMatcher(x.Expr, ctxt));
		}

		public virtual IMatcher PrepareRaiseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyRaise) xP;

			// A PyRaise without Expr still yields a matcher holding an option matcher built from
			// null. The expression-with-from form is a separate node prepared below.
			return Factory.CreatePyRaiseMatcher(PrepareOptionTypeMatcher(true, x.Expr.HasValue ? PrepareTypeMatcher(x.Expr.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareRaiseExprMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyRaiseExpr) xP;

			// Expr is required here, and FromExpr is optional; FromExpr is prepared through
			// PrepareTypeMatcher, which dispatches to its own node's Prepare method.
			return Factory.CreatePyRaiseExprMatcher(PrepareTypeMatcher(x.Expr, ctxt), PrepareOptionTypeMatcher(true, x.FromExpr.HasValue ? PrepareTypeMatcher(x.FromExpr.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareFStringMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyFString) xP;

			// The F, R and U string methods differ only in the cast target and factory method;
			// each prepares its literal token as an atom value.
			return Factory.CreatePyFStringMatcher(PrepareAtomValueMatcher(x.Literal, ctxt));
		}

		public virtual IMatcher PrepareRStringMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyRString) xP;

			return Factory.CreatePyRStringMatcher(PrepareAtomValueMatcher(x.Literal, ctxt));
		}

		public virtual IMatcher PrepareUStringMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyUString) xP;

			return Factory.CreatePyUStringMatcher(PrepareAtomValueMatcher(x.Literal, ctxt));
		}

		public virtual IMatcher PrepareTailArgumentsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyTailArguments) xP;

			// The arguments are optional, so a tail with no arguments produces an option matcher
			// built from null.
			return Factory.CreatePyTailArgumentsMatcher(PrepareOptionTypeMatcher(true, x.Arguments.HasValue ? PrepareTypeMatcher(x.Arguments.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareTailBSlicesMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyTailBSlices) xP;

			return Factory.CreatePyTailBSlicesMatcher(PrepareTypeMatcher(x.BracedSlices, ctxt));
		}

		public virtual IMatcher PrepareTailDotNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (PyTailDotName) xP;

			// The optional backslash token is prepared first with flag false, like the other
			// optional tokens, and the required dot name follows it in the factory arguments.
			return Factory.CreatePyTailDotNameMatcher(PrepareOptionTypeMatcher(false, x.BackSlash.HasValue ? PrepareAtomValueMatcher(x.BackSlash.Value, ctxt) : null), PrepareTypeMatcher(x.DotName, ctxt));
		}
	}
}
