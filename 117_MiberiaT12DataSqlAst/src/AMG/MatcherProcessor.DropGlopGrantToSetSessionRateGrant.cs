/*
 * Holds type-specific matchers nested in MatcherProcessor, each of which decides whether an AST
 * compound node is one particular grant node type. Every matcher offers up to three paths: Match
 * returns one result, MultiMatchCompound lazily yields the results that carry an incoming result
 * forward, and GenerateMatchinePattern writes a textual pattern into a StringBuilder.
 * TdDropGlopGrantMatcher is the one matcher here that reads a node property. Its optional Set
 * value must agree with SetPropMatcher: both present and matching, or both absent. Each of the
 * other matchers accepts any node of its type without reading any of its fields.
 */
namespace Miberia.T12Data.Sql.Ast.AMG
{
    /// <summary>
    ///  Root Ast for Visitor            
    /// </summary>
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        /// <summary>
        ///  TdDropGlopGrantMatcher            
        /// </summary>
        public partial class TdDropGlopGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Returns one result. Any node that is not a TdDropGlopGrant gets Fail; otherwise the
            /// result comes from checking the optional Set value against SetPropMatcher. Presence
            /// must agree: a Set value is compared only when SetPropMatcher is Specified, and an
            /// absent Set succeeds only when SetPropMatcher is not Specified.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // The type test comes first so the cast below cannot throw; a null compound fails
                // this test and reaches the Fail branch, while a subclass of TdDropGlopGrant
                // passes it.
                if (compound is TdDropGlopGrant)
                {
                    TdDropGlopGrant thisNode = (TdDropGlopGrant)compound;
                    // Starts from a successful result that each property check is folded into with
                    // Combine; with the single Set property, a success is this start value
                    // combined with the Set result.
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult val;
                    // Case where both are present: the Set value is passed to the nested matcher's
                    // MatchAtom, and that result decides the outcome.
                    if (thisNode.Set.HasValue
                            && this.SetPropMatcher.Specified)
                    {
                        val = SetPropMatcher.Matcher.MatchAtom(thisNode.Set.Value);
                    }
                    else if ((!thisNode.Set.HasValue)
                                && (!this.SetPropMatcher.Specified))
                    {
                        val = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        // Only a presence mismatch reaches this branch, for example a Set value
                        // while SetPropMatcher is not Specified, or the reverse. Both mismatches
                        // fail without calling the nested matcher.
                        val = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // A failing property result is returned as it is, before any Combine, so the
                    // caller receives the property's own failure rather than a merged value.
                    if (!val.Success)
                    {
                        return val;
                    }
                    else
                    {
                        // Only a successful property result is merged into the running result.
                        currBs = currBs.Combine(val);
                    }
                    return currBs;
                }
                else
                {
                    // A node of any other type, or null, fails without any property being
                    // examined.
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Enumerates every way this node can match, each one extending the incoming currBs,
            /// and passes ctxt on to the nested Set matcher. As an iterator it runs only when
            /// enumerated. A node of another type gives an empty sequence rather than a Fail value.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdDropGlopGrant)
                {
                    TdDropGlopGrant thisNode = (TdDropGlopGrant)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> setPropMatcherResults;
                    // When both are present, MultiMatchAtom receives the Set value and the current
                    // result, and may yield several continuations or none.
                    if ((thisNode.Set.HasValue && this.SetPropMatcher.Specified))
                    {
                        setPropMatcherResults = this.SetPropMatcher.Matcher.MultiMatchAtom(thisNode.Set.Value, currResult, ctxt);
                    }
                    else if (((thisNode.Set.HasValue || this.SetPropMatcher.Specified)
                                == false))
                    {
                        setPropMatcherResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currResult);
                    }
                    else
                    {
                        // A presence mismatch ends the sequence with nothing yielded, which is how
                        // this method reports failure to the caller.
                        yield break;
                    }
                    // Each continuation from the Set step is yielded in the order produced; with
                    // only one property there is no further step to chain them into.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult setpropmatcherresult in setPropMatcherResults)
                    {
                        currResult = setpropmatcherresult;
                        yield return currResult;
                    }
                }
            }
            /// <summary>
            /// Writes the pattern text for this matcher and lets SetPropMatcher write the Set part.
            /// Example: if SetPropMatcher writes X, the builder receives "(TdDropGlopGrant _:
            /// ((@`_.Set` :X)))", where the three final appends close the three opening
            /// parentheses. The nested writer is called whether or not SetPropMatcher is Specified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropGlopGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                this.SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        
        /// <summary>
        ///  TdDropMacroGrantMatcher            
        /// </summary>
        public class TdDropMacroGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Declares no fields, so this parameterless constructor only runs the base
            /// constructor, and all instances behave the same.
            /// </summary>
            public TdDropMacroGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Pure type check: any TdDropMacroGrant succeeds with a new MatchResult(true) whatever
            /// its contents, because no property of the node is read. Any other compound, including
            /// null, gets MatchResult.Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdDropMacroGrant)
                {
                    TdDropMacroGrant thisNode = (TdDropMacroGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Iterator that yields the incoming currBs once, unchanged, for a TdDropMacroGrant and
            /// yields nothing for other nodes. An empty sequence is the failure signal here,
            /// matching the Fail branch of Match.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdDropMacroGrant)
                {
                    TdDropMacroGrant thisNode = (TdDropMacroGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdDropMacroGrant _)": the type name followed by the wildcard, with no
            /// property clause because this matcher checks none.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropMacroGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdDropMapGrantMatcher            
        /// </summary>
        public class TdDropMapGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Declares no fields; construction only runs the base constructor.
            /// </summary>
            public TdDropMapGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Succeeds for every TdDropMapGrant, creating a fresh successful result per call, and
            /// returns MatchResult.Fail for anything else, including null.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdDropMapGrant)
                {
                    TdDropMapGrant thisNode = (TdDropMapGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields currBs exactly once when the node is a TdDropMapGrant. Because the body runs
            /// lazily, the type test happens only when the caller starts enumerating.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdDropMapGrant)
                {
                    TdDropMapGrant thisNode = (TdDropMapGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Appends "(TdDropMapGrant _)" to the builder, leaving earlier builder contents in
            /// place.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropMapGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        
        /// <summary>
        ///  TdDropServerGrantMatcher            
        /// </summary>
        public class TdDropServerGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Declares no fields; the constructor adds nothing beyond the base constructor.
            /// </summary>
            public TdDropServerGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Accepts a TdDropServerGrant on type alone. The cast result is not inspected, so two
            /// such nodes with different contents match alike.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdDropServerGrant)
                {
                    TdDropServerGrant thisNode = (TdDropServerGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// For a TdDropServerGrant the single yielded item is the same currBs object that was
            /// passed in; other node types produce an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdDropServerGrant)
                {
                    TdDropServerGrant thisNode = (TdDropServerGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Pattern text is "(TdDropServerGrant _)", built from five appends of type name and
            /// wildcard.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropServerGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdDropZoneGrantMatcher            
        /// </summary>
        public class TdDropZoneGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Declares no fields, so one instance can be used for any number of matches.
            /// </summary>
            public TdDropZoneGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Returns a new success for any TdDropZoneGrant and MatchResult.Fail otherwise;
            /// subclasses of TdDropZoneGrant also pass the is test.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdDropZoneGrant)
                {
                    TdDropZoneGrant thisNode = (TdDropZoneGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// The sequence has one element, currBs, for a TdDropZoneGrant and none otherwise, so
            /// any step chained after it runs at most once.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdDropZoneGrant)
                {
                    TdDropZoneGrant thisNode = (TdDropZoneGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdDropZoneGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropZoneGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdDumpGrantMatcher            
        /// </summary>
        public class TdDumpGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdDumpGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Type-only check for TdDumpGrant: a new MatchResult(true) on a hit, MatchResult.Fail
            /// on a miss, including a null compound.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdDumpGrant)
                {
                    TdDumpGrant thisNode = (TdDumpGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Passes the incoming result through once for a TdDumpGrant; a miss yields nothing
            /// instead of a failing result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdDumpGrant)
                {
                    TdDumpGrant thisNode = (TdDumpGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdDumpGrant _)", with no property clauses.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDumpGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdGlopMemberGrantMatcher            
        /// </summary>
        public class TdGlopMemberGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdGlopMemberGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Any TdGlopMemberGrant matches, whatever its fields. Unlike TdDropGlopGrantMatcher,
            /// there is no Set or other property comparison here.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdGlopMemberGrant)
                {
                    TdGlopMemberGrant thisNode = (TdGlopMemberGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// One-element pass-through of currBs for a TdGlopMemberGrant, and an empty sequence
            /// otherwise.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdGlopMemberGrant)
                {
                    TdGlopMemberGrant thisNode = (TdGlopMemberGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdGlopMemberGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdGlopMemberGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdMacroGrantMatcher            
        /// </summary>
        public class TdMacroGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdMacroGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Accepts every TdMacroGrant node with a fresh success and rejects all other compounds
            /// with MatchResult.Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdMacroGrant)
                {
                    TdMacroGrant thisNode = (TdMacroGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Lazily yields currBs once if the node is a TdMacroGrant.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdMacroGrant)
                {
                    TdMacroGrant thisNode = (TdMacroGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdMacroGrant _)". This differs from the TdDropMacroGrant pattern only in
            /// the type name.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdMacroGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdMonitorResourceGrantMatcher            
        /// </summary>
        public class TdMonitorResourceGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdMonitorResourceGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Type test alone decides the result for TdMonitorResourceGrant; no field of the node
            /// affects it.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdMonitorResourceGrant)
                {
                    TdMonitorResourceGrant thisNode = (TdMonitorResourceGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// For a TdMonitorResourceGrant, yields the same result object it received; for other
            /// nodes, yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdMonitorResourceGrant)
                {
                    TdMonitorResourceGrant thisNode = (TdMonitorResourceGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdMonitorResourceGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdMonitorResourceGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdMonitorSessionGrantMatcher            
        /// </summary>
        public class TdMonitorSessionGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdMonitorSessionGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Succeeds with a new result for a TdMonitorSessionGrant and returns MatchResult.Fail
            /// for any other node or null.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdMonitorSessionGrant)
                {
                    TdMonitorSessionGrant thisNode = (TdMonitorSessionGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// One pass-through element for a TdMonitorSessionGrant, otherwise an empty
            /// enumeration.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdMonitorSessionGrant)
                {
                    TdMonitorSessionGrant thisNode = (TdMonitorSessionGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdMonitorSessionGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdMonitorSessionGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdOverrideDeleteGrantMatcher            
        /// </summary>
        public class TdOverrideDeleteGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdOverrideDeleteGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Any TdOverrideDeleteGrant matches on type alone.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdOverrideDeleteGrant)
                {
                    TdOverrideDeleteGrant thisNode = (TdOverrideDeleteGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields currBs once for a TdOverrideDeleteGrant, so the caller's accumulated result
            /// continues unchanged.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdOverrideDeleteGrant)
                {
                    TdOverrideDeleteGrant thisNode = (TdOverrideDeleteGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdOverrideDeleteGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdOverrideDeleteGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdOverrideDumpGrantMatcher            
        /// </summary>
        public class TdOverrideDumpGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdOverrideDumpGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Any TdOverrideDumpGrant matches with a new success; everything else gets
            /// MatchResult.Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdOverrideDumpGrant)
                {
                    TdOverrideDumpGrant thisNode = (TdOverrideDumpGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Single unchanged yield for a TdOverrideDumpGrant; an empty sequence for any other
            /// type.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdOverrideDumpGrant)
                {
                    TdOverrideDumpGrant thisNode = (TdOverrideDumpGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdOverrideDumpGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdOverrideDumpGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdOverrideInsertGrantMatcher            
        /// </summary>
        public class TdOverrideInsertGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdOverrideInsertGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Type-only acceptance of TdOverrideInsertGrant nodes.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdOverrideInsertGrant)
                {
                    TdOverrideInsertGrant thisNode = (TdOverrideInsertGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Passes currBs through once for a TdOverrideInsertGrant and yields nothing otherwise.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdOverrideInsertGrant)
                {
                    TdOverrideInsertGrant thisNode = (TdOverrideInsertGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdOverrideInsertGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdOverrideInsertGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdOverrideRestoreGrantMatcher            
        /// </summary>
        public class TdOverrideRestoreGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdOverrideRestoreGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Returns a fresh success for TdOverrideRestoreGrant and MatchResult.Fail for all
            /// other inputs, including null.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdOverrideRestoreGrant)
                {
                    TdOverrideRestoreGrant thisNode = (TdOverrideRestoreGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// One-element sequence of the incoming result for a TdOverrideRestoreGrant.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdOverrideRestoreGrant)
                {
                    TdOverrideRestoreGrant thisNode = (TdOverrideRestoreGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdOverrideRestoreGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdOverrideRestoreGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdOverrideSelectGrantMatcher            
        /// </summary>
        public class TdOverrideSelectGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdOverrideSelectGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Matches any TdOverrideSelectGrant without reading its contents.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdOverrideSelectGrant)
                {
                    TdOverrideSelectGrant thisNode = (TdOverrideSelectGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields currBs once for a TdOverrideSelectGrant; a miss produces an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdOverrideSelectGrant)
                {
                    TdOverrideSelectGrant thisNode = (TdOverrideSelectGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdOverrideSelectGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdOverrideSelectGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdOverrideUpdateGrantMatcher            
        /// </summary>
        public class TdOverrideUpdateGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdOverrideUpdateGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Any TdOverrideUpdateGrant, or any subclass of it, succeeds; other nodes fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdOverrideUpdateGrant)
                {
                    TdOverrideUpdateGrant thisNode = (TdOverrideUpdateGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Single pass-through of currBs for a TdOverrideUpdateGrant.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdOverrideUpdateGrant)
                {
                    TdOverrideUpdateGrant thisNode = (TdOverrideUpdateGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdOverrideUpdateGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdOverrideUpdateGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdRestoreGrantMatcher            
        /// </summary>
        public class TdRestoreGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdRestoreGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Type check for TdRestoreGrant. TdOverrideRestoreGrant has its own matcher and passes
            /// this test only if it derives from TdRestoreGrant.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdRestoreGrant)
                {
                    TdRestoreGrant thisNode = (TdRestoreGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields the incoming result once for a TdRestoreGrant and nothing otherwise.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdRestoreGrant)
                {
                    TdRestoreGrant thisNode = (TdRestoreGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdRestoreGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdRestoreGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdRollbackDatabaseGrantMatcher            
        /// </summary>
        public class TdRollbackDatabaseGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdRollbackDatabaseGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Succeeds for every TdRollbackDatabaseGrant with a new MatchResult(true) and returns
            /// MatchResult.Fail otherwise.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdRollbackDatabaseGrant)
                {
                    TdRollbackDatabaseGrant thisNode = (TdRollbackDatabaseGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Lazily yields currBs once for a TdRollbackDatabaseGrant; the type test runs on the
            /// first MoveNext call.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdRollbackDatabaseGrant)
                {
                    TdRollbackDatabaseGrant thisNode = (TdRollbackDatabaseGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdRollbackDatabaseGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdRollbackDatabaseGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdRollforwardDatabaseGrantMatcher            
        /// </summary>
        public class TdRollforwardDatabaseGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdRollforwardDatabaseGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Any TdRollforwardDatabaseGrant matches on type alone.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdRollforwardDatabaseGrant)
                {
                    TdRollforwardDatabaseGrant thisNode = (TdRollforwardDatabaseGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// One unchanged yield for a TdRollforwardDatabaseGrant, and an empty sequence for any
            /// other compound.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdRollforwardDatabaseGrant)
                {
                    TdRollforwardDatabaseGrant thisNode = (TdRollforwardDatabaseGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdRollforwardDatabaseGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdRollforwardDatabaseGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdSetResourceRateGrantMatcher            
        /// </summary>
        public class TdSetResourceRateGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdSetResourceRateGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Accepts a TdSetResourceRateGrant regardless of its fields and rejects other nodes
            /// with MatchResult.Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdSetResourceRateGrant)
                {
                    TdSetResourceRateGrant thisNode = (TdSetResourceRateGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Passes currBs through once for a TdSetResourceRateGrant.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdSetResourceRateGrant)
                {
                    TdSetResourceRateGrant thisNode = (TdSetResourceRateGrant)compound;
                    yield return currResult;
                }
            }
            /// <summary>
            /// Writes "(TdSetResourceRateGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdSetResourceRateGrant");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        ///  TdSetSessionRateGrantMatcher            
        /// </summary>
        public partial class TdSetSessionRateGrantMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Parameterless constructor that only runs the base constructor.
            /// </summary>
            public TdSetSessionRateGrantMatcher() : 
                    base()
            {
            }
            /// <summary>
            /// Succeeds with a new result for any TdSetSessionRateGrant and returns
            /// MatchResult.Fail for anything else, including null; none of the node's fields are
            /// read.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is TdSetSessionRateGrant)
                {
                    TdSetSessionRateGrant thisNode = (TdSetSessionRateGrant)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult currBs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return currBs;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Iterator that yields currBs once, unchanged, for a TdSetSessionRateGrant and nothing
            /// for other nodes. As with the other matchers here, an empty sequence is the failure
            /// signal, and the work happens only when the caller enumerates.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is TdSetSessionRateGrant)
                {
                    TdSetSessionRateGrant thisNode = (TdSetSessionRateGrant)compound;
                    yield return currResult;
                }
            }
        }
    }
}
