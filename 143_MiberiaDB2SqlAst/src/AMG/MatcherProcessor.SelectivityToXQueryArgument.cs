/*
 * Holds one matcher per DB2 AST node kind, covering selectivity, typed string constants, variable
 * attributes, XMLEXISTS functions and their PASSING clause, and XML schema name forms, plus the
 * child matcher fields of the XQuery argument matcher. Each matcher first checks the runtime type
 * of the compound node and then matches its properties in declared order, each with its own child
 * matcher. Match returns the first failing child result, or else all child results merged with
 * Combine. MultiMatchCompound instead passes a binding state from one property to the next through
 * nested lazy loops and yields every combination that survives. GenerateMatchinePattern writes the
 * same structure as pattern text.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	using System.Collections.Generic;
	using System.ComponentModel.Composition;
	using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches a Db2Selectivity node by its Expr and then its LiteralExpr, both matched as
        /// compound children.
        /// </summary>
        public class Db2SelectivityMatcher
            : BaseTypeMatcher
        {
            
            /// <summary>
            /// Applied to target.Expr as a compound; it always runs first, so its bindings seed the
            /// LiteralExpr match in MultiMatchCompound.
            /// </summary>
            private IMatcher ExprPropMatcher;
            /// <summary>
            /// Applied to target.LiteralExpr; it is consulted only after Expr has succeeded.
            /// </summary>
            private IMatcher LiteralExprPropMatcher;
            
            /// <summary>
            /// Only stores the two child matchers; nothing is checked here, so a null matcher shows
            /// up only when a match runs.
            /// </summary>
            public Db2SelectivityMatcher(IMatcher ExprPropMatcher, IMatcher LiteralExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.LiteralExprPropMatcher = LiteralExprPropMatcher;
            }
            
            /// <summary>
            /// Any node that is not a Db2Selectivity yields MatchResult.Fail. Otherwise the result
            /// starts as an empty success, and each child result is folded in with Combine, so the
            /// final result carries the bindings of both properties.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is Db2Selectivity))
                {
                    var target = ((Db2Selectivity)(compound));
                    // Seed the result as a success with no bindings; the Combine calls below add
                    // the child results to it.
                    result = new MatchResult(true);
                    var exprMr = ExprPropMatcher.MatchCompound(target.Expr);
                    if (!exprMr.Success)
                    {
                        // Return the child's own failed result rather than MatchResult.Fail, so
                        // the caller receives whatever that child reported, and LiteralExpr is
                        // never matched.
                        return exprMr;
                    }
                    else
                    {
                        result = result.Combine(exprMr);
                    }
                    var literalExprMr = LiteralExprPropMatcher.MatchCompound(target.LiteralExpr);
                    if (!literalExprMr.Success)
                    {
                        return literalExprMr;
                    }
                    else
                    {
                        result = result.Combine(literalExprMr);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// A lazy backtracking search in which nothing runs until the caller enumerates. Each
            /// Expr result becomes the starting state for matching LiteralExpr, so every yielded
            /// result agrees with both properties. For example, if Expr has 2 results and
            /// LiteralExpr gives 3 for each, up to 6 results come out. A node of another type
            /// yields an empty sequence, which the caller treats as no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is Db2Selectivity))
                {
                    Db2Selectivity target = ((Db2Selectivity)(compound));
                    foreach (var exprMr in ExprPropMatcher.MultiMatchCompound(target.Expr, bs, ctxt))
                    {
                        // Reset bs to the current Expr result at the top of every outer iteration.
                        // After the inner loop, bs holds the last LiteralExpr result, so without
                        // this reset one alternative's bindings would leak into the next.
                        bs = exprMr;
                        foreach (var literalExprMr in LiteralExprPropMatcher.MultiMatchCompound(target.LiteralExpr, bs, ctxt))
                        {
                            bs = literalExprMr;
                            // Yields the state after both properties; the caller may stop
                            // enumerating at any point, which also stops the child searches.
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2Selectivity _: ((@`_.Expr` :X)&amp;(@`_.LiteralExpr` :Y)))", where X and
            /// Y are the patterns the two child matchers append in turn. The parentheses opened
            /// here and in ": (" are closed by the two final appends.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2Selectivity" + " " + "_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_." + "Expr" + "`" + " :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_." + "LiteralExpr" + "`" + " :");
                LiteralExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2TypeStringConstantExpr by its single Value property, which is matched as an
        /// atom rather than a compound.
        /// </summary>
        public class Db2TypeStringConstantExprMatcher
            : BaseTypeMatcher
        {
            
            private IMatcher ValuePropMatcher;
            
            public Db2TypeStringConstantExprMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is Db2TypeStringConstantExpr))
                {
                    var target = ((Db2TypeStringConstantExpr)(compound));
                    result = new MatchResult(true);
                    // MatchAtom is used because Value is an atom; the compound variant would not
                    // apply to it.
                    var valueMr = ValuePropMatcher.MatchAtom(target.Value);
                    if (!valueMr.Success)
                    {
                        // Returns the atom matcher's own failed result, not MatchResult.Fail.
                        return valueMr;
                    }
                    else
                    {
                        result = result.Combine(valueMr);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Yields one state per way the atom matcher accepts Value, each built on the incoming
            /// currBs; nodes of other types yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is Db2TypeStringConstantExpr))
                {
                    Db2TypeStringConstantExpr target = ((Db2TypeStringConstantExpr)(compound));
                    foreach (var valueMr in ValuePropMatcher.MultiMatchAtom(target.Value, bs, ctxt))
                    {
                        bs = valueMr;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2TypeStringConstantExpr _: ((@`_.Value` :X)))", where X is the pattern of
            /// the Value matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2TypeStringConstantExpr" + " " + "_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_." + "Value" + "`" + " :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2VariableAttribute by its VariableName atom and then by its Attributes list
        /// of Db2AttributeAccess items.
        /// </summary>
        public class Db2VariableAttributeMatcher
            : BaseTypeMatcher
        {
            
            private IMatcher VariableNamePropMatcher;
            /// <summary>
            /// A sequence matcher over the Attributes list; both Match and MultiMatch call it with
            /// start index 0, so matching begins at the list's first element.
            /// </summary>
            private ISeqMatcher<Db2AttributeAccess> AttributesPropMatcher;
            
            public Db2VariableAttributeMatcher(IMatcher VariableNamePropMatcher, ISeqMatcher<Db2AttributeAccess> AttributesPropMatcher)
            {
                this.VariableNamePropMatcher = VariableNamePropMatcher;
                this.AttributesPropMatcher = AttributesPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is Db2VariableAttribute))
                {
                    var target = ((Db2VariableAttribute)(compound));
                    result = new MatchResult(true);
                    // The variable name is an atom, so MatchAtom is used; a failure here means the
                    // attribute list is never examined.
                    var variableNameMr = VariableNamePropMatcher.MatchAtom(target.VariableName);
                    if (!variableNameMr.Success)
                    {
                        return variableNameMr;
                    }
                    else
                    {
                        result = result.Combine(variableNameMr);
                    }
                    // Start at index 0 of Attributes. Whether the whole list must be consumed, and
                    // how an empty list is treated, depend on the sequence matcher.
                    var attributesMr = AttributesPropMatcher.Match(0, target.Attributes);
                    if (!attributesMr.Success)
                    {
                        return attributesMr;
                    }
                    else
                    {
                        result = result.Combine(attributesMr);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Nested lazy loops: for each accepted variable name, the sequence matcher searches
            /// Attributes starting from that name's bindings. Each alternative the sequence matcher
            /// finds gives one yielded state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is Db2VariableAttribute))
                {
                    Db2VariableAttribute target = ((Db2VariableAttribute)(compound));
                    foreach (var variableNameMr in VariableNamePropMatcher.MultiMatchAtom(target.VariableName, bs, ctxt))
                    {
                        // Reset bs from the outer loop so that each name alternative starts clean,
                        // with no leftover bindings from the previous inner loop.
                        bs = variableNameMr;
                        // The sequence matcher may return several alternative ways to match the
                        // same list; each one is yielded separately.
                        foreach (var attributesMr in AttributesPropMatcher.MultiMatch(0, target.Attributes, bs, ctxt))
                        {
                            bs = attributesMr;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2VariableAttribute _: ((@`_.VariableName` :X)&amp;(@`_.Attributes`
            /// :Y)))", where Y is the text appended by the sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2VariableAttribute" + " " + "_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_." + "VariableName" + "`" + " :");
                VariableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_." + "Attributes" + "`" + " :");
                AttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2XmlExistsFunction by its JsonExpr compound and its optional PassingNode.
        /// </summary>
        public class Db2XmlExistsFunctionMatcher
            : BaseTypeMatcher
        {
            
            private IMatcher JsonExprPropMatcher;
            /// <summary>
            /// Pairs a Specified flag, which says whether the pattern expects a PassingNode, with
            /// an inner Matcher that is used only when both the pattern and the node have a value.
            /// </summary>
            private OptionMatcher PassingNodePropMatcher;
            
            public Db2XmlExistsFunctionMatcher(IMatcher JsonExprPropMatcher, OptionMatcher PassingNodePropMatcher)
            {
                this.JsonExprPropMatcher = JsonExprPropMatcher;
                this.PassingNodePropMatcher = PassingNodePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is Db2XmlExistsFunction))
                {
                    // Holds the outcome of the optional PassingNode check before it is merged into
                    // result.
                    IMatchResult bs;
                    var target = ((Db2XmlExistsFunction)(compound));
                    result = new MatchResult(true);
                    var jsonExprMr = JsonExprPropMatcher.MatchCompound(target.JsonExpr);
                    if (!jsonExprMr.Success)
                    {
                        return jsonExprMr;
                    }
                    else
                    {
                        result = result.Combine(jsonExprMr);
                    }
                    // Presence rule for optional properties. A value that is present and specified
                    // is handed to the inner matcher. A value that is absent and not specified
                    // succeeds with no bindings. A mismatch fails either way: a node with a
                    // PassingNode fails against a pattern that leaves it unspecified, and a node
                    // without one fails against a pattern that specifies it.
                    if (target.PassingNode.HasValue && PassingNodePropMatcher.Specified)
                    {
                        bs = PassingNodePropMatcher.Matcher.MatchCompound(target.PassingNode.Value);
                    }
                    else if (!target.PassingNode.HasValue && !PassingNodePropMatcher.Specified)
                    {
                        bs = new MatchResult(true);
                    }
                    else
                    {
                        bs = MatchResult.Fail;
                    }
                    // A failure here may come from the inner matcher or from a presence mismatch;
                    // either way the failed result is returned as is.
                    if (!bs.Success)
                    {
                        return bs;
                    }
                    else
                    {
                        result = result.Combine(bs);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// For each JsonExpr result, the PassingNode stream is chosen by the same presence
            /// rule, and each of its results is yielded. When PassingNode is absent and
            /// unspecified, the JsonExpr state passes through unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is Db2XmlExistsFunction))
                {
                    Db2XmlExistsFunction target = ((Db2XmlExistsFunction)(compound));
                    foreach (var jsonExprMr in JsonExprPropMatcher.MultiMatchCompound(target.JsonExpr, bs, ctxt))
                    {
                        bs = jsonExprMr;
                        // Holds the lazy result stream for PassingNode, seeded with the current
                        // JsonExpr state.
                        IEnumerable<IMatchResult> lazyResult226;
                        if (target.PassingNode.HasValue && PassingNodePropMatcher.Specified)
                        {
                            lazyResult226 = PassingNodePropMatcher.Matcher.MultiMatchCompound(target.PassingNode.Value, bs, ctxt);
                        }
                        else if (!target.PassingNode.HasValue && !PassingNodePropMatcher.Specified)
                        {
                            // Wraps the current state in a one-element sequence, so the shared
                            // foreach below yields it unchanged once.
                            lazyResult226 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // Leaves the JsonExpr loop for good. The presence test depends only on
                            // the node and the pattern, not on bs, so it would fail for every
                            // later JsonExpr result too, and the enumeration ends with nothing
                            // more yielded.
                            break;
                        }
                        foreach (var mr in lazyResult226)
                        {
                            bs = mr;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2XmlExistsFunction _: ((@`_.JsonExpr` :X)&amp;(@`_.PassingNode` :Y)))".
            /// The OptionMatcher writes its own part Y, whether or not it is specified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2XmlExistsFunction" + " " + "_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_." + "JsonExpr" + "`" + " :");
                JsonExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_." + "PassingNode" + "`" + " :");
                PassingNodePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2XmlExistsPassing node by its optional By and Ref atoms and then its
        /// Arguments list of Db2XQueryArgument items.
        /// </summary>
        public class Db2XmlExistsPassingMatcher
            : BaseTypeMatcher
        {
            
            /// <summary>
            /// Optional atom matcher for By; it follows the same presence rule as the other
            /// OptionMatcher properties.
            /// </summary>
            private OptionMatcher ByPropMatcher;
            /// <summary>
            /// Optional atom matcher for Ref; it is checked only after By has passed.
            /// </summary>
            private OptionMatcher RefPropMatcher;
            /// <summary>
            /// Sequence matcher for Arguments, always started at index 0.
            /// </summary>
            private ISeqMatcher<Db2XQueryArgument> ArgumentsPropMatcher;
            
            public Db2XmlExistsPassingMatcher(OptionMatcher ByPropMatcher, OptionMatcher RefPropMatcher, ISeqMatcher<Db2XQueryArgument> ArgumentsPropMatcher)
            {
                this.ByPropMatcher = ByPropMatcher;
                this.RefPropMatcher = RefPropMatcher;
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is Db2XmlExistsPassing))
                {
                    IMatchResult bs;
                    var target = ((Db2XmlExistsPassing)(compound));
                    result = new MatchResult(true);
                    // By is checked first. If it is present and specified, it is matched as an
                    // atom; if it is absent and unspecified, it succeeds; any mismatch fails.
                    if (target.By.HasValue && ByPropMatcher.Specified)
                    {
                        bs = ByPropMatcher.Matcher.MatchAtom(target.By.Value);
                    }
                    else if (!target.By.HasValue && !ByPropMatcher.Specified)
                    {
                        bs = new MatchResult(true);
                    }
                    else
                    {
                        bs = MatchResult.Fail;
                    }
                    if (!bs.Success)
                    {
                        return bs;
                    }
                    else
                    {
                        result = result.Combine(bs);
                    }
                    // bs is reused for Ref, which is safe because the By result has already been
                    // merged into result or returned.
                    if (target.Ref.HasValue && RefPropMatcher.Specified)
                    {
                        bs = RefPropMatcher.Matcher.MatchAtom(target.Ref.Value);
                    }
                    else if (!target.Ref.HasValue && !RefPropMatcher.Specified)
                    {
                        bs = new MatchResult(true);
                    }
                    else
                    {
                        bs = MatchResult.Fail;
                    }
                    if (!bs.Success)
                    {
                        return bs;
                    }
                    else
                    {
                        result = result.Combine(bs);
                    }
                    // Arguments are matched only after both optional atoms have passed, starting
                    // at index 0 of the list.
                    var argumentsMr = ArgumentsPropMatcher.Match(0, target.Arguments);
                    if (!argumentsMr.Success)
                    {
                        return argumentsMr;
                    }
                    else
                    {
                        result = result.Combine(argumentsMr);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Three levels of nested lazy loops: By alternatives, then Ref alternatives for each,
            /// then Arguments alternatives for each of those. Each level is seeded with the state
            /// from the level above. A presence mismatch on By or on Ref ends the whole enumeration
            /// without yielding anything.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is Db2XmlExistsPassing))
                {
                    Db2XmlExistsPassing target = ((Db2XmlExistsPassing)(compound));
                    // The By stream is chosen before any loop, seeded with the incoming currBs.
                    IEnumerable<IMatchResult> lazyResult227;
                    if (target.By.HasValue && ByPropMatcher.Specified)
                    {
                        lazyResult227 = ByPropMatcher.Matcher.MultiMatchAtom(target.By.Value, bs, ctxt);
                    }
                    else if (!target.By.HasValue && !ByPropMatcher.Specified)
                    {
                        lazyResult227 = MatchResult.SingleElementSequence(bs);
                        }
                    else
                    {
                        // No loop is open yet, so a By mismatch ends the iterator at once and the
                        // caller gets an empty sequence.
                        yield break;
                    }
                    foreach (var mr in lazyResult227)
                    {
                        IEnumerable<IMatchResult> lazyResult228;
                        // Reset bs to the current By alternative before the Ref stream is built
                        // from it.
                        bs = mr;
                        if (target.Ref.HasValue && RefPropMatcher.Specified)
                        {
                            lazyResult228 = RefPropMatcher.Matcher.MultiMatchAtom(target.Ref.Value, bs, ctxt);
                        }
                        else if (!target.Ref.HasValue && !RefPropMatcher.Specified)
                        {
                            lazyResult228 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // Leaves the By loop. The Ref presence test does not depend on mr, so
                            // it would fail for every other By alternative as well.
                            break;
                        }
                        foreach (var refMr in lazyResult228)
                        {
                            bs = refMr;
                            // Each Ref alternative seeds a fresh search of Arguments from index 0,
                            // and every result of that search is yielded.
                            foreach (var argumentsMr in ArgumentsPropMatcher.MultiMatch(0, target.Arguments, bs, ctxt))
                            {
                                bs = argumentsMr;
                                yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2XmlExistsPassing _: ((@`_.By` :X)&amp;(@`_.Ref` :Y)&amp;(@`_.Arguments`
            /// :Z)))", with the three parts joined by "&amp;" in the same order as they are
            /// matched.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2XmlExistsPassing" + " " + "_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_." + "By" + "`" + " :");
                ByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_." + "Ref" + "`" + " :");
                RefPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_." + "Arguments" + "`" + " :");
                ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2XmlSchemaIdName by its single Value property, which is matched as a
        /// compound, unlike the atom Value of the typed string constant matcher.
        /// </summary>
        public class Db2XmlSchemaIdNameMatcher
            : BaseTypeMatcher
        {
            
            private IMatcher ValuePropMatcher;
            
            public Db2XmlSchemaIdNameMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is Db2XmlSchemaIdName))
                {
                    var target = ((Db2XmlSchemaIdName)(compound));
                    result = new MatchResult(true);
                    // Value is matched with MatchCompound; an atom value would need MatchAtom
                    // instead.
                    var valueMr = ValuePropMatcher.MatchCompound(target.Value);
                    if (!valueMr.Success)
                    {
                        return valueMr;
                    }
                    else
                    {
                        result = result.Combine(valueMr);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Yields one state per compound match of Value, each built on currBs; nodes of other
            /// types yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is Db2XmlSchemaIdName))
                {
                    Db2XmlSchemaIdName target = ((Db2XmlSchemaIdName)(compound));
                    foreach (var valueMr in ValuePropMatcher.MultiMatchCompound(target.Value, bs, ctxt))
                    {
                        bs = valueMr;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2XmlSchemaIdName _: ((@`_.Value` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2XmlSchemaIdName" + " " + "_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_." + "Value" + "`" + " :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2XmlSchemaNoNamespace node by its type alone, since there are no child
        /// matchers to run.
        /// </summary>
        public class Db2XmlSchemaNoNamespaceMatcher
            : BaseTypeMatcher
        {
            
            public Db2XmlSchemaNoNamespaceMatcher()
            {
            }
            
            /// <summary>
            /// Success carries no bindings of its own; a node of any other type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is Db2XmlSchemaNoNamespace))
                {
                    var target = ((Db2XmlSchemaNoNamespace)(compound));
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Yields the incoming currBs unchanged exactly once when the type matches, and nothing
            /// otherwise, so the bindings of the caller pass through untouched.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is Db2XmlSchemaNoNamespace))
                {
                    Db2XmlSchemaNoNamespace target = ((Db2XmlSchemaNoNamespace)(compound));
                    yield return bs;
                }
            }

            /// <summary>
            /// Writes "(Db2XmlSchemaNoNamespace _)" with no ": (...)" part, because there are no
            /// properties to describe.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2XmlSchemaNoNamespace" + " " + "_");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2XmlSchemaUriLocationValue by its Keyword atom and then its Value compound.
        /// </summary>
        public class Db2XmlSchemaUriLocationValueMatcher
            : BaseTypeMatcher
        {
            
            private IMatcher KeywordPropMatcher;
            private IMatcher ValuePropMatcher;
            
            public Db2XmlSchemaUriLocationValueMatcher(IMatcher KeywordPropMatcher, IMatcher ValuePropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is Db2XmlSchemaUriLocationValue))
                {
                    var target = ((Db2XmlSchemaUriLocationValue)(compound));
                    result = new MatchResult(true);
                    // Keyword is an atom, so MatchAtom is used; a failure returns before Value is
                    // looked at.
                    var keywordMr = KeywordPropMatcher.MatchAtom(target.Keyword);
                    if (!keywordMr.Success)
                    {
                        return keywordMr;
                    }
                    else
                    {
                        result = result.Combine(keywordMr);
                    }
                    // Value is a compound and is reached only when Keyword matched.
                    var valueMr = ValuePropMatcher.MatchCompound(target.Value);
                    if (!valueMr.Success)
                    {
                        return valueMr;
                    }
                    else
                    {
                        result = result.Combine(valueMr);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// For each accepted Keyword, Value is searched from that keyword's state, and each
            /// combined state is yielded; nodes of other types yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is Db2XmlSchemaUriLocationValue))
                {
                    Db2XmlSchemaUriLocationValue target = ((Db2XmlSchemaUriLocationValue)(compound));
                    foreach (var keywordMr in KeywordPropMatcher.MultiMatchAtom(target.Keyword, bs, ctxt))
                    {
                        // Reset bs for each keyword alternative so the inner loop's last state
                        // does not leak into the next one.
                        bs = keywordMr;
                        foreach (var valueMr in ValuePropMatcher.MultiMatchCompound(target.Value, bs, ctxt))
                        {
                            bs = valueMr;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2XmlSchemaUriLocationValue _: ((@`_.Keyword` :X)&amp;(@`_.Value` :Y)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2XmlSchemaUriLocationValue" + " " + "_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_." + "Keyword" + "`" + " :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_." + "Value" + "`" + " :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2XmlSchemaUriNoNamespaceLocation by its Value compound and its optional
        /// LocationValue compound.
        /// </summary>
        public class Db2XmlSchemaUriNoNamespaceLocationMatcher
            : BaseTypeMatcher
        {
            
            private IMatcher ValuePropMatcher;
            /// <summary>
            /// Optional matcher for LocationValue, which uses Specified and the inner Matcher like
            /// the other optional properties here.
            /// </summary>
            private OptionMatcher LocationValuePropMatcher;
            
            public Db2XmlSchemaUriNoNamespaceLocationMatcher(IMatcher ValuePropMatcher, OptionMatcher LocationValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
                this.LocationValuePropMatcher = LocationValuePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is Db2XmlSchemaUriNoNamespaceLocation))
                {
                    IMatchResult bs;
                    var target = ((Db2XmlSchemaUriNoNamespaceLocation)(compound));
                    result = new MatchResult(true);
                    // Value is required and comes first; its failure returns before LocationValue
                    // is checked.
                    var valueMr = ValuePropMatcher.MatchCompound(target.Value);
                    if (!valueMr.Success)
                    {
                        return valueMr;
                    }
                    else
                    {
                        result = result.Combine(valueMr);
                    }
                    // If LocationValue is present and specified, it goes to the inner matcher as a
                    // compound. If it is absent and unspecified, it succeeds with no bindings. If
                    // only one side has it, the match fails.
                    if (target.LocationValue.HasValue && LocationValuePropMatcher.Specified)
                    {
                        bs = LocationValuePropMatcher.Matcher.MatchCompound(target.LocationValue.Value);
                    }
                    else if (!target.LocationValue.HasValue && !LocationValuePropMatcher.Specified)
                    {
                        bs = new MatchResult(true);
                    }
                    else
                    {
                        bs = MatchResult.Fail;
                    }
                    if (!bs.Success)
                    {
                        return bs;
                    }
                    else
                    {
                        result = result.Combine(bs);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// For each Value result, the LocationValue stream is chosen by the presence rule and
            /// its results are yielded; a mismatch ends the enumeration.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is Db2XmlSchemaUriNoNamespaceLocation))
                {
                    Db2XmlSchemaUriNoNamespaceLocation target = ((Db2XmlSchemaUriNoNamespaceLocation)(compound));
                    foreach (var valueMr in ValuePropMatcher.MultiMatchCompound(target.Value, bs, ctxt))
                    {
                        bs = valueMr;
                        IEnumerable<IMatchResult> lazyResult229;
                        if (target.LocationValue.HasValue && LocationValuePropMatcher.Specified)
                        {
                            lazyResult229 = LocationValuePropMatcher.Matcher.MultiMatchCompound(target.LocationValue.Value, bs, ctxt);
                        }
                        else if (!target.LocationValue.HasValue && !LocationValuePropMatcher.Specified)
                        {
                            // The absent-and-unspecified case passes the Value state through once,
                            // unchanged.
                            lazyResult229 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // Leaves the Value loop for good, since the presence mismatch would
                            // repeat for every later Value result.
                            break;
                        }
                        foreach (var mr in lazyResult229)
                        {
                            bs = mr;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2XmlSchemaUriNoNamespaceLocation _: ((@`_.Value`
            /// :X)&amp;(@`_.LocationValue` :Y)))", where the OptionMatcher writes Y itself.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2XmlSchemaUriNoNamespaceLocation" + " " + "_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_." + "Value" + "`" + " :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_." + "LocationValue" + "`" + " :");
                LocationValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class Db2XQueryArgumentMatcher
            : BaseTypeMatcher
        {
            
            /// <summary>
            /// Child matchers for an XQuery argument node. ValueExpression and Identifier are plain
            /// matchers, while By and Ref are OptionMatcher fields, which pair a Specified flag
            /// with an inner matcher.
            /// </summary>
            private IMatcher ValueExpressionPropMatcher;
            private IMatcher IdentifierPropMatcher;
            private OptionMatcher ByPropMatcher;
            private OptionMatcher RefPropMatcher;
        }
    }
}
