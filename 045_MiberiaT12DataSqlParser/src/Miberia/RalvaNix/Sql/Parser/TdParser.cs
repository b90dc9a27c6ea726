/*
 * Parses several dialect-specific SQL clause forms (VERSION and ENCODING expressions, AS type with
 * an optional attribute, WITH [NO] BOM, and XML column elements) from a token fragment into AST
 * nodes. Each rule allocates a cursor over its fragment, tests keyword tokens directly and hands
 * sub-rules a fresh fragment starting at the current position. Every sub-rule call is bracketed by
 * a save point, which is rolled back when the sub-rule fails or synced and committed when it
 * succeeds. A failing rule rewinds its cursor to the root index recorded at entry and returns
 * null, which the callers here test with FailOps.MλIsFail. A succeeding rule calls SyncParent and
 * passes the matched tokens and nodes to a Create factory, except that choice rules return the
 * first alternative that parses unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
    #region Parser
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Matches the VERSION keyword followed by an expression. n_1_idx keeps the keyword token
        /// so CreateVersionChar receives both. A missing keyword, end of input or a failed
        /// Expression all reach the Reset, so the caller sees no tokens consumed.
        /// </summary>
        protected virtual TdVersionChar VersionChar(in Fragment< Token > s)
        {
            CursorForFragment< Token > c_1 = default(CursorForFragment< Token >);
            int c_2 = 0;
            Token n_1_idx = null;
            SqlExpr expr = null;
            SqlExpr _ = null;
            if (s.MλAlloc(ref c_1)) {
                c_2 = c_1.c.RootIndex;
                if (c_1.c.MoveNext()) {
                    if ((c_1.c.Value == null ? false : c_1.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._VERSION, this, default(RObjectType)))) {
                        MλMatched(c_1.c.Value);
                        n_1_idx = c_1.c.Value;
                        // The save point lets a failed Expression be undone back to the position
                        // just after VERSION.
                        c_1.c.Save();
                        // The sub-rule's fragment starts at the current cursor position, which is
                        // right after the keyword.
                        Fragment< Token > f_1 = c_1.c.CreateFragment();
                        expr = this.Expression(ref f_1);
                        if (FailOps.MλIsFail(expr)) {
                            c_1.c.Rollback();
                        }
                        else {
                            c_1.c.Sync();
                            c_1.c.Commit();
                            _ = expr;
                            goto MatchSuccess_1_0;
                        }
                    }
                    else {
                        MλFailed(c_1.c.Value);
                    }
                }
            }
            // Shared failure exit: it rewinds to the root index taken at entry, and the null
            // return tells the caller nothing matched.
            c_1.c.Reset(c_2);
            return null;
            // SyncParent is reached only on success, so the caller's fragment is advanced only
            // when the whole rule matched.
            MatchSuccess_1_0:
            c_1.c.SyncParent();
            return CreateVersionChar(n_1_idx, _);
        }
        /// <summary>
        /// Matches AS, a required data type and an optional data type attribute. Bit 0 of c_2
        /// records whether the no-attribute fallback has already run, so that fallback happens at
        /// most once. For example, with AS INTEGER followed by a token that DataTypeAttribute
        /// rejects, the attribute attempt is rolled back and the fallback restores the position
        /// just after INTEGER. CreateAsDataType then gets the AS token, the type and a null
        /// attribute.
        /// </summary>
        protected virtual TdAsDataType AsDataType(in Fragment< Token > s)
        {
            CursorForFragment< Token > c_1 = default(CursorForFragment< Token >);
            uint c_2 = 0U;
            int c_3 = 0;
            Token tok_idx_1 = null;
            SqlDataType dtyp__1 = null;
            SqlDataType _ = null;
            TdDataTypeAttribute dattr_ = null;
            TdDataTypeAttribute attr_ = null;
            TdDataTypeAttribute _0 = attr_;
            if (s.MλAlloc(ref c_1)) {
                c_3 = c_1.c.RootIndex;
                if (!c_1.c.MoveNext()) {
                    goto MatchFailed_1_0;
                }
                if ((c_1.c.Value == null ? false : c_1.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType)))) {
                    MλMatched(c_1.c.Value);
                    tok_idx_1 = c_1.c.Value;
                    c_1.c.Save();
                    Fragment< Token > f_1 = c_1.c.CreateFragment();
                    dtyp__1 = this.Type(ref f_1);
                    // A missing type fails the whole rule; only the attribute is optional.
                    if (FailOps.MλIsFail(dtyp__1)) {
                        c_1.c.Rollback();
                        goto MatchFailed_1_0;
                    }
                    c_1.c.Sync();
                    c_1.c.Commit();
                    _ = dtyp__1;
                    // This outer save point marks the position after the type, and the fallback
                    // below restores it. Clearing bit 0 on the next line arms that fallback.
                    c_1.c.Save();
                    c_2 &= 4294967294U;
                    // _0 keeps the attribute value from before the attempt (still null), so the
                    // fallback can put it back.
                    _0 = attr_;
                    // An inner save point lets the attribute attempt be rolled back on its own
                    // while the outer one survives for Restore.
                    c_1.c.Save();
                    dattr_ = this.DataTypeAttribute(c_1.c.CreateFragment());
                    if (FailOps.MλIsFail(dattr_)) {
                        c_1.c.Rollback();
                    }
                    else {
                        c_1.c.Sync();
                        c_1.c.Commit();
                        attr_ = dattr_;
                        goto MatchSuccess_1_0;
                    }
                }
                else {
                    MλFailed(c_1.c.Value);
                    goto MatchFailed_1_0;
                }
            }
            // After a failed attribute attempt, control arrives here with bit 0 clear. The flag is
            // set before restoring so this branch cannot run twice, and the rule succeeds with
            // attr_ back at its earlier value.
            if (((c_2 & 1U) == 0)) {
                c_2 |= 1U;
                c_1.c.Restore();
                attr_ = _0;
                goto MatchSuccess_1_0;
            }
            c_1.c.Rollback();
            // Failure exit for a missing AS or a failed type: the cursor is rewound to the root
            // index and null is returned.
            MatchFailed_1_0:
            c_1.c.Reset(c_3);
            return null;
            MatchSuccess_1_0:
            c_1.c.SyncParent();
            return CreateAsDataType(tok_idx_1, _, attr_);
        }
        /// <summary>
        /// Same shape as VersionChar but keyed on _ENCODING from the unqualified Tokens class
        /// rather than the AnsiSql one. The keyword token and the expression go to
        /// CreateEncodingXml.
        /// </summary>
        protected virtual TdEncodingXml EncodingXml(in Fragment< Token > s)
        {
            CursorForFragment< Token > c_1 = default(CursorForFragment< Token >);
            int c_2 = 0;
            Token n_1_idx = null;
            SqlExpr expr = null;
            SqlExpr _ = null;
            if (s.MλAlloc(ref c_1)) {
                c_2 = c_1.c.RootIndex;
                if (c_1.c.MoveNext()) {
                    if ((c_1.c.Value == null ? false : c_1.c.Value.MλMatch(Tokens._ENCODING, this, default(RObjectType)))) {
                        MλMatched(c_1.c.Value);
                        n_1_idx = c_1.c.Value;
                        c_1.c.Save();
                        Fragment< Token > f_1 = c_1.c.CreateFragment();
                        expr = this.Expression(ref f_1);
                        if (FailOps.MλIsFail(expr)) {
                            c_1.c.Rollback();
                        }
                        else {
                            c_1.c.Sync();
                            c_1.c.Commit();
                            _ = expr;
                            goto MatchSuccess_1_0;
                        }
                    }
                    else {
                        MλFailed(c_1.c.Value);
                    }
                }
            }
            c_1.c.Reset(c_2);
            return null;
            MatchSuccess_1_0:
            c_1.c.SyncParent();
            return CreateEncodingXml(n_1_idx, _);
        }
        /// <summary>
        /// Matches WITH, an optional NO, then BOM. The form with NO is tried first, with one
        /// fallback to WITH BOM. Bit 0 of c_2 set means that fallback is used up or not available.
        /// For WITH NO BOM, tok_idx_2 gets NO and BOM matches next. For WITH BOM, the second token
        /// is not NO, so the cursor is restored to just after WITH, tok_idx_2 stays null, and BOM
        /// matches there.
        /// </summary>
        protected virtual TdWithNoBom WithNoBom(in Fragment< Token > s)
        {
            CursorForFragment< Token > c_1 = default(CursorForFragment< Token >);
            uint c_2 = 0U;
            int c_3 = 0;
            Token tok_idx_1 = null;
            Token tok_idx_2 = null;
            Token _ = null;
            Token _0 = tok_idx_2;
            if (!s.MλAlloc(ref c_1)) {
                goto MatchRetry_1_0;
            }
            c_3 = c_1.c.RootIndex;
            if (!c_1.c.MoveNext()) {
                goto MatchFailed_1_0;
            }
            if (!(c_1.c.Value == null ? false : c_1.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))) {
                MλFailed(c_1.c.Value);
                goto MatchFailed_1_0;
            }
            MλMatched(c_1.c.Value);
            tok_idx_1 = c_1.c.Value;
            // This is the position after WITH, which the retry branch restores when the NO path
            // fails.
            c_1.c.Save();
            // With no token after WITH there is nothing to retry, so bit 0 is set to skip the
            // fallback; the BOM test below then fails and so does the rule.
            if (!c_1.c.MoveNext()) {
                c_2 |= 1U;
            }
            else {
                c_2 &= 4294967294U;
                _0 = tok_idx_2;
                if ((c_1.c.Value == null ? false : c_1.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this, default(RObjectType)))) {
                    MλMatched(c_1.c.Value);
                    tok_idx_2 = c_1.c.Value;
                }
                else {
                    MλFailed(c_1.c.Value);
                    // A token other than NO sends control to the retry, which reads that same
                    // token again as a BOM candidate.
                    goto MatchRetry_1_0;
                }
            }
            // Both the NO path and the retry path arrive here, and BOM must be the next token in
            // either case.
            MatchSuccess_1_2:
            if (c_1.c.MoveNext()) {
                if ((c_1.c.Value == null ? false : c_1.c.Value.MλMatch(Tokens._BOM, this, default(RObjectType)))) {
                    MλMatched(c_1.c.Value);
                    _ = c_1.c.Value;
                    goto MatchSuccess_1_1;
                }
                else {
                    MλFailed(c_1.c.Value);
                }
            }
            // If BOM fails after NO was consumed, one retry without NO is allowed. Once the retry
            // has been used, the save point is rolled back and the rule fails. For WITH NO XYZ, NO
            // matches and BOM fails; the retry then tests NO as BOM, which fails, and null is
            // returned.
            MatchRetry_1_0:
            if (((c_2 & 1U) == 0)) {
                c_1.c.Restore();
                c_2 |= 1U;
                tok_idx_2 = _0;
                goto MatchSuccess_1_2;
            }
            c_1.c.Rollback();
            MatchFailed_1_0:
            c_1.c.Reset(c_3);
            return null;
            MatchSuccess_1_1:
            c_1.c.SyncParent();
            return CreateWithNoBom(tok_idx_1, tok_idx_2, _);
        }
        /// <summary>
        /// Ordered choice between an ordinality column and a regular XML column definition. The
        /// first alternative that parses is returned as is, without a Create call, so the
        /// ordinality form takes precedence whenever it matches.
        /// </summary>
        protected virtual TdXmlColumnsElement XmlColumnsElement(in Fragment< Token > s)
        {
            CursorForFragment< Token > c_1 = default(CursorForFragment< Token >);
            int c_2 = 0;
            TdColumnsForOrdinality specific_column = null;
            TdColumnsForOrdinality _ = null;
            if (s.MλAlloc(ref c_1)) {
                c_2 = c_1.c.RootIndex;
                c_1.c.Save();
                specific_column = this.ColumnsForOrdinality(c_1.c.CreateFragment());
                if (FailOps.MλIsFail(specific_column)) {
                    c_1.c.Rollback();
                }
                else {
                    c_1.c.Sync();
                    c_1.c.Commit();
                    _ = specific_column;
                    goto MatchSuccess_1_0;
                }
            }
            // Rewinds before the second alternative so that it starts from the same token as the
            // first.
            c_1.c.Reset(c_2);
            goto MatchSkip_1_0;
            MatchSuccess_1_0:
            c_1.c.SyncParent();
            return _;
            MatchSkip_1_0:;
            TdXmlRegularColumnDefinition regular_column = null;
            TdXmlRegularColumnDefinition _0 = null;
            // c_1 and c_2 are reused, and the fragment is allocated again for the second attempt.
            if (s.MλAlloc(ref c_1)) {
                c_2 = c_1.c.RootIndex;
                c_1.c.Save();
                regular_column = this.XmlRegularColumnDefinition(c_1.c.CreateFragment());
                if (FailOps.MλIsFail(regular_column)) {
                    c_1.c.Rollback();
                }
                else {
                    c_1.c.Sync();
                    c_1.c.Commit();
                    _0 = regular_column;
                    goto MatchSuccess_1_1;
                }
            }
            c_1.c.Reset(c_2);
            return null;
            MatchSuccess_1_1:
            c_1.c.SyncParent();
            return _0;
        }
        /// <summary>
        /// Parses a column definition followed by zero or more path or default-clause elements,
        /// kept in source order. The element list starts null and only AddBinding, which takes it
        /// by ref, can change it. With no elements, CreateRegularColumnDefinition therefore
        /// receives null rather than an empty list.
        /// </summary>
        protected virtual TdXmlRegularColumnDefinition XmlRegularColumnDefinition(in Fragment< Token > s)
        {
            CursorForFragment< Token > c_1 = default(CursorForFragment< Token >);
            int c_2 = 0;
            SqlColumnDefinition column_definition = null;
            SqlColumnDefinition _ = null;
            IList< TdRegularColumnDefinitionElement > regular_column_element = null;
            int c_3 = 0;
            if (s.MλAlloc(ref c_1)) {
                c_2 = c_1.c.RootIndex;
                c_1.c.Save();
                Fragment< Token > f_1 = c_1.c.CreateFragment();
                // If there is no column definition, the element loop never runs and the rule
                // fails.
                column_definition = this.ColumnDefinition(ref f_1, false);
                if (FailOps.MλIsFail(column_definition)) {
                    c_1.c.Rollback();
                }
                else {
                    c_1.c.Sync();
                    c_1.c.Commit();
                    _ = column_definition;
                    // c_3 holds the element count after the last committed element, and is 0 while
                    // the list is still null.
                    c_3 = ((regular_column_element == null) ? 0 : regular_column_element.Count);
                    // The loop stops at the first element that does not parse. That attempt is
                    // rolled back, so its tokens remain for whatever follows.
                    while (true) {
                        c_1.c.Save();
                        TdRegularColumnDefinitionElement c1_ = this.RegularColumnDefinitionElement(c_1.c.CreateFragment());
                        if (FailOps.MλIsFail(c1_)) {
                            c_1.c.Rollback();
                            break;
                        }
                        else {
                            c_1.c.Sync();
                            c_1.c.Commit();
                            RuntimeOps.AddBinding<TdRegularColumnDefinitionElement, TdRegularColumnDefinitionElement>(ref regular_column_element, c1_);
                            c_3 = ((regular_column_element == null) ? 0 : regular_column_element.Count);
                        }
                    }
                    // Truncates the list to the count recorded after the last success. For a
                    // definition followed by PATH x and then a non-element token, the list holds
                    // one element and c_3 is 1.
                    RuntimeOps.SetLength(regular_column_element, c_3);
                    goto MatchSuccess_1_0;
                }
            }
            c_1.c.Reset(c_2);
            return null;
            MatchSuccess_1_0:
            c_1.c.SyncParent();
            return CreateRegularColumnDefinition(_, regular_column_element);
        }
        /// <summary>
        /// Ordered choice: a PATH expression element is tried first, then a default-clause element.
        /// Either result is returned directly as the shared element type.
        /// </summary>
        protected virtual TdRegularColumnDefinitionElement RegularColumnDefinitionElement(in Fragment< Token > s)
        {
            CursorForFragment< Token > c_1 = default(CursorForFragment< Token >);
            int c_2 = 0;
            TdColumnsDefinitionPath column_defpath = null;
            TdColumnsDefinitionPath _ = null;
            if (s.MλAlloc(ref c_1)) {
                c_2 = c_1.c.RootIndex;
                c_1.c.Save();
                column_defpath = this.ColumnsDefinitionPath(c_1.c.CreateFragment());
                if (FailOps.MλIsFail(column_defpath)) {
                    c_1.c.Rollback();
                }
                else {
                    c_1.c.Sync();
                    c_1.c.Commit();
                    _ = column_defpath;
                    goto MatchSuccess_1_0;
                }
            }
            // Rewinds so the default-clause alternative sees the same starting token that the PATH
            // attempt saw.
            c_1.c.Reset(c_2);
            goto MatchSkip_1_0;
            MatchSuccess_1_0:
            c_1.c.SyncParent();
            return _;
            MatchSkip_1_0:;
            TdColumnDefinitionDefault column_def_default = null;
            TdColumnDefinitionDefault _0 = null;
            if (s.MλAlloc(ref c_1)) {
                c_2 = c_1.c.RootIndex;
                c_1.c.Save();
                column_def_default = this.ColumnDefinitionDefault(c_1.c.CreateFragment());
                if (FailOps.MλIsFail(column_def_default)) {
                    c_1.c.Rollback();
                }
                else {
                    c_1.c.Sync();
                    c_1.c.Commit();
                    _0 = column_def_default;
                    goto MatchSuccess_1_1;
                }
            }
            c_1.c.Reset(c_2);
            return null;
            MatchSuccess_1_1:
            c_1.c.SyncParent();
            return _0;
        }
        /// <summary>
        /// Wraps the clause parsed by DefaultClause in a column element via
        /// CreateColumnDefinitionDefault, and fails whenever DefaultClause fails.
        /// </summary>
        protected virtual TdColumnDefinitionDefault ColumnDefinitionDefault(in Fragment< Token > s)
        {
            CursorForFragment< Token > c_1 = default(CursorForFragment< Token >);
            int c_2 = 0;
            SqlDefaultClause d = null;
            SqlDefaultClause _ = null;
            if (s.MλAlloc(ref c_1)) {
                c_2 = c_1.c.RootIndex;
                c_1.c.Save();
                Fragment< Token > f_1 = c_1.c.CreateFragment();
                d = this.DefaultClause(ref f_1);
                if (FailOps.MλIsFail(d)) {
                    c_1.c.Rollback();
                }
                else {
                    c_1.c.Sync();
                    c_1.c.Commit();
                    _ = d;
                    goto MatchSuccess_1_0;
                }
            }
            c_1.c.Reset(c_2);
            return null;
            MatchSuccess_1_0:
            c_1.c.SyncParent();
            return CreateColumnDefinitionDefault(_);
        }
        /// <summary>
        /// Matches PATH followed by an expression and builds the path element from the keyword
        /// token and the expression. It has the same structure and failure handling as VersionChar.
        /// </summary>
        protected virtual TdColumnsDefinitionPath ColumnsDefinitionPath(in Fragment< Token > s)
        {
            CursorForFragment< Token > c_1 = default(CursorForFragment< Token >);
            int c_2 = 0;
            Token n_1_idx = null;
            SqlExpr expr = null;
            SqlExpr _ = null;
            if (s.MλAlloc(ref c_1)) {
                c_2 = c_1.c.RootIndex;
                if (c_1.c.MoveNext()) {
                    if ((c_1.c.Value == null ? false : c_1.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PATH, this, default(RObjectType)))) {
                        MλMatched(c_1.c.Value);
                        n_1_idx = c_1.c.Value;
                        c_1.c.Save();
                        Fragment< Token > f_1 = c_1.c.CreateFragment();
                        expr = this.Expression(ref f_1);
                        if (FailOps.MλIsFail(expr)) {
                            c_1.c.Rollback();
                        }
                        else {
                            c_1.c.Sync();
                            c_1.c.Commit();
                            _ = expr;
                            goto MatchSuccess_1_0;
                        }
                    }
                    else {
                        MλFailed(c_1.c.Value);
                    }
                }
            }
            c_1.c.Reset(c_2);
            return null;
            MatchSuccess_1_0:
            c_1.c.SyncParent();
            return CreateColumnsDefinitionPath(n_1_idx, _);
        }
        /// <summary>
        /// Matches a name followed by FOR and ORDINALITY. The name is committed before the keywords
        /// are tested, but any later mismatch or end of input falls to the Reset, which rewinds
        /// past the name too. A name without FOR ORDINALITY therefore leaves the fragment unchanged
        /// for the regular-column alternative in XmlColumnsElement.
        /// </summary>
        protected virtual TdColumnsForOrdinality ColumnsForOrdinality(in Fragment< Token > s)
        {
            CursorForFragment< Token > c_1 = default(CursorForFragment< Token >);
            int c_2 = 0;
            SqlName name_ = null;
            SqlName _ = null;
            Token tok_idx_1 = null;
            Token tok_idx_2 = null;
            if (s.MλAlloc(ref c_1)) {
                c_2 = c_1.c.RootIndex;
                c_1.c.Save();
                Fragment< Token > f_1 = c_1.c.CreateFragment();
                name_ = this.Name(ref f_1);
                if (FailOps.MλIsFail(name_)) {
                    c_1.c.Rollback();
                }
                else {
                    c_1.c.Sync();
                    c_1.c.Commit();
                    _ = name_;
                    if (c_1.c.MoveNext()) {
                        if ((c_1.c.Value == null ? false : c_1.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType)))) {
                            MλMatched(c_1.c.Value);
                            tok_idx_1 = c_1.c.Value;
                            if (c_1.c.MoveNext()) {
                                if ((c_1.c.Value == null ? false : c_1.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ORDINALITY, this, default(RObjectType)))) {
                                    MλMatched(c_1.c.Value);
                                    tok_idx_2 = c_1.c.Value;
                                    goto MatchSuccess_1_0;
                                }
                                else {
                                    MλFailed(c_1.c.Value);
                                }
                            }
                        }
                        else {
                            MλFailed(c_1.c.Value);
                        }
                    }
                }
            }
            c_1.c.Reset(c_2);
            return null;
            MatchSuccess_1_0:
            c_1.c.SyncParent();
            // Both keyword tokens are passed along with the name, so CreateColumnsForOrdinality
            // receives the full source span of the clause.
            return CreateColumnsForOrdinality(_, tok_idx_1, tok_idx_2);
        }
    }
    #endregion
}
