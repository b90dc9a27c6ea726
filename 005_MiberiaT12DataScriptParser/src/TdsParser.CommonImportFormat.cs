/*
 * Parses the FORMAT clause of an import command from a token fragment into AST nodes by recursive
 * descent. CommonImportFormat needs FORMAT followed by a specification: VARTEXT with zero or more
 * format values, one of FASTLOAD, BINARY, TEXT or UNFORMAT, or a bare TEXT. Each format value is
 * one of five sub-rules, and QUOTE takes either NO or an OPTIONAL/YES keyword with up to two
 * literals. Every rule works on its own cursor allocated from the incoming fragment and records
 * its start in c1. On a failure path it calls Reset(c1) and returns null, and where alternatives
 * are tried, the first success wins, so their order is part of the grammar.
 */
namespace Miberia.T12Data.Script.Parser
{
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.Parser;
    using Miberia.T12Data.Script.Ast;
    using SnowFlake.Common.Script.Ast;
    using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

    public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
    {
        /// <summary>
        /// Matches a QUOTE token followed by a required quote option. If the option fails, the rule
        /// falls through to Reset(c1) and returns null, so a lone QUOTE is never accepted. On
        /// success the node pairs the QUOTE token with the option node.
        /// </summary>
        protected TdsCommonImportFormatQuote CommonImportFormatQuote(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var c1 = 0;
            // MλAlloc fills cursor from s; when it returns false nothing is read and c1 stays 0
            // for the final Reset.
            if (s.MλAlloc(ref cursor))
            {
                // c1 records the root position so that every failure path below can call Reset(c1)
                // before returning null.
                c1 = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The null test comes first, so an absent token counts as a mismatch without
                    // calling MλMatch; either outcome is reported to MλMatched or MλFailed.
                    if (cursor.c.Value == null ? false : cursor.c.Value.MλMatch(Tokens._QUOTE, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        var quote = cursor.c.Value;
                        // Save brackets the nested rule: a failure pairs it with Rollback, a
                        // success with Sync and Commit, the same pattern each nested call in this
                        // file follows.
                        cursor.c.Save();
                        var f21 = cursor.c.CreateFragment();
                        var quoteOption = CommonQuoteOption(in f21);
                        if (FailOps.MλIsFail(quoteOption))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            // Sync, Commit and SyncParent run in this order on a nested success;
                            // SyncParent is the step that each successful return in this file
                            // takes last.
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateCommonImportFormatQuote(quote, quoteOption);
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }

            // Reached on every failure here: no allocation, no next token, a token other than
            // QUOTE, or a failed option.
            cursor.c.Reset(c1);
            return null;
        }

        /// <summary>
        /// Chooses a quote option by trying CommonQuoteNo first and CommonQuoteOptionalYes second.
        /// Both results are returned as TdsCommonQuoteOption, so both node types convert to it.
        /// </summary>
        protected TdsCommonQuoteOption CommonQuoteOption(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var c1 = 0;
            if (s.MλAlloc(ref cursor))
            {
                c1 = cursor.c.RootIndex;
                cursor.c.Save();
                var f1 = cursor.c.CreateFragment();
                var m1 = CommonQuoteNo(in f1);
                if (FailOps.MλIsFail(m1))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return m1;
                }
            }

            // The first alternative failed; Reset(c1) undoes it before the second try allocates a
            // fresh cursor from s.
            cursor.c.Reset(c1);
            if (s.MλAlloc(ref cursor))
            {
                c1 = cursor.c.RootIndex;
                cursor.c.Save();
                var f2 = cursor.c.CreateFragment();
                var m2 = CommonQuoteOptionalYes(in f2);
                if (FailOps.MλIsFail(m2))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return m2;
                }
            }

            // Neither option matched, so the caller's QUOTE rule fails too.
            cursor.c.Reset(c1);
            return null;
        }

        /// <summary>
        /// Matches the single NO token and wraps it; no nested rule runs, so only SyncParent is
        /// needed before returning.
        /// </summary>
        protected TdsCommonQuoteNo CommonQuoteNo(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var c1 = 0;
            if (s.MλAlloc(ref cursor))
            {
                c1 = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null ? false : cursor.c.Value.MλMatch(Tokens._NO, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        var no = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateCommonQuoteNo(no);
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }

            cursor.c.Reset(c1);
            return null;
        }

        /// <summary>
        /// Matches OPTIONAL or YES, then an optional first literal and, only if that matched, an
        /// optional second literal. For example, YES followed by two literals sets literal and
        /// true_other; YES followed by anything else gives a node with only optional set.
        /// </summary>
        protected TdsCommonQuoteOptionalYes CommonQuoteOptionalYes(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            Token optional = null;
            TdsLiteralExpr literal = null;
            TdsLiteralExpr true_other = null;
            // If the fragment cannot be allocated, the rule still builds a node, with optional,
            // literal and true_other all null, instead of returning null.
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateCommonQuoteOptionalYes(optional, literal, true_other);
            }

            // From here the only failures are a missing token or a keyword other than OPTIONAL or
            // YES; the literals never make this rule return null.
            var c1 = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(c1);
                return null;
            }

            cursor.c.Save();
            // The conditional operator binds looser than ||, so a null Value yields false, and the
            // two keyword tests run only on a non-null token, YES being tried when OPTIONAL does
            // not match.
            if (cursor.c.Value == null ? false : cursor.c.Value.MλMatch(Tokens._OPTIONAL, this, default(RObjectType)) || cursor.c.Value.MλMatch(Tokens._YES, this, default(RObjectType)))
            {
                MλMatched(cursor.c.Value);
                optional = cursor.c.Value;
            }
            else
            {
                // The node needs its OPTIONAL or YES keyword: any other token fails the rule.
                MλFailed(cursor.c.Value);
                cursor.c.Reset(c1);
                return null;
            }

            cursor.c.Save();
            var f1 = cursor.c.CreateFragment();
            var first = LiteralExpr(in f1);
            // A missing first literal is not a failure: the node is built with literal and
            // true_other null, and no second literal is attempted.
            if (FailOps.MλIsFail(first))
            {
                cursor.c.Rollback();
                cursor.c.SyncParent();
                return CreateCommonQuoteOptionalYes(optional, literal, true_other);
            }

            cursor.c.Sync();
            cursor.c.Commit();
            literal = first;
            // Two Saves precede the second literal; the failure branch pairs them with Rollback
            // and Restore, the success branch with Sync and Commit.
            cursor.c.Save();
            cursor.c.Save();
            var f2 = cursor.c.CreateFragment();
            // The second literal is stored as true_other; when it fails to parse, true_other stays
            // null and the node is still built.
            var second = LiteralExpr(in f2);
            if (FailOps.MλIsFail(second))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                true_other = second;
            }

