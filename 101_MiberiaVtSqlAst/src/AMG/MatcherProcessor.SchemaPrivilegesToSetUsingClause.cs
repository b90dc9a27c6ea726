/*
 * Nested matcher classes that test whether a syntax-tree node is one specific Vt statement or
 * clause type and whether each of its properties satisfies a sub-matcher given to the constructor.
 * Each matcher has up to three entry points: Match, which gives one combined result and stops at
 * the first property that fails; MultiMatchCompound, which lazily lists every result that the
 * property matchers can produce together; and GenerateMatchinePattern, which writes the matcher as
 * pattern text. Properties are always tried in declaration order, and the result of one property
 * is passed into the next. Optional properties use an OptionMatcher, so a node's value and the
 * pattern must agree on whether the property is present.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
// <u-acl:using>
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.AMG;
using Miberia.Vt.Sql.Ast;
using Miberia.Vt.Sql.Ast.AMG;
using SnowFlake.Common.Script.Ast;
// </u-acl:using>

namespace Miberia.Vt.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches VtSchemaPrivileges nodes: Keyword is required and is matched as an atom, while
        /// Schema is optional and is matched as an atom only when both the node and the pattern
        /// have one.
        /// </summary>
        public class VtSchemaPrivilegesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Used with MatchAtom and MultiMatchAtom, not with the compound calls, because Keyword
            /// is an atom value and not a child node.
            /// </summary>
            private IMatcher KeywordPropMatcher;
            /// <summary>
            /// Specified tells whether the pattern expects a Schema at all; the wrapped Matcher is
            /// consulted only when Specified is true and the node also has a Schema.
            /// </summary>
            private OptionMatcher SchemaPropMatcher;
            
            public VtSchemaPrivilegesMatcher(IMatcher KeywordPropMatcher,OptionMatcher SchemaPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.SchemaPropMatcher = SchemaPropMatcher;
            }
            
            /// <summary>
            /// Checks the runtime type first, then Keyword, then Schema, and combines each
            /// successful property result into a result that starts as a plain success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is VtSchemaPrivileges))
                {
                    // Any other node type fails at once, so a caller can try this matcher on any
                    // compound without checking the type first.
                    return MatchResult.Fail;
                }
                var typedCompound = (VtSchemaPrivileges)compound;
                IMatchResult result = new MatchResult(true);
                var propMatch = this.KeywordPropMatcher.MatchAtom(typedCompound.Keyword);
                // A failing property result is returned exactly as the sub-matcher produced it,
                // not replaced with MatchResult.Fail, and Schema is then never examined.
                if (!propMatch.Success) { return propMatch; }
                result = result.Combine(propMatch);
                // Four cases: value and pattern both present, so delegate; both absent, so
                // succeed; node has a Schema but the pattern leaves it unspecified, or the
                // reverse, so fail. For example, a node with no Schema against a pattern that
                // specifies one fails.
                if (typedCompound.Schema.HasValue && this.SchemaPropMatcher.Specified)
                {
                    propMatch = this.SchemaPropMatcher.Matcher.MatchAtom(typedCompound.Schema.Value);
                }
                else if (!typedCompound.Schema.HasValue && !this.SchemaPropMatcher.Specified)
                {
                    propMatch = new MatchResult(true);
                }
                else
                {
                    propMatch = MatchResult.Fail;
                }
                if (!propMatch.Success) { return propMatch; }
                result = result.Combine(propMatch);
                return result;
            }
            
            /// <summary>
            /// Iterator that yields one result for each way Keyword and then Schema can match
            /// together, each built on currBs. A node of another type yields an empty sequence, not
            /// a failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is VtSchemaPrivileges)
                {
                    var typedCompound = (VtSchemaPrivileges)compound;
                    // Passing the incoming result lets each keyword alternative extend what
                    // earlier matching already produced.
                    var KeywordPropMatches = this.KeywordPropMatcher.MultiMatchAtom(typedCompound.Keyword, result, ctxt);
                    foreach (var propMatch0 in KeywordPropMatches)
                    {
                        result = propMatch0;
                        IEnumerable<IMatchResult> SchemaPropMatches;
                        // The presence test depends only on the node and the pattern, never on the
                        // keyword alternative, so it gives the same answer on every pass of the
                        // loop.
                        if (typedCompound.Schema.HasValue && this.SchemaPropMatcher.Specified)
                        {
                            SchemaPropMatches = this.SchemaPropMatcher.Matcher.MultiMatchAtom(typedCompound.Schema.Value, result, ctxt);
                        }
                        else if (!typedCompound.Schema.HasValue && !this.SchemaPropMatcher.Specified)
                        {
                            // With both sides absent, the keyword result is passed through
                            // unchanged, so each keyword alternative gives exactly one output.
                            SchemaPropMatches = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // Leaves the keyword loop on its first pass, so a presence mismatch
                            // makes the whole enumeration yield nothing.
                            break;
                        }
                        // Results come out keyword-first: two keyword alternatives and three
                        // schema alternatives for each give up to six results, ordered k1s1, k1s2,
                        // k1s3, k2s1, and so on.
                        foreach (var propMatch1 in SchemaPropMatches)
                        {
                            result = propMatch1;
                            yield return result;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(VtSchemaPrivileges _: ((@`_.Keyword` :K)&amp;(@`_.Schema` :S)))", where K
            /// and S are the text each sub-matcher appends on its own. The outer parentheses must
            /// stay balanced around the recursive calls.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtSchemaPrivileges _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Schema` :");
                this.SchemaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        
        /// <summary>
        /// Matches VtSetActivePartitionCount nodes by their single required Value child.
        /// </summary>
        public class VtSetActivePartitionCountMatcher : BaseTypeMatcher
        {
            private IMatcher ValuePropMatcher;
            
            public VtSetActivePartitionCountMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is VtSetActivePartitionCount))
                {
                    return MatchResult.Fail;
                }
                // The cast cannot fail here, because the type test above already returned for
                // every other node type.
                var typedCompound = (VtSetActivePartitionCount)compound;
                IMatchResult result = new MatchResult(true);
                // Value is a child node, so it goes through MatchCompound; its failure is returned
                // unchanged.
                var propMatch = this.ValuePropMatcher.MatchCompound(typedCompound.Value);
                if (!propMatch.Success) { return propMatch; }
                result = result.Combine(propMatch);
                return result;
            }
            
            /// <summary>
            /// Each alternative from the Value matcher is yielded directly, so the number of
            /// outputs equals the number of Value alternatives, and zero if the node type differs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is VtSetActivePartitionCount)
                {
                    var typedCompound = (VtSetActivePartitionCount)compound;
                    // The sub-matcher receives currBs, so every yielded result extends the
                    // caller's existing result.
                    var ValuePropMatches = this.ValuePropMatcher.MultiMatchCompound(typedCompound.Value, result, ctxt);
                    foreach (var propMatch0 in ValuePropMatches)
                    {
                        result = propMatch0;
                        yield return result;
                    }
                }
            }
            
            /// <summary>
            /// For a Value pattern that writes X, the output is "(VtSetActivePartitionCount _:
            /// ((@`_.Value` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtSetActivePartitionCount _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        
        /// <summary>
        /// Matches VtSetDropExpression nodes that need both a Keyword atom and an Expression child.
        /// </summary>
        public class VtSetDropExpressionMatcher : BaseTypeMatcher
        {
            private IMatcher KeywordPropMatcher;
            private IMatcher ExpressionPropMatcher;
            
            public VtSetDropExpressionMatcher(IMatcher KeywordPropMatcher,IMatcher ExpressionPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is VtSetDropExpression))
                {
                    return MatchResult.Fail;
                }
                var typedCompound = (VtSetDropExpression)compound;
                IMatchResult result = new MatchResult(true);
                // Keyword is matched first; if it fails, the Expression sub-matcher is never
                // called.
                var propMatch = this.KeywordPropMatcher.MatchAtom(typedCompound.Keyword);
                if (!propMatch.Success) { return propMatch; }
                result = result.Combine(propMatch);
                // Runs only after the keyword succeeded, and its success is merged with the
                // keyword result, so the final result carries both.
                propMatch = this.ExpressionPropMatcher.MatchCompound(typedCompound.Expression);
                if (!propMatch.Success) { return propMatch; }
                result = result.Combine(propMatch);
                return result;
            }
            
            /// <summary>
            /// Nested enumeration: each keyword alternative is extended by every expression
            /// alternative built on it, giving keyword-major order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is VtSetDropExpression)
                {
                    var typedCompound = (VtSetDropExpression)compound;
                    var KeywordPropMatches = this.KeywordPropMatcher.MultiMatchAtom(typedCompound.Keyword, result, ctxt);
                    foreach (var propMatch0 in KeywordPropMatches)
                    {
                        result = propMatch0;
                        // The argument is evaluated when the sequence is created, so each
                        // expression search starts from its own keyword alternative. Changing
                        // result inside the inner loop does not affect the next keyword pass,
                        // because result is reset from propMatch0 first.
                        var ExpressionPropMatches = this.ExpressionPropMatcher.MultiMatchCompound(typedCompound.Expression, result, ctxt);
                        foreach (var propMatch1 in ExpressionPropMatches)
                        {
                            result = propMatch1;
                            yield return result;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Two property clauses joined by "&amp;", the same shape as the schema-privileges
            /// pattern, with Expression in place of Schema.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtSetDropExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        
        /// <summary>
        /// Matches VtSetSchema nodes by their required SchemaName child node.
        /// </summary>
        public class VtSetSchemaMatcher : BaseTypeMatcher
        {
            private IMatcher SchemaNamePropMatcher;
            
            public VtSetSchemaMatcher(IMatcher SchemaNamePropMatcher)
            {
                this.SchemaNamePropMatcher = SchemaNamePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is VtSetSchema))
                {
                    return MatchResult.Fail;
                }
                var typedCompound = (VtSetSchema)compound;
                IMatchResult result = new MatchResult(true);
                // SchemaName is matched as a compound, not an atom, even though it is a name.
                var propMatch = this.SchemaNamePropMatcher.MatchCompound(typedCompound.SchemaName);
                if (!propMatch.Success) { return propMatch; }
                result = result.Combine(propMatch);
                return result;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is VtSetSchema)
                {
                    var typedCompound = (VtSetSchema)compound;
                    // Outputs are exactly the SchemaName alternatives built on currBs; a node of
                    // another type yields none.
                    var SchemaNamePropMatches = this.SchemaNamePropMatcher.MultiMatchCompound(typedCompound.SchemaName, result, ctxt);
                    foreach (var propMatch0 in SchemaNamePropMatches)
                    {
                        result = propMatch0;
                        yield return result;
                    }
                }
            }
            
            /// <summary>
            /// Produces "(VtSetSchema _: ((@`_.SchemaName` :N)))", with N written by the
            /// sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtSetSchema _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SchemaName` :");
                this.SchemaNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        
        /// <summary>
        /// Matches VtUsingParameters nodes by their Expr list of SqlNameExprValue items, using a
        /// sequence matcher instead of a single-node matcher.
        /// </summary>
        public class VtUsingParametersMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher typed on the element type, so it is handed the whole Expr
            /// collection and not one child.
            /// </summary>
            private ISeqMatcher<SqlNameExprValue> ExprPropMatcher;
            
            public VtUsingParametersMatcher(ISeqMatcher<SqlNameExprValue> ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is VtUsingParameters))
                {
                    return MatchResult.Fail;
                }
                var typedCompound = (VtUsingParameters)compound;
                IMatchResult result = new MatchResult(true);
                // Matching starts at position 0 of Expr, so the sequence pattern is applied from
                // the first element.
                var propMatch = this.ExprPropMatcher.Match(0, typedCompound.Expr);
                if (!propMatch.Success) { return propMatch; }
                result = result.Combine(propMatch);
                return result;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is VtUsingParameters)
                {
                    var typedCompound = (VtUsingParameters)compound;
                    // Each result the sequence matcher produces from position 0 with the current
                    // result is yielded as it is, with no extra filtering here.
                    var ExprPropMatches = this.ExprPropMatcher.MultiMatch(0, typedCompound.Expr, result, ctxt);
                    foreach (var propMatch0 in ExprPropMatches)
                    {
                        result = propMatch0;
                        yield return result;
                    }
                }
            }
            
            /// <summary>
            /// The sequence matcher writes its own pattern text after the "@`_.Expr` :" label
            /// inside one parenthesized clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtUsingParameters _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        
        /// <summary>
        /// Matches VtCreateProcedureStart nodes: the StartOptions list is always matched, and
        /// IfNotExists is optional under the same presence rules as Schema in the privileges
        /// matcher.
        /// </summary>
        public class VtCreateProcedureStartMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<SqlStartOption> StartOptionsPropMatcher;
            /// <summary>
            /// Unlike Schema, the wrapped matcher here is used with the compound calls, because
            /// IfNotExists is a child node when present.
            /// </summary>
            private OptionMatcher IfNotExistsPropMatcher;
            
            public VtCreateProcedureStartMatcher(ISeqMatcher<SqlStartOption> StartOptionsPropMatcher,OptionMatcher IfNotExistsPropMatcher)
            {
                this.StartOptionsPropMatcher = StartOptionsPropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is VtCreateProcedureStart))
                {
                    return MatchResult.Fail;
                }
                var typedCompound = (VtCreateProcedureStart)compound;
                IMatchResult result = new MatchResult(true);
                // StartOptions is matched from index 0; a failure there returns before IfNotExists
                // is looked at.
                var propMatch = this.StartOptionsPropMatcher.Match(0, typedCompound.StartOptions);
                if (!propMatch.Success) { return propMatch; }
                result = result.Combine(propMatch);
                // A node without IfNotExists matches only a pattern that leaves it unspecified; a
                // node with it needs a specified pattern whose matcher accepts the value.
                if (typedCompound.IfNotExists.HasValue && this.IfNotExistsPropMatcher.Specified)
                {
                    propMatch = this.IfNotExistsPropMatcher.Matcher.MatchCompound(typedCompound.IfNotExists.Value);
                }
                else if (!typedCompound.IfNotExists.HasValue && !this.IfNotExistsPropMatcher.Specified)
                {
                    propMatch = new MatchResult(true);
                }
                else
                {
                    propMatch = MatchResult.Fail;
                }
                if (!propMatch.Success) { return propMatch; }
                result = result.Combine(propMatch);
                return result;
            }
            
            /// <summary>
            /// Produces every combination of a StartOptions alternative and an IfNotExists
            /// alternative built on it, starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is VtCreateProcedureStart)
                {
                    var typedCompound = (VtCreateProcedureStart)compound;
                    var StartOptionsPropMatches = this.StartOptionsPropMatcher.MultiMatch(0, typedCompound.StartOptions, result, ctxt);
                    foreach (var propMatch0 in StartOptionsPropMatches)
                    {
                        result = propMatch0;
                        IEnumerable<IMatchResult> IfNotExistsPropMatches;
                        // The presence check repeats on every StartOptions pass, but its outcome
                        // never changes between passes.
                        if (typedCompound.IfNotExists.HasValue && this.IfNotExistsPropMatcher.Specified)
                        {
                            IfNotExistsPropMatches = this.IfNotExistsPropMatcher.Matcher.MultiMatchCompound(typedCompound.IfNotExists.Value, result, ctxt);
                        }
                        else if (!typedCompound.IfNotExists.HasValue && !this.IfNotExistsPropMatcher.Specified)
                        {
                            // When both sides are absent, the StartOptions result passes through
                            // as the only IfNotExists alternative.
                            IfNotExistsPropMatches = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // A presence mismatch stops the outer loop before anything is yielded,
                            // so the enumeration is empty.
                            break;
                        }
                        foreach (var propMatch1 in IfNotExistsPropMatches)
                        {
                            result = propMatch1;
                            yield return result;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes two clauses, StartOptions and IfNotExists, joined by "&amp;"; the option
            /// matcher writes its own text for the optional part.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtCreateProcedureStart _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StartOptions` :");
                this.StartOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                this.IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        
        /// <summary>
        /// Matches VtExternalRoutineBody nodes by three required child nodes: ExternalName,
        /// LanguageName and UserName.
        /// </summary>
        public class VtExternalRoutineBodyMatcher : BaseTypeMatcher
        {
            private IMatcher ExternalNamePropMatcher;
            private IMatcher LanguageNamePropMatcher;
            private IMatcher UserNamePropMatcher;
            
            public VtExternalRoutineBodyMatcher(IMatcher ExternalNamePropMatcher,IMatcher LanguageNamePropMatcher,IMatcher UserNamePropMatcher)
            {
                this.ExternalNamePropMatcher = ExternalNamePropMatcher;
                this.LanguageNamePropMatcher = LanguageNamePropMatcher;
                this.UserNamePropMatcher = UserNamePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is VtExternalRoutineBody))
                {
                    return MatchResult.Fail;
                }
                var typedCompound = (VtExternalRoutineBody)compound;
                IMatchResult result = new MatchResult(true);
                // The three properties are checked in this fixed order, and the first failure is
                // returned, so later sub-matchers are skipped.
                var propMatch = this.ExternalNamePropMatcher.MatchCompound(typedCompound.ExternalName);
                if (!propMatch.Success) { return propMatch; }
                result = result.Combine(propMatch);
                propMatch = this.LanguageNamePropMatcher.MatchCompound(typedCompound.LanguageName);
                if (!propMatch.Success) { return propMatch; }
                result = result.Combine(propMatch);
                propMatch = this.UserNamePropMatcher.MatchCompound(typedCompound.UserName);
                if (!propMatch.Success) { return propMatch; }
                result = result.Combine(propMatch);
                return result;
            }
            
            /// <summary>
            /// Three nested loops build every combination. With one ExternalName alternative, two
            /// LanguageName alternatives and two UserName alternatives for each, four results come
            /// out in the order of the nested loops.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is VtExternalRoutineBody)
                {
                    var typedCompound = (VtExternalRoutineBody)compound;
                    var ExternalNamePropMatches = this.ExternalNamePropMatcher.MultiMatchCompound(typedCompound.ExternalName, result, ctxt);
                    foreach (var propMatch0 in ExternalNamePropMatches)
                    {
                        result = propMatch0;
                        // Created from the current ExternalName alternative, so the language
                        // matching builds on that alternative and not on a later one.
                        var LanguageNamePropMatches = this.LanguageNamePropMatcher.MultiMatchCompound(typedCompound.LanguageName, result, ctxt);
                        foreach (var propMatch1 in LanguageNamePropMatches)
                        {
                            result = propMatch1;
                            // Built on the current language alternative; each UserName result
                            // yielded carries all three property results.
                            var UserNamePropMatches = this.UserNamePropMatcher.MultiMatchCompound(typedCompound.UserName, result, ctxt);
                            foreach (var propMatch2 in UserNamePropMatches)
                            {
                                result = propMatch2;
                                yield return result;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Three "@`_.Prop` :" clauses joined by two "&amp;" signs, all inside
            /// "(VtExternalRoutineBody _: (" and a closing "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtExternalRoutineBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExternalName` :");
                this.ExternalNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LanguageName` :");
                this.LanguageNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UserName` :");
                this.UserNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        
        /// <summary>
        /// Matches VtAutoIncrementSequence nodes, whose only property, ParenthesizedExpr, is
        /// optional.
        /// </summary>
        public class VtAutoIncrementSequenceMatcher : BaseTypeMatcher
        {
            private OptionMatcher ParenthesizedExprPropMatcher;
            
            public VtAutoIncrementSequenceMatcher(OptionMatcher ParenthesizedExprPropMatcher)
            {
                this.ParenthesizedExprPropMatcher = ParenthesizedExprPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is VtAutoIncrementSequence))
                {
                    return MatchResult.Fail;
                }
                var typedCompound = (VtAutoIncrementSequence)compound;
                // Starts as a success so that, when both sides lack the expression, the node
                // matches on its type alone.
                IMatchResult result = new MatchResult(true);
                IMatchResult propMatch;
                // Same presence rules as the other optional properties: both present, so delegate;
                // both absent, so succeed; a mismatch fails.
                if (typedCompound.ParenthesizedExpr.HasValue && this.ParenthesizedExprPropMatcher.Specified)
                {
                    propMatch = this.ParenthesizedExprPropMatcher.Matcher.MatchCompound(typedCompound.ParenthesizedExpr.Value);
                }
                else if (!typedCompound.ParenthesizedExpr.HasValue && !this.ParenthesizedExprPropMatcher.Specified)
                {
                    propMatch = new MatchResult(true);
                }
                else
                {
                    propMatch = MatchResult.Fail;
                }
                if (!propMatch.Success) { return propMatch; }
                result = result.Combine(propMatch);
                return result;
            }
            
            /// <summary>
            /// Yields each alternative for the optional expression, or passes currBs through once
            /// when both sides lack it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is VtAutoIncrementSequence)
                {
                    var typedCompound = (VtAutoIncrementSequence)compound;
                    IEnumerable<IMatchResult> ParenthesizedExprPropMatches;
                    if (typedCompound.ParenthesizedExpr.HasValue && this.ParenthesizedExprPropMatcher.Specified)
                    {
                        ParenthesizedExprPropMatches = this.ParenthesizedExprPropMatcher.Matcher.MultiMatchCompound(typedCompound.ParenthesizedExpr.Value, result, ctxt);
                    }
                    else if (!typedCompound.ParenthesizedExpr.HasValue && !this.ParenthesizedExprPropMatcher.Specified)
                    {
                        // Gives exactly one output, currBs itself, because no property adds to it.
                        ParenthesizedExprPropMatches = MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // No enclosing loop exists here, so the iterator ends directly and yields
                        // nothing on a presence mismatch.
                        yield break;
                    }
                    foreach (var propMatch0 in ParenthesizedExprPropMatches)
                    {
                        result = propMatch0;
                        yield return result;
                    }
                }
            }
            
            /// <summary>
            /// The option matcher writes the text for the optional ParenthesizedExpr inside the
            /// single clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtAutoIncrementSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ParenthesizedExpr` :");
                this.ParenthesizedExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        
        /// <summary>
        /// Matches VtDefaultUsingClause nodes by their required Expr child node.
        /// </summary>
        public class VtDefaultUsingClauseMatcher : BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;
            
            public VtDefaultUsingClauseMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is VtDefaultUsingClause))
                {
                    return MatchResult.Fail;
                }
                var typedCompound = (VtDefaultUsingClause)compound;
                IMatchResult result = new MatchResult(true);
                // Expr is matched as a compound; on failure that sub-result is returned, otherwise
                // it is merged into the success.
                var propMatch = this.ExprPropMatcher.MatchCompound(typedCompound.Expr);
                if (!propMatch.Success) { return propMatch; }
                result = result.Combine(propMatch);
                return result;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is VtDefaultUsingClause)
                {
                    var typedCompound = (VtDefaultUsingClause)compound;
                    // Each Expr alternative built on currBs is yielded once, in the order the
                    // sub-matcher gives them.
                    var ExprPropMatches = this.ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, result, ctxt);
                    foreach (var propMatch0 in ExprPropMatches)
                    {
                        result = propMatch0;
                        yield return result;
                    }
                }
            }
            
            /// <summary>
            /// Writes "(VtDefaultUsingClause _: ((@`_.Expr` :E)))", with E written by the
            /// sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtDefaultUsingClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        
        public partial class VtSetUsingClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the Expr child of VtSetUsingClause nodes, set once by the
            /// constructor and used by both matching methods.
            /// </summary>
            private IMatcher ExprPropMatcher;
            
            public VtSetUsingClauseMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            
            /// <summary>
            /// A type mismatch fails; otherwise the result is decided by the Expr sub-matcher
            /// alone, combined into a plain success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is VtSetUsingClause))
                {
                    return MatchResult.Fail;
                }
                var typedCompound = (VtSetUsingClause)compound;
                IMatchResult result = new MatchResult(true);
                var propMatch = this.ExprPropMatcher.MatchCompound(typedCompound.Expr);
                if (!propMatch.Success) { return propMatch; }
                result = result.Combine(propMatch);
                return result;
            }
            
            /// <summary>
            /// Yields one result for each Expr alternative built on currBs, and none when the node
            /// is not a VtSetUsingClause.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is VtSetUsingClause)
                {
                    var typedCompound = (VtSetUsingClause)compound;
                    // The caller's current result is handed in so that each Expr alternative
                    // extends it and does not start over.
                    var ExprPropMatches = this.ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, result, ctxt);
                    foreach (var propMatch0 in ExprPropMatches)
                    {
                        result = propMatch0;
                        yield return result;
                    }
                }
            }
        }
    }
}
