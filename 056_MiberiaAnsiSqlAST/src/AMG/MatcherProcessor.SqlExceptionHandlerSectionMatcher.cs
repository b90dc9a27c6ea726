/*
 * Matches an SqlExceptionHandlerSection node by running its four property matchers in declaration
 * order, passing the binding state from each into the next. MultiMatchCompound nests one loop per
 * property, so every combination of alternative bindings is produced lazily. For the two optional
 * properties, whether the node has a value and whether the matcher was specified must agree.
 * GenerateMatchinePattern writes the same structure as text, with the four property patterns
 * joined by &.
 */
namespace Miberia.AnsiSql.AST.AMG;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public partial class MatcherProcessor {
    public partial class SqlExceptionHandlerSectionMatcher : BaseTypeMatcher {
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var crBs = currBs;
            if (compound is SqlExceptionHandlerSection) {
                var c = (SqlExceptionHandlerSection)compound;
                // Each DeclareOrException binding becomes the starting state for the later
                // properties; crBs is overwritten so that inner matchers extend these bindings
                // rather than restart from currBs.
                foreach (var crBs1 in this.DeclareOrExceptionPropMatcher.MultiMatchAtom(c.DeclareOrException, crBs, ctxt)) {
                    crBs = crBs1;
                    IEnumerable<IMatchResult> crBs2Res;
                    // An optional property matches only when the value is present and the matcher
                    // specified, or when both are absent. In the absent case the current bindings
                    // pass through as a one-element sequence.
                    if (c.ExceptionActionHandler.HasValue && this.ExceptionActionHandlerPropMatcher.Specified) {
                        crBs2Res = this.ExceptionActionHandlerPropMatcher.Matcher.MultiMatchCompound(c.ExceptionActionHandler.Value, crBs, ctxt);
                    }
                    else if (!c.ExceptionActionHandler.HasValue && !this.ExceptionActionHandlerPropMatcher.Specified) {
                        crBs2Res = MatchResult.SingleElementSequence(crBs);
                    }
                    else {
                        // yield break ends the whole enumeration, not just this candidate. The
                        // test reads only the node and the matcher, so every candidate would fail
                        // it the same way.
                        yield break;
                    }
                    foreach (var crBs2 in crBs2Res) {
                        crBs = crBs2;
                        IEnumerable<IMatchResult> crBs3Res;
                        if (c.For.HasValue && this.ForPropMatcher.Specified) {
                            // For is matched as an atom through MultiMatchAtom, as
                            // DeclareOrException is, while ExceptionActionHandler is matched as a
                            // compound.
                            crBs3Res = this.ForPropMatcher.Matcher.MultiMatchAtom(c.For.Value, crBs, ctxt);
                        }
                        else if (!c.For.HasValue && !this.ForPropMatcher.Specified) {
                            crBs3Res = MatchResult.SingleElementSequence(crBs);
                        }
                        else {
                            yield break;
                        }
                        foreach (var crBs3 in crBs3Res) {
                            crBs = crBs3;
                            // The handler list is matched from index 0, and each binding it yields
                            // is one complete result for the whole section.
                            foreach (var crBs4 in this.ExceptionHandlersPropMatcher.MultiMatch(0, c.ExceptionHandlers, crBs, ctxt)) {
                                crBs = crBs4;
                                yield return crBs;
                            }
                        }
                    }
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append($"SqlExceptionHandlerSection _");
            builder.Append(": (");
            builder.Append(("("));
            builder.Append($"@`_.DeclareOrException` :");
            this.DeclareOrExceptionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append((")"));
            builder.Append(("&"));
            builder.Append(("("));
            builder.Append($"@`_.ExceptionActionHandler` :");
            this.ExceptionActionHandlerPropMatcher.GenerateMatchinePattern(builder);
            builder.Append((")"));
            builder.Append(("&"));
            builder.Append(("("));
            builder.Append($"@`_.For` :");
            this.ForPropMatcher.GenerateMatchinePattern(builder);
            builder.Append((")"));
            builder.Append(("&"));
            builder.Append(("("));
            builder.Append($"@`_.ExceptionHandlers` :");
            this.ExceptionHandlersPropMatcher.GenerateMatchinePattern(builder);
            builder.Append((")"));
            builder.Append((")"));
            builder.Append((")"));
        }
    }
}
