/*
 * Parses seven ALTER TABLE option forms from a token fragment: DROP of a check, a foreign key, a
 * named constraint, an identity or a period, plus RENAME and MODIFY. Each method allocates a
 * cursor over the fragment and records its root index. It matches keywords with Match and reports
 * each attempt through MatchDone or MatchFailed. Nested pieces go to sub-rule methods such as
 * Name, ReferentialConstraintDefinition, PeriodSpecification and CheckConstraintDefinition, each
 * run on a fragment cut from the cursor. On success the method calls SyncParent and passes the
 * captured tokens and nodes to the matching Create factory. On failure it resets to the root index
 * and returns default.
 */
using System.Text.RegularExpressions;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser: SqlParser
{
    /// <summary>
    /// Accepts DROP, then optionally CONSTRAINT and a Name, then CHECK, trying three readings in
    /// order: with CONSTRAINT and a name, with a name only, and with neither. If CHECK cannot be
    /// matched, control falls back to the next reading instead of failing at once. Only when the
    /// last reading also fails does the method reset and return default.
    /// </summary>
    protected virtual TdAlterOptionsDropCheck AlterOptionsDropCheck(in Fragment<Token> s)
    {
        var cur = new CursorForFragment<Token>();
        // Bit 0x1 means the CONSTRAINT reading is spent, so the next fallback rewinds to the
        // name-only reading. Bit 0x2 means the name has also been given up, so any further failure
        // ends the parse.
        var fail = 0u;

        int rollback_26a7d03408d54c9ea51e88b2e8b9ab71 = 0;
        Token _DROP_e7217f3d7f804a8bbc1b19fefcf4a8d7 = default;
        Token _CONSTRAINT_8725559ee38c415ba374c453a3fe31d9 = default;
        SqlName name = default;
        SqlName tempname = default;
        Token _CHECK_26db8155efb84064a262bb41abbc67b0 = default;
        // These snapshots hold the values from before an attempt, so a fallback can undo whatever
        // a failed attempt assigned.
        Token temp_CONSTRAINT_8725559ee38c415ba374c453a3fe31d9 = _CONSTRAINT_8725559ee38c415ba374c453a3fe31d9;
        SqlName temptempname = tempname;
        if (!s.Alloc(out cur)) goto if_not_26a7d03408d54c9ea51e88b2e8b9ab71_0;

        // Every failure path ends in Reset with this index, so the caller's fragment is left as it
        // was when no option matches.
        rollback_26a7d03408d54c9ea51e88b2e8b9ab71 = cur.RootIndex;
        if (!cur.MoveNext()) goto fail_26a7d03408d54c9ea51e88b2e8b9ab71_4;

        if (cur.Value?.Match(Tokens._DROP) != true) { MatchFailed(cur.Value); goto fail_26a7d03408d54c9ea51e88b2e8b9ab71_4; }
        MatchDone ( cur.Value );
        _DROP_e7217f3d7f804a8bbc1b19fefcf4a8d7 = cur.Value;

        // Clearing 0x2 starts the parse in the first reading, where a name is still allowed.
        fail &= 0xFFFFFFFD;
        temptempname = tempname;
        // This Save marks the position just after DROP, which is where Restore rewinds to when the
        // CONSTRAINT reading is abandoned.
        cur.Save();
        // With no token after DROP, the CONSTRAINT reading is marked spent and the name attempt
        // runs directly.
        if (!cur.MoveNext ( )) { fail |= 0x1; goto alternative_not_26a7d03408d54c9ea51e88b2e8b9ab71_1; }

        fail &= 0xFFFFFFFE;
        temp_CONSTRAINT_8725559ee38c415ba374c453a3fe31d9 = _CONSTRAINT_8725559ee38c415ba374c453a3fe31d9;

        // A mismatch here is not fatal: the fallback at the alternative label retries from the
        // same spot without CONSTRAINT.
        if (cur.Value?.Match(Tokens._CONSTRAINT) != true) { MatchFailed(cur.Value); goto alternative_add_7f0d701bb0574b60bbbbe7a6dabd4da0_0; }
        MatchDone ( cur.Value );
        _CONSTRAINT_8725559ee38c415ba374c453a3fe31d9 = cur.Value;
        alternative_not_26a7d03408d54c9ea51e88b2e8b9ab71_1:

        cur.Save();
        var frag_Name_4c582c958f29415f8ba2d7cefd7e9432 = cur.CreateFragment ( );
        // The sub-rule works on its own fragment of the cursor. The outer cursor is Rollback-ed to
        // the Save on failure, or Sync-ed and Commit-ed on success so that it advances past the
        // name.
        if (Matcher.MatcherOps.IsFail( name = (((Name (frag_Name_4c582c958f29415f8ba2d7cefd7e9432))))))
        {
            cur.Rollback();
            goto alternative_add_7f0d701bb0574b60bbbbe7a6dabd4da0_0;
        }
        cur.Sync();
        cur.Commit();
        tempname = name;
// The name-less reading re-enters here directly, skipping both CONSTRAINT and the name, so only
// DROP CHECK remains to match.
alternative_not_26a7d03408d54c9ea51e88b2e8b9ab71_2:

        if (!cur.MoveNext ( )) goto if_not_26a7d03408d54c9ea51e88b2e8b9ab71_0;

        if (cur.Value?.Match(Tokens._CHECK) != true) { MatchFailed(cur.Value); goto if_not_26a7d03408d54c9ea51e88b2e8b9ab71_0; }

        MatchDone ( cur.Value );
        _CHECK_26db8155efb84064a262bb41abbc67b0 = cur.Value;
        goto option_done_26a7d03408d54c9ea51e88b2e8b9ab71_3;
if_not_26a7d03408d54c9ea51e88b2e8b9ab71_0:

        if ((fail & 2) != 0) goto fail_26a7d03408d54c9ea51e88b2e8b9ab71_4;
// Fallback chain example for DROP CHECK. CONSTRAINT does not match, so 0x1 is set, the cursor is
// restored and Name is tried on the CHECK token. If Name rejects it, control returns here with 0x1
// set and moves to the next label, where 0x2 is set and CHECK is matched without a name.
alternative_add_7f0d701bb0574b60bbbbe7a6dabd4da0_0:
        if ((fail & 1) != 0) goto option_add_448be84431d74696884db423a7024f7d_1;
        fail |= 0x1;
        cur.Restore();
        _CONSTRAINT_8725559ee38c415ba374c453a3fe31d9 = temp_CONSTRAINT_8725559ee38c415ba374c453a3fe31d9;
        goto alternative_not_26a7d03408d54c9ea51e88b2e8b9ab71_1;
// This is the second-level fallback: it abandons the name, restores tempname from its snapshot and
// jumps to the CHECK match.
option_add_448be84431d74696884db423a7024f7d_1:

        cur.Rollback();
        if ((fail & 0x2) != 0) goto fail_26a7d03408d54c9ea51e88b2e8b9ab71_4;
        fail |= 0x2;
        tempname = temptempname;
        goto alternative_not_26a7d03408d54c9ea51e88b2e8b9ab71_2;
fail_26a7d03408d54c9ea51e88b2e8b9ab71_4:
        
        cur.Reset(rollback_26a7d03408d54c9ea51e88b2e8b9ab71);
        goto matched_not_26a7d03408d54c9ea51e88b2e8b9ab71;
option_done_26a7d03408d54c9ea51e88b2e8b9ab71_3:
        cur.SyncParent();
        // Depending on the reading that succeeded, the CONSTRAINT token and the name may be
        // default. The DROP and CHECK tokens are always set on this path.
        return CreateAlterOptionsDropCheck ( _DROP_e7217f3d7f804a8bbc1b19fefcf4a8d7, _CONSTRAINT_8725559ee38c415ba374c453a3fe31d9, tempname, _CHECK_26db8155efb84064a262bb41abbc67b0);
matched_not_26a7d03408d54c9ea51e88b2e8b9ab71:
        return default;
    }
    /// <summary>
    /// Accepts DROP, an optional CONSTRAINT Name, and then a referential constraint definition. It
    /// tries two readings: first with the CONSTRAINT clause, and if that or the definition fails,
    /// again directly after DROP. A failure in the second reading resets and returns default.
    /// </summary>
    protected virtual TdAlterOptionsDropForeign AlterOptionsDropForeign(in Fragment<Token> s)
    {
        var cur = new CursorForFragment<Token>();
        var fail = 0u;

        int rollback_09b87af2cb634c2f8a301bde066e6ae2 = 0;
        Token _DROP_317b71cc4fd94803aad2a9fa0aaa46cd = default;
        Token _CONSTRAINT_856c028f91c940cebaf485d62ffc4156 = default;
        SqlName name = default;
        SqlName tempname = default;
        SqlReferentialConstraintDefinition constraint = default;
        SqlReferentialConstraintDefinition fkdef = default;
        (SqlName, Token) temptempname = default;
        if (!s.Alloc(out cur)) goto alternative_add_4624ae633e9244699ca9c8aec32ca498_0;

        rollback_09b87af2cb634c2f8a301bde066e6ae2 = cur.RootIndex;
        if (!cur.MoveNext()) goto if_not_09b87af2cb634c2f8a301bde066e6ae2_0;

        if (cur.Value?.Match(Tokens._DROP) != true) { MatchFailed(cur.Value); goto if_not_09b87af2cb634c2f8a301bde066e6ae2_0; }
        MatchDone ( cur.Value );
        _DROP_317b71cc4fd94803aad2a9fa0aaa46cd = cur.Value;

        cur.Save();
        // With nothing after DROP, the CONSTRAINT reading is skipped and the definition is
        // attempted at once.
        if (!cur.MoveNext ( )) { fail |= 0x1; goto alternative_not_09b87af2cb634c2f8a301bde066e6ae2_2; }

        fail &= 0xFFFFFFFE;
        temptempname = new ( tempname, _CONSTRAINT_856c028f91c940cebaf485d62ffc4156 );

        if (cur.Value?.Match(Tokens._CONSTRAINT) != true) { MatchFailed(cur.Value); goto alternative_add_4624ae633e9244699ca9c8aec32ca498_0; }
        MatchDone ( cur.Value );
        _CONSTRAINT_856c028f91c940cebaf485d62ffc4156 = cur.Value;

        cur.Save();
        var frag_Name_21c966393f8248e8a4df2a5c133f194d = cur.CreateFragment ( );
        if (Matcher.MatcherOps.IsFail( name = (((Name (frag_Name_21c966393f8248e8a4df2a5c133f194d))))))
        {
            cur.Rollback();
            goto alternative_add_4624ae633e9244699ca9c8aec32ca498_0;
        }
        cur.Sync();
        cur.Commit();
        tempname = name;
alternative_not_09b87af2cb634c2f8a301bde066e6ae2_2:
        cur.Save();
        var frag_ReferentialConstraintDefinition_3fc35f35be4c427b931b06bea9c3ab47 = cur.CreateFragment ( );
        // The definition is the only required part after DROP. Its failure sends control to the
        // fallback, whether or not the CONSTRAINT clause matched before it.
        if (Matcher.MatcherOps.IsFail( constraint = (((ReferentialConstraintDefinition (frag_ReferentialConstraintDefinition_3fc35f35be4c427b931b06bea9c3ab47))))))
        {
            cur.Rollback();
            goto alternative_add_4624ae633e9244699ca9c8aec32ca498_0;
        }
        cur.Sync();
        cur.Commit();
        fkdef = constraint;

        goto option_done_09b87af2cb634c2f8a301bde066e6ae2_3;
// On the first failure, 0x1 is still clear. It is then set, the cursor is restored to just after
// DROP and the definition is retried. A second failure finds 0x1 set, rolls back and ends the
// parse.
alternative_add_4624ae633e9244699ca9c8aec32ca498_0:
        if ((fail & 1) != 0) goto alternative_not_09b87af2cb634c2f8a301bde066e6ae2_1;
        fail |= 0x1;
        cur.Restore();
        tempname = temptempname.Item1;
        _CONSTRAINT_856c028f91c940cebaf485d62ffc4156 = temptempname.Item2;
        goto alternative_not_09b87af2cb634c2f8a301bde066e6ae2_2;
alternative_not_09b87af2cb634c2f8a301bde066e6ae2_1:
        cur.Rollback();
if_not_09b87af2cb634c2f8a301bde066e6ae2_0:
        cur.Reset(rollback_09b87af2cb634c2f8a301bde066e6ae2);
        goto matched_not_09b87af2cb634c2f8a301bde066e6ae2;
option_done_09b87af2cb634c2f8a301bde066e6ae2_3:
        cur.SyncParent();
        return CreateAlterOptionsDropForeign ( _DROP_317b71cc4fd94803aad2a9fa0aaa46cd, _CONSTRAINT_856c028f91c940cebaf485d62ffc4156, tempname, fkdef);
matched_not_09b87af2cb634c2f8a301bde066e6ae2:
        return default;
    }
    /// <summary>
    /// Matches exactly DROP CONSTRAINT Name with no optional parts or fallbacks. Any mismatch,
    /// missing token or failed name goes straight to the reset and returns default.
    /// </summary>
    protected virtual TdAlterOptionsDropConstraintName AlterOptionsDropConstraintName(in Fragment<Token> s)
    {
        var cur = new CursorForFragment<Token>();

        int rollback_c061bf971ed447b2bc96aa30aced10a6 = 0;
        Token _DROP_781c18c749f74a85abab8bbcda0c97f7 = default;
        Token _CONSTRAINT_d75b530acec5486c8cc3843f1b6b90a0 = default;
        SqlName name = default;
        SqlName temp_name_1 = default;
        if (s.Alloc(out cur))
        {
            rollback_c061bf971ed447b2bc96aa30aced10a6 = cur.RootIndex;
            if (cur.MoveNext ( ))
            {
                if (cur.Value?.Match(Tokens._DROP) != true) { MatchFailed(cur.Value); goto rollback_c061bf971ed447b2bc96aa30aced10a6_3; }
        MatchDone ( cur.Value );
        _DROP_781c18c749f74a85abab8bbcda0c97f7 = cur.Value;

                if (cur.MoveNext ( ))
                {
                    if (cur.Value?.Match(Tokens._CONSTRAINT) != true) { MatchFailed(cur.Value); goto rollback_c061bf971ed447b2bc96aa30aced10a6_3; }
        MatchDone ( cur.Value );
        _CONSTRAINT_d75b530acec5486c8cc3843f1b6b90a0 = cur.Value;

                    cur.Save();
                    var frag_Name_c707aca0c7e94f84b7ccf46c2dcbd129 = cur.CreateFragment ( );
                    if (Matcher.MatcherOps.IsFail( name = (((Name (frag_Name_c707aca0c7e94f84b7ccf46c2dcbd129))))))
                    {
                        cur.Rollback();
                        goto rollback_c061bf971ed447b2bc96aa30aced10a6_3;
                    }
                    cur.Sync();
                    cur.Commit();
                    // The name is copied out only after Commit, so the factory never sees a name
                    // from a failed attempt.
                    temp_name_1 = name;
                    goto option_done_c061bf971ed447b2bc96aa30aced10a6_4;
                }
            }
        }
rollback_c061bf971ed447b2bc96aa30aced10a6_3:
        cur.Reset(rollback_c061bf971ed447b2bc96aa30aced10a6);
        goto matched_not_c061bf971ed447b2bc96aa30aced10a6;
option_done_c061bf971ed447b2bc96aa30aced10a6_4:
        cur.SyncParent();
        return CreateAlterOptionsDropConstraintName ( _DROP_781c18c749f74a85abab8bbcda0c97f7, _CONSTRAINT_d75b530acec5486c8cc3843f1b6b90a0, temp_name_1);
matched_not_c061bf971ed447b2bc96aa30aced10a6:
        return default;
    }
    /// <summary>
    /// Matches DROP and a required Name, followed by an optional IDENTITY keyword. A missing or
    /// different token after the name still yields a result, with the IDENTITY token left at
    /// default.
    /// </summary>
    protected virtual TdAlterOptionsDropIdentity AlterOptionsDropIdentity(in Fragment<Token> s)
    {
        var cur = new CursorForFragment<Token>();
        var fail = 0u;

        int rollback_22b52a0a9e084e2c9764fa30cd50cf47 = 0;
        Token _DROP_c03b56a5f71042d3af6a261b7823313b = default;
        SqlName name = default;
        SqlName tempname = default;
        Token _IDENTITY_ba3a43cc191a407a9e14fb7ebc18b452 = default;
        Token temp_IDENTITY_ba3a43cc191a407a9e14fb7ebc18b452 = _IDENTITY_ba3a43cc191a407a9e14fb7ebc18b452;
        if (s.Alloc(out cur))
        {
            rollback_22b52a0a9e084e2c9764fa30cd50cf47 = cur.RootIndex;
            if (!cur.MoveNext ( )) goto rollback_22b52a0a9e084e2c9764fa30cd50cf47_3;

                if (cur.Value?.Match(Tokens._DROP) != true) { MatchFailed(cur.Value); goto rollback_22b52a0a9e084e2c9764fa30cd50cf47_3; }
        MatchDone ( cur.Value );
        _DROP_c03b56a5f71042d3af6a261b7823313b = cur.Value;

                cur.Save();
                var frag_Name_33f37f72d24e45869e4b0509ed323840 = cur.CreateFragment ( );
                if (Matcher.MatcherOps.IsFail( name = (((Name (frag_Name_33f37f72d24e45869e4b0509ed323840))))))
                {
                    cur.Rollback();
                    goto rollback_22b52a0a9e084e2c9764fa30cd50cf47_3;
                }
                cur.Sync();
                cur.Commit();
                tempname = name;

                cur.Save();
                // When the name is the last token, the option is complete without IDENTITY, and
                // the method jumps to success.
                if (!cur.MoveNext ( )) { fail |= 0x1; goto option_done_22b52a0a9e084e2c9764fa30cd50cf47_2; }

        fail &= 0xFFFFFFFE;
        temp_IDENTITY_ba3a43cc191a407a9e14fb7ebc18b452 = _IDENTITY_ba3a43cc191a407a9e14fb7ebc18b452;

                // A token other than IDENTITY leads to the alternative label. There the cursor is
                // restored to the Save after the name and the IDENTITY token is reset, so the
                // following token stays unconsumed for the caller.
                if (cur.Value?.Match(Tokens._IDENTITY) != true) { MatchFailed(cur.Value); goto alternative_add_30cb095dcbdc4b2690b7a8b3d8018598_0; }
        MatchDone ( cur.Value );
        _IDENTITY_ba3a43cc191a407a9e14fb7ebc18b452 = cur.Value;
                goto option_done_22b52a0a9e084e2c9764fa30cd50cf47_2;
        }
        // This line is reached only when Alloc fails, since every other path inside the block
        // leaves by a goto.
        goto rollback_22b52a0a9e084e2c9764fa30cd50cf47_3;
alternative_add_30cb095dcbdc4b2690b7a8b3d8018598_0:
        if ((fail & 1) != 0) goto alternative_fail_22b52a0a9e084e2c9764fa30cd50cf47_1;
        fail |= 0x1;
        cur.Restore();
        _IDENTITY_ba3a43cc191a407a9e14fb7ebc18b452 = temp_IDENTITY_ba3a43cc191a407a9e14fb7ebc18b452;
        goto option_done_22b52a0a9e084e2c9764fa30cd50cf47_2;
alternative_fail_22b52a0a9e084e2c9764fa30cd50cf47_1:

        cur.Rollback();
rollback_22b52a0a9e084e2c9764fa30cd50cf47_3:
        cur.Reset(rollback_22b52a0a9e084e2c9764fa30cd50cf47);
        goto matched_not_22b52a0a9e084e2c9764fa30cd50cf47;
option_done_22b52a0a9e084e2c9764fa30cd50cf47_2:
        cur.SyncParent();
        return CreateAlterOptionsDropIdentity ( _DROP_c03b56a5f71042d3af6a261b7823313b, tempname, _IDENTITY_ba3a43cc191a407a9e14fb7ebc18b452);
matched_not_22b52a0a9e084e2c9764fa30cd50cf47:
        return default;
    }
    /// <summary>
    /// Matches DROP followed by a period specification, which is parsed entirely by the
    /// PeriodSpecification sub-rule. A failure of either part resets to the root index and returns
    /// default.
    /// </summary>
    protected virtual TdAlterOptionsDropPeriodFor AlterOptionsDropPeriodFor(in Fragment<Token> s)
    {
        var cur = new CursorForFragment<Token>();

        int rollback_c78c18a6d8be4e2c9d9f639f6dce4996 = 0;
        Token _DROP_cd83aa8e8c6344528c59f7951632c220 = default;
        SqlPeriodSpecification period = default;
        SqlPeriodSpecification temp_PeriodSpecification_2 = default;
        if (s.Alloc(out cur))
        {
            rollback_c78c18a6d8be4e2c9d9f639f6dce4996 = cur.RootIndex;
            if (cur.MoveNext ( ))
            {
                if (cur.Value?.Match(Tokens._DROP) != true) { MatchFailed(cur.Value); goto rollback_c78c18a6d8be4e2c9d9f639f6dce4996_3; }
        MatchDone ( cur.Value );
        _DROP_cd83aa8e8c6344528c59f7951632c220 = cur.Value;

                cur.Save();
                var frag_PeriodSpecification_d09356afe4a9440cbc94c15761657334 = cur.CreateFragment ( );
                if (Matcher.MatcherOps.IsFail( period = (((PeriodSpecification (frag_PeriodSpecification_d09356afe4a9440cbc94c15761657334))))))
                {
                    cur.Rollback();
                    goto rollback_c78c18a6d8be4e2c9d9f639f6dce4996_3;
                }
                cur.Sync();
                cur.Commit();
                temp_PeriodSpecification_2 = period;
                goto option_done_c78c18a6d8be4e2c9d9f639f6dce4996_4;
            }
        }
rollback_c78c18a6d8be4e2c9d9f639f6dce4996_3:
        cur.Reset(rollback_c78c18a6d8be4e2c9d9f639f6dce4996);
        goto matched_not_c78c18a6d8be4e2c9d9f639f6dce4996;
option_done_c78c18a6d8be4e2c9d9f639f6dce4996_4:
        cur.SyncParent();
        return CreateAlterOptionsDropPeriodFor ( _DROP_cd83aa8e8c6344528c59f7951632c220, temp_PeriodSpecification_2);
matched_not_c78c18a6d8be4e2c9d9f639f6dce4996:
        return default;
    }
    /// <summary>
    /// Matches RENAME, the old Name, a connector that is AS or TO, and the new Name. The connector
    /// token is captured whichever way it matched and is passed as the third argument to
    /// CreateAlterOptionsRename.
    /// </summary>
    protected virtual TdAlterOptionsRename AlterOptionsRename(in Fragment<Token> s)
    {
        var cur = new CursorForFragment<Token>();
        var fail = 0u;

        int rollback_34680ccc1e3042f696727fc988fe9fed = 0;
        Token _RENAME_268fc0449c61470c8a59218eb1341132 = default;
        SqlName oldname = default;
        SqlName temp_Name_5 = default;
        Token _AS_6bd3fe77af494c3e8c9611f491e1ad02 = default;
        SqlName name = default;
        SqlName temp_Name_6 = default;
        if (!s.Alloc(out cur)) goto if_not_34680ccc1e3042f696727fc988fe9fed_0;

        rollback_34680ccc1e3042f696727fc988fe9fed = cur.RootIndex;
        if (!cur.MoveNext()) goto rollback_34680ccc1e3042f696727fc988fe9fed_7;

        if (cur.Value?.Match(Tokens._RENAME) != true) { MatchFailed(cur.Value); goto rollback_34680ccc1e3042f696727fc988fe9fed_7; }
        MatchDone ( cur.Value );
        _RENAME_268fc0449c61470c8a59218eb1341132 = cur.Value;

        cur.Save();
        var frag_Name_624af4d21f71408087bdf0373355acac = cur.CreateFragment ( );
        if (Matcher.MatcherOps.IsFail( oldname = (((Name (frag_Name_624af4d21f71408087bdf0373355acac))))))
        {
            cur.Rollback();
            goto rollback_34680ccc1e3042f696727fc988fe9fed_7;
        }
        cur.Sync();
        cur.Commit();
        temp_Name_5 = oldname;
        // A missing token after the old name means the connector is absent, so the parse fails
        // outright.
        if (!cur.MoveNext()) goto rollback_34680ccc1e3042f696727fc988fe9fed_7;

        cur.Save();
        fail &= 0xFFFFFFFE;
        // AS is tried first. On a mismatch the cursor has not moved, so the TO check below
        // inspects the same token without needing to rewind.
        if (cur.Value?.Match(Tokens._AS) != true) { MatchFailed(cur.Value); goto alternative_not_34680ccc1e3042f696727fc988fe9fed_5; }

        MatchDone ( cur.Value );
// Both the AS and the TO paths arrive here, so this field holds whichever connector token matched.
// For RENAME a TO b, it holds the TO token.
alternative_not_34680ccc1e3042f696727fc988fe9fed_2:
        _AS_6bd3fe77af494c3e8c9611f491e1ad02 = cur.Value;

        cur.Save();
        var frag_Name_e05df1ec2c6346a6a05e56ca3871ed37 = cur.CreateFragment ( );
        if (Matcher.MatcherOps.IsFail( name = (((Name (frag_Name_e05df1ec2c6346a6a05e56ca3871ed37))))))
        {
            cur.Rollback();
            // When the new name fails, control restores the cursor and goes to the bit test. If TO
            // was already tried, the parse ends. If AS matched, TO is then checked against that
            // same AS token.
            goto if_not_34680ccc1e3042f696727fc988fe9fed_0;
        }
        cur.Sync();
        cur.Commit();
        temp_Name_6 = name;
        goto option_done_34680ccc1e3042f696727fc988fe9fed_4;
if_not_34680ccc1e3042f696727fc988fe9fed_0:

        cur.Restore();
alternative_not_34680ccc1e3042f696727fc988fe9fed_5:
        if ((fail & 1) != 0) goto if_not_34680ccc1e3042f696727fc988fe9fed_6;
        fail |= 0x1;

        if (cur.Value?.Match(Tokens._TO_) != true) { MatchFailed(cur.Value); goto if_not_34680ccc1e3042f696727fc988fe9fed_6; }
        MatchDone ( cur.Value );
        goto alternative_not_34680ccc1e3042f696727fc988fe9fed_2;
if_not_34680ccc1e3042f696727fc988fe9fed_6:

        cur.Rollback();
rollback_34680ccc1e3042f696727fc988fe9fed_7:
        cur.Reset(rollback_34680ccc1e3042f696727fc988fe9fed);
        goto matched_not_34680ccc1e3042f696727fc988fe9fed;
option_done_34680ccc1e3042f696727fc988fe9fed_4:
        cur.SyncParent();
        return CreateAlterOptionsRename ( _RENAME_268fc0449c61470c8a59218eb1341132, temp_Name_5, _AS_6bd3fe77af494c3e8c9611f491e1ad02, temp_Name_6);
matched_not_34680ccc1e3042f696727fc988fe9fed:
        return default;
    }
    /// <summary>
    /// Shares the layout and fallback order of AlterOptionsDropCheck, with MODIFY in place of DROP
    /// and a check constraint definition sub-rule in place of the CHECK keyword. The readings are
    /// CONSTRAINT with a name, a name only, and neither, each followed by the definition.
    /// </summary>
    protected virtual TdAlterOptionsModify AlterOptionsModify(in Fragment<Token> s)
    {
        var cur = new CursorForFragment<Token>();
        var fail = 0u;

        int rollback_565d2e2cf1004b9597cfeafbd42134e5 = 0;
        Token _MODIFY_85935d721b6c4b7a89ef14465e0c4192 = default;
        Token _CONSTRAINT_5f525add22b44aa896a8d591c766d378 = default;
        SqlName name = default;
        SqlName tempname = default;
        SqlCheckConstraintDefinition constraint = default;
        SqlCheckConstraintDefinition checkdef = default;
        Token temp_CONSTRAINT_5f525add22b44aa896a8d591c766d378 = _CONSTRAINT_5f525add22b44aa896a8d591c766d378;
        SqlName temptempname = tempname;
        if (!s.Alloc(out cur)) goto if_not_565d2e2cf1004b9597cfeafbd42134e5_0;

        rollback_565d2e2cf1004b9597cfeafbd42134e5 = cur.RootIndex;
        if (!cur.MoveNext()) goto fail_565d2e2cf1004b9597cfeafbd42134e5_4;

        if (cur.Value?.Match(Tokens._MODIFY) != true) { MatchFailed(cur.Value); goto fail_565d2e2cf1004b9597cfeafbd42134e5_4; }
        MatchDone ( cur.Value );
        _MODIFY_85935d721b6c4b7a89ef14465e0c4192 = cur.Value;

        // Clearing 0x2 opens the first reading, in which a name is still expected.
        fail &= 0xFFFFFFFD;
        temptempname = tempname;
        cur.Save();
        if (!cur.MoveNext ( )) { fail |= 0x1; goto alternative_not_565d2e2cf1004b9597cfeafbd42134e5_1; }

        fail &= 0xFFFFFFFE;
        temp_CONSTRAINT_5f525add22b44aa896a8d591c766d378 = _CONSTRAINT_5f525add22b44aa896a8d591c766d378;

        if (cur.Value?.Match(Tokens._CONSTRAINT) != true) { MatchFailed(cur.Value); goto alternative_add_504542f9d6f24fac91bf7833a1d96ebc_0; }
        MatchDone ( cur.Value );
        _CONSTRAINT_5f525add22b44aa896a8d591c766d378 = cur.Value;
        alternative_not_565d2e2cf1004b9597cfeafbd42134e5_1:

        cur.Save();
        var frag_Name_afaa330a830f4e1bb3b36a20e8ef3b64 = cur.CreateFragment ( );
        if (Matcher.MatcherOps.IsFail( name = (((Name (frag_Name_afaa330a830f4e1bb3b36a20e8ef3b64))))))
        {
            cur.Rollback();
            // A failed name goes to the fallback. With 0x1 clear it retries without CONSTRAINT.
            // With 0x1 set it continues to drop the name altogether.
            goto alternative_add_504542f9d6f24fac91bf7833a1d96ebc_0;
        }
        cur.Sync();
        cur.Commit();
        tempname = name;
alternative_not_565d2e2cf1004b9597cfeafbd42134e5_2:
        cur.Save();
        var frag_CheckConstraintDefinition_14345ab880974c78aa03a513c7dd1c75 = cur.CreateFragment ( );
        if (Matcher.MatcherOps.IsFail( constraint = (((CheckConstraintDefinition (frag_CheckConstraintDefinition_14345ab880974c78aa03a513c7dd1c75))))))
        {
            cur.Rollback();
            // A failed definition first checks 0x2. Unless the name-less reading was the one just
            // tried, control falls to the CONSTRAINT and name fallbacks and retries the
            // definition.
            goto if_not_565d2e2cf1004b9597cfeafbd42134e5_0;
        }
        cur.Sync();
        cur.Commit();
        checkdef = constraint;

        goto option_done_565d2e2cf1004b9597cfeafbd42134e5_3;
if_not_565d2e2cf1004b9597cfeafbd42134e5_0:

        if ((fail & 2) != 0) goto fail_565d2e2cf1004b9597cfeafbd42134e5_4;
alternative_add_504542f9d6f24fac91bf7833a1d96ebc_0:
        if ((fail & 1) != 0) goto alternative_fail_565d2e2cf1004b9597cfeafbd42134e5_5;
        fail |= 0x1;
        cur.Restore();
        _CONSTRAINT_5f525add22b44aa896a8d591c766d378 = temp_CONSTRAINT_5f525add22b44aa896a8d591c766d378;
        goto alternative_not_565d2e2cf1004b9597cfeafbd42134e5_1;
alternative_fail_565d2e2cf1004b9597cfeafbd42134e5_5:

        cur.Rollback();
        // This second test of 0x2 matters when the name-less reading fails after 0x1 was set: it
        // ends the parse instead of looping back.
        if ((fail & 2) != 0) goto fail_565d2e2cf1004b9597cfeafbd42134e5_4;
alternative_add_08c849871c8f4e359fcbd82b403d8b6f_1:
        fail |= 0x2;
        // The name is reset to its snapshot before the last reading, so a name matched in an
        // abandoned reading does not reach the factory.
        tempname = temptempname;
        goto alternative_not_565d2e2cf1004b9597cfeafbd42134e5_2;
fail_565d2e2cf1004b9597cfeafbd42134e5_4:
        
        cur.Reset(rollback_565d2e2cf1004b9597cfeafbd42134e5);
        goto matched_not_565d2e2cf1004b9597cfeafbd42134e5;
option_done_565d2e2cf1004b9597cfeafbd42134e5_3:
        cur.SyncParent();
        // The CONSTRAINT token and the name are default when the reading that succeeded omitted
        // them. The MODIFY token and the check definition are always present on this path.
        return CreateAlterOptionsModify ( _MODIFY_85935d721b6c4b7a89ef14465e0c4192, _CONSTRAINT_5f525add22b44aa896a8d591c766d378, tempname, checkdef);
matched_not_565d2e2cf1004b9597cfeafbd42134e5:
        return default;
    }
}
