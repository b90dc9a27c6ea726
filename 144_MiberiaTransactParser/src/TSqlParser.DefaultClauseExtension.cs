/*
 * Extends the base SQL parser so that a column DEFAULT constraint may be followed by an optional
 * WITH VALUES clause. It uses the same cursor protocol of Save, Commit, Rollback and Reset, and
 * the same MatchNextToken helper, as TSqlParser's other rules.
 */
namespace Miberia.Transact.Parser
{
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Parsers.Coco;

    using Miberia.AnsiSql.AST;
    using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
    using Miberia.Transact.Sql.Ast;

    /// <summary>
    /// Parser for the Transact-SQL (T-SQL) Database Language.
    /// </summary>
    public partial class TSqlParser
    {
        /// <summary>
        /// Requires the base DefaultClause; if it fails, the rule rolls back, resets and returns
        /// null. WITH VALUES is then tried as an optional suffix. ndef is passed unchanged to the
        /// factory, together with the parsed clause and either the WITH VALUES node or null.
        /// </summary>
        protected override SqlColumnConstraint DefaultColumnConstraint(SqlConstraintNameDefinition ndef, in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> localpos = default;
            int script_index = 0; SqlDefaultClause t_withvaluesholder_local2 = null; TSqlWithValues t_valuesclauseholder_local3 = null;
            if (s.MλAlloc(ref localpos))
            {
                script_index = localpos.c.RootIndex;
                localpos.c.Save();
                Fragment<Token> t_withvaluesholder1 = localpos.c.CreateFragment();
                SqlDefaultClause t_withvaluesholder = this.DefaultClause(ref t_withvaluesholder1);
                if (MatcherOps.MλIsFail(t_withvaluesholder))
                {
                    localpos.c.Rollback();
                    localpos.c.Reset(script_index);
                    return null;
                }
                localpos.c.Sync();
                localpos.c.Commit();
                t_withvaluesholder_local2 = t_withvaluesholder;

                // The double Save pairs with the Rollback and Restore on failure, so a missing
                // WITH VALUES leaves the cursor right after the default clause.
                localpos.c.Save();
                localpos.c.Save();
                Fragment<Token> t_valuesclauseholder1 = localpos.c.CreateFragment();
                TSqlWithValues t_valuesclauseholder = this.WithValues(in t_valuesclauseholder1);
                if (MatcherOps.MλIsFail(t_valuesclauseholder))
                {
                    localpos.c.Rollback();
                    localpos.c.Restore();
                }
                else
                {
                    localpos.c.Sync();
                    localpos.c.Commit();
                    t_valuesclauseholder_local3 = t_valuesclauseholder;
                }
            }
            else
            {
                // When allocation fails, no default clause was parsed, so no constraint is created.
                return null;
            }
            localpos.c.SyncParent();
            return CreateDefaultColumnConstraint(ndef, t_withvaluesholder_local2, t_valuesclauseholder_local3);
        }

        /// <summary>
        /// Matches WITH followed by VALUES. For "WITH PASSWORD" the second test fails, so the rule
        /// resets and returns null, and DefaultColumnConstraint rolls back, leaving that WITH
        /// unconsumed.
        /// </summary>
        protected virtual TSqlWithValues WithValues(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> localpos = default;
            int script_index = 0; Token t_WITH = null; Token t_VALUES = null;
            if (s.MλAlloc(ref localpos))
            {
                script_index = localpos.c.RootIndex;
                if (this.MatchNextToken(ref localpos, static (token, parser) => token.MλMatch<RObjectType>(SqlTokens._WITH, parser, default)))
                {
                    t_WITH = localpos.c.Value;
                    if (this.MatchNextToken(ref localpos, static (token, parser) => token.MλMatch<RObjectType>(SqlTokens._VALUES, parser, default)))
                    {
                        t_VALUES = localpos.c.Value;
                        localpos.c.SyncParent();
                        return CreateWithValues(t_WITH, t_VALUES);
                    }
                }
            }
            localpos.c.Reset(script_index);
            return null;
        }
    }
}
