/*
 * Matches a SqlDollarExpression node by testing its Number property as an atom with one child
 * matcher. Match returns a single result, MultiMatchCompound streams every alternative the child
 * offers starting from the caller's state, and GenerateMatchinePattern writes the pattern text.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class SqlDollarExpressionMatcher : BaseTypeMatcher 
        {
            /// <summary>
            /// This receives Number through MatchAtom or MultiMatchAtom, never through the compound
            /// methods.
            /// </summary>
            IMatcher NumberPropMatcher;

            public SqlDollarExpressionMatcher(IMatcher NumberPropMatcher)
            {
                this.NumberPropMatcher = NumberPropMatcher;
            }

            /// <summary>
            /// An input of another type, including null, gives MatchResult.Fail. Otherwise the
            /// child's failure is returned as is, or its success is combined into new
            /// MatchResult(true).
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult __MatchResult__;
                if(compound is SqlDollarExpression)
                {
                    SqlDollarExpression __Compound__ = (SqlDollarExpression)compound;
                        __MatchResult__ = new MatchResult(true);

                    IMatchResult __ChildMatchResult__;

                    // Number is cast to Atom so that it goes to MatchAtom, since Number is an atom
                    // rather than a compound.
                    __ChildMatchResult__ = NumberPropMatcher.MatchAtom((Atom)__Compound__.Number);
                    if (!__ChildMatchResult__.Success)
                        return __ChildMatchResult__;
                    __MatchResult__ = __MatchResult__.Combine(__ChildMatchResult__);
                }
                else __MatchResult__ = MatchResult.Fail;
                return __MatchResult__;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __MatchResult__ = currBs;

                if (compound is SqlDollarExpression)
                {
                    SqlDollarExpression __Compound__ = (SqlDollarExpression)compound;

                        // Each atom match starts from currBs and is yielded directly. A wrong node
                        // type yields nothing.
                        foreach (var NumberPropMatchResult in NumberPropMatcher.MultiMatchAtom(__Compound__.Number, __MatchResult__, ctxt))
                        {
                            __MatchResult__ = NumberPropMatchResult;
                            yield return __MatchResult__;
                        }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For example, a child writing X produces (SqlDollarExpression _: ((@`_.Number`
                // :X))).
                builder.Append("("); //Open pattern
                    builder.Append("SqlDollarExpression _");

                    builder.Append(": (");                  //Open Child extractors
                    {
                        builder.Append("("); //Open pattern
                            builder.Append("@`_.Number` :");
                        NumberPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")"); //Close pattern
                    }
                    builder.Append(")");                    //Close Child extractors
                
                builder.Append(")"); //Close pattern
            }
        }
    }
}
