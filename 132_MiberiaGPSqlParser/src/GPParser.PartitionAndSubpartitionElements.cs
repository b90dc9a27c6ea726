/*
 * Recursive-descent rules for a SQL dialect's cursor fetch orientation and its partition and
 * subpartition element lists. Each rule takes a token fragment and returns an AST node, or null
 * when its pattern does not match. Every rule allocates a cursor over its fragment and tries its
 * alternatives in a fixed order, rewinding to the root index before each later alternative, so the
 * first alternative that matches wins. Sub-rules get a fresh fragment created at a saved cursor
 * position. Their progress is kept with Sync and Commit on success and dropped with Rollback on
 * failure, and SyncParent runs just before a node is built and returned. SubpartitionElements
 * calls SubpartitionElement, whose optional body nests a spec and another body, and a spec is a
 * comma-separated list of PartitionElement.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.GP.Sql.Ast;
using Token = Zenletia.Parsers.Coco.Token;
using T = Miberia.AnsiSql.Parser.Tokens;
using FailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;
namespace Miberia.GP.Sql.Parser
{
    public partial class GPParser : Miberia.Pg.Sql.Parser.PgParser
    {
        /// <summary>
        /// Tries three shapes in order. The first is a direction keyword (NEXT, PRIOR, FIRST, LAST
        /// or ALL) with an optional FROM or IN. The second is a FetchReference with an optional
        /// FROM or IN, and the third is a bare FROM or IN. The direction, reference and source
        /// tokens go to CreateCursorFetchOrientation, with null for any part the matched shape
        /// lacks. Null is returned when no shape matches.
        /// </summary>
        protected override SqlCursorFetchOrientation CursorFetchOrientation(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // p holds one guard bit per keyword alternative and per optional part. Bits 1 to 32
            // serve the first shape, 64 and 128 the second, and 256 the third.
            uint p = 0u;
            // t keeps the cursor's root index so a failing shape can rewind to it with Reset
            // before the next shape is tried.
            int t = 0;
            Token direction = null;
            Token source = null;
            // sourceBefore is the value put back into source when the optional FROM or IN turns
            // out not to be there.
            Token sourceBefore = source;
            // When MλAlloc reports false, this shape is skipped and control moves on to the next
            // one.
            if (s.MλAlloc(ref c))
            {
                t = c.c.RootIndex;
                // MoveNext steps onto the first token; if there is none, the shape is skipped.
                if (c.c.MoveNext())
                {
                    // Saving the position before the keyword lets Rollback drop it if no keyword
                    // in the chain matches.
                    c.c.Save();
                    // The guard bits are cleared right before the chain, so each keyword test
                    // below runs at most once, in the order NEXT, PRIOR, FIRST, LAST, ALL, and
                    // only while nothing earlier has matched.
                    p &= ~32u;
                    p &= ~16u;
                    p &= ~8u;
                    p &= ~4u;
                    bool matched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(T._NEXT, this, default(RObjectType));
                    if (!matched)
                    {
                        // Each miss is reported through MλFailed with the token that was tested,
                        // which may be null.
                        MλFailed(c.c.Value);
                    }
                    if (!matched && (p & 4u) == 0u)
                    {
                        p |= 4u;
                        matched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(T._PRIOR, this, default(RObjectType));
                        if (!matched)
                        {
                            MλFailed(c.c.Value);
                        }
                    }
                    if (!matched && (p & 8u) == 0u)
                    {
                        p |= 8u;
                        matched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(T._FIRST, this, default(RObjectType));
                        if (!matched)
                        {
                            MλFailed(c.c.Value);
                        }
                    }
                    if (!matched && (p & 16u) == 0u)
                    {
                        p |= 16u;
                        matched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(T._LAST, this, default(RObjectType));
                        if (!matched)
                        {
                            MλFailed(c.c.Value);
                        }
                    }
                    if (!matched && (p & 32u) == 0u)
                    {
                        p |= 32u;
                        matched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(T._ALL, this, default(RObjectType));
                        if (!matched)
                        {
                            MλFailed(c.c.Value);
                        }
                    }
                    // Only one keyword is consumed. For input PRIOR FROM, direction is PRIOR and
                    // FROM is then tried as the source.
                    if (matched)
                    {
                        MλMatched(c.c.Value);
                        direction = c.c.Value;
                        // A second mark before the optional source lets the cursor step back to
                        // just after the direction keyword.
                        c.c.Save();
                        // When the input ends after the keyword, the cursor is restored and bit 2
                        // records that the source part was left out, so source stays null.
                        if (!c.c.MoveNext())
                        {
                            c.c.Restore();
                            p |= 2u;
                        }
                        else
                        {
                            p &= ~2u;
                            sourceBefore = source;
                            p &= ~1u;
                            // FROM is tried first, and IN only after FROM misses; bit 1 keeps IN
                            // from being tried twice.
                            bool sourceMatched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(T._FROM_, this, default(RObjectType));
                            if (!sourceMatched)
                            {
                                MλFailed(c.c.Value);
                                if ((p & 1u) == 0u)
                                {
                                    p |= 1u;
                                    sourceMatched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(T._IN, this, default(RObjectType));
                                    if (!sourceMatched)
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                }
                            }
                            if (sourceMatched)
                            {
                                MλMatched(c.c.Value);
                                source = c.c.Value;
                            }
                            else
                            {
                                // Neither keyword matched, so the token is put back for whatever
                                // parses next and source returns to its earlier value, null.
                                p |= 2u;
                                c.c.Restore();
                                source = sourceBefore;
                            }
                        }
                        // SyncParent runs on every successful return here, after all tokens of the
                        // shape have been taken.
                        c.c.SyncParent();
                        return CreateCursorFetchOrientation(direction, null, source);
                    }
                    // No direction keyword matched, so the saved mark is dropped and control falls
                    // through to the reset and the FetchReference shape.
                    c.c.Rollback();
                }
            }
            // Rewinding to t makes the second shape start from the same token the first shape saw.
            c.c.Reset(t);
            SqlFetchReference fetchReference = null;
            SqlFetchReference reference = null;
            Token referenceSource = null;
            Token referenceSourceBefore = referenceSource;
            if (s.MλAlloc(ref c))
            {
                t = c.c.RootIndex;
                c.c.Save();
                // FetchReference parses from a fragment opened at the saved position; unlike the
                // other sub-rules here, it takes the fragment by ref.
                Fragment<Token> fragment = c.c.CreateFragment();
                fetchReference = FetchReference(ref fragment);
                // FailTest.MλIsFail decides whether the sub-rule produced a node. On success, Sync
                // and Commit keep the tokens it consumed.
                if (!FailTest.MλIsFail(fetchReference))
                {
                    c.c.Sync();
                    c.c.Commit();
                    reference = fetchReference;
                    c.c.Save();
                    // This is the same optional FROM/IN tail as the first shape, guarded by bits
                    // 64 and 128 instead of 1 and 2, so the two shapes keep separate flags.
                    if (!c.c.MoveNext())
                    {
                        c.c.Restore();
                        p |= 128u;
                    }
                    else
                    {
                        p &= ~128u;
                        referenceSourceBefore = referenceSource;
                        p &= ~64u;
                        bool sourceMatched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(T._FROM_, this, default(RObjectType));
                        if (!sourceMatched)
                        {
                            MλFailed(c.c.Value);
                            if ((p & 64u) == 0u)
                            {
                                p |= 64u;
                                sourceMatched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(T._IN, this, default(RObjectType));
                                if (!sourceMatched)
                                {
                                    MλFailed(c.c.Value);
                                }
                            }
                        }
                        if (sourceMatched)
                        {
                            MλMatched(c.c.Value);
                            referenceSource = c.c.Value;
                        }
                        else
                        {
                            p |= 128u;
                            c.c.Restore();
                            referenceSource = referenceSourceBefore;
                        }
                    }
                    c.c.SyncParent();
                    // The direction slot is null here. A reference followed by IN yields (null,
                    // reference, IN token), and a reference alone yields (null, reference, null).
                    return CreateCursorFetchOrientation(null, reference, referenceSource);
                }
                c.c.Rollback();
            }
            // The third shape is a lone FROM or IN token. It is reached only when the first token
            // is neither a direction keyword nor the start of a FetchReference that succeeds.
            c.c.Reset(t);
            Token onlySource = null;
            if (s.MλAlloc(ref c))
            {
                t = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    c.c.Save();
                    p &= ~256u;
                    bool sourceMatched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(T._FROM_, this, default(RObjectType));
                    if (!sourceMatched)
                    {
                        MλFailed(c.c.Value);
                        if ((p & 256u) == 0u)
                        {
                            p |= 256u;
                            sourceMatched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(T._IN, this, default(RObjectType));
                            if (!sourceMatched)
                            {
                                MλFailed(c.c.Value);
                            }
                        }
                    }
                    if (sourceMatched)
                    {
                        MλMatched(c.c.Value);
                        onlySource = c.c.Value;
                        c.c.SyncParent();
                        return CreateCursorFetchOrientation(null, null, onlySource);
                    }
                    c.c.Rollback();
                }
            }
            c.c.Reset(t);
            // None of the three shapes matched, and the cursor has already been rewound to t.
            return null;
        }
        /// <summary>
        /// Parses an opening parenthesis, a comma-separated list of SubpartitionElement, and a
        /// closing parenthesis. The bounds passed to Seq are 0 and int.MaxValue, unlike the lower
        /// bound of 1 in PartitionOrSubpartitionSpec. Seq fills elements and separators through
        /// ref. A missing parenthesis, a failed list, or input ending before the closing
        /// parenthesis leads to Reset(t) and null.
        /// </summary>
        protected virtual GPSubpartitionElements SubpartitionElements(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int t = 0;
            Token openParen = null;
            IList<GPSubpartitionElement> elements = null;
            IList<Token> separators = null;
            Token closeParen = null;
            if (s.MλAlloc(ref c))
            {
                t = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(T._LPAR, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        openParen = c.c.Value;
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        // The lambda adapts SubpartitionElement to the element-parser delegate Seq
                        // expects. T._COMMA is the separator token, and each one is collected into
                        // separators.
                        if (NullableFailTest.MλIsFail<bool>(Seq<GPSubpartitionElement, GPParser>(this, ref fragment, new BaseParser.SequenceElementParser<GPSubpartitionElement, GPParser>((GPParser parser, Fragment<Token> element) => parser.SubpartitionElement(in element)), T._COMMA, ref elements, ref separators, false, 0, int.MaxValue)))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            // After the list, the next token has to be the closing parenthesis;
                            // otherwise control drops through to the reset at the end.
                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(T._RPAR, this, default(RObjectType))))
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    closeParen = c.c.Value;
                                    c.c.SyncParent();
                                    return CreateSubpartitionElements(openParen, elements, separators, closeParen);
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(t);
            return null;
        }
        /// <summary>
        /// Requires a PartitionOrSubpartitionSpec and then tries an optional
        /// SubpartitionElementBody. The node is built from the spec and the body, which stays null
        /// when no body parses. A failed spec gives null, with the cursor reset to t.
        /// </summary>
        protected virtual GPSubpartitionElement SubpartitionElement(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint p = 0;
            int t = 0;
            GPPartitionOrSubpartitionSpec parsedSpec = null;
            GPPartitionOrSubpartitionSpec spec = null;
            GPSubpartitionElementBody parsedBody = null;
            GPSubpartitionElementBody body = null;
            GPSubpartitionElementBody bodyBefore = body;
            if (s.MλAlloc(ref c))
            {
                t = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                parsedSpec = PartitionOrSubpartitionSpec(in fragment);
                if (!FailTest.MλIsFail(parsedSpec))
                {
                    c.c.Sync();
                    c.c.Commit();
                    spec = parsedSpec;
                    // The cursor returns to this outer mark when the optional body fails. The
                    // inner Save right after is the one the body's sub-parse commits or rolls
                    // back.
                    c.c.Save();
                    p &= ~1u;
                    bodyBefore = body;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    parsedBody = SubpartitionElementBody(in fragment);
                    if (!FailTest.MλIsFail(parsedBody))
                    {
                        c.c.Sync();
                        c.c.Commit();
                        body = parsedBody;
                    }
                    else
                    {
                        // Rollback discards the body's attempt and Restore then returns to the
                        // outer mark, so a failed body consumes no tokens. Bit 1 records that the
                        // body was skipped.
                        c.c.Rollback();
                        p |= 1u;
                        c.c.Restore();
                        body = bodyBefore;
                    }
                    c.c.SyncParent();
                    return CreateSubpartitionElement(spec, body);
                }
                c.c.Rollback();
            }
            c.c.Reset(t);
            return null;
        }
        /// <summary>
        /// Parses a parenthesised group: an opening parenthesis, a required spec, an optional
        /// nested SubpartitionElementBody and a closing parenthesis. Because the nested body is
        /// this same rule, nesting goes one level per inner parenthesis. The rule is called both
        /// from SubpartitionElement and from itself.
        /// </summary>
        protected virtual GPSubpartitionElementBody SubpartitionElementBody(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint p = 0;
            int t = 0;
            Token openParen = null;
            GPPartitionOrSubpartitionSpec parsedSpec = null;
            GPPartitionOrSubpartitionSpec spec = null;
            GPSubpartitionElementBody parsedBody = null;
            GPSubpartitionElementBody body = null;
            Token closeParen = null;
            GPSubpartitionElementBody bodyBefore = body;
            if (s.MλAlloc(ref c))
            {
                t = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(T._LPAR, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        openParen = c.c.Value;
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        parsedSpec = PartitionOrSubpartitionSpec(in fragment);
                        if (FailTest.MλIsFail(parsedSpec))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            spec = parsedSpec;
                            c.c.Save();
                            // While bit 1 is clear, the nested body is in use. The loop below
                            // reads this bit to decide whether one more attempt without the body
                            // is possible.
                            p &= ~1u;
                            bodyBefore = body;
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            parsedBody = SubpartitionElementBody(in fragment);
                            if (!FailTest.MλIsFail(parsedBody))
                            {
                                c.c.Sync();
                                c.c.Commit();
                                body = parsedBody;
                            }
                            else
                            {
                                c.c.Rollback();
                                p |= 1u;
                                c.c.Restore();
                                body = bodyBefore;
                            }
                            // The closing parenthesis is tried at most twice. The first pass keeps
                            // the nested body if one was parsed. If that fails and bit 1 is clear,
                            // bit 1 is set, the cursor goes back to before the body, body becomes
                            // null, and the parenthesis is tested on the token where the body
                            // began. If the body had already failed, bit 1 is set and only one
                            // pass runs.
                            while (true)
                            {
                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(T._RPAR, this, default(RObjectType))))
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        closeParen = c.c.Value;
                                        c.c.SyncParent();
                                        return CreateSubpartitionElementBody(openParen, spec, body, closeParen);
                                    }
                                }
                                // Once the attempt without the body has also failed, nothing is
                                // left to try, so the loop ends and the group fails.
                                if ((p & 1u) != 0u)
                                {
                                    break;
                                }
                                p |= 1u;
                                c.c.Restore();
                                body = bodyBefore;
                            }
                            // The remaining mark is dropped before Reset(t) rewinds to the start
                            // of the group, so a failed group leaves no tokens consumed.
                            c.c.Rollback();
                        }
                    }
                }
            }
            c.c.Reset(t);
            return null;
        }
        /// <summary>
        /// Parses one or more PartitionElement separated by commas. The Seq lower bound is 1, so an
        /// empty list fails and null is returned after Reset(t). The elements and separators filled
        /// by Seq go on to CreatePartitionOrSubpartitionSpec.
        /// </summary>
        protected virtual GPPartitionOrSubpartitionSpec PartitionOrSubpartitionSpec(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int t = 0;
            IList<GPPartitionElement> elements = null;
            IList<Token> separators = null;
            if (s.MλAlloc(ref c))
            {
                t = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                if (!NullableFailTest.MλIsFail<bool>(Seq<GPPartitionElement, GPParser>(this, ref fragment, new BaseParser.SequenceElementParser<GPPartitionElement, GPParser>((GPParser parser, Fragment<Token> element) => parser.PartitionElement(in element)), T._COMMA, ref elements, ref separators, false, 1, int.MaxValue)))
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreatePartitionOrSubpartitionSpec(elements, separators);
                }
                c.c.Rollback();
            }
            c.c.Reset(t);
            return null;
        }
        /// <summary>
        /// Parses a PartitionElementBody followed by any number of AfterPartitionElement nodes,
        /// gathered in order until one fails to parse. That final failed attempt is rolled back, so
        /// it consumes nothing.
        /// </summary>
        protected virtual GPPartitionElement PartitionElement(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // Here p holds the root index, the role t plays in the other methods, and Reset
            // rewinds to it.
            int p = 0;
            GPPartitionElementBody parsedBody = null;
            GPPartitionElementBody body = null;
            GPAfterPartitionElement afterElement = null;
            // afterElements is only ever assigned by AddBinding. When no after-element parses, it
            // stays null, and CreatePartitionElement receives null rather than an empty list.
            IList<GPAfterPartitionElement> afterElements = null;
            int count = 0;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                parsedBody = PartitionElementBody(in fragment);
                if (!FailTest.MλIsFail(parsedBody))
                {
                    c.c.Sync();
                    c.c.Commit();
                    body = parsedBody;
                    // count follows the list size after each addition and is handed to SetLength
                    // once the loop ends.
                    count = afterElements == null ? 0 : afterElements.Count;
                    // Each pass saves a mark and opens a fresh fragment there. An after-element
                    // that fails is undone with Rollback, so the loop stops just after the last
                    // one that succeeded.
                    while (true)
                    {
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        afterElement = AfterPartitionElement(in fragment);
                        if (FailTest.MλIsFail(afterElement))
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        RuntimeOps.AddBinding<GPAfterPartitionElement, GPAfterPartitionElement>(ref afterElements, afterElement);
                        count = afterElements == null ? 0 : afterElements.Count;
                    }
                    RuntimeOps.SetLength<GPAfterPartitionElement>(afterElements, count);
                    c.c.SyncParent();
                    return CreatePartitionElement(body, afterElements);
                }
                c.c.Rollback();
            }
            c.c.Reset(p);
            return null;
        }
        /// <summary>
        /// Tries four element kinds in a fixed order (Default, Values, Start, End) and returns the
        /// first that parses. Each later attempt starts from Reset(p), the same root position.
        /// Because the first success wins, input an earlier kind accepts is never offered to a
        /// later kind, even if the later kind would take more tokens. If all four fail, null is
        /// returned.
        /// </summary>
        protected virtual GPPartitionElementBody PartitionElementBody(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int p = 0;
            GPDefaultPartitionElement parsedDefault = null;
            GPDefaultPartitionElement defaultElement = null;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                parsedDefault = DefaultPartitionElement(in fragment);
                if (!FailTest.MλIsFail(parsedDefault))
                {
                    c.c.Sync();
                    c.c.Commit();
                    defaultElement = parsedDefault;
                    c.c.SyncParent();
                    return defaultElement;
                }
                c.c.Rollback();
            }
            // Reset rewinds to the root index, so the Values attempt sees the same first token the
            // Default attempt saw.
            c.c.Reset(p);
            Miberia.GP.Sql.Ast.GPValuesPartitionElement parsedValues = null;
            Miberia.GP.Sql.Ast.GPValuesPartitionElement valuesElement = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                parsedValues = ValuesPartitionElement(in fragment);
                if (!FailTest.MλIsFail(parsedValues))
                {
                    c.c.Sync();
                    c.c.Commit();
                    valuesElement = parsedValues;
                    c.c.SyncParent();
                    return valuesElement;
                }
                c.c.Rollback();
            }
            c.c.Reset(p);
            Miberia.GP.Sql.Ast.GPStartPartitionElement parsedStart = null;
            Miberia.GP.Sql.Ast.GPStartPartitionElement startElement = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                parsedStart = StartPartitionElement(in fragment);
                if (!FailTest.MλIsFail(parsedStart))
                {
                    c.c.Sync();
                    c.c.Commit();
                    startElement = parsedStart;
                    c.c.SyncParent();
                    return startElement;
                }
                c.c.Rollback();
            }
            c.c.Reset(p);
            Miberia.GP.Sql.Ast.GPEndPartitionElement parsedEnd = null;
            Miberia.GP.Sql.Ast.GPEndPartitionElement endElement = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                parsedEnd = EndPartitionElement(in fragment);
                if (!FailTest.MλIsFail(parsedEnd))
                {
                    c.c.Sync();
                    c.c.Commit();
                    endElement = parsedEnd;
                    c.c.SyncParent();
                    return endElement;
                }
                c.c.Rollback();
            }
            c.c.Reset(p);
            // No kind matched, and the cursor has already been reset to the root index.
            return null;
        }
    }
}
