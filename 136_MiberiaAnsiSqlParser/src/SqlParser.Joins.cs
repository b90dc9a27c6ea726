/*
 * Parses the join-related parts of an SQL query from a token fragment: parenthesized joined
 * tables, CROSS JOIN, CROSS/OUTER APPLY, qualified joins with optional NATURAL and partitioning,
 * and ON/USING join specifications. Each method opens a cursor over its fragment and records the
 * starting root index. It consumes keyword tokens directly and hands child fragments to sub-rules
 * such as TableReference and Expression. On success it calls SyncParent and builds the AST node
 * through a Create* method; on failure it resets the cursor to the recorded index and returns
 * null. Optional elements are backtracked through a `remaining` bit mask whose retry labels run
 * from the last element to the first.
 */
namespace Miberia.AnsiSql.Parser
{
  using Zenletia.Common.Tools.Parser;
  using Zenletia.Matchine.Runtime;
  using Zenletia.Matchine.Runtime.Collections;
  using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
  using Zenletia.Parsers.Coco;
  using Miberia.AnsiSql.AST;
  using System.Collections.Generic;
  using System.Collections.Immutable;
  public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
  {
      /// <summary>
      /// Extended formula: parenthesized_joined_table
      /// </summary>
      protected virtual SqlParenthesizedJoinedTable ParenthesizedJoinedTable(in Fragment<Token> s)
      { // parenthesized_joined_table -> { JParen joined_table JRParen ( table_factor_option )* } : parenthesized joined table
        // One cursor serves the whole method; every sub-rule call is bracketed by Save, then Sync
        // and Commit on success or Rollback on failure.
        CursorForFragment<Token> cFragment = default(CursorForFragment<Token>);
        // Root index at entry; every failure path resets the cursor to it so the caller can try
        // another rule from the same token.
        int r0ParentOriginalRootIndex_ = 0;
        Token jParen = null;
        SqlTableReference __ = null;
        SqlTableReference joinedTable = null;
        Token jRParen = null;
        IList<ISqlTableFactorOption> option = null;
        // If no cursor can be allocated, the rule fails without touching any token.
        if (s.MλAlloc(ref cFragment))
        {
          r0ParentOriginalRootIndex_ = cFragment.c.RootIndex;
          if (cFragment.c.MoveNext())
          {
            // The first token must be a left parenthesis; a mismatch is reported through MλFailed
            // before the rule fails.
            if (cFragment.c.Value.MλMatch(Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
              this.MλMatched(cFragment.c.Value);
              jParen = cFragment.c.Value;
              // Save marks the position before the nested joined table is parsed on its own child
              // fragment.
              cFragment.c.Save();
              __ = TableReference(cFragment.c.CreateFragment()); // joined_table
              if (!__.MλIsFail())
              {
                // Sync then Commit take over the tokens the child consumed, so the next MoveNext
                // reads the token right after the joined table.
                cFragment.c.Sync();cFragment.c.Commit();
                joinedTable = __;
                if (cFragment.c.MoveNext())
                {
                  if (cFragment.c.Value.MλMatch(Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                  {
                    this.MλMatched(cFragment.c.Value);
                    jRParen = cFragment.c.Value;
                    cFragment.c.Save();
                    // SeqTableFactorOption fills `option` through its out parameter; if it fails,
                    // the whole rule fails even though the closing parenthesis already matched.
                    if (!SeqTableFactorOption(cFragment.c.CreateFragment(), out option).MλIsFail())
                    {
                      cFragment.c.Sync();cFragment.c.Commit();
                      goto SuccessPoint_;
                    }
                    else
                     cFragment.c.Rollback();
                  }
                  else
                   this.MλFailed(cFragment.c.Value);
                }
              }
              else
               cFragment.c.Rollback();
            }
            else
             this.MλFailed(cFragment.c.Value);
          }
        }
        // Every failed branch above falls through to here and resets to the entry index.
        cFragment.c.Reset(r0ParentOriginalRootIndex_);
        goto FailPoint_;
      SuccessPoint_:
        cFragment.c.SyncParent();
        // The node gets both parenthesis tokens as well as the inner table and the options.
        return CreateParenthesizedJoinedTable(jParen, joinedTable, jRParen, option);
              
      FailPoint_:
        return null;
      }
      
      /// <summary>
      /// Extended formula: join_node
      /// </summary>
      protected virtual SqlJoinElement JoinNode(in Fragment<Token> s)
      {
        // Ordered choice: CrossJoin is tried first and NaturalQualifiedJoin only if it fails; the
        // first success is returned as a SqlJoinElement.
        CursorForFragment<Token> cFragment = default(CursorForFragment<Token>);
        int r0ParentOriginalRootIndex_ = 0;
        SqlCrossJoin r0Lr0 = null;
        SqlCrossJoin result = null;
        
        // Attempt Alt 0
        if (s.MλAlloc(ref cFragment))
        {
          r0ParentOriginalRootIndex_ = cFragment.c.RootIndex;
          cFragment.c.Save();
          r0Lr0 = CrossJoin(cFragment.c.CreateFragment());
          if (!r0Lr0.MλIsFail())
          {
            cFragment.c.Sync();cFragment.c.Commit();
            result = r0Lr0;
            goto SuccessPoint_;
          }
          cFragment.c.Rollback();
        } 
        // Reached when CrossJoin fails; the reset puts the cursor back at the entry index, so the
        // second alternative starts on the same token as the first.
        cFragment.c.Reset(r0ParentOriginalRootIndex_);
        goto FailPoint_;
      SuccessPoint_:
        cFragment.c.SyncParent();
        return result;
      // The first alternative's failure label is where the second alternative begins.
      FailPoint_:
        SqlNaturalQualifiedJoin r0Lr1 = null;
        SqlNaturalQualifiedJoin result1 = null;
        
        // The fragment is allocated again, since the first attempt's cursor was reset.
        if (s.MλAlloc(ref cFragment))
        {
          r0ParentOriginalRootIndex_ = cFragment.c.RootIndex;
          cFragment.c.Save();
          r0Lr1 = NaturalQualifiedJoin(cFragment.c.CreateFragment());
          if (!r0Lr1.MλIsFail())
          {
            cFragment.c.Sync();cFragment.c.Commit();
            result1 = r0Lr1;
            goto SuccessPoint1_;
          }
          cFragment.c.Rollback();
        } 
        cFragment.c.Reset(r0ParentOriginalRootIndex_);
        goto FailPoint1_;
      SuccessPoint1_:
        cFragment.c.SyncParent();
        return result1;
      // Both alternatives failed.
      FailPoint1_:
        return null;
        
      }
      
      /// <summary>
      /// Extended formula: cross_join
      /// </summary>
      protected virtual SqlCrossJoin CrossJoin(in Fragment<Token> s)
      { // cross_join -> { JCross JJoin table_reference } : cross join
        // Matches CROSS, then JOIN, then a table reference, with no optional parts and no
        // backtracking.
        CursorForFragment<Token> cFragment = default(CursorForFragment<Token>);
        int r0ParentOriginalRootIndex_ = 0;
        Token jCross = null;
        Token jJoin = null;
        SqlTableReference __ = null;
        SqlTableReference tableReference = null;
        if (s.MλAlloc(ref cFragment))
        {
          r0ParentOriginalRootIndex_ = cFragment.c.RootIndex;
          if (cFragment.c.MoveNext())
          {
            if (cFragment.c.Value.MλMatch(Tokens._CROSS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
              this.MλMatched(cFragment.c.Value);
              jCross = cFragment.c.Value;
              // JOIN must be the token right after CROSS; if the fragment ends after CROSS, the
              // rule fails.
              if (cFragment.c.MoveNext())
              {
                if (cFragment.c.Value.MλMatch(Tokens._JOIN, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                  this.MλMatched(cFragment.c.Value);
                  jJoin = cFragment.c.Value;
                  cFragment.c.Save();
                  // The right-hand table is parsed on a child fragment that starts after JOIN.
                  __ = TableReference(cFragment.c.CreateFragment()); // table_reference
                  if (!__.MλIsFail())
                  {
                    cFragment.c.Sync();cFragment.c.Commit();
                    tableReference = __;
                    goto SuccessPoint_;
                  }
                  else
                   cFragment.c.Rollback();
                }
                else
                 this.MλFailed(cFragment.c.Value);
              }
            }
            else
             this.MλFailed(cFragment.c.Value);
          }
        }
        cFragment.c.Reset(r0ParentOriginalRootIndex_);
        goto FailPoint_;
      SuccessPoint_:
        cFragment.c.SyncParent();
        // The node keeps both keyword tokens and the right-hand table.
        return CreateCrossJoin(jCross, jJoin, tableReference);
              
      FailPoint_:
        return null;
      }
      
      /// <summary>
      /// Extended formula: cross_outer_apply_clause
      /// </summary>
      protected virtual SqlCrossOuterApplyClause CrossOuterApplyClause(in Fragment<Token> s)
      {
        // Retry flags: bit 4 means OUTER has been tried in place of CROSS, bit 2 means the table
        // reference has been skipped, and bit 1 means the expression has been skipped. A set bit
        // means that fallback is used up.
        uint remaining = 0u;
        CursorForFragment<Token> cFragment = default(CursorForFragment<Token>);
        // First token index of the span whose slice is taken after the expression step.
        int sliceStart = 0;
        int r0ParentOriginalRootIndex_ = 0;
        Token jCross = null;
        Token jApply = null;
        SqlTableReference __ = null;
        SqlTableReference tableReference = null;
        Slice<Token> buffer = default(Slice<Token>);
        SqlExpr r1X = null;
        SqlExpr r1A = null;
        // r1Ad and r0Ar0 are snapshots that the retry labels restore when the expression or table
        // reference is dropped.
        SqlExpr r1Ad = r1A;
        SqlTableReference r0Ar0 = tableReference;
        
        if (!s.MλAlloc(ref cFragment))
          goto ExpressionRetry_;
        r0ParentOriginalRootIndex_ = cFragment.c.RootIndex;
        if (!cFragment.c.MoveNext())
          goto ResetPoint_;
        cFragment.c.Save();
        // 4294967291U is ~4u; clearing bit 4 leaves the OUTER fallback open for this keyword.
        remaining &= 4294967291U;
        // A token that is not CROSS jumps straight to OuterRetry_, which tests the same token
        // against OUTER.
        if (!cFragment.c.Value.MλMatch(Tokens._CROSS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
        {
          this.MλFailed(cFragment.c.Value);
          goto OuterRetry_;
        }
        this.MλMatched(cFragment.c.Value);
      // Both the CROSS and OUTER paths land here, so jCross holds whichever keyword matched. For
      // example, with OUTER APPLY f, CROSS fails on OUTER, OuterRetry_ matches OUTER and jumps
      // back here, and jCross holds the OUTER token.
      KeywordMatched_:
        jCross = cFragment.c.Value;
        // APPLY must follow the keyword; if it is missing, ApplyFailed_ restores the cursor and
        // lets OuterRetry_ try the other keyword.
        if (!cFragment.c.MoveNext())
          goto ApplyFailed_;
        if (!cFragment.c.Value.MλMatch(Tokens._APPLY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
        {
          this.MλFailed(cFragment.c.Value);
          goto ApplyFailed_;
        }
        this.MλMatched(cFragment.c.Value);
        jApply = cFragment.c.Value;
        cFragment.c.Save();
        // 4294967293U is ~2u; it reopens the skip-table-reference fallback, and r0Ar0 keeps the
        // current value for that fallback.
        remaining &= 4294967293U;
        r0Ar0 = tableReference;
        cFragment.c.Save();
        __ = TableReference(cFragment.c.CreateFragment()); // table_reference
        // A failed table reference does not fail the rule: TableReferenceRetry_ retries with no
        // table and moves on to the expression.
        if (__.MλIsFail())
        {
          cFragment.c.Rollback();
          goto TableReferenceRetry_;
        }
        cFragment.c.Sync();cFragment.c.Commit();
        tableReference = __;
      ExpressionPart_:
        sliceStart = cFragment.c.RootIndex + 1;
        cFragment.c.Save();
        // 4294967294U is ~1u; it reopens the skip-expression fallback.
        remaining &= 4294967294U;
        r1Ad = r1A;
        cFragment.c.Save();
        r1X = Expression(cFragment.c.CreateFragment()); // expression
        // A failed expression jumps to ExpressionRetry_, which first tries to continue without
        // one.
        if (r1X.MλIsFail())
        {
          cFragment.c.Rollback();
          goto ExpressionRetry_;
        }
        cFragment.c.Sync();cFragment.c.Commit();
        r1A = r1X;
      SlicePart_:
        cFragment.c.CreateSlice(sliceStart, ref buffer);
        if (tableReference is not null || r1A is not null)
          goto SuccessPoint_;
      // If neither element was found, control falls through here again with bit 1 set and unwinds
      // to the earlier fallbacks.
      ExpressionRetry_:
        if ((remaining & 1u) == 0)
        {
          remaining |= 1u;
          cFragment.c.Restore();
          r1A = r1Ad;
          goto SlicePart_;
        }
        cFragment.c.Rollback();
      // Drops the table reference and goes back to try only the expression; a second arrival with
      // bit 2 set unwinds further.
      TableReferenceRetry_:
        if ((remaining & 2u) == 0)
        {
          remaining |= 2u;
          cFragment.c.Restore();
          tableReference = r0Ar0;
          goto ExpressionPart_;
        }
        cFragment.c.Rollback();
      // Returns the cursor to the point saved before the first keyword, so OuterRetry_ tests the
      // same token again.
      ApplyFailed_:
        cFragment.c.Restore();
      OuterRetry_:
        // Process optional before node: JOuter
        if ((remaining & 4u) == 0 )
        {
          remaining |= 4u;
          if (cFragment.c.Value.MλMatch(Tokens._OUTER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) )
          {this.MλMatched(cFragment.c.Value);goto KeywordMatched_;}
          this.MλFailed(cFragment.c.Value);
        } 
        // Neither keyword produced a full clause, so the rule fails.
        cFragment.c.Rollback();
      ResetPoint_:
        cFragment.c.Reset(r0ParentOriginalRootIndex_);
        goto FailPoint_;
      SuccessPoint_:
        cFragment.c.SyncParent();
        // jCross may hold an OUTER token, and either tableReference or r1A may be null, but not
        // both.
        return CreateOuterApplyClause(jCross, jApply, tableReference, r1A);
              
      FailPoint_:
        return null;
      }
      
      /// <summary>
      /// Extended formula: natural_qualified_join
      /// </summary>
      protected virtual SqlNaturalQualifiedJoin NaturalQualifiedJoin(in Fragment<Token> s)
      { // natural_qualified_join -> ( partitioned_join_table [ JNatural ] join_type JJoin table_reference [ partitioned_join_table ] join_specification ) : natural qualified join
        uint remaining = 0u;
        CursorForFragment<Token> cFragment = default(CursorForFragment<Token>);
        int r0ParentOriginalRootIndex_ = 0;
        SqlPartitionedJoinTable __ = null;
        SqlPartitionedJoinTable partitionedJoinTable = null;
        Token jNatural = null;
        SqlJoinType _ = null;
        SqlJoinType joinType = null;
        Token jJoin = null;
        SqlTableReference r0Lr0 = null;
        SqlTableReference tableReference = null;
        SqlPartitionedJoinTable r0Lr1 = null;
        SqlPartitionedJoinTable partitionedJoinTable1 = null;
        SqlJoinSpecification r0Lr2 = null;
        SqlJoinSpecification joinSpecification = null;
        // Snapshots of each optional element, restored by its retry label so a dropped element
        // reads as null again.
        SqlJoinSpecification r0Ar2 = joinSpecification;
        SqlPartitionedJoinTable r0Ar1 = partitionedJoinTable1;
        SqlJoinType r0Ar0 = joinType;
        Token r0Ar3 = jNatural;
        SqlPartitionedJoinTable r0Ar4 = partitionedJoinTable; 
        
        if (!s.MλAlloc(ref cFragment))
          goto JoinSpecificationRetry_;
        r0ParentOriginalRootIndex_ = cFragment.c.RootIndex;
        cFragment.c.Save();
        // 4294967279U is ~16u; it opens the fallback of parsing without a leading partitioned
        // table.
        remaining &= 4294967279U;
        r0Ar4 = partitionedJoinTable;
        cFragment.c.Save();
        __ = PartitionedJoinTable(cFragment.c.CreateFragment());
        // A failure here jumps to the last retry label, which skips the leading table and
        // continues at NaturalPart_.
        if (__.MλIsFail())
        {
          cFragment.c.Rollback();
          goto PartitionedJoinTableRetry_;
        }
        cFragment.c.Sync();cFragment.c.Commit();
        partitionedJoinTable = __;
      NaturalPart_:
        // Attempt to consume optional node: JNatural
        cFragment.c.Save();
        // With no token left, NATURAL counts as absent and bit 8 is set so its retry is not taken
        // later.
        if (!cFragment.c.MoveNext())
        {
          remaining |= 8u;
        }
        else
        {
          remaining &= 4294967287U;
          r0Ar3 = jNatural;
          // A non-NATURAL token goes to NaturalRetry_, which restores the cursor, leaves jNatural
          // null and continues with the join type.
          if (!cFragment.c.Value.MλMatch(Tokens._NATURAL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) )
          {
            this.MλFailed(cFragment.c.Value);
            goto NaturalRetry_;
          }
          this.MλMatched(cFragment.c.Value);
          jNatural = cFragment.c.Value;
        }
      JoinTypePart_:
        cFragment.c.Save();
        // 4294967291U is ~4u; it lets the join type be skipped if JoinType fails or what follows
        // it does not match.
        remaining &= 4294967291U;
        r0Ar0 = joinType;
        cFragment.c.Save();
        _ = JoinType(cFragment.c.CreateFragment());
        // If JoinType fails, JoinTypeRetry_ restores the cursor and looks for JOIN with no join
        // type.
        if (_.MλIsFail())
        {
          cFragment.c.Rollback();
          goto JoinTypeRetry_;
        }
        cFragment.c.Sync();cFragment.c.Commit();
        joinType = _;
      JoinPart_:
        if (!cFragment.c.MoveNext())
          goto JoinTypeRetry_;
        if (!cFragment.c.Value.MλMatch(Tokens._JOIN, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) )
        {
          this.MλFailed(cFragment.c.Value);
          goto JoinTypeRetry_;
        }
        this.MλMatched(cFragment.c.Value);
        jJoin = cFragment.c.Value;
        cFragment.c.Save();
        r0Lr0 = TableReference(cFragment.c.CreateFragment());
        if (r0Lr0.MλIsFail())
        {
          cFragment.c.Rollback();
          goto JoinTypeRetry_;
        }
        cFragment.c.Sync();cFragment.c.Commit();
        tableReference = r0Lr0;
        cFragment.c.Save();
        // 4294967293U is ~2u; it reopens the skip for the trailing partitioned table, which comes
        // after the right-hand table reference.
        remaining &= 4294967293U;
        r0Ar1 = partitionedJoinTable1;
        cFragment.c.Save();
        r0Lr1 = PartitionedJoinTable(cFragment.c.CreateFragment());
        // A missing trailing partitioned table only means continuing to the join specification
        // with it null.
        if (r0Lr1.MλIsFail())
        {
          cFragment.c.Rollback();
          goto SecondPartitionedJoinTableRetry_;
        }
        cFragment.c.Sync();cFragment.c.Commit();
        partitionedJoinTable1 = r0Lr1;
      JoinSpecificationPart_:
        cFragment.c.Save();
        // 4294967294U is ~1u; it makes the null-specification fallback available for this attempt.
        remaining &= 4294967294U;
        r0Ar2 = joinSpecification;
        cFragment.c.Save();
        r0Lr2 = JoinSpecification(cFragment.c.CreateFragment());
        if (!r0Lr2.MλIsFail())
        {
          cFragment.c.Sync();cFragment.c.Commit();
          joinSpecification = r0Lr2;
          goto SuccessPoint_;
        }
        cFragment.c.Rollback();
      JoinSpecificationRetry_:
        if ((remaining & 1u) == 0)
        {
          remaining |= 1u;
          cFragment.c.Restore();
          joinSpecification = r0Ar2;
          goto SuccessPoint_;
        }
        cFragment.c.Rollback();
      SecondPartitionedJoinTableRetry_:
        if ((remaining & 2u) == 0)
        {
          remaining |= 2u;
          cFragment.c.Restore();
          partitionedJoinTable1 = r0Ar1;
          goto JoinSpecificationPart_;
        }
        cFragment.c.Rollback();
      // With bit 4 clear, the join type is dropped and JOIN is retried; with it set, control
      // unwinds to the NATURAL fallback.
      JoinTypeRetry_:
        if ((remaining & 4u) == 0)
        {
          remaining |= 4u;
          cFragment.c.Restore();
          joinType = r0Ar0;
          goto JoinPart_;
        }
        cFragment.c.Rollback();
      NaturalRetry_:
        if ((remaining & 8u) == 0)
        {
          cFragment.c.Restore();
          remaining |= 8u;
          jNatural = r0Ar3;
          goto JoinTypePart_;
        }
        cFragment.c.Rollback();
      PartitionedJoinTableRetry_:
        if ((remaining & 16u) == 0)
        {
          remaining |= 16u;
          cFragment.c.Restore();
          partitionedJoinTable = r0Ar4;
          goto NaturalPart_;
        }
        // Every combination of skipped optional elements has failed.
        cFragment.c.Rollback();
        cFragment.c.Reset(r0ParentOriginalRootIndex_);
        goto FailPoint_;
      SuccessPoint_:
        cFragment.c.SyncParent();
        // Any of partitionedJoinTable, jNatural, joinType, partitionedJoinTable1 and
        // joinSpecification may be null here.
        return CreateNaturalQualifiedJoin(partitionedJoinTable, jNatural, joinType, jJoin, tableReference, 
        partitionedJoinTable1, joinSpecification);
      FailPoint_:
        return null;
      }
      
      /// <summary>
      /// Extended formula: join_specification
      /// </summary>
      protected virtual SqlJoinSpecification JoinSpecification(in Fragment<Token> s)
      {
        // Ordered choice: an ON condition is tried first, then a USING column list from the same
        // start token; the one that matches is returned as the specification.
        CursorForFragment<Token> cFragment = default(CursorForFragment<Token>);
        int r0ParentOriginalRootIndex_ = 0;
        SqlOnCondition r0Lr0 = null;
        SqlOnCondition onCondition = null;
        
        // Attempt Alt 0
        if (s.MλAlloc(ref cFragment))
        {
          r0ParentOriginalRootIndex_ = cFragment.c.RootIndex;
          cFragment.c.Save();
          r0Lr0 = OnCondition(cFragment.c.CreateFragment());
          if (!r0Lr0.MλIsFail())
          {
            cFragment.c.Sync();cFragment.c.Commit();
            onCondition = r0Lr0;
            goto SuccessPoint_;
          }
          cFragment.c.Rollback();
        } 
        cFragment.c.Reset(r0ParentOriginalRootIndex_);
        goto FailPoint_;
      SuccessPoint_:
        cFragment.c.SyncParent();
        return onCondition;
      // Second alternative, reached only after OnCondition fails and the cursor has been reset.
      FailPoint_:
        SqlNamedColumnsJoin r0Lr1 = null;
        SqlNamedColumnsJoin namedColumnsJoin = null;
        
        if (s.MλAlloc(ref cFragment))
        {
          r0ParentOriginalRootIndex_ = cFragment.c.RootIndex;
          cFragment.c.Save();
          r0Lr1 = NamedColumnsJoin(cFragment.c.CreateFragment());
          if (!r0Lr1.MλIsFail())
          {
            cFragment.c.Sync();cFragment.c.Commit();
            namedColumnsJoin = r0Lr1;
            goto SuccessPoint1_;
          }
          cFragment.c.Rollback();
        } 
        cFragment.c.Reset(r0ParentOriginalRootIndex_);
        goto FailPoint1_;
      SuccessPoint1_:
        cFragment.c.SyncParent();
        return namedColumnsJoin;
      FailPoint1_:
        return null;
        
      }
      
      /// <summary>
      /// Extended formula: on_condition
      /// </summary>
      protected virtual SqlOnCondition OnCondition(in Fragment<Token> s)
      { // on_condition -> { JOn expression } : on_condition
        // Matches ON followed by an expression on a child fragment; both are required.
        CursorForFragment<Token> cFragment = default(CursorForFragment<Token>);
        int r0ParentOriginalRootIndex_ = 0;
        Token jOn = null;
        SqlExpr __ = null;
        SqlExpr expression = null;
        if (s.MλAlloc(ref cFragment))
        {
          r0ParentOriginalRootIndex_ = cFragment.c.RootIndex;
          if (cFragment.c.MoveNext())
          {
            if (cFragment.c.Value.MλMatch(Tokens._ON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
              this.MλMatched(cFragment.c.Value);
              jOn = cFragment.c.Value;
              cFragment.c.Save();
              // The expression's extent is decided by Expression; this rule only takes over what
              // it consumed.
              __ = Expression(cFragment.c.CreateFragment()); // expression
              if (!__.MλIsFail())
              {
                cFragment.c.Sync();cFragment.c.Commit();
                expression = __;
                goto SuccessPoint_;
              }
              else
               cFragment.c.Rollback();
            }
            else
             this.MλFailed(cFragment.c.Value);
          }
        }
        cFragment.c.Reset(r0ParentOriginalRootIndex_);
        goto FailPoint_;
      SuccessPoint_:
        cFragment.c.SyncParent();
        return CreateOnCondition(jOn, expression);
              
      FailPoint_:
        return null;
      }
      
      /// <summary>
      /// Extended formula: named_columns_join
      /// </summary>
      protected virtual SqlNamedColumnsJoin NamedColumnsJoin(in Fragment<Token> s)
      { // named_columns_join -> ( JUsing JLPar name_list JRPar [ correlation_name ] ) : named columns join
        // Matches USING, a left parenthesis, a name list and a right parenthesis, each required,
        // then an optional correlation name tracked by bit 1.
        uint remaining = 0u;
        CursorForFragment<Token> cFragment = default(CursorForFragment<Token>);
        int r0ParentOriginalRootIndex_ = 0;
        Token jUsing = null;
        Token jLPar = null;
        SqlNameList _ = null;
        SqlNameList nameList = null;
        Token jRPar = null;
        SqlAsCorrelationName __ = null;
        SqlAsCorrelationName r1O = null;
        SqlAsCorrelationName r1Ad = r1O;
        
        // Attempt Alt 0
        if (s.MλAlloc(ref cFragment))
        {
          r0ParentOriginalRootIndex_ = cFragment.c.RootIndex;
          // Any missing or mismatched required token jumps to ResetPoint_ and fails the rule.
          if (!cFragment.c.MoveNext())
            goto ResetPoint_;
          if (!cFragment.c.Value.MλMatch(Tokens._USING, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) )
          {
            this.MλFailed(cFragment.c.Value);
            goto ResetPoint_;
          }
          this.MλMatched(cFragment.c.Value);jUsing = cFragment.c.Value;
          if (!cFragment.c.MoveNext())
            goto ResetPoint_;
          if (!cFragment.c.Value.MλMatch(Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) )
          {
            this.MλFailed(cFragment.c.Value);
            goto ResetPoint_;
          }
          this.MλMatched(cFragment.c.Value);
          jLPar = cFragment.c.Value;
          cFragment.c.Save();
          // The name list is parsed on a child fragment between the parentheses; the closing
          // parenthesis must come right after it.
          _ = NameList(cFragment.c.CreateFragment());
          if (_.MλIsFail())
          {
            cFragment.c.Rollback();
            goto ResetPoint_;
          }
          cFragment.c.Sync();cFragment.c.Commit();
          nameList = _;
          if (!cFragment.c.MoveNext())
            goto ResetPoint_;
          if (!cFragment.c.Value.MλMatch(Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) )
          {
            this.MλFailed(cFragment.c.Value);
            goto ResetPoint_;
          }
          this.MλMatched(cFragment.c.Value);
          jRPar = cFragment.c.Value;
          cFragment.c.Save();
          // 4294967294U is ~1u; it reopens the fallback of ending without a correlation name.
          remaining &= 4294967294U;
          r1Ad = r1O;
          cFragment.c.Save();
          __ = AsCorrelationName(cFragment.c.CreateFragment()); // correlation_name
          // A correlation name ends the rule at once; if it fails, the code after the block
          // restores the cursor and succeeds without one.
          if (!__.MλIsFail())
          {
            cFragment.c.Sync();cFragment.c.Commit();
            r1O = __;
            goto SuccessPoint_;
          }
          else
           cFragment.c.Rollback();
        }
        // After a failed correlation name, bit 1 is clear, so this branch completes the rule with
        // r1O reset to its null snapshot.
        if ((remaining & 1u) == 0 )
        {
          remaining |= 1u;
          cFragment.c.Restore();
          r1O = r1Ad;
          goto SuccessPoint_;
        }
        cFragment.c.Rollback();
      ResetPoint_:
        cFragment.c.Reset(r0ParentOriginalRootIndex_);
        goto FailPoint_;
      SuccessPoint_:
        cFragment.c.SyncParent();
        // r1O is the optional correlation name and may be null.
        return CreateNamedColumnsJoin(jUsing, jLPar, nameList, jRPar, r1O
        );
      FailPoint_:
        return null;
      }
  }
}
