/*
 * Parses DROP and SET statements from a token fragment by trying alternatives in a fixed order,
 * all using the same cursor pattern. Each attempt allocates a cursor on the fragment, saves its
 * position and hands a child fragment to a sub-rule. On failure it rolls back; on success it
 * syncs, commits and syncs to the parent before returning the node. DropStatement tries sixteen
 * specific drop forms, including DropTable, DropErrorTable and DropProcedureStatement defined
 * here, before falling back to the base parser. SetStatement and SSorSetSession do the same for
 * SET forms, and the leaf rules signal failure by resetting the cursor and returning null.
 */
namespace Miberia.T12Data.Sql.Parser {
    using System.Collections.Immutable;
    using Zenletia.Parsers.Coco;
    using Zenletia.Common.AST;
    using Zenletia.Matchine.Runtime;
    using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
    
    
    public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser {
        
        /// <summary>
        /// The DROP token is passed in rather than matched here, and every alternative receives it
        /// unchanged so the node it builds can include it. The result is the first alternative that
        /// succeeds, or whatever the base parser returns.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlDataDefinitionLanguage DropStatement(Zenletia.Parsers.Coco.Token drop, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            var sc = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var scStart = 0;

            // Each block below is one ordered alternative, and the first sub-rule whose result
            // MλIsFail does not judge as failed wins. A form placed earlier therefore shadows a
            // later one that could match the same tokens, so reordering the blocks changes which
            // node is produced.
            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag0 = sc.c.CreateFragment();
                var dv12 = this.DropProcedureStatement(drop, in frag0);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv12)) {
                    // Rollback discards whatever the failed sub-rule consumed before the next
                    // alternative is tried.
                    sc.c.Rollback();
                }
                else {
                    // Sync, Commit and SyncParent, in that order, carry the position accepted in
                    // the child fragment up to this cursor and then to the caller's fragment
                    // before the node is returned.
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv12;
                }
            }
            // Resetting to scStart rewinds to where this alternative began, so the next
            // alternative starts from the same token.
            sc.c.Reset(scStart);

            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag1 = sc.c.CreateFragment();
                var dv13 = this.DropJoinIndex(drop, in frag1);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv13)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv13;
                }
            }
            sc.c.Reset(scStart);

            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag2 = sc.c.CreateFragment();
                var dv14 = this.DropMap(drop, in frag2);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv14)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv14;
                }
            }
            sc.c.Reset(scStart);

            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag3 = sc.c.CreateFragment();
                var dv15 = this.DropHashIndex(drop, in frag3);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv15)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv15;
                }
            }
            sc.c.Reset(scStart);

            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag4 = sc.c.CreateFragment();
                var dv16 = this.DropIndex(drop, in frag4);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv16)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv16;
                }
            }
            sc.c.Reset(scStart);

            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag5 = sc.c.CreateFragment();
                var dv17 = this.DropStatistics(drop, in frag5);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv17)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv17;
                }
            }
            sc.c.Reset(scStart);

            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag6 = sc.c.CreateFragment();
                var dv18 = this.DropZone(drop, in frag6);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv18)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv18;
                }
            }
            sc.c.Reset(scStart);

            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag7 = sc.c.CreateFragment();
                var dv19 = this.DropConstraint(drop, in frag7);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv19)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv19;
                }
            }
            sc.c.Reset(scStart);

            // DropTable is tried before DropErrorTable. DropTable needs TABLE, optionally after
            // TEMPORARY, so input starting with ERROR fails it and goes on to DropErrorTable.
            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag8 = sc.c.CreateFragment();
                var dv20 = this.DropTable(drop, in frag8);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv20)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv20;
                }
            }
            sc.c.Reset(scStart);

            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag9 = sc.c.CreateFragment();
                var dv21 = this.DropErrorTable(drop, in frag9);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv21)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv21;
                }
            }
            sc.c.Reset(scStart);

            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag10 = sc.c.CreateFragment();
                var dv22 = this.DropDatabase(drop, in frag10);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv22)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv22;
                }
            }
            sc.c.Reset(scStart);

            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag11 = sc.c.CreateFragment();
                var dv23 = this.DropProfile(drop, in frag11);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv23)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv23;
                }
            }
            sc.c.Reset(scStart);

            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag12 = sc.c.CreateFragment();
                var dv24 = this.DropRole(drop, in frag12);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv24)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv24;
                }
            }
            sc.c.Reset(scStart);

            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag13 = sc.c.CreateFragment();
                var dv25 = this.DropUser(drop, in frag13);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv25)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv25;
                }
            }
            sc.c.Reset(scStart);

            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag14 = sc.c.CreateFragment();
                var dv26 = this.DropTrigger(drop, in frag14);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv26)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv26;
                }
            }
            sc.c.Reset(scStart);

            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag15 = sc.c.CreateFragment();
                var dv27 = this.DropMacro(drop, in frag15);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv27)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv27;
                }
            }
            sc.c.Reset(scStart);

            // With every alternative failed, the base parser gets the same fragment s that the
            // attempts here started from.
            return base.DropStatement(drop, in s);
        }
        
        /// <summary>
        /// Matches [TEMPORARY] TABLE Name [ALL] and builds the node through CreateDropTable,
        /// passing null for each optional token that is absent.
        /// </summary>
        protected Miberia.T12Data.Sql.Ast.TdDropTable DropTable(Zenletia.Parsers.Coco.Token drop, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            var sc = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // repls0 holds two bit flags. Bit 2 means the TEMPORARY option has been given up,
            // because there was no token or the retry without it is under way. Bit 1 means ALL was
            // absent after the name.
            uint repls0 = 0u;
            var scStart = 0;
            Zenletia.Parsers.Coco.Token table2 = null;
            Zenletia.Parsers.Coco.Token tempopt1 = null;
            // tempopt1Start and alloptional2Start keep the values to put back when an optional
            // token is given up; both start as null.
            var tempopt1Start = tempopt1;
            Miberia.AnsiSql.AST.SqlName name2 = null;
            Zenletia.Parsers.Coco.Token alloptional2 = null;
            var alloptional2Start = alloptional2;

            // With no cursor to allocate, the rule fails and returns null.
            if (!s.MλAlloc(ref sc)) {
                sc.c.Reset(scStart);
                return null;
            }
            scStart = sc.c.RootIndex;
            // This save marks the start, before any optional token, and is the point the retry
            // without TEMPORARY returns to.
            sc.c.Save();

            var tableNext = false;
            // An empty fragment marks TEMPORARY as given up. The loop then finds no TABLE token,
            // sees bit 2 set and fails.
            if (!sc.c.MoveNext()) {
                repls0 |= 2u;
                tableNext = true;
            }
            else {
                repls0 &= ~2u;
                tempopt1Start = tempopt1;
                if (sc.c.Value is not null && sc.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TEMPORARY, this, default(RObjectType))) {
                    this.MλMatched(sc.c.Value);
                    tempopt1 = sc.c.Value;
                    tableNext = true;
                }
                else {
                    // A first token other than TEMPORARY leaves tableNext false, so the first loop
                    // pass skips matching and goes straight to setting up the retry.
                    this.MλFailed(sc.c.Value);
                }
            }

            // Runs at most two passes: the first after TEMPORARY if it matched, the second with
            // the cursor restored to the start and TEMPORARY dropped. Example: for TABLE t the
            // first token is not TEMPORARY, so pass one only sets up the retry. Pass two then
            // matches TABLE and Name t, finds no further token and returns a node with null
            // temporary and all tokens.
            while (true) {
                if (tableNext && sc.c.MoveNext()) {
                    if (sc.c.Value is not null && sc.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType))) {
                        this.MλMatched(sc.c.Value);
                        table2 = sc.c.Value;
                        // Saving before Name lets a failed name be rolled back on its own, after
                        // which the retry logic below decides what happens.
                        sc.c.Save();
                        var frag0 = sc.c.CreateFragment();
                        var dv12 = this.Name(ref frag0);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv12)) {
                            sc.c.Rollback();
                        }
                        else {
                            sc.c.Sync();
                            sc.c.Commit();
                            name2 = dv12;
                            // This save sits after the name, so a following token other than ALL
                            // can be handed back.
                            sc.c.Save();
                            if (!sc.c.MoveNext()) {
                                repls0 |= 1u;
                            }
                            else {
                                repls0 &= ~1u;
                                alloptional2Start = alloptional2;
                                if (sc.c.Value is not null && sc.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType))) {
                                    this.MλMatched(sc.c.Value);
                                    alloptional2 = sc.c.Value;
                                }
                                else {
                                    this.MλFailed(sc.c.Value);
                                    // Restore puts back the token that is not ALL so it is left
                                    // for whatever follows the statement. For TABLE t X, the node
                                    // covers TABLE t and X is not consumed.
                                    sc.c.Restore();
                                    repls0 |= 1u;
                                    alloptional2 = alloptional2Start;
                                }
                            }
                            // The statement is complete whether or not ALL was present;
                            // alloptional2 is null when it was absent.
                            sc.c.SyncParent();
                            return this.CreateDropTable(drop, tempopt1, table2, name2, alloptional2);
                        }
                    }
                    else {
                        this.MλFailed(sc.c.Value);
                    }
                }

                // If TEMPORARY was already given up, nothing is left to try. For TEMPORARY TABLE
                // followed by an invalid name, pass one fails at Name. Pass two then sees
                // TEMPORARY where TABLE is required, and this break ends the rule.
                if ((repls0 & 2u) != 0u) {
                    break;
                }
                // Goes back to the start saved above and retries reading TABLE at the first token,
                // with the TEMPORARY match cleared and bit 2 set so there is no third pass.
                sc.c.Restore();
                repls0 |= 2u;
                tempopt1 = tempopt1Start;
                tableNext = true;
            }

            // Both passes failed. Rollback undoes the start save, then the cursor is reset to
            // scStart and null tells the caller to try its next alternative.
            sc.c.Rollback();
            sc.c.Reset(scStart);
            return null;
        }
        
        /// <summary>
        /// Matches ERROR TABLE FOR Name, with every part required and in that order. A missing or
        /// different token at any step falls through to the reset at the end and returns null.
        /// There are no optional parts, so the only save is the one taken before Name.
        /// </summary>
        protected Miberia.T12Data.Sql.Ast.TdDropErrorTable DropErrorTable(Zenletia.Parsers.Coco.Token drop, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            var sc = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var scStart = 0;
            Zenletia.Parsers.Coco.Token error2 = null;
            Zenletia.Parsers.Coco.Token table3 = null;
            Zenletia.Parsers.Coco.Token for2 = null;
            Miberia.AnsiSql.AST.SqlName name3 = null;
            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                if (sc.c.MoveNext()) {
                    if (sc.c.Value is null || !sc.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ERROR, this, default(RObjectType))) {
                        this.MλFailed(sc.c.Value);
                    }
                    else {
                        this.MλMatched(sc.c.Value);
                        error2 = sc.c.Value;
                        if (sc.c.MoveNext()) {
                            if (sc.c.Value is null || !sc.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType))) {
                                this.MλFailed(sc.c.Value);
                            }
                            else {
                                this.MλMatched(sc.c.Value);
                                table3 = sc.c.Value;
                                if (sc.c.MoveNext()) {
                                    if (sc.c.Value is null || !sc.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType))) {
                                        this.MλFailed(sc.c.Value);
                                    }
                                    else {
                                        this.MλMatched(sc.c.Value);
                                        for2 = sc.c.Value;
                                        sc.c.Save();
                                        var frag0 = sc.c.CreateFragment();
                                        var dv13 = this.Name(ref frag0);
                                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv13)) {
                                            sc.c.Rollback();
                                        }
                                        else {
                                            sc.c.Sync();
                                            sc.c.Commit();
                                            name3 = dv13;
                                            sc.c.SyncParent();
                                            // The caller's DROP token and the three keyword tokens
                                            // all go into the node along with the parsed name.
                                            return this.CreateDropErrorTable(drop, error2, table3, for2, name3);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            sc.c.Reset(scStart);
            return null;
        }
        
        /// <summary>
        /// Matches PROCEDURE Name. The method is virtual, so a derived parser can replace this
        /// form, and DropStatement still tries it before any other drop form.
        /// </summary>
        protected virtual Miberia.T12Data.Sql.Ast.TdDropProcedureStatement DropProcedureStatement(Zenletia.Parsers.Coco.Token drop, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            var sc = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var scStart = 0;
            Zenletia.Parsers.Coco.Token procedure2 = null;
            Miberia.AnsiSql.AST.SqlName name4 = null;
            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                if (sc.c.MoveNext()) {
                    if (sc.c.Value is null || !sc.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PROCEDURE, this, default(RObjectType))) {
                        this.MλFailed(sc.c.Value);
                    }
                    else {
                        this.MλMatched(sc.c.Value);
                        procedure2 = sc.c.Value;
                        sc.c.Save();
                        var frag0 = sc.c.CreateFragment();
                        var dv14 = this.Name(ref frag0);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv14)) {
                            // A failed name undoes only the name attempt. The method then falls
                            // through to the reset and returns null.
                            sc.c.Rollback();
                        }
                        else {
                            sc.c.Sync();
                            sc.c.Commit();
                            name4 = dv14;
                            sc.c.SyncParent();
                            return this.CreateDropProcedureStatement(drop, procedure2, name4);
                        }
                    }
                }
            }
            sc.c.Reset(scStart);
            return null;
        }
        
        /// <summary>
        /// Tries two SET forms before the base parser. The first is SSorSetSession followed by
        /// SSORSetSessionStatements, and the second is a SET keyword followed by SetStatements.
        /// </summary>
        protected override Miberia.AnsiSql.AST.ISqlTopLevelStatement SetStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            var sc = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var scStart = 0;
            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag1 = sc.c.CreateFragment();
                var dv15 = this.SSorSetSession(in frag1);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv15)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    // s3 is the node SSorSetSession produced. It is passed into
                    // SSORSetSessionStatements, which returns the statement that is finally handed
                    // back.
                    var s3 = dv15;
                    sc.c.Save();
                    var frag2 = sc.c.CreateFragment();
                    var dv16 = this.SSORSetSessionStatements(s3, in frag2);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv16)) {
                        // If the trailing statements fail, the whole first alternative is
                        // abandoned even though its prefix matched, and the cursor is reset for
                        // the SET form.
                        sc.c.Rollback();
                    }
                    else {
                        sc.c.Sync();
                        sc.c.Commit();
                        sc.c.SyncParent();
                        return dv16;
                    }
                }
            }
            sc.c.Reset(scStart);

            // set2 stays null unless the SET keyword matches.
            Zenletia.Parsers.Coco.Token set2 = null;
            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                if (sc.c.MoveNext()) {
                    if (sc.c.Value is null || !sc.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType))) {
                        this.MλFailed(sc.c.Value);
                    }
                    else {
                        this.MλMatched(sc.c.Value);
                        set2 = sc.c.Value;
                        sc.c.Save();
                        var frag3 = sc.c.CreateFragment();
                        // The matched SET token is handed to SetStatements, in the same way
                        // DropStatement hands the DROP token to its alternatives.
                        var dv17 = this.SetStatements(set2, in frag3);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv17)) {
                            sc.c.Rollback();
                        }
                        else {
                            sc.c.Sync();
                            sc.c.Commit();
                            sc.c.SyncParent();
                            return dv17;
                        }
                    }
                }
            }
            sc.c.Reset(scStart);

            // Neither form matched, so the base parser tries the same fragment.
            return base.SetStatement(in s);
        }
        
        /// <summary>
        /// Returns either the result of SetSession or, if that fails, a node that CreateSS builds
        /// from a single SS token. It returns null if neither matches.
        /// </summary>
        protected Miberia.AnsiSql.AST.SqlSetSessionAbstract SSorSetSession(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            var sc = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var scStart = 0;
            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                sc.c.Save();
                var frag4 = sc.c.CreateFragment();
                // SetSession is tried first, so when both could match the same input the
                // SetSession result wins.
                var dv18 = this.SetSession(ref frag4);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dv18)) {
                    sc.c.Rollback();
                }
                else {
                    sc.c.Sync();
                    sc.c.Commit();
                    sc.c.SyncParent();
                    return dv18;
                }
            }
            sc.c.Reset(scStart);

            Zenletia.Parsers.Coco.Token ss2 = null;
            if (s.MλAlloc(ref sc)) {
                scStart = sc.c.RootIndex;
                if (sc.c.MoveNext()) {
                    if (sc.c.Value is null || !sc.c.Value.MλMatch<RObjectType>(Tokens._SS, this, default(RObjectType))) {
                        this.MλFailed(sc.c.Value);
                    }
                    else {
                        this.MλMatched(sc.c.Value);
                        ss2 = sc.c.Value;
                        // Only one token is consumed here, and SyncParent passes that position up
                        // before the node is built.
                        sc.c.SyncParent();
                        return this.CreateSS(ss2);
                    }
                }
            }
            // Resetting to scStart of the SS attempt and returning null lets SetStatement move on
            // to its SET keyword form.
            sc.c.Reset(scStart);
            return null;
        }
    }
}
