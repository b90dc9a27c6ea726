/*
 * Defines type matchers for partition statement nodes of the SQL AST. Each matcher first tests
 * that a node has one concrete type, then checks the node's properties against child matchers
 * passed to its constructor. Match returns one combined result and stops at the first property
 * that fails. MultiMatchCompound is a lazy iterator: it threads the caller's binding state through
 * the property matchers in a fixed order and yields every binding that passes all of them.
 * GenerateMatchinePattern writes the same structure as pattern text into a StringBuilder that the
 * child matchers also write into.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.GP.Sql.Ast;
using System.Linq;
using System.Text;

namespace Miberia.GP.Sql.Ast.AMG
{

    public abstract partial class MatcherProcessor : BaseMatcherProcessor {

        public partial class GPAddPartitionMatcher : BaseTypeMatcher {

            /// <summary>
            /// Enumerates every binding under which a GPAddPartition node satisfies the Default,
            /// Name, PartitionElement and SubpartitionSpec matchers, checked in that order. Each
            /// nested loop feeds the binding from the previous property into the next one, so the
            /// results are the backtracking product of the choices. For example, two ways to match
            /// Default, each followed by three ways to match Name, give up to six bindings before
            /// the later properties filter them. Because this is an iterator, nothing runs until
            /// the caller enumerates it.
            /// </summary>
            public override 
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound,
                Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt
            )
            {
                // bs1 holds the current binding state. It starts as the caller's state and is
                // overwritten with each level's result before the next level runs.
                Zenletia.Common.Tools.Matching.IMatchResult bs1 = currBs;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MG_BS1, MG_BS2, MG_BS3, MG_BS4;
                
                // Any other node type yields nothing, so a type mismatch gives an empty sequence
                // rather than a failed result.
                if (compound is GPAddPartition)
                {

                    GPAddPartition typedNode = (GPAddPartition) compound;

                    // Option rule, first case: the node has a value and the matcher is specified,
                    // so the inner matcher decides. Default is matched as an atom, unlike the
                    // compound properties that follow.
                    if (typedNode.Default.HasValue && DefaultPropMatcher.Specified)
                    {
                        MG_BS1 = DefaultPropMatcher.Matcher.MultiMatchAtom(typedNode.Default.Value, bs1, ctxt);
                    }
                    else 
                    if (typedNode.Default.HasValue == DefaultPropMatcher.Specified)
                    {
                        // This branch is reached only when the two flags are not both true, so
                        // equality here means both are absent. The property then adds no
                        // constraint, and the current binding passes through as a one-element
                        // sequence.
                        MG_BS1 = MatchResult.SingleElementSequence(bs1);
                    }
                    else
                    {
            
                        // When exactly one side is present, for example a node with a Default
                        // value against an unspecified matcher, no match is possible and the
                        // enumeration ends empty.
                        yield break;
                    }

                    // Each binding produced for Default becomes the starting state for the Name
                    // check.
                    foreach (IMatchResult rez1 in MG_BS1)
                    {
                        bs1 = rez1;
                         // Name is a compound property, so a present value goes through
                         // MultiMatchCompound with the current binding and the shared context.
                         if (typedNode.Name.HasValue && NamePropMatcher.Specified)
                        {
                            MG_BS2 = NamePropMatcher.Matcher.MultiMatchCompound(typedNode.Name.Value, bs1, ctxt);
                        }
                        else 
                        if (typedNode.Name.HasValue == NamePropMatcher.Specified)
                        {
                            MG_BS2 = MatchResult.SingleElementSequence(bs1);
                        }
                        else
                        {
                            
                            // Leaving this loop ends the method, because nothing follows it. The
                            // mismatch depends only on the node and the matcher, not on rez1, so
                            // no binding is yielded in this case.
                            break;
                        }
                        // The sequence was built from the bs1 value at the moment of the call, so
                        // reassigning bs1 inside the loop does not change what is being walked.
                        foreach (IMatchResult rez2 in MG_BS2)
                        {
                            bs1 = rez2;
                             // PartitionElement uses the same three-way option rule, starting from
                             // the binding chosen for Name.
                             if (typedNode.PartitionElement.HasValue && PartitionElementPropMatcher.Specified)
                            {
                                MG_BS3 = PartitionElementPropMatcher.Matcher.MultiMatchCompound(typedNode.PartitionElement.Value, bs1, ctxt);
                            }
                            else 
                            if (typedNode.PartitionElement.HasValue == PartitionElementPropMatcher.Specified)
                            {
                                // Both absent: the Name binding carries on unchanged.
                                MG_BS3 = MatchResult.SingleElementSequence(bs1);
                            }
                            else
                            {
                                
                                // A presence mismatch ends the whole enumeration. It is found
                                // before anything is yielded, because the check does not depend on
                                // the loop variables.
                                yield break;
                            }
                            foreach (IMatchResult rez3 in MG_BS3)
                            {
                                bs1 = rez3;
                                 // SubpartitionSpec is the last property. Its results are what the
                                 // method finally yields.
                                 if (typedNode.SubpartitionSpec.HasValue && SubpartitionSpecPropMatcher.Specified)
                                {
                                    MG_BS4 = SubpartitionSpecPropMatcher.Matcher.MultiMatchCompound(typedNode.SubpartitionSpec.Value, bs1, ctxt);
                                }
                                else 
                                if (typedNode.SubpartitionSpec.HasValue == SubpartitionSpecPropMatcher.Specified)
                                {
                                    MG_BS4 = MatchResult.SingleElementSequence(bs1);
                                }
                                else
                                {
                                    
                                    // Mismatch on SubpartitionSpec: no binding of this node can
                                    // succeed.
                                    yield break;
                                }
                                foreach (IMatchResult rez4 in MG_BS4)
                                {
                                    bs1 = rez4;
                                    // Only bindings that passed all four properties get here. Each
                                    // one is yielded as soon as it is found, so a caller that
                                    // stops early never computes the remaining combinations.
                                    yield return bs1;
                                   

                                }

                           }

                       }

                    }

                }

            }

            /// <summary>
            /// Writes a type test on GPAddPartition bound to _, followed by a conjunction of
            /// property clauses joined by &amp;. Each clause's body is written by that property's
            /// matcher. With property texts P1 to P4 the output is (GPAddPartition _:
            /// ((@`_.Default` :P1)&amp;(@`_.Name` :P2)&amp;(@`_.PartitionElement`
            /// :P3)&amp;(@`_.SubpartitionSpec` :P4))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("GPAddPartition _");
                // This parenthesis opens the conjunction. It is closed by the first of the two
                // closers at the end.
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Default` :");
                // The child matcher appends into the same builder, so the order of these calls is
                // the order of the text.
                this.DefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionElement` :");
                this.PartitionElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SubpartitionSpec` :");
                this.SubpartitionSpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the parenthesis after the colon and the one that
                // opened the whole pattern. Dropping either leaves the text unbalanced.
                builder.Append(")");
                builder.Append(")");

            }
        }
    

        /// <summary>
        /// Matches GPAlterDefaultPartition nodes by type alone. It holds no property matchers, so
        /// every node of that type matches and no bindings are added.
        /// </summary>
        public class GPAlterDefaultPartitionMatcher : BaseTypeMatcher {
   
            public GPAlterDefaultPartitionMatcher()
            {
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                Zenletia.Common.AST.ICompound compound
            )
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs1;
                if (compound is GPAlterDefaultPartition)
                {
                    GPAlterDefaultPartition typedNode = (GPAlterDefaultPartition) compound;
                    // Success with no bindings; no property of the node is inspected.
                    bs1 = new MatchResult(true);
   
                }
                else
                {
                    // Any other node type returns the failure result.
                    bs1 = MatchResult.Fail;
                }
                return bs1;
            }

            /// <summary>
            /// Yields the caller's binding exactly once for a GPAlterDefaultPartition node and
            /// nothing otherwise, so the state passes through untouched.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound,
                Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt
            )
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs1 = currBs;
                if (compound is GPAlterDefaultPartition)
                {
                    GPAlterDefaultPartition typedNode = (GPAlterDefaultPartition) compound;
                    yield return bs1;

                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// The output is only (GPAlterDefaultPartition _), with no property clauses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
            builder.Append("(");
                builder.Append("GPAlterDefaultPartition _");
                builder.Append(")");

            }
        }
    

        /// <summary>
        /// Matches GPDropPartition nodes against four optional properties: Default, IfExists, Value
        /// and Cascade. Each one is held as an OptionMatcher, so each can demand that the property
        /// be present and match, or that it be absent.
        /// </summary>
        public class GPDropPartitionMatcher : BaseTypeMatcher {

            /// <summary>
            /// The methods below match Default and Cascade as atoms and IfExists and Value as
            /// compounds.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher DefaultPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher CascadePropMatcher;

            /// <summary>
            /// Stores the four option matchers as given. The methods read Specified and Matcher
            /// from each field without a null check, so a null argument would throw once matching
            /// starts.
            /// </summary>
            public GPDropPartitionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher DefaultPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CascadePropMatcher)
            {
                this.DefaultPropMatcher = DefaultPropMatcher;
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
                this.CascadePropMatcher = CascadePropMatcher;
            }

            /// <summary>
            /// Checks the node type, then each property in the order Default, IfExists, Value,
            /// Cascade, combining each success into bs1. The first property that fails is returned
            /// as it is, so later properties are never examined. For example, a node whose IfExists
            /// is present, checked against an unspecified IfExists matcher, returns Fail before
            /// Value or Cascade is looked at.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                Zenletia.Common.AST.ICompound compound
            )
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs1;
                if (compound is GPDropPartition)
                {
                    GPDropPartition typedNode = (GPDropPartition) compound;
                    // An empty success is the seed that each property result is combined into.
                    bs1 = new MatchResult(true);
   

                    // rezultat0 is reused for every property in turn. Each branch below assigns it
                    // before it is read.
                    Zenletia.Common.Tools.Matching.IMatchResult rezultat0;
                    if (typedNode.Default.HasValue && DefaultPropMatcher.Specified)
                    {
                        rezultat0 = this.DefaultPropMatcher.Matcher.MatchAtom(typedNode.Default.Value);
                    }
                    else 
                    if (typedNode.Default.HasValue == DefaultPropMatcher.Specified)
                    {
                        // Both absent: the property imposes nothing, so an empty success is
                        // combined.
                        rezultat0 = new MatchResult(true);
                    }
                    else
                    {
                        // Present on one side only, so the node cannot match.
                        rezultat0 = MatchResult.Fail;
                    }
                    if (!rezultat0.Success)
                    {
                        // Returning the property's own result keeps whatever failure that matcher
                        // reported instead of replacing it with a generic one.
                        return rezultat0;
                    }
                    else
                    {
                        // Combine merges this property's bindings with the ones gathered so far.
                        // The method keeps its return value, so a later failure discards
                        // everything gathered.
                        bs1 = bs1.Combine(rezultat0);
                    }
                    if (typedNode.IfExists.HasValue && IfExistsPropMatcher.Specified)
                    {
                        // IfExists is a compound property, so MatchCompound is used rather than
                        // MatchAtom.
                        rezultat0 = this.IfExistsPropMatcher.Matcher.MatchCompound(typedNode.IfExists.Value);
                    }
                    else 
                    if (typedNode.IfExists.HasValue == IfExistsPropMatcher.Specified)
                    {
                        rezultat0 = new MatchResult(true);
                    }
                    else
                    {
                        rezultat0 = MatchResult.Fail;
                    }
                    if (!rezultat0.Success)
                    {
                        return rezultat0;
                    }
                    else
                    {
                        bs1 = bs1.Combine(rezultat0);
                    }
                    if (typedNode.Value.HasValue && ValuePropMatcher.Specified)
                    {
                        // The first Value is the node's optional property and the second unwraps
                        // it, which is safe here only because HasValue was checked.
                        rezultat0 = this.ValuePropMatcher.Matcher.MatchCompound(typedNode.Value.Value);
                    }
                    else 
                    if (typedNode.Value.HasValue == ValuePropMatcher.Specified)
                    {
                        rezultat0 = new MatchResult(true);
                    }
                    else
                    {
                        rezultat0 = MatchResult.Fail;
                    }
                    if (!rezultat0.Success)
                    {
                        return rezultat0;
                    }
                    else
                    {
                        bs1 = bs1.Combine(rezultat0);
                    }
                    if (typedNode.Cascade.HasValue && CascadePropMatcher.Specified)
                    {
                        // Cascade is the last check and, like Default, an atom.
                        rezultat0 = this.CascadePropMatcher.Matcher.MatchAtom(typedNode.Cascade.Value);
                    }
                    else 
                    if (typedNode.Cascade.HasValue == CascadePropMatcher.Specified)
                    {
                        rezultat0 = new MatchResult(true);
                    }
                    else
                    {
                        rezultat0 = MatchResult.Fail;
                    }
                    if (!rezultat0.Success)
                    {
                        return rezultat0;
                    }
                    else
                    {
                        bs1 = bs1.Combine(rezultat0);
                    }

                }
                else
                {
                    // A node of another type fails without any property being read.
                    bs1 = MatchResult.Fail;
                }
                return bs1;
            }

            /// <summary>
            /// Uses the same property order as Match but enumerates all bindings. Each property
            /// matcher receives the binding from the previous one plus the context, and every
            /// combination that passes all four properties is yielded lazily.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound,
                Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt
            )
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs1 = currBs;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MG_BS1, MG_BS2, MG_BS3, MG_BS4;
                
                if (compound is GPDropPartition)
                {

                    GPDropPartition typedNode = (GPDropPartition) compound;

                    if (typedNode.Default.HasValue && DefaultPropMatcher.Specified)
                    {
                        MG_BS1 = DefaultPropMatcher.Matcher.MultiMatchAtom(typedNode.Default.Value, bs1, ctxt);
                    }
                    else 
                    if (typedNode.Default.HasValue == DefaultPropMatcher.Specified)
                    {
                        // Default absent on both sides: the caller's binding is the only starting
                        // state.
                        MG_BS1 = MatchResult.SingleElementSequence(bs1);
                    }
                    else
                    {
            
                        // A Default presence mismatch leaves nothing to enumerate.
                        yield break;
                    }

                    foreach (IMatchResult rez1 in MG_BS1)
                    {
                        bs1 = rez1;
                         if (typedNode.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        {
                            // Each Default binding is passed on as the starting state for
                            // IfExists.
                            MG_BS2 = IfExistsPropMatcher.Matcher.MultiMatchCompound(typedNode.IfExists.Value, bs1, ctxt);
                        }
                        else 
                        if (typedNode.IfExists.HasValue == IfExistsPropMatcher.Specified)
                        {
                            MG_BS2 = MatchResult.SingleElementSequence(bs1);
                        }
                        else
                        {
                            
                            // Breaking out of the only outer loop ends the method with nothing
                            // yielded, because this mismatch is the same for every rez1.
                            break;
                        }
                        foreach (IMatchResult rez2 in MG_BS2)
                        {
                            bs1 = rez2;
                             if (typedNode.Value.HasValue && ValuePropMatcher.Specified)
                            {
                                // Value is matched from the binding chosen for IfExists.
                                MG_BS3 = ValuePropMatcher.Matcher.MultiMatchCompound(typedNode.Value.Value, bs1, ctxt);
                            }
                            else 
                            if (typedNode.Value.HasValue == ValuePropMatcher.Specified)
                            {
                                MG_BS3 = MatchResult.SingleElementSequence(bs1);
                            }
                            else
                            {
                                
                                // A Value presence mismatch ends the enumeration.
                                yield break;
                            }
                            foreach (IMatchResult rez3 in MG_BS3)
                            {
                                bs1 = rez3;
                                 if (typedNode.Cascade.HasValue && CascadePropMatcher.Specified)
                                {
                                    // Cascade closes the chain. Its bindings are the method's
                                    // output.
                                    MG_BS4 = CascadePropMatcher.Matcher.MultiMatchAtom(typedNode.Cascade.Value, bs1, ctxt);
                                }
                                else 
                                if (typedNode.Cascade.HasValue == CascadePropMatcher.Specified)
                                {
                                    MG_BS4 = MatchResult.SingleElementSequence(bs1);
                                }
                                else
                                {
                                    
                                    yield break;
                                }
                                foreach (IMatchResult rez4 in MG_BS4)
                                {
                                    bs1 = rez4;
                                    // Each binding that passed all four checks is yielded as soon
                                    // as it is found.
                                    yield return bs1;
                                   

                                }

                           }

                       }

                    }

                }

            }

            /// <summary>
            /// Produces (GPDropPartition _: ((@`_.Default` :P1)&amp;(@`_.IfExists`
            /// :P2)&amp;(@`_.Value` :P3)&amp;(@`_.Cascade` :P4))), where P1 to P4 are whatever the
            /// option matchers append.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("GPDropPartition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Default` :");
                this.DefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfExists` :");
                this.IfExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Cascade` :");
                this.CascadePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
        }
    

        /// <summary>
        /// Matches GPExchangePartition nodes. TableName is held as a plain IMatcher rather than an
        /// OptionMatcher, so it is matched on every node with no presence check. Default, Value and
        /// WithWithout follow the option rule.
        /// </summary>
        public class GPExchangePartitionMatcher : BaseTypeMatcher {

            private Zenletia.Common.Tools.Matching.OptionMatcher DefaultPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher WithWithoutPropMatcher;

            /// <summary>
            /// Stores the matchers in argument order. TableNamePropMatcher is called directly on
            /// typedNode.TableName, not through an option wrapper.
            /// </summary>
            public GPExchangePartitionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher DefaultPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WithWithoutPropMatcher)
            {
                this.DefaultPropMatcher = DefaultPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.WithWithoutPropMatcher = WithWithoutPropMatcher;
            }

            /// <summary>
            /// Checks properties in the order Default, Value, TableName, WithWithout, combining
            /// successes and returning the first failure.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                Zenletia.Common.AST.ICompound compound
            )
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs1;
                if (compound is GPExchangePartition)
                {
                    GPExchangePartition typedNode = (GPExchangePartition) compound;
                    bs1 = new MatchResult(true);
   

                    Zenletia.Common.Tools.Matching.IMatchResult rezultat0;
                    if (typedNode.Default.HasValue && DefaultPropMatcher.Specified)
                    {
                        rezultat0 = this.DefaultPropMatcher.Matcher.MatchAtom(typedNode.Default.Value);
                    }
                    else 
                    if (typedNode.Default.HasValue == DefaultPropMatcher.Specified)
                    {
                        rezultat0 = new MatchResult(true);
                    }
                    else
                    {
                        rezultat0 = MatchResult.Fail;
                    }
                    if (!rezultat0.Success)
                    {
                        return rezultat0;
                    }
                    else
                    {
                        bs1 = bs1.Combine(rezultat0);
                    }
                    if (typedNode.Value.HasValue && ValuePropMatcher.Specified)
                    {
                        // Value is a compound property unwrapped after the HasValue check.
                        rezultat0 = this.ValuePropMatcher.Matcher.MatchCompound(typedNode.Value.Value);
                    }
                    else 
                    if (typedNode.Value.HasValue == ValuePropMatcher.Specified)
                    {
                        rezultat0 = new MatchResult(true);
                    }
                    else
                    {
                        rezultat0 = MatchResult.Fail;
                    }
                    if (!rezultat0.Success)
                    {
                        return rezultat0;
                    }
                    else
                    {
                        bs1 = bs1.Combine(rezultat0);
                    }
                    // TableName is always matched, whatever any flag says. A failure here returns
                    // before WithWithout is checked.
                    rezultat0 = this.TableNamePropMatcher.MatchCompound(typedNode.TableName);
                    if (!rezultat0.Success)
                    {
                        return rezultat0;
                    }
                    else
                    {
                        bs1 = bs1.Combine(rezultat0);
                    }
                    if (typedNode.WithWithout.HasValue && WithWithoutPropMatcher.Specified)
                    {
                        // WithWithout is optional and compound, and it is checked last.
                        rezultat0 = this.WithWithoutPropMatcher.Matcher.MatchCompound(typedNode.WithWithout.Value);
                    }
                    else 
                    if (typedNode.WithWithout.HasValue == WithWithoutPropMatcher.Specified)
                    {
                        rezultat0 = new MatchResult(true);
                    }
                    else
                    {
                        rezultat0 = MatchResult.Fail;
                    }
                    if (!rezultat0.Success)
                    {
                        return rezultat0;
                    }
                    else
                    {
                        bs1 = bs1.Combine(rezultat0);
                    }

                }
                else
                {
                    // A node of another type fails immediately.
                    bs1 = MatchResult.Fail;
                }
                return bs1;
            }

            /// <summary>
            /// Enumerates bindings over Default, Value, TableName and WithWithout in that order.
            /// Each level starts from the previous level's binding, and every complete combination
            /// is yielded lazily.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound,
                Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt
            )
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs1 = currBs;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MG_BS1, MG_BS2, MG_BS3, MG_BS4;
                
                if (compound is GPExchangePartition)
                {

                    GPExchangePartition typedNode = (GPExchangePartition) compound;

                    if (typedNode.Default.HasValue && DefaultPropMatcher.Specified)
                    {
                        MG_BS1 = DefaultPropMatcher.Matcher.MultiMatchAtom(typedNode.Default.Value, bs1, ctxt);
                    }
                    else 
                    if (typedNode.Default.HasValue == DefaultPropMatcher.Specified)
                    {
                        MG_BS1 = MatchResult.SingleElementSequence(bs1);
                    }
                    else
                    {
            
                        // A Default presence mismatch: no results.
                        yield break;
                    }

                    foreach (IMatchResult rez1 in MG_BS1)
                    {
                        bs1 = rez1;
                         if (typedNode.Value.HasValue && ValuePropMatcher.Specified)
                        {
                            MG_BS2 = ValuePropMatcher.Matcher.MultiMatchCompound(typedNode.Value.Value, bs1, ctxt);
                        }
                        else 
                        if (typedNode.Value.HasValue == ValuePropMatcher.Specified)
                        {
                            MG_BS2 = MatchResult.SingleElementSequence(bs1);
                        }
                        else
                        {
                            
                            // Ends the method, because nothing follows the outer loop. This
                            // mismatch is the same for every Default binding.
                            break;
                        }
                        foreach (IMatchResult rez2 in MG_BS2)
                        {
                            bs1 = rez2;
                             // No option test here. TableName always contributes its own sequence,
                             // and if that sequence is empty, WithWithout is never reached for
                             // this branch.
                             MG_BS3 = TableNamePropMatcher.MultiMatchCompound(typedNode.TableName, bs1, ctxt);
                            foreach (IMatchResult rez3 in MG_BS3)
                            {
                                bs1 = rez3;
                                 if (typedNode.WithWithout.HasValue && WithWithoutPropMatcher.Specified)
                                {
                                    // WithWithout continues from the binding chosen for TableName.
                                    MG_BS4 = WithWithoutPropMatcher.Matcher.MultiMatchCompound(typedNode.WithWithout.Value, bs1, ctxt);
                                }
                                else 
                                if (typedNode.WithWithout.HasValue == WithWithoutPropMatcher.Specified)
                                {
                                    MG_BS4 = MatchResult.SingleElementSequence(bs1);
                                }
                                else
                                {
                                    
                                    // A presence mismatch on WithWithout ends the whole
                                    // enumeration.
                                    yield break;
                                }
                                foreach (IMatchResult rez4 in MG_BS4)
                                {
                                    bs1 = rez4;
                                    // This binding satisfied all four properties.
                                    yield return bs1;
                                   

                                }

                           }

                       }

                    }

                }

            }

            /// <summary>
            /// Produces (GPExchangePartition _: ((@`_.Default` :P1)&amp;(@`_.Value`
            /// :P2)&amp;(@`_.TableName` :P3)&amp;(@`_.WithWithout` :P4))). Here P3 comes from a
            /// plain matcher rather than an option matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("GPExchangePartition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Default` :");
                this.DefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                this.TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithWithout` :");
                this.WithWithoutPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
        }
    

        /// <summary>
        /// Matches GPRenamePartition nodes on three properties. Default and Value are optional,
        /// while NewName is required and always matched.
        /// </summary>
        public class GPRenamePartitionMatcher : BaseTypeMatcher {

            private Zenletia.Common.Tools.Matching.OptionMatcher DefaultPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher NewNamePropMatcher;

            /// <summary>
            /// Stores the matchers as given. NewNamePropMatcher is an IMatcher applied directly to
            /// typedNode.NewName.
            /// </summary>
            public GPRenamePartitionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher DefaultPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.IMatcher NewNamePropMatcher)
            {
                this.DefaultPropMatcher = DefaultPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
                this.NewNamePropMatcher = NewNamePropMatcher;
            }

            /// <summary>
            /// Checks Default, then Value, then NewName. Each success is combined into bs1, and the
            /// first failing result is returned unchanged.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                Zenletia.Common.AST.ICompound compound
            )
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs1;
                if (compound is GPRenamePartition)
                {
                    GPRenamePartition typedNode = (GPRenamePartition) compound;
                    bs1 = new MatchResult(true);
   

                    Zenletia.Common.Tools.Matching.IMatchResult rezultat0;
                    if (typedNode.Default.HasValue && DefaultPropMatcher.Specified)
                    {
                        // Default is an atom, matched only when the node has one and the matcher
                        // is specified.
                        rezultat0 = this.DefaultPropMatcher.Matcher.MatchAtom(typedNode.Default.Value);
                    }
                    else 
                    if (typedNode.Default.HasValue == DefaultPropMatcher.Specified)
                    {
                        rezultat0 = new MatchResult(true);
                    }
                    else
                    {
                        rezultat0 = MatchResult.Fail;
                    }
                    if (!rezultat0.Success)
                    {
                        return rezultat0;
                    }
                    else
                    {
                        bs1 = bs1.Combine(rezultat0);
                    }
                    if (typedNode.Value.HasValue && ValuePropMatcher.Specified)
                    {
                        // Value is matched as a compound once HasValue is confirmed.
                        rezultat0 = this.ValuePropMatcher.Matcher.MatchCompound(typedNode.Value.Value);
                    }
                    else 
                    if (typedNode.Value.HasValue == ValuePropMatcher.Specified)
                    {
                        rezultat0 = new MatchResult(true);
                    }
                    else
                    {
                        rezultat0 = MatchResult.Fail;
                    }
                    if (!rezultat0.Success)
                    {
                        return rezultat0;
                    }
                    else
                    {
                        bs1 = bs1.Combine(rezultat0);
                    }
                    // NewName has no presence check. Its matcher alone decides the last step.
                    rezultat0 = this.NewNamePropMatcher.MatchCompound(typedNode.NewName);
                    if (!rezultat0.Success)
                    {
                        return rezultat0;
                    }
                    else
                    {
                        bs1 = bs1.Combine(rezultat0);
                    }

                }
                else
                {
                    // A node of another type fails without any property being read.
                    bs1 = MatchResult.Fail;
                }
                return bs1;
            }

            /// <summary>
            /// Enumerates bindings over Default, Value and NewName in that order, yielding each
            /// binding that passes all three. NewName's matcher may produce several bindings for
            /// one Value binding.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound,
                Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt
            )
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs1 = currBs;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MG_BS1, MG_BS2, MG_BS3;
                
                if (compound is GPRenamePartition)
                {

                    GPRenamePartition typedNode = (GPRenamePartition) compound;

                    if (typedNode.Default.HasValue && DefaultPropMatcher.Specified)
                    {
                        MG_BS1 = DefaultPropMatcher.Matcher.MultiMatchAtom(typedNode.Default.Value, bs1, ctxt);
                    }
                    else 
                    if (typedNode.Default.HasValue == DefaultPropMatcher.Specified)
                    {
                        MG_BS1 = MatchResult.SingleElementSequence(bs1);
                    }
                    else
                    {
            
                        // A Default presence mismatch leaves nothing to enumerate.
                        yield break;
                    }

                    foreach (IMatchResult rez1 in MG_BS1)
                    {
                        bs1 = rez1;
                         if (typedNode.Value.HasValue && ValuePropMatcher.Specified)
                        {
                            MG_BS2 = ValuePropMatcher.Matcher.MultiMatchCompound(typedNode.Value.Value, bs1, ctxt);
                        }
                        else 
                        if (typedNode.Value.HasValue == ValuePropMatcher.Specified)
                        {
                            MG_BS2 = MatchResult.SingleElementSequence(bs1);
                        }
                        else
                        {
                            
                            // Ends the method with nothing yielded, because the Value mismatch
                            // does not depend on rez1.
                            break;
                        }
                        foreach (IMatchResult rez2 in MG_BS2)
                        {
                            bs1 = rez2;
                             // NewName is always matched from the binding chosen for Value.
                             MG_BS3 = NewNamePropMatcher.MultiMatchCompound(typedNode.NewName, bs1, ctxt);
                            foreach (IMatchResult rez3 in MG_BS3)
                            {
                                bs1 = rez3;
                                // Each binding from NewName is a complete match and is yielded
                                // immediately.
                                yield return bs1;
                               

                            }

                        }

                    }

                }

            }

            /// <summary>
            /// Produces (GPRenamePartition _: ((@`_.Default` :P1)&amp;(@`_.Value`
            /// :P2)&amp;(@`_.NewName` :P3))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("GPRenamePartition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Default` :");
                this.DefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NewName` :");
                this.NewNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
        }
    

        /// <summary>
        /// Matches GPSetSubpartition nodes through one required property, SubpartitionSpec, with no
        /// option handling.
        /// </summary>
        public class GPSetSubpartitionMatcher : BaseTypeMatcher {

            private Zenletia.Common.Tools.Matching.IMatcher SubpartitionSpecPropMatcher;

            /// <summary>
            /// The single matcher is stored as given and applied directly to
            /// typedNode.SubpartitionSpec.
            /// </summary>
            public GPSetSubpartitionMatcher(Zenletia.Common.Tools.Matching.IMatcher SubpartitionSpecPropMatcher)
            {
                this.SubpartitionSpecPropMatcher = SubpartitionSpecPropMatcher;
            }

            /// <summary>
            /// The outcome is the node type test plus this one property. A failing SubpartitionSpec
            /// result is returned as it is.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                Zenletia.Common.AST.ICompound compound
            )
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs1;
                if (compound is GPSetSubpartition)
                {
                    GPSetSubpartition typedNode = (GPSetSubpartition) compound;
                    bs1 = new MatchResult(true);
   

                    Zenletia.Common.Tools.Matching.IMatchResult rezultat0;
                    // No HasValue check: SubpartitionSpec is read directly from the node.
                    rezultat0 = this.SubpartitionSpecPropMatcher.MatchCompound(typedNode.SubpartitionSpec);
                    if (!rezultat0.Success)
                    {
                        return rezultat0;
                    }
                    else
                    {
                        bs1 = bs1.Combine(rezultat0);
                    }

                }
                else
                {
                    // A node of another type fails.
                    bs1 = MatchResult.Fail;
                }
                return bs1;
            }

            /// <summary>
            /// Yields exactly the bindings the SubpartitionSpec matcher produces from the caller's
            /// state. A node of another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound,
                Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt
            )
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs1 = currBs;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MG_BS1;
                
                if (compound is GPSetSubpartition)
                {

                    GPSetSubpartition typedNode = (GPSetSubpartition) compound;

                    // Every binding from this sequence is forwarded unchanged.
                    MG_BS1 = SubpartitionSpecPropMatcher.MultiMatchCompound(typedNode.SubpartitionSpec, bs1, ctxt);
                    foreach (IMatchResult rez1 in MG_BS1)
                    {
                        bs1 = rez1;
                        yield return bs1;
                       

                    }

                }

            }

            /// <summary>
            /// Produces (GPSetSubpartition _: ((@`_.SubpartitionSpec` :P1))), where P1 is the child
            /// matcher's text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("GPSetSubpartition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SubpartitionSpec` :");
                this.SubpartitionSpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
        }
    

        public partial class GPSplitDefaultPartitionMatcher : BaseTypeMatcher {

            /// <summary>
            /// The matchers for At, Start, End and IntoPartition are all OptionMatchers, the type
            /// this file uses for properties that may be absent.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher AtPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher StartPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher EndPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher IntoPartitionPropMatcher;

            /// <summary>
            /// Stores the four option matchers in argument order without validating any of them.
            /// </summary>
            public GPSplitDefaultPartitionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher AtPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher StartPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EndPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IntoPartitionPropMatcher)
            {
                this.AtPropMatcher = AtPropMatcher;
                this.StartPropMatcher = StartPropMatcher;
                this.EndPropMatcher = EndPropMatcher;
                this.IntoPartitionPropMatcher = IntoPartitionPropMatcher;
            }
        }
    }
}
