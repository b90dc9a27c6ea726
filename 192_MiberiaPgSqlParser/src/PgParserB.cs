/*
 * Recognizes single keyword tokens that make up aggregate options in a token fragment and turns
 * them into option nodes. Each keyword rule opens a local cursor on the incoming fragment and
 * reads one token. It tests that token against a fixed, ordered list of token kinds, and the first
 * match goes to a Create factory. When nothing matches, the rule rolls back, resets the cursor to
 * the root index taken on entry and returns null. AggregateOption wraps
 * AggregateOptionSingleKeyword in a nested fragment and keeps its result only when that inner rule
 * succeeds. No fields are shared: all state lives in the local cursor c, the saved index c0 and
 * the flag word s0.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;

namespace Miberia.Pg.Sql.Parser
{
    using Ast;
    public partial class PgParser
    {
    #region Public Methods
#line hidden
        /// <summary>
        /// Builds an aggregate option from one keyword parsed by AggregateOptionSingleKeyword,
        /// returning CreateAggregateOption(keyword, null) on success and null otherwise; the cursor
        /// is saved before the nested call so a failed keyword leaves nothing consumed.
        /// </summary>
        protected virtual IPgAggregateOption AggregateOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            int c0 = default(int);
            PgAggregateOptionKeyword v0 = default(PgAggregateOptionKeyword);
            // When MλAlloc cannot fill c from s, the body is skipped and the final Reset runs with
            // c0 still at its default of zero before null is returned.
            if (s.MλAlloc(ref c))
            {
                // c0 keeps the root index taken on entry; every failure path passes it back to
                // Reset, and Save comes right after so Rollback has a point to return to.
                c0 = c.c.RootIndex;
                c.c.Save();
                PgAggregateOptionKeyword o1;
                var m0 = this;
                // The nested rule reads from a fragment created from this cursor, not from s
                // directly, so it starts where this cursor stands.
                var f0 = c.c.CreateFragment();
                o1 = m0.AggregateOptionSingleKeyword(in f0);
                // The inner rule's null-on-failure result is judged here by MλIsFail; on failure
                // the order is Rollback first, then Reset to c0, then null.
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o1))
                {
                    c.c.Rollback();
                    c.c.Reset(c0);
                    return null;
                }
                // Sync and Commit run only after the failure check has passed, so a rejected
                // keyword never reaches them; SyncParent comes last, after v0 is stored.
                c.c.Sync();
                c.c.Commit();
                v0 = o1;
                c.c.SyncParent();
                // The second argument of CreateAggregateOption is always null on this path,
                // because only the keyword is parsed here.
                return CreateAggregateOption(v0, null);
            }
            c.c.Reset(c0);
            return null;
        }
        /// <summary>
        /// Accepts exactly one token of kind _SAFE, _RESTRICTED or _UNSAFE, tried in that order,
        /// and wraps it with CreateAggregateParallelOptionKeyword. Example: for an UNSAFE token the
        /// first two tests fail, each reported by MλFailed, and the third matches, so v0 becomes
        /// that token.
        /// </summary>
        protected virtual PgParallelKeyword AggregateParallelOptionValue(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            // Each bit of s0 guards one alternative after the first: the bit is set before that
            // test runs, so each alternative is tried at most once.
            uint s0 = default(uint);
            int c0 = default(int);
            Zenletia.Parsers.Coco.Token v0 = default(Zenletia.Parsers.Coco.Token);
            // If the cursor cannot be allocated, Restore is called instead of Rollback, because no
            // Save has happened yet; control then joins the shared error exit.
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                goto Error_0;
            }
            c0 = c.c.RootIndex;
            // An empty fragment yields no token to test, so the rule fails here without calling
            // MλMatched or MλFailed.
            if (!c.c.MoveNext())
            {
                c.c.Rollback();
                goto Error_0;
            }
            // Only one MoveNext happens, and every alternative below tests the same c.c.Value, so
            // at most one token is consumed.
            c.c.Save();
            // These two masks clear the flag bits tested below (the values 2 and 1), so both
            // guarded alternatives start out untried.
            s0 &= 4294967293u;
            s0 &= 4294967294u;
            // A null token counts as a mismatch without calling MλMatch, but control still falls
            // through to MλFailed with that null value.
            if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch <Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SAFE, this))
            {
            // MλMatched is reported before the token is stored in v0 and before the jump to the
            // success exit.
            this.MλMatched(c.c.Value);
            #line 1019 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
            v0 = c.c.Value;
            #line default
            #line hidden
                goto Success_0;
            }
            // Every rejected alternative is reported through MλFailed before the next one is
            // tried, so a token matching only the last alternative produces two failure reports
            // first.
            this.MλFailed(c.c.Value);
            if ((s0 & 1u) == 0u)
            {
                s0 |= 1u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RESTRICTED, this))
                {
                this.MλMatched(c.c.Value);
                #line 1019 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            if ((s0 & 2u) == 0u)
            {
                s0 |= 2u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._UNSAFE, this))
                {
                this.MλMatched(c.c.Value);
                #line 1019 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            // Reached only when all three alternatives rejected the token; Rollback undoes the
            // Save, then control falls into the shared error exit.
            c.c.Rollback();
        // Error_0 is shared by the allocation, empty-fragment and no-match paths; each ends with
        // Reset to c0 and a null result.
        Error_0:;
            c.c.Reset(c0);
            return null;
        // Success_0 is reached only from a match, so v0 is never the default token when the
        // factory receives it.
        Success_0:;
            c.c.SyncParent();
            return CreateAggregateParallelOptionKeyword(v0);
        }
        /// <summary>
        /// Accepts one _READ_ONLY, _SHAREABLE or _READ_WRITE token, in that order, and passes it to
        /// CreateAggregateFinalFuncModifyOptionKeyword. Example: a SHAREABLE token fails the
        /// READ_ONLY test, sets flag bit 1, then matches.
        /// </summary>
        protected virtual PgFinalFuncModifyKeyword AggregateFinalFuncModifyOptionValue(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            uint s0 = default(uint);
            int c0 = default(int);
            Zenletia.Parsers.Coco.Token v0 = default(Zenletia.Parsers.Coco.Token);
            // Allocation failure calls Restore, since no Save exists yet, and exits through
            // Error_0 with c0 still zero.
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                goto Error_0;
            }
            c0 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Rollback();
                goto Error_0;
            }
            c.c.Save();
            s0 &= 4294967293u;
            s0 &= 4294967294u;
            // The first alternative is tested unguarded; only the later ones carry a flag bit.
            if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch <Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._READ_ONLY, this))
            {
            this.MλMatched(c.c.Value);
            #line 1029 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
            v0 = c.c.Value;
            #line default
            #line hidden
                goto Success_0;
            }
            this.MλFailed(c.c.Value);
            if ((s0 & 1u) == 0u)
            {
                s0 |= 1u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SHAREABLE, this))
                {
                this.MλMatched(c.c.Value);
                #line 1029 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            if ((s0 & 2u) == 0u)
            {
                s0 |= 2u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._READ_WRITE, this))
                {
                this.MλMatched(c.c.Value);
                #line 1029 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            // No alternative matched: roll back the Save before the shared Reset to c0.
            c.c.Rollback();
        Error_0:;
            c.c.Reset(c0);
            return null;
        Success_0:;
            // The factory receives only the matched token, so the node records which keyword
            // appeared and nothing else.
            c.c.SyncParent();
            return CreateAggregateFinalFuncModifyOptionKeyword(v0);
        }
        /// <summary>
        /// Accepts a _FINALFUNC_MODIFY or _MFINALFUNC_MODIFY token and builds the node with
        /// CreateAggregateOptionKeyword, the same factory that the types, names, expression and
        /// single-keyword rules use.
        /// </summary>
        protected virtual PgAggregateOptionKeyword AggregateOptionFinalFuncModifyKeyword(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            uint s0 = default(uint);
            int c0 = default(int);
            Zenletia.Parsers.Coco.Token v0 = default(Zenletia.Parsers.Coco.Token);
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                goto Error_0;
            }
            c0 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Rollback();
                goto Error_0;
            }
            c.c.Save();
            // Only one mask is applied because only one alternative here is guarded by a flag bit.
            s0 &= 4294967294u;
            if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch <Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._FINALFUNC_MODIFY, this))
            {
            this.MλMatched(c.c.Value);
            #line 997 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
            v0 = c.c.Value;
            #line default
            #line hidden
                goto Success_0;
            }
            this.MλFailed(c.c.Value);
            if ((s0 & 1u) == 0u)
            {
                s0 |= 1u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MFINALFUNC_MODIFY, this))
                {
                this.MλMatched(c.c.Value);
                #line 997 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            // With two alternatives, a rejected token produces exactly two MλFailed reports before
            // this Rollback.
            c.c.Rollback();
        Error_0:;
            c.c.Reset(c0);
            return null;
        Success_0:;
            c.c.SyncParent();
            return CreateAggregateOptionKeyword(v0);
        }
        /// <summary>
        /// Accepts a _BASETYPE, _MSTYPE or _STYPE token, tried in that order; the first match ends
        /// the search.
        /// </summary>
        protected virtual PgAggregateOptionKeyword AggregateOptionTypesKeyword(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            uint s0 = default(uint);
            int c0 = default(int);
            Zenletia.Parsers.Coco.Token v0 = default(Zenletia.Parsers.Coco.Token);
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                goto Error_0;
            }
            // c0 is captured before MoveNext, so Reset on failure returns to the position before
            // the token was read.
            c0 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Rollback();
                goto Error_0;
            }
            c.c.Save();
            s0 &= 4294967293u;
            s0 &= 4294967294u;
            if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch <Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._BASETYPE, this))
            {
            this.MλMatched(c.c.Value);
            #line 988 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
            v0 = c.c.Value;
            #line default
            #line hidden
                goto Success_0;
            }
            this.MλFailed(c.c.Value);
            if ((s0 & 1u) == 0u)
            {
                s0 |= 1u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MSTYPE, this))
                {
                this.MλMatched(c.c.Value);
                #line 988 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            if ((s0 & 2u) == 0u)
            {
                s0 |= 2u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._STYPE, this))
                {
                this.MλMatched(c.c.Value);
                #line 988 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            // Reached after all three tests reject the token, including a null token, which is
            // rejected without calling MλMatch.
            c.c.Rollback();
        Error_0:;
            c.c.Reset(c0);
            return null;
        Success_0:;
            c.c.SyncParent();
            return CreateAggregateOptionKeyword(v0);
        }
        /// <summary>
        /// Accepts one of eight tokens: _SFUNC unguarded, then _FINALFUNC, _COMBINEFUNC,
        /// _SERIALFUNC, _DESERIALFUNC, _MSFUNC, _MFINALFUNC and _MINVFUNC behind flag bits 1
        /// through 64. Example: a MINVFUNC token fails seven tests, producing seven MλFailed calls,
        /// before matching.
        /// </summary>
        protected virtual PgAggregateOptionKeyword AggregateOptionNamesKeyword(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            uint s0 = default(uint);
            int c0 = default(int);
            Zenletia.Parsers.Coco.Token v0 = default(Zenletia.Parsers.Coco.Token);
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                goto Error_0;
            }
            c0 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Rollback();
                goto Error_0;
            }
            c.c.Save();
            // The seven masks clear, one each, the seven flag bits that guard the alternatives
            // below.
            s0 &= 4294967231u;
            s0 &= 4294967263u;
            s0 &= 4294967279u;
            s0 &= 4294967287u;
            s0 &= 4294967291u;
            s0 &= 4294967293u;
            s0 &= 4294967294u;
            if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch <Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SFUNC, this))
            {
            this.MλMatched(c.c.Value);
            #line 946 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
            v0 = c.c.Value;
            #line default
            #line hidden
                goto Success_0;
            }
            this.MλFailed(c.c.Value);
            if ((s0 & 1u) == 0u)
            {
                s0 |= 1u;
                // Each guarded test follows the same steps: set the bit, test the token, then on a
                // match report MλMatched, store v0 and jump to Success_0.
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._FINALFUNC, this))
                {
                this.MλMatched(c.c.Value);
                #line 946 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            if ((s0 & 2u) == 0u)
            {
                s0 |= 2u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._COMBINEFUNC, this))
                {
                this.MλMatched(c.c.Value);
                #line 946 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            if ((s0 & 4u) == 0u)
            {
                s0 |= 4u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SERIALFUNC, this))
                {
                this.MλMatched(c.c.Value);
                #line 946 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            if ((s0 & 8u) == 0u)
            {
                s0 |= 8u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DESERIALFUNC, this))
                {
                this.MλMatched(c.c.Value);
                #line 946 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            if ((s0 & 16u) == 0u)
            {
                s0 |= 16u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MSFUNC, this))
                {
                this.MλMatched(c.c.Value);
                #line 946 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            if ((s0 & 32u) == 0u)
            {
                s0 |= 32u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MFINALFUNC, this))
                {
                this.MλMatched(c.c.Value);
                #line 946 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            if ((s0 & 64u) == 0u)
            {
                s0 |= 64u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MINVFUNC, this))
                {
                this.MλMatched(c.c.Value);
                #line 946 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            // All eight alternatives rejected the token, so it is handed back through Rollback and
            // the rule returns null.
            c.c.Rollback();
        Error_0:;
            c.c.Reset(c0);
            return null;
        Success_0:;
            c.c.SyncParent();
            return CreateAggregateOptionKeyword(v0);
        }
        /// <summary>
        /// Accepts one of six tokens: _SSPACE unguarded, then _INITCOND, _MSSPACE, _MINITCOND,
        /// _SORTOP and _REPSAFE behind flag bits 1 through 16; the order sets which MλFailed
        /// reports come before a match.
        /// </summary>
        protected virtual PgAggregateOptionKeyword AggregateOptionExpressionOrOperatorKeyword(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            uint s0 = default(uint);
            int c0 = default(int);
            Zenletia.Parsers.Coco.Token v0 = default(Zenletia.Parsers.Coco.Token);
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                goto Error_0;
            }
            c0 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Rollback();
                goto Error_0;
            }
            c.c.Save();
            // Five masks clear the five flag bits that guard alternatives two through six.
            s0 &= 4294967279u;
            s0 &= 4294967287u;
            s0 &= 4294967291u;
            s0 &= 4294967293u;
            s0 &= 4294967294u;
            if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch <Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SSPACE, this))
            {
            this.MλMatched(c.c.Value);
            #line 957 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
            v0 = c.c.Value;
            #line default
            #line hidden
                goto Success_0;
            }
            this.MλFailed(c.c.Value);
            if ((s0 & 1u) == 0u)
            {
                s0 |= 1u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._INITCOND, this))
                {
                this.MλMatched(c.c.Value);
                #line 957 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            if ((s0 & 2u) == 0u)
            {
                s0 |= 2u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MSSPACE, this))
                {
                this.MλMatched(c.c.Value);
                #line 957 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            if ((s0 & 4u) == 0u)
            {
                s0 |= 4u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MINITCOND, this))
                {
                this.MλMatched(c.c.Value);
                #line 957 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            if ((s0 & 8u) == 0u)
            {
                s0 |= 8u;
                // A SORTOP token reaches this test after four failures (SSPACE, INITCOND, MSSPACE,
                // MINITCOND), so four MλFailed calls come before its MλMatched.
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SORTOP, this))
                {
                this.MλMatched(c.c.Value);
                #line 957 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            if ((s0 & 16u) == 0u)
            {
                s0 |= 16u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._REPSAFE, this))
                {
                this.MλMatched(c.c.Value);
                #line 957 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            // None of the six alternatives matched; Rollback comes before the shared Reset, the
            // same order as in the other keyword rules.
            c.c.Rollback();
        Error_0:;
            c.c.Reset(c0);
            return null;
        Success_0:;
            c.c.SyncParent();
            return CreateAggregateOptionKeyword(v0);
        }
        /// <summary>
        /// Accepts a _FINALFUNC_EXTRA, _MFINALFUNC_EXTRA or _HYPOTHETICAL token. This rule is the
        /// one AggregateOption calls through a nested fragment, and its null result on failure is
        /// what AggregateOption passes to MλIsFail.
        /// </summary>
        protected virtual PgAggregateOptionKeyword AggregateOptionSingleKeyword(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            uint s0 = default(uint);
            int c0 = default(int);
            Zenletia.Parsers.Coco.Token v0 = default(Zenletia.Parsers.Coco.Token);
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                goto Error_0;
            }
            // The root index is recorded before the token is read, so the caller's fragment
            // position can be restored on every failure exit.
            c0 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Rollback();
                goto Error_0;
            }
            c.c.Save();
            s0 &= 4294967293u;
            s0 &= 4294967294u;
            if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch <Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._FINALFUNC_EXTRA, this))
            {
            this.MλMatched(c.c.Value);
            #line 930 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
            v0 = c.c.Value;
            #line default
            #line hidden
                goto Success_0;
            }
            this.MλFailed(c.c.Value);
            if ((s0 & 1u) == 0u)
            {
                s0 |= 1u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MFINALFUNC_EXTRA, this))
                {
                this.MλMatched(c.c.Value);
                #line 930 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            if ((s0 & 2u) == 0u)
            {
                s0 |= 2u;
                if (((object)c.c.Value == null) ? false : c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._HYPOTHETICAL, this))
                {
                this.MλMatched(c.c.Value);
                #line 930 "VendorAgnosticGrammarFramework/./AnsiCommon/Parser/DdlGrammar_CreateAggregate.atg"
                v0 = c.c.Value;
                #line default
                #line hidden
                    goto Success_0;
                }
            this.MλFailed(c.c.Value);
            }
            // All three tests failed: Rollback the single Save, then fall through to the Reset to
            // c0.
            c.c.Rollback();
        Error_0:;
            c.c.Reset(c0);
            return null;
        Success_0:;
            // SyncParent is the only cursor call on the success path here; Sync and Commit are
            // done by the calling AggregateOption after it checks the result.
            c.c.SyncParent();
            return CreateAggregateOptionKeyword(v0);
        }
    #endregion
#line default
    }
}
