/*
 * Matches a whole OraPlCDeclaration node by chaining property matchers in a fixed order:
 * StartClause, Name1, Library, Name2, Language, AgentIn, WithContext and ParametersClause.
 * MultiMatchCompound nests one loop per property, so each result of one step seeds the next step.
 * Each complete path through all eight steps yields a result, and the search is depth first and
 * lazy, so a caller can stop after the first result. StartClause is a two-way choice, Library is
 * always matched, and the other six are optional values checked against their matcher's Specified
 * flag. GenerateMatchinePattern writes the same eight properties as pattern text joined by &.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraPlCDeclarationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Worked example: StartClause gives 2 results, Name1 gives 1 for each input, Library
            /// gives 3 for each input, and every later step gives 1. The caller then sees 2 × 1 × 3
            /// = 6 results, with all paths from the first StartClause result coming before any path
            /// from the second.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult acc = currBs;
                // A node of another type, or null, yields nothing.
                if (compound is OraPlCDeclaration)
                {
                    var c = (OraPlCDeclaration)compound;
                    // The choice Kind must equal the matcher's Kind. Here Kind 1 is cast to
                    // ICompound and matched as a compound, and Kind 2 is cast to Atom and matched
                    // as an atom, which is the reverse of the choice matchers in the other files.
                    if (c.StartClause.Kind == this.StartClausePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> papk1;
                        if (c.StartClause.Kind == 1)
                            papk1 = this.StartClausePropMatcher.Matcher.MultiMatchCompound((ICompound)c.StartClause.Value1, acc, ctxt);
                        else if (c.StartClause.Kind == 2)
                            papk1 = this.StartClausePropMatcher.Matcher.MultiMatchAtom((Atom)c.StartClause.Value2, acc, ctxt);
                        else
                            yield break;
                        foreach (var r1 in papk1)
                        {
                            // acc is overwritten at each level just before the next matcher is
                            // called. Each call reads it at once, so every branch starts from its
                            // parent's result.
                            acc = r1;
                            IEnumerable<IMatchResult> papk2;
                            // Optional rule. A present value with a specified matcher runs the
                            // matcher, and both absent passes acc through alone. On a mismatch,
                            // break leaves the StartClause loop, and since nothing follows that
                            // loop, the enumeration ends just as yield break ends it for the later
                            // properties.
                            if (c.Name1.HasValue && Name1PropMatcher.Specified)
                                papk2 = this.Name1PropMatcher.Matcher.MultiMatchCompound(c.Name1.Value, acc, ctxt);
                            else if (!c.Name1.HasValue && !Name1PropMatcher.Specified)
                                papk2 = MatchResult.SingleElementSequence(acc);
                            else
                                break;
                            // Each Name1 result becomes acc before Library is tried, so Library
                            // sees the result built by both earlier steps.
                            foreach (var r2 in papk2)
                            {
                                acc = r2;
                                // Library has no optional check, so its matcher always runs. If it
                                // gives no results, only this branch is dropped and the search
                                // moves to the next Name1 result.
                                foreach (var r3 in LibraryPropMatcher.MultiMatchCompound(c.Library, acc, ctxt))
                                {
                                    acc = r3;
                                    IEnumerable<IMatchResult> papk3;
                                    // Name2, Language, AgentIn, WithContext and ParametersClause
                                    // follow the same optional rule. A mismatch ends the whole
                                    // enumeration with yield break. Nothing is lost by this,
                                    // because the mismatch depends only on the node and the
                                    // matcher, not on acc, so no other branch could pass that
                                    // check either.
                                    if (c.Name2.HasValue && Name2PropMatcher.Specified)
                                        papk3 = Name2PropMatcher.Matcher.MultiMatchCompound(c.Name2.Value, acc, ctxt);
                                    else if (!c.Name2.HasValue && !Name2PropMatcher.Specified)
                                        papk3 = MatchResult.SingleElementSequence(acc);
                                    else
                                        yield break;
                                    foreach (var r4 in papk3)
                                    {
                                        acc = r4;
                                        IEnumerable<IMatchResult> papk4;
                                        if (c.Language.HasValue && LanguagePropMatcher.Specified)
                                            papk4 = LanguagePropMatcher.Matcher.MultiMatchCompound(c.Language.Value, acc, ctxt);
                                        else if (!c.Language.HasValue && !LanguagePropMatcher.Specified)
                                            papk4 = MatchResult.SingleElementSequence(acc);
                                        else
                                            yield break;
                                        // Every Language result opens its own AgentIn search,
                                        // which multiplies the result count just as the earlier
                                        // levels do.
                                        foreach (var r5 in papk4)
                                        {
                                            acc = r5;
                                            IEnumerable<IMatchResult> papk5;
                                            if (c.AgentIn.HasValue && AgentInPropMatcher.Specified)
                                                papk5 = AgentInPropMatcher.Matcher.MultiMatchCompound(c.AgentIn.Value, acc, ctxt);
                                            else if (!c.AgentIn.HasValue && !AgentInPropMatcher.Specified)
                                                papk5 = MatchResult.SingleElementSequence(acc);
                                            else
                                                yield break;
                                            foreach (var r6 in papk5)
                                            {
                                                acc = r6;
                                                IEnumerable<IMatchResult> papk6;
                                                if (c.WithContext.HasValue && WithContextPropMatcher.Specified)
                                                    papk6 = WithContextPropMatcher.Matcher.MultiMatchCompound(c.WithContext.Value, acc, ctxt);
                                                else if (!c.WithContext.HasValue && !WithContextPropMatcher.Specified)
                                                    papk6 = MatchResult.SingleElementSequence(acc);
                                                else
                                                    yield break;
                                                foreach (var r7 in papk6)
                                                {
                                                    acc = r7;
                                                    IEnumerable<IMatchResult> papk7;
                                                    if (c.ParametersClause.HasValue && ParametersClausePropMatcher.Specified)
                                                        papk7 = ParametersClausePropMatcher.Matcher.MultiMatchCompound(c.ParametersClause.Value, acc, ctxt);
                                                    else if (!c.ParametersClause.HasValue && !ParametersClausePropMatcher.Specified)
                                                        papk7 = MatchResult.SingleElementSequence(acc);
                                                    else
                                                        yield break;
                                                    // Only a path that got through all eight properties
                                                    // reaches this yield. At that point acc holds the
                                                    // result built along that path.
                                                    foreach (var r8 in papk7)
                                                    {
                                                        acc = r8;
                                                        yield return acc;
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
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For sub-patterns P1 to P8 the text is (OraPlCDeclaration _: ((@`_.StartClause`
                // :P1)&(@`_.Name1` :P2)&…&(@`_.ParametersClause` :P8))), with the properties in
                // the same order the search uses.
                builder.Append("(");
                builder.Append("OraPlCDeclaration ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StartClause` :");
                this.StartClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // & separates the property clauses. It is written between each pair, not after the
                // last one.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name1` :");
                this.Name1PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Library` :");
                this.LibraryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name2` :");
                this.Name2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Language` :");
                this.LanguagePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AgentIn` :");
                this.AgentInPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithContext` :");
                this.WithContextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParametersClause` :");
                this.ParametersClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
