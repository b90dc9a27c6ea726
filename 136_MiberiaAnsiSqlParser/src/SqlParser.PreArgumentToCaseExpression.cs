/*
 * Recursive-descent productions of the SQL parser for function pre- and post-arguments, the USING
 * clause, dynamic parameters, UNNEST with optional WITH ORDINALITY, ARRAY and MULTISET collection
 * constructors, CURRENT OF, and CASE. Every method follows one protocol: it allocates a cursor
 * over the incoming token fragment, records its root index, tries its alternatives in order, and
 * hands each sub-production a fresh fragment between Save and either Rollback or Sync and Commit.
 * On success it pushes the consumed position to the caller with SyncParent and returns a node,
 * often built by a Create factory. On failure it resets to the recorded index and returns null,
 * which callers test with MλIsFail. Alternatives are ordered choices, so the first one that
 * succeeds wins even if a later one could consume more tokens.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using RuntimeMatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.AnsiSql.Parser
{
public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
{
        /// <summary>
        /// 
        /// Production PreArgument
        ///        
        /// PreArgument  ->  SetQuantifier 
        ///               |  TrimSpecification 
        /// </summary>        
        protected virtual ISqlPreArgument PreArgument(in Fragment<Token> s)
        {
            // The two alternatives are tried in order, so a token sequence that could start both a
            // set quantifier and a trim specification is parsed as a set quantifier; the child
            // node is returned as is, with no wrapper.
            CursorForFragment<Token> cc = default;
            // restoreIndex holds where this production started, so each failed path can Reset the
            // cursor there; it is re-read from the freshly allocated cursor before each attempt.
            var restoreIndex = 0;
            SqlSetQuantifier prdSetQuantifier1 = null;

            // MλAlloc fills cc from the fragment s; when it returns false the alternative is
            // skipped and control goes straight to the Reset below.
            if (s.MλAlloc(ref cc))
            {
                restoreIndex = cc.c.RootIndex;
                // The save point lets a failed sub-production be undone with Rollback without
                // losing this production's own position.
                cc.c.Save();

                // CreateFragment hands the sub-production a view starting at the current cursor
                // position, so it consumes tokens from here on.
                prdSetQuantifier1 = this.SetQuantifier(cc.c.CreateFragment());
                if (prdSetQuantifier1.MλIsFail())
                {
                    cc.c.Rollback();
                }
                else
                {
                    // Sync takes over the child's consumed position, Commit drops the save point,
                    // and SyncParent then passes the final position up to the caller's fragment,
                    // one level at a time.
                    cc.c.Sync();
                    cc.c.Commit();
                    cc.c.SyncParent();
                    return prdSetQuantifier1;
                }
            }
            // Reached when the first alternative failed; rewinding to restoreIndex makes the
            // second alternative start at the same token.
            cc.c.Reset(restoreIndex);

            SqlTrimSpecification prdTrimSpecification1 = null;

            // Second alternative, with the same save, delegate and commit steps as the first.
            if (s.MλAlloc(ref cc))
            {
                restoreIndex = cc.c.RootIndex;
                cc.c.Save();

                prdTrimSpecification1 = this.TrimSpecification(cc.c.CreateFragment());
                if (prdTrimSpecification1.MλIsFail())
                {
                    cc.c.Rollback();
                }
                else
                {
                    cc.c.Sync();
                    cc.c.Commit();
                    cc.c.SyncParent();
                    return prdTrimSpecification1;
                }
            }
            // Neither alternative matched, so the cursor is rewound and null signals failure to
            // the caller.
            cc.c.Reset(restoreIndex);
            return null;
        }
        /// <summary>
        /// 
        /// Production UsingExpression
        ///        
        /// UsingExpression  ->  Using Expression 
        ///                  
        /// First(UsingExpression) = { USING }
        /// </summary>        
        protected virtual SqlUsingExpression UsingExpression(in Fragment<Token> s)
        {
            // The USING keyword is matched inline and an expression must follow; both go to
            // CreateUsingExpression, and a missing expression fails the whole production.
            CursorForFragment<Token> cc = default;
            var restoreIndex = 0;
            Token rawToken_UsingExpression__USING1 = null;
            SqlExpr prdExpression1 = null;

            if (s.MλAlloc(ref cc))
            {
                restoreIndex = cc.c.RootIndex;

                // MoveNext returns false when the fragment has no more tokens, which falls through
                // to the Reset and null.
                if (cc.c.MoveNext())
                {
                    // The null check skips an empty slot; MλMatch tests the token against the
                    // USING token kind, with this parser passed along.
                    var matchedUsing = cc.c.Value is not null && cc.c.Value.MλMatch<RObjectType>(Tokens._USING, this, default(RObjectType));
                    if (!matchedUsing)
                    {
                        // Each token test is reported to the parser, as failed here or as matched
                        // in the other branch, before the outcome is acted on.
                        this.MλFailed(cc.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cc.c.Value);
                        rawToken_UsingExpression__USING1 = cc.c.Value;
                        // The save point is taken after the keyword, so a failing expression rolls
                        // back only to just past USING; the Reset below then rewinds the keyword
                        // too.
                        cc.c.Save();

                        prdExpression1 = this.Expression(cc.c.CreateFragment());
                        if (prdExpression1.MλIsFail())
                        {
                            cc.c.Rollback();
                        }
                        else
                        {
                            cc.c.Sync();
                            cc.c.Commit();
                            cc.c.SyncParent();
                            return CreateUsingExpression(rawToken_UsingExpression__USING1, prdExpression1);
                        }
                    }
                }
            }
            // Any failure path ends here: back to the start of the production, and null.
            cc.c.Reset(restoreIndex);
            return null;
        }
        /// <summary>
        /// 
        /// Production PostArgument
        ///        
        /// PostArgument  ->  As_Name 
        ///               |  UsingExpression 
        ///               |  From Expression 
        ///               |  FOR Expression 
        ///               |  ListaggOverflowClause 
        ///               |  OrderBy 
        ///               |  NullTreatment 
        /// </summary>        
        protected virtual ISqlPostArgument PostArgument(in Fragment<Token> s)
        {
            // Seven ordered alternatives; the first that succeeds decides the node type. The AS,
            // FROM and FOR forms are matched inline and wrapped by their factories, while
            // UsingExpression, ListaggOverflowClause, OrderBy and NullTreatment are delegated and
            // returned unwrapped.
            CursorForFragment<Token> cc = default;
            var restoreIndex = 0;
            Token rawToken_PostArgument_As_Name_AS1 = null;
            SqlName prdName1 = null;

            if (s.MλAlloc(ref cc))
            {
                restoreIndex = cc.c.RootIndex;

                if (cc.c.MoveNext())
                {
                    // First alternative: AS followed by a name.
                    var matchedAs = cc.c.Value is not null && cc.c.Value.MλMatch<RObjectType>(Tokens._AS, this, default(RObjectType));
                    if (!matchedAs)
                    {
                        this.MλFailed(cc.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cc.c.Value);
                        rawToken_PostArgument_As_Name_AS1 = cc.c.Value;
                        // After AS a name must follow; if it does not, this alternative is
                        // abandoned and the next one starts again from the original position.
                        cc.c.Save();

                        prdName1 = this.Name(cc.c.CreateFragment());
                        if (prdName1.MλIsFail())
                        {
                            cc.c.Rollback();
                        }
                        else
                        {
                            cc.c.Sync();
                            cc.c.Commit();
                            cc.c.SyncParent();
                            return CreateAsNamePostArgument(rawToken_PostArgument_As_Name_AS1, prdName1);
                        }
                    }
                }
            }
            // Rewind so the USING alternative sees the same token the AS test was made against.
            cc.c.Reset(restoreIndex);

            SqlUsingExpression prdUsingExpression1 = null;

            if (s.MλAlloc(ref cc))
            {
                restoreIndex = cc.c.RootIndex;
                cc.c.Save();

                // UsingExpression does its own USING keyword test, so no token is checked here
                // before delegating.
                prdUsingExpression1 = this.UsingExpression(cc.c.CreateFragment());
                if (prdUsingExpression1.MλIsFail())
                {
                    cc.c.Rollback();
                }
                else
                {
                    cc.c.Sync();
                    cc.c.Commit();
                    cc.c.SyncParent();
                    return prdUsingExpression1;
                }
            }
            // Rewind before the FROM alternative, whatever the USING attempt consumed.
            cc.c.Reset(restoreIndex);

            Token rawToken_PostArgument_From_Expression__FROM_1 = null;
            SqlExpr prdExpression2 = null;

            if (s.MλAlloc(ref cc))
            {
                restoreIndex = cc.c.RootIndex;

                if (cc.c.MoveNext())
                {
                    // Third alternative: the token kind Tokens._FROM_ followed by an expression.
                    var matchedFrom = cc.c.Value is not null && cc.c.Value.MλMatch<RObjectType>(Tokens._FROM_, this, default(RObjectType));
                    if (!matchedFrom)
                    {
                        this.MλFailed(cc.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cc.c.Value);
                        rawToken_PostArgument_From_Expression__FROM_1 = cc.c.Value;
                        cc.c.Save();

                        // The expression after FROM is required; its failure rolls back and lets
                        // the FOR alternative try from the start.
                        prdExpression2 = this.Expression(cc.c.CreateFragment());
                        if (prdExpression2.MλIsFail())
                        {
                            cc.c.Rollback();
                        }
                        else
                        {
                            cc.c.Sync();
                            cc.c.Commit();
                            cc.c.SyncParent();
                            return CreateFromExprPostArgument(rawToken_PostArgument_From_Expression__FROM_1, prdExpression2);
                        }
                    }
                }
            }
            // Rewind before the FOR alternative.
            cc.c.Reset(restoreIndex);

            Token rawToken_PostArgument_FOR_Expression__FOR_1 = null;
            SqlExpr prdExpression3 = null;

            if (s.MλAlloc(ref cc))
            {
                restoreIndex = cc.c.RootIndex;

                if (cc.c.MoveNext())
                {
                    // Fourth alternative: FOR followed by an expression, built by
                    // CreateForExprPostArgument.
                    var matchedFor = cc.c.Value is not null && cc.c.Value.MλMatch<RObjectType>(Tokens._FOR, this, default(RObjectType));
                    if (!matchedFor)
                    {
                        this.MλFailed(cc.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cc.c.Value);
                        rawToken_PostArgument_FOR_Expression__FOR_1 = cc.c.Value;
                        cc.c.Save();

                        prdExpression3 = this.Expression(cc.c.CreateFragment());
                        if (prdExpression3.MλIsFail())
                        {
                            cc.c.Rollback();
                        }
                        else
                        {
                            cc.c.Sync();
                            cc.c.Commit();
                            cc.c.SyncParent();
                            return CreateForExprPostArgument(rawToken_PostArgument_FOR_Expression__FOR_1, prdExpression3);
                        }
                    }
                }
            }
            // Rewind before the remaining alternatives, which are all delegated and returned
            // unwrapped.
            cc.c.Reset(restoreIndex);

            SqlListaggOverflowClause prdListaggOverflowClause1 = null;

            if (s.MλAlloc(ref cc))
            {
                restoreIndex = cc.c.RootIndex;
                cc.c.Save();

                // The listagg overflow clause is tried before ORDER BY and null treatment, so it
                // wins if more than one could match.
                prdListaggOverflowClause1 = this.ListaggOverflowClause(cc.c.CreateFragment());
                if (prdListaggOverflowClause1.MλIsFail())
                {
                    cc.c.Rollback();
                }
                else
                {
                    cc.c.Sync();
                    cc.c.Commit();
                    cc.c.SyncParent();
                    return prdListaggOverflowClause1;
                }
            }
            cc.c.Reset(restoreIndex);

            SqlOrderBy prdOrderBy1 = null;

            if (s.MλAlloc(ref cc))
            {
                restoreIndex = cc.c.RootIndex;
                cc.c.Save();

                // ORDER BY as a post-argument; the node from OrderBy is returned unchanged.
                prdOrderBy1 = this.OrderBy(cc.c.CreateFragment());
                if (prdOrderBy1.MλIsFail())
                {
                    cc.c.Rollback();
                }
                else
                {
                    cc.c.Sync();
                    cc.c.Commit();
                    cc.c.SyncParent();
                    return prdOrderBy1;
                }
            }
            cc.c.Reset(restoreIndex);

            SqlNullTreatment prdNullTreatment1 = null;

            if (s.MλAlloc(ref cc))
            {
                restoreIndex = cc.c.RootIndex;
                cc.c.Save();

                // Null treatment is the last alternative tried.
                prdNullTreatment1 = this.NullTreatment(cc.c.CreateFragment());
                if (prdNullTreatment1.MλIsFail())
                {
                    cc.c.Rollback();
                }
                else
                {
                    cc.c.Sync();
                    cc.c.Commit();
                    cc.c.SyncParent();
                    return prdNullTreatment1;
                }
            }
            // No alternative matched, so the position is restored and null is returned.
            cc.c.Reset(restoreIndex);
            return null;
        }
        /// <summary>
        /// 
        /// Production DynamicParameterSpecification
        ///        
        /// DynamicParameterSpecification  ->  DYN_PARAM 
        ///                  
        /// First(DynamicParameterSpecification) = { QUESTIONMARK }
        /// </summary>        
        protected virtual SqlExpr DynamicParameterSpecification(in Fragment<Token> s)
        {
            // A single QUESTIONMARK token makes up the whole production; it becomes an expression
            // node through CreateDynamicParameterSpecification.
            CursorForFragment<Token> cc = default;
            var restoreIndex = 0;
            Token rawToken_DynamicParameterSpecification_DYN_PARAM1 = null;

            if (s.MλAlloc(ref cc))
            {
                restoreIndex = cc.c.RootIndex;

                if (cc.c.MoveNext())
                {
                    var matchedParameter = cc.c.Value is not null && cc.c.Value.MλMatch<RObjectType>(Tokens._QUESTIONMARK, this, default(RObjectType));
                    if (!matchedParameter)
                    {
                        this.MλFailed(cc.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cc.c.Value);
                        rawToken_DynamicParameterSpecification_DYN_PARAM1 = cc.c.Value;
                        // No Save, Sync or Commit is needed because no sub-production ran; the
                        // consumed token is passed straight to the caller's fragment.
                        cc.c.SyncParent();
                        return CreateDynamicParameterSpecification(rawToken_DynamicParameterSpecification_DYN_PARAM1);
                    }
                }
            }
            cc.c.Reset(restoreIndex);
            return null;
        }
        /// <summary>
        /// 
        /// Production UnnestFunction
        ///        
        /// UnnestFunction  ->  Unnest ArgumentList 
        ///                 |  Unnest ArgumentList WithOrdinality 
        ///                  
        /// First(UnnestFunction) = { UNNEST }
        /// </summary>        
        protected virtual SqlExpr UnnestFunction(in Fragment<Token> s)
        {
            // Failures here exit early, each with its own Reset and null. The argument list after
            // UNNEST is required and WITH ORDINALITY is optional, so both grammar alternatives
            // share one path, which passes a null ordinality when it is absent.
            CursorForFragment<Token> cc = default;
            var restoreIndex = 0;
            Token rawToken_UnnestFunction_Unnest_ArgumentList1 = null;
            SqlArgumentList prdArgumentList1 = null;
            SqlArgumentList rawResult_UnnestFunction_Unnest_ArgumentList_ArgumentList1 = null;
            SqlWithOrdinality prdWithOrdinality1 = null;
            SqlWithOrdinality rawResult_UnnestFunction_Unnest_ArgumentList_WithOrdinality1 = null;

            if (s.MλAlloc(ref cc))
            {
                restoreIndex = cc.c.RootIndex;

                // An empty fragment means there is no UNNEST to match.
                if (!cc.c.MoveNext())
                {
                    cc.c.Reset(restoreIndex);
                    return null;
                }
                // The keyword must be UNNEST; any other token is reported as failed and the
                // production gives up.
                var matchedUnnest = cc.c.Value is not null && cc.c.Value.MλMatch<RObjectType>(Tokens._UNNEST, this, default(RObjectType));
                if (!matchedUnnest)
                {
                    this.MλFailed(cc.c.Value);
                    cc.c.Reset(restoreIndex);
                    return null;
                }
                this.MλMatched(cc.c.Value);
                rawToken_UnnestFunction_Unnest_ArgumentList1 = cc.c.Value;
                cc.c.Save();

                // The argument list is mandatory, so its failure fails the whole production and
                // rewinds past UNNEST.
                prdArgumentList1 = this.ArgumentList(cc.c.CreateFragment());
                if (prdArgumentList1.MλIsFail())
                {
                    cc.c.Rollback();
                    cc.c.Reset(restoreIndex);
                    return null;
                }
                cc.c.Sync();
                cc.c.Commit();
                // The committed argument list is kept in its rawResult variable so the factory
                // still gets it if the optional part fails.
                rawResult_UnnestFunction_Unnest_ArgumentList_ArgumentList1 = prdArgumentList1;
                // Two save points are pushed: a failed WITH ORDINALITY consumes one with Rollback,
                // leaving the other for the Restore after this block.
                cc.c.Save();
                cc.c.Save();

                // Optional part; success builds the node with the ordinality included and returns
                // right away.
                prdWithOrdinality1 = this.WithOrdinality(cc.c.CreateFragment());
                if (prdWithOrdinality1.MλIsFail())
                {
                    cc.c.Rollback();
                }
                else
                {
                    cc.c.Sync();
                    cc.c.Commit();
                    rawResult_UnnestFunction_Unnest_ArgumentList_WithOrdinality1 = prdWithOrdinality1;
                    cc.c.SyncParent();
                    return CreateUnnestFunction(rawToken_UnnestFunction_Unnest_ArgumentList1, rawResult_UnnestFunction_Unnest_ArgumentList_ArgumentList1, rawResult_UnnestFunction_Unnest_ArgumentList_WithOrdinality1);
                }
            }
            else
            {
                // Allocation failed, so nothing was consumed.
                cc.c.Reset(restoreIndex);
                return null;
            }
            // Reached only when WITH ORDINALITY did not match: the position returns to just after
            // the argument list and the node is built with a null ordinality. For UNNEST(x) WITH
            // y, the node covers UNNEST(x) and WITH is left for the caller.
            cc.c.Restore();
            cc.c.SyncParent();
            return CreateUnnestFunction(rawToken_UnnestFunction_Unnest_ArgumentList1, rawResult_UnnestFunction_Unnest_ArgumentList_ArgumentList1, rawResult_UnnestFunction_Unnest_ArgumentList_WithOrdinality1);
        }
        /// <summary>
        /// 
        /// Production WithOrdinality
        ///        
        /// WithOrdinality  ->  With Ordinality 
        ///                  
        /// First(WithOrdinality) = { WITH }
        /// </summary>        
        protected virtual SqlWithOrdinality WithOrdinality(in Fragment<Token> s)
        {
            // Two fixed tokens, WITH then ORDINALITY; if either is missing or input ends between
            // them, the cursor is rewound and null returned, so a lone WITH stays unconsumed for
            // other productions.
            CursorForFragment<Token> cc = default;
            var restoreIndex = 0;
            Token rawToken_WithOrdinality_With_Ordinality_WITH1 = null;
            Token rawToken_WithOrdinality_With_Ordinality_ORDINALITY1 = null;

            if (s.MλAlloc(ref cc))
            {
                restoreIndex = cc.c.RootIndex;

                if (cc.c.MoveNext())
                {
                    var matchedWith = cc.c.Value is not null && cc.c.Value.MλMatch<RObjectType>(Tokens._WITH, this, default(RObjectType));
                    if (!matchedWith)
                    {
                        this.MλFailed(cc.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cc.c.Value);
                        rawToken_WithOrdinality_With_Ordinality_WITH1 = cc.c.Value;
                        // The second token is read only after WITH matched; running out of input
                        // here is a failure.
                        if (cc.c.MoveNext())
                        {
                            var matchedOrdinality = cc.c.Value is not null && cc.c.Value.MλMatch<RObjectType>(Tokens._ORDINALITY, this, default(RObjectType));
                            if (!matchedOrdinality)
                            {
                                this.MλFailed(cc.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cc.c.Value);
                                rawToken_WithOrdinality_With_Ordinality_ORDINALITY1 = cc.c.Value;
                                // Both tokens matched and no sub-production ran, so the position
                                // goes straight to the caller.
                                cc.c.SyncParent();
                                return CreateWithOrdinality(rawToken_WithOrdinality_With_Ordinality_WITH1, rawToken_WithOrdinality_With_Ordinality_ORDINALITY1);
                            }
                        }
                    }
                }
            }
            cc.c.Reset(restoreIndex);
            return null;
        }
        /// <summary>
        /// 
        /// Production CollectionExpression
        ///        
        /// CollectionExpression  ->  (ARRAY |  MULTISET)  LbOrLbT 
        ///                    ([ Expression COMMA Expression ])^+ 
        ///                    RbOrRbT 
        ///                  
        /// First(CollectionExpression) = { ARRAY, MULTISET }
        /// </summary>        
        protected virtual SqlExpr CollectionExpression(in Fragment<Token> s)
        {
            // ARRAY or MULTISET, an opening bracket, one required expression, any number of
            // comma-expression pairs, and a closing bracket. The keyword choice is a loop that
            // runs the shared body for ARRAY first and, if that does not yield a full match, once
            // more for MULTISET against the same token.
            CursorForFragment<Token> cc = default;
            var restoreIndex = 0;
            Token rawToken_CollectionExpression_Switch1 = null;
            SqlLbOrLbT prdLbOrLbT1 = null;
            SqlLbOrLbT rawResult_CollectionExpression_LbOrLbT1 = null;
            SqlExpr prdExpression4 = null;
            // list1 collects the expressions and list2 the commas between them, so a complete list
            // has one more expression than commas.
            IList<SqlExpr> list1 = null;
            IList<Token> list2 = null;
            SqlExpr prdExpression5 = null;
            SqlRbOrRbT prdRbOrRbT1 = null;
            SqlRbOrRbT rawResult_CollectionExpression_RbOrRbT1 = null;
            // counter1 is built from the two list lengths at the start of each repetition, so a
            // half-finished comma-expression pair can be cut away afterwards.
            bb<int, int> counter1 = null;
            var keywordMatched = false;
            // Ensures the MULTISET test runs at most once, which bounds the outer loop to two
            // passes.
            var multisetTried = false;

            if (s.MλAlloc(ref cc))
            {
                restoreIndex = cc.c.RootIndex;

                if (!cc.c.MoveNext())
                {
                    cc.c.Reset(restoreIndex);
                    return null;
                }
                // This save point is taken after the keyword token is read and spans both keyword
                // attempts; it is undone by the Rollback at the end if neither keyword leads to a
                // full match.
                cc.c.Save();
                // ARRAY is tested first; a mismatch is reported but does not end the production,
                // since MULTISET is still tried.
                keywordMatched = cc.c.Value is not null && cc.c.Value.MλMatch<RObjectType>(Tokens._ARRAY, this, default(RObjectType));
                if (keywordMatched)
                    this.MλMatched(cc.c.Value);
                else
                    this.MλFailed(cc.c.Value);
            }
            else
            {
                cc.c.Restore();
            }

            // At most two passes: one for ARRAY if it matched, then one for MULTISET.
            while (true)
            {
                if (keywordMatched)
                {
                    // Whichever keyword matched is kept as the switch token for the factory.
                    rawToken_CollectionExpression_Switch1 = cc.c.Value;
                    cc.c.Save();

                    prdLbOrLbT1 = this.LbOrLbT(cc.c.CreateFragment());
                    if (prdLbOrLbT1.MλIsFail())
                    {
                        cc.c.Rollback();
                    }
                    else
                    {
                        cc.c.Sync();
                        cc.c.Commit();
                        rawResult_CollectionExpression_LbOrLbT1 = prdLbOrLbT1;
                        cc.c.Save();

                        // The first element is mandatory; if it fails, this keyword attempt is
                        // abandoned.
                        prdExpression4 = this.Expression(cc.c.CreateFragment());
                        if (prdExpression4.MλIsFail())
                        {
                            cc.c.Rollback();
                        }
                        else
                        {
                            cc.c.Sync();
                            cc.c.Commit();
                            RuntimeMatcherOps.AddBinding<SqlExpr, SqlExpr>(ref list1, prdExpression4);
                            // Tells a repetition loop that stopped at the end of input apart from
                            // one that stopped on a failed match.
                            var inputEnded = false;
                            while (true)
                            {
                                // Each repetition gets its own save point: a complete
                                // comma-expression pair commits it, while an incomplete one leaves
                                // it for the Rollback after the loop.
                                cc.c.Save();
                                if (!cc.c.MoveNext())
                                {
                                    // Nothing was added in this repetition yet, so no trimming is
                                    // needed when the input ends here.
                                    inputEnded = true;
                                    break;
                                }
                                // Snapshot taken after a token is known to exist but before
                                // anything is appended in this repetition.
                                counter1 = new bb<int, int>(list1 == null ? (0) : ((list1.Count)), list2 == null ? (0) : ((list2.Count)));
                                var matchedComma = cc.c.Value is not null && cc.c.Value.MλMatch<RObjectType>(Tokens._COMMA, this, default(RObjectType));
                                if (!matchedComma)
                                {
                                    this.MλFailed(cc.c.Value);
                                    // A non-comma token, normally the closing bracket, ends the
                                    // list.
                                    break;
                                }
                                this.MλMatched(cc.c.Value);
                                // The comma is appended before its expression is parsed, so a
                                // failed expression leaves an extra comma that is trimmed below.
                                RuntimeMatcherOps.AddBinding<Token, Token>(ref list2, cc.c.Value);
                                cc.c.Save();

                                prdExpression5 = this.Expression(cc.c.CreateFragment());
                                if (prdExpression5.MλIsFail())
                                {
                                    // A comma not followed by a valid expression ends the
                                    // repetition; its inner save point is undone here.
                                    cc.c.Rollback();
                                    break;
                                }
                                cc.c.Sync();
                                cc.c.Commit();
                                RuntimeMatcherOps.AddBinding<SqlExpr, SqlExpr>(ref list1, prdExpression5);
                                // This second Commit closes the save point taken at the top of the
                                // repetition.
                                cc.c.Commit();
                            }
                            // When the loop stopped on a mismatch, both lists are cut back to the
                            // snapshot. For ARRAY[a, b, ] the second repetition snapshots 2
                            // expressions and 1 comma, appends the second comma, then fails on the
                            // bracket, so list2 goes back from 2 to 1.
                            if (!inputEnded)
                            {
                                RuntimeMatcherOps.SetLength<SqlExpr>(list1, counter1.expr);
                                RuntimeMatcherOps.SetLength<Token>(list2, counter1.c);
                            }
                            // Returns to the save point of the unfinished repetition, so the
                            // closing bracket is parsed from just after the last complete
                            // expression.
                            cc.c.Rollback();
                            cc.c.Save();

                            // The closing bracket is required; without it this keyword attempt
                            // fails.
                            prdRbOrRbT1 = this.RbOrRbT(cc.c.CreateFragment());
                            if (prdRbOrRbT1.MλIsFail())
                            {
                                cc.c.Rollback();
                            }
                            else
                            {
                                cc.c.Sync();
                                cc.c.Commit();
                                rawResult_CollectionExpression_RbOrRbT1 = prdRbOrRbT1;
                                cc.c.SyncParent();
                                return CreateColletionExpression(rawToken_CollectionExpression_Switch1, rawResult_CollectionExpression_LbOrLbT1, list1, list2, rawResult_CollectionExpression_RbOrRbT1);
                            }
                        }
                    }
                    // Any failure inside the ARRAY attempt returns to the save point taken after
                    // the keyword token was read, so the MULTISET test below sees the same token.
                    cc.c.Restore();
                }
                if (multisetTried)
                    break;
                multisetTried = true;
                // The MULTISET test is made on the same current token the ARRAY test used; a match
                // runs the loop body once more.
                keywordMatched = cc.c.Value is not null && cc.c.Value.MλMatch<RObjectType>(Tokens._MULTISET, this, default(RObjectType));
                if (!keywordMatched)
                {
                    this.MλFailed(cc.c.Value);
                    break;
                }
                this.MλMatched(cc.c.Value);
            }
            // Neither keyword produced a complete collection, so the outer save point is dropped
            // and the cursor rewound to the start.
            cc.c.Rollback();
            cc.c.Reset(restoreIndex);
            return null;
        }
        /// <summary>
        /// 
        /// Production CurrentOf
        ///        
        /// CurrentOf  ->  Current Of Expression 
        ///                  
        /// First(CurrentOf) = { CURRENT }
        /// </summary>        
        protected virtual SqlExpr CurrentOf(in Fragment<Token> s)
        {
            // CURRENT, OF and an expression must all match. The factory result is then tested with
            // MλIsFail too, so CreateCurrentOf can still fail the production after every token
            // matched.
            CursorForFragment<Token> cc = default;
            var restoreIndex = 0;
            Token rawToken_CurrentOf_Current_Of_CURRENT1 = null;
            Token rawToken_CurrentOf_Current_Of_OF1 = null;
            SqlExpr prdExpression8 = null;
            SqlExpr rawResult_CurrentOf_Current_Of_Expression1 = null;
            SqlCurrentOf prdCurrentOf1 = null;

            if (s.MλAlloc(ref cc))
            {
                restoreIndex = cc.c.RootIndex;

                if (cc.c.MoveNext())
                {
                    var matchedCurrent = cc.c.Value is not null && cc.c.Value.MλMatch<RObjectType>(Tokens._CURRENT, this, default(RObjectType));
                    if (!matchedCurrent)
                    {
                        this.MλFailed(cc.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cc.c.Value);
                        rawToken_CurrentOf_Current_Of_CURRENT1 = cc.c.Value;
                        // OF is read only after CURRENT matched; a missing OF or end of input
                        // fails the production.
                        if (cc.c.MoveNext())
                        {
                            var matchedOf = cc.c.Value is not null && cc.c.Value.MλMatch<RObjectType>(Tokens._OF, this, default(RObjectType));
                            if (!matchedOf)
                            {
                                this.MλFailed(cc.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cc.c.Value);
                                rawToken_CurrentOf_Current_Of_OF1 = cc.c.Value;
                                cc.c.Save();

                                // The expression after OF is required; its failure rolls back to
                                // just past OF before the final Reset.
                                prdExpression8 = this.Expression(cc.c.CreateFragment());
                                if (prdExpression8.MλIsFail())
                                {
                                    cc.c.Rollback();
                                }
                                else
                                {
                                    cc.c.Sync();
                                    cc.c.Commit();
                                    rawResult_CurrentOf_Current_Of_Expression1 = prdExpression8;
                                    // Position goes to the caller only when the factory returns a
                                    // node that is not a failure; otherwise control falls through
                                    // to the Reset.
                                    prdCurrentOf1 = CreateCurrentOf(rawToken_CurrentOf_Current_Of_CURRENT1, rawToken_CurrentOf_Current_Of_OF1, rawResult_CurrentOf_Current_Of_Expression1);
                                    if (!prdCurrentOf1.MλIsFail())
                                    {
                                        cc.c.SyncParent();
                                        return prdCurrentOf1;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every failure path, including a rejected factory result, rewinds to the start and
            // returns null.
            cc.c.Reset(restoreIndex);
            return null;
        }
        /// <summary>
        /// 
        /// Production CaseExpression
        ///        
        /// CaseExpression  ->  CaseSpecification 
        /// </summary>        
        protected virtual SqlExpr CaseExpression(in Fragment<Token> s)
        {
            // Passes straight through to CaseSpecification inside the usual save and rollback
            // steps, so a failed CASE leaves the caller's position unchanged.
            CursorForFragment<Token> cc = default;
            var restoreIndex = 0;
            SqlExpr prdCaseSpecification1 = null;

            if (s.MλAlloc(ref cc))
            {
                restoreIndex = cc.c.RootIndex;
                cc.c.Save();

                prdCaseSpecification1 = this.CaseSpecification(cc.c.CreateFragment());
                if (prdCaseSpecification1.MλIsFail())
                {
                    cc.c.Rollback();
                }
                else
                {
                    cc.c.Sync();
                    cc.c.Commit();
                    cc.c.SyncParent();
                    // The node from CaseSpecification is returned as is, with no wrapper.
                    return prdCaseSpecification1;
                }
            }
            // CaseSpecification failed or allocation failed, so the cursor is rewound and null is
            // returned.
            cc.c.Reset(restoreIndex);
            return null;
        }
    }
}
