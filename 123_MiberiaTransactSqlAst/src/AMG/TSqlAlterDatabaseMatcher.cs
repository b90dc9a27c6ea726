/*
 * Matches TSqlAlterDatabase nodes by checking two properties in order: DatabaseNameOrCurrent, a
 * two-way choice whose active branch is named by Kind, and then DatabaseOptions. Match stops at
 * the first failing property. MultiMatchCompound chains the two sub-matchers so that every name
 * result seeds the options matching. GenerateMatchinePattern prints both property patterns joined
 * by "&". The ChoiceMatcher carries both the branch it expects (Kind) and the matcher for that
 * branch (Matcher).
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
    public partial class TSqlAlterDatabaseMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Expects one branch of the choice. Its Kind must equal the node's, and its Matcher is
        /// applied to Value1 as a compound or to Value2 as an atom.
        /// </summary>
        private ChoiceMatcher DatabaseNameOrCurrentPropMatcher;
        private IMatcher DatabaseOptionsPropMatcher;
        public TSqlAlterDatabaseMatcher(ChoiceMatcher DatabaseNameOrCurrentPropMatcher, IMatcher DatabaseOptionsPropMatcher)
        {
            this.DatabaseNameOrCurrentPropMatcher = DatabaseNameOrCurrentPropMatcher;
            this.DatabaseOptionsPropMatcher = DatabaseOptionsPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is TSqlAlterDatabase concreteVariableDatabasenameorcurrent)
            {
                result = new MatchResult(true);
                IMatchResult databasenameorcurrentName;
                // Branches are compared before anything is matched. A node with Kind 2 against a
                // matcher with Kind 1 fails without calling the inner matcher, and so does any
                // Kind other than 1 or 2.
                if (concreteVariableDatabasenameorcurrent.DatabaseNameOrCurrent.Kind == DatabaseNameOrCurrentPropMatcher.Kind)
                {
                    if (concreteVariableDatabasenameorcurrent.DatabaseNameOrCurrent.Kind == 1)
                    {
                        databasenameorcurrentName = DatabaseNameOrCurrentPropMatcher.Matcher.MatchCompound(concreteVariableDatabasenameorcurrent.DatabaseNameOrCurrent.Value1);
                    }else if (concreteVariableDatabasenameorcurrent.DatabaseNameOrCurrent.Kind == 2)
                    {
                        databasenameorcurrentName = DatabaseNameOrCurrentPropMatcher.Matcher.MatchAtom(concreteVariableDatabasenameorcurrent.DatabaseNameOrCurrent.Value2);
                    }else{
                        databasenameorcurrentName = MatchResult.Fail;
                    }
                }else{
                    databasenameorcurrentName = MatchResult.Fail;
                }
                // The name is checked before the options, so a failing name returns its own result
                // and DatabaseOptions is never matched.
                if (!databasenameorcurrentName.Success)
                {
                    return databasenameorcurrentName;
                }
                result = result.Combine(databasenameorcurrentName);                
                IMatchResult databaseoptionsName = DatabaseOptionsPropMatcher.MatchCompound(concreteVariableDatabasenameorcurrent. DatabaseOptions);
                if (!databaseoptionsName.Success)
                {
                    return databaseoptionsName;
                }
                result = result.Combine(databaseoptionsName);                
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
            if (compound is TSqlAlterDatabase concreteVariableDatabasenameorcurrent)
            {
                // Uses the same branch rules as Match, but a Kind mismatch or an unknown Kind ends
                // the sequence with no results.
                if (concreteVariableDatabasenameorcurrent.DatabaseNameOrCurrent.Kind == DatabaseNameOrCurrentPropMatcher.Kind)
                {
                    IEnumerable<IMatchResult> databasenameorcurrentMatchResults_;
                    if (concreteVariableDatabasenameorcurrent.DatabaseNameOrCurrent.Kind == 1)
                    {
                        databasenameorcurrentMatchResults_ = DatabaseNameOrCurrentPropMatcher.Matcher.MultiMatchCompound(concreteVariableDatabasenameorcurrent.DatabaseNameOrCurrent.Value1, sSeqResult, ctxt);
                    }else if (concreteVariableDatabasenameorcurrent.DatabaseNameOrCurrent.Kind == 2)
                    {
                        databasenameorcurrentMatchResults_ = DatabaseNameOrCurrentPropMatcher.Matcher.MultiMatchAtom(concreteVariableDatabasenameorcurrent.DatabaseNameOrCurrent.Value2, sSeqResult, ctxt);
                    }else{
                        yield break;
                    }
                    // The nested loops give every combination, because each name result becomes
                    // the seed for matching DatabaseOptions. For example, 2 name results with 3
                    // option results each yield 6 results, while a name result with no option
                    // results yields none.
                    foreach (var resultSeqDatabasenameorcurrent in databasenameorcurrentMatchResults_)
                    {
                        // Reassigned before the inner call so that the options matcher starts from
                        // this name result, not from an option result left over from the previous
                        // outer pass.
                        sSeqResult = resultSeqDatabasenameorcurrent;
                        foreach (var resultSeqDatabaseoptions in DatabaseOptionsPropMatcher.MultiMatchCompound(concreteVariableDatabasenameorcurrent.DatabaseOptions, sSeqResult, ctxt))
                        {
                            sSeqResult = resultSeqDatabaseoptions;
                            yield return sSeqResult;
                        }
                    }
                }
            }
        }
        public override void GenerateMatchinePattern(StringBuilder builder) 
        {
            builder.Append("(");
            builder.Append("TSqlAlterDatabase _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.DatabaseNameOrCurrent` :");
                DatabaseNameOrCurrentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Properties are joined by "&", giving "(TSqlAlterDatabase _:
                // ((@`_.DatabaseNameOrCurrent` :<choice>)&(@`_.DatabaseOptions` :<options>)))".
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DatabaseOptions` :");
                DatabaseOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            builder.Append(")");
            builder.Append(")");
        }


    }
}
