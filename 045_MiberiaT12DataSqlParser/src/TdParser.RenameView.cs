/*
 * Parses the view form of a rename, where the caller has already consumed RENAME and passes that
 * token in. It reads VIEW, the old name, an AS or TO keyword and the new name, in that order. Each
 * sub-rule is given a fragment created right after a Save. A success is merged with Sync and
 * Commit, and a failure is dropped with Rollback. Any failed step then falls through to a reset
 * and a null result.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// RENAME VIEW name {AS | TO} name, after RENAME (the rule RenameStatement tries it after RENAME
        /// TABLE and RENAME TRIGGER). Written as RenameTrigger: null, with the cursor reset, when the text
        /// after RENAME is not a view rename.
        /// </summary>
        protected virtual ISqlTopLevelStatement RenameView(Token rename, in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // Only a wrong keyword here records a failure. Running out of tokens, or a
                    // failed name or AS/TO sub-rule, just rolls back without one.
                    if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._VIEW, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Token view = cursor.c.Value;
                        // Marks the position after VIEW so that a failed old name can be rolled
                        // back to it.
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        SqlName oldName = this.Name(ref fragment);
                        if (oldName.MλIsFail())
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // Commit closed the previous save, so each later part takes its own
                            // rollback point before its sub-rule runs.
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            TdAsOrToKeyword asOrTo = AsOrToKeyword(fragment);
                            if (asOrTo.MλIsFail())
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                SqlName newName = this.Name(ref fragment);
                                if (newName.MλIsFail())
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    // Runs only on the success path, just before the node is
                                    // built.
                                    cursor.c.SyncParent();
                                    return CreateRenameView(rename, view, oldName, asOrTo, newName);
                                }
                            }
                        }
                    }
                }
            }
            // Every failed step ends here, returning the cursor to where this rule started so the
            // caller can try another rule.
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
