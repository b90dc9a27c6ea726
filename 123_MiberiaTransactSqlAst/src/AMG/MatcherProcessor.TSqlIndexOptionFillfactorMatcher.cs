/*
 * Matches a TSqlIndexOptionFillfactor node against a pattern by handing its single Fillfactor
 * property to FillfactorPropMatcher, which the constructor stores. Match gives one result: it
 * fails when the node is of another type, returns the property matcher's own failed result
 * unchanged, and otherwise combines that result into a fresh success. MultiMatchCompound is the
 * backtracking form: it passes the incoming binding state through the property matcher and yields
 * each state it produces. GenerateMatchinePattern writes the textual pattern this matcher stands
 * for, with the property matcher's pattern nested inside it.
 */
#pragma warning disable
using System.Text;
using System.Collections.Generic;
using System.Collections.Immutable;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Sql.Ast.AMG;




namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
    public partial class TSqlIndexOptionFillfactorMatcher: BaseTypeMatcher
    {

        // Constructors

        public TSqlIndexOptionFillfactorMatcher(
            IMatcher FillfactorPropMatcher

        )
        {

            this.FillfactorPropMatcher = FillfactorPropMatcher;

        }

        // Match

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;

            if (compound is TSqlIndexOptionFillfactor)
            {

                var d = (TSqlIndexOptionFillfactor)compound;

                res = new MatchResult(true);

               
                IMatchResult matchFillfactor_r;

                matchFillfactor_r = this.FillfactorPropMatcher.MatchCompound(
                    d.Fillfactor);
                // A failed property match is returned as it is rather than as MatchResult.Fail, so
                // whatever the property matcher put in its result reaches the caller.
                if (!matchFillfactor_r.Success)
                {
                    return matchFillfactor_r;
                }
                res = res.Combine(matchFillfactor_r);

                
                }
            else
            {
                res = MatchResult.Fail;
            }

            return res;
        }

        // Multi match

        public override IEnumerable<IMatchResult> MultiMatchCompound(
              ICompound compound,
              IMatchResult currBs,
              IMatchContext ctxt
        )
        {
            IMatchResult resBacktrack = currBs;

            // A node of any other type yields an empty sequence, and each alternative the property
            // matcher finds becomes one result here.
            if (compound is TSqlIndexOptionFillfactor)
            {

                var d = (TSqlIndexOptionFillfactor)compound;

            
                {
                    foreach (var resBacktrack_matchFillfactor_r in
                        this.FillfactorPropMatcher.MultiMatchCompound(
                        d.Fillfactor, resBacktrack, ctxt))
                    {
                        resBacktrack = resBacktrack_matchFillfactor_r;
                        yield return resBacktrack;

                    }
                }

                
            }
        }

        // Pattern generation

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // With a property matcher that writes X, the output is (TSqlIndexOptionFillfactor _:
            // ((@`_.Fillfactor` :X))).
            builder.Append("(");
            builder.Append("TSqlIndexOptionFillfactor _");
            builder.Append(": (");

    builder.Append("(");
    builder.Append("@`_.Fillfactor` :");
    this.FillfactorPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");

                
            builder.Append(")");
            builder.Append(")");
        }
    }

    }
}
