/*
 * Matches PgCopyCsvForceNotNull nodes. ColumnList is the only property checked, and one compound
 * matcher given to the constructor handles it. Match wraps that matcher's single result.
 * MultiMatchCompound passes its enumeration through, and GenerateMatchinePattern nests its text
 * under the node type.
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
        /// Tipo matcher for PgCopyCsvForceNotNull
        /// </summary>
        public class PgCopyCsvForceNotNullMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Base matcher for prop ColumnList of type ICompound
            /// </summary>
            private IMatcher ColumnListPropMatcher;

            public PgCopyCsvForceNotNullMatcher(IMatcher ColumnListPropMatcher)
            {
                this.ColumnListPropMatcher = ColumnListPropMatcher;
            }

            /// <summary>
            /// Other node types give MatchResult.Fail; a failed ColumnList result is returned as
            /// is, and a success is combined into a fresh successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;

                if (compound is PgCopyCsvForceNotNull)
                {
                    var c = (PgCopyCsvForceNotNull)compound;
                    retVal = new MatchResult(true);

                    var partialResult = ColumnListPropMatcher.MatchCompound(c.ColumnList);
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
            /// Each ColumnList binding is yielded unchanged, so the number of results equals what
            /// the ColumnList matcher produces from currBs; other node types yield none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is PgCopyCsvForceNotNull)
                {
                    var c = (PgCopyCsvForceNotNull)compound;

                    foreach (var ColumnList__Res in ColumnListPropMatcher.MultiMatchCompound(c.ColumnList, bs, ctxt))
                    {
                        bs = ColumnList__Res;

                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes (PgCopyCsvForceNotNull _: ((@`_.ColumnList` :M))), with M appended by the
            /// ColumnList matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgCopyCsvForceNotNull _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.ColumnList` :");
                ColumnListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
