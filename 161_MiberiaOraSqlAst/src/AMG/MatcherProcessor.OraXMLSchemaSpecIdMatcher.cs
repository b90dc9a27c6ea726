/*
 * Matches OraXMLSchemaSpecId nodes by passing their Number value to one required property matcher.
 * Match returns that matcher's failure directly or merges its success into the type-level success.
 * MultiMatchCompound streams each binding the Number matcher finds from the caller's bindings.
 * GenerateMatchinePattern nests the Number matcher's pattern under the type pattern.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class OraXMLSchemaSpecIdMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Always applied to Number; unlike an option matcher, it has no presence check.
            /// </summary>
            private IMatcher NumberPropMatcher;

            public OraXMLSchemaSpecIdMatcher(
                IMatcher NumberPropMatcher
            )
            {
                this.NumberPropMatcher = NumberPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                var r = MatchResult.Fail;
                if (compound is OraXMLSchemaSpecId a)
                {
                    r = new MatchResult(true);
                    IMatchResult r1;
                    // Number is matched as a compound; a failure here is the final result.
                    r1 = NumberPropMatcher.MatchCompound(a.Number);
                    if (!r1.Success)
                        return r1;
                    // A successful Number match is merged with the type success and returned.
                    r = r.Combine(r1);
                }
                else
                {
                    r = MatchResult.Fail;
                }

                return r;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var r = currBs;
                // Without braces, the type test guards only the foreach; a type miss gives an
                // empty sequence.
                if (compound is OraXMLSchemaSpecId a)
                    foreach (var r1 in NumberPropMatcher.MultiMatchCompound(a.Number, r, ctxt))
                    {
                        // Each result extends the caller's bindings with this Number match and is
                        // yielded as a separate alternative.
                        r = r1;
                        yield return r;
                    }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The appends give "(OraXMLSchemaSpecId _: ((@`_.Number` :…)))", with the Number
                // matcher's pattern in place of the dots.
                builder.Append("(");
                builder.Append("OraXMLSchemaSpecId _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Number` :");
                NumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

    }
}
