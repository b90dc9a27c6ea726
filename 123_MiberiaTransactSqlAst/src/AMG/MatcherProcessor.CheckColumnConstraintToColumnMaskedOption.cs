/*
 * Matches T-SQL column-definition syntax nodes (check constraints, encrypted options, column
 * indexes and masked options) against patterns built from one sub-matcher per node property. Each
 * matcher first checks the node's runtime type, then tests the properties in a fixed order,
 * feeding each property value to its sub-matcher. Optional properties, held by OptionMatcher, need
 * the node and the pattern to agree on presence before any sub-matcher runs. Match stops at the
 * first failing property and otherwise combines the successes. MultiMatchCompound lazily yields
 * every binding set by threading bindings from one property into the next through nested loops.
 * GenerateMatchinePattern writes the pattern back out as text.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Dynamic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Text;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast.AMG {
	public abstract partial class MatcherProcessor :BaseMatcherProcessor {
        public partial class TSqlCheckColumnConstraintMatcher : BaseTypeMatcher {
            /// <summary>
            /// Tests NameDefinition, NotForReplication and Body in that order. On the first failure
            /// it returns that property's own result rather than MatchResult.Fail, so the caller
            /// sees the sub-matcher's failure. When all three pass, their results are folded
            /// together with Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TSqlCheckColumnConstraint) {
                    var transformedAst = (TSqlCheckColumnConstraint)compound;
                    // Seeding with a successful result means that three passing properties give
                    // the seed combined with each property's result in order.
                    IMatchResult result = new MatchResult(true);
                
                    IMatchResult propMatchResult;
                    // Presence rule: if the node has a value and the pattern specifies one, the
                    // unwrapped value goes to the sub-matcher. If both are absent, the property
                    // succeeds with no new bindings. If only one side has it, the property fails.
                    // Example: a constraint without a name, checked against a pattern that
                    // specifies a name, fails here, and Body is never examined.
                    if (transformedAst.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified ) {
                        propMatchResult = NameDefinitionPropMatcher.Matcher.MatchCompound(transformedAst.NameDefinition.Value);
                    } else if ( !transformedAst.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified ) {
                        propMatchResult = new MatchResult(true);
                    } else {
                        propMatchResult = MatchResult.Fail;
                    }
                    // Returning early skips every later property, so the order of these blocks
                    // decides which sub-matchers run at all on a failing node.
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);

                    // NotForReplication is tested only after NameDefinition has passed, using the
                    // same presence rule.
                    if ( transformedAst.NotForReplication.HasValue && NotForReplicationPropMatcher.Specified ) {
                        propMatchResult = NotForReplicationPropMatcher.Matcher.MatchCompound(transformedAst.NotForReplication.Value);
                    } else if ( !transformedAst.NotForReplication.HasValue && !NotForReplicationPropMatcher.Specified ) {
                        propMatchResult = new MatchResult(true);
                    } else {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);

                    // Body is the last property, so passing it here means the whole node has
                    // matched.
                    if ( transformedAst.Body.HasValue && BodyPropMatcher.Specified ) {
                        propMatchResult = BodyPropMatcher.Matcher.MatchCompound(transformedAst.Body.Value);
                    } else if ( !transformedAst.Body.HasValue && !BodyPropMatcher.Specified ) {
                        propMatchResult = new MatchResult(true);
                    } else {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);
                    return result;
                } else {
                    // A node of any other type fails at once, without touching any property
                    // matcher.
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Produces every consistent binding set lazily. Each property's matcher gets the
            /// bindings produced by the previous property, so the nested loops form a chained
            /// cross-product. Example: if NameDefinition yields 2 binding sets, NotForReplication
            /// is absent on both sides (1 each) and Body yields 3 for each input, the caller
            /// receives 6 results. A node of the wrong type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentBindings = currBs; // To propagate multiple matching over all the props we need a local variable that will be used to accumulate.

                if (compound is TSqlCheckColumnConstraint) {
                    var transformedAst = (TSqlCheckColumnConstraint)compound;
                    // One variable serves all three properties, and each nesting level assigns the
                    // next property's sequence to it.
                    IEnumerable<IMatchResult> propMatchEnumerable;

                    // Same presence rule as Match, but a success here is a sequence. When both
                    // sides are absent, the incoming bindings pass through unchanged as a single
                    // element.
                    if (transformedAst.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified ) {
                        propMatchEnumerable = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(transformedAst.NameDefinition.Value, currentBindings, ctxt);
                    } else if ( !transformedAst.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified ) {
                        propMatchEnumerable = MatchResult.SingleElementSequence(currentBindings);
                    }
                    else{
                        // A presence mismatch ends the whole enumeration with no results, which
                        // mirrors Match returning Fail.
                        yield break;
                    }

                    // foreach takes its enumerator before the body runs, so reassigning
                    // propMatchEnumerable further in does not disturb this outer loop.
                    foreach (var item in propMatchEnumerable)
                    {
                        // Each outer item resets currentBindings, so bindings built in one inner
                        // branch never leak into the next branch.
                        currentBindings = item;

                        if ( transformedAst.NotForReplication.HasValue && NotForReplicationPropMatcher.Specified ) {
                            propMatchEnumerable = NotForReplicationPropMatcher.Matcher.MultiMatchCompound(transformedAst.NotForReplication.Value, currentBindings, ctxt);
                        } else if ( !transformedAst.NotForReplication.HasValue && !NotForReplicationPropMatcher.Specified ) {
                            propMatchEnumerable = MatchResult.SingleElementSequence(currentBindings);
                        }
                        else{
                            // Presence depends only on the node and the matcher, never on the
                            // bindings. A mismatch therefore shows up on the first outer item,
                            // before anything has been yielded, and the result is empty.
                            yield break;
                        }

                        foreach (var item1 in propMatchEnumerable)
                        {
                            currentBindings = item1;

                            // Body is matched against bindings that already carry whatever
                            // NameDefinition and NotForReplication bound.
                            if ( transformedAst.Body.HasValue && BodyPropMatcher.Specified ) {
                                propMatchEnumerable = BodyPropMatcher.Matcher.MultiMatchCompound(transformedAst.Body.Value, currentBindings, ctxt);
                            } else if ( !transformedAst.Body.HasValue && !BodyPropMatcher.Specified ) {
                                propMatchEnumerable = MatchResult.SingleElementSequence(currentBindings);
                            }
                            else{
                                yield break;
                            }

                            foreach (var item2 in propMatchEnumerable)
                            {
                                currentBindings = item2;

                                // Each yielded value holds the bindings from all three properties
                                // of one branch of the cross-product.
                                yield return currentBindings;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the pattern text for this matcher. Each property appears as a clause whose
            /// body is written by that property's matcher, so nested matchers expand in place. The
            /// output takes the form "(TSqlCheckColumnConstraint _: ((@`_.NameDefinition`
            /// :N)&amp;(@`_.NotForReplication` :R)&amp;(@`_.Body` :B)))", where N, R and B are the
            /// sub-matchers' own text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");	/* DEFAULT PATTERN GENERATION */
                builder.Append("TSqlCheckColumnConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameDefinition` :");
                // Hands the same builder to the property matcher so that its pattern lands inside
                // this clause's parentheses.
                NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property clauses in the same order that Match tests them.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NotForReplication` :");
                NotForReplicationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property group opened with ": (", then the outer parenthesis opened
                // at the start.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TSqlColumnEncryptedOption nodes on three properties, each held as a plain
        /// IMatcher. No presence check is made, so every property value always reaches its matcher.
        /// </summary>
        public class TSqlColumnEncryptedOptionMatcher : BaseTypeMatcher {
            IMatcher ColumnEqualsPropMatcher;
            IMatcher EncryptionEqualsPropMatcher;
            IMatcher AlgorithmEqualsPropMatcher;
            /// <summary>
            /// The three matchers are used unconditionally by Match, MultiMatchCompound and
            /// GenerateMatchinePattern, so callers must supply all three.
            /// </summary>
            public TSqlColumnEncryptedOptionMatcher(IMatcher ColumnEqualsPropMatcher, IMatcher EncryptionEqualsPropMatcher, IMatcher AlgorithmEqualsPropMatcher) {
                this.ColumnEqualsPropMatcher = ColumnEqualsPropMatcher;
                this.EncryptionEqualsPropMatcher = EncryptionEqualsPropMatcher;
                this.AlgorithmEqualsPropMatcher = AlgorithmEqualsPropMatcher;
            }
            /// <summary>
            /// Tests ColumnEquals, EncryptionEquals and AlgorithmEquals in order, returning the
            /// first failing result unchanged. Otherwise the three successes are combined onto a
            /// successful seed.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TSqlColumnEncryptedOption) {
                    var transformedAst = (TSqlColumnEncryptedOption)compound;
                    IMatchResult result = new MatchResult(true);
                
                    IMatchResult propMatchResult;
                    // The property is passed straight to MatchCompound, whatever value the node
                    // holds, because no HasValue wrapper is involved.
                    propMatchResult = ColumnEqualsPropMatcher.MatchCompound(transformedAst.ColumnEquals);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);

                    propMatchResult = EncryptionEqualsPropMatcher.MatchCompound(transformedAst.EncryptionEquals);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);

                    propMatchResult = AlgorithmEqualsPropMatcher.MatchCompound(transformedAst.AlgorithmEquals);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);
                    return result;
                } else {
                    // A node of any other type fails without any sub-matcher being consulted.
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Every property is required here, so no presence check can end the enumeration early.
            /// The sequence is empty only when some sub-matcher yields nothing for the bindings it
            /// receives.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentBindings = currBs; // To propagate multiple matching over all the props we need a local variable that will be used to accumulate.

                if (compound is TSqlColumnEncryptedOption) {
                    var transformedAst = (TSqlColumnEncryptedOption)compound;
                    IEnumerable<IMatchResult> propMatchEnumerable;

                    // ColumnEquals starts from the caller's bindings. Each result it yields
                    // becomes the starting point for EncryptionEquals.
                    propMatchEnumerable = ColumnEqualsPropMatcher.MultiMatchCompound(transformedAst.ColumnEquals, currentBindings, ctxt);

                    foreach (var item in propMatchEnumerable)
                    {
                        currentBindings = item;

                        // Runs once for each ColumnEquals result. The new sequence replaces the
                        // variable, but the outer foreach keeps its own enumerator.
                        propMatchEnumerable = EncryptionEqualsPropMatcher.MultiMatchCompound(transformedAst.EncryptionEquals, currentBindings, ctxt);

                        foreach (var item1 in propMatchEnumerable)
                        {
                            currentBindings = item1;

                            // AlgorithmEquals sees bindings from both earlier properties. Example:
                            // 1 ColumnEquals result times 2 EncryptionEquals results times 1
                            // AlgorithmEquals result gives 2 yielded binding sets.
                            propMatchEnumerable = AlgorithmEqualsPropMatcher.MultiMatchCompound(transformedAst.AlgorithmEquals, currentBindings, ctxt);

                            foreach (var item2 in propMatchEnumerable)
                            {
                                currentBindings = item2;

                                yield return currentBindings;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(TSqlColumnEncryptedOption _: ((@`_.ColumnEquals`
            /// :X)&amp;(@`_.EncryptionEquals` :Y)&amp;(@`_.AlgorithmEquals` :Z)))", where X, Y and
            /// Z are written by the property matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");	/* DEFAULT PATTERN GENERATION */
                builder.Append("TSqlColumnEncryptedOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnEquals` :");
                ColumnEqualsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EncryptionEquals` :");
                EncryptionEqualsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AlgorithmEquals` :");
                AlgorithmEqualsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TSqlColumnIndex nodes. IndexName is required and checked through a plain
        /// IMatcher. Keyword, WithIndex, Value and FileStreamNode are optional, and each needs the
        /// presence on the node to agree with its OptionMatcher's Specified flag.
        /// </summary>
        public class TSqlColumnIndexMatcher : BaseTypeMatcher {
            IMatcher IndexNamePropMatcher;
            OptionMatcher KeywordPropMatcher;
            OptionMatcher WithIndexPropMatcher;
            OptionMatcher ValuePropMatcher;
            OptionMatcher FileStreamNodePropMatcher;
            /// <summary>
            /// Constructor arguments map one to one onto the fields. The OptionMatcher arguments
            /// carry both whether the property is expected and the matcher to use when it is.
            /// </summary>
            public TSqlColumnIndexMatcher(IMatcher IndexNamePropMatcher, OptionMatcher KeywordPropMatcher, OptionMatcher WithIndexPropMatcher, OptionMatcher ValuePropMatcher, OptionMatcher FileStreamNodePropMatcher) {
                this.IndexNamePropMatcher = IndexNamePropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.WithIndexPropMatcher = WithIndexPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
                this.FileStreamNodePropMatcher = FileStreamNodePropMatcher;
            }
            /// <summary>
            /// IndexName is tested first and unconditionally, then the four optional properties
            /// follow in declaration order. The first failing result is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TSqlColumnIndex) {
                    var transformedAst = (TSqlColumnIndex)compound;
                    IMatchResult result = new MatchResult(true);
                
                    IMatchResult propMatchResult;
                    propMatchResult = IndexNamePropMatcher.MatchCompound(transformedAst.IndexName);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);

                    // Example: if the index has no Keyword but the pattern specifies one, this
                    // yields Fail and WithIndex, Value and FileStreamNode are never tested.
                    if ( transformedAst.Keyword.HasValue && KeywordPropMatcher.Specified ) {
                        propMatchResult = KeywordPropMatcher.Matcher.MatchCompound(transformedAst.Keyword.Value);
                    } else if ( !transformedAst.Keyword.HasValue && !KeywordPropMatcher.Specified ) {
                        propMatchResult = new MatchResult(true);
                    } else {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);

                    if ( transformedAst.WithIndex.HasValue && WithIndexPropMatcher.Specified ) {
                        propMatchResult = WithIndexPropMatcher.Matcher.MatchCompound(transformedAst.WithIndex.Value);
                    } else if ( !transformedAst.WithIndex.HasValue && !WithIndexPropMatcher.Specified ) {
                        propMatchResult = new MatchResult(true);
                    } else {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);

                    if ( transformedAst.Value.HasValue && ValuePropMatcher.Specified ) {
                        propMatchResult = ValuePropMatcher.Matcher.MatchCompound(transformedAst.Value.Value);
                    } else if ( !transformedAst.Value.HasValue && !ValuePropMatcher.Specified ) {
                        propMatchResult = new MatchResult(true);
                    } else {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);

                    // FileStreamNode is the last property, so reaching the combine below means
                    // every one of the five matched.
                    if ( transformedAst.FileStreamNode.HasValue && FileStreamNodePropMatcher.Specified ) {
                        propMatchResult = FileStreamNodePropMatcher.Matcher.MatchCompound(transformedAst.FileStreamNode.Value);
                    } else if ( !transformedAst.FileStreamNode.HasValue && !FileStreamNodePropMatcher.Specified ) {
                        propMatchResult = new MatchResult(true);
                    } else {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);
                    return result;
                } else {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Five nested loops chain the bindings through IndexName, Keyword, WithIndex, Value
            /// and FileStreamNode. The number of results is the product of what each level yields
            /// for its input.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentBindings = currBs; // To propagate multiple matching over all the props we need a local variable that will be used to accumulate.

                if (compound is TSqlColumnIndex) {
                    var transformedAst = (TSqlColumnIndex)compound;
                    IEnumerable<IMatchResult> propMatchEnumerable;

                    // The required IndexName has no presence check, so its sequence always drives
                    // the outermost loop.
                    propMatchEnumerable = IndexNamePropMatcher.MultiMatchCompound(transformedAst.IndexName, currentBindings, ctxt);

                    foreach (var item in propMatchEnumerable)
                    {
                        currentBindings = item;

                        if ( transformedAst.Keyword.HasValue && KeywordPropMatcher.Specified ) {
                            propMatchEnumerable = KeywordPropMatcher.Matcher.MultiMatchCompound(transformedAst.Keyword.Value, currentBindings, ctxt);
                        } else if ( !transformedAst.Keyword.HasValue && !KeywordPropMatcher.Specified ) {
                            propMatchEnumerable = MatchResult.SingleElementSequence(currentBindings);
                        }
                        else{
                            // Presence mismatches do not depend on bindings, so any mismatch is
                            // hit on the first pass through the enclosing loops, and the
                            // enumeration ends before anything has been yielded.
                            yield break;
                        }

                        foreach (var item1 in propMatchEnumerable)
                        {
                            currentBindings = item1;

                            if ( transformedAst.WithIndex.HasValue && WithIndexPropMatcher.Specified ) {
                                propMatchEnumerable = WithIndexPropMatcher.Matcher.MultiMatchCompound(transformedAst.WithIndex.Value, currentBindings, ctxt);
                            } else if ( !transformedAst.WithIndex.HasValue && !WithIndexPropMatcher.Specified ) {
                                propMatchEnumerable = MatchResult.SingleElementSequence(currentBindings);
                            }
                            else{
                                yield break;
                            }

                            foreach (var item2 in propMatchEnumerable)
                            {
                                currentBindings = item2;

                                if ( transformedAst.Value.HasValue && ValuePropMatcher.Specified ) {
                                    propMatchEnumerable = ValuePropMatcher.Matcher.MultiMatchCompound(transformedAst.Value.Value, currentBindings, ctxt);
                                } else if ( !transformedAst.Value.HasValue && !ValuePropMatcher.Specified ) {
                                    // When Value is absent on both sides, the current bindings
                                    // pass through unchanged as a one-element sequence.
                                    propMatchEnumerable = MatchResult.SingleElementSequence(currentBindings);
                                }
                                else{
                                    yield break;
                                }

                                foreach (var item3 in propMatchEnumerable)
                                {
                                    currentBindings = item3;

                                    if ( transformedAst.FileStreamNode.HasValue && FileStreamNodePropMatcher.Specified ) {
                                        propMatchEnumerable = FileStreamNodePropMatcher.Matcher.MultiMatchCompound(transformedAst.FileStreamNode.Value, currentBindings, ctxt);
                                    } else if ( !transformedAst.FileStreamNode.HasValue && !FileStreamNodePropMatcher.Specified ) {
                                        propMatchEnumerable = MatchResult.SingleElementSequence(currentBindings);
                                    }
                                    else{
                                        yield break;
                                    }

                                    foreach (var item4 in propMatchEnumerable)
                                    {
                                        currentBindings = item4;

                                        // Yielded only once all five properties have matched
                                        // within this branch.
                                        yield return currentBindings;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes five "&amp;"-joined clauses, IndexName through FileStreamNode, inside
            /// "(TSqlColumnIndex _: ( ... ))". Optional properties delegate their text to their
            /// OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");	/* DEFAULT PATTERN GENERATION */
                builder.Append("TSqlColumnIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IndexName` :");
                IndexNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithIndex` :");
                WithIndexPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FileStreamNode` :");
                FileStreamNodePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class TSqlColumnMaskedOptionMatcher : BaseTypeMatcher {
            /// <summary>
            /// All six properties are optional, so each is held as an OptionMatcher whose Specified
            /// flag says whether the pattern expects the property to be present.
            /// </summary>
            OptionMatcher WithPropMatcher;
            OptionMatcher LparPropMatcher;
            OptionMatcher FunctionPropMatcher;
            OptionMatcher EqualPropMatcher;
            OptionMatcher MaskFunctionPropMatcher;
            OptionMatcher RparPropMatcher;
            /// <summary>
            /// The argument order With, Lpar, Function, Equal, MaskFunction, Rpar matches the order
            /// in which Match tests the properties.
            /// </summary>
            public TSqlColumnMaskedOptionMatcher(OptionMatcher WithPropMatcher, OptionMatcher LparPropMatcher, OptionMatcher FunctionPropMatcher, OptionMatcher EqualPropMatcher, OptionMatcher MaskFunctionPropMatcher, OptionMatcher RparPropMatcher) {
                this.WithPropMatcher = WithPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.FunctionPropMatcher = FunctionPropMatcher;
                this.EqualPropMatcher = EqualPropMatcher;
                this.MaskFunctionPropMatcher = MaskFunctionPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            /// <summary>
            /// Five of the properties go through MatchAtom, while MaskFunction goes through
            /// MatchCompound. All six follow the same presence rule and stop at the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TSqlColumnMaskedOption) {
                    var transformedAst = (TSqlColumnMaskedOption)compound;
                    IMatchResult result = new MatchResult(true);
                
                    IMatchResult propMatchResult;
                    if ( transformedAst.With.HasValue && WithPropMatcher.Specified ) {
                        // If the node has With and the pattern specifies it, the unwrapped value
                        // goes to MatchAtom rather than MatchCompound.
                        propMatchResult = WithPropMatcher.Matcher.MatchAtom(transformedAst.With.Value);
                    } else if ( !transformedAst.With.HasValue && !WithPropMatcher.Specified ) {
                        propMatchResult = new MatchResult(true);
                    } else {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);

                    if ( transformedAst.Lpar.HasValue && LparPropMatcher.Specified ) {
                        propMatchResult = LparPropMatcher.Matcher.MatchAtom(transformedAst.Lpar.Value);
                    } else if ( !transformedAst.Lpar.HasValue && !LparPropMatcher.Specified ) {
                        propMatchResult = new MatchResult(true);
                    } else {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);

                    if ( transformedAst.Function.HasValue && FunctionPropMatcher.Specified ) {
                        propMatchResult = FunctionPropMatcher.Matcher.MatchAtom(transformedAst.Function.Value);
                    } else if ( !transformedAst.Function.HasValue && !FunctionPropMatcher.Specified ) {
                        propMatchResult = new MatchResult(true);
                    } else {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);

                    if ( transformedAst.Equal.HasValue && EqualPropMatcher.Specified ) {
                        propMatchResult = EqualPropMatcher.Matcher.MatchAtom(transformedAst.Equal.Value);
                    } else if ( !transformedAst.Equal.HasValue && !EqualPropMatcher.Specified ) {
                        propMatchResult = new MatchResult(true);
                    } else {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);

                    if ( transformedAst.MaskFunction.HasValue && MaskFunctionPropMatcher.Specified ) {
                        // MaskFunction is the only property here matched with MatchCompound, so
                        // its sub-matcher can inspect the property's own structure.
                        propMatchResult = MaskFunctionPropMatcher.Matcher.MatchCompound(transformedAst.MaskFunction.Value);
                    } else if ( !transformedAst.MaskFunction.HasValue && !MaskFunctionPropMatcher.Specified ) {
                        propMatchResult = new MatchResult(true);
                    } else {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);

                    if ( transformedAst.Rpar.HasValue && RparPropMatcher.Specified ) {
                        propMatchResult = RparPropMatcher.Matcher.MatchAtom(transformedAst.Rpar.Value);
                    } else if ( !transformedAst.Rpar.HasValue && !RparPropMatcher.Specified ) {
                        propMatchResult = new MatchResult(true);
                    } else {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    result = result.Combine(propMatchResult);
                    // Reached only when all six presence checks agreed and every specified
                    // sub-matcher succeeded.
                    return result;
                } else {
                    // Any node that is not a TSqlColumnMaskedOption fails before any property is
                    // read.
                    return MatchResult.Fail;
                }
            }
        }
	}
}
