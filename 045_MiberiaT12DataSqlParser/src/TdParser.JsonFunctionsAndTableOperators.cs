/*
 * Recognises JSON-related function calls and table operators in a token stream and builds AST
 * nodes for them through the matching Create* factory methods. Each method opens a cursor over its
 * input fragment and matches keywords and punctuation in sequence. It hands sub-phrases to other
 * rule methods through child fragments guarded by Save, then Sync and Commit on success or
 * Rollback on failure. Optional prefixes and clauses are handled by bits in ml_mask, so each
 * alternative is tried at most once before falling back. On success the cursor is synced to the
 * parent; on failure it is reset to its start and null is returned.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using CocoParser = Zenletia.Parsers.Coco;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
namespace Miberia.T12Data.Sql.Parser
{
    using System;
    using System.Collections.Generic;
    using Tools = Miberia.AnsiSql.Parser.Tokens;
    using Miberia.AnsiSql.AST;
    using Miberia.T12Data.Sql.Ast;
    		
	public partial class TdParser
	{
		/// <summary>
		/// Matches an optional T12SysLibDot prefix, then JSON_SHRED_BATCH or its _U variant, then
		/// "( literal , literal , host-parameter )". If the path with the prefix fails, the whole
		/// phrase is retried once without it. For example, with no prefix in the input,
		/// T12SysLibDot fails, control reaches ML_L4, bit 0b0010 is still clear, and the retry from
		/// ML_L0 succeeds with mlSelf1936 left null.
		/// </summary>
		protected SqlExpr JsonShredBatchFunction(in Fragment<CocoParser::Token> s )
	    {
	        CursorForFragment<CocoParser::Token> ml_r = default;
	        // Bit 0b0001 records that the second keyword spelling has been tried at ML_L3. Bit
	        // 0b0010 records that the no-prefix retry at ML_L4 has been used, so neither
	        // alternative can loop.
	        nuint ml_mask = 0b0000;
	        int ml_start = 0;
	        TdSysLibDot ml_m3 = null;
	        TdSysLibDot mlSelf1936 = null;
			CocoParser::Token ml_m4 = null;
			CocoParser::Token ml_m5 = null;
			SqlExpr ml_m6 = null;
			SqlLiteralExpr ml_m7 = null;
			CocoParser::Token ml_m9 = null;
			SqlExpr ml_m10 = null;
			SqlLiteralExpr ml_m11 = null;
			CocoParser::Token ml_m13 = null;
			SqlHostParameterName ml_m14 = null;
			SqlHostParameterName ml_m15 = null;
			CocoParser::Token ml_m16 = null;
	        // Holds the prefix value to restore when retrying without it; since it is copied
	        // before any match, it is null here.
	        var ml_rollback = mlSelf1936;
	        Fragment<CocoParser::Token> ml_fr;
	        if(!s.MλAlloc(ref ml_r))
	            goto ML_L2;
	        // Start index kept so a complete failure can put the cursor back where this rule
	        // began.
	        ml_start = ml_r.c.RootIndex;
	        ml_r.c.Save(); // checkpoint cursor state
	        ml_mask &= ~(nuint)0b0010; // reset First
	        ml_rollback = mlSelf1936;
	        ml_r.c.Save(); // checkpoint cursor state
	        ml_fr = ml_r.c.CreateFragment();
	        // The prefix gets its own fragment, so a failed prefix attempt is rolled back without
	        // moving the outer cursor.
	        ml_m3 = this.T12SysLibDot(ml_fr);
	        if(FailOps.MλIsFail(ml_m3)) {
		        ml_r.c.Rollback();
	            goto ML_L4;
	        }
	        ml_r.c.Sync(); // sync save point cursor
	        ml_r.c.Commit(); // save point cursor succeed
	        // Kept only on the first pass; the retry at ML_L4 sets it back to ml_rollback.
	        mlSelf1936 = ml_m3;
	    // Entered once after a successful prefix, and again from ML_L4 for the no-prefix attempt.
	    ML_L0:
	        if(!ml_r.c.MoveNext())
	            goto ML_L4;
	        ml_r.c.Save(); // checkpoint cursor state
	        // Clearing this bit here means each pass, with or without the prefix, gets its own try
	        // of the _U spelling at ML_L3.
	        ml_mask &= ~(nuint)0b0001; // reset First
        	// A mismatch jumps to ML_L3, which tests the same current token against the alternate
        	// keyword without advancing.
        	if(ml_r.c.Value is null || !ml_r.c.Value.MλMatch<RObjectType>(Tokens._JSON_SHRED_BATCH, this, default)) {
	            this.MλFailed(ml_r.c.Value);
	            goto ML_L3;
	        }
	        this.MλMatched(ml_r.c.Value);
	    // Shared continuation for both keyword spellings; ml_m4 captures whichever keyword token
	    // matched.
	    ML_L1: 
	        ml_m4 = ml_r.c.Value;
	        if(ml_r.c.MoveNext()) {
	        	if(ml_r.c.Value is not null && ml_r.c.Value.MλMatch<RObjectType>(Tools._LPAR, this, default)) {
	            this.MλMatched(ml_r.c.Value);
	            ml_m5 = ml_r.c.Value;
	            ml_r.c.Save(); // checkpoint cursor state
	            ml_fr = ml_r.c.CreateFragment();
	            // The argument is parsed in a child fragment; on failure the nested ifs simply end
	            // and control falls through to ML_L2.
	            ml_m6 = this.LiteralExpression(ref ml_fr);
	            if(FailOps.MλIsFail(ml_m6)) {
	                ml_r.c.Rollback();
	            } else {
	            ml_r.c.Sync(); // sync save point cursor
	            ml_r.c.Commit(); // save point cursor succeed
	            // Only a SqlLiteralExpr result is accepted; any other SqlExpr breaks out of the
	            // switch and takes the failure path.
	            switch(ml_m6) {
	            case SqlLiteralExpr ml_m7_0:
	                ml_m7 = ml_m7_0;
	                if(ml_r.c.MoveNext()) {
	                    if(ml_r.c.Value is not null && ml_r.c.Value.MλMatch<RObjectType>(Tools._COMMA, this, default)) {
	                        this.MλMatched(ml_r.c.Value);
	                        ml_m9 = ml_r.c.Value;
	                        ml_r.c.Save(); // checkpoint cursor state
	                        ml_fr = ml_r.c.CreateFragment();
	                        ml_m10 = this.LiteralExpression(ref ml_fr);
	                        if(FailOps.MλIsFail(ml_m10)) {
	                            ml_r.c.Rollback();
	                        } else {
	                        ml_r.c.Sync(); // sync save point cursor
	                        ml_r.c.Commit(); // save point cursor succeed
	                        switch(ml_m10) {
	                        case SqlLiteralExpr ml_m11_1:
	                            ml_m11 = ml_m11_1;
	                            if(ml_r.c.MoveNext()) {
	                                if(ml_r.c.Value is not null && ml_r.c.Value.MλMatch<RObjectType>(Tools._COMMA, this, default)) {
	                                    this.MλMatched(ml_r.c.Value);
	                                    ml_m13 = ml_r.c.Value;
	                                    ml_r.c.Save(); // checkpoint cursor state
	                                    ml_fr = ml_r.c.CreateFragment();
	                                    // The third argument must be a host parameter name rather
	                                    // than a literal, and is followed only by the closing
	                                    // parenthesis.
	                                    ml_m14 = this.HostParameterName(ref ml_fr);
	                                    if(FailOps.MλIsFail(ml_m14)) {
	                                        ml_r.c.Rollback();
	                                    } else {
	                                    ml_r.c.Sync(); // sync save point cursor
	                                    ml_r.c.Commit(); // save point cursor succeed
	                                    ml_m15 = ml_m14;
	                                    if(ml_r.c.MoveNext()) {
	                                        if(ml_r.c.Value is not null && ml_r.c.Value.MλMatch<RObjectType>(Tools._RPAR, this, default)) {
	                                            this.MλMatched(ml_r.c.Value);
	                                            ml_m16 = ml_r.c.Value;
	                                            // Only reached when every token and sub-rule
	                                            // matched, so all captured values passed to the
	                                            // factory are set.
	                                            goto ML_L5;
	                                        } // if parent
	                                        else
	                                            this.MλFailed(ml_r.c.Value);
	                                    } // end if
	                                    }
	                                } // if parent
	                                else
	                                    this.MλFailed(ml_r.c.Value);
	                            } // end if
	                            break;
	                        }
	                        }
	                    } // if parent
	                    else
	                        this.MλFailed(ml_r.c.Value);
	                } // end if
	                break;
	            }
	            }
	        } // if parent
	        else
	            this.MλFailed(ml_r.c.Value);
	        } // end if
	    // Every nested failure in the argument list lands here, returning the cursor to the
	    // checkpoint taken before the keyword.
	    ML_L2: 
	        ml_r.c.Restore(); // restore cursor state
	    // If the first keyword matched but the arguments failed, the _U spelling is still tested
	    // at the same token. It jumps back to ML_L1 with bit 0b0001 set, so a second argument
	    // failure passes straight through.
	    ML_L3: 
	        if((ml_mask & 0b0001) is 0) {
	            ml_mask |= 0b0001;
	        	if(ml_r.c.Value is not null && ml_r.c.Value.MλMatch<RObjectType>(Tokens._JSON_SHRED_BATCH_U, this, default)) {
		            this.MλMatched(ml_r.c.Value);
	                goto ML_L1;
		        } // if parent
		        else
		            this.MλFailed(ml_r.c.Value);
	        }
	        // Both keyword spellings have failed for this pass, so the keyword checkpoint is
	        // discarded before deciding on the prefix retry.
	        ml_r.c.Rollback();
	    // The first arrival here sets bit 0b0010, restores the cursor, clears the prefix result
	    // and restarts at ML_L0. The second arrival gives up.
	    ML_L4: 
	        if((ml_mask & 0b0010) is 0) {
	            ml_mask |= 0b0010;
	            ml_r.c.Restore();
	            mlSelf1936 = ml_rollback;
	            goto ML_L0;
	        }
	        // Resetting to ml_start undoes any tokens consumed by the attempts, so the caller sees
	        // no movement on a null result.
	        ml_r.c.Rollback();
	        ml_r.c.Reset(ml_start);
	        goto ML_L6;
		
		// SyncParent carries the consumed position back to the caller's cursor before the node is
		// built.
		ML_L5:
			// sync parent
			ml_r.c.SyncParent();
			// mlSelf1936 is null when the phrase matched without the prefix.
			return CreateJsonShredBatchFunction(mlSelf1936,ml_m4,ml_m5,ml_m7,ml_m9,ml_m11,ml_m13,ml_m15,ml_m16);
	    ML_L6:
	        return null;
	    }

		/// <summary>
		/// Matches "JSONGETVALUE ( expression , literal as-data-type )" in one straight path with
		/// no alternatives, so any mismatch goes directly to the reset at the end.
		/// </summary>
		protected SqlExpr JsonGetValueFunction(in Fragment<CocoParser::Token> s )
	    {
	        CursorForFragment<CocoParser::Token> ml_r = default;
	        int ml_start = 0;
			CocoParser::Token sm_1_0 = null;
			CocoParser::Token sm_1_1 = null;
			SqlExpr ml_m19 = null;
			SqlExpr ml_m20 = null;
			CocoParser::Token ml_m21 = null;
			SqlExpr ml_m22 = null;
			SqlLiteralExpr ml_m23 = null;
			TdAsDataType ml_m24 = null;
			TdAsDataType ml_m25 = null;
			CocoParser::Token sm_1_2 = null;
	        Fragment<CocoParser::Token> ml_fr;
	        // If the cursor cannot be allocated, the whole match is skipped and the method falls
	        // to the reset and null return.
	        if(s.MλAlloc(ref ml_r)) {
	        ml_start = ml_r.c.RootIndex;
        	if(ml_r.c.MoveNext()) {
	        	if(ml_r.c.Value is not null && ml_r.c.Value.MλMatch<RObjectType>(Tokens._JSONGETVALUE, this, default)) {
		            this.MλMatched(ml_r.c.Value);
		            sm_1_0 = ml_r.c.Value;
		    		if(ml_r.c.MoveNext()) {
			        	if(ml_r.c.Value is not null && ml_r.c.Value.MλMatch<RObjectType>(Tools._LPAR, this, default)) {
				            this.MλMatched(ml_r.c.Value);
				            sm_1_1 = ml_r.c.Value;
				            ml_r.c.Save(); // checkpoint cursor state
				            ml_fr = ml_r.c.CreateFragment();
				            // The first argument accepts a general Expression, unlike the second,
				            // which must come from LiteralExpression.
				            ml_m19 = this.Expression(ref ml_fr);
				            if(FailOps.MλIsFail(ml_m19)) {
				                ml_r.c.Rollback();
				            } else {
				            ml_r.c.Sync(); // sync save point cursor
				            ml_r.c.Commit(); // save point cursor succeed
				            ml_m20 = ml_m19;
				            if(ml_r.c.MoveNext()) {
				                if(ml_r.c.Value is not null && ml_r.c.Value.MλMatch<RObjectType>(Tools._COMMA, this, default)) {
				                    this.MλMatched(ml_r.c.Value);
				                    ml_m21 = ml_r.c.Value;
				                    ml_r.c.Save(); // checkpoint cursor state
				                    ml_fr = ml_r.c.CreateFragment();
				                    ml_m22 = this.LiteralExpression(ref ml_fr);
				                    if(FailOps.MλIsFail(ml_m22)) {
				                        ml_r.c.Rollback();
				                    } else {
				                    ml_r.c.Sync(); // sync save point cursor
				                    ml_r.c.Commit(); // save point cursor succeed
				                    // A LiteralExpression result that is not a SqlLiteralExpr
				                    // breaks out here and fails the whole rule.
				                    switch(ml_m22) {
				                    case SqlLiteralExpr ml_m23_0:
				                        ml_m23 = ml_m23_0;
				                        ml_r.c.Save(); // checkpoint cursor state
				                        ml_fr = ml_r.c.CreateFragment();
				                        // No MoveNext precedes this call, because AsDataType reads
				                        // its tokens itself from the fragment starting after the
				                        // literal.
				                        ml_m24 = this.AsDataType(ml_fr);
				                        if(FailOps.MλIsFail(ml_m24)) {
				                            ml_r.c.Rollback();
				                        } else {
				                        ml_r.c.Sync(); // sync save point cursor
				                        ml_r.c.Commit(); // save point cursor succeed
				                        ml_m25 = ml_m24;
				                        if(ml_r.c.MoveNext()) {
				                            if(ml_r.c.Value is not null && ml_r.c.Value.MλMatch<RObjectType>(Tools._RPAR, this, default)) {
				                                this.MλMatched(ml_r.c.Value);
				                                sm_1_2 = ml_r.c.Value;
				                                goto ML_L0;
				                            } // if parent
				                            else
				                                this.MλFailed(ml_r.c.Value);
				                        } // end if
				                        }
				                        break;
				                    }
				                    }
				                } // if parent
				                else
				                    this.MλFailed(ml_r.c.Value);
				            } // end if
				            }
				        } // if parent
				        else
				            this.MλFailed(ml_r.c.Value);
				    } // end if
		        } // if parent
		        else
		            this.MλFailed(ml_r.c.Value);
	        } // end if
	        }
	        // Reached on every failure; the cursor returns to the rule's start and null is
	        // returned.
	        ml_r.c.Reset(ml_start);
	        goto ML_L1;
	    ML_L0:
	        // sync parent
	        ml_r.c.SyncParent();
	        // The two parentheses and the keyword token are passed to the factory along with the
	        // parsed parts.
	        return CreateJsonGetValueFunction(sm_1_0,sm_1_1,ml_m20,ml_m21,ml_m23,ml_m25,sm_1_2);
	    ML_L1:
	        return null;
	    }

		/// <summary>
		/// Matches an optional T12SysFnLibDot prefix, then "JSON_KEYS ( on-expression
		/// [using-clause] ) as-clause". The using clause and the prefix are each optional, with one
		/// retry apiece: first without the using clause, then without the prefix.
		/// </summary>
		protected TdJsonKeysTableOperator JsonKeysTableOperator(in Fragment<CocoParser::Token> s )
	    {
	        CursorForFragment<CocoParser::Token> ml_r = default;
	        nuint ml_mask = 0b0000;
	        int ml_start = 0;
	        TdSysFnLibDot ml_m25 = null;
	        TdSysFnLibDot mlSelf1938 = null;
			CocoParser::Token ml_m26 = null;
			CocoParser::Token ml_m27 = null;
			SqlExpr ml_m28 = null;
			TdOnExpression ml_m29 = null;
			TdJsonKeysUsingClause ml_m32 = null;
			TdJsonKeysUsingClause mlSelf1939 = null;
			CocoParser::Token ml_m34 = null;
			SqlAsClause ml_m35 = null;
			SqlAsClause ml_m36 = null;
	        var ml_rollback1939 = mlSelf1939;
	        var ml_rollback = mlSelf1938;
	        Fragment<CocoParser::Token> ml_fr;
	        if(!s.MλAlloc(ref ml_r))
	            goto ML_L2;
	        ml_start = ml_r.c.RootIndex;
	        ml_r.c.Save(); // checkpoint cursor state
	        ml_mask &= ~(nuint)0b0010; // reset First
	        ml_rollback = mlSelf1938;
	        ml_r.c.Save(); // checkpoint cursor state
	        ml_fr = ml_r.c.CreateFragment();
	        // The prefix attempt fails by jumping to ML_L3, which restarts from ML_L0 without it.
	        ml_m25 = this.T12SysFnLibDot(ml_fr);
	        if(FailOps.MλIsFail(ml_m25)) {
		        ml_r.c.Rollback();
	            goto ML_L3;
	        }
	        ml_r.c.Sync(); // sync save point cursor
	        ml_r.c.Commit(); // save point cursor succeed
	        mlSelf1938 = ml_m25;
	    ML_L0:
	        if(!ml_r.c.MoveNext())
	            goto ML_L3;
        	// In this method a keyword or parenthesis mismatch skips ML_L2 and goes straight to
        	// the prefix retry, because the optional using clause has not been reached yet.
        	if(ml_r.c.Value is null || !ml_r.c.Value.MλMatch<RObjectType>(Tokens._JSON_KEYS, this, default)) {
	            this.MλFailed(ml_r.c.Value);
	            goto ML_L3;
	        }
	        this.MλMatched(ml_r.c.Value);
	        ml_m26 = ml_r.c.Value;
	    	if(!ml_r.c.MoveNext())
	            goto ML_L3;
        	if(ml_r.c.Value is null || !ml_r.c.Value.MλMatch<RObjectType>(Tools._LPAR, this, default)) {
	            this.MλFailed(ml_r.c.Value);
	            goto ML_L3;
	        }
	        this.MλMatched(ml_r.c.Value);
	        ml_m27 = ml_r.c.Value;
	        ml_r.c.Save(); // checkpoint cursor state
	        ml_fr = ml_r.c.CreateFragment();
	        // OnExpression returns a SqlExpr; only a TdOnExpression result is kept, and anything
	        // else takes the ML_L3 failure path.
	        ml_m28 = this.OnExpression(ml_fr);
	        if(FailOps.MλIsFail(ml_m28)) {
	            ml_r.c.Rollback();
	            goto ML_L3;
	        }
	        ml_r.c.Sync(); // sync save point cursor
	        ml_r.c.Commit(); // save point cursor succeed
	        if(ml_m28 is not TdOnExpression ml_m29_0)
	            goto ML_L3;
	        ml_m29 = ml_m29_0;
	        ml_r.c.Save(); // checkpoint cursor state
	        // Cleared on every pass, so after a prefix retry the using clause is attempted again
	        // before being dropped.
	        ml_mask &= ~(nuint)0b0001; // reset First
	        ml_rollback1939 = mlSelf1939;
	        ml_r.c.Save(); // checkpoint cursor state
	        ml_fr = ml_r.c.CreateFragment();
	        // If the using clause does not parse, ML_L2 sends control to ML_L1 with the clause
	        // skipped and mlSelf1939 still null.
	        ml_m32 = this.JsonKeysUsingClause(ml_fr);
	        if(FailOps.MλIsFail(ml_m32)) {
	            ml_r.c.Rollback();
	            goto ML_L2;
	        }
	        ml_r.c.Sync(); // sync save point cursor
	        ml_r.c.Commit(); // save point cursor succeed
	        mlSelf1939 = ml_m32;
	    // Entered either after the using clause or from ML_L2 without it. The closing parenthesis
	    // and the AS clause are both required here.
	    ML_L1:
	        if(ml_r.c.MoveNext()) {
	            if(ml_r.c.Value is not null && ml_r.c.Value.MλMatch<RObjectType>(Tools._RPAR, this, default)) {
	                this.MλMatched(ml_r.c.Value);
	                ml_m34 = ml_r.c.Value;
	                ml_r.c.Save(); // checkpoint cursor state
	                ml_fr = ml_r.c.CreateFragment();
	                ml_m35 = this.AsClause(ref ml_fr);
	                if(FailOps.MλIsFail(ml_m35)) {
	                    ml_r.c.Rollback();
	                } else {
	                    ml_r.c.Sync(); // sync save point cursor
	                    ml_r.c.Commit(); // save point cursor succeed
	                    ml_m36 = ml_m35;
	                    goto ML_L4;
	                }
	            } // if parent
	            else
	                this.MλFailed(ml_r.c.Value);
	        } // end if
	    // A failure after a parsed using clause also comes here. For example, if the clause
	    // swallowed tokens and RPAR then fails, the cursor is restored and RPAR is tried again
	    // without the clause.
	    ML_L2: 
	        if((ml_mask & 0b0001) is 0) {
	            ml_mask |= 0b0001;
	            ml_r.c.Restore(); // restore cursor state
	            mlSelf1939 = ml_rollback1939;
	            goto ML_L1;
	        }
	        // Both using-clause options failed, so this checkpoint is dropped before the prefix
	        // decision at ML_L3.
	        ml_r.c.Rollback();
	    // Same one-time prefix retry as in the other rules. It restores the cursor and clears
	    // mlSelf1938, so the factory receives null for an absent prefix.
	    ML_L3: 
	        if((ml_mask & 0b0010) is 0) {
	            ml_mask |= 0b0010;
	            ml_r.c.Restore();
	            mlSelf1938 = ml_rollback;
	            goto ML_L0;
	        }
	        ml_r.c.Rollback();
	        ml_r.c.Reset(ml_start);
	        goto ML_L5;
		
		ML_L4:
			// sync parent
			ml_r.c.SyncParent();
			// mlSelf1938 and mlSelf1939 stay null when the optional prefix or using clause was not
			// part of the successful match.
			return CreateJsonKeysTableOperator(mlSelf1938,ml_m26,ml_m27,ml_m29,mlSelf1939,ml_m34,ml_m36);
	    ML_L5:
	        return null;
	    }

		/// <summary>
		/// Has the same shape as JsonKeysTableOperator, with JSON_PUBLISH as the keyword. The
		/// required ON part is parsed by TableOperatorOnClause, and the optional USING part by
		/// UsingNameValues.
		/// </summary>
		protected TdJsonPublishTableOperator JsonPublishTableOperator(in Fragment<CocoParser::Token> s )
	    {
	        CursorForFragment<CocoParser::Token> ml_r = default;
	        nuint ml_mask = 0b0000;
	        int ml_start = 0;
	        TdSysFnLibDot ml_m39 = null;
	        TdSysFnLibDot mlSelf1940 = null;
			CocoParser::Token ml_m40 = null;
			CocoParser::Token ml_m41 = null;
			TdTableOperatorOnClause ml_m42 = null;
			TdTableOperatorOnClause ml_m43 = null;
			TdUsingNameValues ml_m45 = null;
			TdUsingNameValues mlSelf1941 = null;
			CocoParser::Token ml_m47 = null;
			SqlAsClause ml_m48 = null;
			SqlAsClause ml_m49 = null;
	        var ml_rollback1941 = mlSelf1941;
	        var ml_rollback = mlSelf1940;
	        Fragment<CocoParser::Token> ml_fr;
	        if(!s.MλAlloc(ref ml_r))
	            goto ML_L2;
	        ml_start = ml_r.c.RootIndex;
	        ml_r.c.Save(); // checkpoint cursor state
	        ml_mask &= ~(nuint)0b0010; // reset First
	        ml_rollback = mlSelf1940;
	        ml_r.c.Save(); // checkpoint cursor state
	        ml_fr = ml_r.c.CreateFragment();
	        // A missing prefix sends control to ML_L3, which sets bit 0b0010 and restarts at ML_L0
	        // without it.
	        ml_m39 = this.T12SysFnLibDot(ml_fr);
	        if(FailOps.MλIsFail(ml_m39)) {
		        ml_r.c.Rollback();
	            goto ML_L3;
	        }
	        ml_r.c.Sync(); // sync save point cursor
	        ml_r.c.Commit(); // save point cursor succeed
	        mlSelf1940 = ml_m39;
	    ML_L0:
	        if(!ml_r.c.MoveNext())
	            goto ML_L3;
        	if(ml_r.c.Value is null || !ml_r.c.Value.MλMatch<RObjectType>(Tokens._JSON_PUBLISH, this, default)) {
	            this.MλFailed(ml_r.c.Value);
	            goto ML_L3;
	        }
	        this.MλMatched(ml_r.c.Value);
	        ml_m40 = ml_r.c.Value;
	    	if(!ml_r.c.MoveNext())
	            goto ML_L3;
        	if(ml_r.c.Value is null || !ml_r.c.Value.MλMatch<RObjectType>(Tools._LPAR, this, default)) {
	            this.MλFailed(ml_r.c.Value);
	            goto ML_L3;
	        }
	        this.MλMatched(ml_r.c.Value);
	        ml_m41 = ml_r.c.Value;
	        ml_r.c.Save(); // checkpoint cursor state
	        ml_fr = ml_r.c.CreateFragment();
	        // Unlike OnExpression in JsonKeysTableOperator, this result is used as returned, with
	        // no type check.
	        ml_m42 = this.TableOperatorOnClause(ml_fr);
	        if(FailOps.MλIsFail(ml_m42)) {
	            ml_r.c.Rollback();
	            goto ML_L3;
	        }
	        ml_r.c.Sync(); // sync save point cursor
	        ml_r.c.Commit(); // save point cursor succeed
	        ml_m43 = ml_m42;
	        ml_r.c.Save(); // checkpoint cursor state
	        ml_mask &= ~(nuint)0b0001; // reset First
	        ml_rollback1941 = mlSelf1941;
	        ml_r.c.Save(); // checkpoint cursor state
	        ml_fr = ml_r.c.CreateFragment();
	        // A failure here goes to ML_L2, which retries the closing parenthesis and AS clause
	        // with mlSelf1941 null.
	        ml_m45 = this.UsingNameValues(ml_fr);
	        if(FailOps.MλIsFail(ml_m45)) {
	            ml_r.c.Rollback();
	            goto ML_L2;
	        }
	        ml_r.c.Sync(); // sync save point cursor
	        ml_r.c.Commit(); // save point cursor succeed
	        mlSelf1941 = ml_m45;
	    // The closing parenthesis and the AS clause must both match for success; otherwise control
	    // continues to ML_L2.
	    ML_L1:
	        if(ml_r.c.MoveNext()) {
	            if(ml_r.c.Value is not null && ml_r.c.Value.MλMatch<RObjectType>(Tools._RPAR, this, default)) {
	                this.MλMatched(ml_r.c.Value);
	                ml_m47 = ml_r.c.Value;
	                ml_r.c.Save(); // checkpoint cursor state
	                ml_fr = ml_r.c.CreateFragment();
	                ml_m48 = this.AsClause(ref ml_fr);
	                if(FailOps.MλIsFail(ml_m48)) {
	                    ml_r.c.Rollback();
	                } else {
	                    ml_r.c.Sync(); // sync save point cursor
	                    ml_r.c.Commit(); // save point cursor succeed
	                    ml_m49 = ml_m48;
	                    goto ML_L4;
	                }
	            } // if parent
	            else
	                this.MλFailed(ml_r.c.Value);
	        } // end if
	    // The first arrival drops the using values and retries from ML_L1. A second arrival means
	    // the phrase failed even without them.
	    ML_L2: 
	        if((ml_mask & 0b0001) is 0) {
	            ml_mask |= 0b0001;
	            ml_r.c.Restore(); // restore cursor state
	            mlSelf1941 = ml_rollback1941;
	            goto ML_L1;
	        }
	        ml_r.c.Rollback();
	    ML_L3: 
	        if((ml_mask & 0b0010) is 0) {
	            ml_mask |= 0b0010;
	            ml_r.c.Restore();
	            mlSelf1940 = ml_rollback;
	            goto ML_L0;
	        }
	        ml_r.c.Rollback();
	        ml_r.c.Reset(ml_start);
	        goto ML_L5;
		
		ML_L4:
			// sync parent
			ml_r.c.SyncParent();
			// The captured tokens and the optional parts, null when absent, are passed to the
			// factory in source order.
			return CreateJsonPublishTableOperator(mlSelf1940,ml_m40,ml_m41,ml_m43,mlSelf1941,ml_m47,ml_m49);
	    ML_L5:
	        return null;
	    }
	    
	    /// <summary>
	    /// Matches USING followed by one or more name-value pairs, collected into a list. With no
	    /// pairs after USING, the rule fails and resets the cursor.
	    /// </summary>
	    protected TdJsonKeysUsingClause JsonKeysUsingClause(in Fragment<CocoParser::Token> s )
	    {
	        CursorForFragment<CocoParser::Token> ml_r = default;
	        nuint ml_mask = 0b0000;
	        int ml_start = 0;
			CocoParser::Token ml_m31 = null;
			TdNameValuePair ml_m33 = null;
			IList<TdNameValuePair> ml_list_m33 = null;
			int ml_i_m33 = 0; // current repeat count
	        Fragment<CocoParser::Token> ml_fr;
	        if(s.MλAlloc(ref ml_r)) {
	        ml_start = ml_r.c.RootIndex;
        	if(ml_r.c.MoveNext()) {
	        	if(ml_r.c.Value is not null && ml_r.c.Value.MλMatch<RObjectType>(Tools._USING, this, default)) {
		            this.MλMatched(ml_r.c.Value);
		            ml_m31 = ml_r.c.Value;
		            ml_mask &= ~(nuint)0b0001; // reset First
		            // The list is still null here, so the count starts at 0.
		            ml_i_m33 = ml_list_m33 is null ? 0 : ml_list_m33.Count;
		            // The loop has no other exit: it stops at the first NameValuePair failure,
		            // which is rolled back so the tokens it tried are not consumed.
		            while(true) {
		                ml_r.c.Save(); // checkpoint cursor state
		                ml_fr = ml_r.c.CreateFragment();
		                ml_m33 = this.NameValuePair(ml_fr);
		                if(FailOps.MλIsFail(ml_m33)) {
		                    ml_r.c.Rollback();
		                    break;
		                }
		                ml_r.c.Sync(); // sync save point cursor
		                ml_r.c.Commit(); // save point cursor succeed
		                // Appends the pair through a ref to the list, so ml_list_m33 is non-null
		                // after the first success.
		                RuntimeOps.AddBinding<TdNameValuePair, TdNameValuePair>(ref ml_list_m33, ml_m33);
		                // Marks that at least one pair matched; with pairs "a" and "b" the bit is
		                // set and ml_i_m33 ends at 2 when the third attempt fails.
		                ml_mask |= 0b0001;
		                ml_i_m33 = ml_list_m33 is null ? 0 : ml_list_m33.Count;
		            }
		        	// Zero pairs leave the bit clear, so a lone USING falls through to the reset
		        	// below.
		        	if((ml_mask & 0b0001) is not 0) {
		        		RuntimeOps.SetLength<TdNameValuePair>(ml_list_m33, ml_i_m33);
		        		goto ML_L0;
		            }
		        } // if parent
		        else
		            this.MλFailed(ml_r.c.Value);
	        } // end if
	        }
	        // Any failure, including USING with no pairs, returns the cursor to ml_start before
	        // returning null.
	        ml_r.c.Reset(ml_start);
	        goto ML_L1;
		
		ML_L0:
			// sync parent
			ml_r.c.SyncParent();
			// The USING token and the collected list are passed to the factory.
			return CreateJsonKeysUsingClause(ml_m31,ml_list_m33);
	    ML_L1:
	        return null;
	    }
	}
}
