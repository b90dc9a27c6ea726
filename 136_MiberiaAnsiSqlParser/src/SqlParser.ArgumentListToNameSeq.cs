/*
 * Parses parenthesized SQL argument lists, array subscripts and dotted names out of a token
 * fragment by recursive descent, as part of SqlParser. Each rule opens a cursor over its fragment
 * with MλAlloc, keeps the root index and tries its alternatives in a fixed order. When an
 * alternative fails, the cursor is reset to that root before the next one; a success calls
 * SyncParent and returns a node built by a Create* method, and a full failure returns null.
 * Sub-rules run on a fragment made at a Save point, and their work is then committed or rolled
 * back depending on their result. Name parsing chains from ReferencedName to Name, then to Name
 * with a forbidden set, and finally to NameSeq, which collects the name tokens and the dots
 * between them.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
namespace Miberia.AnsiSql.Parser {
    public partial class SqlParser : Zenletia.Common.Tools.Parser.BaseParser<Miberia.AnsiSql.AST.SqlSource>, ISqlParser {
        /// <summary>
        /// Tries three shapes in order, each starting again from the same root: "(*)", then "()",
        /// then "(" arguments ")". Returns null when none of them fits.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlArgumentList ArgumentList(
        in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // root holds the cursor position where each alternative starts, so a failed
            // alternative can be undone with Reset(root).
            int root = 0;

            Zenletia.Parsers.Coco.Token timesOpen = null;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> times = null;
            Zenletia.Parsers.Coco.Token timesClose = null;
            // MλAlloc sets the cursor up over s; when it cannot, this alternative is skipped and
            // only the Reset below runs.
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    // Each token is null-checked before it is matched, and the outcome of every
                    // test is passed to MλMatched or MλFailed.
                    bool lpar = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!lpar) {
                        this.MλFailed(cursor.c.Value);
                    } else {
                        this.MλMatched(cursor.c.Value);
                        timesOpen = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            bool star = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TIMES, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                            if (!star) {
                                this.MλFailed(cursor.c.Value);
                            } else {
                                this.MλMatched(cursor.c.Value);
                                // The star goes into a one-element list so that "(*)" becomes a
                                // qualified-name argument whose only part is the star token and
                                // whose dot list is default.
                                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Zenletia.Parsers.Coco.Token, Zenletia.Parsers.Coco.Token>(ref times, cursor.c.Value);
                                if (cursor.c.MoveNext()) {
                                    bool rpar = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                                    if (!rpar) {
                                        this.MλFailed(cursor.c.Value);
                                    } else {
                                        this.MλMatched(cursor.c.Value);
                                        timesClose = cursor.c.Value;
                                        // SyncParent hands the consumed position back to the
                                        // parent cursor; the same step comes before every
                                        // successful return in this file.
                                        cursor.c.SyncParent();
                                        return CreateTimesArgumentsList(timesOpen, CreateQualifiedNameExpr(times, default(System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>)), timesClose);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Undo whatever the "(*)" attempt consumed, so "()" starts again at the first token.
            cursor.c.Reset(root);

            Zenletia.Parsers.Coco.Token emptyOpen = null;
            Zenletia.Parsers.Coco.Token emptyClose = null;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    bool lpar = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!lpar) {
                        this.MλFailed(cursor.c.Value);
                    } else {
                        this.MλMatched(cursor.c.Value);
                        emptyOpen = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            bool rpar = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                            if (!rpar) {
                                this.MλFailed(cursor.c.Value);
                            } else {
                                this.MλMatched(cursor.c.Value);
                                emptyClose = cursor.c.Value;
                                cursor.c.SyncParent();
                                // An empty list passes null for both the arguments and the commas.
                                return CreateArgumentList(emptyOpen, null, null, emptyClose);
                            }
                        }
                    }
                }
            }
            // Rewind again before trying the general form.
            cursor.c.Reset(root);

            Zenletia.Parsers.Coco.Token listOpen = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlArgumentBase> arguments = null;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas = null;
            Zenletia.Parsers.Coco.Token listClose = null;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    bool lpar = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!lpar) {
                        this.MλFailed(cursor.c.Value);
                    } else {
                        this.MλMatched(cursor.c.Value);
                        listOpen = cursor.c.Value;
                        // Save marks the position just after "(" so that a failed ArgsList can be
                        // rolled back to it.
                        cursor.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        // ArgsList returns a nullable bool and fills arguments and commas as out
                        // values. Both its result and the arguments list are tested, and a failure
                        // in either one rolls back to the Save point.
                        if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(ArgsList(in fragment, out arguments, out commas))) {
                            cursor.c.Rollback();
                        } else {
                            cursor.c.Sync();
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlArgumentBase>>(arguments)) {
                                cursor.c.Rollback();
                            } else {
                                // Commit keeps the tokens that ArgsList consumed; only after that
                                // is the closing parenthesis expected.
                                cursor.c.Commit();
                                if (cursor.c.MoveNext()) {
                                    bool rpar = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                                    if (!rpar) {
                                        this.MλFailed(cursor.c.Value);
                                    } else {
                                        this.MλMatched(cursor.c.Value);
                                        listClose = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        // commas is passed on exactly as ArgsList filled it.
                                        return CreateArgumentList(listOpen, arguments, commas, listClose);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            // null tells the caller that no argument list starts here.
            return null;
        }

        /// <summary>
        /// Consumes only the subscript part. left is an expression the caller has already parsed,
        /// and it is joined with the DimsExpr result into an array access node; if DimsExpr fails,
        /// this returns null with the cursor reset to root.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlExpr ArrayAccess(
        Miberia.AnsiSql.AST.SqlExpr left, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            Miberia.AnsiSql.AST.SqlDimsExpr dims = null;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                // DimsExpr runs on a sub-fragment made at the Save point. A fail result is rolled
                // back; otherwise Sync and Commit keep what it consumed.
                dims = DimsExpr(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlDimsExpr>(dims)) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateArrayAccess(left, dims);
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses a plain name by calling the two-argument Name with ReservedFunctionNames as the
        /// forbidden set, so a name whose token kind is in that set is refused.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlName Name(
        in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            Miberia.AnsiSql.AST.SqlName name = null;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                name = Name(in fragment, ReservedFunctionNames);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(name)) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return name;
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses a name the same way as Name and, on success, wraps it with CreateReferencedName.
        /// A null from Name is passed on as failure.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlName ReferencedName(
        in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            Miberia.AnsiSql.AST.SqlName name = null;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                name = Name(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(name)) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateReferencedName(name);
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// First tries a dynamic SQL variable reference, which is returned as it is and is not
        /// checked against forbidden. Only if that fails does it read a dotted sequence with
        /// NameSeq and build the name from its name and dot token lists.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlName Name(
        in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, System.Collections.Generic.HashSet<int> forbidden) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            Miberia.AnsiSql.AST.SqlDynamicSqlVarRefName dynamicName = null;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                dynamicName = DynamicSqlVarRefName(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlDynamicSqlVarRefName>(dynamicName)) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return dynamicName;
                }
            }
            // Rewind so that the dotted sequence starts at the same token the dynamic reference
            // tried.
            cursor.c.Reset(root);

            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> names = null;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> dots = null;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // NameSeq returns true on success and null on failure, and the nullable fail test
                // checks for that failure.
                if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(NameSeq(in fragment, out names, out dots, forbidden))) {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateName(names, dots);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Has the same shape as the NameSeq path of Name, but calls NameAndAllowedTokensSeq with a
        /// set of allowed token kinds instead of a forbidden one.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlName NameAndAllowedIdentTokens(
        in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, System.Collections.Generic.HashSet<int> allowed) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> names = null;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> dots = null;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(NameAndAllowedTokensSeq(in fragment, out names, out dots, allowed))) {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateName(names, dots);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Overload with no forbidden set; passing null lets every matching name token through.
        /// </summary>
        protected System.Nullable<bool> NameSeq(
        in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, out System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> names, out System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> dots) {
        return NameSeq(in s, out names , out dots, null);
        }

        /// <summary>
        /// Reads a first name part and then any number of ".part" pairs, putting name tokens in
        /// names and dot tokens in dots, so n parts give n names and n-1 dots. A part may be an
        /// identifier, quoted identifier, multiline quoted identifier, name replacement or dollar
        /// identifier, and its token kind must not be in forbidden. Returns true with the cursor
        /// after the last part, or null with the cursor reset to root.
        /// </summary>
        protected virtual System.Nullable<bool> NameSeq(
        in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, out System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> names, out System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> dots, System.Collections.Generic.HashSet<int> forbidden) {
            names = default(System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>);
            dots = default(System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>);
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // tried is a bit mask of the alternatives already tested against the current token:
            // bits 16, 32, 64 and 128 for the first part, and bits 1, 2, 4 and 8 for a part after
            // a dot. A set bit stops that alternative from being tried again, so the continue
            // loops end once all four have been used.
            uint tried = 0u;
            int root = 0;
            Zenletia.Parsers.Coco.Token dot = null;
            // savedDot keeps the last accepted dot so that a failed ".part" probe can put dot
            // back.
            Zenletia.Parsers.Coco.Token savedDot = dot;
            bool matchedName = false;
            if (!s.MλAlloc(ref cursor)) {
                cursor.c.Restore();
            } else {
                root = cursor.c.RootIndex;
                // An empty fragment has no first token, so the sequence fails at once.
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(root);
                    return null;
                }
                cursor.c.Save();
                // Each constant is the complement of a single bit (4294967167 is 0xFFFFFF7F, which
                // clears bit 128), so these four lines clear the first-part bits before the first
                // token is tested.
                tried &= 4294967167u;
                tried &= 4294967231u;
                tried &= 4294967263u;
                tried &= 4294967279u;
                // The plain identifier is tried first; the other four kinds are tried below only
                // if this match fails or the token is forbidden.
                matchedName = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._IDENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                if (matchedName) {
                    this.MλMatched(cursor.c.Value);
                } else {
                    this.MλFailed(cursor.c.Value);
                }
            }

            // Each pass handles the first token. If it matched and is allowed, the whole sequence
            // is read and returned; otherwise the next untried first-part alternative is tested
            // against the same token.
            while (true) {
                if (matchedName) {
                    // The forbidden check uses the token's kind, so it applies to whichever
                    // alternative matched.
                    if (forbidden is null || !forbidden.Contains(cursor.c.Value.kind)) {
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Zenletia.Parsers.Coco.Token, Zenletia.Parsers.Coco.Token>(ref names, cursor.c.Value);
                        while (true) {
                            // Each pass probes for ".part". Save first records the position after
                            // the last accepted part so the probe can be undone.
                            cursor.c.Save();
                            // Reaching the end of input after a part simply ends the sequence.
                            if (!cursor.c.MoveNext()) {
                                break;
                            }
                            savedDot = dot;
                            bool dotMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                            if (!dotMatched) {
                                this.MλFailed(cursor.c.Value);
                                dot = savedDot;
                                break;
                            }
                            this.MλMatched(cursor.c.Value);
                            dot = cursor.c.Value;
                            // marks records the list sizes before this dot and its part are added,
                            // so the lists can be cut back to them if the part is not accepted.
                            var marks = new { dots = (dots is null) ? (0) : (dots.Count), names = (names is null) ? (0) : (names.Count) };
                            bool extended = false;
                            if (cursor.c.MoveNext()) {
                                // Clear the four part bits so that each alternative can be tried
                                // again on this new token.
                                tried &= 4294967287u;
                                tried &= 4294967291u;
                                tried &= 4294967293u;
                                tried &= 4294967294u;
                                bool partMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._IDENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                                if (partMatched) {
                                    this.MλMatched(cursor.c.Value);
                                } else {
                                    this.MλFailed(cursor.c.Value);
                                }
                                // Works like the first-part loop: a matched, allowed part is added
                                // together with its dot and the probe is committed; otherwise the
                                // next untried kind is tested on the same token.
                                while (true) {
                                    if (partMatched && (forbidden is null || !forbidden.Contains(cursor.c.Value.kind))) {
                                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Zenletia.Parsers.Coco.Token, Zenletia.Parsers.Coco.Token>(ref names, cursor.c.Value);
                                        // dot holds the DOT token matched above, and it is added
                                        // only once the part after it has been accepted.
                                        if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Zenletia.Parsers.Coco.Token>(dot)) {
                                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Zenletia.Parsers.Coco.Token, Zenletia.Parsers.Coco.Token>(ref dots, dot);
                                            // Save followed by Commit keeps the position after
                                            // this part, so the next probe starts there.
                                            cursor.c.Save();
                                            cursor.c.Commit();
                                            extended = true;
                                            break;
                                        }
                                    }
                                    if ((tried & 1u) == 0u) {
                                        tried |= 1u;
                                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._QUOTEDIDENTIFIER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                                            this.MλMatched(cursor.c.Value);
                                            partMatched = true;
                                            continue;
                                        }
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    if ((tried & 2u) == 0u) {
                                        tried |= 2u;
                                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._QUOTEDMULTILINEIDENTIFIER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                                            this.MλMatched(cursor.c.Value);
                                            partMatched = true;
                                            continue;
                                        }
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    if ((tried & 4u) == 0u) {
                                        tried |= 4u;
                                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._NAMEREPLACEMENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                                            this.MλMatched(cursor.c.Value);
                                            partMatched = true;
                                            continue;
                                        }
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    if ((tried & 8u) == 0u) {
                                        tried |= 8u;
                                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DOLLARIDENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                                            this.MλMatched(cursor.c.Value);
                                            partMatched = true;
                                            continue;
                                        }
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    // All four kinds were tried without an accepted part, so leave
                                    // with extended still false.
                                    break;
                                }
                            }
                            // A part was added, so look for another ".part".
                            if (extended) {
                                continue;
                            }
                            // A dot with no usable part is dropped, and both lists are cut back to
                            // the sizes in marks.
                            Zenletia.Matchine.Runtime.MatcherOps.SetLength<Zenletia.Parsers.Coco.Token>(dots, marks.dots);
                            Zenletia.Matchine.Runtime.MatcherOps.SetLength<Zenletia.Parsers.Coco.Token>(names, marks.names);
                            dot = savedDot;
                            break;
                        }
                        // Rollback returns to the position saved before the failed probe, so a
                        // trailing dot or any other following token is left for the caller. For
                        // "a.b." the result is true with names a and b and a single dot, and the
                        // last dot is not consumed.
                        cursor.c.Rollback();
                        cursor.c.SyncParent();
                        return true;
                    }
                    // The first token matched but its kind is forbidden; restore the cursor and
                    // test the token against the remaining first-part kinds.
                    cursor.c.Restore();
                }
                // Each first-part alternative is tested once against the same token. A match sets
                // matchedName and goes back to the top of the loop for the forbidden check.
                if ((tried & 16u) == 0u) {
                    tried |= 16u;
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._QUOTEDIDENTIFIER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        matchedName = true;
                        continue;
                    }
                    this.MλFailed(cursor.c.Value);
                }
                if ((tried & 32u) == 0u) {
                    tried |= 32u;
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._QUOTEDMULTILINEIDENTIFIER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        matchedName = true;
                        continue;
                    }
                    this.MλFailed(cursor.c.Value);
                }
                if ((tried & 64u) == 0u) {
                    tried |= 64u;
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._NAMEREPLACEMENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        matchedName = true;
                        continue;
                    }
                    this.MλFailed(cursor.c.Value);
                }
                if ((tried & 128u) == 0u) {
                    tried |= 128u;
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DOLLARIDENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        matchedName = true;
                        continue;
                    }
                    this.MλFailed(cursor.c.Value);
                }
                // No alternative is left to try for the first token.
                break;
            }
            // Undo the Save and return to root, so the caller sees no tokens consumed.
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return null;
        }
    }
}
