/*
 * Matches TSqlServerCredential nodes through a single sub-matcher for their CredentialName
 * property. Match gives a single result, MultiMatchCompound streams results while forwarding the
 * caller's current result and context, and GenerateMatchinePattern produces the textual form. All
 * three use the sub-matcher set in the constructor.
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
    public partial class TSqlServerCredentialMatcher : BaseTypeMatcher
    {
        private IMatcher CredentialNamePropMatcher;
        public TSqlServerCredentialMatcher(IMatcher CredentialNamePropMatcher)
        {
            this.CredentialNamePropMatcher = CredentialNamePropMatcher;
        }
        /// <summary>
        /// Other node types give MatchResult.Fail. For this type the CredentialName sub-result
        /// decides: a failure is returned unchanged and a success is combined into a fresh
        /// successful result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is TSqlServerCredential concreteVariableName)
            {
                result = new MatchResult(true);
                IMatchResult names = CredentialNamePropMatcher.MatchCompound(concreteVariableName. CredentialName);
                if (!names.Success)
                {
                    return names;
                }
                result = result.Combine(names);                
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
            if (compound is TSqlServerCredential concreteVariableName)
            {
                // Sub-matcher results are yielded one for one, so the count equals what the
                // sub-matcher produces; a node of another type yields nothing.
                foreach (var resultSeqName in CredentialNamePropMatcher.MultiMatchCompound(concreteVariableName.CredentialName, sSeqResult, ctxt))
                {
                    sSeqResult = resultSeqName;
                    yield return sSeqResult;
                }
            }
        }
        /// <summary>
        /// Produces "(TSqlServerCredential _: ((@`_.CredentialName` :", then the sub-matcher's
        /// pattern, then ")))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) 
        {
            builder.Append("(");
            builder.Append("TSqlServerCredential _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.CredentialName` :");
                CredentialNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            builder.Append(")");
            builder.Append(")");
        }


    }
}
