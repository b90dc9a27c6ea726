/*
 * Matches TSqlAlterDatabaseCollateName nodes of the T-SQL syntax tree against a pattern built from
 * one sub-matcher for the CollateDatabaseName property. Match gives a single result.
 * MultiMatchCompound streams every result the sub-matcher yields, each seeded with the caller's
 * current result. GenerateMatchinePattern writes the pattern out as text. The sub-matcher is fixed
 * at construction and used by all three methods.
 */
#nullable enable
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class TSqlAlterDatabaseCollateNameMatcher : BaseTypeMatcher
    {
        private IMatcher CollateDatabaseNamePropMatcher;
        public TSqlAlterDatabaseCollateNameMatcher(IMatcher CollateDatabaseNamePropMatcher)
        {
            this.CollateDatabaseNamePropMatcher = CollateDatabaseNamePropMatcher;
        }
        /// <summary>
        /// A node of another type gives MatchResult.Fail. Otherwise a failing CollateDatabaseName
        /// match is returned as it is, and a success is combined into a fresh successful result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is TSqlAlterDatabaseCollateName concreteVariableCollatename)
            {
                result = new MatchResult(true);
                IMatchResult collatenameName = CollateDatabaseNamePropMatcher.MatchCompound(concreteVariableCollatename. CollateDatabaseName);
                if (!collatenameName.Success)
                {
                    return collatenameName;
                }
                result = result.Combine(collatenameName);                
            }
            else
            {
                result = MatchResult.Fail;
            }
            return result;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult sSeqResult = currBs;
            if (compound is TSqlAlterDatabaseCollateName concreteVariableCollatename)
            {
                // Each sub-matcher result is passed straight through, and a node of another type
                // makes the sequence empty.
                foreach (var resultSeqCollatename in CollateDatabaseNamePropMatcher.MultiMatchCompound(concreteVariableCollatename.CollateDatabaseName, sSeqResult, ctxt))
                {
                    sSeqResult = resultSeqCollatename;
                    yield return sSeqResult;
                }
            }
        }
        /// <summary>
        /// Writes "(TSqlAlterDatabaseCollateName _: ((@`_.CollateDatabaseName` :", then the
        /// sub-matcher's own pattern, then ")))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) 
        {
            builder.Append("(");
            builder.Append("TSqlAlterDatabaseCollateName _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.CollateDatabaseName` :");
                CollateDatabaseNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            builder.Append(")");
            builder.Append(")");
        }


    }
}
