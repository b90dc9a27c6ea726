/*
 * Matches parsed Python expression nodes against structural patterns, with one matcher class per
 * node type nested inside the MatcherProcessor partial class. Each matcher first tests the node's
 * runtime type, then hands each property of the node to a child matcher supplied when it was
 * built, so a pattern is a tree of matchers that mirrors the tree of nodes. Match returns one
 * result and stops at the first property that fails. MultiMatchCompound lazily lists every way the
 * properties can match, passing the binding state from one property to the next.
 * GenerateMatchinePattern writes the same tree out as text by recursing into the child matchers.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Collections.Immutable;
namespace Miberia.Python.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region Type Matchers
        public partial class PyNamedExprExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Gives a single yes/no result: MatchResult.Fail for any other node type, otherwise
            /// the outcome of matching Expr folded into a successful seed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // `is` also accepts subclasses of PyNamedExprExpr, so the test is by type
                // compatibility, and the cast below cannot throw once it has passed.
                if (compound is PyNamedExprExpr)
                {
                    var PyNamedExprexpr = (PyNamedExprExpr)compound;
                    
                    // The seed is a success, and each passing property result is folded into it
                    // with Combine, so the seed alone decides only when there is nothing to check.
                    var finalResult = new MatchResult(true);

                    var exprMatchResult = ExprPropMatcher.MatchCompound(PyNamedExprexpr.Expr);
                    
                    // On failure the child's own result goes back to the caller, not
                    // MatchResult.Fail, so whatever the child reported about the mismatch is kept.
                    if (!exprMatchResult.Success)
                    {
                        return exprMatchResult;
                    }
                    finalResult = finalResult.Combine(exprMatchResult);
                    
                    return finalResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// This is an iterator, so nothing is matched until the caller enumerates. Each result
            /// the Expr child yields, having started from currBs, is passed straight out. A node of
            /// another type gives an empty sequence rather than a failed result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                // currBs is the binding state built so far by the enclosing matchers. It is the
                // starting point handed to the child, so earlier bindings can constrain this
                // property.
                var currentResult = currBs;
                if (compound is PyNamedExprExpr)
                {
                    var PyNamedExprexpr = (PyNamedExprExpr)compound;
                    foreach (var exprMatchResult in ExprPropMatcher.MultiMatchCompound(PyNamedExprexpr.Expr, currentResult, ctxt))
                    {
                        currentResult = exprMatchResult;
                        
                        // Each result is yielded as soon as the child produces it. If the caller
                        // stops enumerating early, the child's enumerator is disposed with this
                        // one and stops too.
                        yield return currentResult;
                    }
                }
                else
                {
                    // An empty sequence means no match here. Match signals the same case with
                    // MatchResult.Fail instead, so callers of the two paths must test differently.
                    yield break;
                }          
               
            }

            /// <summary>
            /// Writes the pattern text into builder. For example, if the Expr child writes E, the
            /// output is (PyNamedExprExpr _: ((@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("PyNamedExprExpr _");
                    
                    builder.Append(": (");
                    builder.Append("(");
                    // The label names the property through the same _ that follows the node type
                    // above, and the child's own pattern comes right after the colon.
                    builder.Append("@`_.Expr` :");
                    ExprPropMatcher.GenerateMatchinePattern(builder);
                    // The three closing parens here and below balance the three opened above: the
                    // property group, the property list and the whole pattern. Dropping one would
                    // leave the text unbalanced.
                    builder.Append(")");

                    builder.Append(")");
                    
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a PyNamedExprName by two properties, Name and then Expr, and both must match.
        /// </summary>
        public class PyNamedExprNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Name is matched as an atom, through MatchAtom and MultiMatchAtom, while Expr is
            /// matched as a compound node.
            /// </summary>
            private IMatcher NamePropMatcher;
            
            private IMatcher ExprPropMatcher;

            /// <summary>
            /// Stores the two child matchers used by every later call. Within this class they are
            /// assigned only here.
            /// </summary>
            public PyNamedExprNameMatcher(IMatcher NamePropMatcher, IMatcher ExprPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// Checks the properties in a fixed order, Name before Expr, and returns as soon as one
            /// fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyNamedExprName)
                {
                    var PyNamedExprname = (PyNamedExprName)compound;
                    
                    var finalResult = new MatchResult(true);

                    // If Name fails, the Expr child is never consulted, and the Name failure is
                    // what the caller gets back.
                    var nameMatchResult = NamePropMatcher.MatchAtom(PyNamedExprname.Name);
                    
                    if (!nameMatchResult.Success)
                    {
                        return nameMatchResult;
                    }
                    finalResult = finalResult.Combine(nameMatchResult);
                    
                    // Reached only when Name succeeded.
                    var exprMatchResult = ExprPropMatcher.MatchCompound(PyNamedExprname.Expr);
                    
                    if (!exprMatchResult.Success)
                    {
                        return exprMatchResult;
                    }
                    // When both succeed, the result is the seed combined with the Name result and
                    // then with the Expr result, in that order.
                    finalResult = finalResult.Combine(exprMatchResult);
                    
                    return finalResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Enumerates every pairing of a Name binding with an Expr binding reachable from it,
            /// yielding them depth first.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                var currentResult = currBs;
                if (compound is PyNamedExprName)
                {
                    var PyNamedExprname = (PyNamedExprName)compound;
                    // The outer loop runs over the Name bindings. Each Name result becomes the
                    // starting state for matching Expr, so bindings made on Name are visible to
                    // the Expr matcher.
                    foreach (var nameMatchResult in NamePropMatcher.MultiMatchAtom(PyNamedExprname.Name, currentResult, ctxt))
                    {
                        // Resetting here on each outer pass discards the last Expr result of the
                        // previous Name, so each Expr search starts from its own Name binding
                        // only.
                        currentResult = nameMatchResult;
                        
                        // The argument currentResult is read once, when this inner foreach starts,
                        // so reassigning it inside the loop does not change where the Expr
                        // enumerator began. For example, 2 Name results with 3 Expr results each
                        // give 6 results, grouped by Name.
                        foreach (var exprMatchResult in ExprPropMatcher.MultiMatchCompound(PyNamedExprname.Expr, currentResult, ctxt))
                        {
                            currentResult = exprMatchResult;
                            
                            // Only complete pairings are yielded. A Name binding for which Expr
                            // has no match contributes nothing.
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                    // An empty sequence for a node of another type, as in the single-property
                    // matchers.
                    yield break;
                }          
               
            }

            /// <summary>
            /// With child patterns N and E, the output is (PyNamedExprName _: ((@`_.Name`
            /// :N)&amp;(@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("PyNamedExprName _");
                    
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                    // The & is written only between property groups, so the single-property
                    // patterns in this file contain none.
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
        /// Matches a PyAtomDict through its Dict property alone, with the same one-property shape
        /// as the Expr matcher above.
        /// </summary>
        public class PyAtomDictMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The child matcher applied to the node's Dict value, which is matched as a compound
            /// node.
            /// </summary>
            private IMatcher DictPropMatcher;

            public PyAtomDictMatcher(IMatcher DictPropMatcher)
            {
                this.DictPropMatcher = DictPropMatcher;
            }

            /// <summary>
            /// A node of any other type fails at once, without the Dict child being called.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyAtomDict)
                {
                    var PyAtomdict = (PyAtomDict)compound;
                    
                    var finalResult = new MatchResult(true);

                    // The whole outcome rests on this one call, because the seed only contributes
                    // success.
                    var dictMatchResult = DictPropMatcher.MatchCompound(PyAtomdict.Dict);
                    
                    if (!dictMatchResult.Success)
                    {
                        return dictMatchResult;
                    }
                    finalResult = finalResult.Combine(dictMatchResult);
                    
                    return finalResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields exactly what the Dict child yields from currBs, one for one, or nothing for a
            /// node of another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                var currentResult = currBs;
                if (compound is PyAtomDict)
                {
                    var PyAtomdict = (PyAtomDict)compound;
                    foreach (var dictMatchResult in DictPropMatcher.MultiMatchCompound(PyAtomdict.Dict, currentResult, ctxt))
                    {
                        currentResult = dictMatchResult;
                        
                        yield return currentResult;
                    }
                }
                else
                {
                    yield break;
                }          
               
            }

            /// <summary>
            /// With child pattern D, the output is (PyAtomDict _: ((@`_.Dict` :D))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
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
        /// Matches a PyAtomDictComp through its DictComp property alone.
        /// </summary>
        public class PyAtomDictCompMatcher : BaseTypeMatcher
        {
            private IMatcher DictCompPropMatcher;

            public PyAtomDictCompMatcher(IMatcher DictCompPropMatcher)
            {
                this.DictCompPropMatcher = DictCompPropMatcher;
            }

            /// <summary>
            /// The type test is the only check made before delegating, so the result depends on the
            /// DictComp child alone.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyAtomDictComp)
                {
                    var PyAtomdictcomp = (PyAtomDictComp)compound;
                    
                    var finalResult = new MatchResult(true);

                    var dictcompMatchResult = DictCompPropMatcher.MatchCompound(PyAtomdictcomp.DictComp);
                    
                    if (!dictcompMatchResult.Success)
                    {
                        // Returning the child's result keeps its failure details, where
                        // MatchResult.Fail would lose them.
                        return dictcompMatchResult;
                    }
                    finalResult = finalResult.Combine(dictcompMatchResult);
                    
                    return finalResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                var currentResult = currBs;
                if (compound is PyAtomDictComp)
                {
                    var PyAtomdictcomp = (PyAtomDictComp)compound;
                    // The DictComp child decides how many results there are. Zero results means no
                    // match, and several mean several consistent bindings.
                    foreach (var dictcompMatchResult in DictCompPropMatcher.MultiMatchCompound(PyAtomdictcomp.DictComp, currentResult, ctxt))
                    {
                        currentResult = dictcompMatchResult;
                        
                        yield return currentResult;
                    }
                }
                else
                {
                    yield break;
                }          
               
            }

            /// <summary>
            /// With child pattern C, the output is (PyAtomDictComp _: ((@`_.DictComp` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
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
        /// Matches a PyAtomList through its List property alone.
        /// </summary>
        public class PyAtomListMatcher : BaseTypeMatcher
        {
            private IMatcher ListPropMatcher;

            public PyAtomListMatcher(IMatcher ListPropMatcher)
            {
                this.ListPropMatcher = ListPropMatcher;
            }

            /// <summary>
            /// Fails when the type test fails. Otherwise the answer rests on the List child.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyAtomList)
                {
                    var PyAtomlist = (PyAtomList)compound;
                    
                    var finalResult = new MatchResult(true);

                    // The List value is handed over as a compound node, so the child matcher
                    // decides how its contents are checked.
                    var listMatchResult = ListPropMatcher.MatchCompound(PyAtomlist.List);
                    
                    if (!listMatchResult.Success)
                    {
                        return listMatchResult;
                    }
                    finalResult = finalResult.Combine(listMatchResult);
                    
                    return finalResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Passes currBs to the List child unchanged and relays each result it yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                var currentResult = currBs;
                if (compound is PyAtomList)
                {
                    var PyAtomlist = (PyAtomList)compound;
                    foreach (var listMatchResult in ListPropMatcher.MultiMatchCompound(PyAtomlist.List, currentResult, ctxt))
                    {
                        currentResult = listMatchResult;
                        
                        yield return currentResult;
                    }
                }
                else
                {
                    yield break;
                }          
               
            }

            /// <summary>
            /// With child pattern L, the output is (PyAtomList _: ((@`_.List` :L))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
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
        /// Matches a PyAtomListComp through its ListComp property alone.
        /// </summary>
        public class PyAtomListCompMatcher : BaseTypeMatcher
        {
            private IMatcher ListCompPropMatcher;

            public PyAtomListCompMatcher(IMatcher ListCompPropMatcher)
            {
                this.ListCompPropMatcher = ListCompPropMatcher;
            }

            /// <summary>
            /// Fails at once on a node of another type. Otherwise it returns either the ListComp
            /// child's failure or the seed combined with its success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyAtomListComp)
                {
                    var PyAtomlistcomp = (PyAtomListComp)compound;
                    
                    var finalResult = new MatchResult(true);

                    var listcompMatchResult = ListCompPropMatcher.MatchCompound(PyAtomlistcomp.ListComp);
                    
                    if (!listcompMatchResult.Success)
                    {
                        return listcompMatchResult;
                    }
                    finalResult = finalResult.Combine(listcompMatchResult);
                    
                    return finalResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Relays the ListComp child's results in the order the child yields them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                var currentResult = currBs;
                if (compound is PyAtomListComp)
                {
                    var PyAtomlistcomp = (PyAtomListComp)compound;
                    foreach (var listcompMatchResult in ListCompPropMatcher.MultiMatchCompound(PyAtomlistcomp.ListComp, currentResult, ctxt))
                    {
                        currentResult = listcompMatchResult;
                        
                        yield return currentResult;
                    }
                }
                else
                {
                    yield break;
                }          
               
            }

            /// <summary>
            /// With child pattern C, the output is (PyAtomListComp _: ((@`_.ListComp` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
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
        /// Matches a PyAtomSet through its Set property alone.
        /// </summary>
        public class PyAtomSetMatcher : BaseTypeMatcher
        {
            private IMatcher SetPropMatcher;

            public PyAtomSetMatcher(IMatcher SetPropMatcher)
            {
                this.SetPropMatcher = SetPropMatcher;
            }

            /// <summary>
            /// A single property means a single call to the child, with no short-circuit order to
            /// keep.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyAtomSet)
                {
                    var PyAtomset = (PyAtomSet)compound;
                    
                    var finalResult = new MatchResult(true);

                    var setMatchResult = SetPropMatcher.MatchCompound(PyAtomset.Set);
                    
                    if (!setMatchResult.Success)
                    {
                        return setMatchResult;
                    }
                    finalResult = finalResult.Combine(setMatchResult);
                    
                    return finalResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Each Set binding found from currBs becomes one result of this matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                var currentResult = currBs;
                if (compound is PyAtomSet)
                {
                    var PyAtomset = (PyAtomSet)compound;
                    foreach (var setMatchResult in SetPropMatcher.MultiMatchCompound(PyAtomset.Set, currentResult, ctxt))
                    {
                        currentResult = setMatchResult;
                        
                        yield return currentResult;
                    }
                }
                else
                {
                    yield break;
                }          
               
            }

            /// <summary>
            /// With child pattern S, the output is (PyAtomSet _: ((@`_.Set` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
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
        /// Matches a PyAtomSetComp through its SetComp property alone.
        /// </summary>
        public class PyAtomSetCompMatcher : BaseTypeMatcher
        {
            private IMatcher SetCompPropMatcher;

            public PyAtomSetCompMatcher(IMatcher SetCompPropMatcher)
            {
                this.SetCompPropMatcher = SetCompPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for other types, and otherwise the SetComp child's failure
            /// or the combined success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyAtomSetComp)
                {
                    var PyAtomsetcomp = (PyAtomSetComp)compound;
                    
                    var finalResult = new MatchResult(true);

                    var setcompMatchResult = SetCompPropMatcher.MatchCompound(PyAtomsetcomp.SetComp);
                    
                    if (!setcompMatchResult.Success)
                    {
                        return setcompMatchResult;
                    }
                    finalResult = finalResult.Combine(setcompMatchResult);
                    
                    return finalResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Like the other single-property matchers, yields nothing for a node of another type
            /// and otherwise relays the child's results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                var currentResult = currBs;
                if (compound is PyAtomSetComp)
                {
                    var PyAtomsetcomp = (PyAtomSetComp)compound;
                    foreach (var setcompMatchResult in SetCompPropMatcher.MultiMatchCompound(PyAtomsetcomp.SetComp, currentResult, ctxt))
                    {
                        currentResult = setcompMatchResult;
                        
                        yield return currentResult;
                    }
                }
                else
                {
                    yield break;
                }          
               
            }

            /// <summary>
            /// With child pattern C, the output is (PyAtomSetComp _: ((@`_.SetComp` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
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
        
        /// <summary>
        /// Matches a PyAtomTuple through its Tuple property alone.
        /// </summary>
        public class PyAtomTupleMatcher : BaseTypeMatcher
        {
            private IMatcher TuplePropMatcher;

            public PyAtomTupleMatcher(IMatcher TuplePropMatcher)
            {
                this.TuplePropMatcher = TuplePropMatcher;
            }

            /// <summary>
            /// The Tuple value is matched as a compound node, like the other container properties.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyAtomTuple)
                {
                    var PyAtomtuple = (PyAtomTuple)compound;
                    
                    var finalResult = new MatchResult(true);

                    var TupleMatchResult = TuplePropMatcher.MatchCompound(PyAtomtuple.Tuple);
                    
                    if (!TupleMatchResult.Success)
                    {
                        return TupleMatchResult;
                    }
                    finalResult = finalResult.Combine(TupleMatchResult);
                    
                    return finalResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Relays the Tuple child's results. The local currentResult only carries the latest
            /// one and does not feed back into the child.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                var currentResult = currBs;
                if (compound is PyAtomTuple)
                {
                    var PyAtomtuple = (PyAtomTuple)compound;
                    foreach (var TupleMatchResult in TuplePropMatcher.MultiMatchCompound(PyAtomtuple.Tuple, currentResult, ctxt))
                    {
                        currentResult = TupleMatchResult;
                        
                        yield return currentResult;
                    }
                }
                else
                {
                    yield break;
                }          
               
            }

            /// <summary>
            /// With child pattern T, the output is (PyAtomTuple _: ((@`_.Tuple` :T))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("PyAtomTuple _");
                    
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Tuple` :");
                    TuplePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                    builder.Append(")");
                    
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a PyEmbededExpr through its Comp property alone.
        /// </summary>
        public class PyEmbededExprMatcher : BaseTypeMatcher
        {
            private IMatcher CompPropMatcher;

            public PyEmbededExprMatcher(IMatcher CompPropMatcher)
            {
                this.CompPropMatcher = CompPropMatcher;
            }

            /// <summary>
            /// Fails for other types. Otherwise the Comp child's result decides, and a failure is
            /// returned as the child gave it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyEmbededExpr)
                {
                    var PyEmbededexpr = (PyEmbededExpr)compound;
                    
                    var finalResult = new MatchResult(true);

                    var compMatchResult = CompPropMatcher.MatchCompound(PyEmbededexpr.Comp);
                    
                    if (!compMatchResult.Success)
                    {
                        return compMatchResult;
                    }
                    finalResult = finalResult.Combine(compMatchResult);
                    
                    return finalResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Enumerates the Comp child's results from currBs and yields each one.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                var currentResult = currBs;
                if (compound is PyEmbededExpr)
                {
                    var PyEmbededexpr = (PyEmbededExpr)compound;
                    foreach (var compMatchResult in CompPropMatcher.MultiMatchCompound(PyEmbededexpr.Comp, currentResult, ctxt))
                    {
                        currentResult = compMatchResult;
                        
                        yield return currentResult;
                    }
                }
                else
                {
                    yield break;
                }          
               
            }

            /// <summary>
            /// With child pattern C, the output is (PyEmbededExpr _: ((@`_.Comp` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("PyEmbededExpr _");
                    
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Comp` :");
                    CompPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                    builder.Append(")");
                    
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a PyExprs by its Exprs sequence, using a sequence matcher over PyExpr elements
        /// instead of a single-node matcher.
        /// </summary>
        public class PyExprsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Typed as ISeqMatcher&lt;PyExpr&gt;, so it matches the whole Exprs collection through
            /// Match and MultiMatch rather than MatchCompound.
            /// </summary>
            private ISeqMatcher<PyExpr> ExprsPropMatcher;

            public PyExprsMatcher(ISeqMatcher<PyExpr> ExprsPropMatcher)
            {
                this.ExprsPropMatcher = ExprsPropMatcher;
            }

            /// <summary>
            /// Delegates the whole Exprs collection to the sequence matcher in one call.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyExprs)
                {
                    var PyExprs = (PyExprs)compound;
                    
                    var finalResult = new MatchResult(true);

                    // 0 is the leading argument here and in MultiMatch below, so both paths hand
                    // the sequence over in the same way.
                    var ExprsMatchResult = ExprsPropMatcher.Match(0, PyExprs.Exprs);
                    
                    if (!ExprsMatchResult.Success)
                    {
                        return ExprsMatchResult;
                    }
                    finalResult = finalResult.Combine(ExprsMatchResult);
                    
                    return finalResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Each result the sequence matcher yields is one way the Exprs elements can match the
            /// pattern, starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                var currentResult = currBs;
                if (compound is PyExprs)
                {
                    var PyExprs = (PyExprs)compound;
                    foreach (var ExprsMatchResult in ExprsPropMatcher.MultiMatch(0, PyExprs.Exprs, currentResult, ctxt))
                    {
                        currentResult = ExprsMatchResult;
                        
                        yield return currentResult;
                    }
                }
                else
                {
                    yield break;
                }          
               
            }

            /// <summary>
            /// With sequence pattern Q, the output is (PyExprs _: ((@`_.Exprs` :Q))). The sequence
            /// matcher writes its own text in place of Q.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("PyExprs _");
                    
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Exprs` :");
                    ExprsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                    builder.Append(")");
                    
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a PyStarBitwiseOr through its BitwiseOr property alone.
        /// </summary>
        public class PyStarBitwiseOrMatcher : BaseTypeMatcher
        {
            private IMatcher BitwiseOrPropMatcher;

            public PyStarBitwiseOrMatcher(IMatcher BitwiseOrPropMatcher)
            {
                this.BitwiseOrPropMatcher = BitwiseOrPropMatcher;
            }

            /// <summary>
            /// Fails for other types. Otherwise it returns the BitwiseOr child's failure or the
            /// seed combined with its success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyStarBitwiseOr)
                {
                    var PyStarbitwiseor = (PyStarBitwiseOr)compound;
                    
                    var finalResult = new MatchResult(true);

                    var bitwiseorMatchResult = BitwiseOrPropMatcher.MatchCompound(PyStarbitwiseor.BitwiseOr);
                    
                    if (!bitwiseorMatchResult.Success)
                    {
                        return bitwiseorMatchResult;
                    }
                    finalResult = finalResult.Combine(bitwiseorMatchResult);
                    
                    return finalResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Relays the BitwiseOr child's results unchanged, one for each binding it finds.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                var currentResult = currBs;
                if (compound is PyStarBitwiseOr)
                {
                    var PyStarbitwiseor = (PyStarBitwiseOr)compound;
                    foreach (var bitwiseorMatchResult in BitwiseOrPropMatcher.MultiMatchCompound(PyStarbitwiseor.BitwiseOr, currentResult, ctxt))
                    {
                        currentResult = bitwiseorMatchResult;
                        
                        yield return currentResult;
                    }
                }
                else
                {
                    yield break;
                }          
               
            }

            /// <summary>
            /// With child pattern B, the output is (PyStarBitwiseOr _: ((@`_.BitwiseOr` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("PyStarBitwiseOr _");
                    
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.BitwiseOr` :");
                    BitwiseOrPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                    builder.Append(")");
                    
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a PyUnsupportedExpr on its type alone. It has no child matchers, so any node of
        /// that type matches.
        /// </summary>
        public class PyUnsupportedExprMatcher : BaseTypeMatcher
        {
            public PyUnsupportedExprMatcher()
            {
            }

            /// <summary>
            /// Success depends only on the type test, and the result is the seed with nothing
            /// combined into it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyUnsupportedExpr)
                {
                    var PyUnsupportedexpr = (PyUnsupportedExpr)compound;
                    
                    var finalResult = new MatchResult(true);

                    return finalResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// For a PyUnsupportedExpr, yields currBs exactly once and unchanged, so it adds no
            /// bindings and adds no extra results. Any other type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                var currentResult = currBs;
                if (compound is PyUnsupportedExpr)
                {
                    var PyUnsupportedexpr = (PyUnsupportedExpr)compound;
                    yield return currentResult;
                }
                else
                {
                    yield break;
                }          
               
            }

            /// <summary>
            /// Without properties the pattern is just the type and its node name, written as
            /// (PyUnsupportedExpr _).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("PyUnsupportedExpr _");
                builder.Append(")");
            }
        }
        
        public partial class PyStarExprExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The matcher for the Expr property, set once by the constructor below.
            /// </summary>
            private IMatcher ExprPropMatcher;

            /// <summary>
            /// Stores the Expr child matcher. A null passed here is stored as given.
            /// </summary>
            public PyStarExprExprMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

        }
        #endregion
    }
}
