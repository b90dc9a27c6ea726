/*
 * Recursive-descent rules that turn a token fragment into apply-statement nodes. The statement is
 * a comma-separated list of apply-to operators, then an optional query clause, then a semicolon.
 * The other rules cover consumer or producer with a schema, standalone, external name, schema,
 * name-or-star, via operator and union all. Every rule allocates a cursor from its fragment,
 * records the root index, and matches keyword tokens one by one. Each sub-rule gets a child
 * fragment, and its result is checked with MλIsFail. On success a rule calls SyncParent and
 * returns a Create... node; on failure it resets the cursor and returns null, so the caller can
 * try another alternative from the same spot.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

using SnowFlake.Common.Script;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Script;
using Miberia.T12Data.Script.Ast;
using Zenletia.Parsers.Coco;

namespace Miberia.T12Data.Script.Parser
{
public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
  {
    /// <summary>
    /// Parses CONSUMER or PRODUCER followed by a schema specification, and returns null if neither
    /// keyword leads to a valid schema. Both keywords are tested against the same first token. For
    /// 'PRODUCER SCHEMA *' the CONSUMER test fails, so the first loop pass skips the schema parse.
    /// The second pass then matches PRODUCER on that same token and parses the schema.
    /// </summary>
    protected TdsTptProducerConsumerGenericOperator ConsumerProducer (in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        bool producerTried = false;
        // Position the rule started from; every failure path resets to it, so the caller sees no
        // tokens consumed.
        int rootIndex = 0;
        bool matched = false;
        if (s.MλAlloc(ref cursor))
          {
            rootIndex = cursor.c.RootIndex;
            // An empty fragment has no keyword to match, so the rule fails at once.
            if (!cursor.c.MoveNext())
              {
                cursor.c.Reset(rootIndex);
                return null;
              }
            // Checkpoint on the keyword token; the failure branch in the loop Restores to it so
            // PRODUCER is tested against the same token.
            cursor.c.Save();
            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CONSUMER, this, default(RObjectType));
            if (matched) this.MλMatched(cursor.c.Value); else this.MλFailed(cursor.c.Value);
          }
        else
          {
            cursor.c.Restore();
          }
        // At most two passes, one per keyword; producerTried stops a third.
        while (true)
          {
            if (matched)
              {
                Token keyword = cursor.c.Value;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                TdsTptSchemaSpecification schema = SchemaSpecification(in fragment);
                if (!schema.MλIsFail())
                  {
                    // Sync and Commit settle the checkpoint taken before the schema parse, and
                    // SyncParent ends the rule the same way every success path in this class does.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateTptConsumerProducer(keyword, schema);
                  }
                // The schema failed after a matched keyword: roll back the schema checkpoint and
                // return to the keyword token for the other alternative.
                cursor.c.Rollback();
                cursor.c.Restore();
              }
            if (producerTried) break;
            producerTried = true;
            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._PRODUCER, this, default(RObjectType));
            if (!matched)
              {
                this.MλFailed(cursor.c.Value);
                break;
              }
            this.MλMatched(cursor.c.Value);
          }
        // Both alternatives failed: drop the keyword checkpoint and reset to the start.
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
      }
    /// <summary>
    /// Matches exactly one STANDALONE token; any other token or an empty fragment resets and yields
    /// null.
    /// </summary>
    protected TdsTptStandalone Standalone (in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        if (s.MλAlloc(ref cursor))
          {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
              {
                bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._STANDALONE, this, default(RObjectType));
                if (matched)
                  {
                    this.MλMatched(cursor.c.Value);
                    Token standaloneToken = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateTptStandalone(standaloneToken);
                  }
                this.MλFailed(cursor.c.Value);
              }
          }
        cursor.c.Reset(rootIndex);
        return null;
      }
    /// <summary>
    /// Parses EXTERNAL, then NAME, then a literal expression, all required in that order. A wrong
    /// keyword, end of input or a failed literal falls through to the shared reset and null.
    /// </summary>
    protected TdsTptExternalName ExternalName (in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        if (s.MλAlloc(ref cursor))
          {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
              {
                bool externalMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXTERNAL, this, default(RObjectType));
                if (!externalMatched)
                  {
                    this.MλFailed(cursor.c.Value);
                  }
                else
                  {
                    this.MλMatched(cursor.c.Value);
                    Token externalToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                      {
                        bool nameMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NAME, this, default(RObjectType));
                        if (!nameMatched)
                          {
                            this.MλFailed(cursor.c.Value);
                          }
                        else
                          {
                            this.MλMatched(cursor.c.Value);
                            Token nameToken = cursor.c.Value;
                            // Checkpoint before the literal, settled by Rollback on failure or by
                            // Sync and Commit on success.
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            TdsLiteralExpr literal = LiteralExpr(in fragment);
                            if (literal.MλIsFail())
                              {
                                cursor.c.Rollback();
                              }
                            else
                              {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                return CreateTptExternalName(externalToken, nameToken, literal);
                              }
                          }
                      }
                  }
              }
          }
        cursor.c.Reset(rootIndex);
        return null;
      }
    /// <summary>
    /// Parses SCHEMA followed by NameOrStar, such as 'SCHEMA *'; ConsumerProducer relies on its
    /// null result to reject a keyword.
    /// </summary>
    protected TdsTptSchemaSpecification SchemaSpecification (in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        if (s.MλAlloc(ref cursor))
          {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
              {
                bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SCHEMA, this, default(RObjectType));
                if (!matched)
                  {
                    this.MλFailed(cursor.c.Value);
                  }
                else
                  {
                    this.MλMatched(cursor.c.Value);
                    Token schemaToken = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    TdsSingleAccess name = NameOrStar(in fragment);
                    if (name.MλIsFail())
                      {
                        cursor.c.Rollback();
                      }
                    else
                      {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateTptSchemaSpecification(schemaToken, name);
                      }
                  }
              }
          }
        cursor.c.Reset(rootIndex);
        return null;
      }
    /// <summary>
    /// Ordered choice between a STAR token and a SingleAccess. The star is tried first and wrapped
    /// by CreateSingleAccess, so both alternatives yield a TdsSingleAccess.
    /// </summary>
    protected TdsSingleAccess NameOrStar (in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        if (s.MλAlloc(ref cursor))
          {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
              {
                bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._STAR, this, default(RObjectType));
                if (matched)
                  {
                    this.MλMatched(cursor.c.Value);
                    Token starToken = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateSingleAccess(starToken);
                  }
                this.MλFailed(cursor.c.Value);
              }
          }
        // The star failed: reset and allocate the cursor again so SingleAccess starts from the
        // same first token.
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
          {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            TdsSingleAccess access = SingleAccess(in fragment);
            if (access.MλIsFail())
              {
                cursor.c.Rollback();
              }
            else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return access;
              }
          }
        cursor.c.Reset(rootIndex);
        return null;
      }
    /// <summary>
    /// Parses one or more apply-to operators separated by commas, an optional apply query
    /// specification and a required semicolon. The query part is tried first. If no semicolon
    /// follows it, the parser Restores to just after the operator list and looks for the semicolon
    /// there, with querySpecification cleared.
    /// </summary>
    protected TdsTptApplyStatement ApplyStatement (in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        bool withoutQueryTried = false;
        int rootIndex = 0;
        IList<TdsTptApplyToOperator> operators = null;
        IList<Token> commas = null;
        TdsTptApplyQuerySpec querySpecification = null;
        bool trySemicolon = false;
        if (s.MλAlloc(ref cursor))
          {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            // Seq parses the operators with COMMA separators and fills operators and commas
            // through ref; a failed sequence resets and returns null.
            if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<TdsTptApplyToOperator, TdsParser>(this, ref fragment, new BaseParser.SequenceElementParser<TdsTptApplyToOperator, TdsParser>((TdsParser p, Fragment<Token> elementFragment) => { return p.ApplyToOperator(in elementFragment); }), Tokens._COMMA, ref operators, ref commas, false, 1, int.MaxValue)))
              {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
              }
            cursor.c.Sync();
            // Both the Seq result and the operator list are checked, so a sequence reported as
            // matched without a usable list still fails.
            if (operators.MλIsFail())
              {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
              }
            cursor.c.Commit();
            // Two checkpoints: the inner one is settled by the query parse (Rollback or Sync plus
            // Commit). The outer one stays so the loop can Restore to the end of the operator
            // list.
            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            TdsTptApplyQuerySpec parsedQuery = ApplyQuerySpecification(in fragment);
            if (parsedQuery.MλIsFail())
              {
                cursor.c.Rollback();
              }
            else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                querySpecification = parsedQuery;
                // Only a parsed query enables the first semicolon test; otherwise the first loop
                // pass goes straight to the fallback.
                trySemicolon = true;
              }
          }
        // At most two passes: with the query clause, then without it. For 'A, B ;' with A and B
        // apply-to operators, the query parse fails and pass one skips the test. Pass two then
        // Restores to after B and matches the semicolon.
        while (true)
          {
            if (trySemicolon && cursor.c.MoveNext())
              {
                bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SEMICOLON, this, default(RObjectType));
                if (matched)
                  {
                    this.MλMatched(cursor.c.Value);
                    Token semicolonToken = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateTptApplystatement(operators, commas, querySpecification, semicolonToken);
                  }
                this.MλFailed(cursor.c.Value);
              }
            // The query-free attempt has already run, so no alternative is left.
            if (withoutQueryTried) break;
            withoutQueryTried = true;
            cursor.c.Restore();
            querySpecification = null;
            trySemicolon = true;
          }
        // Neither attempt ended in a semicolon: release the remaining checkpoint and reset to the
        // start.
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
      }
    /// <summary>
    /// Parses an optional via operator, a required query specification, an optional WHERE
    /// expression and an optional union all tail, in that order. Apart from a failed allocation, it
    /// returns null only when no query specification parses, with or without the via prefix.
    /// </summary>
    protected TdsTptApplyQuerySpec ApplyQuerySpecification (in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        TdsTptViaOperator viaOperator = null;
        TdsTptQuerySpecification querySpecification = null;
        Token whereToken = null;
        TdsExpr whereExpression = null;
        TdsTptUnionAll unionAll = null;
        if (!s.MλAlloc(ref cursor))
          {
            // Allocation failed and no root index was read, so reset to 0.
            cursor.c.Reset(0);
            return null;
          }
        int rootIndex = cursor.c.RootIndex;
        // The outer checkpoint lets the loop Restore to before the via operator if no query
        // follows it; the inner one is settled by the via parse.
        cursor.c.Save();
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        TdsTptViaOperator parsedVia = ViaOperator(in fragment);
        bool withVia;
        if (parsedVia.MλIsFail())
          {
            cursor.c.Rollback();
            cursor.c.Restore();
            withVia = false;
          }
        else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            viaOperator = parsedVia;
            withVia = true;
          }
        // At most two passes: first after a parsed via operator, then, if the query fails there,
        // from the start with the via dropped. Without a via, one failure ends the rule.
        while (true)
          {
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            TdsTptQuerySpecification parsedQuery = QuerySpecification(in fragment);
            if (!parsedQuery.MλIsFail())
              {
                cursor.c.Sync();
                cursor.c.Commit();
                querySpecification = parsedQuery;
                break;
              }
            cursor.c.Rollback();
            if (!withVia)
              {
                // No alternative is left, so the outer checkpoint is rolled back too before the
                // reset.
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
              }
            withVia = false;
            cursor.c.Restore();
            viaOperator = null;
          }
        // Checkpoint before the optional WHERE, so a non-WHERE token or a failed expression can be
        // undone and the token left for the union-all parse.
        cursor.c.Save();
        if (cursor.c.MoveNext())
          {
            bool hasWhere = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._WHERE, this, default(RObjectType));
            if (!hasWhere)
              {
                this.MλFailed(cursor.c.Value);
              }
            else
              {
                this.MλMatched(cursor.c.Value);
                whereToken = cursor.c.Value;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdsExpr parsedExpression = Expression(in fragment);
                if (parsedExpression.MλIsFail())
                  {
                    cursor.c.Rollback();
                    hasWhere = false;
                  }
                else
                  {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    whereExpression = parsedExpression;
                  }
              }
            // Either the token was not WHERE or its expression failed. Both cases clear the
            // partial where clause and Restore to before the token.
            if (!hasWhere)
              {
                cursor.c.Restore();
                whereExpression = null;
                whereToken = null;
              }
          }
        // Union all is optional and uses the same double checkpoint as the via operator; on
        // failure it rolls back, Restores and leaves unionAll null.
        cursor.c.Save();
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        TdsTptUnionAll parsedUnion = UnionAll(in fragment);
        if (parsedUnion.MλIsFail())
          {
            cursor.c.Rollback();
            cursor.c.Restore();
          }
        else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            unionAll = parsedUnion;
          }
        // Reached whenever a query specification parsed; the optional parts are null when absent.
        cursor.c.SyncParent();
        return CreateTptApplyQuerySpecification(viaOperator, querySpecification, whereToken, whereExpression, unionAll);
      }
    /// <summary>
    /// Parses UNION ALL followed by a full apply query specification. ApplyQuerySpecification
    /// itself ends with an optional UnionAll, so 'Q1 UNION ALL Q2 UNION ALL Q3' nests to the right.
    /// Q1's node holds a union whose query holds the next union.
    /// </summary>
    protected TdsTptUnionAll UnionAll (in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        if (s.MλAlloc(ref cursor))
          {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
              {
                bool unionMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._UNION, this, default(RObjectType));
                if (!unionMatched)
                  {
                    this.MλFailed(cursor.c.Value);
                  }
                else
                  {
                    this.MλMatched(cursor.c.Value);
                    Token unionToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                      {
                        bool allMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ALL, this, default(RObjectType));
                        if (!allMatched)
                          {
                            this.MλFailed(cursor.c.Value);
                          }
                        else
                          {
                            this.MλMatched(cursor.c.Value);
                            Token allToken = cursor.c.Value;
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            TdsTptApplyQuerySpec querySpecification = ApplyQuerySpecification(in fragment);
                            if (querySpecification.MλIsFail())
                              {
                                cursor.c.Rollback();
                              }
                            else
                              {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                return CreateTptUnionAll(unionToken, allToken, querySpecification);
                              }
                          }
                      }
                  }
              }
          }
        cursor.c.Reset(rootIndex);
        return null;
      }
    /// <summary>
    /// Parses VIA, then OPERATOR, then a FilterStandaloneSpecification. Any missing piece resets
    /// and returns null, which ApplyQuerySpecification treats as a query with no via prefix.
    /// </summary>
    protected TdsTptViaOperator ViaOperator (in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        if (s.MλAlloc(ref cursor))
          {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
              {
                bool viaMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._VIA, this, default(RObjectType));
                if (!viaMatched)
                  {
                    this.MλFailed(cursor.c.Value);
                  }
                else
                  {
                    this.MλMatched(cursor.c.Value);
                    Token viaToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                      {
                        bool operatorMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._OPERATOR, this, default(RObjectType));
                        if (!operatorMatched)
                          {
                            this.MλFailed(cursor.c.Value);
                          }
                        else
                          {
                            this.MλMatched(cursor.c.Value);
                            Token operatorToken = cursor.c.Value;
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            TdsTptOperatorSpecification specification = FilterStandaloneSpecification(in fragment);
                            if (specification.MλIsFail())
                              {
                                cursor.c.Rollback();
                              }
                            else
                              {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                return CreateTptViaOperator(viaToken, operatorToken, specification);
                              }
                          }
                      }
                  }
              }
          }
        cursor.c.Reset(rootIndex);
        return null;
      }
  }
}