            cursor.c.SyncParent();
            return CreateCommonQuoteOptionalYes(optional, literal, true_other);
        }

        /// <summary>
        /// Matches the single NOSTOP token, with the same token-only shape as CommonQuoteNo.
        /// </summary>
        protected TdsCommonImportFormatNoStop CommonImportFormatNoStop(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var c1 = 0;
            if (s.MλAlloc(ref cursor))
            {
                c1 = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null ? false : cursor.c.Value.MλMatch(Tokens._NOSTOP, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        var nostop = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateCommonImportFormatNoStop(nostop);
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }

            cursor.c.Reset(c1);
            return null;
        }

        /// <summary>
        /// Parses one format value by trying CommonImportFormatExpr, CommonImportFormatDisplay,
        /// CommonImportFormatTrim, CommonImportFormatQuote and CommonImportFormatNoStop in that
        /// order. The first success is returned as TdsCommonImportFormatValues. Because the
        /// expression rule is tried first, input it accepts never reaches the alternatives after
        /// it.
        /// </summary>
        protected TdsCommonImportFormatValues CommonImportFormatValues(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var c1 = 0;
            if (s.MλAlloc(ref cursor))
            {
                c1 = cursor.c.RootIndex;
                cursor.c.Save();
                var f1 = cursor.c.CreateFragment();
                var m1 = CommonImportFormatExpr(in f1);
                if (FailOps.MλIsFail(m1))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return m1;
                }
            }

            // Each Reset(c1) undoes the failed alternative before the next one allocates a fresh
            // cursor from s.
            cursor.c.Reset(c1);
            if (s.MλAlloc(ref cursor))
            {
                c1 = cursor.c.RootIndex;
                cursor.c.Save();
                var f2 = cursor.c.CreateFragment();
                var m2 = CommonImportFormatDisplay(in f2);
                if (FailOps.MλIsFail(m2))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return m2;
                }
            }

            cursor.c.Reset(c1);
            if (s.MλAlloc(ref cursor))
            {
                c1 = cursor.c.RootIndex;
                cursor.c.Save();
                var f3 = cursor.c.CreateFragment();
                var m3 = CommonImportFormatTrim(in f3);
                if (FailOps.MλIsFail(m3))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return m3;
                }
            }

            cursor.c.Reset(c1);
            if (s.MλAlloc(ref cursor))
            {
                c1 = cursor.c.RootIndex;
                cursor.c.Save();
                var f4 = cursor.c.CreateFragment();
                // QUOTE clauses reach CommonImportFormatQuote only after the expression, display
                // and trim rules have all failed.
                var m4 = CommonImportFormatQuote(in f4);
                if (FailOps.MλIsFail(m4))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return m4;
                }
            }

            cursor.c.Reset(c1);
            if (s.MλAlloc(ref cursor))
            {
                c1 = cursor.c.RootIndex;
                cursor.c.Save();
                var f5 = cursor.c.CreateFragment();
                var m5 = CommonImportFormatNoStop(in f5);
                if (FailOps.MλIsFail(m5))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return m5;
                }
            }

            // All five alternatives failed, so the Vartext loop that calls this rule stops.
            cursor.c.Reset(c1);
            return null;
        }

        /// <summary>
        /// Matches FORMAT followed by a required specification; a failed specification makes the
        /// whole clause fail, and both results go into the node.
        /// </summary>
        protected TdsCommonImportFormat CommonImportFormat(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var c1 = 0;
            if (s.MλAlloc(ref cursor))
            {
                c1 = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null ? false : cursor.c.Value.MλMatch(Tokens._FORMAT, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        var format = cursor.c.Value;
                        cursor.c.Save();
                        var f21 = cursor.c.CreateFragment();
                        var specification = CommonImportFormatSpecification(in f21);
                        if (FailOps.MλIsFail(specification))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateCommonImportFormat(format, specification);
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }

            cursor.c.Reset(c1);
            return null;
        }

        /// <summary>
        /// Tries CommonImportFormatVartext, then CommonImportFormatNonVartext, then a bare TEXT
        /// token, returning the first success as ITdsFormatSpecification.
        /// </summary>
        protected ITdsFormatSpecification CommonImportFormatSpecification(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var c1 = 0;
            if (s.MλAlloc(ref cursor))
            {
                c1 = cursor.c.RootIndex;
                cursor.c.Save();
                var f1 = cursor.c.CreateFragment();
                var m1 = CommonImportFormatVartext(in f1);
                if (FailOps.MλIsFail(m1))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return m1;
                }
            }

            cursor.c.Reset(c1);
            if (s.MλAlloc(ref cursor))
            {
                c1 = cursor.c.RootIndex;
                cursor.c.Save();
                var f2 = cursor.c.CreateFragment();
                var m2 = CommonImportFormatNonVartext(in f2);
                if (FailOps.MλIsFail(m2))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return m2;
                }
            }

            // Last alternative: a lone TEXT token, wrapped by CreateCommonImportFormatText rather
            // than by the non-vartext factory.
            cursor.c.Reset(c1);
            if (s.MλAlloc(ref cursor))
            {
                c1 = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null ? false : cursor.c.Value.MλMatch(Tokens._TEXT, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        var t = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateCommonImportFormatText(t);
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }

            cursor.c.Reset(c1);
            return null;
        }

        /// <summary>
        /// Matches VARTEXT followed by zero or more format values; VARTEXT with no values still
        /// succeeds. For VARTEXT followed by two values, the loop adds two entries, stops when the
        /// third attempt fails, and leaves count at 2.
        /// </summary>
        protected TdsCommonImportFormatVartext CommonImportFormatVartext(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var c1 = 0;
            IList<TdsCommonImportFormatValues> values = null;
            if (s.MλAlloc(ref cursor))
            {
                c1 = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null ? false : cursor.c.Value.MλMatch(Tokens._VARTEXT, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        var varText = cursor.c.Value;
                        // count starts at 0 because values is still null here; it is reread after
                        // each added value, so it equals values.Count once the list exists.
                        var count = values == null ? 0 : values.Count;
                        while (true)
                        {
                            cursor.c.Save();
                            var f21 = cursor.c.CreateFragment();
                            var v = CommonImportFormatValues(in f21);
                            // The loop ends only when a value fails to parse; that last attempt is
                            // undone by Rollback before the break.
                            if (FailOps.MλIsFail(v))
                            {
                                cursor.c.Rollback();
                                break;
                            }

                            cursor.c.Sync();
                            cursor.c.Commit();
                            // values is passed by ref, so AddBinding can assign the list; when no
                            // value matched, values stays null and that null reaches
                            // CreateCommonImportFormatVartext.
                            MatcherOps.AddBinding(ref values, v);
                            count = values == null ? 0 : values.Count;
                        }

                        // SetLength receives the final count, and the list, or null, goes into the
                        // node.
                        MatcherOps.SetLength(values, count);
                        cursor.c.SyncParent();
                        return CreateCommonImportFormatVartext(varText, values);
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }

            cursor.c.Reset(c1);
            return null;
        }

        /// <summary>
        /// Accepts one of FASTLOAD, BINARY, TEXT or UNFORMAT as the whole non-vartext
        /// specification, checked in that order against a single token.
        /// </summary>
        protected TdsCommonImportFormatNonVartext CommonImportFormatNonVartext(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var c1 = 0;
            if (s.MλAlloc(ref cursor))
            {
                c1 = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(c1);
                    return null;
                }

                cursor.c.Save();
                // FASTLOAD returns at once; otherwise MλFailed records the miss and control leaves
                // the block to test the same token against the remaining keywords.
                if (cursor.c.Value == null ? false : cursor.c.Value.MλMatch(Tokens._FASTLOAD, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    var fastload = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateCommonImportFormatNonVartext(fastload);
                }

                MλFailed(cursor.c.Value);
            }
            else
            {
                cursor.c.Restore();
            }

            // No MoveNext runs between these tests, so BINARY, TEXT and UNFORMAT are each compared
            // with the token that failed FASTLOAD. For example, a BINARY token fails FASTLOAD,
            // matches here and becomes the node.
            if (cursor.c.Value == null ? false : cursor.c.Value.MλMatch(Tokens._BINARY, this, default(RObjectType)))
            {
                MλMatched(cursor.c.Value);
                var binary = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateCommonImportFormatNonVartext(binary);
            }

            MλFailed(cursor.c.Value);
            // TEXT is tried only after FASTLOAD and BINARY have both missed.
            if (cursor.c.Value == null ? false : cursor.c.Value.MλMatch(Tokens._TEXT, this, default(RObjectType)))
            {
                MλMatched(cursor.c.Value);
                var text = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateCommonImportFormatNonVartext(text);
            }

            MλFailed(cursor.c.Value);
            // UNFORMAT is the last keyword tried; a miss here ends the rule.
            if (cursor.c.Value == null ? false : cursor.c.Value.MλMatch(Tokens._UNFORMAT, this, default(RObjectType)))
            {
                MλMatched(cursor.c.Value);
                var unformat = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateCommonImportFormatNonVartext(unformat);
            }

            MλFailed(cursor.c.Value);
            // None of the four keywords matched: Rollback, then Reset(c1), before failing with
            // null.
            cursor.c.Rollback();
            cursor.c.Reset(c1);
            return null;
        }
    }
}
