/*
 * Matches PgCommentOnTransform nodes by checking two compound properties, TypeName and then
 * LangName, with matchers given to the constructor. Match returns one combined result and stops at
 * the first failing property. MultiMatchCompound yields every binding set, threading each TypeName
 * binding into the LangName search. GenerateMatchinePattern writes the same two checks as text in
 * the same order.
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
        /// Tipo matcher for PgCommentOnTransform
        /// </summary>
        public class PgCommentOnTransformMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Base matcher for prop TypeName of type ICompound
            /// </summary>
            private IMatcher TypeNamePropMatcher;
            /// <summary>
            /// Base matcher for prop LangName of type ICompound
            /// </summary>
            private IMatcher LangNamePropMatcher;

            public PgCommentOnTransformMatcher(IMatcher TypeNamePropMatcher, IMatcher LangNamePropMatcher)
            {
                this.TypeNamePropMatcher = TypeNamePropMatcher;
                this.LangNamePropMatcher = LangNamePropMatcher;
            }

            /// <summary>
            /// Other node types give MatchResult.Fail; otherwise each property result is combined
            /// into an initially successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;

                if (compound is PgCommentOnTransform)
                {
                    var c = (PgCommentOnTransform)compound;
                    retVal = new MatchResult(true);

                    // A TypeName failure is returned as is, so LangName is not evaluated.
                    var partialResult = TypeNamePropMatcher.MatchCompound(c.TypeName);
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    retVal = retVal.Combine(partialResult);

                    partialResult = LangNamePropMatcher.MatchCompound(c.LangName);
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
            /// An empty sequence means no match; for example two TypeName bindings, each allowing
            /// one LangName binding, yield two results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is PgCommentOnTransform)
                {
                    var c = (PgCommentOnTransform)compound;

                    foreach (var TypeName__Res in TypeNamePropMatcher.MultiMatchCompound(c.TypeName, bs, ctxt))
                    {
                        // Reassigning bs hands the TypeName bindings to the LangName matcher as
                        // its starting state.
                        bs = TypeName__Res;

                        foreach (var LangName__Res in LangNamePropMatcher.MultiMatchCompound(c.LangName, bs, ctxt))
                        {
                            bs = LangName__Res;

                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Output is (PgCommentOnTransform _: ((@`_.TypeName` :T)&amp;(@`_.LangName` :L))),
            /// with T and L appended by the property matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgCommentOnTransform _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.TypeName` :");
                TypeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.LangName` :");
                LangNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
