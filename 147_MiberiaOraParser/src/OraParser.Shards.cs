/*
 * Parses a SHARDS clause: a SHARDS keyword token, "(", a name, ")" and a trailing sequence of
 * table-factor options, and returns the node made by CreateShardsClause as a SqlTableFactor. The
 * matching and backtracking follow one fixed nested order: each token test or sub-parse runs only
 * after the previous one succeeded. The name and the option sequence are each parsed from a
 * fragment bracketed by Save, then Rollback on failure or Sync and Commit on success. Any failure
 * leads to a reset to the root index and a default result.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using yms = Miberia.Ora.Sql.Ast;
using gms = Miberia.AnsiSql.AST;
using ymp = Miberia.Ora.Parser;
using gmp = Miberia.AnsiSql.Parser;
using py = Zenletia.Parsers.Coco;

namespace Miberia.Ora.Parser
{
    partial class OraParser
    {

        protected virtual gms.SqlTableFactor ShardsClause(in Fragment<py.Token> s)
        {
            // Keeps 0 when MλAlloc returns false; the closing Reset then uses that value.
            int rootIndex = 0;
            py.Token shardsToken = null;
            py.Token lparToken = null;
            gms.SqlName name = null;
            py.Token rparToken = null;
            IList<gms.ISqlTableFactorOption> options = default;
            
            CursorForFragment<py.Token> cursor;
            if (s.MλAlloc(out cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The null check guards MλMatch; an absent token and a non-SHARDS token are
                    // both passed to MλFailed.
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(ymp.Tokens._SHARDS, this, default))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        shardsToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(gmp.Tokens._LPAR, this, default))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                lparToken = cursor.c.Value;
                                // The saved mark lets a failed Name parse be rolled back; no other
                                // form of the name is tried afterwards.
                                cursor.c.Save();
                                var parsedName = this.Name(cursor.c.CreateFragment());
                                if (FailOps.MλIsFail(parsedName))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    name = parsedName;
                                    // After the name, the next token must be ")" or the whole
                                    // clause fails; there is no variant without the closing
                                    // parenthesis.
                                    if (cursor.c.MoveNext())
                                    {
                                        if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(gmp.Tokens._RPAR, this, default))
                                        {
                                            this.MλFailed(cursor.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(cursor.c.Value);
                                            rparToken = cursor.c.Value;
                                            cursor.c.Save();
                                            // The return value is used only for the failure test;
                                            // the options themselves come back through the out
                                            // list and go into the node as they are.
                                            if (!FailOps.MλIsFail(this.SeqTableFactorOption(cursor.c.CreateFragment(), out options)))
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                // Reached only on full success; SyncParent precedes
                                                // building the node from the SHARDS token, both
                                                // parentheses, the name and the options.
                                                cursor.c.SyncParent();
                                                return CreateShardsClause(shardsToken, lparToken, name, rparToken, options);
                                            }
                                            cursor.c.Rollback();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // All failure branches meet here, so the caller sees the cursor reset to rootIndex and
            // a default result.
            cursor.c.Reset(rootIndex);
            return default;
        }
    }
}
