/*
 * Recursive-descent, backtracking parse routines for HELP, SHOW and MODIFY statements, and for a
 * FROM clause that names either an error table or a comma-separated list of tables. Each method
 * tries its alternatives in a fixed order. Each alternative gets a cursor over the incoming token
 * fragment, matches keyword tokens one by one, and hands nested rules such as Name a child
 * fragment created after a Save. On success the alternative runs Sync, Commit and SyncParent, then
 * returns a node built by a Create factory or by the sub-rule; on any mismatch it resets to the
 * starting root index and moves on. When no alternative succeeds the method returns null, and the
 * leading HELP, SHOW or MODIFY token is passed in by the caller rather than read here.
 */
using System;
using System.Collections.Generic;

using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using static Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Tries two shapes in order and returns the first that matches: FROM ERROR TABLE FOR
        /// followed by a name, then FROM followed by one or more comma-separated names. The first
        /// success returns at once, so input such as FROM ERROR TABLE FOR t never reaches the
        /// name-list alternative. Returns null when neither shape matches. Being protected virtual,
        /// this rule can be overridden by a subclass.
        /// </summary>
        protected virtual TdFromHelpTable FromHelpTable(in Fragment<Token> s)
        {
            {
                //("FROM" "ERROR") "TABLE" "FOR" Name
                {
                    // A fresh cursor is used for each alternative; if MλAlloc returns false the
                    // whole block is skipped and control reaches the _109_forward label with
                    // nothing matched.
                    CursorForFragment<Token> reader = default;
                    if (s.MλAlloc(ref reader))
                    {
                        // The starting root index is kept so that a failure at any depth of the
                        // nested matches can go back to it before the next alternative is tried.
                        int index = reader.c.RootIndex;
                        // Each captured token stays null until its keyword matches; they reach the
                        // factory only on the success path, where all five have been set.
                        Token x135_from = null;
                        Token x136_error = null;
                        Token x137_table = null;
                        Token x138_for = null;
                        SqlName x52_Name = null;
                        if (reader.c.MoveNext())
                        {
                            // A null current value or a token that does not match FROM fails this
                            // alternative at the first step; MλFailed gets the offending value and
                            // control drops out of every nested block to the reset below.
                            if (reader.c.Value == null || !reader.c.Value.MλMatch(Tokens._FROM_, this)) { MλFailed(reader.c.Value); }
                            else
                            {
                                MλMatched(reader.c.Value);
                                x135_from = reader.c.Value;
                                if (reader.c.MoveNext())
                                {
                                    if (reader.c.Value == null || !reader.c.Value.MλMatch(Tokens._ERROR, this)) { MλFailed(reader.c.Value); }
                                    else
                                    {
                                        MλMatched(reader.c.Value);
                                        x136_error = reader.c.Value;
                                        if (reader.c.MoveNext())
                                        {
                                            if (reader.c.Value == null || !reader.c.Value.MλMatch(Tokens._TABLE, this)) { MλFailed(reader.c.Value); }
                                            else
                                            {
                                                MλMatched(reader.c.Value);
                                                x137_table = reader.c.Value;
                                                if (reader.c.MoveNext())
                                                {
                                                    if (reader.c.Value == null || !reader.c.Value.MλMatch(Tokens._FOR, this)) { MλFailed(reader.c.Value); }
                                                    else
                                                    {
                                                        MλMatched(reader.c.Value);
                                                        x138_for = reader.c.Value;
                                                        // The nested Name rule runs on a child fragment
                                                        // taken after Save; on every path this Save is
                                                        // followed by exactly one Rollback or Commit.
                                                        reader.c.Save();
                                                        var sç1 = reader.c.CreateFragment();
                                                        if (MλIsFail(x52_Name = this.Name(in sç1)))
                                                        {
                                                            reader.c.Rollback();
                                                        }
                                                        else
                                                        {
                                                            // Sync and Commit both run before jumping to the
                                                            // success label, so _112 is reached only after the
                                                            // Name parse has been accepted.
                                                            reader.c.Sync();
                                                            reader.c.Commit();
                                                            goto _112;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Every failure path in the nested matches ends here: the position returns
                        // to the saved root index and the jump skips the success block, moving on
                        // to the name-list alternative.
                        reader.c.Reset(index);
                        goto _109_forward;
                    _112:;
                        // Only the goto _112 path gets here; SyncParent runs before the node is
                        // built and returned.
                        reader.c.SyncParent();
                        return CreateFromHelpErrorTable(x135_from, x136_error, x137_table, x138_for, x52_Name);
                    }
                }
            // This label is the target of the failure jump and of a declined MλAlloc; the second
            // alternative starts here with its own cursor.
            _109_forward:;
            }
            {
                //"FROM" Name+$Semicolon("COMMA")
                {
                    CursorForFragment<Token> reader = default;
                    if (s.MλAlloc(ref reader))
                    {
                        int index = reader.c.RootIndex;
                        Token x139_from = null;
                        // Seq fills both lists by ref; the separator token given to Seq for the
                        // x141_Semicolon list is COMMA, not a semicolon.
                        IList<SqlName> x140_Name = null;
                        IList<Token> x141_Semicolon = null;
                        if (reader.c.MoveNext())
                        {
                            if (reader.c.Value == null || !reader.c.Value.MλMatch(Tokens._FROM_, this)) { MλFailed(reader.c.Value); }
                            else
                            {
                                MλMatched(reader.c.Value);
                                x139_from = reader.c.Value;
                                reader.c.Save();
                                var sç2 = reader.c.CreateFragment();
                                // Seq repeats Name with COMMA as separator, with bounds 1 and
                                // int.MaxValue, in line with the one-or-more in the grammar note.
                                // A FROM with no name after it therefore fails this alternative.
                                // The lambda calls Name on each child fragment it is handed.
                                if (!MλIsFail(Seq<SqlName, TdParser>(this, in sç2, (p, s2) => p.Name(in s2), Tokens._COMMA, ref x140_Name, ref x141_Semicolon, false, 1, int.MaxValue)))
                                {
                                    reader.c.Sync();
                                    reader.c.Commit();
                                    goto _114;
                                }
                                else { reader.c.Rollback(); }
                            }
                        }
                        // A failure of FROM or of the name list ends here; after the reset control
                        // jumps to _113_forward and the method returns null.
                        reader.c.Reset(index);
                        goto _113_forward;
                    _114:;
                        reader.c.SyncParent();
                        // Both lists go to the factory as Seq filled them, so the node receives
                        // the names and the separators together.
                        return CreateFromHelpTableName(x139_from, x140_Name, x141_Semicolon);
                    }
                }
            _113_forward:;
            }
            //FAIL
            return null;
        }

        /// <summary>
        /// Passes the statement after a MODIFY-position token to the database, profile and user
        /// rules, in that order, and returns the first result that is not a failure, or null. Each
        /// sub-rule receives the same leading token and a child fragment from the same root index.
        /// An earlier rule that succeeds hides the later ones, so this order decides which rule
        /// wins when more than one could accept the same tokens.
        /// </summary>
        private ISqlTopLevelStatement ModifyStatement(Token modify, in Fragment<Token> s)
        {
            {
                //ModifyDatabase
                {
                    CursorForFragment<Token> reader = default;
                    if (s.MλAlloc(ref reader))
                    {
                        int index = reader.c.RootIndex;
                        // Save comes before the child fragment is created, so the sub-rule's work
                        // can be undone with Rollback or kept with Commit.
                        reader.c.Save();
                        var fragment1 = reader.c.CreateFragment();
                        var sç1 = ModifyDatabase(modify, in fragment1);
                        if (MλIsFail(sç1))
                        {
                            reader.c.Rollback();
                        }
                        else
                        {
                            reader.c.Sync();
                            reader.c.Commit();
                            reader.c.SyncParent();
                            // SyncParent runs before the return, in the same Sync, Commit,
                            // SyncParent order used by every success path in this file.
                            return sç1;
                        }
                        // After a failed sub-rule, Rollback and then Reset to the root index both
                        // run before the profile alternative starts.
                        reader.c.Reset(index);
                        goto _115_forward;
                    }
                }
            _115_forward:;
            }
            {
                //ModifyProfile
                {
                    // The profile alternative builds its own cursor and fragment; nothing from the
                    // database attempt carries over except the reset position.
                    CursorForFragment<Token> reader = default;
                    if (s.MλAlloc(ref reader))
                    {
                        int index = reader.c.RootIndex;
                        reader.c.Save();
                        var fragment2 = reader.c.CreateFragment();
                        var sç2 = ModifyProfile(modify, in fragment2);
                        if (MλIsFail(sç2))
                        {
                            reader.c.Rollback();
                        }
                        else
                        {
                            reader.c.Sync();
                            reader.c.Commit();
                            reader.c.SyncParent();
                            return sç2;
                        }
                        reader.c.Reset(index);
                        goto _116_forward;
                    }
                }
            _116_forward:;
            }
            {
                //ModifyUser
                {
                    CursorForFragment<Token> reader = default;
                    if (s.MλAlloc(ref reader))
                    {
                        int index = reader.c.RootIndex;
                        reader.c.Save();
                        var fragment3 = reader.c.CreateFragment();
                        var sç3 = ModifyUser(modify, in fragment3);
                        if (MλIsFail(sç3))
                        {
                            reader.c.Rollback();
                        }
                        else
                        {
                            reader.c.Sync();
                            reader.c.Commit();
                            reader.c.SyncParent();
                            return sç3;
                        }
                        reader.c.Reset(index);
                        goto _117_forward;
                    }
                }
            _117_forward:;
            }
            //FAIL
            return null;
        }

        /// <summary>
        /// Matches VOLATILE, TABLE and a name after the HELP token the caller supplies, and returns
        /// the help-volatile-table node or null. HELP itself is not consumed here, so the first
        /// token read must be VOLATILE.
        /// </summary>
        private TdHelpVolatileTable HelpVolatileTable(Token help, in Fragment<Token> s)
        {
            {
                //HELP "VOLATILE" "TABLE" Name
                {
                    CursorForFragment<Token> reader = default;
                    if (s.MλAlloc(ref reader))
                    {
                        int index = reader.c.RootIndex;
                        Token x142_VOLATILE = null;
                        Token x143_TABLE = null;
                        SqlName x52_Name = null;
                        if (reader.c.MoveNext())
                        {
                            if (reader.c.Value == null || !reader.c.Value.MλMatch(Tokens._VOLATILE, this)) { MλFailed(reader.c.Value); }
                            else
                            {
                                MλMatched(reader.c.Value);
                                x142_VOLATILE = reader.c.Value;
                                if (reader.c.MoveNext())
                                {
                                    if (reader.c.Value == null || !reader.c.Value.MλMatch(Tokens._TABLE, this)) { MλFailed(reader.c.Value); }
                                    else
                                    {
                                        MλMatched(reader.c.Value);
                                        x143_TABLE = reader.c.Value;
                                        // The Name rule gets a child fragment only after VOLATILE
                                        // and TABLE have both matched; if the name fails, Rollback
                                        // runs and then the reset to the root index.
                                        reader.c.Save();
                                        var sç1 = reader.c.CreateFragment();
                                        if (MλIsFail(x52_Name = this.Name(in sç1)))
                                        {
                                            reader.c.Rollback();
                                        }
                                        else
                                        {
                                            reader.c.Sync();
                                            reader.c.Commit();
                                            goto _119;
                                        }
                                    }
                                }
                            }
                        }
                        reader.c.Reset(index);
                        goto _118_forward;
                    _119:;
                        reader.c.SyncParent();
                        // The caller's help token is passed through unchanged, alongside the two
                        // keyword tokens and the name matched here.
                        return CreateHelpVolatileTable(help, x142_VOLATILE, x143_TABLE, x52_Name);
                    }
                }
            _118_forward:;
            }
            // Null is the failure result, and it is also what is returned when MλAlloc declines a
            // cursor.
            return null;
        }

        /// <summary>
        /// Matches ERROR, TABLE, FOR and a name after the supplied HELP token. This is the same
        /// shape as the first alternative of FromHelpTable, but keyed by HELP instead of FROM.
        /// Returns null if any of the four parts fails.
        /// </summary>
        private TdHelpErrorTable HelpErrorTable(Token help, in Fragment<Token> s)
        {
            {
                //HELP "ERROR" "TABLE" "FOR" Name
                {
                    CursorForFragment<Token> reader = default;
                    if (s.MλAlloc(ref reader))
                    {
                        int index = reader.c.RootIndex;
                        Token x144_ERROR = null;
                        Token x32_TABLE = null;
                        Token x34_FOR = null;
                        SqlName x52_Name = null;
                        if (reader.c.MoveNext())
                        {
                            if (reader.c.Value == null || !reader.c.Value.MλMatch(Tokens._ERROR, this)) { MλFailed(reader.c.Value); }
                            else
                            {
                                MλMatched(reader.c.Value);
                                x144_ERROR = reader.c.Value;
                                if (reader.c.MoveNext())
                                {
                                    if (reader.c.Value == null || !reader.c.Value.MλMatch(Tokens._TABLE, this)) { MλFailed(reader.c.Value); }
                                    else
                                    {
                                        MλMatched(reader.c.Value);
                                        x32_TABLE = reader.c.Value;
                                        if (reader.c.MoveNext())
                                        {
                                            if (reader.c.Value == null || !reader.c.Value.MλMatch(Tokens._FOR, this)) { MλFailed(reader.c.Value); }
                                            else
                                            {
                                                MλMatched(reader.c.Value);
                                                x34_FOR = reader.c.Value;
                                                // The name is the last part; as in the other rules,
                                                // the jump to _121 happens only after Sync and
                                                // Commit.
                                                reader.c.Save();
                                                var sç2 = reader.c.CreateFragment();
                                                if (MλIsFail(x52_Name = this.Name(in sç2)))
                                                {
                                                    reader.c.Rollback();
                                                }
                                                else
                                                {
                                                    reader.c.Sync();
                                                    reader.c.Commit();
                                                    goto _121;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        reader.c.Reset(index);
                        goto _120_forward;
                    _121:;
                        reader.c.SyncParent();
                        // For HELP ERROR TABLE FOR t the factory receives the HELP token, the
                        // ERROR, TABLE and FOR tokens, and the name t.
                        return CreateHelpErrorTable(help, x144_ERROR, x32_TABLE, x34_FOR, x52_Name);
                    }
                }
            _120_forward:;
            }
            return null;
        }

        /// <summary>
        /// The shortest help form: TABLE then a name after the supplied HELP token. TABLE must be
        /// the very first token read, so input that starts with VOLATILE or ERROR fails here at the
        /// first match and yields null.
        /// </summary>
        private TdHelpTable HelpTable(Token help, in Fragment<Token> s)
        {
            {
                //HELP TABLE Name
                {
                    CursorForFragment<Token> reader = default;
                    if (s.MλAlloc(ref reader))
                    {
                        int index = reader.c.RootIndex;
                        Token x32_TABLE = null;
                        SqlName x52_Name = null;
                        if (reader.c.MoveNext())
                        {
                            if (reader.c.Value == null || !reader.c.Value.MλMatch(Tokens._TABLE, this)) { MλFailed(reader.c.Value); }
                            else
                            {
                                MλMatched(reader.c.Value);
                                x32_TABLE = reader.c.Value;
                                reader.c.Save();
                                var sç3 = reader.c.CreateFragment();
                                // The result is assigned inside the condition, so x52_Name holds
                                // whatever Name returned even when the test reports failure; it is
                                // used only on the success path.
                                if (MλIsFail(x52_Name = this.Name(in sç3)))
                                {
                                    reader.c.Rollback();
                                }
                                else
                                {
                                    reader.c.Sync();
                                    reader.c.Commit();
                                    goto _123;
                                }
                            }
                        }
                        reader.c.Reset(index);
                        goto _122_forward;
                    _123:;
                        reader.c.SyncParent();
                        // For HELP TABLE t the node receives the HELP token, the TABLE token and
                        // the name t.
                        return CreateHelpTable(help, x32_TABLE, x52_Name);
                    }
                }
            _122_forward:;
            }
            return null;
        }

        /// <summary>
        /// Matches CONSTRAINT and a name after the supplied HELP token; returns null when
        /// CONSTRAINT is absent or the Name rule fails.
        /// </summary>
        private TdHelpConstraint HelpConstraint(Token help, in Fragment<Token> s)
        {
            {
                //HELP "CONSTRAINT" Name
                {
                    CursorForFragment<Token> reader = default;
                    if (s.MλAlloc(ref reader))
                    {
                        int index = reader.c.RootIndex;
                        Token x145_CONSTRAINT = null;
                        SqlName x52_Name = null;
                        if (reader.c.MoveNext())
                        {
                            if (reader.c.Value == null || !reader.c.Value.MλMatch(Tokens._CONSTRAINT, this)) { MλFailed(reader.c.Value); }
                            else
                            {
                                MλMatched(reader.c.Value);
                                x145_CONSTRAINT = reader.c.Value;
                                reader.c.Save();
                                var sç4 = reader.c.CreateFragment();
                                if (MλIsFail(x52_Name = this.Name(in sç4)))
                                {
                                    reader.c.Rollback();
                                }
                                else
                                {
                                    reader.c.Sync();
                                    reader.c.Commit();
                                    goto _125;
                                }
                            }
                        }
                        reader.c.Reset(index);
                        goto _124_forward;
                    _125:;
                        reader.c.SyncParent();
                        // The three values passed here are the HELP token, the matched CONSTRAINT
                        // token and the parsed name.
                        return CreateHelpConstraint(help, x145_CONSTRAINT, x52_Name);
                    }
                }
            _124_forward:;
            }
            return null;
        }

        /// <summary>
        /// Chooses between the QCD statistics rule and the plain statistics rule, trying
        /// HelpStatisticsQcd first. Whichever succeeds first is returned as the shared base type,
        /// and null means both failed. Both calls receive the same HELP token and a fresh child
        /// fragment after a reset to the same root index.
        /// </summary>
        private TdHelpStatisticsBase HelpStatisticsBase(Token help, in Fragment<Token> s)
        {
            {
                //HelpStatisticsQcd
                {
                    CursorForFragment<Token> reader = default;
                    if (s.MλAlloc(ref reader))
                    {
                        int index = reader.c.RootIndex;
                        reader.c.Save();
                        var fragment5 = reader.c.CreateFragment();
                        // If the QCD form fails, Rollback and Reset bring the position back to the
                        // root index, so the plain statistics rule sees the same tokens.
                        var sç5 = HelpStatisticsQcd(help, in fragment5);
                        if (MλIsFail(sç5))
                        {
                            reader.c.Rollback();
                        }
                        else
                        {
                            reader.c.Sync();
                            reader.c.Commit();
                            reader.c.SyncParent();
                            return sç5;
                        }
                        reader.c.Reset(index);
                        goto _126_forward;
                    }
                }
            _126_forward:;
            }
            {
                //HelpStatistics
                {
                    CursorForFragment<Token> reader = default;
                    if (s.MλAlloc(ref reader))
                    {
                        int index = reader.c.RootIndex;
                        reader.c.Save();
                        var fragment6 = reader.c.CreateFragment();
                        // The plain statistics rule is tried only after the QCD rule has failed or
                        // been skipped.
                        var sç6 = HelpStatistics(help, in fragment6);
                        if (MλIsFail(sç6))
                        {
                            reader.c.Rollback();
                        }
                        else
                        {
                            reader.c.Sync();
                            reader.c.Commit();
                            reader.c.SyncParent();
                            return sç6;
                        }
                        reader.c.Reset(index);
                        goto _127_forward;
                    }
                }
            _127_forward:;
            }
            // Null here tells the caller that neither statistics form matched.
            return null;
        }

        /**
        SHOW_STATEMENT
          => SHOW_MAP
           | SHOW_STATISTICS_QCD
           | SHOW_STATISTICS
           | SHOW_TABLE
           | SHOW_OBJECT
        */
        // Start Show
        private ISqlTopLevelStatement ShowStatement(Token show, in Fragment<Token> s)
        {
            {
                //ShowMap
                {
                    // Tries ShowMap, ShowStatisticsQCD, ShowStatistics, ShowTable and
                    // ShowObjectStatement in that order and returns the first result that is not a
                    // failure, or null. Statistics input is offered to the QCD rule before the
                    // plain rule, and the object statement sees only input the four earlier rules
                    // rejected. Each alternative gets a new cursor and a child fragment taken
                    // after Save, all starting from the same root index.
                    CursorForFragment<Token> reader = default;
                    if (s.MλAlloc(ref reader))
                    {
                        int index = reader.c.RootIndex;
                        reader.c.Save();
                        var fragment2 = reader.c.CreateFragment();
                        // The SHOW token goes to each sub-rule unchanged; the sub-rules read only
                        // the tokens that follow it.
                        var sç2 = ShowMap(show, in fragment2);
                        if (MλIsFail(sç2))
                        {
                            reader.c.Rollback();
                        }
                        else
                        {
                            reader.c.Sync();
                            reader.c.Commit();
                            reader.c.SyncParent();
                            return sç2;
                        }
                        reader.c.Reset(index);
                        goto _128_forward;
                    }
                }
            _128_forward:;
            }
            {
                //ShowStatisticsQCD
                {
                    CursorForFragment<Token> reader = default;
                    if (s.MλAlloc(ref reader))
                    {
                        int index = reader.c.RootIndex;
                        reader.c.Save();
                        var fragment3 = reader.c.CreateFragment();
                        // This runs only after ShowMap has failed and the position has been reset
                        // to the root index.
                        var sç3 = ShowStatisticsQCD(show, in fragment3);
                        if (MλIsFail(sç3))
                        {
                            reader.c.Rollback();
                        }
                        else
                        {
                            reader.c.Sync();
                            reader.c.Commit();
                            reader.c.SyncParent();
                            return sç3;
                        }
                        reader.c.Reset(index);
                        goto _129_forward;
                    }
                }
            _129_forward:;
            }
            {
                //ShowStatistics
                {
                    CursorForFragment<Token> reader = default;
                    if (s.MλAlloc(ref reader))
                    {
                        int index = reader.c.RootIndex;
                        reader.c.Save();
                        var fragment4 = reader.c.CreateFragment();
                        // Plain statistics is tried after the QCD variant, so input that both
                        // could accept goes to ShowStatisticsQCD.
                        var sç4 = ShowStatistics(show, in fragment4);
                        if (MλIsFail(sç4))
                        {
                            reader.c.Rollback();
                        }
                        else
                        {
                            reader.c.Sync();
                            reader.c.Commit();
                            reader.c.SyncParent();
                            return sç4;
                        }
                        reader.c.Reset(index);
                        goto _130_forward;
                    }
                }
            _130_forward:;
            }
            {
                //ShowTable
                {
                    CursorForFragment<Token> reader = default;
                    if (s.MλAlloc(ref reader))
                    {
                        int index = reader.c.RootIndex;
                        reader.c.Save();
                        var fragment5 = reader.c.CreateFragment();
                        // The table form is reached only if the map and both statistics forms have
                        // failed.
                        var sç5 = ShowTable(show, in fragment5);
                        if (MλIsFail(sç5))
                        {
                            reader.c.Rollback();
                        }
                        else
                        {
                            reader.c.Sync();
                            reader.c.Commit();
                            reader.c.SyncParent();
                            return sç5;
                        }
                        reader.c.Reset(index);
                        goto _131_forward;
                    }
                }
            _131_forward:;
            }
            {
                //ShowObjectStatement
                {
                    CursorForFragment<Token> reader = default;
                    if (s.MλAlloc(ref reader))
                    {
                        int index = reader.c.RootIndex;
                        reader.c.Save();
                        var fragment6 = reader.c.CreateFragment();
                        // This is the last alternative, reached only if all four earlier rules
                        // failed or were skipped.
                        var sç6 = ShowObjectStatement(show, in fragment6);
                        if (MλIsFail(sç6))
                        {
                            reader.c.Rollback();
                        }
                        else
                        {
                            reader.c.Sync();
                            reader.c.Commit();
                            reader.c.SyncParent();
                            return sç6;
                        }
                        // After this final reset the method falls through to return null.
                        reader.c.Reset(index);
                        goto _132_forward;
                    }
                }
            _132_forward:;
            }
            //FAIL
            return null;
        }
        // End Show
    }
}
