/*
 * Matches syntax-tree nodes for type definitions (index-by clauses, collection, record, ref cursor
 * and subtype definitions, and record fields) against patterns built from one child matcher per
 * node property. Each Match checks the node's runtime type, then runs the property matchers in a
 * fixed order, returning the first failing result or the combination of all successes.
 * MultiMatchCompound instead lazily enumerates every way a node can match, feeding each binding
 * produced by one property matcher into the next, so later properties build on earlier bindings.
 * An optional property succeeds only when the node's value and the pattern agree on presence.
 * GenerateMatchinePattern renders the same structure as text.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST; using Zenletia.Common.Tools.Matching;
    /// <summary>
    /// Provides matchers for all nodes from the associated metamodel 
    /// </summary>
    public abstract partial class MatcherProcessor
        : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        /// <summary>
        /// The 'matcher' for the metamodel node 'OraPlAssociateArrayIndexByClause'. Matches instances based on specified values constrained by the 'type' declarations
        /// </summary>
        public partial class OraPlAssociateArrayIndexByClauseMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// Provides partial enumeration results for the supplied node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // curBs holds the bindings accumulated so far by the caller; it is handed to the
                // DataType matcher, which yields the bindings that result from matching the data
                // type on top of it.
                IMatchResult curBs = currBs;
                // Any other node type, including null, produces an empty sequence, which is how
                // this enumerating form reports that the node does not match.
                if (compound is OraPlAssociateArrayIndexByClause)
                {
                    // The cast cannot fail because of the type test just above.
                    OraPlAssociateArrayIndexByClause typedCompound = (OraPlAssociateArrayIndexByClause)compound;
                    // Every binding from the DataType matcher is passed straight through, so the
                    // number of results equals the number of ways the data type matches; zero ways
                    // means no results. The method is an iterator, so nothing runs until the
                    // caller starts enumerating.
                    foreach (var bs in this.@DataTypePropMatcher.MultiMatchCompound(typedCompound.@DataType, curBs, ctxt)) { curBs = bs; yield return curBs; }
                }
            }
            /// <summary>
            /// Writes a string representation the pattern matched by the current and child matcher instances.
            /// </summary>
            /// <param name="builder">Used to accumulate the string representation.</param>
            /// <remarks>This is not generally used beyond diagnostics.</remarks>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Output has the shape (OraPlAssociateArrayIndexByClause _: ((@`_.DataType` :X)))
                // where X is whatever the DataType matcher writes.
                builder.Append("(");
                builder.Append("OraPlAssociateArrayIndexByClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                // The child matcher appends into the same builder, so nested matchers build one
                // nested string in a single pass.
                @DataTypePropMatcher.GenerateMatchinePattern(builder);
                // The three closing parentheses here and below balance, innermost first, the three
                // groups opened above.
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// The 'matcher' for the metamodel node 'OraPlCollectionTypeDefinition'. Matches instances based on specified values constrained by the 'type' declarations
        /// </summary>
        public class OraPlCollectionTypeDefinitionMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// TypeName and DefinitionValue are required properties: their node values are always
            /// handed to these matchers, with no presence check.
            /// </summary>
            private IMatcher@TypeNamePropMatcher;
            private IMatcher@DefinitionValuePropMatcher;
            /// <summary>
            /// Wraps an optional child matcher. Specified says whether the pattern constrains
            /// IndexByClause at all; Matcher is consulted only when Specified is true and the node
            /// also has a value.
            /// </summary>
            private OptionMatcher@IndexByClausePropMatcher;

            /// <summary>
            /// The matchers are stored as given; TypeName, DefinitionValue, IndexByClause is also
            /// the order in which both matching methods test the properties.
            /// </summary>
            public OraPlCollectionTypeDefinitionMatcher(IMatcher@TypeNamePropMatcher, IMatcher@DefinitionValuePropMatcher, OptionMatcher@IndexByClausePropMatcher)
            {
                this.@TypeNamePropMatcher = @TypeNamePropMatcher;
                this.@DefinitionValuePropMatcher = @DefinitionValuePropMatcher;
                this.@IndexByClausePropMatcher = @IndexByClausePropMatcher;
            }

            /// <summary>
            /// Determines if the supplied node matches the pattern associated with the current and 'children' matchers.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Single-answer form: returns one result for the whole node rather than every
                // possible binding.
                if (compound is OraPlCollectionTypeDefinition)
                {
                    IMatchResult matchResult;
                    OraPlCollectionTypeDefinition typedCompound = (OraPlCollectionTypeDefinition)compound;
                    // Starts from a success so that each property's result can be folded in with
                    // Combine in turn.
                    result = new MatchResult(true);
                    matchResult = this.@TypeNamePropMatcher.MatchCompound(typedCompound.@TypeName);
                    // The child's own failing result is returned, not MatchResult.Fail, so
                    // whatever the child reports about the failure reaches the caller;
                    // DefinitionValue and IndexByClause are then never examined.
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    // Reached only when TypeName succeeded; the running result now carries its
                    // contribution.
                    result = result.Combine(matchResult);
                    matchResult = this.@DefinitionValuePropMatcher.MatchCompound(typedCompound.@DefinitionValue);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    result = result.Combine(matchResult);
                    // Optional-property rule: present on the node and specified in the pattern
                    // delegates to the wrapped matcher; absent and unspecified succeeds; any other
                    // mix fails. Example: a pattern that leaves IndexByClause unspecified fails
                    // against a node whose IndexByClause has a value, even if TypeName and
                    // DefinitionValue matched, so an unspecified optional means "must be absent"
                    // rather than "anything".
                    if ((typedCompound.@IndexByClause).HasValue && this.@IndexByClausePropMatcher.Specified)
                    {
                        matchResult = this.@IndexByClausePropMatcher.Matcher.MatchCompound(typedCompound.@IndexByClause.Value);
                    }
                    else if (!(typedCompound.@IndexByClause).HasValue && !this.@IndexByClausePropMatcher.Specified)
                    {
                        // Absent on both sides is a success without calling any matcher.
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        // A presence mismatch in either direction fails without consulting the
                        // wrapped matcher.
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    result = result.Combine(matchResult);
                }
                else
                {
                    // A node of another type, or null, fails before any property matcher is
                    // called.
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Provides partial enumeration results for the supplied node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curBs = currBs;
                // A node of the wrong type, or null, yields nothing at all.
                if (compound is OraPlCollectionTypeDefinition)
                {
                    OraPlCollectionTypeDefinition typedCompound = (OraPlCollectionTypeDefinition)compound;
                    // The nested loops form a depth-first cross product: each TypeName binding
                    // seeds a DefinitionValue enumeration, and each of those seeds the
                    // IndexByClause step. If TypeName matches 2 ways and DefinitionValue 3 ways on
                    // each, up to 6 bindings reach the innermost step.
                    foreach (var bs in this.@TypeNamePropMatcher.MultiMatchCompound(typedCompound.@TypeName, curBs, ctxt))
                    {
                        curBs = bs;
                        foreach (var bs1 in this.@DefinitionValuePropMatcher.MultiMatchCompound(typedCompound.@DefinitionValue, curBs, ctxt))
                        {
                            curBs = bs1;
                            // The sequence for the optional property is chosen on each pass,
                            // because the step may delegate, pass the binding through, or stop.
                            IEnumerable<IMatchResult> bss;
                            if ((typedCompound.@IndexByClause).HasValue && this.@IndexByClausePropMatcher.Specified)
                            {
                                bss = this.@IndexByClausePropMatcher.Matcher.MultiMatchCompound(typedCompound.@IndexByClause.Value, curBs, ctxt);
                            }
                            else if (!(typedCompound.@IndexByClause).HasValue && !this.@IndexByClausePropMatcher.Specified)
                            {
                                // Absent on both sides passes the current binding through
                                // unchanged as a one-element sequence, so the loop below works the
                                // same as in the delegating case.
                                bss = MatchResult.SingleElementSequence(curBs);
                            }
                            else
                            {
                                // yield break ends the whole enumeration, not just this pass. The
                                // presence test depends only on the node and the pattern, never on
                                // the bindings, so it gives the same answer on every pass and
                                // fires before anything has been yielded; the result is an empty
                                // sequence.
                                yield break;
                            }
                            // Each binding that survives all three properties is yielded as one
                            // complete match of this node.
                            foreach (var bs2 in bss)
                            {
                                curBs = bs2;
                                yield return curBs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes a string representation the pattern matched by the current and child matcher instances.
            /// </summary>
            /// <param name="builder">Used to accumulate the string representation.</param>
            /// <remarks>This is not generally used beyond diagnostics.</remarks>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Properties are joined with & inside the outer group, for example
                // (OraPlCollectionTypeDefinition _: ((@`_.TypeName` :A)&(@`_.DefinitionValue`
                // :B)&(@`_.IndexByClause` :C))) with A, B and C written by the child matchers.
                builder.Append("(");
                builder.Append("OraPlCollectionTypeDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TypeName` :");
                @TypeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DefinitionValue` :");
                @DefinitionValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexByClause` :");
                // The optional wrapper is asked to write itself whether or not Specified is set,
                // so what appears here for an unspecified property is up to the wrapper.
                @IndexByClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// The 'matcher' for the metamodel node 'OraPlFieldDefinition'. Matches instances based on specified values constrained by the 'type' declarations
        /// </summary>
        public class OraPlFieldDefinitionMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// Field and DataType are required properties, always handed to their matchers.
            /// </summary>
            private IMatcher@FieldPropMatcher;
            private IMatcher@DataTypePropMatcher;
            /// <summary>
            /// NotNull and DefaultExpression are optional; each wrapper's Specified flag decides
            /// whether the node must have that value or must lack it.
            /// </summary>
            private OptionMatcher@NotNullPropMatcher;
            private OptionMatcher@DefaultExpressionPropMatcher;
            /// <summary>
            /// The argument order here is the order in which Match and MultiMatchCompound test the
            /// four properties.
            /// </summary>
            public OraPlFieldDefinitionMatcher(IMatcher@FieldPropMatcher, IMatcher@DataTypePropMatcher, OptionMatcher@NotNullPropMatcher, OptionMatcher@DefaultExpressionPropMatcher)
            {
                this.@FieldPropMatcher = @FieldPropMatcher;
                this.@DataTypePropMatcher = @DataTypePropMatcher;
                this.@NotNullPropMatcher = @NotNullPropMatcher;
                this.@DefaultExpressionPropMatcher = @DefaultExpressionPropMatcher;
            }

            /// <summary>
            /// Determines if the supplied node matches the pattern associated with the current and 'children' matchers.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraPlFieldDefinition)
                {
                    IMatchResult matchResult;
                    OraPlFieldDefinition typedCompound = (OraPlFieldDefinition)compound;
                    result = new MatchResult(true);
                    // Field is tested first; a failure here returns at once, skipping DataType and
                    // both optional properties.
                    matchResult = this.@FieldPropMatcher.MatchCompound(typedCompound.@Field);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    result = result.Combine(matchResult);
                    // DataType is tested only after Field succeeded.
                    matchResult = this.@DataTypePropMatcher.MatchCompound(typedCompound.@DataType);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    result = result.Combine(matchResult);
                    // Same presence rule as the other optional properties: a node that has a
                    // NotNull value fails against a pattern that leaves NotNull unspecified, and a
                    // node without one fails against a pattern that specifies it.
                    if ((typedCompound.@NotNull).HasValue && this.@NotNullPropMatcher.Specified)
                    {
                        matchResult = this.@NotNullPropMatcher.Matcher.MatchCompound(typedCompound.@NotNull.Value);
                    }
                    else if (!(typedCompound.@NotNull).HasValue && !this.@NotNullPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    result = result.Combine(matchResult);
                    // DefaultExpression is reached only after NotNull passed, under the same
                    // presence rule.
                    if ((typedCompound.@DefaultExpression).HasValue && this.@DefaultExpressionPropMatcher.Specified)
                    {
                        matchResult = this.@DefaultExpressionPropMatcher.Matcher.MatchCompound(typedCompound.@DefaultExpression.Value);
                    }
                    else if (!(typedCompound.@DefaultExpression).HasValue && !this.@DefaultExpressionPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    result = result.Combine(matchResult);
                }
                else
                {
                    // A node of another type, or null, fails with no property matcher consulted.
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Provides partial enumeration results for the supplied node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curBs = currBs;
                // Any other node type, or null, leaves the sequence empty.
                if (compound is OraPlFieldDefinition)
                {
                    OraPlFieldDefinition typedCompound = (OraPlFieldDefinition)compound;
                    // Four nested levels, Field, DataType, NotNull, DefaultExpression, each fed
                    // the binding produced by the level above; a result is yielded only from the
                    // innermost loop, after all four matched.
                    foreach (var bs in this.@FieldPropMatcher.MultiMatchCompound(typedCompound.@Field, curBs, ctxt))
                    {
                        curBs = bs;
                        foreach (var bs1 in this.@DataTypePropMatcher.MultiMatchCompound(typedCompound.@DataType, curBs, ctxt))
                        {
                            curBs = bs1;
                            IEnumerable<IMatchResult> bss;
                            // The optional step either delegates to the wrapped matcher, passes
                            // the binding through, or ends the enumeration.
                            if ((typedCompound.@NotNull).HasValue && this.@NotNullPropMatcher.Specified)
                            {
                                bss = this.@NotNullPropMatcher.Matcher.MultiMatchCompound(typedCompound.@NotNull.Value, curBs, ctxt);
                            }
                            else if (!(typedCompound.@NotNull).HasValue && !this.@NotNullPropMatcher.Specified)
                            {
                                bss = MatchResult.SingleElementSequence(curBs);
                            }
                            else
                            {
                                // Ends the entire sequence; since the presence test ignores the
                                // bindings, it fails on the first pass before anything is yielded,
                                // giving no results.
                                yield break;
                            }
                            foreach (var bs2 in bss)
                            {
                                curBs = bs2;
                                IEnumerable<IMatchResult> bss1;
                                if ((typedCompound.@DefaultExpression).HasValue && this.@DefaultExpressionPropMatcher.Specified)
                                {
                                    bss1 = this.@DefaultExpressionPropMatcher.Matcher.MultiMatchCompound(typedCompound.@DefaultExpression.Value, curBs, ctxt);
                                }
                                else if (!(typedCompound.@DefaultExpression).HasValue && !this.@DefaultExpressionPropMatcher.Specified)
                                {
                                    // With DefaultExpression absent on both sides, the binding
                                    // from the NotNull step goes through unchanged.
                                    bss1 = MatchResult.SingleElementSequence(curBs);
                                }
                                else
                                {
                                    // As with NotNull, a presence mismatch is the same on every
                                    // pass, so the sequence ends with nothing yielded.
                                    yield break;
                                }
                                foreach (var bs3 in bss1)
                                {
                                    curBs = bs3;
                                    // Each binding that passed all four properties is one complete
                                    // match of the field definition.
                                    yield return curBs;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes a string representation the pattern matched by the current and child matcher instances.
            /// </summary>
            /// <param name="builder">Used to accumulate the string representation.</param>
            /// <remarks>This is not generally used beyond diagnostics.</remarks>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Four property groups joined with &, for example (OraPlFieldDefinition _:
                // ((@`_.Field` :A)&(@`_.DataType` :B)&(@`_.NotNull` :C)&(@`_.DefaultExpression`
                // :D))).
                builder.Append("(");
                builder.Append("OraPlFieldDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Field` :");
                @FieldPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                @DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NotNull` :");
                @NotNullPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DefaultExpression` :");
                @DefaultExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// The 'matcher' for the metamodel node 'OraPlRecordTypeDefinition'. Matches instances based on specified values constrained by the 'type' declarations
        /// </summary>
        public class OraPlRecordTypeDefinitionMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// TypeName is a single required property.
            /// </summary>
            private IMatcher@TypeNamePropMatcher;
            /// <summary>
            /// FieldDefinition is matched by a sequence matcher over the node's list of field
            /// definitions rather than by a single-node matcher.
            /// </summary>
            private ISeqMatcher<OraPlFieldDefinition> @FieldDefinitionPropMatcher;

            /// <summary>
            /// The two matchers are stored as given; TypeName is always tested before
            /// FieldDefinition.
            /// </summary>
            public OraPlRecordTypeDefinitionMatcher(IMatcher@TypeNamePropMatcher, ISeqMatcher<OraPlFieldDefinition> @FieldDefinitionPropMatcher)
            {
                this.@TypeNamePropMatcher = @TypeNamePropMatcher;
                this.@FieldDefinitionPropMatcher = @FieldDefinitionPropMatcher;
            }

            /// <summary>
            /// Determines if the supplied node matches the pattern associated with the current and 'children' matchers.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraPlRecordTypeDefinition)
                {
                    IMatchResult matchResult;
                    OraPlRecordTypeDefinition typedCompound = (OraPlRecordTypeDefinition)compound;
                    result = new MatchResult(true);
                    // A TypeName failure is returned directly, so the field list is never
                    // examined.
                    matchResult = this.@TypeNamePropMatcher.MatchCompound(typedCompound.@TypeName);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    result = result.Combine(matchResult);
                    // 0 is passed as the starting position in the FieldDefinition sequence;
                    // whether an empty list succeeds is decided by the sequence matcher.
                    matchResult = this.@FieldDefinitionPropMatcher.Match(0, typedCompound.@FieldDefinition);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    result = result.Combine(matchResult);
                }
                else
                {
                    // A node of another type, or null, fails at once.
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Provides partial enumeration results for the supplied node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curBs = currBs;
                // Any other node type, or null, yields nothing.
                if (compound is OraPlRecordTypeDefinition)
                {
                    OraPlRecordTypeDefinition typedCompound = (OraPlRecordTypeDefinition)compound;
                    foreach (var bs in this.@TypeNamePropMatcher.MultiMatchCompound(typedCompound.@TypeName, curBs, ctxt))
                    {
                        curBs = bs;
                        // Each TypeName binding seeds a sequence enumeration starting at position
                        // 0, and every binding it yields is a complete match of the record
                        // definition.
                        foreach (var bs1 in this.@FieldDefinitionPropMatcher.MultiMatch(0, typedCompound.@FieldDefinition, curBs, ctxt))
                        {
                            curBs = bs1;
                            yield return curBs;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes a string representation the pattern matched by the current and child matcher instances.
            /// </summary>
            /// <param name="builder">Used to accumulate the string representation.</param>
            /// <remarks>This is not generally used beyond diagnostics.</remarks>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Two groups joined with &, for example (OraPlRecordTypeDefinition _:
                // ((@`_.TypeName` :A)&(@`_.FieldDefinition` :B))), with B written by the sequence
                // matcher.
                builder.Append("(");
                builder.Append("OraPlRecordTypeDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TypeName` :");
                @TypeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FieldDefinition` :");
                @FieldDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// The 'matcher' for the metamodel node 'OraPlRefCursorTypeDefinition'. Matches instances based on specified values constrained by the 'type' declarations
        /// </summary>
        public class OraPlRefCursorTypeDefinitionMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// TypeName is required; Return and ReturnType are optional and follow the presence
            /// rule.
            /// </summary>
            private IMatcher@TypeNamePropMatcher;
            /// <summary>
            /// Return holds an atom rather than a compound, so its wrapped matcher is called
            /// through MatchAtom and MultiMatchAtom.
            /// </summary>
            private OptionMatcher@ReturnPropMatcher;
            private OptionMatcher@ReturnTypePropMatcher;
            /// <summary>
            /// The argument order is the test order: TypeName, then Return, then ReturnType.
            /// </summary>
            public OraPlRefCursorTypeDefinitionMatcher(IMatcher@TypeNamePropMatcher, OptionMatcher@ReturnPropMatcher, OptionMatcher@ReturnTypePropMatcher)
            {
                this.@TypeNamePropMatcher = @TypeNamePropMatcher;
                this.@ReturnPropMatcher = @ReturnPropMatcher;
                this.@ReturnTypePropMatcher = @ReturnTypePropMatcher;
            }

            /// <summary>
            /// Determines if the supplied node matches the pattern associated with the current and 'children' matchers.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraPlRefCursorTypeDefinition)
                {
                    IMatchResult matchResult;
                    OraPlRefCursorTypeDefinition typedCompound = (OraPlRefCursorTypeDefinition)compound;
                    result = new MatchResult(true);
                    // A TypeName failure returns at once, before either optional property is
                    // looked at.
                    matchResult = this.@TypeNamePropMatcher.MatchCompound(typedCompound.@TypeName);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    result = result.Combine(matchResult);
                    // Return present on both sides is matched as an atom; absent on both succeeds;
                    // a presence mismatch fails.
                    if ((typedCompound.@Return).HasValue && this.@ReturnPropMatcher.Specified)
                    {
                        matchResult = this.@ReturnPropMatcher.Matcher.MatchAtom(typedCompound.@Return.Value);
                    }
                    else if (!(typedCompound.@Return).HasValue && !this.@ReturnPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    result = result.Combine(matchResult);
                    // ReturnType is a compound and is reached only when Return passed; a node with
                    // a ReturnType value still fails if the pattern leaves ReturnType unspecified.
                    if ((typedCompound.@ReturnType).HasValue && this.@ReturnTypePropMatcher.Specified)
                    {
                        matchResult = this.@ReturnTypePropMatcher.Matcher.MatchCompound(typedCompound.@ReturnType.Value);
                    }
                    else if (!(typedCompound.@ReturnType).HasValue && !this.@ReturnTypePropMatcher.Specified)
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    result = result.Combine(matchResult);
                }
                else
                {
                    // A node of another type, or null, fails without any property being tested.
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Provides partial enumeration results for the supplied node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curBs = currBs;
                // Any other node type, or null, yields nothing.
                if (compound is OraPlRefCursorTypeDefinition)
                {
                    OraPlRefCursorTypeDefinition typedCompound = (OraPlRefCursorTypeDefinition)compound;
                    // Three nested levels, TypeName, Return, ReturnType, each starting from the
                    // binding produced by the level above.
                    foreach (var bs in this.@TypeNamePropMatcher.MultiMatchCompound(typedCompound.@TypeName, curBs, ctxt))
                    {
                        curBs = bs;
                        IEnumerable<IMatchResult> bss;
                        if ((typedCompound.@Return).HasValue && this.@ReturnPropMatcher.Specified)
                        {
                            // The atom-valued Return uses the atom form of the enumerating match.
                            bss = this.@ReturnPropMatcher.Matcher.MultiMatchAtom(typedCompound.@Return.Value, curBs, ctxt);
                        }
                        else if (!(typedCompound.@Return).HasValue && !this.@ReturnPropMatcher.Specified)
                        {
                            bss = MatchResult.SingleElementSequence(curBs);
                        }
                        else
                        {
                            // Ends the whole sequence; a Return presence mismatch is the same on
                            // every pass, so nothing has been yielded yet.
                            yield break;
                        }
                        foreach (var bs1 in bss)
                        {
                            curBs = bs1;
                            IEnumerable<IMatchResult> bss1;
                            if ((typedCompound.@ReturnType).HasValue && this.@ReturnTypePropMatcher.Specified)
                            {
                                // ReturnType is compound-valued, so the compound form of the
                                // enumerating match is used here.
                                bss1 = this.@ReturnTypePropMatcher.Matcher.MultiMatchCompound(typedCompound.@ReturnType.Value, curBs, ctxt);
                            }
                            else if (!(typedCompound.@ReturnType).HasValue && !this.@ReturnTypePropMatcher.Specified)
                            {
                                bss1 = MatchResult.SingleElementSequence(curBs);
                            }
                            else
                            {
                                // As with Return, this mismatch fires on the first pass and leaves
                                // the sequence empty.
                                yield break;
                            }
                            foreach (var bs2 in bss1)
                            {
                                curBs = bs2;
                                // Each binding that passed all three properties is one complete
                                // match.
                                yield return curBs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes a string representation the pattern matched by the current and child matcher instances.
            /// </summary>
            /// <param name="builder">Used to accumulate the string representation.</param>
            /// <remarks>This is not generally used beyond diagnostics.</remarks>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Three groups joined with &, for example (OraPlRefCursorTypeDefinition _:
                // ((@`_.TypeName` :A)&(@`_.Return` :B)&(@`_.ReturnType` :C))).
                builder.Append("(");
                builder.Append("OraPlRefCursorTypeDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TypeName` :");
                @TypeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Return` :");
                @ReturnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReturnType` :");
                @ReturnTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// The 'matcher' for the metamodel node 'OraPlSubtypeDefinition'. Matches instances based on specified values constrained by the 'type' declarations
        /// </summary>
        public partial class OraPlSubtypeDefinitionMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// TypeName and DataType are required and always matched.
            /// </summary>
            private IMatcher@TypeNamePropMatcher;
            private IMatcher@DataTypePropMatcher;
            /// <summary>
            /// ConstraintOrCharacterSet is compound-valued, while Not and Null are atom-valued; all
            /// three are optional and follow the presence rule.
            /// </summary>
            private OptionMatcher@ConstraintOrCharacterSetPropMatcher;
            private OptionMatcher@NotPropMatcher;
            private OptionMatcher@NullPropMatcher;
            /// <summary>
            /// The argument order is the test order used by both matching methods.
            /// </summary>
            public OraPlSubtypeDefinitionMatcher(IMatcher@TypeNamePropMatcher, IMatcher@DataTypePropMatcher, OptionMatcher@ConstraintOrCharacterSetPropMatcher, OptionMatcher@NotPropMatcher, OptionMatcher@NullPropMatcher)
            {
                this.@TypeNamePropMatcher = @TypeNamePropMatcher;
                this.@DataTypePropMatcher = @DataTypePropMatcher;
                this.@ConstraintOrCharacterSetPropMatcher = @ConstraintOrCharacterSetPropMatcher;
                this.@NotPropMatcher = @NotPropMatcher;
                this.@NullPropMatcher = @NullPropMatcher;
            }

            /// <summary>
            /// Determines if the supplied node matches the pattern associated with the current and 'children' matchers.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraPlSubtypeDefinition)
                {
                    IMatchResult matchResult;
                    OraPlSubtypeDefinition typedCompound = (OraPlSubtypeDefinition)compound;
                    result = new MatchResult(true);
                    // Properties are tested in constructor order; the first failure is returned as
                    // is and stops the match.
                    matchResult = this.@TypeNamePropMatcher.MatchCompound(typedCompound.@TypeName);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    result = result.Combine(matchResult);
                    matchResult = this.@DataTypePropMatcher.MatchCompound(typedCompound.@DataType);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    result = result.Combine(matchResult);
                    // ConstraintOrCharacterSet present on both sides is delegated; absent on both
                    // succeeds; otherwise the node fails.
                    if ((typedCompound.@ConstraintOrCharacterSet).HasValue && this.@ConstraintOrCharacterSetPropMatcher.Specified)
                    {
                        matchResult = this.@ConstraintOrCharacterSetPropMatcher.Matcher.MatchCompound(typedCompound.@ConstraintOrCharacterSet.Value);
                    }
                    else if (!(typedCompound.@ConstraintOrCharacterSet).HasValue && !this.@ConstraintOrCharacterSetPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    result = result.Combine(matchResult);
                    // Not is an atom, so MatchAtom is used; a node carrying a Not value fails
                    // against a pattern that leaves Not unspecified.
                    if ((typedCompound.@Not).HasValue && this.@NotPropMatcher.Specified)
                    {
                        matchResult = this.@NotPropMatcher.Matcher.MatchAtom(typedCompound.@Not.Value);
                    }
                    else if (!(typedCompound.@Not).HasValue && !this.@NotPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    result = result.Combine(matchResult);
                    // Null is checked last, only after Not passed, under the same rule; an
                    // unspecified Null means the node must lack that value.
                    if ((typedCompound.@Null).HasValue && this.@NullPropMatcher.Specified)
                    {
                        matchResult = this.@NullPropMatcher.Matcher.MatchAtom(typedCompound.@Null.Value);
                    }
                    else if (!(typedCompound.@Null).HasValue && !this.@NullPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    result = result.Combine(matchResult);
                }
                else
                {
                    // A node of another type, or null, fails before any property is tested.
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Provides partial enumeration results for the supplied node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curBs = currBs;
                // Any other node type, or null, yields nothing.
                if (compound is OraPlSubtypeDefinition)
                {
                    OraPlSubtypeDefinition typedCompound = (OraPlSubtypeDefinition)compound;
                    // Five nested levels: TypeName, DataType, ConstraintOrCharacterSet, Not, Null,
                    // each fed the binding from the level above; the atom-valued Not and Null use
                    // MultiMatchAtom.
                    foreach (var bs in this.@TypeNamePropMatcher.MultiMatchCompound(typedCompound.@TypeName, curBs, ctxt))
                    {
                        curBs = bs;
                        foreach (var bs1 in this.@DataTypePropMatcher.MultiMatchCompound(typedCompound.@DataType, curBs, ctxt))
                        {
                            curBs = bs1;
                            IEnumerable<IMatchResult> bss;
                            if ((typedCompound.@ConstraintOrCharacterSet).HasValue && this.@ConstraintOrCharacterSetPropMatcher.Specified)
                            {
                                bss = this.@ConstraintOrCharacterSetPropMatcher.Matcher.MultiMatchCompound(typedCompound.@ConstraintOrCharacterSet.Value, curBs, ctxt);
                            }
                            else if (!(typedCompound.@ConstraintOrCharacterSet).HasValue && !this.@ConstraintOrCharacterSetPropMatcher.Specified)
                            {
                                bss = MatchResult.SingleElementSequence(curBs);
                            }
                            else
                            {
                                // yield break ends the whole sequence; the presence test ignores
                                // the bindings, so it fires on the first pass, before any result
                                // is yielded.
                                yield break;
                            }
                            foreach (var bs2 in bss)
                            {
                                curBs = bs2;
                                IEnumerable<IMatchResult> bss1;
                                if ((typedCompound.@Not).HasValue && this.@NotPropMatcher.Specified)
                                {
                                    bss1 = this.@NotPropMatcher.Matcher.MultiMatchAtom(typedCompound.@Not.Value, curBs, ctxt);
                                }
                                else if (!(typedCompound.@Not).HasValue && !this.@NotPropMatcher.Specified)
                                {
                                    bss1 = MatchResult.SingleElementSequence(curBs);
                                }
                                else
                                {
                                    // Same reasoning for Not: a presence mismatch leaves the
                                    // sequence empty.
                                    yield break;
                                }
                                foreach (var bs3 in bss1)
                                {
                                    curBs = bs3;
                                    IEnumerable<IMatchResult> bss2;
                                    if ((typedCompound.@Null).HasValue && this.@NullPropMatcher.Specified)
                                    {
                                        bss2 = this.@NullPropMatcher.Matcher.MultiMatchAtom(typedCompound.@Null.Value, curBs, ctxt);
                                    }
                                    else if (!(typedCompound.@Null).HasValue && !this.@NullPropMatcher.Specified)
                                    {
                                        bss2 = MatchResult.SingleElementSequence(curBs);
                                    }
                                    else
                                    {
                                        // Same reasoning for Null: a presence mismatch leaves the
                                        // sequence empty.
                                        yield break;
                                    }
                                    // Each binding that passed all five properties is yielded as
                                    // one complete match of the subtype definition.
                                    foreach (var bs4 in bss2)
                                    {
                                        curBs = bs4;
                                        yield return curBs;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
