/*
 * Builds and runs structural matchers over SSIS expression syntax trees. The constructor fills an
 * inherited table, indexed by node-kind constants, with one Prepare method per node kind. Each
 * Prepare method casts its node, asks the inherited helpers for matchers of the node's children
 * and hands them to Factory. The nested matcher classes then test candidate nodes. Match checks
 * the runtime type and then each child in declaration order, stopping at the first failure.
 * MultiMatchCompound lazily enumerates every combination of child results, feeding each child's
 * result into the next child's matcher. GenerateMatchinePattern writes a textual pattern by
 * recursing into the child matchers.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Snowflake.SnowConvert.SsisExpr.AST.AMG
{
    /// <summary>
    /// Abstract processor for SSIS expression matchers. It declares no abstract member itself, and
    /// every Prepare method is virtual, so a subclass can override the handling of one node kind
    /// and leave the others alone. The attribute keeps the class out of code coverage figures.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public abstract class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Every Prepare method below creates its matcher through this one object, created per
        /// processor instance. Because it is a public, writable field, assigning another
        /// ASTMatcherFactory changes the matchers that all node kinds produce from then on.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();
		/// <summary>
		/// base() runs before this body, so any value the base constructor put in the inherited
		/// functions table is replaced here. The new table has 37 slots. Every SsisExprConstants
		/// value used as an index must lie between 0 and 36, or that assignment throws
		/// IndexOutOfRangeException. Slots that no assignment below touches stay null.
		/// </summary>
		public MatcherProcessor() : base()
		{
              // Each method group becomes a delegate bound to this instance. The Prepare methods
              // are virtual and the object already has its most-derived type while this
              // constructor runs, so each delegate calls a subclass override if there is one. If
              // two constants shared a value, the later line would overwrite the earlier entry.
              functions = new Func<ICompound, IPrepareContext, IMatcher>[37];
              functions[SsisExprConstants.Assignment] = PrepareAssignmentMatcher;
              functions[SsisExprConstants.Plus] = PreparePlusMatcher;
              functions[SsisExprConstants.Minus] = PrepareMinusMatcher;
              functions[SsisExprConstants.Multiply] = PrepareMultiplyMatcher;
              functions[SsisExprConstants.Div] = PrepareDivMatcher;
              functions[SsisExprConstants.Or] = PrepareOrMatcher;
              functions[SsisExprConstants.And] = PrepareAndMatcher;
              functions[SsisExprConstants.GreaterThan] = PrepareGreaterThanMatcher;
              functions[SsisExprConstants.LessThan] = PrepareLessThanMatcher;
              functions[SsisExprConstants.GreaterEqualThan] = PrepareGreaterEqualThanMatcher;
              functions[SsisExprConstants.LessEqualThan] = PrepareLessEqualThanMatcher;
              functions[SsisExprConstants.EqualsThan] = PrepareEqualsThanMatcher;
              functions[SsisExprConstants.NotEqualToThan] = PrepareNotEqualToThanMatcher;
              functions[SsisExprConstants.Modulus] = PrepareModulusMatcher;
              // Call and Prog are the two kinds whose Prepare methods build a sequence matcher for
              // a list child. Every other entry builds matchers only for single children or atom
              // values.
              functions[SsisExprConstants.Call] = PrepareCallMatcher;
              functions[SsisExprConstants.Cast] = PrepareCastMatcher;
              functions[SsisExprConstants.ConditionalExpr] = PrepareConditionalExprMatcher;
              functions[SsisExprConstants.DottedAccess] = PrepareDottedAccessMatcher;
              functions[SsisExprConstants.IdAccess] = PrepareIdAccessMatcher;
              functions[SsisExprConstants.LiteralExpr] = PrepareLiteralExprMatcher;
              functions[SsisExprConstants.Negative] = PrepareNegativeMatcher;
              functions[SsisExprConstants.NestedExpr] = PrepareNestedExprMatcher;
              functions[SsisExprConstants.Not] = PrepareNotMatcher;
              functions[SsisExprConstants.Positive] = PreparePositiveMatcher;
              functions[SsisExprConstants.QualifiedAccess] = PrepareQualifiedAccessMatcher;
              // The three type-cast section kinds each get their own entry. A Cast node reaches
              // its section through PrepareTypeMatcher, because its TypeSection child is treated
              // as a compound subtree.
              functions[SsisExprConstants.SingleTypeCastSection] = PrepareSingleTypeCastSectionMatcher;
              functions[SsisExprConstants.TypeCastLengthCodePrecSection] = PrepareTypeCastLengthCodePrecSectionMatcher;
              functions[SsisExprConstants.TypeCastLengthSection] = PrepareTypeCastLengthSectionMatcher;
              functions[SsisExprConstants.VariableAccess] = PrepareVariableAccessMatcher;
              functions[SsisExprConstants.Prog] = PrepareProgMatcher;
        }
        
        /// <summary>
        /// xP must be an SsisExprAssignment. Any other type makes the cast throw
        /// InvalidCastException, and a null xP passes the cast but throws NullReferenceException
        /// when Left is read. C# evaluates arguments left to right, so the Left child's matcher is
        /// prepared with ctxt before the Right child's, and both get the same ctxt.
        /// </summary>
        public virtual IMatcher PrepareAssignmentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprAssignment) xP);
            return Factory.CreateSsisExprAssignmentMatcher(PrepareTypeMatcher(n.Left, ctxt), PrepareTypeMatcher(n.Right, ctxt));
        }
            
        /// <summary>
        /// Has the same two-child shape as the assignment case: the inherited PrepareTypeMatcher
        /// turns the Left and Right subtrees into matchers, and the factory joins them. The table's
        /// Plus entry is a delegate to this virtual method, so an override changes only what plus
        /// nodes produce.
        /// </summary>
        public virtual IMatcher PreparePlusMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprPlus) xP);
            return Factory.CreateSsisExprPlusMatcher(PrepareTypeMatcher(n.Left, ctxt), PrepareTypeMatcher(n.Right, ctxt));
        }
            
        /// <summary>
        /// Subtraction keeps its operands in place. The Left matcher built here is later applied
        /// only to a candidate's Left and the Right matcher only to its Right, so the operands are
        /// never tried the other way round.
        /// </summary>
        public virtual IMatcher PrepareMinusMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprMinus) xP);
            return Factory.CreateSsisExprMinusMatcher(PrepareTypeMatcher(n.Left, ctxt), PrepareTypeMatcher(n.Right, ctxt));
        }
            
        /// <summary>
        /// Reads only Left and Right from the node, so no other state on an SsisExprMultiply
        /// affects the matcher built for it. The cast has the same precondition as the other
        /// Prepare methods: xP must be of the expected node type.
        /// </summary>
        public virtual IMatcher PrepareMultiplyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprMultiply) xP);
            return Factory.CreateSsisExprMultiplyMatcher(PrepareTypeMatcher(n.Left, ctxt), PrepareTypeMatcher(n.Right, ctxt));
        }
            
        /// <summary>
        /// The Right subtree is only turned into a matcher and never evaluated, so a literal zero
        /// divisor needs no special case here.
        /// </summary>
        public virtual IMatcher PrepareDivMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprDiv) xP);
            return Factory.CreateSsisExprDivMatcher(PrepareTypeMatcher(n.Left, ctxt), PrepareTypeMatcher(n.Right, ctxt));
        }
            
        /// <summary>
        /// Each operand is prepared as its own subtree, and no flattening of chained or-expressions
        /// happens. Whatever nesting the tree has, such as a || b || c stored as two or-nodes, is
        /// mirrored one level at a time.
        /// </summary>
        public virtual IMatcher PrepareOrMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprOr) xP);
            return Factory.CreateSsisExprOrMatcher(PrepareTypeMatcher(n.Left, ctxt), PrepareTypeMatcher(n.Right, ctxt));
        }
            
        /// <summary>
        /// The factory receives the Left matcher first and the Right matcher second, the same order
        /// in which both are prepared.
        /// </summary>
        public virtual IMatcher PrepareAndMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprAnd) xP);
            return Factory.CreateSsisExprAndMatcher(PrepareTypeMatcher(n.Left, ctxt), PrepareTypeMatcher(n.Right, ctxt));
        }
            
        /// <summary>
        /// Which comparison this is comes only from the table entry that chose this method. Nothing
        /// read from the node beyond Left and Right records the operator.
        /// </summary>
        public virtual IMatcher PrepareGreaterThanMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprGreaterThan) xP);
            return Factory.CreateSsisExprGreaterThanMatcher(PrepareTypeMatcher(n.Left, ctxt), PrepareTypeMatcher(n.Right, ctxt));
        }
            
        /// <summary>
        /// Same two-operand preparation as the other comparisons. Only the cast and the factory
        /// call differ from PrepareGreaterThanMatcher.
        /// </summary>
        public virtual IMatcher PrepareLessThanMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprLessThan) xP);
            return Factory.CreateSsisExprLessThanMatcher(PrepareTypeMatcher(n.Left, ctxt), PrepareTypeMatcher(n.Right, ctxt));
        }
            
        /// <summary>
        /// Both operands are prepared before the factory call. If either PrepareTypeMatcher call
        /// throws, no matcher for this node is created.
        /// </summary>
        public virtual IMatcher PrepareGreaterEqualThanMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprGreaterEqualThan) xP);
            return Factory.CreateSsisExprGreaterEqualThanMatcher(PrepareTypeMatcher(n.Left, ctxt), PrepareTypeMatcher(n.Right, ctxt));
        }
            
        /// <summary>
        /// The operand matchers are built with the same ctxt in Left-then-Right order. Any state
        /// that ctxt gathers during preparation therefore sees Left first.
        /// </summary>
        public virtual IMatcher PrepareLessEqualThanMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprLessEqualThan) xP);
            return Factory.CreateSsisExprLessEqualThanMatcher(PrepareTypeMatcher(n.Left, ctxt), PrepareTypeMatcher(n.Right, ctxt));
        }
            
        /// <summary>
        /// Equality is prepared like the ordering comparisons. Nothing here treats its operands as
        /// interchangeable, even though the operator is symmetric.
        /// </summary>
        public virtual IMatcher PrepareEqualsThanMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprEqualsThan) xP);
            return Factory.CreateSsisExprEqualsThanMatcher(PrepareTypeMatcher(n.Left, ctxt), PrepareTypeMatcher(n.Right, ctxt));
        }
            
        /// <summary>
        /// Inequality node with the same Left-then-Right preparation. The operator is again implied
        /// by the node type alone.
        /// </summary>
        public virtual IMatcher PrepareNotEqualToThanMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprNotEqualToThan) xP);
            return Factory.CreateSsisExprNotEqualToThanMatcher(PrepareTypeMatcher(n.Left, ctxt), PrepareTypeMatcher(n.Right, ctxt));
        }
            
        /// <summary>
        /// Modulus node. As with division, the right operand is only described by a matcher and not
        /// evaluated, so a zero operand causes nothing here.
        /// </summary>
        public virtual IMatcher PrepareModulusMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprModulus) xP);
            return Factory.CreateSsisExprModulusMatcher(PrepareTypeMatcher(n.Left, ctxt), PrepareTypeMatcher(n.Right, ctxt));
        }
            
        /// <summary>
        /// FunctionName is an atom value, so it goes through PrepareAtomValueMatcher rather than
        /// PrepareTypeMatcher. Args is a list, so PrepareCompoundSequenceTypeMatcher builds a
        /// single matcher for the whole argument sequence instead of one per argument. The name is
        /// prepared before the arguments.
        /// </summary>
        public virtual IMatcher PrepareCallMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprCall) xP);
            return Factory.CreateSsisExprCallMatcher(PrepareAtomValueMatcher(n.FunctionName, ctxt), PrepareCompoundSequenceTypeMatcher(n.Args, ctxt));
        }
            
        /// <summary>
        /// Both the type section and the operand are compound subtrees. The type section is
        /// prepared first, the same order in which SsisExprCastMatcher later checks them.
        /// </summary>
        public virtual IMatcher PrepareCastMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprCast) xP);
            return Factory.CreateSsisExprCastMatcher(PrepareTypeMatcher(n.TypeSection, ctxt), PrepareTypeMatcher(n.Expr, ctxt));
        }
            
        /// <summary>
        /// Three compound children are prepared in the order condition, then-branch, else-branch.
        /// Each gets its own matcher, so none of the three branches is optional in the result.
        /// </summary>
        public virtual IMatcher PrepareConditionalExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprConditionalExpr) xP);
            return Factory.CreateSsisExprConditionalExprMatcher(PrepareTypeMatcher(n.Condition, ctxt), PrepareTypeMatcher(n.ThenExpr, ctxt), PrepareTypeMatcher(n.ElseExpr, ctxt));
        }
            
        /// <summary>
        /// Neither side is treated as a plain name here. Source and Member both go through
        /// PrepareTypeMatcher, unlike IdAccess, whose Id is matched as an atom.
        /// </summary>
        public virtual IMatcher PrepareDottedAccessMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprDottedAccess) xP);
            return Factory.CreateSsisExprDottedAccessMatcher(PrepareTypeMatcher(n.Source, ctxt), PrepareTypeMatcher(n.Member, ctxt));
        }
            
        /// <summary>
        /// The only child is the Id atom, so this node involves no subtree at all. Matching it
        /// comes down to whatever the atom value matcher accepts.
        /// </summary>
        public virtual IMatcher PrepareIdAccessMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprIdAccess) xP);
            return Factory.CreateSsisExprIdAccessMatcher(PrepareAtomValueMatcher(n.Id, ctxt));
        }
            
        /// <summary>
        /// The Value atom is the node's sole input. Two literals of the same node type differ only
        /// in what their atom matchers accept.
        /// </summary>
        public virtual IMatcher PrepareLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprLiteralExpr) xP);
            return Factory.CreateSsisExprLiteralExprMatcher(PrepareAtomValueMatcher(n.Value, ctxt));
        }
            
        /// <summary>
        /// The minus sign is implied by the node type. -x and +x differ only in whether the table
        /// calls this method or PreparePositiveMatcher; both prepare their Expr the same way.
        /// </summary>
        public virtual IMatcher PrepareNegativeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprNegative) xP);
            return Factory.CreateSsisExprNegativeMatcher(PrepareTypeMatcher(n.Expr, ctxt));
        }
            
        /// <summary>
        /// The wrapper node stays in the pattern. SsisExprNestedExprMatcher requires an
        /// SsisExprNestedExpr before it looks at Expr, so parentheses in a pattern are significant.
        /// </summary>
        public virtual IMatcher PrepareNestedExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprNestedExpr) xP);
            return Factory.CreateSsisExprNestedExprMatcher(PrepareTypeMatcher(n.Expr, ctxt));
        }
            
        /// <summary>
        /// Logical not has one compound operand. Stacked nots are not collapsed here: each Not node
        /// prepares its own Expr separately.
        /// </summary>
        public virtual IMatcher PrepareNotMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprNot) xP);
            return Factory.CreateSsisExprNotMatcher(PrepareTypeMatcher(n.Expr, ctxt));
        }
            
        /// <summary>
        /// Unary plus is kept as its own node kind rather than dropped, so a pattern containing +x
        /// requires a Positive node at that position.
        /// </summary>
        public virtual IMatcher PreparePositiveMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprPositive) xP);
            return Factory.CreateSsisExprPositiveMatcher(PrepareTypeMatcher(n.Expr, ctxt));
        }
            
        /// <summary>
        /// Matched only through its Id atom, as IdAccess and VariableAccess are. The three kinds
        /// differ in the node type that each matcher class checks with its own is test.
        /// </summary>
        public virtual IMatcher PrepareQualifiedAccessMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprQualifiedAccess) xP);
            return Factory.CreateSsisExprQualifiedAccessMatcher(PrepareAtomValueMatcher(n.Id, ctxt));
        }
            
        /// <summary>
        /// This type section carries a type name only, and that name is an atom value.
        /// </summary>
        public virtual IMatcher PrepareSingleTypeCastSectionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprSingleTypeCastSection) xP);
            return Factory.CreateSsisExprSingleTypeCastSectionMatcher(PrepareAtomValueMatcher(n.TypeName, ctxt));
        }
            
        /// <summary>
        /// Three atoms are prepared in the order type name, length, precision. The factory receives
        /// them in that same order.
        /// </summary>
        public virtual IMatcher PrepareTypeCastLengthCodePrecSectionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprTypeCastLengthCodePrecSection) xP);
            return Factory.CreateSsisExprTypeCastLengthCodePrecSectionMatcher(PrepareAtomValueMatcher(n.TypeName, ctxt), PrepareAtomValueMatcher(n.Length, ctxt), PrepareAtomValueMatcher(n.Precision, ctxt));
        }
            
        /// <summary>
        /// A type name and a length, with no precision atom. Only two atom matchers are built, one
        /// fewer than for the length-and-precision section.
        /// </summary>
        public virtual IMatcher PrepareTypeCastLengthSectionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprTypeCastLengthSection) xP);
            return Factory.CreateSsisExprTypeCastLengthSectionMatcher(PrepareAtomValueMatcher(n.TypeName, ctxt), PrepareAtomValueMatcher(n.Length, ctxt));
        }
            
        /// <summary>
        /// A variable reference is matched by its Id atom alone. Nothing else on the node is read.
        /// </summary>
        public virtual IMatcher PrepareVariableAccessMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprVariableAccess) xP);
            return Factory.CreateSsisExprVariableAccessMatcher(PrepareAtomValueMatcher(n.Id, ctxt));
        }
            
        /// <summary>
        /// The program root's Exprs list is prepared as one sequence matcher, the same way call
        /// arguments are.
        /// </summary>
        public virtual IMatcher PrepareProgMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var n = ((SsisExprProg) xP);
            return Factory.CreateSsisExprProgMatcher(PrepareCompoundSequenceTypeMatcher(n.Exprs, ctxt));
        }

        /// <summary>
        /// Matches an assignment node by pairing one matcher with each child. LeftPropMatcher is
        /// applied only to a candidate's Left and RightPropMatcher only to its Right. Both fields
        /// are set once by the constructor and never reassigned, so one instance can be used
        /// against many candidates.
        /// </summary>
        public class SsisExprAssignmentMatcher: BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            
            public SsisExprAssignmentMatcher(
              IMatcher LeftPropMatcher,
              IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            
            /// <summary>
            /// Returns MatchResult.Fail for anything that is not an SsisExprAssignment, including
            /// null, because is yields false for null. Otherwise it checks Left and then Right. The
            /// first failing child's own result is returned instead of MatchResult.Fail, so
            /// whatever that failure carries reaches the caller, and Right is never examined if
            /// Left fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprAssignment)
                {
                    var c = (SsisExprAssignment) compound;
                    // Starts from a successful, empty result so that each child's result can be
                    // folded onto it with Combine.
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = LeftPropMatcher.MatchCompound(c.Left);
                    if(!m.Success){
                        return m;
                    }
                    // The combined value is taken from Combine's return value, so res must be
                    // reassigned each time.
                    res = res.Combine(m);
                    m = RightPropMatcher.MatchCompound(c.Right);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Lazy: as an iterator method, nothing runs, not even the type test, until the caller
            /// starts enumerating. Each result yielded by the Left matcher becomes the starting
            /// state for the Right matcher, so bindings made on Left are visible while Right is
            /// matched. With 2 Left results and 3 Right results for each, the caller sees up to 6
            /// results, all Right alternatives for the first Left result before any for the second.
            /// A candidate of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprAssignment)
                {
                    var c = (SsisExprAssignment) compound;
                    //Matching LeftProp
                    foreach (var item in LeftPropMatcher.MultiMatchCompound(c.Left, curr, ctxt)) 
                    {
                        // curr is overwritten with each new Left result before the inner loop
                        // starts. The Right matcher therefore always starts from the current Left
                        // alternative, never from the last Right result of the previous one.
                        curr = item;
                        //Matching RightProp
                        foreach (var item2 in RightPropMatcher.MultiMatchCompound(c.Right, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// Child matchers insert their own text between the fixed parts. With child patterns L
            /// and R, the output is (SsisExprAssignment _: ((@`_.Left` :L)&amp;(@`_.Right` :R))).
            /// The fixed parts add four opening and four closing parentheses, so the text stays
            /// balanced as long as the children's text is balanced.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprAssignment _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // & joins the per-child clauses, giving one fewer & than there are children.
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
        /// Matcher for plus nodes with the same two-child structure as the assignment matcher.
        /// Operands are checked in their stored order, so a pattern built from a + b accepts b + a
        /// only if each child matcher happens to accept the other side.
        /// </summary>
        public class SsisExprPlusMatcher: BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            
            public SsisExprPlusMatcher(
              IMatcher LeftPropMatcher,
              IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            
            /// <summary>
            /// A Left failure returns at once, so the Right matcher's MatchCompound is never
            /// called. For a candidate of another type, neither child matcher runs.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprPlus)
                {
                    var c = (SsisExprPlus) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = LeftPropMatcher.MatchCompound(c.Left);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = RightPropMatcher.MatchCompound(c.Right);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// The nested loops give a depth-first search. Suppose Left yields l1 and l2, Right
            /// yields r1 after l1, and Right yields r2 and r3 after l2. The caller then receives
            /// r1, r2, r3 in that order. If Left yields nothing, Right is never asked.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprPlus)
                {
                    var c = (SsisExprPlus) compound;
                    //Matching LeftProp
                    foreach (var item in LeftPropMatcher.MultiMatchCompound(c.Left, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching RightProp
                        foreach (var item2 in RightPropMatcher.MultiMatchCompound(c.Right, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// With child patterns A and B, this appends (SsisExprPlus _: ((@`_.Left`
            /// :A)&amp;(@`_.Right` :B))). The node name is a string literal, so it does not follow
            /// a rename of the SsisExprPlus class.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprPlus _");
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
        /// Matcher for subtraction nodes. Its two child matchers are private and fixed at
        /// construction, so changing what it accepts means building a new instance.
        /// </summary>
        public class SsisExprMinusMatcher: BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            
            public SsisExprMinusMatcher(
              IMatcher LeftPropMatcher,
              IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            
            /// <summary>
            /// For an SsisExprMinus the result is built as MatchResult(true), then combined with
            /// the Left result, then with the Right result, then returned. Any other compound gets
            /// MatchResult.Fail without either child being touched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprMinus)
                {
                    var c = (SsisExprMinus) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = LeftPropMatcher.MatchCompound(c.Left);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = RightPropMatcher.MatchCompound(c.Right);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// currBs goes to the Left matcher unchanged. The Right matcher never sees currBs
            /// directly, only results that the Left matcher has already extended.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprMinus)
                {
                    var c = (SsisExprMinus) compound;
                    //Matching LeftProp
                    foreach (var item in LeftPropMatcher.MultiMatchCompound(c.Left, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching RightProp
                        foreach (var item2 in RightPropMatcher.MultiMatchCompound(c.Right, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// The builder is only appended to and never cleared, so the pattern lands after
            /// whatever text the caller has already written.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprMinus _");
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
        /// Matcher for multiplication nodes, holding one matcher per operand.
        /// </summary>
        public class SsisExprMultiplyMatcher: BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            
            public SsisExprMultiplyMatcher(
              IMatcher LeftPropMatcher,
              IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            
            /// <summary>
            /// Both operands go through MatchCompound, so each is treated as a subtree rather than
            /// an atom value.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprMultiply)
                {
                    var c = (SsisExprMultiply) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = LeftPropMatcher.MatchCompound(c.Left);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = RightPropMatcher.MatchCompound(c.Right);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Results are produced with yield return. A caller that stops after the first result
            /// leaves the remaining Left and Right alternatives unexplored.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprMultiply)
                {
                    var c = (SsisExprMultiply) compound;
                    //Matching LeftProp
                    foreach (var item in LeftPropMatcher.MultiMatchCompound(c.Left, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching RightProp
                        foreach (var item2 in RightPropMatcher.MultiMatchCompound(c.Right, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// The same _ appears in the header, SsisExprMultiply _, and in each member path such
            /// as @`_.Left`, which ties the member clauses to this node's clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprMultiply _");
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
        /// Matcher for division nodes with Left and Right child matchers.
        /// </summary>
        public class SsisExprDivMatcher: BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            
            public SsisExprDivMatcher(
              IMatcher LeftPropMatcher,
              IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            
            /// <summary>
            /// A successful result has both children's results combined into it. A failed one is
            /// either MatchResult.Fail, for the wrong node type, or the failing child's own result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprDiv)
                {
                    var c = (SsisExprDiv) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = LeftPropMatcher.MatchCompound(c.Left);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = RightPropMatcher.MatchCompound(c.Right);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// curr is a local and is not returned. The only output is the sequence of yielded
            /// results, one for each Right result reached through each Left result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprDiv)
                {
                    var c = (SsisExprDiv) compound;
                    //Matching LeftProp
                    foreach (var item in LeftPropMatcher.MultiMatchCompound(c.Left, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching RightProp
                        foreach (var item2 in RightPropMatcher.MultiMatchCompound(c.Right, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// Output for child patterns P and Q: (SsisExprDiv _: ((@`_.Left` :P)&amp;(@`_.Right`
            /// :Q))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprDiv _");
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
        /// Matches logical-or nodes structurally. There is no notion of short-circuiting; both
        /// operands are checked like any other pair of children.
        /// </summary>
        public class SsisExprOrMatcher: BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            
            public SsisExprOrMatcher(
              IMatcher LeftPropMatcher,
              IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            
            /// <summary>
            /// Left is checked before Right. Swapping the order would change which child's failing
            /// result is returned when both would fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprOr)
                {
                    var c = (SsisExprOr) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = LeftPropMatcher.MatchCompound(c.Left);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = RightPropMatcher.MatchCompound(c.Right);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// The number of results is the sum, over each Left result, of the Right results it
            /// leads to. For example, Left results with 0 and 2 Right results each give 2 in total.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprOr)
                {
                    var c = (SsisExprOr) compound;
                    //Matching LeftProp
                    foreach (var item in LeftPropMatcher.MultiMatchCompound(c.Left, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching RightProp
                        foreach (var item2 in RightPropMatcher.MultiMatchCompound(c.Right, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// Each child's clause is wrapped in its own parentheses before the &amp; join, so a
            /// child pattern that itself contains &amp; stays grouped with its member path.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprOr _");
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
        /// Matcher for logical-and nodes, with the same Left and Right fields as the other binary
        /// matchers.
        /// </summary>
        public class SsisExprAndMatcher: BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            
            public SsisExprAndMatcher(
              IMatcher LeftPropMatcher,
              IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            
            /// <summary>
            /// The type test uses is, so a candidate of a type derived from SsisExprAnd would also
            /// pass it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprAnd)
                {
                    var c = (SsisExprAnd) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = LeftPropMatcher.MatchCompound(c.Left);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = RightPropMatcher.MatchCompound(c.Right);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Two nested iterator loops: each Left alternative is paired with every Right
            /// alternative that follows from it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprAnd)
                {
                    var c = (SsisExprAnd) compound;
                    //Matching LeftProp
                    foreach (var item in LeftPropMatcher.MultiMatchCompound(c.Left, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching RightProp
                        foreach (var item2 in RightPropMatcher.MultiMatchCompound(c.Right, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// The pattern text names the node as SsisExprAnd and the members as _.Left and
            /// _.Right, the same members that Match reads.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprAnd _");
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
        /// Matcher for greater-than nodes.
        /// </summary>
        public class SsisExprGreaterThanMatcher: BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            
            public SsisExprGreaterThanMatcher(
              IMatcher LeftPropMatcher,
              IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            
            /// <summary>
            /// Which comparison is matched depends only on this is test. Left and Right are handled
            /// exactly as in the other binary matchers.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprGreaterThan)
                {
                    var c = (SsisExprGreaterThan) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = LeftPropMatcher.MatchCompound(c.Left);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = RightPropMatcher.MatchCompound(c.Right);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Passing ctxt unchanged to both child matchers means they share one match context for
            /// the whole node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprGreaterThan)
                {
                    var c = (SsisExprGreaterThan) compound;
                    //Matching LeftProp
                    foreach (var item in LeftPropMatcher.MultiMatchCompound(c.Left, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching RightProp
                        foreach (var item2 in RightPropMatcher.MultiMatchCompound(c.Right, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// For children X and Y the output is (SsisExprGreaterThan _: ((@`_.Left`
            /// :X)&amp;(@`_.Right` :Y))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprGreaterThan _");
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
        /// Matcher for less-than nodes with separate Left and Right child matchers.
        /// </summary>
        public class SsisExprLessThanMatcher: BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            
            public SsisExprLessThanMatcher(
              IMatcher LeftPropMatcher,
              IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            
            /// <summary>
            /// Fails with MatchResult.Fail when the candidate is not an SsisExprLessThan, for
            /// example when it is null or any other comparison node type that does not derive from
            /// it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprLessThan)
                {
                    var c = (SsisExprLessThan) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = LeftPropMatcher.MatchCompound(c.Left);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = RightPropMatcher.MatchCompound(c.Right);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// An empty sequence is the iterator's way of saying no match: a wrong node type yields
            /// nothing, as does a Left or Right matcher that yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprLessThan)
                {
                    var c = (SsisExprLessThan) compound;
                    //Matching LeftProp
                    foreach (var item in LeftPropMatcher.MultiMatchCompound(c.Left, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching RightProp
                        foreach (var item2 in RightPropMatcher.MultiMatchCompound(c.Right, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// The child matchers write their patterns in place, so the order of output is header,
            /// Left clause, &amp;, Right clause, then the two closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprLessThan _");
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
        /// Matcher for greater-or-equal nodes.
        /// </summary>
        public class SsisExprGreaterEqualThanMatcher: BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            
            public SsisExprGreaterEqualThanMatcher(
              IMatcher LeftPropMatcher,
              IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            
            /// <summary>
            /// Each success is folded into res before the next child is checked. When the node
            /// matches, res holds the Left result combined with the Right result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprGreaterEqualThan)
                {
                    var c = (SsisExprGreaterEqualThan) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = LeftPropMatcher.MatchCompound(c.Left);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = RightPropMatcher.MatchCompound(c.Right);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// The Right matcher is re-run for every Left result rather than once, because its
            /// starting state differs with each Left alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprGreaterEqualThan)
                {
                    var c = (SsisExprGreaterEqualThan) compound;
                    //Matching LeftProp
                    foreach (var item in LeftPropMatcher.MultiMatchCompound(c.Left, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching RightProp
                        foreach (var item2 in RightPropMatcher.MultiMatchCompound(c.Right, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// With children M and N this produces (SsisExprGreaterEqualThan _: ((@`_.Left`
            /// :M)&amp;(@`_.Right` :N))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprGreaterEqualThan _");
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
        /// Matcher for less-or-equal nodes.
        /// </summary>
        public class SsisExprLessEqualThanMatcher: BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            
            public SsisExprLessEqualThanMatcher(
              IMatcher LeftPropMatcher,
              IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            
            /// <summary>
            /// The candidate is cast only after the is test succeeds, so the cast cannot throw
            /// here.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprLessEqualThan)
                {
                    var c = (SsisExprLessEqualThan) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = LeftPropMatcher.MatchCompound(c.Left);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = RightPropMatcher.MatchCompound(c.Right);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Each item yielded is the latest Right result, which already contains whatever the
            /// Left result contributed.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprLessEqualThan)
                {
                    var c = (SsisExprLessEqualThan) compound;
                    //Matching LeftProp
                    foreach (var item in LeftPropMatcher.MultiMatchCompound(c.Left, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching RightProp
                        foreach (var item2 in RightPropMatcher.MultiMatchCompound(c.Right, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// The fixed texts here, like those of the other matchers, contain no separators
            /// between the colon and the child's pattern apart from the space before the colon.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprLessEqualThan _");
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
        /// Matcher for equality nodes. The operands are not treated as interchangeable: Left is
        /// always matched against the candidate's Left.
        /// </summary>
        public class SsisExprEqualsThanMatcher: BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            
            public SsisExprEqualsThanMatcher(
              IMatcher LeftPropMatcher,
              IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            
            /// <summary>
            /// The two children are checked in sequence. A match result is returned only after both
            /// succeed, or as soon as one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprEqualsThan)
                {
                    var c = (SsisExprEqualsThan) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = LeftPropMatcher.MatchCompound(c.Left);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = RightPropMatcher.MatchCompound(c.Right);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Depth-first enumeration over Left and then Right alternatives. Enumerating the
            /// result twice runs the child matchers again, since nothing is cached here.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprEqualsThan)
                {
                    var c = (SsisExprEqualsThan) compound;
                    //Matching LeftProp
                    foreach (var item in LeftPropMatcher.MultiMatchCompound(c.Left, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching RightProp
                        foreach (var item2 in RightPropMatcher.MultiMatchCompound(c.Right, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// Output for children U and V: (SsisExprEqualsThan _: ((@`_.Left` :U)&amp;(@`_.Right`
            /// :V))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprEqualsThan _");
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
        /// Matcher for inequality nodes.
        /// </summary>
        public class SsisExprNotEqualToThanMatcher: BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            
            public SsisExprNotEqualToThanMatcher(
              IMatcher LeftPropMatcher,
              IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            
            /// <summary>
            /// A failing Left child returns its own result. Only the wrong-type case returns the
            /// shared MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprNotEqualToThan)
                {
                    var c = (SsisExprNotEqualToThan) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = LeftPropMatcher.MatchCompound(c.Left);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = RightPropMatcher.MatchCompound(c.Right);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Each result the Left matcher yields is passed on as the Right matcher's starting
            /// state. Only results that make it through both matchers are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprNotEqualToThan)
                {
                    var c = (SsisExprNotEqualToThan) compound;
                    //Matching LeftProp
                    foreach (var item in LeftPropMatcher.MultiMatchCompound(c.Left, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching RightProp
                        foreach (var item2 in RightPropMatcher.MultiMatchCompound(c.Right, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// The text names the node SsisExprNotEqualToThan and joins the Left and Right clauses
            /// with &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprNotEqualToThan _");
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
        /// Matcher for modulus nodes with two operand matchers.
        /// </summary>
        public class SsisExprModulusMatcher: BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            
            public SsisExprModulusMatcher(
              IMatcher LeftPropMatcher,
              IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            
            /// <summary>
            /// Same Left-then-Right structural check as the other binary matchers. A null candidate
            /// fails the is test and gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprModulus)
                {
                    var c = (SsisExprModulus) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = LeftPropMatcher.MatchCompound(c.Left);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = RightPropMatcher.MatchCompound(c.Right);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Up to as many results as there are Left-and-Right combinations. For example, 3 Left
            /// results each leading to 1 Right result give 3.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprModulus)
                {
                    var c = (SsisExprModulus) compound;
                    //Matching LeftProp
                    foreach (var item in LeftPropMatcher.MultiMatchCompound(c.Left, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching RightProp
                        foreach (var item2 in RightPropMatcher.MultiMatchCompound(c.Right, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// For children G and H the output is (SsisExprModulus _: ((@`_.Left`
            /// :G)&amp;(@`_.Right` :H))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprModulus _");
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
        /// Matcher for call nodes. It pairs an atom matcher for the function name with a sequence
        /// matcher for the argument list.
        /// </summary>
        public class SsisExprCallMatcher: BaseTypeMatcher
        {
            IMatcher FunctionNamePropMatcher;
            /// <summary>
            /// A sequence matcher over SsisExprExpression elements, unlike the single-node matchers
            /// used for other children. It is given a start index each time it is used.
            /// </summary>
            ISeqMatcher<SsisExprExpression> ArgsPropMatcher;
            
            public SsisExprCallMatcher(
              IMatcher FunctionNamePropMatcher,
              ISeqMatcher<SsisExprExpression> ArgsPropMatcher)
            {
                this.FunctionNamePropMatcher = FunctionNamePropMatcher;
                this.ArgsPropMatcher = ArgsPropMatcher;
            }
            
            /// <summary>
            /// The name is tested with MatchAtom, because FunctionName is an atom value, not a
            /// subtree. The arguments are tested with Match(0, c.Args), which applies the sequence
            /// pattern from the first argument onward. A failing name returns before the arguments
            /// are looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprCall)
                {
                    var c = (SsisExprCall) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = FunctionNamePropMatcher.MatchAtom(c.FunctionName);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = ArgsPropMatcher.Match(0, c.Args);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// MultiMatchAtom for the name runs first. Each name result seeds MultiMatch(0, c.Args,
            /// ...), so every argument-sequence alternative is tried for every name alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprCall)
                {
                    var c = (SsisExprCall) compound;
                    //Matching FunctionNameProp
                    foreach (var item in FunctionNamePropMatcher.MultiMatchAtom(c.FunctionName, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching ArgsProp
                        foreach (var item2 in ArgsPropMatcher.MultiMatch(0, c.Args, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// The Args clause holds whatever text the sequence matcher writes for the whole list,
            /// for example (SsisExprCall _: ((@`_.FunctionName` :F)&amp;(@`_.Args` :S))) for name
            /// pattern F and sequence pattern S.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprCall _");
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
        /// Matcher for cast nodes. One child matcher is for the type section and one is for the
        /// operand being cast.
        /// </summary>
        public class SsisExprCastMatcher: BaseTypeMatcher
        {
            IMatcher TypeSectionPropMatcher;
            IMatcher ExprPropMatcher;
            
            public SsisExprCastMatcher(
              IMatcher TypeSectionPropMatcher,
              IMatcher ExprPropMatcher)
            {
                this.TypeSectionPropMatcher = TypeSectionPropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }
            
            /// <summary>
            /// TypeSection is matched with MatchCompound, so it is treated as a subtree that any
            /// compound matcher, such as one of the section matchers below, can test. The type
            /// section is checked before the operand.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprCast)
                {
                    var c = (SsisExprCast) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = TypeSectionPropMatcher.MatchCompound(c.TypeSection);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = ExprPropMatcher.MatchCompound(c.Expr);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Type-section alternatives form the outer loop and operand alternatives the inner
            /// loop. Each operand search starts from the current type-section result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprCast)
                {
                    var c = (SsisExprCast) compound;
                    //Matching TypeSectionProp
                    foreach (var item in TypeSectionPropMatcher.MultiMatchCompound(c.TypeSection, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching ExprProp
                        foreach (var item2 in ExprPropMatcher.MultiMatchCompound(c.Expr, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// Output for section pattern T and operand pattern E: (SsisExprCast _:
            /// ((@`_.TypeSection` :T)&amp;(@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprCast _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.TypeSection` :");
                TypeSectionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for conditional nodes, with one matcher each for the condition, the then-branch
        /// and the else-branch.
        /// </summary>
        public class SsisExprConditionalExprMatcher: BaseTypeMatcher
        {
            IMatcher ConditionPropMatcher;
            IMatcher ThenExprPropMatcher;
            IMatcher ElseExprPropMatcher;
            
            public SsisExprConditionalExprMatcher(
              IMatcher ConditionPropMatcher,
              IMatcher ThenExprPropMatcher,
              IMatcher ElseExprPropMatcher)
            {
                this.ConditionPropMatcher = ConditionPropMatcher;
                this.ThenExprPropMatcher = ThenExprPropMatcher;
                this.ElseExprPropMatcher = ElseExprPropMatcher;
            }
            
            /// <summary>
            /// The children are checked as condition, then-branch, else-branch. The first failing
            /// one ends the check with its own result, so a failed condition leaves both branches
            /// unexamined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprConditionalExpr)
                {
                    var c = (SsisExprConditionalExpr) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = ConditionPropMatcher.MatchCompound(c.Condition);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = ThenExprPropMatcher.MatchCompound(c.ThenExpr);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = ElseExprPropMatcher.MatchCompound(c.ElseExpr);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Three nested loops. With 1 condition result, 2 then-results and 2 else-results for
            /// each then-result, the caller sees up to 1 × 2 × 2 = 4 results. Each inner loop
            /// starts from the result of the loop around it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprConditionalExpr)
                {
                    var c = (SsisExprConditionalExpr) compound;
                    //Matching ConditionProp
                    foreach (var item in ConditionPropMatcher.MultiMatchCompound(c.Condition, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching ThenExprProp
                        foreach (var item2 in ThenExprPropMatcher.MultiMatchCompound(c.ThenExpr, curr, ctxt)) 
                        {
                            // curr moves to the current then-result before the else search starts,
                            // so else matching builds on both the condition and the then-branch.
                            curr = item2;
                            //Matching ElseExprProp
                            foreach (var item3 in ElseExprPropMatcher.MultiMatchCompound(c.ElseExpr, curr, ctxt)) 
                            {
                                curr = item3;
                                yield return curr;
                            }
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// Three clauses give two &amp; separators: (SsisExprConditionalExpr _:
            /// ((@`_.Condition` :C)&amp;(@`_.ThenExpr` :T)&amp;(@`_.ElseExpr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprConditionalExpr _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Condition` :");
                ConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ThenExpr` :");
                ThenExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ElseExpr` :");
                ElseExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for dotted access nodes, with a compound matcher for the source and another for
        /// the member.
        /// </summary>
        public class SsisExprDottedAccessMatcher: BaseTypeMatcher
        {
            IMatcher SourcePropMatcher;
            IMatcher MemberPropMatcher;
            
            public SsisExprDottedAccessMatcher(
              IMatcher SourcePropMatcher,
              IMatcher MemberPropMatcher)
            {
                this.SourcePropMatcher = SourcePropMatcher;
                this.MemberPropMatcher = MemberPropMatcher;
            }
            
            /// <summary>
            /// Source is checked before Member, and both as subtrees. A mismatch in Source stops
            /// the check before Member is touched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprDottedAccess)
                {
                    var c = (SsisExprDottedAccess) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = SourcePropMatcher.MatchCompound(c.Source);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = MemberPropMatcher.MatchCompound(c.Member);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Source alternatives drive the outer loop. Each Member search starts from the Source
            /// result it follows.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprDottedAccess)
                {
                    var c = (SsisExprDottedAccess) compound;
                    //Matching SourceProp
                    foreach (var item in SourcePropMatcher.MultiMatchCompound(c.Source, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching MemberProp
                        foreach (var item2 in MemberPropMatcher.MultiMatchCompound(c.Member, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// Output for children S and M: (SsisExprDottedAccess _: ((@`_.Source`
            /// :S)&amp;(@`_.Member` :M))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprDottedAccess _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Source` :");
                SourcePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Member` :");
                MemberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for identifier access nodes, with a single atom matcher for the Id.
        /// </summary>
        public class SsisExprIdAccessMatcher: BaseTypeMatcher
        {
            IMatcher IdPropMatcher;
            
            public SsisExprIdAccessMatcher(
              IMatcher IdPropMatcher)
            {
                this.IdPropMatcher = IdPropMatcher;
            }
            
            /// <summary>
            /// With one child, a success is MatchResult(true) combined with the Id result. A
            /// failure is the Id matcher's own result, or MatchResult.Fail for the wrong type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprIdAccess)
                {
                    var c = (SsisExprIdAccess) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = IdPropMatcher.MatchAtom(c.Id);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Yields exactly as many results as MultiMatchAtom yields for the Id, and yields
            /// nothing for a candidate of another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprIdAccess)
                {
                    var c = (SsisExprIdAccess) compound;
                    //Matching IdProp
                    foreach (var item in IdPropMatcher.MultiMatchAtom(c.Id, curr, ctxt)) 
                    {
                        curr = item;
                        yield return curr;
                    }
                    
                }
            }
            
            /// <summary>
            /// One clause and no &amp;: (SsisExprIdAccess _: ((@`_.Id` :I))) for an Id pattern I.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprIdAccess _");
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
        /// Matcher for literal nodes. It holds a single atom matcher for the literal's Value.
        /// </summary>
        public class SsisExprLiteralExprMatcher: BaseTypeMatcher
        {
            IMatcher ValuePropMatcher;
            
            public SsisExprLiteralExprMatcher(
              IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            /// <summary>
            /// The value is compared with MatchAtom, so the literal counts as an atom value rather
            /// than a subtree.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprLiteralExpr)
                {
                    var c = (SsisExprLiteralExpr) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = ValuePropMatcher.MatchAtom(c.Value);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Each result from the Value atom matcher is passed straight through. The literal adds
            /// no alternatives of its own.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprLiteralExpr)
                {
                    var c = (SsisExprLiteralExpr) compound;
                    //Matching ValueProp
                    foreach (var item in ValuePropMatcher.MultiMatchAtom(c.Value, curr, ctxt)) 
                    {
                        curr = item;
                        yield return curr;
                    }
                    
                }
            }
            
            /// <summary>
            /// For a value pattern V this produces (SsisExprLiteralExpr _: ((@`_.Value` :V))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprLiteralExpr _");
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
        /// Matcher for unary minus nodes with one operand matcher.
        /// </summary>
        public class SsisExprNegativeMatcher: BaseTypeMatcher
        {
            IMatcher ExprPropMatcher;
            
            public SsisExprNegativeMatcher(
              IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            
            /// <summary>
            /// The operand is matched as a subtree. The sign is checked only by the is test on the
            /// node type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprNegative)
                {
                    var c = (SsisExprNegative) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = ExprPropMatcher.MatchCompound(c.Expr);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// As many results as the operand matcher yields for Expr, each starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprNegative)
                {
                    var c = (SsisExprNegative) compound;
                    //Matching ExprProp
                    foreach (var item in ExprPropMatcher.MultiMatchCompound(c.Expr, curr, ctxt)) 
                    {
                        curr = item;
                        yield return curr;
                    }
                    
                }
            }
            
            /// <summary>
            /// For an operand pattern E: (SsisExprNegative _: ((@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprNegative _");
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
        /// Matcher for parenthesised nodes. It requires the wrapper node as well as a matching
        /// inner expression.
        /// </summary>
        public class SsisExprNestedExprMatcher: BaseTypeMatcher
        {
            IMatcher ExprPropMatcher;
            
            public SsisExprNestedExprMatcher(
              IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            
            /// <summary>
            /// Does not unwrap: a candidate that is not an SsisExprNestedExpr fails even if it
            /// would match the inner matcher by itself.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprNestedExpr)
                {
                    var c = (SsisExprNestedExpr) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = ExprPropMatcher.MatchCompound(c.Expr);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// The inner Expr's alternatives pass through one by one. Stacked wrappers each need
            /// their own nested matcher to be walked.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprNestedExpr)
                {
                    var c = (SsisExprNestedExpr) compound;
                    //Matching ExprProp
                    foreach (var item in ExprPropMatcher.MultiMatchCompound(c.Expr, curr, ctxt)) 
                    {
                        curr = item;
                        yield return curr;
                    }
                    
                }
            }
            
            /// <summary>
            /// For an inner pattern E: (SsisExprNestedExpr _: ((@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprNestedExpr _");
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
        /// Matcher for logical not nodes with one operand matcher.
        /// </summary>
        public class SsisExprNotMatcher: BaseTypeMatcher
        {
            IMatcher ExprPropMatcher;
            
            public SsisExprNotMatcher(
              IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            
            /// <summary>
            /// The operand is checked as a subtree. A failed operand returns its own result rather
            /// than MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprNot)
                {
                    var c = (SsisExprNot) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = ExprPropMatcher.MatchCompound(c.Expr);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// A single loop, since there is only one child: the results are those of the operand
            /// matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprNot)
                {
                    var c = (SsisExprNot) compound;
                    //Matching ExprProp
                    foreach (var item in ExprPropMatcher.MultiMatchCompound(c.Expr, curr, ctxt)) 
                    {
                        curr = item;
                        yield return curr;
                    }
                    
                }
            }
            
            /// <summary>
            /// For an operand pattern E: (SsisExprNot _: ((@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprNot _");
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
        /// Matcher for unary plus nodes. The node is kept in the pattern rather than being treated
        /// as its operand.
        /// </summary>
        public class SsisExprPositiveMatcher: BaseTypeMatcher
        {
            IMatcher ExprPropMatcher;
            
            public SsisExprPositiveMatcher(
              IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            
            /// <summary>
            /// Only an SsisExprPositive passes the type test. The operand is then matched as a
            /// subtree.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprPositive)
                {
                    var c = (SsisExprPositive) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = ExprPropMatcher.MatchCompound(c.Expr);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Yields nothing when the operand matcher yields nothing, as well as for a candidate
            /// of another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprPositive)
                {
                    var c = (SsisExprPositive) compound;
                    //Matching ExprProp
                    foreach (var item in ExprPropMatcher.MultiMatchCompound(c.Expr, curr, ctxt)) 
                    {
                        curr = item;
                        yield return curr;
                    }
                    
                }
            }
            
            /// <summary>
            /// For an operand pattern E: (SsisExprPositive _: ((@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprPositive _");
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
        /// Matcher for qualified access nodes. It holds an atom matcher for the Id only.
        /// </summary>
        public class SsisExprQualifiedAccessMatcher: BaseTypeMatcher
        {
            IMatcher IdPropMatcher;
            
            public SsisExprQualifiedAccessMatcher(
              IMatcher IdPropMatcher)
            {
                this.IdPropMatcher = IdPropMatcher;
            }
            
            /// <summary>
            /// Same single-atom check as the identifier and variable matchers. Only the node type
            /// tested differs.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprQualifiedAccess)
                {
                    var c = (SsisExprQualifiedAccess) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = IdPropMatcher.MatchAtom(c.Id);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// The Id atom's alternatives are passed through unchanged, one result per atom result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprQualifiedAccess)
                {
                    var c = (SsisExprQualifiedAccess) compound;
                    //Matching IdProp
                    foreach (var item in IdPropMatcher.MultiMatchAtom(c.Id, curr, ctxt)) 
                    {
                        curr = item;
                        yield return curr;
                    }
                    
                }
            }
            
            /// <summary>
            /// For an Id pattern I: (SsisExprQualifiedAccess _: ((@`_.Id` :I))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprQualifiedAccess _");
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
        /// Matcher for a type section that has only a type name, held as one atom matcher.
        /// </summary>
        public class SsisExprSingleTypeCastSectionMatcher: BaseTypeMatcher
        {
            IMatcher TypeNamePropMatcher;
            
            public SsisExprSingleTypeCastSectionMatcher(
              IMatcher TypeNamePropMatcher)
            {
                this.TypeNamePropMatcher = TypeNamePropMatcher;
            }
            
            /// <summary>
            /// The type name is matched as an atom. A type section of another node type gets
            /// MatchResult.Fail before the name is looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprSingleTypeCastSection)
                {
                    var c = (SsisExprSingleTypeCastSection) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = TypeNamePropMatcher.MatchAtom(c.TypeName);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// One result per type-name atom result, each seeded from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprSingleTypeCastSection)
                {
                    var c = (SsisExprSingleTypeCastSection) compound;
                    //Matching TypeNameProp
                    foreach (var item in TypeNamePropMatcher.MultiMatchAtom(c.TypeName, curr, ctxt)) 
                    {
                        curr = item;
                        yield return curr;
                    }
                    
                }
            }
            
            /// <summary>
            /// For a name pattern N: (SsisExprSingleTypeCastSection _: ((@`_.TypeName` :N))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprSingleTypeCastSection _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.TypeName` :");
                TypeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for a type section with a type name, a length and a precision, each held as its
        /// own atom matcher.
        /// </summary>
        public class SsisExprTypeCastLengthCodePrecSectionMatcher: BaseTypeMatcher
        {
            IMatcher TypeNamePropMatcher;
            IMatcher LengthPropMatcher;
            IMatcher PrecisionPropMatcher;
            
            public SsisExprTypeCastLengthCodePrecSectionMatcher(
              IMatcher TypeNamePropMatcher,
              IMatcher LengthPropMatcher,
              IMatcher PrecisionPropMatcher)
            {
                this.TypeNamePropMatcher = TypeNamePropMatcher;
                this.LengthPropMatcher = LengthPropMatcher;
                this.PrecisionPropMatcher = PrecisionPropMatcher;
            }
            
            /// <summary>
            /// The three atoms are checked in the order type name, length, precision. With a
            /// matching name but a failing length, the length matcher's result is returned and
            /// precision is never checked.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprTypeCastLengthCodePrecSection)
                {
                    var c = (SsisExprTypeCastLengthCodePrecSection) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = TypeNamePropMatcher.MatchAtom(c.TypeName);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = LengthPropMatcher.MatchAtom(c.Length);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = PrecisionPropMatcher.MatchAtom(c.Precision);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Three nested atom loops. For example, 2 name results, each with 1 length result and
            /// 3 precision results, give 2 × 1 × 3 = 6 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprTypeCastLengthCodePrecSection)
                {
                    var c = (SsisExprTypeCastLengthCodePrecSection) compound;
                    //Matching TypeNameProp
                    foreach (var item in TypeNamePropMatcher.MultiMatchAtom(c.TypeName, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching LengthProp
                        foreach (var item2 in LengthPropMatcher.MultiMatchAtom(c.Length, curr, ctxt)) 
                        {
                            curr = item2;
                            //Matching PrecisionProp
                            foreach (var item3 in PrecisionPropMatcher.MultiMatchAtom(c.Precision, curr, ctxt)) 
                            {
                                curr = item3;
                                yield return curr;
                            }
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// Three clauses joined by two &amp;: (SsisExprTypeCastLengthCodePrecSection _:
            /// ((@`_.TypeName` :N)&amp;(@`_.Length` :L)&amp;(@`_.Precision` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprTypeCastLengthCodePrecSection _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.TypeName` :");
                TypeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Length` :");
                LengthPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Precision` :");
                PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for a type section with a type name and a length but no precision.
        /// </summary>
        public class SsisExprTypeCastLengthSectionMatcher: BaseTypeMatcher
        {
            IMatcher TypeNamePropMatcher;
            IMatcher LengthPropMatcher;
            
            public SsisExprTypeCastLengthSectionMatcher(
              IMatcher TypeNamePropMatcher,
              IMatcher LengthPropMatcher)
            {
                this.TypeNamePropMatcher = TypeNamePropMatcher;
                this.LengthPropMatcher = LengthPropMatcher;
            }
            
            /// <summary>
            /// Type name first, then length, both as atoms. A success combines both atom results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprTypeCastLengthSection)
                {
                    var c = (SsisExprTypeCastLengthSection) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = TypeNamePropMatcher.MatchAtom(c.TypeName);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    m = LengthPropMatcher.MatchAtom(c.Length);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Length alternatives are searched once per type-name alternative, each starting from
            /// that name's result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprTypeCastLengthSection)
                {
                    var c = (SsisExprTypeCastLengthSection) compound;
                    //Matching TypeNameProp
                    foreach (var item in TypeNamePropMatcher.MultiMatchAtom(c.TypeName, curr, ctxt)) 
                    {
                        curr = item;
                        //Matching LengthProp
                        foreach (var item2 in LengthPropMatcher.MultiMatchAtom(c.Length, curr, ctxt)) 
                        {
                            curr = item2;
                            yield return curr;
                        }
                    }
                    
                }
            }
            
            /// <summary>
            /// For name pattern N and length pattern L: (SsisExprTypeCastLengthSection _:
            /// ((@`_.TypeName` :N)&amp;(@`_.Length` :L))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprTypeCastLengthSection _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.TypeName` :");
                TypeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Length` :");
                LengthPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for variable access nodes, holding an atom matcher for the variable's Id.
        /// </summary>
        public class SsisExprVariableAccessMatcher: BaseTypeMatcher
        {
            IMatcher IdPropMatcher;
            
            public SsisExprVariableAccessMatcher(
              IMatcher IdPropMatcher)
            {
                this.IdPropMatcher = IdPropMatcher;
            }
            
            /// <summary>
            /// The Id is compared as an atom. Like the other single-child matchers, it returns the
            /// child's own result when that child fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprVariableAccess)
                {
                    var c = (SsisExprVariableAccess) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = IdPropMatcher.MatchAtom(c.Id);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// Each Id atom result is yielded as it arrives. Nothing is yielded for a candidate of
            /// another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprVariableAccess)
                {
                    var c = (SsisExprVariableAccess) compound;
                    //Matching IdProp
                    foreach (var item in IdPropMatcher.MultiMatchAtom(c.Id, curr, ctxt)) 
                    {
                        curr = item;
                        yield return curr;
                    }
                    
                }
            }
            
            /// <summary>
            /// For an Id pattern I: (SsisExprVariableAccess _: ((@`_.Id` :I))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprVariableAccess _");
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
        /// Matcher for program root nodes. It holds one sequence matcher over the root's
        /// expressions.
        /// </summary>
        public class SsisExprProgMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Used with start index 0, so the sequence pattern is applied from the first
            /// expression of the program.
            /// </summary>
            ISeqMatcher<SsisExprExpression> ExprsPropMatcher;
            
            public SsisExprProgMatcher(
              ISeqMatcher<SsisExprExpression> ExprsPropMatcher)
            {
                this.ExprsPropMatcher = ExprsPropMatcher;
            }
            
            /// <summary>
            /// Match(0, c.Exprs) tests the expression list from its first element. The node matches
            /// only if the sequence matcher succeeds there.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                if (compound is SsisExprProg)
                {
                    var c = (SsisExprProg) compound;
                    var res = new MatchResult(true);
                    IMatchResult m;
                    m = ExprsPropMatcher.Match(0, c.Exprs);
                    if(!m.Success){
                        return m;
                    }
                    res = res.Combine(m);
                    return res;

                }
                
                return MatchResult.Fail;
                
            }
            
            /// <summary>
            /// MultiMatch(0, ...) supplies the alternatives for the whole expression list. Each one
            /// is passed to the caller unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult curr = currBs;
                if (compound is SsisExprProg)
                {
                    var c = (SsisExprProg) compound;
                    //Matching ExprsProp
                    foreach (var item in ExprsPropMatcher.MultiMatch(0, c.Exprs, curr, ctxt)) 
                    {
                        curr = item;
                        yield return curr;
                    }
                    
                }
            }
            
            /// <summary>
            /// The Exprs clause holds the sequence matcher's text: (SsisExprProg _: ((@`_.Exprs`
            /// :S))) for a sequence pattern S.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SsisExprProg _");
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
}
