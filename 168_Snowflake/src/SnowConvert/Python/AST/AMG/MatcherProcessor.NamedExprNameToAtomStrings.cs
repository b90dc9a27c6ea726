/*
 * Matches Python syntax-tree nodes that wrap a single child against patterns, and writes each
 * matcher back out as pattern text. The nodes covered are grouped and named expressions and the
 * dict, list, set, comprehension, generator, literal, name and ellipsis atoms. Each nested matcher
 * checks the node's runtime type, then hands the node's one property to a child matcher supplied
 * at construction, so matchers nest in the same shape as the tree. Match gives one result,
 * MultiMatchCompound lazily streams every binding set the child produces from the incoming set,
 * and GenerateMatchinePattern appends the textual form by recursing into the child. The ellipsis
 * matcher has no child and sits at a leaf.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG;

using System.Linq;
using System.Collections.Generic;

using System.Diagnostics.CodeAnalysis;
using System.Text;
using AST;

public abstract partial class MatcherProcessor : BaseMatcherProcessor

{
    public partial class PyNamedExprNameMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// This is a lazy iterator, so nothing runs until it is enumerated. When the node is a
        /// PyNamedExprName, every binding set the AssignmentExpr child produces is yielded in the
        /// child's order. Any other node type yields an empty sequence rather than a failure
        /// result, so callers see "no match" as "no results".
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is PyNamedExprName)
            {
                var castedCompound = (PyNamedExprName)compound;
                // The foreach evaluates the child call once, with the incoming binding set.
                // Reassigning bs inside the loop only changes what is yielded, not what the child
                // receives, so each yielded set is exactly one the child produced.
                foreach (var subBs in AssignmentExprPropMatcher.MultiMatchCompound(castedCompound.AssignmentExpr, bs, ctxt))
                {
                    bs = subBs;
                    yield return bs;
                }
            }
        }

        /// <summary>
        /// Writes the node type, binds the node to _, then nests the child pattern under the
        /// AssignmentExpr property path. If the child writes X, the output is (PyNamedExprName _:
        /// ((@`_.AssignmentExpr` :X))), with no space between the colon and X.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyNamedExprName _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.AssignmentExpr` :");
            AssignmentExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            // The three closing parentheses balance the three opened above: the leading one, the
            // one after the colon and the one before the property path. Dropping or reordering any
            // Append leaves the emitted pattern unbalanced.
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches a PyGroupNamedExpr by delegating its NamedExpr property to the child matcher given
    /// to the constructor.
    /// </summary>
    public class PyGroupNamedExprMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Child matcher for the NamedExpr property. It is set once in the constructor and not
        /// reassigned in the code here, so an instance keeps testing the same sub-pattern.
        /// </summary>
        IMatcher NamedExprPropMatcher;

        public PyGroupNamedExprMatcher(IMatcher NamedExprPropMatcher)
        {
            this.NamedExprPropMatcher = NamedExprPropMatcher;
        }

        /// <summary>
        /// Returns MatchResult.Fail for any other node type. For a PyGroupNamedExpr it starts from
        /// a bare success and merges in the child's result, so bindings made by the child show up
        /// in the returned result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyGroupNamedExpr)
            {
                var castedCompound = (PyGroupNamedExpr)compound;
                var result = new MatchResult(true);
                var NamedExprPropResult = NamedExprPropMatcher.MatchCompound(castedCompound.NamedExpr);
                // On child failure the child's own result is returned, not MatchResult.Fail, so
                // whatever the child placed in its failure result reaches the caller. The Combine
                // below therefore runs only on success.
                if (!NamedExprPropResult.Success) return NamedExprPropResult;
                // The value returned by Combine replaces result and is what goes back; the initial
                // MatchResult(true) only seeds it.
                result = result.Combine(NamedExprPropResult);
                return result;
            }
            else return MatchResult.Fail;
        }

        /// <summary>
        /// Follows the same streaming shape as the named-expression matcher: a wrong node type
        /// yields nothing, otherwise there is one yield per binding set the NamedExpr child
        /// produces. A child that yields two alternatives makes this matcher yield two.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is PyGroupNamedExpr)
            {
                var castedCompound = (PyGroupNamedExpr)compound;
                foreach (var subBs in NamedExprPropMatcher.MultiMatchCompound(castedCompound.NamedExpr, bs, ctxt))
                {
                    bs = subBs;
                    yield return bs;
                }
            }
        }

        /// <summary>
        /// If the child writes X, this appends (PyGroupNamedExpr _: ((@`_.NamedExpr` :X))); the
        /// child's text is inserted between the property path and the closing parentheses.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyGroupNamedExpr _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.NamedExpr` :");
            NamedExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches a PyGroupYieldExpr through its YieldExpr property and is built the same way as the
    /// group named-expression matcher.
    /// </summary>
    public class PyGroupYieldExprMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Child matcher for YieldExpr, fixed at construction.
        /// </summary>
        IMatcher YieldExprPropMatcher;

        public PyGroupYieldExprMatcher(IMatcher YieldExprPropMatcher)
        {
            this.YieldExprPropMatcher = YieldExprPropMatcher;
        }

        /// <summary>
        /// Returns MatchResult.Fail when the node is some other type, and the child's failure
        /// result unchanged when YieldExpr does not match. Otherwise it returns success combined
        /// with the child's bindings.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyGroupYieldExpr)
            {
                var castedCompound = (PyGroupYieldExpr)compound;
                var result = new MatchResult(true);
                var YieldExprPropResult = YieldExprPropMatcher.MatchCompound(castedCompound.YieldExpr);
                if (!YieldExprPropResult.Success) return YieldExprPropResult;
                result = result.Combine(YieldExprPropResult);
                return result;
            }
            else return MatchResult.Fail;
        }

        /// <summary>
        /// Yields nothing for a non-PyGroupYieldExpr node; otherwise it yields each binding set
        /// from the YieldExpr child, each one started from currBs.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is PyGroupYieldExpr)
            {
                var castedCompound = (PyGroupYieldExpr)compound;
                foreach (var subBs in YieldExprPropMatcher.MultiMatchCompound(castedCompound.YieldExpr, bs, ctxt))
                {
                    bs = subBs;
                    yield return bs;
                }
            }
        }

        /// <summary>
        /// The emitted shape is (PyGroupYieldExpr _: ((@`_.YieldExpr` :X))) for child text X.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyGroupYieldExpr _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.YieldExpr` :");
            YieldExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a PyAtomDict by testing its Dict property with the child matcher.
    /// </summary>
    public class PyAtomDictMatcher : BaseTypeMatcher
    {
        IMatcher DictPropMatcher;

        public PyAtomDictMatcher(IMatcher DictPropMatcher)
        {
            this.DictPropMatcher = DictPropMatcher;
        }

        /// <summary>
        /// Follows the type test, child match, early return on failure, then combine sequence; a
        /// mismatched type never consults the child.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyAtomDict)
            {
                var castedCompound = (PyAtomDict)compound;
                var result = new MatchResult(true);
                var DictPropResult = DictPropMatcher.MatchCompound(castedCompound.Dict);
                if (!DictPropResult.Success) return DictPropResult;
                result = result.Combine(DictPropResult);
                return result;
            }
            else return MatchResult.Fail;
        }

        /// <summary>
        /// Lazily yields the Dict child's binding sets when the node is a PyAtomDict, and an empty
        /// sequence otherwise.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is PyAtomDict)
            {
                var castedCompound = (PyAtomDict)compound;
                foreach (var subBs in DictPropMatcher.MultiMatchCompound(castedCompound.Dict, bs, ctxt))
                {
                    bs = subBs;
                    yield return bs;
                }
            }
        }

        /// <summary>
        /// If the child writes X, this appends (PyAtomDict _: ((@`_.Dict` :X))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyAtomDict _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Dict` :");
            DictPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches a PyAtomDictComp through its DictComp property.
    /// </summary>
    public class PyAtomDictCompMatcher : BaseTypeMatcher
    {
        IMatcher DictCompPropMatcher;

        public PyAtomDictCompMatcher(IMatcher DictCompPropMatcher)
        {
            this.DictCompPropMatcher = DictCompPropMatcher;
        }

        /// <summary>
        /// A failed DictComp match is passed back as is; a successful one is merged into a fresh
        /// success result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyAtomDictComp)
            {
                var castedCompound = (PyAtomDictComp)compound;
                var result = new MatchResult(true);
                var DictCompPropResult = DictCompPropMatcher.MatchCompound(castedCompound.DictComp);
                if (!DictCompPropResult.Success) return DictCompPropResult;
                result = result.Combine(DictCompPropResult);
                return result;
            }
            else return MatchResult.Fail;
        }

        /// <summary>
        /// Yields one result per binding set the DictComp child produces, in the child's order, and
        /// none for other node types.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is PyAtomDictComp)
            {
                var castedCompound = (PyAtomDictComp)compound;
                foreach (var subBs in DictCompPropMatcher.MultiMatchCompound(castedCompound.DictComp, bs, ctxt))
                {
                    bs = subBs;
                    yield return bs;
                }
            }
        }

        /// <summary>
        /// If the child writes X, this appends (PyAtomDictComp _: ((@`_.DictComp` :X))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyAtomDictComp _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.DictComp` :");
            DictCompPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// This is a leaf matcher with no child, so the type test alone decides the match and the
    /// constructor takes nothing.
    /// </summary>
    public class PyAtomEllipsisMatcher : BaseTypeMatcher
    {
        public PyAtomEllipsisMatcher()
        {
        }

        /// <summary>
        /// Any PyAtomEllipsis succeeds with a fresh MatchResult(true) carrying no bindings of its
        /// own, and every other node fails.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyAtomEllipsis)
            {
                var castedCompound = (PyAtomEllipsis)compound;
                var result = new MatchResult(true);
                return result;
            }
            else return MatchResult.Fail;
        }

        /// <summary>
        /// Yields the incoming binding set unchanged exactly once for an ellipsis node. Otherwise
        /// the yield break makes the sequence empty, which callers treat as no match.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is PyAtomEllipsis)
            {
                var castedCompound = (PyAtomEllipsis)compound;
                yield return bs;
            }
            else yield break;
        }

        /// <summary>
        /// With no property to constrain there is no colon section, so the whole pattern is
        /// (PyAtomEllipsis _).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyAtomEllipsis _");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches a PyAtomGenExp through its GenExp property.
    /// </summary>
    public class PyAtomGenExpMatcher : BaseTypeMatcher
    {
        IMatcher GenExpPropMatcher;

        public PyAtomGenExpMatcher(IMatcher GenExpPropMatcher)
        {
            this.GenExpPropMatcher = GenExpPropMatcher;
        }

        /// <summary>
        /// The result is MatchResult.Fail for other node types, the child's failure result if
        /// GenExp does not match, and otherwise success combined with the child's bindings.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyAtomGenExp)
            {
                var castedCompound = (PyAtomGenExp)compound;
                var result = new MatchResult(true);
                var GenExpPropResult = GenExpPropMatcher.MatchCompound(castedCompound.GenExp);
                if (!GenExpPropResult.Success) return GenExpPropResult;
                result = result.Combine(GenExpPropResult);
                return result;
            }
            else return MatchResult.Fail;
        }

        /// <summary>
        /// Streams the GenExp child's binding sets for a PyAtomGenExp, and nothing for any other
        /// node.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is PyAtomGenExp)
            {
                var castedCompound = (PyAtomGenExp)compound;
                foreach (var subBs in GenExpPropMatcher.MultiMatchCompound(castedCompound.GenExp, bs, ctxt))
                {
                    bs = subBs;
                    yield return bs;
                }
            }
        }

        /// <summary>
        /// If the child writes X, this appends (PyAtomGenExp _: ((@`_.GenExp` :X))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyAtomGenExp _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.GenExp` :");
            GenExpPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches a PyAtomGroup through its Group property.
    /// </summary>
    public class PyAtomGroupMatcher : BaseTypeMatcher
    {
        IMatcher GroupPropMatcher;

        public PyAtomGroupMatcher(IMatcher GroupPropMatcher)
        {
            this.GroupPropMatcher = GroupPropMatcher;
        }

        /// <summary>
        /// The child sees only castedCompound.Group, never the PyAtomGroup itself, so any bindings
        /// come from the inner node.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyAtomGroup)
            {
                var castedCompound = (PyAtomGroup)compound;
                var result = new MatchResult(true);
                var GroupPropResult = GroupPropMatcher.MatchCompound(castedCompound.Group);
                if (!GroupPropResult.Success) return GroupPropResult;
                result = result.Combine(GroupPropResult);
                return result;
            }
            else return MatchResult.Fail;
        }

        /// <summary>
        /// For a PyAtomGroup this yields each binding set from the Group child, with every child
        /// call seeded with currBs; other node types yield nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is PyAtomGroup)
            {
                var castedCompound = (PyAtomGroup)compound;
                foreach (var subBs in GroupPropMatcher.MultiMatchCompound(castedCompound.Group, bs, ctxt))
                {
                    bs = subBs;
                    yield return bs;
                }
            }
        }

        /// <summary>
        /// If the child writes X, this appends (PyAtomGroup _: ((@`_.Group` :X))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyAtomGroup _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Group` :");
            GroupPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches a PyAtomList through its List property.
    /// </summary>
    public class PyAtomListMatcher : BaseTypeMatcher
    {
        IMatcher ListPropMatcher;

        public PyAtomListMatcher(IMatcher ListPropMatcher)
        {
            this.ListPropMatcher = ListPropMatcher;
        }

        /// <summary>
        /// Matches the List property with MatchCompound, so the child matcher receives a tree node;
        /// failure short-circuits before Combine.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyAtomList)
            {
                var castedCompound = (PyAtomList)compound;
                var result = new MatchResult(true);
                var ListPropResult = ListPropMatcher.MatchCompound(castedCompound.List);
                if (!ListPropResult.Success) return ListPropResult;
                result = result.Combine(ListPropResult);
                return result;
            }
            else return MatchResult.Fail;
        }

        /// <summary>
        /// Yields the List child's binding sets in order when the node is a PyAtomList, and an
        /// empty sequence otherwise.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is PyAtomList)
            {
                var castedCompound = (PyAtomList)compound;
                foreach (var subBs in ListPropMatcher.MultiMatchCompound(castedCompound.List, bs, ctxt))
                {
                    bs = subBs;
                    yield return bs;
                }
            }
        }

        /// <summary>
        /// If the child writes X, this appends (PyAtomList _: ((@`_.List` :X))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyAtomList _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.List` :");
            ListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches a PyAtomListComp through its ListComp property.
    /// </summary>
    public class PyAtomListCompMatcher : BaseTypeMatcher
    {
        IMatcher ListCompPropMatcher;

        public PyAtomListCompMatcher(IMatcher ListCompPropMatcher)
        {
            this.ListCompPropMatcher = ListCompPropMatcher;
        }

        /// <summary>
        /// Other node types give MatchResult.Fail; a ListComp mismatch returns the child's own
        /// result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyAtomListComp)
            {
                var castedCompound = (PyAtomListComp)compound;
                var result = new MatchResult(true);
                var ListCompPropResult = ListCompPropMatcher.MatchCompound(castedCompound.ListComp);
                if (!ListCompPropResult.Success) return ListCompPropResult;
                result = result.Combine(ListCompPropResult);
                return result;
            }
            else return MatchResult.Fail;
        }

        /// <summary>
        /// Yields one binding set per alternative the ListComp child finds, and none when the node
        /// type differs.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is PyAtomListComp)
            {
                var castedCompound = (PyAtomListComp)compound;
                foreach (var subBs in ListCompPropMatcher.MultiMatchCompound(castedCompound.ListComp, bs, ctxt))
                {
                    bs = subBs;
                    yield return bs;
                }
            }
        }

        /// <summary>
        /// If the child writes X, this appends (PyAtomListComp _: ((@`_.ListComp` :X))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyAtomListComp _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ListComp` :");
            ListCompPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches a PyAtomLiteral. Unlike the compound-property matchers above, it matches Literal
    /// with MatchAtom and MultiMatchAtom, so its child matcher must handle an atom value rather
    /// than a tree node.
    /// </summary>
    public class PyAtomLiteralMatcher : BaseTypeMatcher
    {
        IMatcher LiteralPropMatcher;

        public PyAtomLiteralMatcher(IMatcher LiteralPropMatcher)
        {
            this.LiteralPropMatcher = LiteralPropMatcher;
        }

        /// <summary>
        /// Same success and failure rules as the other matchers here, but the child is asked to
        /// match an atom.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyAtomLiteral)
            {
                var castedCompound = (PyAtomLiteral)compound;
                var result = new MatchResult(true);
                // MatchAtom rather than MatchCompound is used because Literal is passed to the
                // child as an atom.
                var LiteralPropResult = LiteralPropMatcher.MatchAtom(castedCompound.Literal);
                if (!LiteralPropResult.Success) return LiteralPropResult;
                result = result.Combine(LiteralPropResult);
                return result;
            }
            else return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is PyAtomLiteral)
            {
                var castedCompound = (PyAtomLiteral)compound;
                // MultiMatchAtom streams the atom-level alternatives for Literal, each started
                // from the incoming binding set.
                foreach (var subBs in LiteralPropMatcher.MultiMatchAtom(castedCompound.Literal, bs, ctxt))
                {
                    bs = subBs;
                    yield return bs;
                }
            }
        }

        /// <summary>
        /// The pattern text does not distinguish atom from compound children: for child text X it
        /// is (PyAtomLiteral _: ((@`_.Literal` :X))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyAtomLiteral _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Literal` :");
            LiteralPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches a PyAtomName, treating its Name property as an atom in the same way the literal
    /// matcher treats Literal.
    /// </summary>
    public class PyAtomNameMatcher : BaseTypeMatcher
    {
        IMatcher NamePropMatcher;

        public PyAtomNameMatcher(IMatcher NamePropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
        }

        /// <summary>
        /// A non-PyAtomName node fails at once; otherwise the outcome depends on the child's
        /// MatchAtom for Name.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyAtomName)
            {
                var castedCompound = (PyAtomName)compound;
                var result = new MatchResult(true);
                // Name goes to MatchAtom, so the child matcher compares an atom value here.
                var NamePropResult = NamePropMatcher.MatchAtom(castedCompound.Name);
                if (!NamePropResult.Success) return NamePropResult;
                result = result.Combine(NamePropResult);
                return result;
            }
            else return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is PyAtomName)
            {
                var castedCompound = (PyAtomName)compound;
                // Each atom-level binding set the Name child produces is yielded; a node of
                // another type yields nothing.
                foreach (var subBs in NamePropMatcher.MultiMatchAtom(castedCompound.Name, bs, ctxt))
                {
                    bs = subBs;
                    yield return bs;
                }
            }
        }

        /// <summary>
        /// If the child writes X, this appends (PyAtomName _: ((@`_.Name` :X))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyAtomName _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches a PyAtomSet through its Set property.
    /// </summary>
    public class PyAtomSetMatcher : BaseTypeMatcher
    {
        IMatcher SetPropMatcher;

        public PyAtomSetMatcher(IMatcher SetPropMatcher)
        {
            this.SetPropMatcher = SetPropMatcher;
        }

        /// <summary>
        /// Follows the same type test, child match and combine sequence as the other
        /// compound-property matchers.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyAtomSet)
            {
                var castedCompound = (PyAtomSet)compound;
                var result = new MatchResult(true);
                var SetPropResult = SetPropMatcher.MatchCompound(castedCompound.Set);
                if (!SetPropResult.Success) return SetPropResult;
                result = result.Combine(SetPropResult);
                return result;
            }
            else return MatchResult.Fail;
        }

        /// <summary>
        /// Lazily yields the Set child's binding sets for a PyAtomSet, and none otherwise.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is PyAtomSet)
            {
                var castedCompound = (PyAtomSet)compound;
                foreach (var subBs in SetPropMatcher.MultiMatchCompound(castedCompound.Set, bs, ctxt))
                {
                    bs = subBs;
                    yield return bs;
                }
            }
        }

        /// <summary>
        /// If the child writes X, this appends (PyAtomSet _: ((@`_.Set` :X))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyAtomSet _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Set` :");
            SetPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches a PyAtomSetComp through its SetComp property.
    /// </summary>
    public class PyAtomSetCompMatcher : BaseTypeMatcher
    {
        IMatcher SetCompPropMatcher;

        public PyAtomSetCompMatcher(IMatcher SetCompPropMatcher)
        {
            this.SetCompPropMatcher = SetCompPropMatcher;
        }

        /// <summary>
        /// The result is MatchResult.Fail for other types, the child's failure result on a SetComp
        /// mismatch, and otherwise combined success.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyAtomSetComp)
            {
                var castedCompound = (PyAtomSetComp)compound;
                var result = new MatchResult(true);
                var SetCompPropResult = SetCompPropMatcher.MatchCompound(castedCompound.SetComp);
                if (!SetCompPropResult.Success) return SetCompPropResult;
                result = result.Combine(SetCompPropResult);
                return result;
            }
            else return MatchResult.Fail;
        }

        /// <summary>
        /// Yields each binding set the SetComp child produces, in order, and nothing for other node
        /// types.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is PyAtomSetComp)
            {
                var castedCompound = (PyAtomSetComp)compound;
                foreach (var subBs in SetCompPropMatcher.MultiMatchCompound(castedCompound.SetComp, bs, ctxt))
                {
                    bs = subBs;
                    yield return bs;
                }
            }
        }

        /// <summary>
        /// If the child writes X, this appends (PyAtomSetComp _: ((@`_.SetComp` :X))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyAtomSetComp _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.SetComp` :");
            SetCompPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    public partial class PyAtomStringsMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// This field is a sequence matcher over PyLitStringOptBackSlash elements rather than a
        /// plain IMatcher, so it matches a run of elements instead of one child.
        /// </summary>
        ISeqMatcher<PyLitStringOptBackSlash> LitStringOptBackSlashPropMatcher;

        /// <summary>
        /// Stores the given sequence matcher as is; no copy or null check is made here.
        /// </summary>
        public PyAtomStringsMatcher(ISeqMatcher<PyLitStringOptBackSlash> LitStringOptBackSlashPropMatcher)
        {
            this.LitStringOptBackSlashPropMatcher = LitStringOptBackSlashPropMatcher;
        }
    }
}
