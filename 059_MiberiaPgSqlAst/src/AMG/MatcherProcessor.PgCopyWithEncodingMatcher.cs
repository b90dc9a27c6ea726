/*
 * Matches PgCopyWithEncoding nodes by delegating their EncodingExpr property to a single compound
 * matcher given to the constructor. Match wraps that matcher's one result, MultiMatchCompound
 * passes its bindings through, and GenerateMatchinePattern nests its text under the node type.
 */
using System.Text;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// Tipo matcher for PgCopyWithEncoding
        /// </summary>
        public class PgCopyWithEncodingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Base matcher for prop EncodingExpr of type ICompound
            /// </summary>
            private IMatcher EncodingExprPropMatcher;

            public PgCopyWithEncodingMatcher(IMatcher EncodingExprPropMatcher)
            {
                this.EncodingExprPropMatcher = EncodingExprPropMatcher;
            }

            /// <summary>
            /// Other node types give MatchResult.Fail; a failed EncodingExpr result is returned as
            /// is, and a success is combined into a fresh successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;

                if (compound is PgCopyWithEncoding)
                {
                    var c = (PgCopyWithEncoding)compound;
                    retVal = new MatchResult(true);

                    var partialResult = EncodingExprPropMatcher.MatchCompound(c.EncodingExpr);
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    retVal = retVal.Combine(partialResult);

                }
                else
                {
                    retVal = MatchResult.Fail;
                }

                return retVal;
            }

            /// <summary>
            /// Every EncodingExpr binding found from currBs is yielded unchanged; a node of another
            /// type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is PgCopyWithEncoding)
                {
                    var c = (PgCopyWithEncoding)compound;

                    foreach (var EncodingExpr__Res in EncodingExprPropMatcher.MultiMatchCompound(c.EncodingExpr, bs, ctxt))
                    {
                        bs = EncodingExpr__Res;

                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes (PgCopyWithEncoding _: ((@`_.EncodingExpr` :M))), with M appended by the
            /// EncodingExpr matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgCopyWithEncoding _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.EncodingExpr` :");
                EncodingExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
