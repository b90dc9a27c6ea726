/*
 * Turns pattern nodes of the InfExpr expression tree into matcher objects. For each of thirty-one
 * node kinds it defines a matcher that tests a concrete tree against that pattern. The constructor
 * fills a delegate table indexed by InfExprConstants. Each Prepare method casts the pattern node
 * to its kind, builds matchers for the node's children through base-class helpers, and hands them
 * to Factory to obtain that kind's matcher. Every nested matcher class offers three views of one
 * shape: Match for a single pass, MultiMatchCompound for lazily listing every binding set, and
 * GenerateMatchinePattern for writing the pattern as text. Children are visited in declaration
 * order: left before right, and name before arguments.
 */
namespace Snowflake.SnowConvert.InfExpr.AST.AMG;

using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Snowflake.SnowConvert.InfExpr.AST;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Abstract processor that fills the kind-to-Prepare table inherited from BaseMatcherProcessor.
/// Derived processors can override any virtual Prepare method to change how one node kind is
/// translated, while all other kinds keep the behaviour below. The attribute keeps the class out of
/// code-coverage measurement.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// Public and mutable, with one instance per processor. Every Prepare method reads this field
    /// when it is called, so replacing it after construction changes which matcher objects later
    /// Prepare calls produce.
    /// </summary>
    public ASTMatcherFactory Factory = new ASTMatcherFactory();
    public MatcherProcessor()
    {
        // The table has 38 slots, but only the 31 indices registered below get a delegate; every
        // other slot stays null. Each InfExprConstants value used as an index must be below 38, or
        // construction throws IndexOutOfRangeException.
        functions = new Func<ICompound, IPrepareContext, IMatcher>[38];
        // Each entry is a delegate built from a virtual method on this instance. An override in a
        // derived class is therefore the one the table calls, without re-registering it.
        functions[InfExprConstants.Plus] = PreparePlusMatcher;
        functions[InfExprConstants.Minus] = PrepareMinusMatcher;
        functions[InfExprConstants.Multiply] = PrepareMultiplyMatcher;
        functions[InfExprConstants.Div] = PrepareDivMatcher;
        functions[InfExprConstants.Modulus] = PrepareModulusMatcher;
        functions[InfExprConstants.ConcatPipe] = PrepareConcatPipeMatcher;
        functions[InfExprConstants.Or] = PrepareOrMatcher;
        functions[InfExprConstants.And] = PrepareAndMatcher;
        functions[InfExprConstants.GreaterThan] = PrepareGreaterThanMatcher;
        functions[InfExprConstants.LessThan] = PrepareLessThanMatcher;
        functions[InfExprConstants.GreaterEqualThan] = PrepareGreaterEqualThanMatcher;
        functions[InfExprConstants.LessEqualThan] = PrepareLessEqualThanMatcher;
        functions[InfExprConstants.EqualsThan] = PrepareEqualsThanMatcher;
        functions[InfExprConstants.NotEqualToThan] = PrepareNotEqualToThanMatcher;
        functions[InfExprConstants.CaretNotEqualToThan] = PrepareCaretNotEqualToThanMatcher;
        functions[InfExprConstants.Different] = PrepareDifferentMatcher;
        // From here on, most registered kinds carry atom fields, argument lists or a single
        // sub-expression instead of a Left/Right pair.
        functions[InfExprConstants.Call] = PrepareCallMatcher;
        functions[InfExprConstants.IdAccess] = PrepareIdAccessMatcher;
        functions[InfExprConstants.InstanceTableNameAccess] = PrepareInstanceTableNameAccessMatcher;
        functions[InfExprConstants.LiteralExpr] = PrepareLiteralExprMatcher;
        functions[InfExprConstants.LookupCall] = PrepareLookupCallMatcher;
        functions[InfExprConstants.Negative] = PrepareNegativeMatcher;
        functions[InfExprConstants.NestedExpr] = PrepareNestedExprMatcher;
        functions[InfExprConstants.Not] = PrepareNotMatcher;
        functions[InfExprConstants.Positive] = PreparePositiveMatcher;
        functions[InfExprConstants.SpCall] = PrepareSpCallMatcher;
        functions[InfExprConstants.Star] = PrepareStarMatcher;
        functions[InfExprConstants.TaskPropertyAccess] = PrepareTaskPropertyAccessMatcher;
        functions[InfExprConstants.UdfCall] = PrepareUdfCallMatcher;
        functions[InfExprConstants.VarRefAccess] = PrepareVarRefAccessMatcher;
        functions[InfExprConstants.Prog] = PrepareProgMatcher;

    }

    /// <summary>
    /// Casts the pattern node to InfExprPlus, which throws InvalidCastException if another kind is
    /// passed in. It prepares a matcher for each operand through PrepareTypeMatcher and gives both
    /// to Factory. C# evaluates arguments left to right, so the Left operand's matcher is built
    /// before the Right's.
    /// </summary>
    public virtual IMatcher PreparePlusMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprPlus)xP;
        // The operands are cast to ICompound because that is the type PrepareTypeMatcher accepts.
        // The child matchers exist before the factory call, so a subtree is prepared from its
        // leaves upward.
        return Factory.CreateInfExprPlusMatcher((PrepareTypeMatcher((ICompound)theNode.Left, ctxt)), (PrepareTypeMatcher((ICompound)theNode.Right, ctxt)));
    }

    /// <summary>
    /// Same recipe as PreparePlusMatcher, but for InfExprMinus. The entry in the table and the cast
    /// target here must name the same kind, or dispatch to this method throws.
    /// </summary>
    public virtual IMatcher PrepareMinusMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprMinus)xP;
        return Factory.CreateInfExprMinusMatcher((PrepareTypeMatcher((ICompound)theNode.Left, ctxt)), (PrepareTypeMatcher((ICompound)theNode.Right, ctxt)));
    }

    /// <summary>
    /// Builds the multiply matcher from the two operand matchers. The same ctxt object is passed to
    /// both recursive calls, so any state it gathers while preparing Left is visible while
    /// preparing Right.
    /// </summary>
    public virtual IMatcher PrepareMultiplyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprMultiply)xP;
        return Factory.CreateInfExprMultiplyMatcher((PrepareTypeMatcher((ICompound)theNode.Left, ctxt)), (PrepareTypeMatcher((ICompound)theNode.Right, ctxt)));
    }

    /// <summary>
    /// Division pattern: prepares both operands, then asks the factory for the division matcher.
    /// </summary>
    public virtual IMatcher PrepareDivMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprDiv)xP;
        return Factory.CreateInfExprDivMatcher((PrepareTypeMatcher((ICompound)theNode.Left, ctxt)), (PrepareTypeMatcher((ICompound)theNode.Right, ctxt)));
    }

    /// <summary>
    /// Modulus pattern. A derived processor can override this single method to compile modulus
    /// patterns differently; every other kind is unaffected.
    /// </summary>
    public virtual IMatcher PrepareModulusMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprModulus)xP;
        return Factory.CreateInfExprModulusMatcher((PrepareTypeMatcher((ICompound)theNode.Left, ctxt)), (PrepareTypeMatcher((ICompound)theNode.Right, ctxt)));
    }

    /// <summary>
    /// Prepares the pipe-concatenation pattern from its two operand patterns.
    /// </summary>
    public virtual IMatcher PrepareConcatPipeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprConcatPipe)xP;
        return Factory.CreateInfExprConcatPipeMatcher((PrepareTypeMatcher((ICompound)theNode.Left, ctxt)), (PrepareTypeMatcher((ICompound)theNode.Right, ctxt)));
    }

    /// <summary>
    /// Or pattern. The resulting matcher tests both operands structurally; it is not an
    /// either-operand match.
    /// </summary>
    public virtual IMatcher PrepareOrMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprOr)xP;
        return Factory.CreateInfExprOrMatcher((PrepareTypeMatcher((ICompound)theNode.Left, ctxt)), (PrepareTypeMatcher((ICompound)theNode.Right, ctxt)));
    }

    /// <summary>
    /// And pattern, built from both operand matchers in Left, Right order.
    /// </summary>
    public virtual IMatcher PrepareAndMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprAnd)xP;
        return Factory.CreateInfExprAndMatcher((PrepareTypeMatcher((ICompound)theNode.Left, ctxt)), (PrepareTypeMatcher((ICompound)theNode.Right, ctxt)));
    }

    /// <summary>
    /// Greater-than pattern. It has its own factory call, so a pattern of this kind yields a
    /// matcher of this kind only.
    /// </summary>
    public virtual IMatcher PrepareGreaterThanMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprGreaterThan)xP;
        return Factory.CreateInfExprGreaterThanMatcher((PrepareTypeMatcher((ICompound)theNode.Left, ctxt)), (PrepareTypeMatcher((ICompound)theNode.Right, ctxt)));
    }

    /// <summary>
    /// Less-than pattern, built like the other binary kinds.
    /// </summary>
    public virtual IMatcher PrepareLessThanMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprLessThan)xP;
        return Factory.CreateInfExprLessThanMatcher((PrepareTypeMatcher((ICompound)theNode.Left, ctxt)), (PrepareTypeMatcher((ICompound)theNode.Right, ctxt)));
    }

    /// <summary>
    /// Greater-or-equal pattern. Both operands are prepared before the factory call.
    /// </summary>
    public virtual IMatcher PrepareGreaterEqualThanMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprGreaterEqualThan)xP;
        return Factory.CreateInfExprGreaterEqualThanMatcher((PrepareTypeMatcher((ICompound)theNode.Left, ctxt)), (PrepareTypeMatcher((ICompound)theNode.Right, ctxt)));
    }

    /// <summary>
    /// Less-or-equal pattern, prepared the same way.
    /// </summary>
    public virtual IMatcher PrepareLessEqualThanMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprLessEqualThan)xP;
        return Factory.CreateInfExprLessEqualThanMatcher((PrepareTypeMatcher((ICompound)theNode.Left, ctxt)), (PrepareTypeMatcher((ICompound)theNode.Right, ctxt)));
    }

    /// <summary>
    /// Equality pattern, from its two prepared operands.
    /// </summary>
    public virtual IMatcher PrepareEqualsThanMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprEqualsThan)xP;
        return Factory.CreateInfExprEqualsThanMatcher((PrepareTypeMatcher((ICompound)theNode.Left, ctxt)), (PrepareTypeMatcher((ICompound)theNode.Right, ctxt)));
    }

    /// <summary>
    /// Prepares one of the three inequality kinds. Each inequality kind has its own Prepare method
    /// and matcher.
    /// </summary>
    public virtual IMatcher PrepareNotEqualToThanMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprNotEqualToThan)xP;
        return Factory.CreateInfExprNotEqualToThanMatcher((PrepareTypeMatcher((ICompound)theNode.Left, ctxt)), (PrepareTypeMatcher((ICompound)theNode.Right, ctxt)));
    }

    /// <summary>
    /// Caret form of not-equal. It gets its own factory call and matcher class, separate from
    /// NotEqualToThan.
    /// </summary>
    public virtual IMatcher PrepareCaretNotEqualToThanMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprCaretNotEqualToThan)xP;
        return Factory.CreateInfExprCaretNotEqualToThanMatcher((PrepareTypeMatcher((ICompound)theNode.Left, ctxt)), (PrepareTypeMatcher((ICompound)theNode.Right, ctxt)));
    }

    /// <summary>
    /// InfExprDifferent pattern, a third inequality kind that has its own matcher.
    /// </summary>
    public virtual IMatcher PrepareDifferentMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprDifferent)xP;
        return Factory.CreateInfExprDifferentMatcher((PrepareTypeMatcher((ICompound)theNode.Left, ctxt)), (PrepareTypeMatcher((ICompound)theNode.Right, ctxt)));
    }

    /// <summary>
    /// A call mixes field kinds. FunctionName is a value, so it goes through
    /// PrepareAtomValueMatcher. Args is a list, so it goes through
    /// PrepareCompoundSequenceTypeMatcher. Both are passed to the factory in the order name, then
    /// arguments.
    /// </summary>
    public virtual IMatcher PrepareCallMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprCall)xP;
        return Factory.CreateInfExprCallMatcher(PrepareAtomValueMatcher(theNode.FunctionName, ctxt), (PrepareCompoundSequenceTypeMatcher(theNode.Args, ctxt)));
    }

    /// <summary>
    /// Single-field kind: only the Id atom is turned into a matcher.
    /// </summary>
    public virtual IMatcher PrepareIdAccessMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprIdAccess)xP;
        return Factory.CreateInfExprIdAccessMatcher(PrepareAtomValueMatcher(theNode.Id, ctxt));
    }

    /// <summary>
    /// Both fields are atoms. VarRef is prepared before TableName, and the factory receives them in
    /// that order.
    /// </summary>
    public virtual IMatcher PrepareInstanceTableNameAccessMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprInstanceTableNameAccess)xP;
        return Factory.CreateInfExprInstanceTableNameAccessMatcher(PrepareAtomValueMatcher(theNode.VarRef, ctxt), PrepareAtomValueMatcher(theNode.TableName, ctxt));
    }

    /// <summary>
    /// A literal's Value is compared as an atom, so a matcher for the value itself is prepared
    /// rather than a tree matcher.
    /// </summary>
    public virtual IMatcher PrepareLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprLiteralExpr)xP;
        return Factory.CreateInfExprLiteralExprMatcher(PrepareAtomValueMatcher(theNode.Value, ctxt));
    }

    /// <summary>
    /// Lookup call: a Name atom matcher plus a sequence matcher for Args, in that order.
    /// </summary>
    public virtual IMatcher PrepareLookupCallMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprLookupCall)xP;
        return Factory.CreateInfExprLookupCallMatcher(PrepareAtomValueMatcher(theNode.Name, ctxt), (PrepareCompoundSequenceTypeMatcher(theNode.Args, ctxt)));
    }

    /// <summary>
    /// Unary kind. The single Expr child is cast to ICompound and prepared recursively.
    /// </summary>
    public virtual IMatcher PrepareNegativeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprNegative)xP;
        return Factory.CreateInfExprNegativeMatcher((PrepareTypeMatcher((ICompound)theNode.Expr, ctxt)));
    }

    /// <summary>
    /// Keeps the nesting wrapper as its own matcher level. The pattern's inner Expr is prepared
    /// beneath it.
    /// </summary>
    public virtual IMatcher PrepareNestedExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprNestedExpr)xP;
        return Factory.CreateInfExprNestedExprMatcher((PrepareTypeMatcher((ICompound)theNode.Expr, ctxt)));
    }

    /// <summary>
    /// Logical-not pattern over one sub-expression.
    /// </summary>
    public virtual IMatcher PrepareNotMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprNot)xP;
        return Factory.CreateInfExprNotMatcher((PrepareTypeMatcher((ICompound)theNode.Expr, ctxt)));
    }

    /// <summary>
    /// Unary-plus pattern, prepared like the other one-child kinds.
    /// </summary>
    public virtual IMatcher PreparePositiveMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprPositive)xP;
        return Factory.CreateInfExprPositiveMatcher((PrepareTypeMatcher((ICompound)theNode.Expr, ctxt)));
    }

    /// <summary>
    /// Stored-procedure call: a Name atom matcher and an argument-sequence matcher.
    /// </summary>
    public virtual IMatcher PrepareSpCallMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprSpCall)xP;
        return Factory.CreateInfExprSpCallMatcher(PrepareAtomValueMatcher(theNode.Name, ctxt), (PrepareCompoundSequenceTypeMatcher(theNode.Args, ctxt)));
    }

    /// <summary>
    /// The star kind has no fields to match, so the factory call takes no arguments and ctxt is not
    /// consulted. The cast still throws InvalidCastException if xP is not an InfExprStar.
    /// </summary>
    public virtual IMatcher PrepareStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprStar)xP;
        return Factory.CreateInfExprStarMatcher();
    }

    /// <summary>
    /// TaskRef and PropertyName are both atoms, prepared in that order.
    /// </summary>
    public virtual IMatcher PrepareTaskPropertyAccessMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprTaskPropertyAccess)xP;
        return Factory.CreateInfExprTaskPropertyAccessMatcher(PrepareAtomValueMatcher(theNode.TaskRef, ctxt), PrepareAtomValueMatcher(theNode.PropertyName, ctxt));
    }

    /// <summary>
    /// User-function call: a Name atom matcher and an argument-sequence matcher.
    /// </summary>
    public virtual IMatcher PrepareUdfCallMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprUdfCall)xP;
        return Factory.CreateInfExprUdfCallMatcher(PrepareAtomValueMatcher(theNode.Name, ctxt), (PrepareCompoundSequenceTypeMatcher(theNode.Args, ctxt)));
    }

    /// <summary>
    /// One atom field, VarRef.
    /// </summary>
    public virtual IMatcher PrepareVarRefAccessMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprVarRefAccess)xP;
        return Factory.CreateInfExprVarRefAccessMatcher(PrepareAtomValueMatcher(theNode.VarRef, ctxt));
    }

    /// <summary>
    /// Root kind: the program's Exprs list becomes one sequence matcher, and there is no atom
    /// field.
    /// </summary>
    public virtual IMatcher PrepareProgMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var theNode = (InfExprProg)xP;
        return Factory.CreateInfExprProgMatcher((PrepareCompoundSequenceTypeMatcher(theNode.Exprs, ctxt)));
    }

    /// <summary>
    /// Tests that a compound is an InfExprPlus whose Left and Right satisfy the stored child
    /// matchers. The same three-method layout (Match, MultiMatchCompound, GenerateMatchinePattern)
    /// recurs in every nested matcher below.
    /// </summary>
    public class InfExprPlusMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Set once in the constructor and not reassigned in this class. Match and
        /// MultiMatchCompound apply this matcher to the node's Left child.
        /// </summary>
        IMatcher LeftPropMatcher;

        IMatcher RightPropMatcher;

        public InfExprPlusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }
        /// <summary>
        /// Single-pass test. If the kind differs, or the compound is null, the type test fails and
        /// the method returns MatchResult.Fail. Otherwise the two children are checked in turn and
        /// their results are merged into a fresh success seed.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprPlus cmp)
            {
                // The seed that Combine accumulates into. If both children succeed, the returned
                // value is this seed combined with Left's result, then with Right's.
                result = new MatchResult(true);
                var mres = LeftPropMatcher.MatchCompound(cmp.Left);
                // On failure the child's own result is returned, not MatchResult.Fail. Whatever
                // that result carries therefore reaches the caller unchanged, and Right is never
                // tried.
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                // Right is reached only after Left succeeded.
                mres = RightPropMatcher.MatchCompound(cmp.Right);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            // All three outcomes leave through this line or an early return: MatchResult.Fail for
            // another kind, a child's failing result, or the combined success.
            return result;
        }
        /// <summary>
        /// Lazy backtracking search. For each binding set the Left matcher produces from currBs, it
        /// enumerates every Right binding that extends it. A node of another kind yields an empty
        /// sequence rather than a failed result. Because this is an iterator, the type test itself
        /// runs only on the first MoveNext.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // subst is rewritten as the loops advance, but each child enumeration gets its
            // starting binding when its foreach begins. Later writes to subst do not change what
            // that enumeration extends.
            var subst = currBs;
            if (compound is InfExprPlus cmp)
            {
                // Outer loop over Left alternatives. If Left yields nothing, Right is never called
                // and nothing is yielded.
                foreach (var subst1 in LeftPropMatcher.MultiMatchCompound(cmp.Left, subst, ctxt))
                {
                    // Resets subst to the current Left binding, so the next Right enumeration
                    // starts from it rather than from a result left over from the previous inner
                    // loop.
                    subst = subst1;
                    // Depth-first order: all Right alternatives for one Left binding are produced
                    // before the next Left binding is requested. If Left yields B1 and B2 and
                    // Right yields two for each, the caller sees B1a, B1b, B2a, B2b.
                    foreach (var subst2 in RightPropMatcher.MultiMatchCompound(cmp.Right, subst, ctxt))
                    {
                        subst = subst2;
                        // Nothing is combined here. Each yielded value is exactly what the Right
                        // enumeration produced from the Left binding it was given.
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// Appends this matcher's pattern text to the builder, after any text already in it. With
        /// child texts L and R the output is "(InfExprPlus _: ((@`_.Left` :L)&amp;(@`_.Right`
        /// :R)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Opens the outer group. It is closed by the last Append in this method.
            builder.Append("(");
            builder.Append("InfExprPlus _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // Separates the two child groups, which are each enclosed in their own parentheses.
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            // Four parentheses open in this method and four close, so the text stays balanced as
            // long as each child writes balanced text.
            builder.Append(")");
        }
    }

    /// <summary>
    /// Same structure as the Plus matcher, but for InfExprMinus. Operand position matters, so a
    /// pattern a - b does not match a node b - a.
    /// </summary>
    public class InfExprMinusMatcher : BaseTypeMatcher
    {
        IMatcher LeftPropMatcher;

        IMatcher RightPropMatcher;

        public InfExprMinusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }
        /// <summary>
        /// If Left fails, Right is never tried, and the failing result from Left is returned as it
        /// is.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprMinus cmp)
            {
                result = new MatchResult(true);
                var mres = LeftPropMatcher.MatchCompound(cmp.Left);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = RightPropMatcher.MatchCompound(cmp.Right);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Example: if the Left matcher yields one binding set and Right yields three extensions of
        /// it, three results come out. If Right yields none, nothing comes out.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprMinus cmp)
            {
                foreach (var subst1 in LeftPropMatcher.MultiMatchCompound(cmp.Left, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in RightPropMatcher.MultiMatchCompound(cmp.Right, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// Writes "(InfExprMinus _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))" when the children write
        /// L and R.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprMinus _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches InfExprMultiply by shape only. Nothing here treats multiplication as commutative, so
    /// each child matcher is applied to the child in its own position.
    /// </summary>
    public class InfExprMultiplyMatcher : BaseTypeMatcher
    {
        IMatcher LeftPropMatcher;

        IMatcher RightPropMatcher;

        public InfExprMultiplyMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }
        /// <summary>
        /// Each call creates a new MatchResult(true) seed, so one call's accumulated result never
        /// starts from another call's.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprMultiply cmp)
            {
                result = new MatchResult(true);
                var mres = LeftPropMatcher.MatchCompound(cmp.Left);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = RightPropMatcher.MatchCompound(cmp.Right);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Nothing runs until the caller enumerates. A caller that stops after the first result
        /// leaves later Left alternatives unexplored.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprMultiply cmp)
            {
                foreach (var subst1 in LeftPropMatcher.MultiMatchCompound(cmp.Left, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in RightPropMatcher.MultiMatchCompound(cmp.Right, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// Only the type name differs from the text of the other two-child kinds, so the type name
        /// is what tells one binary pattern from another in the output.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprMultiply _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Uses an `is` test against InfExprDiv, so an instance of any type derived from InfExprDiv
    /// also passes the type check.
    /// </summary>
    public class InfExprDivMatcher : BaseTypeMatcher
    {
        IMatcher LeftPropMatcher;

        IMatcher RightPropMatcher;

        public InfExprDivMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }
        /// <summary>
        /// A null compound fails the `is` test and yields MatchResult.Fail instead of throwing.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprDiv cmp)
            {
                result = new MatchResult(true);
                var mres = LeftPropMatcher.MatchCompound(cmp.Left);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = RightPropMatcher.MatchCompound(cmp.Right);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// A null compound or a different kind yields an empty sequence, not a failed result.
        /// Callers must read "no results" as "no match".
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprDiv cmp)
            {
                foreach (var subst1 in LeftPropMatcher.MultiMatchCompound(cmp.Left, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in RightPropMatcher.MultiMatchCompound(cmp.Right, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// Appends in place and returns nothing. Text for a surrounding pattern can already be in
        /// the builder, and this text follows it.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprDiv _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Holds only its two child matchers, set in the constructor. The test is against
    /// InfExprModulus.
    /// </summary>
    public class InfExprModulusMatcher : BaseTypeMatcher
    {
        IMatcher LeftPropMatcher;

        IMatcher RightPropMatcher;

        public InfExprModulusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }
        /// <summary>
        /// Early returns hand back the child's failing result itself, so the caller can tell which
        /// child rejected the node only through what that result carries.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprModulus cmp)
            {
                result = new MatchResult(true);
                var mres = LeftPropMatcher.MatchCompound(cmp.Left);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = RightPropMatcher.MatchCompound(cmp.Right);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// ctxt is forwarded unchanged to both children, so they search within the same match
        /// context.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprModulus cmp)
            {
                foreach (var subst1 in LeftPropMatcher.MultiMatchCompound(cmp.Left, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in RightPropMatcher.MultiMatchCompound(cmp.Right, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// For a modulus pattern with children writing L and R: "(InfExprModulus _: ((@`_.Left`
        /// :L)&amp;(@`_.Right` :R)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprModulus _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches the pipe-concatenation node kind. Only the node type is tested here, never any
    /// operator text.
    /// </summary>
    public class InfExprConcatPipeMatcher : BaseTypeMatcher
    {
        IMatcher LeftPropMatcher;

        IMatcher RightPropMatcher;

        public InfExprConcatPipeMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }
        /// <summary>
        /// Match takes neither currBs nor ctxt, so it sees only this subtree. Bindings made
        /// elsewhere in a larger search are not available to it.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprConcatPipe cmp)
            {
                result = new MatchResult(true);
                var mres = LeftPropMatcher.MatchCompound(cmp.Left);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = RightPropMatcher.MatchCompound(cmp.Right);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// currBs flows into the Left enumeration untouched; this method never reads it itself.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprConcatPipe cmp)
            {
                foreach (var subst1 in LeftPropMatcher.MultiMatchCompound(cmp.Left, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in RightPropMatcher.MultiMatchCompound(cmp.Right, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// Child text goes between " :" and the closing parenthesis of each child group, so the
        /// child matcher must write text that is valid within that group.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprConcatPipe _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an InfExprOr node as a shape. Both the Left and Right matchers must succeed, so this
    /// is not an either-or pattern.
    /// </summary>
    public class InfExprOrMatcher : BaseTypeMatcher
    {
        IMatcher LeftPropMatcher;

        IMatcher RightPropMatcher;

        public InfExprOrMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }
        /// <summary>
        /// For a pattern x OR y tested against a OR b, x is tested against a and y against b, never
        /// crosswise.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprOr cmp)
            {
                result = new MatchResult(true);
                var mres = LeftPropMatcher.MatchCompound(cmp.Left);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = RightPropMatcher.MatchCompound(cmp.Right);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// If the Left enumeration is empty, RightPropMatcher.MultiMatchCompound is never invoked.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprOr cmp)
            {
                foreach (var subst1 in LeftPropMatcher.MultiMatchCompound(cmp.Left, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in RightPropMatcher.MultiMatchCompound(cmp.Right, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// The `&amp;` here is the same separator written by every two-child kind. It joins the
        /// child constraints and does not reflect the node's own operator.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprOr _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches InfExprAnd nodes. Stopping after the first failing child happens during matching; no
    /// expression is evaluated.
    /// </summary>
    public class InfExprAndMatcher : BaseTypeMatcher
    {
        IMatcher LeftPropMatcher;

        IMatcher RightPropMatcher;

        public InfExprAndMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }
        /// <summary>
        /// For a pattern p AND q, a node whose Left fails p returns p's failing result without
        /// consulting q.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprAnd cmp)
            {
                result = new MatchResult(true);
                var mres = LeftPropMatcher.MatchCompound(cmp.Left);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = RightPropMatcher.MatchCompound(cmp.Right);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// The nested loops form a depth-first search over Left, then Right. The total number of
        /// results is the sum, over Left bindings, of the Right results for each.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprAnd cmp)
            {
                foreach (var subst1 in LeftPropMatcher.MultiMatchCompound(cmp.Left, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in RightPropMatcher.MultiMatchCompound(cmp.Right, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// The outer group is written first and closed last, so a nested child pattern appears
        /// entirely inside this one.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprAnd _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches only the InfExprGreaterThan kind. A LessThan node with its sides swapped is a
    /// different type and fails the test here.
    /// </summary>
    public class InfExprGreaterThanMatcher : BaseTypeMatcher
    {
        IMatcher LeftPropMatcher;

        IMatcher RightPropMatcher;

        public InfExprGreaterThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }
        /// <summary>
        /// Checks the exact kind first, then Left, then Right, returning at the first failure.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprGreaterThan cmp)
            {
                result = new MatchResult(true);
                var mres = LeftPropMatcher.MatchCompound(cmp.Left);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = RightPropMatcher.MatchCompound(cmp.Right);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// The iterator does no work at call time. Both the `is` test and the child searches happen
        /// as the caller enumerates.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprGreaterThan cmp)
            {
                foreach (var subst1 in LeftPropMatcher.MultiMatchCompound(cmp.Left, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in RightPropMatcher.MultiMatchCompound(cmp.Right, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// Example output: "(InfExprGreaterThan _: ((@`_.Left` :A)&amp;(@`_.Right` :B)))", where A
        /// and B are the children's text.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprGreaterThan _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches InfExprLessThan with the same Left-then-Right checks as the other comparison kinds.
    /// </summary>
    public class InfExprLessThanMatcher : BaseTypeMatcher
    {
        IMatcher LeftPropMatcher;

        IMatcher RightPropMatcher;

        public InfExprLessThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }
        /// <summary>
        /// Left is always tried before Right, so when both would fail, the result returned is
        /// Left's.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprLessThan cmp)
            {
                result = new MatchResult(true);
                var mres = LeftPropMatcher.MatchCompound(cmp.Left);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = RightPropMatcher.MatchCompound(cmp.Right);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Yields only when both child enumerations supply a value, so each result covers both
        /// operands.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprLessThan cmp)
            {
                foreach (var subst1 in LeftPropMatcher.MultiMatchCompound(cmp.Left, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in RightPropMatcher.MultiMatchCompound(cmp.Right, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// The child paths are written as backtick-quoted `_.Left` and `_.Right`, the same
        /// properties Match reads from the node.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprLessThan _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches InfExprGreaterEqualThan only. A GreaterThan pattern does not match it, because each
    /// kind has its own exact type test.
    /// </summary>
    public class InfExprGreaterEqualThanMatcher : BaseTypeMatcher
    {
        IMatcher LeftPropMatcher;

        IMatcher RightPropMatcher;

        public InfExprGreaterEqualThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }
        /// <summary>
        /// Child results are combined in order, so the final result folds in Left's contribution
        /// before Right's.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprGreaterEqualThan cmp)
            {
                result = new MatchResult(true);
                var mres = LeftPropMatcher.MatchCompound(cmp.Left);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = RightPropMatcher.MatchCompound(cmp.Right);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Both children share one ctxt object during the search.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprGreaterEqualThan cmp)
            {
                foreach (var subst1 in LeftPropMatcher.MultiMatchCompound(cmp.Left, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in RightPropMatcher.MultiMatchCompound(cmp.Right, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// The type name written here is the one the `is` tests in this class check for.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprGreaterEqualThan _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches InfExprLessEqualThan by the shared two-child scheme.
    /// </summary>
    public class InfExprLessEqualThanMatcher : BaseTypeMatcher
    {
        IMatcher LeftPropMatcher;

        IMatcher RightPropMatcher;

        public InfExprLessEqualThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }
        /// <summary>
        /// The same three exits as the other binary matchers: the kind fails, a child fails, or
        /// both children succeed and are combined.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprLessEqualThan cmp)
            {
                result = new MatchResult(true);
                var mres = LeftPropMatcher.MatchCompound(cmp.Left);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = RightPropMatcher.MatchCompound(cmp.Right);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Produces results lazily. Enumerating the sequence twice runs the whole search twice.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprLessEqualThan cmp)
            {
                foreach (var subst1 in LeftPropMatcher.MultiMatchCompound(cmp.Left, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in RightPropMatcher.MultiMatchCompound(cmp.Right, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// Text for the less-or-equal pattern; an empty builder ends up holding just this pattern.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprLessEqualThan _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches InfExprEqualsThan. Operands are compared by their positions, so an equality written
    /// in reverse needs a pattern in that order.
    /// </summary>
    public class InfExprEqualsThanMatcher : BaseTypeMatcher
    {
        IMatcher LeftPropMatcher;

        IMatcher RightPropMatcher;

        public InfExprEqualsThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }
        /// <summary>
        /// A single Match call returns at most one result. MultiMatchCompound below is the way to
        /// obtain alternative bindings.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprEqualsThan cmp)
            {
                result = new MatchResult(true);
                var mres = LeftPropMatcher.MatchCompound(cmp.Left);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = RightPropMatcher.MatchCompound(cmp.Right);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// For each Left binding, the Right enumeration is started afresh from that binding.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprEqualsThan cmp)
            {
                foreach (var subst1 in LeftPropMatcher.MultiMatchCompound(cmp.Left, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in RightPropMatcher.MultiMatchCompound(cmp.Right, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// The equality pattern text has the same layout as the other two-child kinds, with this
        /// kind's name.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprEqualsThan _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// One of three separate inequality kinds, alongside CaretNotEqualToThan and Different. A
    /// pattern of one does not match the other two, since each matcher tests its own exact type.
    /// </summary>
    public class InfExprNotEqualToThanMatcher : BaseTypeMatcher
    {
        IMatcher LeftPropMatcher;

        IMatcher RightPropMatcher;

        public InfExprNotEqualToThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }
        /// <summary>
        /// Success requires an InfExprNotEqualToThan with both children matching.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprNotEqualToThan cmp)
            {
                result = new MatchResult(true);
                var mres = LeftPropMatcher.MatchCompound(cmp.Left);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = RightPropMatcher.MatchCompound(cmp.Right);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Yields nothing for a node of either of the other inequality kinds.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprNotEqualToThan cmp)
            {
                foreach (var subst1 in LeftPropMatcher.MultiMatchCompound(cmp.Left, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in RightPropMatcher.MultiMatchCompound(cmp.Right, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// The kind name in this text distinguishes this inequality from the caret and Different
        /// forms.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprNotEqualToThan _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches the caret spelling of not-equal, which is its own node kind with its own Left and
    /// Right.
    /// </summary>
    public class InfExprCaretNotEqualToThanMatcher : BaseTypeMatcher
    {
        IMatcher LeftPropMatcher;

        IMatcher RightPropMatcher;

        public InfExprCaretNotEqualToThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }
        /// <summary>
        /// Type test, then Left, then Right, each failure returning at once.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprCaretNotEqualToThan cmp)
            {
                result = new MatchResult(true);
                var mres = LeftPropMatcher.MatchCompound(cmp.Left);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = RightPropMatcher.MatchCompound(cmp.Right);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Depth-first enumeration over the two operands, as in the other binary matchers.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprCaretNotEqualToThan cmp)
            {
                foreach (var subst1 in LeftPropMatcher.MultiMatchCompound(cmp.Left, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in RightPropMatcher.MultiMatchCompound(cmp.Right, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the caret inequality pattern; the child groups are separated by `&amp;`.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprCaretNotEqualToThan _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches the InfExprDifferent inequality kind by its two operands.
    /// </summary>
    public class InfExprDifferentMatcher : BaseTypeMatcher
    {
        IMatcher LeftPropMatcher;

        IMatcher RightPropMatcher;

        public InfExprDifferentMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }
        /// <summary>
        /// The seed is combined first with Left's result and then with Right's.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprDifferent cmp)
            {
                result = new MatchResult(true);
                var mres = LeftPropMatcher.MatchCompound(cmp.Left);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = RightPropMatcher.MatchCompound(cmp.Right);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Empty if the compound is null or of another kind; otherwise one result per successful
        /// Left and Right pairing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprDifferent cmp)
            {
                foreach (var subst1 in LeftPropMatcher.MultiMatchCompound(cmp.Left, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in RightPropMatcher.MultiMatchCompound(cmp.Right, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// Last of the two-operand matchers; the kinds that follow have atom, sequence or
        /// single-child fields.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprDifferent _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an InfExprCall by its FunctionName atom and its Args list. The name goes through
    /// MatchAtom because it is compared as a value, not as a subtree.
    /// </summary>
    public class InfExprCallMatcher : BaseTypeMatcher
    {
        IMatcher FunctionNamePropMatcher;

        /// <summary>
        /// Sequence matcher over the argument list, whose elements are InfExprExpression nodes.
        /// </summary>
        ISeqMatcher<InfExprExpression> ArgsPropMatcher;

        public InfExprCallMatcher(IMatcher FunctionNamePropMatcher, ISeqMatcher<InfExprExpression> ArgsPropMatcher)
        {
            this.FunctionNamePropMatcher = FunctionNamePropMatcher;
            this.ArgsPropMatcher = ArgsPropMatcher;
        }
        /// <summary>
        /// The name is checked before the arguments, so a call with the wrong name fails without
        /// any argument being visited.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprCall cmp)
            {
                result = new MatchResult(true);
                var mres = FunctionNamePropMatcher.MatchAtom(cmp.FunctionName);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                // The argument list is handed over whole, with 0 as the leading argument. Both
                // Match and MultiMatch pass the same 0, so the single-pass and multi-result paths
                // start alike. How many arguments must match is decided by the sequence matcher.
                mres = ArgsPropMatcher.Match(0, cmp.Args);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// For each binding from the name atom, the sequence matcher may yield several argument
        /// alignments, and each is passed on in turn.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprCall cmp)
            {
                foreach (var subst1 in FunctionNamePropMatcher.MultiMatchAtom(cmp.FunctionName, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in ArgsPropMatcher.MultiMatch(0, cmp.Args, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// The argument list's text comes from the sequence matcher, so that matcher's list format
        /// appears inside the `_.Args` group.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprCall _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.FunctionName` :");
            FunctionNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Args` :");
            ArgsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an InfExprIdAccess by its single Id atom.
    /// </summary>
    public class InfExprIdAccessMatcher : BaseTypeMatcher
    {
        IMatcher IdPropMatcher;

        public InfExprIdAccessMatcher(IMatcher IdPropMatcher)
        {
            this.IdPropMatcher = IdPropMatcher;
        }
        /// <summary>
        /// With one child, the result is either the Id's failing result or the seed combined with
        /// the Id's result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprIdAccess cmp)
            {
                result = new MatchResult(true);
                var mres = IdPropMatcher.MatchAtom(cmp.Id);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Yields once for each binding the atom matcher produces for Id.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprIdAccess cmp)
            {
                foreach (var subst1 in IdPropMatcher.MultiMatchAtom(cmp.Id, subst, ctxt))
                {
                    subst = subst1;
                    yield return subst;
                }
            }
        }
        /// <summary>
        /// With an Id matcher writing X, the output is "(InfExprIdAccess _: ((@`_.Id` :X)))". No
        /// `&amp;` appears, since there is only one child group.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprIdAccess _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Id` :");
            IdPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Two atom fields are compared as values: VarRef first, then TableName.
    /// </summary>
    public class InfExprInstanceTableNameAccessMatcher : BaseTypeMatcher
    {
        IMatcher VarRefPropMatcher;

        IMatcher TableNamePropMatcher;

        public InfExprInstanceTableNameAccessMatcher(IMatcher VarRefPropMatcher, IMatcher TableNamePropMatcher)
        {
            this.VarRefPropMatcher = VarRefPropMatcher;
            this.TableNamePropMatcher = TableNamePropMatcher;
        }
        /// <summary>
        /// If VarRef does not match, TableName is never examined.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprInstanceTableNameAccess cmp)
            {
                result = new MatchResult(true);
                var mres = VarRefPropMatcher.MatchAtom(cmp.VarRef);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = TableNamePropMatcher.MatchAtom(cmp.TableName);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Example: if VarRef yields one binding and TableName yields none for it, nothing is
        /// yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprInstanceTableNameAccess cmp)
            {
                foreach (var subst1 in VarRefPropMatcher.MultiMatchAtom(cmp.VarRef, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in TableNamePropMatcher.MultiMatchAtom(cmp.TableName, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the `_.VarRef` group before the `_.TableName` group, the same order in which they
        /// are matched.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprInstanceTableNameAccess _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.VarRef` :");
            VarRefPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.TableName` :");
            TableNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a literal node through its Value atom. Whether two values count as equal is left to
    /// the atom matcher.
    /// </summary>
    public class InfExprLiteralExprMatcher : BaseTypeMatcher
    {
        IMatcher ValuePropMatcher;

        public InfExprLiteralExprMatcher(IMatcher ValuePropMatcher)
        {
            this.ValuePropMatcher = ValuePropMatcher;
        }
        /// <summary>
        /// The only check besides the type test is the Value atom match.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprLiteralExpr cmp)
            {
                result = new MatchResult(true);
                var mres = ValuePropMatcher.MatchAtom(cmp.Value);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Produces one result per binding the Value matcher yields from currBs.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprLiteralExpr cmp)
            {
                foreach (var subst1 in ValuePropMatcher.MultiMatchAtom(cmp.Value, subst, ctxt))
                {
                    subst = subst1;
                    yield return subst;
                }
            }
        }
        /// <summary>
        /// A single child group labelled `_.Value`.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprLiteralExpr _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches InfExprLookupCall by its Name atom and its argument sequence, with the same layout
    /// as the Call matcher.
    /// </summary>
    public class InfExprLookupCallMatcher : BaseTypeMatcher
    {
        IMatcher NamePropMatcher;

        ISeqMatcher<InfExprExpression> ArgsPropMatcher;

        public InfExprLookupCallMatcher(IMatcher NamePropMatcher, ISeqMatcher<InfExprExpression> ArgsPropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
            this.ArgsPropMatcher = ArgsPropMatcher;
        }
        /// <summary>
        /// Name first, then Args, returning the first failing result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprLookupCall cmp)
            {
                result = new MatchResult(true);
                var mres = NamePropMatcher.MatchAtom(cmp.Name);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = ArgsPropMatcher.Match(0, cmp.Args);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Enumerates name bindings on the outside and argument alignments on the inside.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprLookupCall cmp)
            {
                foreach (var subst1 in NamePropMatcher.MultiMatchAtom(cmp.Name, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in ArgsPropMatcher.MultiMatch(0, cmp.Args, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// Pattern text labels the name `_.Name`, where the Call matcher writes `_.FunctionName`.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprLookupCall _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Args` :");
            ArgsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an InfExprNegative by its single sub-expression.
    /// </summary>
    public class InfExprNegativeMatcher : BaseTypeMatcher
    {
        IMatcher ExprPropMatcher;

        public InfExprNegativeMatcher(IMatcher ExprPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprNegative cmp)
            {
                result = new MatchResult(true);
                // Expr is cast to ICompound before MatchCompound. A null Expr passes through the
                // cast as null, and a runtime type that does not implement ICompound throws
                // InvalidCastException.
                var mres = ExprPropMatcher.MatchCompound(((ICompound)cmp.Expr));
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// One result per binding the Expr matcher yields.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprNegative cmp)
            {
                foreach (var subst1 in ExprPropMatcher.MultiMatchCompound(cmp.Expr, subst, ctxt))
                {
                    subst = subst1;
                    yield return subst;
                }
            }
        }
        /// <summary>
        /// A one-child group labelled `_.Expr`.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprNegative _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches the nesting wrapper itself. A pattern without the wrapper does not match a nested
    /// node at this level, because no unwrapping is done here.
    /// </summary>
    public class InfExprNestedExprMatcher : BaseTypeMatcher
    {
        IMatcher ExprPropMatcher;

        public InfExprNestedExprMatcher(IMatcher ExprPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
        }
        /// <summary>
        /// The wrapped Expr is tested only after the node is confirmed to be an InfExprNestedExpr.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprNestedExpr cmp)
            {
                result = new MatchResult(true);
                var mres = ExprPropMatcher.MatchCompound(cmp.Expr);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Passes the wrapped expression's bindings straight through, one for one.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprNestedExpr cmp)
            {
                foreach (var subst1 in ExprPropMatcher.MultiMatchCompound(cmp.Expr, subst, ctxt))
                {
                    subst = subst1;
                    yield return subst;
                }
            }
        }
        /// <summary>
        /// Text for the wrapper, with the inner pattern inside its `_.Expr` group.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprNestedExpr _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an InfExprNot by the sub-expression it negates.
    /// </summary>
    public class InfExprNotMatcher : BaseTypeMatcher
    {
        IMatcher ExprPropMatcher;

        public InfExprNotMatcher(IMatcher ExprPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
        }
        /// <summary>
        /// Success means the node is an InfExprNot and its Expr matches. This is a structural test,
        /// so it does not invert anything.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprNot cmp)
            {
                result = new MatchResult(true);
                var mres = ExprPropMatcher.MatchCompound(cmp.Expr);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Empty for other kinds; otherwise it mirrors the Expr matcher's results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprNot cmp)
            {
                foreach (var subst1 in ExprPropMatcher.MultiMatchCompound(cmp.Expr, subst, ctxt))
                {
                    subst = subst1;
                    yield return subst;
                }
            }
        }
        /// <summary>
        /// Writes the not pattern with its one `_.Expr` group.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprNot _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches InfExprPositive, the unary-plus node, by its Expr.
    /// </summary>
    public class InfExprPositiveMatcher : BaseTypeMatcher
    {
        IMatcher ExprPropMatcher;

        public InfExprPositiveMatcher(IMatcher ExprPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
        }
        /// <summary>
        /// Same one-child flow as the Negative and Not matchers, with this kind's type test.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprPositive cmp)
            {
                result = new MatchResult(true);
                var mres = ExprPropMatcher.MatchCompound(cmp.Expr);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Each binding from the Expr search is yielded as it is produced.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprPositive cmp)
            {
                foreach (var subst1 in ExprPropMatcher.MultiMatchCompound(cmp.Expr, subst, ctxt))
                {
                    subst = subst1;
                    yield return subst;
                }
            }
        }
        /// <summary>
        /// One child group; the kind name distinguishes it from the Negative text.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprPositive _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a stored-procedure call by its Name atom and its argument list.
    /// </summary>
    public class InfExprSpCallMatcher : BaseTypeMatcher
    {
        IMatcher NamePropMatcher;

        ISeqMatcher<InfExprExpression> ArgsPropMatcher;

        public InfExprSpCallMatcher(IMatcher NamePropMatcher, ISeqMatcher<InfExprExpression> ArgsPropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
            this.ArgsPropMatcher = ArgsPropMatcher;
        }
        /// <summary>
        /// The Name atom must match before the arguments are looked at.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprSpCall cmp)
            {
                result = new MatchResult(true);
                var mres = NamePropMatcher.MatchAtom(cmp.Name);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = ArgsPropMatcher.Match(0, cmp.Args);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Yields every pairing of a name binding with an argument alignment that extends it.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprSpCall cmp)
            {
                foreach (var subst1 in NamePropMatcher.MultiMatchAtom(cmp.Name, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in ArgsPropMatcher.MultiMatch(0, cmp.Args, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// Two groups, `_.Name` and `_.Args`; the second is written by the sequence matcher.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprSpCall _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Args` :");
            ArgsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Has no fields and no constructor work. The only test is the node kind.
    /// </summary>
    public class InfExprStarMatcher : BaseTypeMatcher
    {
        public InfExprStarMatcher()
        {
        }
        /// <summary>
        /// Any InfExprStar succeeds, and the returned value is the bare seed with nothing combined
        /// into it.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprStar cmp)
            {
                result = new MatchResult(true);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Yields currBs exactly once for a star node, adding no bindings. For any other kind it
        /// yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprStar cmp)
            {
                yield return subst;
            }
        }
        /// <summary>
        /// The shortest pattern text: "(InfExprStar _)", with no colon or child group.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprStar _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches InfExprTaskPropertyAccess through two atoms, TaskRef and PropertyName.
    /// </summary>
    public class InfExprTaskPropertyAccessMatcher : BaseTypeMatcher
    {
        IMatcher TaskRefPropMatcher;

        IMatcher PropertyNamePropMatcher;

        public InfExprTaskPropertyAccessMatcher(IMatcher TaskRefPropMatcher, IMatcher PropertyNamePropMatcher)
        {
            this.TaskRefPropMatcher = TaskRefPropMatcher;
            this.PropertyNamePropMatcher = PropertyNamePropMatcher;
        }
        /// <summary>
        /// TaskRef must match before PropertyName is tested.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprTaskPropertyAccess cmp)
            {
                result = new MatchResult(true);
                var mres = TaskRefPropMatcher.MatchAtom(cmp.TaskRef);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = PropertyNamePropMatcher.MatchAtom(cmp.PropertyName);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Example: two TaskRef bindings, each with one PropertyName extension, give two results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprTaskPropertyAccess cmp)
            {
                foreach (var subst1 in TaskRefPropMatcher.MultiMatchAtom(cmp.TaskRef, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in PropertyNamePropMatcher.MultiMatchAtom(cmp.PropertyName, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// Child groups are written in match order: `_.TaskRef`, then `_.PropertyName`.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprTaskPropertyAccess _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.TaskRef` :");
            TaskRefPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.PropertyName` :");
            PropertyNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a user-function call by its Name atom and argument list.
    /// </summary>
    public class InfExprUdfCallMatcher : BaseTypeMatcher
    {
        IMatcher NamePropMatcher;

        ISeqMatcher<InfExprExpression> ArgsPropMatcher;

        public InfExprUdfCallMatcher(IMatcher NamePropMatcher, ISeqMatcher<InfExprExpression> ArgsPropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
            this.ArgsPropMatcher = ArgsPropMatcher;
        }
        /// <summary>
        /// Name, then Args, with the first failure returned as it is.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprUdfCall cmp)
            {
                result = new MatchResult(true);
                var mres = NamePropMatcher.MatchAtom(cmp.Name);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
                mres = ArgsPropMatcher.Match(0, cmp.Args);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// The argument sequence search restarts for each name binding.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprUdfCall cmp)
            {
                foreach (var subst1 in NamePropMatcher.MultiMatchAtom(cmp.Name, subst, ctxt))
                {
                    subst = subst1;
                    foreach (var subst2 in ArgsPropMatcher.MultiMatch(0, cmp.Args, subst, ctxt))
                    {
                        subst = subst2;
                        yield return subst;
                    }
                }
            }
        }
        /// <summary>
        /// Pattern text with `_.Name` and `_.Args` groups, separated by `&amp;`.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprUdfCall _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Args` :");
            ArgsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an InfExprVarRefAccess by its VarRef atom alone.
    /// </summary>
    public class InfExprVarRefAccessMatcher : BaseTypeMatcher
    {
        IMatcher VarRefPropMatcher;

        public InfExprVarRefAccessMatcher(IMatcher VarRefPropMatcher)
        {
            this.VarRefPropMatcher = VarRefPropMatcher;
        }
        /// <summary>
        /// One atom check after the type test.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprVarRefAccess cmp)
            {
                result = new MatchResult(true);
                var mres = VarRefPropMatcher.MatchAtom(cmp.VarRef);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Mirrors the VarRef atom matcher's bindings one for one.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprVarRefAccess cmp)
            {
                foreach (var subst1 in VarRefPropMatcher.MultiMatchAtom(cmp.VarRef, subst, ctxt))
                {
                    subst = subst1;
                    yield return subst;
                }
            }
        }
        /// <summary>
        /// A single `_.VarRef` group inside the outer pattern.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprVarRefAccess _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.VarRef` :");
            VarRefPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches the root InfExprProg by its whole Exprs sequence. There is no atom field.
    /// </summary>
    public class InfExprProgMatcher : BaseTypeMatcher
    {
        ISeqMatcher<InfExprExpression> ExprsPropMatcher;

        public InfExprProgMatcher(ISeqMatcher<InfExprExpression> ExprsPropMatcher)
        {
            this.ExprsPropMatcher = ExprsPropMatcher;
        }
        /// <summary>
        /// The only child check is the sequence match over Exprs, with the same leading 0 the call
        /// matchers pass.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfExprProg cmp)
            {
                result = new MatchResult(true);
                var mres = ExprsPropMatcher.Match(0, cmp.Exprs);
                if (!mres.Success) return mres;
                result = result.Combine(mres);
            }
            else result = MatchResult.Fail;
            return result;
        }
        /// <summary>
        /// Each way the sequence matcher can align Exprs from currBs becomes one result.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var subst = currBs;
            if (compound is InfExprProg cmp)
            {
                foreach (var subst1 in ExprsPropMatcher.MultiMatch(0, cmp.Exprs, subst, ctxt))
                {
                    subst = subst1;
                    yield return subst;
                }
            }
        }
        /// <summary>
        /// The root pattern's text puts the sequence matcher's text inside a `_.Exprs` group.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("InfExprProg _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Exprs` :");
            ExprsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
