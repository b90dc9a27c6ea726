/*
 * Builds matcher trees for PostgreSQL-specific AST nodes: table locking and its lock modes, the
 * merge do-nothing action, binary and unary operators, alias parameters and named argument
 * assignments. Each method receives a node typed only as ICompound and casts it to its concrete
 * type. It then prepares a matcher for every child with the base helpers (PrepareTypeMatcher,
 * PrepareAtomValueMatcher, PrepareOptionTypeMatcher, PrepareCompoundSequenceTypeMatcher,
 * PrepareChoiceTypeMatcher) and passes those child matchers to the matching Factory method, so the
 * resulting matcher mirrors the node's shape. The same IPrepareContext is handed unchanged to
 * every child call, and every method is virtual so a subclass can replace preparation for one node
 * kind.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Pg.Sql.Ast.AMG
{
	/// <summary>
	/// Partial class of MatcherProcessors representing the MatcherProcessor that target source nodes.
	/// This partial class was generated.
	/// </summary>
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// Prepares a matcher for a node that has no children. The matcher created by the factory
		/// takes no arguments, so this matcher can tell nodes apart only by their kind.
		/// </summary>
		public virtual IMatcher PrepareShareRowExclusiveMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// The cast is done only to check the node's type, and its result is discarded. A node
			// of any other type makes this cast throw InvalidCastException, where an as-cast would
			// have returned null silently.
			_ = (PgShareRowExclusive)xP;
			return Factory.CreatePgShareRowExclusiveMatcher();
		}
		/// <summary>
		/// Follows the same leaf pattern as the share-row-exclusive method above, including the
		/// throwing type check.
		/// </summary>
		public virtual IMatcher PrepareShareUpdateExclusiveMatcher(ICompound xP, IPrepareContext ctxt)
		{
			_ = (PgShareUpdateExclusive)xP;
			return Factory.CreatePgShareUpdateExclusiveMatcher();
		}
		/// <summary>
		/// Wraps the single OptsMode child in a matcher prepared by the generic PrepareTypeMatcher
		/// dispatch.
		/// </summary>
		public virtual IMatcher PrepareLockModeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// The as-cast returns null for a node of another type, so the OptsMode access on the
			// next line would then throw NullReferenceException instead of InvalidCastException.
			PgLockMode xPgLockMode = xP as PgLockMode;
			return Factory.CreatePgLockModeMatcher(PrepareTypeMatcher(xPgLockMode.OptsMode, ctxt));
		}
		/// <summary>
		/// Builds the lock-table matcher from five child matchers. Their argument order (Table,
		/// Only, TableName, LockMode, Nowait) must match the factory's parameter order, because the
		/// matcher is positional. TableName is always present and gets a sequence matcher. The
		/// other four are optional and are each wrapped by PrepareOptionTypeMatcher.
		/// </summary>
		public virtual IMatcher PrepareLockTableMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgLockTable xPgLockTable = xP as PgLockTable;
			// When an optional part has no value, null is passed as the inner matcher, so an empty
			// option still takes its slot. For example, a node with only Table and TableName set
			// yields: option(false, atom matcher), option(false, null), sequence matcher,
			// option(true, null), option(false, null). The flag is true only for LockMode, the one
			// option whose value is a compound node prepared with PrepareTypeMatcher. It is false
			// for the three atom-valued options, which go through PrepareAtomValueMatcher.
			return Factory.CreatePgLockTableMatcher(PrepareOptionTypeMatcher(
				false,
				xPgLockTable.Table.HasValue ? PrepareAtomValueMatcher(xPgLockTable.Table.Value, ctxt): null),
				PrepareOptionTypeMatcher(
				false,
				xPgLockTable.Only.HasValue ? PrepareAtomValueMatcher(xPgLockTable.Only.Value, ctxt): null),
				PrepareCompoundSequenceTypeMatcher(xPgLockTable.TableName, ctxt),
				PrepareOptionTypeMatcher(true, xPgLockTable.LockMode.HasValue ? PrepareTypeMatcher(xPgLockTable.LockMode.Value, ctxt) : null),
				PrepareOptionTypeMatcher(
				false,
				xPgLockTable.Nowait.HasValue ? PrepareAtomValueMatcher(xPgLockTable.Nowait.Value, ctxt): null));
		}
		/// <summary>
		/// A leaf node handled like the two lock-mode keywords: the cast checks its type, and a
		/// matcher with no arguments is created.
		/// </summary>
		public virtual IMatcher PrepareMergeDoNothingSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			_ = (PgMergeDoNothingSpecification)xP;
			return Factory.CreatePgMergeDoNothingSpecificationMatcher();
		}
		/// <summary>
		/// Starts a run of binary-operator methods that all share one shape. Each method prepares
		/// Left and then Right with PrepareTypeMatcher and passes them in that order to the
		/// factory. C# evaluates arguments left to right, so the Left subtree is fully prepared
		/// before the Right subtree is started.
		/// </summary>
		public virtual IMatcher PrepareAdjacentOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgAdjacentOperator xPgAdjacentOperator = xP as PgAdjacentOperator;
			// Swapping the two arguments would build a matcher that pairs the pattern's left
			// operand with the candidate's right operand.
			return Factory.CreatePgAdjacentOperatorMatcher(PrepareTypeMatcher(xPgAdjacentOperator.Left, ctxt), PrepareTypeMatcher(xPgAdjacentOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareAllTopKeyOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgAllTopKeyOperator xPgAllTopKeyOperator = xP as PgAllTopKeyOperator;
			return Factory.CreatePgAllTopKeyOperatorMatcher(PrepareTypeMatcher(xPgAllTopKeyOperator.Left, ctxt), PrepareTypeMatcher(xPgAllTopKeyOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareAndQueryOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgAndQueryOperator xPgAndQueryOperator = xP as PgAndQueryOperator;
			return Factory.CreatePgAndQueryOperatorMatcher(PrepareTypeMatcher(xPgAndQueryOperator.Left, ctxt), PrepareTypeMatcher(xPgAndQueryOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareAnyTopKeyOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgAnyTopKeyOperator xPgAnyTopKeyOperator = xP as PgAnyTopKeyOperator;
			return Factory.CreatePgAnyTopKeyOperatorMatcher(PrepareTypeMatcher(xPgAnyTopKeyOperator.Left, ctxt), PrepareTypeMatcher(xPgAnyTopKeyOperator.Right, ctxt));
		}
		/// <summary>
		/// Follows the same Left/Right preparation as the other binary operators.
		/// </summary>
		public virtual IMatcher PrepareArePararellOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgArePararellOperator xPgArePararellOperator = xP as PgArePararellOperator;
			return Factory.CreatePgArePararellOperatorMatcher(PrepareTypeMatcher(xPgArePararellOperator.Left, ctxt), PrepareTypeMatcher(xPgArePararellOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareArePerpendicularOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgArePerpendicularOperator xPgArePerpendicularOperator = xP as PgArePerpendicularOperator;
			return Factory.CreatePgArePerpendicularOperatorMatcher(PrepareTypeMatcher(xPgArePerpendicularOperator.Left, ctxt), PrepareTypeMatcher(xPgArePerpendicularOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareAreTheSameOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgAreTheSameOperator xPgAreTheSameOperator = xP as PgAreTheSameOperator;
			return Factory.CreatePgAreTheSameOperatorMatcher(PrepareTypeMatcher(xPgAreTheSameOperator.Left, ctxt), PrepareTypeMatcher(xPgAreTheSameOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareClosestPointOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgClosestPointOperator xPgClosestPointOperator = xP as PgClosestPointOperator;
			return Factory.CreatePgClosestPointOperatorMatcher(PrepareTypeMatcher(xPgClosestPointOperator.Left, ctxt), PrepareTypeMatcher(xPgClosestPointOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareDeleteFieldOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgDeleteFieldOperator xPgDeleteFieldOperator = xP as PgDeleteFieldOperator;
			return Factory.CreatePgDeleteFieldOperatorMatcher(PrepareTypeMatcher(xPgDeleteFieldOperator.Left, ctxt), PrepareTypeMatcher(xPgDeleteFieldOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareDistanceBetweenOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgDistanceBetweenOperator xPgDistanceBetweenOperator = xP as PgDistanceBetweenOperator;
			return Factory.CreatePgDistanceBetweenOperatorMatcher(PrepareTypeMatcher(xPgDistanceBetweenOperator.Left, ctxt), PrepareTypeMatcher(xPgDistanceBetweenOperator.Right, ctxt));
		}
		/// <summary>
		/// Both operands recurse through PrepareTypeMatcher, so nested operator expressions on
		/// either side get their own matcher subtrees.
		/// </summary>
		public virtual IMatcher PrepareExclusiveOrOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgExclusiveOrOperator xPgExclusiveOrOperator = xP as PgExclusiveOrOperator;
			return Factory.CreatePgExclusiveOrOperatorMatcher(PrepareTypeMatcher(xPgExclusiveOrOperator.Left, ctxt), PrepareTypeMatcher(xPgExclusiveOrOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareExponentiationOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgExponentiationOperator xPgExponentiationOperator = xP as PgExponentiationOperator;
			return Factory.CreatePgExponentiationOperatorMatcher(PrepareTypeMatcher(xPgExponentiationOperator.Left, ctxt), PrepareTypeMatcher(xPgExponentiationOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareExtendAboveOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgExtendAboveOperator xPgExtendAboveOperator = xP as PgExtendAboveOperator;
			return Factory.CreatePgExtendAboveOperatorMatcher(PrepareTypeMatcher(xPgExtendAboveOperator.Left, ctxt), PrepareTypeMatcher(xPgExtendAboveOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareExtendBelowOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgExtendBelowOperator xPgExtendBelowOperator = xP as PgExtendBelowOperator;
			return Factory.CreatePgExtendBelowOperatorMatcher(PrepareTypeMatcher(xPgExtendBelowOperator.Left, ctxt), PrepareTypeMatcher(xPgExtendBelowOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareExtendLeftOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgExtendLeftOperator xPgExtendLeftOperator = xP as PgExtendLeftOperator;
			return Factory.CreatePgExtendLeftOperatorMatcher(PrepareTypeMatcher(xPgExtendLeftOperator.Left, ctxt), PrepareTypeMatcher(xPgExtendLeftOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareExtendRightOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgExtendRightOperator xPgExtendRightOperator = xP as PgExtendRightOperator;
			return Factory.CreatePgExtendRightOperatorMatcher(PrepareTypeMatcher(xPgExtendRightOperator.Left, ctxt), PrepareTypeMatcher(xPgExtendRightOperator.Right, ctxt));
		}
		/// <summary>
		/// Follows the same two-operand pattern. The two extraction variants below differ only in
		/// the node and factory types they use.
		/// </summary>
		public virtual IMatcher PrepareExtractNOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgExtractNOperator xPgExtractNOperator = xP as PgExtractNOperator;
			return Factory.CreatePgExtractNOperatorMatcher(PrepareTypeMatcher(xPgExtractNOperator.Left, ctxt), PrepareTypeMatcher(xPgExtractNOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareExtractNTextOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgExtractNTextOperator xPgExtractNTextOperator = xP as PgExtractNTextOperator;
			return Factory.CreatePgExtractNTextOperatorMatcher(PrepareTypeMatcher(xPgExtractNTextOperator.Left, ctxt), PrepareTypeMatcher(xPgExtractNTextOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareExtractSubObjectOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgExtractSubObjectOperator xPgExtractSubObjectOperator = xP as PgExtractSubObjectOperator;
			return Factory.CreatePgExtractSubObjectOperatorMatcher(PrepareTypeMatcher(xPgExtractSubObjectOperator.Left, ctxt), PrepareTypeMatcher(xPgExtractSubObjectOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareExtractSubObjectTextOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgExtractSubObjectTextOperator xPgExtractSubObjectTextOperator = xP as PgExtractSubObjectTextOperator;
			return Factory.CreatePgExtractSubObjectTextOperatorMatcher(PrepareTypeMatcher(xPgExtractSubObjectTextOperator.Left, ctxt), PrepareTypeMatcher(xPgExtractSubObjectTextOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareIsAboveOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgIsAboveOperator xPgIsAboveOperator = xP as PgIsAboveOperator;
			return Factory.CreatePgIsAboveOperatorMatcher(PrepareTypeMatcher(xPgIsAboveOperator.Left, ctxt), PrepareTypeMatcher(xPgIsAboveOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareIsBelowOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgIsBelowOperator xPgIsBelowOperator = xP as PgIsBelowOperator;
			return Factory.CreatePgIsBelowOperatorMatcher(PrepareTypeMatcher(xPgIsBelowOperator.Left, ctxt), PrepareTypeMatcher(xPgIsBelowOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareIsTopKeyOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgIsTopKeyOperator xPgIsTopKeyOperator = xP as PgIsTopKeyOperator;
			return Factory.CreatePgIsTopKeyOperatorMatcher(PrepareTypeMatcher(xPgIsTopKeyOperator.Left, ctxt), PrepareTypeMatcher(xPgIsTopKeyOperator.Right, ctxt));
		}
		/// <summary>
		/// The left- and right-contained operators are separate node types with separate factory
		/// methods, so one never matches the other even when their operands are the same.
		/// </summary>
		public virtual IMatcher PrepareLeftContainedOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgLeftContainedOperator xPgLeftContainedOperator = xP as PgLeftContainedOperator;
			return Factory.CreatePgLeftContainedOperatorMatcher(PrepareTypeMatcher(xPgLeftContainedOperator.Left, ctxt), PrepareTypeMatcher(xPgLeftContainedOperator.Right, ctxt));
		}
		/// <summary>
		/// The case-sensitive, case-insensitive and negated match operators each have their own
		/// method, so each match flavour is a distinct node kind.
		/// </summary>
		public virtual IMatcher PrepareMatchInsensitiveOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgMatchInsensitiveOperator xPgMatchInsensitiveOperator = xP as PgMatchInsensitiveOperator;
			return Factory.CreatePgMatchInsensitiveOperatorMatcher(PrepareTypeMatcher(xPgMatchInsensitiveOperator.Left, ctxt), PrepareTypeMatcher(xPgMatchInsensitiveOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareMatchQueryOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgMatchQueryOperator xPgMatchQueryOperator = xP as PgMatchQueryOperator;
			return Factory.CreatePgMatchQueryOperatorMatcher(PrepareTypeMatcher(xPgMatchQueryOperator.Left, ctxt), PrepareTypeMatcher(xPgMatchQueryOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareMatchSensitiveOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgMatchSensitiveOperator xPgMatchSensitiveOperator = xP as PgMatchSensitiveOperator;
			return Factory.CreatePgMatchSensitiveOperatorMatcher(PrepareTypeMatcher(xPgMatchSensitiveOperator.Left, ctxt), PrepareTypeMatcher(xPgMatchSensitiveOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareNotMatchInsensitiveOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgNotMatchInsensitiveOperator xPgNotMatchInsensitiveOperator = xP as PgNotMatchInsensitiveOperator;
			return Factory.CreatePgNotMatchInsensitiveOperatorMatcher(PrepareTypeMatcher(xPgNotMatchInsensitiveOperator.Left, ctxt), PrepareTypeMatcher(xPgNotMatchInsensitiveOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareNotMatchSensitiveOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgNotMatchSensitiveOperator xPgNotMatchSensitiveOperator = xP as PgNotMatchSensitiveOperator;
			return Factory.CreatePgNotMatchSensitiveOperatorMatcher(PrepareTypeMatcher(xPgNotMatchSensitiveOperator.Left, ctxt), PrepareTypeMatcher(xPgNotMatchSensitiveOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareObjectIntersectOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgObjectIntersectOperator xPgObjectIntersectOperator = xP as PgObjectIntersectOperator;
			return Factory.CreatePgObjectIntersectOperatorMatcher(PrepareTypeMatcher(xPgObjectIntersectOperator.Left, ctxt), PrepareTypeMatcher(xPgObjectIntersectOperator.Right, ctxt));
		}
		/// <summary>
		/// Follows the same two-operand pattern as the path-check operator below.
		/// </summary>
		public virtual IMatcher PreparePathAnyItemOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgPathAnyItemOperator xPgPathAnyItemOperator = xP as PgPathAnyItemOperator;
			return Factory.CreatePgPathAnyItemOperatorMatcher(PrepareTypeMatcher(xPgPathAnyItemOperator.Left, ctxt), PrepareTypeMatcher(xPgPathAnyItemOperator.Right, ctxt));
		}
		public virtual IMatcher PreparePathCheckOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgPathCheckOperator xPgPathCheckOperator = xP as PgPathCheckOperator;
			return Factory.CreatePgPathCheckOperatorMatcher(PrepareTypeMatcher(xPgPathCheckOperator.Left, ctxt), PrepareTypeMatcher(xPgPathCheckOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareRightContainedOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgRightContainedOperator xPgRightContainedOperator = xP as PgRightContainedOperator;
			return Factory.CreatePgRightContainedOperatorMatcher(PrepareTypeMatcher(xPgRightContainedOperator.Left, ctxt), PrepareTypeMatcher(xPgRightContainedOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareStrictAboveOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgStrictAboveOperator xPgStrictAboveOperator = xP as PgStrictAboveOperator;
			return Factory.CreatePgStrictAboveOperatorMatcher(PrepareTypeMatcher(xPgStrictAboveOperator.Left, ctxt), PrepareTypeMatcher(xPgStrictAboveOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareStrictBelowOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgStrictBelowOperator xPgStrictBelowOperator = xP as PgStrictBelowOperator;
			return Factory.CreatePgStrictBelowOperatorMatcher(PrepareTypeMatcher(xPgStrictBelowOperator.Left, ctxt), PrepareTypeMatcher(xPgStrictBelowOperator.Right, ctxt));
		}
		/// <summary>
		/// The left and right subnet variants keep separate node and matcher types, just as the
		/// contained operators do.
		/// </summary>
		public virtual IMatcher PrepareSubNetLeftEqualOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgSubNetLeftEqualOperator xPgSubNetLeftEqualOperator = xP as PgSubNetLeftEqualOperator;
			return Factory.CreatePgSubNetLeftEqualOperatorMatcher(PrepareTypeMatcher(xPgSubNetLeftEqualOperator.Left, ctxt), PrepareTypeMatcher(xPgSubNetLeftEqualOperator.Right, ctxt));
		}
		public virtual IMatcher PrepareSubNetRightEqualOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgSubNetRightEqualOperator xPgSubNetRightEqualOperator = xP as PgSubNetRightEqualOperator;
			return Factory.CreatePgSubNetRightEqualOperatorMatcher(PrepareTypeMatcher(xPgSubNetRightEqualOperator.Left, ctxt), PrepareTypeMatcher(xPgSubNetRightEqualOperator.Right, ctxt));
		}
		/// <summary>
		/// A user-defined operation is prepared with the same Left/Right shape as the built-in
		/// binary operators. Nothing about which operator is applied goes into the matcher here.
		/// </summary>
		public virtual IMatcher PrepareUserDefinedOperationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgUserDefinedOperation xPgUserDefinedOperation = xP as PgUserDefinedOperation;
			return Factory.CreatePgUserDefinedOperationMatcher(PrepareTypeMatcher(xPgUserDefinedOperation.Left, ctxt), PrepareTypeMatcher(xPgUserDefinedOperation.Right, ctxt));
		}
		/// <summary>
		/// Starts the unary-operator methods. Each one prepares a matcher for its single Expr child
		/// and passes it to its factory method.
		/// </summary>
		public virtual IMatcher PrepareAbsoluteOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// Like the binary methods, an as-cast of a node of the wrong type leaves null, and
			// reading Expr then throws NullReferenceException.
			PgAbsoluteOperator xPgAbsoluteOperator = xP as PgAbsoluteOperator;
			return Factory.CreatePgAbsoluteOperatorMatcher(PrepareTypeMatcher(xPgAbsoluteOperator.Expr, ctxt));
		}
		public virtual IMatcher PrepareCenterPointOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgCenterPointOperator xPgCenterPointOperator = xP as PgCenterPointOperator;
			return Factory.CreatePgCenterPointOperatorMatcher(PrepareTypeMatcher(xPgCenterPointOperator.Expr, ctxt));
		}
		public virtual IMatcher PrepareCubeRootOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgCubeRootOperator xPgCubeRootOperator = xP as PgCubeRootOperator;
			return Factory.CreatePgCubeRootOperatorMatcher(PrepareTypeMatcher(xPgCubeRootOperator.Expr, ctxt));
		}
		/// <summary>
		/// The horizontal and vertical tests are separate unary node kinds, each with its own
		/// matcher.
		/// </summary>
		public virtual IMatcher PrepareIsHorizontalOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgIsHorizontalOperator xPgIsHorizontalOperator = xP as PgIsHorizontalOperator;
			return Factory.CreatePgIsHorizontalOperatorMatcher(PrepareTypeMatcher(xPgIsHorizontalOperator.Expr, ctxt));
		}
		public virtual IMatcher PrepareIsVerticalOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgIsVerticalOperator xPgIsVerticalOperator = xP as PgIsVerticalOperator;
			return Factory.CreatePgIsVerticalOperatorMatcher(PrepareTypeMatcher(xPgIsVerticalOperator.Expr, ctxt));
		}
		/// <summary>
		/// Follows the same single-Expr pattern as the other unary operators.
		/// </summary>
		public virtual IMatcher PrepareNegatesQueryOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgNegatesQueryOperator xPgNegatesQueryOperator = xP as PgNegatesQueryOperator;
			return Factory.CreatePgNegatesQueryOperatorMatcher(PrepareTypeMatcher(xPgNegatesQueryOperator.Expr, ctxt));
		}
		public virtual IMatcher PrepareNumberOfPointsOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgNumberOfPointsOperator xPgNumberOfPointsOperator = xP as PgNumberOfPointsOperator;
			return Factory.CreatePgNumberOfPointsOperatorMatcher(PrepareTypeMatcher(xPgNumberOfPointsOperator.Expr, ctxt));
		}
		public virtual IMatcher PrepareSquareRootOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgSquareRootOperator xPgSquareRootOperator = xP as PgSquareRootOperator;
			return Factory.CreatePgSquareRootOperatorMatcher(PrepareTypeMatcher(xPgSquareRootOperator.Expr, ctxt));
		}
		/// <summary>
		/// Follows the same single-Expr pattern and ends the unary-operator group.
		/// </summary>
		public virtual IMatcher PrepareTotalLengthOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			PgTotalLengthOperator xPgTotalLengthOperator = xP as PgTotalLengthOperator;
			return Factory.CreatePgTotalLengthOperatorMatcher(PrepareTypeMatcher(xPgTotalLengthOperator.Expr, ctxt));
		}
		/// <summary>
		/// Represents a pattern specified with an alias parameter
		/// e.g. the pattern '@first |  @second => @selectFirst +  @selectSecond' in the following function
		/// CREATE FUNCTION TransformFive(bignum, bignum) RETURNS bignum AS $$ SELECT (($1 * ($2 + $2)) - $1 + $1)$$ LANGUAGE SQL;
		/// @param name The parameter name (or alias)
		/// @param variableName the expression or column reference to which that parameter aliases
		/// </summary>
		public virtual IMatcher PrepareAliasParameterMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// An as-cast of a node of the wrong type leaves null, which fails at the Name access
			// on the next line.
			PgAliasParameter xPgAliasParameter = xP as PgAliasParameter;
			// VariableName is a two-way choice. Its Kind is passed through unchanged, and only the
			// branch it selects is prepared. For example, Kind 1 prepares Value1, while Kind 2, or
			// any other value that is not 1, prepares Value2. The unselected value is never
			// visited.
			return Factory.CreatePgAliasParameterMatcher(PrepareTypeMatcher(xPgAliasParameter.Name, ctxt), PrepareChoiceTypeMatcher(xPgAliasParameter.VariableName.Kind, xPgAliasParameter.VariableName.Kind ==  1? PrepareTypeMatcher(xPgAliasParameter.VariableName.Value1, ctxt) :PrepareTypeMatcher(xPgAliasParameter.VariableName.Value2, ctxt)));
		}
		/// <summary>
		/// Argument associated to an argument name
		/// e.g. the argument 'columnsToMove := 1' in the function call 'SELECT ROW (xmin) from AS data.sample_table ts MOVE BACKWARD columnsToMove := 1'
		/// @param name the argument name
		/// @param variableAssigment the variable assigned to the name
		/// </summary>
		public virtual IMatcher PrepareArgumentAssignmentMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// An as-cast of a node of the wrong type leaves null, which fails at the Name access
			// on the next line.
			PgArgumentAssignment xPgArgumentAssignment = xP as PgArgumentAssignment;
			// Name and VariableAssigment both go through the generic PrepareTypeMatcher dispatch,
			// with Name first, matching the factory's argument order.
			return Factory.CreatePgArgumentAssignmentMatcher(PrepareTypeMatcher(xPgArgumentAssignment.Name, ctxt), PrepareTypeMatcher(xPgArgumentAssignment.VariableAssigment, ctxt));
		}
	}
}
