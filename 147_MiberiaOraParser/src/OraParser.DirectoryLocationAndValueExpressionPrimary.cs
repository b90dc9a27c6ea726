/*
 * Recognises Oracle directory clauses and Oracle-specific primary value expressions in a token
 * stream for the OraParser grammar. DefaultDirectory reads DEFAULT DIRECTORY followed by a Name.
 * DirectoryLocation reads LOCATION, an optional opening parenthesis, a comma-separated list of
 * DirectoryLocationSpecifier items and an optional closing parenthesis; each specifier is a string
 * constant, optionally preceded by an expression and a colon. ValueExpressionPrimary tries a fixed
 * list of Oracle forms in order and hands over to the inherited SqlParser rule only when all of
 * them fail. Each rule works on its own cursor over the incoming fragment. On failure it resets to
 * its starting index and returns the default value; on success it calls SyncParent and returns a
 * node, most of them built by a Create method.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;

using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;


namespace Miberia.Ora.Parser;
#nullable disable

public partial class OraParser : SqlParser
{
    /// <summary>
    /// Matches the fixed sequence DEFAULT, DIRECTORY, Name with no alternatives. A failure at any
    /// of the three steps falls out of the nested ifs to the reset at the end, so no partial node
    /// is returned. Example: for DEFAULT DIRECTORY ext_dir, both keyword tokens and the Name result
    /// go to CreateDefaultDirectory; for DEFAULT ext_dir, the second keyword test fails and the
    /// result is the default value.
    /// </summary>
    protected virtual OraDefaultDirectory DefaultDirectory(in Fragment<Token> @s)
    {
        var @c = new CursorForFragment<Token>();
        var @loc_1 = default(int);
        var @loc_2 = default(Token);
        var @loc_3 = default(Token);
        var @loc_4 = default(SqlName);
        var @loc_5 = default(SqlName);
        if (@s.MλAlloc(ref @c))
        {
            // Remembered so that every failing path can Reset the cursor to where this rule began.
            @loc_1 = @c.c.RootIndex;
            if (@c.c.MoveNext())
            {
                if (((object)@c.c.Value is null || !@c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType))))
                    MλFailed(@c.c.Value);
                else
                {
                    MλMatched(@c.c.Value);
                    @loc_2 = @c.c.Value;
                    if (@c.c.MoveNext())
                    {
                        if (((object)@c.c.Value is null || !@c.c.Value.MλMatch(Tokens._DIRECTORY, this, default(RObjectType))))
                            MλFailed(@c.c.Value);
                        else
                        {
                            MλMatched(@c.c.Value);
                            @loc_3 = @c.c.Value;
                            // Name is called on a fragment created at the current cursor position.
                            // The Save before it is paired with Rollback when Name fails, while a
                            // successful result is folded into this cursor by Sync and Commit.
                            @c.c.Save();
                            OraParser om_0 = this;
                            var fragment_0 = @c.c.CreateFragment();
                            @loc_4 = om_0.Name(fragment_0);
                            if (MλIsFail(@loc_4))
                            {
                                @c.c.Rollback();
                            }
                            else
                            {
                                @c.c.Sync();
                                @c.c.Commit();
                                @loc_5 = @loc_4;
                                goto m0;
                            }
                        }
                    }
                }
    
            }
        }
        // Reached by every failure path: a failed MλAlloc, a missing token, a mismatched keyword
        // or a failed Name.
        @c.c.Reset(@loc_1);
        goto m1;

        // m0 is entered only on the success path; SyncParent runs before the node is built.
        m0:
        @c.c.SyncParent();
        return CreateDefaultDirectory(@loc_2, @loc_3, @loc_5);
        m1:
        return default(OraDefaultDirectory);
    }
    
    /// <summary>
    /// Implements LOCATION [ ( ] spec {, spec} [ ) ] with backtracking driven by two bits in
    /// flags_0. Bit value 2 means the optional opening parenthesis has been given up; bit value 1
    /// means the optional closing parenthesis has been given up. The labels form a small state
    /// machine: m0 parses the list, m1 drops the closing parenthesis, m2 retries the list without
    /// the opening one, m3 resets and fails, m4 rolls back a failed list, and m5 builds the node.
    /// </summary>
    protected virtual OraDirectoryLocation DirectoryLocation(in Fragment<Token> @s)
    {
        var @c = new CursorForFragment<Token>();
        var @flags_0 = 0u;
        var @loc_1 = default(int);
        var @loc_2 = default(Token);
        var @loc_3 = default(Token);
        var @seqloc_5 = default(IList<OraDirectoryLocationSpecifier>);
        var @seqcommaloc_5 = default(IList<Token>);
        var @loc_6 = default(Token);
        // These backups hold the earlier values of loc_6 and loc_3, so giving up an optional token
        // also clears whatever that token had stored.
        var @backup2_6 = @loc_6;
        var @backup3_3 = @loc_3;
        if (!@s.MλAlloc(ref @c))
            goto m1;
        @loc_1 = @c.c.RootIndex;
        if (!@c.c.MoveNext())
            goto m3;
        if (((object)@c.c.Value is null || !@c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LOCATION, this, default(RObjectType))))
        {
            MλFailed(@c.c.Value);
            goto m3;
        }
        MλMatched(@c.c.Value);
        @loc_2 = @c.c.Value;
        // Marks the position just after LOCATION; m2 comes back here with Restore if the
        // parenthesised attempt cannot be completed.
        @c.c.Save();
        if (!@c.c.MoveNext())
        {
            // With no token after LOCATION, the parenthesis is marked as already given up, so a
            // later list failure goes to Rollback and failure instead of retrying.
            @flags_0 = @flags_0 | 2u;
        }
        else
        {
            // Clearing bit 2 records that the parenthesis branch is being tried and can still be
            // undone at m2.
            @flags_0 = @flags_0 & 0xFFFFFFFDu;
            @backup3_3 = @loc_3;
            if (((object)@c.c.Value is null || !@c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))))
            {
                MλFailed(@c.c.Value);
                // A token other than LPAR is not fatal: m2 restores to just after LOCATION and the
                // list is parsed with no parenthesis.
                goto m2;
            }
            MλMatched(@c.c.Value);
            @loc_3 = @c.c.Value;
        }
    m0:
        @c.c.Save();
        var fragment_11 = @c.c.CreateFragment();
        // Seq parses DirectoryLocationSpecifier items with COMMA as the separator, passing 1 and
        // int.MaxValue as the count bounds. Nodes are collected into seqloc_5 and separator tokens
        // into seqcommaloc_5.
        if (global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq(this, fragment_11, new SequenceElementParser<OraDirectoryLocationSpecifier, OraParser>((p, s2) => p.DirectoryLocationSpecifier(s2)), global::Miberia.AnsiSql.Parser.Tokens._COMMA, ref @seqloc_5, ref @seqcommaloc_5, false, 1, int.MaxValue)))
            goto m4;
        @c.c.Sync();
        @c.c.Commit();
        // Saves before the optional closing parenthesis, so it can be given up without losing the
        // list already committed.
        @c.c.Save();
        if (!@c.c.MoveNext())
        {
            // End of input after the list is accepted: the closing parenthesis is simply absent
            // and the node is built.
            @flags_0 = @flags_0 | 1u;
            goto m5;
        }
        @flags_0 = @flags_0 & 0xFFFFFFFEu;
        @backup2_6 = @loc_6;
        // RPAR is tried only when an LPAR was matched. Without one, control falls into m1, the
        // closing token is treated as absent and the token is left for the caller.
        if (@loc_3 is not null)
        {
            if (((object)@c.c.Value is null || !@c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))))
                MλFailed(@c.c.Value);
            else
            {
                MλMatched(@c.c.Value);
                @loc_6 = @c.c.Value;
                goto m5;
            }
        }
    // Giving up the closing parenthesis does not fail the rule. The cursor is restored to the
    // position saved before it, loc_6 returns to its backup, and the node is still built. Example:
    // LOCATION ( d:'x' followed by a non-RPAR token yields a node whose closing token is null.
    m1:
        if ((@flags_0 & 1u) == 0u)
        {
            @c.c.Restore();
            @flags_0 = @flags_0 | 1u;
            @loc_6 = @backup2_6;
            goto m5;
        }
        @c.c.Rollback();
    // With the parenthesis taken, the first failure restores to just after LOCATION, returns loc_3
    // to its backup (null) and reparses the list from m0. A second failure, with bit 2 already
    // set, rolls back and ends in the reset at m3.
    m2:
        if ((@flags_0 & 2u) == 0u)
        {
            @c.c.Restore();
            @flags_0 = @flags_0 | 2u;
            @loc_3 = @backup3_3;
            goto m0;
        }
        @c.c.Rollback();
    // Every unrecoverable path ends here: reset to the starting index, then return the default
    // value.
    m3:
        @c.c.Reset(@loc_1);
        goto m6;
    m4:
        @c.c.Rollback();
        goto m2;
    m5:
        @c.c.SyncParent();
        return CreateDirectoryLocation(@loc_2, @loc_3, @seqloc_5, @seqcommaloc_5, @loc_6);
        m6:
        return default(OraDirectoryLocation);
    }
    
    /// <summary>
    /// Implements [ Expression COLON ] STRINGCON. The rule first tries the long form and, on any
    /// failure in it, restores to the rule's start and tries a lone string constant. Bit 1 of
    /// flags_0 marks that the short form has been tried, so the fallback happens at most once
    /// before the rule rolls back, resets and fails.
    /// </summary>
    protected virtual OraDirectoryLocationSpecifier DirectoryLocationSpecifier(in Fragment<Token> @s)
    {
        var @c = new CursorForFragment<Token>();
        var @flags_0 = 0u;
        var @loc_1 = default(int);
        var @loc_2 = default(SqlExpr);
        var @loc_3 = default(SqlExpr);
        var @loc_4 = default(Token);
        var @loc_5 = default(Token);
        // Captures colon and ident before anything is parsed, so both are null when restored; the
        // short form then builds a node with no expression and no colon.
        var @backup0_2 = new {colon = default(Token), ident = default(SqlExpr)};
        if (!@s.MλAlloc(ref @c))
            goto m1;
        @loc_1 = @c.c.RootIndex;
        // This outer Save marks the rule's start; m1 restores to it for the short-form retry.
        @c.c.Save();
        @flags_0 = @flags_0 & 0xFFFFFFFEu;
        @backup0_2 = new {colon = @loc_4, ident = @loc_3};
        // An inner Save around Expression, paired with Rollback if the expression fails and with
        // Sync and Commit otherwise.
        @c.c.Save();
        OraParser om_2 = this;
        var fragment_2 = @c.c.CreateFragment();
        @loc_2 = om_2.Expression(fragment_2);
        if (MλIsFail(@loc_2))
        {
            @c.c.Rollback();
            goto m1;
        }
        @c.c.Sync();
        @c.c.Commit();
        @loc_3 = @loc_2;
        // Example long form: for dir1:'/data', Expression yields the dir1 node, COLON is matched
        // next, and m0 then takes the string constant.
        if (!@c.c.MoveNext())
            goto m1;
        if (((object)@c.c.Value is null || !@c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._COLON, this, default(RObjectType))))
        {
            MλFailed(@c.c.Value);
            goto m1;
        }
        MλMatched(@c.c.Value);
        @loc_4 = @c.c.Value;
    // Shared tail of both forms: in the long form it reads the token after the colon, in the retry
    // it reads the first token.
    m0:
        if (@c.c.MoveNext())
        {
            if (((object)@c.c.Value is null || !@c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._STRINGCON, this, default(RObjectType))))
                MλFailed(@c.c.Value);
            else
            {
                MλMatched(@c.c.Value);
                @loc_5 = @c.c.Value;
                goto m2;
            }
        }
    // Example short form: for a lone '/data', the long form fails, whether Expression rejects the
    // literal or consumes it and finds no COLON. Control restores to the start, and m0 reads
    // '/data' as the string constant, giving a node with null expression and colon.
    m1:
        if ((@flags_0 & 1u) == 0u)
        {
            @flags_0 = @flags_0 | 1u;
            @c.c.Restore();
            @loc_4 = @backup0_2.colon;
            @loc_3 = @backup0_2.ident;
            goto m0;
        }
        @c.c.Rollback();
        @c.c.Reset(@loc_1);
        goto m3;

    m2:
        @c.c.SyncParent();
        return CreateDirectoryLocationSpecifier(@loc_3, @loc_4, @loc_5);
        m3:
        return default(OraDirectoryLocationSpecifier);
    }
    
    /// <summary>
    /// An ordered choice among fifteen Oracle alternatives, each tried from the same fragment s.
    /// The first to succeed is returned and the rest are skipped, so the order sets priority when
    /// two forms could start on the same tokens. Moving an alternative can change which node an
    /// ambiguous input produces, and any form accepted here shadows the inherited rule, which is
    /// consulted last.
    /// </summary>
    protected override SqlExpr ValueExpressionPrimary(in Fragment<Token> @s)
    {
        var @c = new CursorForFragment<Token>();
        var @loc_1 = default(int);
        var @loc_2 = default(SqlExpr);
        var @loc_3 = default(SqlExpr);
        if (@s.MλAlloc(ref @c))
        {
            // Every block has the same shape: Save, call the sub-rule on a fragment at the cursor,
            // and Rollback on failure. On success it calls Sync and Commit, then jumps to a label
            // that calls SyncParent and returns the result unchanged.
            @loc_1 = @c.c.RootIndex;
            @c.c.Save();
            OraParser om_0 = this;
            var fragment_0 = @c.c.CreateFragment();
            @loc_2 = om_0.SetFunction(fragment_0);
            if (MλIsFail(@loc_2))
            {
                @c.c.Rollback();
            }
            else
            {
                @c.c.Sync();
                @c.c.Commit();
                @loc_3 = @loc_2;
                goto m0;
            }
        }
        // Reached whether MλAlloc or the sub-rule failed; resetting to loc_1 lets the next
        // alternative start from the rule's beginning.
        @c.c.Reset(@loc_1);
        goto m1;

    m0:
        @c.c.SyncParent();
        return @loc_3;
        m1:
        var @loc_4 = default(OraQStringLiteralExpr);
        var @loc_5 = default(OraQStringLiteralExpr);
        if (@s.MλAlloc(ref @c))
        {
            @loc_1 = @c.c.RootIndex;
            @c.c.Save();
            OraParser om_1 = this;
            var fragment_1 = @c.c.CreateFragment();
            @loc_4 = om_1.QStringLiteralExpr(fragment_1);
            if (MλIsFail(@loc_4))
            {
                @c.c.Rollback();
            }
            else
            {
                @c.c.Sync();
                @c.c.Commit();
                @loc_5 = @loc_4;
                goto m2;
            }
        }
        @c.c.Reset(@loc_1);
        goto m3;

    m2:
        @c.c.SyncParent();
        return @loc_5;
        m3:
        var @loc_6 = default(OraUStringLiteralExpr);
        var @loc_7 = default(OraUStringLiteralExpr);
        if (@s.MλAlloc(ref @c))
        {
            @loc_1 = @c.c.RootIndex;
            @c.c.Save();
            OraParser om_2 = this;
            var fragment_2 = @c.c.CreateFragment();
            @loc_6 = om_2.UStringLiteralExpr(fragment_2);
            if (MλIsFail(@loc_6))
            {
                @c.c.Rollback();
            }
            else
            {
                @c.c.Sync();
                @c.c.Commit();
                @loc_7 = @loc_6;
                goto m4;
            }
        }
        @c.c.Reset(@loc_1);
        goto m5;

    m4:
        @c.c.SyncParent();
        return @loc_7;
        m5:
        var @loc_8 = default(SqlExpr);
        var @loc_9 = default(SqlExpr);
        if (@s.MλAlloc(ref @c))
        {
            @loc_1 = @c.c.RootIndex;
            @c.c.Save();
            OraParser om_3 = this;
            var fragment_3 = @c.c.CreateFragment();
            @loc_8 = om_3.SysdateFunction(fragment_3);
            if (MλIsFail(@loc_8))
            {
                @c.c.Rollback();
            }
            else
            {
                @c.c.Sync();
                @c.c.Commit();
                @loc_9 = @loc_8;
                goto m6;
            }
        }
        @c.c.Reset(@loc_1);
        goto m7;

    m6:
        @c.c.SyncParent();
        return @loc_9;
        m7:
        var @loc_10 = default(SqlExpr);
        var @loc_11 = default(SqlExpr);
        if (@s.MλAlloc(ref @c))
        {
            @loc_1 = @c.c.RootIndex;
            @c.c.Save();
            OraParser om_4 = this;
            var fragment_4 = @c.c.CreateFragment();
            @loc_10 = om_4.UidFunction(fragment_4);
            if (MλIsFail(@loc_10))
            {
                @c.c.Rollback();
            }
            else
            {
                @c.c.Sync();
                @c.c.Commit();
                @loc_11 = @loc_10;
                goto m8;
            }
        }
        @c.c.Reset(@loc_1);
        goto m9;

    m8:
        @c.c.SyncParent();
        return @loc_11;
        m9:
        var @loc_12 = default(OraXmlPi);
        var @loc_13 = default(OraXmlPi);
        if (@s.MλAlloc(ref @c))
        {
            @loc_1 = @c.c.RootIndex;
            @c.c.Save();
            OraParser om_5 = this;
            var fragment_5 = @c.c.CreateFragment();
            @loc_12 = om_5.XmlPiFunction(fragment_5);
            if (MλIsFail(@loc_12))
            {
                @c.c.Rollback();
            }
            else
            {
                @c.c.Sync();
                @c.c.Commit();
                @loc_13 = @loc_12;
                goto m10;
            }
        }
        @c.c.Reset(@loc_1);
        goto m11;

    m10:
        @c.c.SyncParent();
        return @loc_13;
        m11:
        var @loc_14 = default(SqlExpr);
        var @loc_15 = default(SqlExpr);
        if (@s.MλAlloc(ref @c))
        {
            @loc_1 = @c.c.RootIndex;
            @c.c.Save();
            OraParser om_6 = this;
            var fragment_6 = @c.c.CreateFragment();
            // PlSqlExpression and OraExpression come before RangeCondition and the JSON and XML
            // functions. Any input either of them accepts never reaches those later alternatives.
            @loc_14 = om_6.PlSqlExpression(fragment_6);
            if (MλIsFail(@loc_14))
            {
                @c.c.Rollback();
            }
            else
            {
                @c.c.Sync();
                @c.c.Commit();
                @loc_15 = @loc_14;
                goto m12;
            }
        }
        @c.c.Reset(@loc_1);
        goto m13;

    m12:
        @c.c.SyncParent();
        return @loc_15;
        m13:
        var @loc_16 = default(SqlExpr);
        var @loc_17 = default(SqlExpr);
        if (@s.MλAlloc(ref @c))
        {
            @loc_1 = @c.c.RootIndex;
            @c.c.Save();
            OraParser om_7 = this;
            var fragment_7 = @c.c.CreateFragment();
            @loc_16 = om_7.OraExpression(fragment_7);
            if (MλIsFail(@loc_16))
            {
                @c.c.Rollback();
            }
            else
            {
                @c.c.Sync();
                @c.c.Commit();
                @loc_17 = @loc_16;
                goto m14;
            }
        }
        @c.c.Reset(@loc_1);
        goto m15;

    m14:
        @c.c.SyncParent();
        return @loc_17;
        m15:
        var @loc_18 = default(SqlExpr);
        var @loc_19 = default(SqlExpr);
        if (@s.MλAlloc(ref @c))
        {
            @loc_1 = @c.c.RootIndex;
            @c.c.Save();
            OraParser om_8 = this;
            var fragment_8 = @c.c.CreateFragment();
            @loc_18 = om_8.RangeCondition(fragment_8);
            if (MλIsFail(@loc_18))
            {
                @c.c.Rollback();
            }
            else
            {
                @c.c.Sync();
                @c.c.Commit();
                @loc_19 = @loc_18;
                goto m16;
            }
        }
        @c.c.Reset(@loc_1);
        goto m17;

    m16:
        @c.c.SyncParent();
        return @loc_19;
        m17:
        var @loc_20 = default(OraJsonValueFunction);
        var @loc_21 = default(OraJsonValueFunction);
        if (@s.MλAlloc(ref @c))
        {
            @loc_1 = @c.c.RootIndex;
            @c.c.Save();
            OraParser om_9 = this;
            var fragment_9 = @c.c.CreateFragment();
            @loc_20 = om_9.JsonValueFunction(fragment_9);
            if (MλIsFail(@loc_20))
            {
                @c.c.Rollback();
            }
            else
            {
                @c.c.Sync();
                @c.c.Commit();
                @loc_21 = @loc_20;
                goto m18;
            }
        }
        @c.c.Reset(@loc_1);
        goto m19;

    m18:
        @c.c.SyncParent();
        return @loc_21;
        m19:
        var @loc_22 = default(OraJsonObjectFunction);
        var @loc_23 = default(OraJsonObjectFunction);
        if (@s.MλAlloc(ref @c))
        {
            @loc_1 = @c.c.RootIndex;
            @c.c.Save();
            OraParser om_10 = this;
            var fragment_10 = @c.c.CreateFragment();
            @loc_22 = om_10.JsonObjectFunction(fragment_10);
            if (MλIsFail(@loc_22))
            {
                @c.c.Rollback();
            }
            else
            {
                @c.c.Sync();
                @c.c.Commit();
                @loc_23 = @loc_22;
                goto m20;
            }
        }
        @c.c.Reset(@loc_1);
        goto m21;

    m20:
        @c.c.SyncParent();
        return @loc_23;
        m21:
        var @loc_24 = default(OraJsonObjectAggFunction);
        var @loc_25 = default(OraJsonObjectAggFunction);
        if (@s.MλAlloc(ref @c))
        {
            @loc_1 = @c.c.RootIndex;
            @c.c.Save();
            OraParser om_11 = this;
            var fragment_11 = @c.c.CreateFragment();
            @loc_24 = om_11.JsonObjectAggFunction(fragment_11);
            if (MλIsFail(@loc_24))
            {
                @c.c.Rollback();
            }
            else
            {
                @c.c.Sync();
                @c.c.Commit();
                @loc_25 = @loc_24;
                goto m22;
            }
        }
        @c.c.Reset(@loc_1);
        goto m23;

    m22:
        @c.c.SyncParent();
        return @loc_25;
        m23:
        var @loc_26 = default(OraJsonArrayAggFunction);
        var @loc_27 = default(OraJsonArrayAggFunction);
        if (@s.MλAlloc(ref @c))
        {
            @loc_1 = @c.c.RootIndex;
            @c.c.Save();
            OraParser om_12 = this;
            var fragment_12 = @c.c.CreateFragment();
            @loc_26 = om_12.JsonArrayAggFunction(fragment_12);
            if (MλIsFail(@loc_26))
            {
                @c.c.Rollback();
            }
            else
            {
                @c.c.Sync();
                @c.c.Commit();
                @loc_27 = @loc_26;
                goto m24;
            }
        }
        @c.c.Reset(@loc_1);
        goto m25;

    m24:
        @c.c.SyncParent();
        return @loc_27;
        m25:
        var @loc_28 = default(OraXmlSerialize);
        var @loc_29 = default(OraXmlSerialize);
        if (@s.MλAlloc(ref @c))
        {
            @loc_1 = @c.c.RootIndex;
            @c.c.Save();
            OraParser om_13 = this;
            var fragment_13 = @c.c.CreateFragment();
            @loc_28 = om_13.XmlSerializeFunction(fragment_13);
            if (MλIsFail(@loc_28))
            {
                @c.c.Rollback();
            }
            else
            {
                @c.c.Sync();
                @c.c.Commit();
                @loc_29 = @loc_28;
                goto m26;
            }
        }
        @c.c.Reset(@loc_1);
        goto m27;

    m26:
        @c.c.SyncParent();
        return @loc_29;
        m27:
        var @loc_30 = default(OraXmlElement);
        var @loc_31 = default(OraXmlElement);
        if (@s.MλAlloc(ref @c))
        {
            @loc_1 = @c.c.RootIndex;
            @c.c.Save();
            OraParser om_14 = this;
            var fragment_14 = @c.c.CreateFragment();
            @loc_30 = om_14.XmlElementForm(fragment_14);
            if (MλIsFail(@loc_30))
            {
                @c.c.Rollback();
            }
            else
            {
                @c.c.Sync();
                @c.c.Commit();
                @loc_31 = @loc_30;
                goto m28;
            }
        }
        @c.c.Reset(@loc_1);
        goto m29;

    m28:
        @c.c.SyncParent();
        return @loc_31;
        // Fallback to the inherited SqlParser rule, reached only after all fifteen Oracle
        // alternatives have failed; it receives the original fragment s.
        m29:
        return base.ValueExpressionPrimary(@s);
    }
}
