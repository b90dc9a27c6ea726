/*
 * Parses Spark SQL widget statements (CREATE WIDGET TEXT and REMOVE WIDGET) and SHOW FUNCTIONS and
 * SHOW tables-or-views statements, one rule method per construct. Each rule allocates a cursor
 * over the token fragment it is given and records the entry root index. It then tests tokens with
 * MoveNext and MλMatch, and calls smaller rules on a child fragment after Save. A sub-rule's
 * result is accepted with Sync and Commit or undone with Rollback. A rule either finishes with
 * SyncParent and a Create or To factory call, or resets to its entry index and returns an empty
 * result. Optional parts use a tried bitmask so a rule retries once without the part that failed.
 */
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Parser;
using Miberia.Hv.Sql.Ast;
using Miberia.Spark.Sql.Ast;

#pragma warning disable 219, 162

namespace Miberia.Spark.Sql.Parser {
    
    public partial class SparkParser: HvParser {
        
        /// <summary>
        /// Matches CREATE, WIDGET and TEXT as three consecutive tokens, then a Name and a
        /// DefaultClause, all required. Any miss falls through to the reset at the end and returns
        /// null. On success the five captured parts go to the CreateWidget factory overload.
        /// </summary>
        protected SparkCreateWidget CreateWidget(in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int mark=0;
            Token createToken = null;
            Token widgetToken = null;
            Token textToken = null;
            SqlName nameResult = null;
            SqlName name = null;
            SqlDefaultClause defaultResult = null;
            SqlDefaultClause defaultClause = null;
            // If MλAlloc fails, nothing is tested and control goes straight to the reset.
            if(s.MλAlloc(ref cursor)) {
                // Entry position. Every failure path rewinds here with Reset so a caller can try
                // another rule from the same token.
                mark=cursor.c.RootIndex;
                if(cursor.c.MoveNext()) {
                    // A null current token counts as a mismatch, the same as a wrong keyword.
                    if(!(((cursor.c.Value!=null?cursor.c.Value.MλMatch<RObjectType>(Tokens._CREATE, this, default(RObjectType)):false))))
                        MλFailed(cursor.c.Value);
                    else {
                        MλMatched(cursor.c.Value);
                        createToken = cursor.c.Value;
                        if(cursor.c.MoveNext()) {
                            if(!(((cursor.c.Value!=null?cursor.c.Value.MλMatch<RObjectType>(Tokens._WIDGET, this, default(RObjectType)):false))))
                                MλFailed(cursor.c.Value);
                            else {
                                MλMatched(cursor.c.Value);
                                widgetToken = cursor.c.Value;
                                if(cursor.c.MoveNext()) {
                                    if(!(((cursor.c.Value!=null?cursor.c.Value.MλMatch<RObjectType>(Tokens._TEXT, this, default(RObjectType)):false))))
                                        MλFailed(cursor.c.Value);
                                    else {
                                        MλMatched(cursor.c.Value);
                                        textToken = cursor.c.Value;
                                        // Save marks the position before the sub-rule so Rollback
                                        // can undo whatever Name consumed if it fails.
                                        cursor.c.Save();
                                        SparkParser nameParser=this;
                                        // The sub-rule parses from a child fragment taken at the
                                        // current cursor position.
                                        Fragment<Token> nameFragment=cursor.c.CreateFragment();
                                        nameResult=nameParser.Name(in nameFragment);
                                        if(nameResult.MλIsFail()) {
                                            cursor.c.Rollback();
                                        } else {
                                            // Sync advances this cursor past the tokens the
                                            // sub-rule consumed, and Commit accepts the save
                                            // point.
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            name = nameResult;
                                            cursor.c.Save();
                                            SparkParser defaultParser=this;
                                            Fragment<Token> defaultFragment=cursor.c.CreateFragment();
                                            defaultResult=defaultParser.DefaultClause(in defaultFragment);
                                            if(defaultResult.MλIsFail()) {
                                                cursor.c.Rollback();
                                            } else {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                defaultClause = defaultResult;
                                                // Every part matched, so control jumps to the
                                                // success exit.
                                                goto L0;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached by every mismatch path: rewind to the entry index and report failure with
            // null.
            cursor.c.Reset(mark);
            goto L1;
        // Success exit. SyncParent passes the consumed position back to the caller's fragment
        // before the node is built, so the caller advances only after the whole statement matched.
        L0:
            cursor.c.SyncParent();
            return CreateWidget(createToken, widgetToken, textToken, name, defaultClause);
        L1:
            
            return null;
        }
        
        /// <summary>
        /// Same shape as CreateWidget: REMOVE and WIDGET as consecutive tokens, then a required
        /// Name, with no default clause.
        /// </summary>
        protected SparkRemoveWidget RemoveWidget(in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int mark=0;
            Token removeToken = null;
            Token widgetToken = null;
            SqlName nameResult = null;
            SqlName name = null;
            if(s.MλAlloc(ref cursor)) {
                mark=cursor.c.RootIndex;
                if(cursor.c.MoveNext()) {
                    if(!(((cursor.c.Value!=null?cursor.c.Value.MλMatch<RObjectType>(Tokens._REMOVE, this, default(RObjectType)):false))))
                        MλFailed(cursor.c.Value);
                    else {
                        MλMatched(cursor.c.Value);
                        removeToken = cursor.c.Value;
                        if(cursor.c.MoveNext()) {
                            if(!(((cursor.c.Value!=null?cursor.c.Value.MλMatch<RObjectType>(Tokens._WIDGET, this, default(RObjectType)):false))))
                                MλFailed(cursor.c.Value);
                            else {
                                MλMatched(cursor.c.Value);
                                widgetToken = cursor.c.Value;
                                // Save before Name so a failed name parse can be rolled back
                                // before the rule resets.
                                cursor.c.Save();
                                SparkParser nameParser=this;
                                Fragment<Token> nameFragment=cursor.c.CreateFragment();
                                nameResult=nameParser.Name(in nameFragment);
                                if(nameResult.MλIsFail()) {
                                    cursor.c.Rollback();
                                } else {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    name = nameResult;
                                    // All three parts matched.
                                    goto L0;
                                }
                            }
                        }
                    }
                }
            }
            // Any missing part ends here with the entry position restored and null returned.
            cursor.c.Reset(mark);
            goto L1;
        L0:
            cursor.c.SyncParent();
            return CreateRemoveWidget(removeToken, widgetToken, name);
        L1:
            
            return null;
        }
        
        /// <summary>
        /// Ordered choice over a single token: USER, then SYSTEM, then ALL. Bits 0 and 1 of tried
        /// record that SYSTEM and ALL have been attempted, so each alternative runs at most once.
        /// Example: for SYSTEM, the USER test fails, L1 sets bit 0 and matches SYSTEM, and L0
        /// captures that token for ToFunctionKindKeyword. If none match, Rollback and Reset return
        /// null.
        /// </summary>
        protected virtual SparkFunctionKindKeyword FunctionKindKeyword(in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint tried=0u;
            int mark=0;
            Token keyword= null;
            if(!s.MλAlloc(ref cursor)) goto L3;
            mark=cursor.c.RootIndex;
            // With no token left, the rule resets and fails without testing any keyword.
            if(!cursor.c.MoveNext()) goto L2;
            cursor.c.Save();
            // Clear both alternative bits before the first test.
            tried&=~(1u<<1);tried&=~(1u<<0);
            if(!(((cursor.c.Value!=null?cursor.c.Value.MλMatch<RObjectType>(Tokens._USER, this, default(RObjectType)):false)))) {
                MλFailed(cursor.c.Value);
                goto L1;
            }
            MλMatched(cursor.c.Value);
        // Shared success point for all three keywords; the current token is the one that matched.
        L0:
            keyword=cursor.c.Value;goto L4;
        // Each later alternative tests the same current token, so MoveNext is not called again
        // here.
        L1:
            if((tried&(1u<<0))==0u) {
                tried|=1u<<0;
                if(((cursor.c.Value!=null?cursor.c.Value.MλMatch<RObjectType>(Tokens._SYSTEM, this, default(RObjectType)):false))) {
                    MλMatched(cursor.c.Value);
                    goto L0;
                }
                MλFailed(cursor.c.Value);
            }
            if((tried&(1u<<1))==0u) {
                tried|=1u<<1;
                if(((cursor.c.Value!=null?cursor.c.Value.MλMatch<RObjectType>(Tokens._ALL, this, default(RObjectType)):false))) {
                    MλMatched(cursor.c.Value);
                    goto L0;
                }
                MλFailed(cursor.c.Value);
            }
            // All three keywords failed on this token.
            cursor.c.Rollback();
        L2:
            cursor.c.Reset(mark);goto L5;
        L3:
            cursor.c.Restore();
            goto L1;
        L4:
            cursor.c.SyncParent();
            return ToFunctionKindKeyword(keyword);
        L5:
            
            return null;
        }
        
        /// <summary>
        /// Same ordered choice over one token with two alternatives, FROM_ then IN, using bit 0 of
        /// tried for the IN attempt. The matched token goes to ToFromOrInKeyword.
        /// </summary>
        protected virtual SparkFromOrInKeyword FromOrInKeyword(in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint tried=0u;
            int mark=0;
            Token keyword= null;
            if(!s.MλAlloc(ref cursor)) goto L3;
            mark=cursor.c.RootIndex;
            if(!cursor.c.MoveNext()) goto L2;
            cursor.c.Save();
            tried&=~(1u<<0);
            if(!(((cursor.c.Value!=null?cursor.c.Value.MλMatch<RObjectType>(Tokens._FROM_, this, default(RObjectType)):false)))) {
                MλFailed(cursor.c.Value);
                goto L1;
            }
            MλMatched(cursor.c.Value);
        L0:
            keyword=cursor.c.Value;goto L4;
        L1:
            if((tried&(1u<<0))==0u) {
                tried|=1u<<0;
                if(((cursor.c.Value!=null?cursor.c.Value.MλMatch<RObjectType>(Tokens._IN, this, default(RObjectType)):false))) {
                    MλMatched(cursor.c.Value);
                    goto L0;
                }
                MλFailed(cursor.c.Value);
            }
            cursor.c.Rollback();
        L2:
            cursor.c.Reset(mark);goto L5;
        L3:
            cursor.c.Restore();
            goto L1;
        L4:
            cursor.c.SyncParent();
            return ToFromOrInKeyword(keyword);
        L5:
            
            return null;
        }
        
        /// <summary>
        /// Sequence of FromOrInKeyword and a Name, both required. For example, IN db yields the
        /// keyword node and the name db for CreateFromInSchema.
        /// </summary>
        protected SparkFromInSchema FromInSchema(in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int mark=0;
            SparkFromOrInKeyword keywordResult = null;
            SparkFromOrInKeyword keyword = null;
            SqlName nameResult = null;
            SqlName name = null;
            if(s.MλAlloc(ref cursor)) {
                mark=cursor.c.RootIndex;
                cursor.c.Save();
                SparkParser keywordParser=this;
                Fragment<Token> keywordFragment=cursor.c.CreateFragment();
                keywordResult=keywordParser.FromOrInKeyword(in keywordFragment);
                // With no FROM or IN, the rule fails before any name is tried.
                if(keywordResult.MλIsFail()) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    keyword = keywordResult;
                    cursor.c.Save();
                    SparkParser nameParser=this;
                    Fragment<Token> nameFragment=cursor.c.CreateFragment();
                    nameResult=nameParser.Name(in nameFragment);
                    if(nameResult.MλIsFail()) {
                        cursor.c.Rollback();
                    } else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        name = nameResult;
                        goto L0;
                    }
                }
            }
            cursor.c.Reset(mark);
            goto L1;
        L0:
            cursor.c.SyncParent();
            return CreateFromInSchema(keyword, name);
        L1:
            
            return null;
        }
        
        /// <summary>
        /// Ordered choice that fills one side of a Choice: a literal first, then a name. The
        /// literal branch accepts only results whose runtime type is SqlLiteralExpr, so a
        /// LiteralExpression result of another SqlExpr type counts as a miss and the name branch
        /// runs. If both fail, the default Choice is returned.
        /// </summary>
        protected virtual Choice<SqlName, SqlLiteralExpr> NameOrLiteralExpr(in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int mark=0;
            SqlExpr literalResult = null;
            SqlLiteralExpr literal = null;
            SqlLiteralExpr literalCandidate;
            Fragment<Token> fragment;
            if(s.MλAlloc(ref cursor)) {
                mark=cursor.c.RootIndex;
                cursor.c.Save();
                SparkParser literalParser=this;
                fragment=cursor.c.CreateFragment();
                literalResult=literalParser.LiteralExpression(in fragment);
                if(literalResult.MλIsFail()) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    literalCandidate=literalResult as SqlLiteralExpr;
                    // A parse that succeeds but is not a SqlLiteralExpr still falls through to the
                    // reset below, which undoes its consumed tokens.
                    if(literalCandidate is object) {
                        literal = literalCandidate;
                        goto L0;
                    }
                }
            }
            // Rewind to the entry index before the second alternative.
            cursor.c.Reset(mark);
            goto L1;
        L0:
            cursor.c.SyncParent();
            // Returning the literal goes through Choice's implicit conversion into its literal
            // side.
            return literal;
        L1:
            
            SqlName nameResult = null;
            SqlName name = null;
            // A fresh allocation from the same input fragment restarts the cursor for the name
            // alternative.
            if(s.MλAlloc(ref cursor)) {
                mark=cursor.c.RootIndex;
                cursor.c.Save();
                SparkParser nameParser=this;
                fragment=cursor.c.CreateFragment();
                nameResult=nameParser.Name(in fragment);
                if(nameResult.MλIsFail()) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    name = nameResult;
                    goto L2;
                }
            }
            cursor.c.Reset(mark);
            goto L3;
        L2:
            cursor.c.SyncParent();
            // The name is converted into the name side of the Choice.
            return name;
        L3:
            
            return default(Choice<SqlName, SqlLiteralExpr>);
        }
        
        /// <summary>
        /// Parses an optional LIKE keyword followed by a required name or literal, with bit 0 of
        /// tried marking that the no-LIKE path has been taken. Example: for LIKE abc the keyword is
        /// kept and NameOrLiteralExpr parses abc. For abc alone the LIKE test fails, L1 restores
        /// the saved position and parses abc with likeToken null.
        /// </summary>
        protected SparkLikeSqlNameOrRegex LikeSqlNameOrRegex(in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint tried=0u;
            int mark=0;
            Token likeToken= null;
            Choice<SqlName, SqlLiteralExpr> choiceResult = default(Choice<SqlName, SqlLiteralExpr>);
            Choice<SqlName, SqlLiteralExpr> choice = default(Choice<SqlName, SqlLiteralExpr>);
            // Value restored when retrying without LIKE, which is null here.
            Token savedLikeToken=likeToken;
            if(!s.MλAlloc(ref cursor)) goto L1;
            mark=cursor.c.RootIndex;
            cursor.c.Save();
            // With no token left, bit 0 is set at once, so the later failure is not retried as a
            // missing LIKE.
            if(!cursor.c.MoveNext()) tried|= ( 1u<<0 );
            else {
                tried&=~(1u<<0);
                savedLikeToken = likeToken;
                if(!(((cursor.c.Value!=null?cursor.c.Value.MλMatch<RObjectType>(Tokens._LIKE, this, default(RObjectType)):false)))) {
                    MλFailed(cursor.c.Value);
                    goto L1;
                }
                else {
                    MλMatched(cursor.c.Value);
                    likeToken = cursor.c.Value;
                }
            }
        L0:
            cursor.c.Save();
            SparkParser parser=this;
            Fragment<Token> fragment=cursor.c.CreateFragment();
            choiceResult=parser.NameOrLiteralExpr(in fragment);
            if(choiceResult.MλIsFail()) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                choice = choiceResult;
                // A non-failing Choice still needs one side set; otherwise control falls into L1
                // like a failure.
                if(choice.Value1 is object || choice.Value2 is object) goto L2;
            }
        // The first failure, whether of LIKE itself or of the name after a matched LIKE, retries
        // once from the saved position without a LIKE token. A second failure ends the rule.
        L1:
            if((tried&(1u<<0))==0u) {
                cursor.c.Restore();
                tried|=1u<<0;
                likeToken = savedLikeToken;goto L0;
            }
            cursor.c.Rollback();
            cursor.c.Reset(mark);
            goto L3;
        L2:
            cursor.c.SyncParent();
            return CreateLikeSqlNameOrRegex(likeToken, choice);
        L3:
            
            return null;
        }
        
        /// <summary>
        /// Parses SHOW, an optional function kind, the required FUNCTIONS keyword, an optional FROM
        /// or IN schema and an optional like clause. Bits 2, 1 and 0 of tried belong to the kind,
        /// schema and like parts. When one fails, its handler sets the bit, restores the saved
        /// position, nulls the value and continues. Example: for SHOW FUNCTIONS LIKE x, the kind
        /// fails on FUNCTIONS and L4 skips it, then FUNCTIONS matches, the schema fails on LIKE and
        /// L3 skips it, and L1 parses the like clause.
        /// </summary>
        protected SparkShowFunctions ShowFunctions(in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint tried=0u;
            int mark=0;
            Token showToken= null;
            SparkFunctionKindKeyword kindResult = null;
            SparkFunctionKindKeyword kind = null;
            Token functionsToken= null;
            SparkFromInSchema schemaResult = null;
            SparkFromInSchema schema = null;
            SparkLikeSqlNameOrRegex likeResult = null;
            SparkLikeSqlNameOrRegex like = null;
            SparkLikeSqlNameOrRegex savedLike=like;
            SparkFromInSchema savedSchema=schema;
            SparkFunctionKindKeyword savedKind=kind;
            if(!s.MλAlloc(ref cursor)) goto L2;
            mark=cursor.c.RootIndex;
            if(!cursor.c.MoveNext()) goto L5;
            if(!(((cursor.c.Value!=null?cursor.c.Value.MλMatch<RObjectType>(Tokens._SHOW, this, default(RObjectType)):false)))) {
                MλFailed(cursor.c.Value);
                goto L5;
            }
            MλMatched(cursor.c.Value);
            showToken=cursor.c.Value;
            // The first Save is the point Restore returns to when the kind is skipped; the second
            // pairs with the Rollback or Commit around the sub-rule call.
            cursor.c.Save();
            tried&=~(1u<<2);
            savedKind = kind;
            cursor.c.Save();
            SparkParser kindParser=this;
            Fragment<Token> kindFragment=cursor.c.CreateFragment();
            kindResult=kindParser.FunctionKindKeyword(in kindFragment);
            if(kindResult.MλIsFail()) {
                cursor.c.Rollback();
                goto L4;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            kind = kindResult;
        // Also the resume point after the kind is skipped, so FUNCTIONS is then tested at the
        // token right after SHOW.
        L0:
            if(!cursor.c.MoveNext()) goto L4;
            if(!(((cursor.c.Value!=null?cursor.c.Value.MλMatch<RObjectType>(Tokens._FUNCTIONS, this, default(RObjectType)):false)))) {
                MλFailed(cursor.c.Value);
                // If FUNCTIONS is missing after a matched kind, L4 retries once without the kind;
                // a second miss fails the whole rule.
                goto L4;
            }
            MλMatched(cursor.c.Value);
            functionsToken=cursor.c.Value;
            cursor.c.Save();
            tried&=~(1u<<1);
            savedSchema = schema;
            cursor.c.Save();
            Fragment<Token> schemaFragment=cursor.c.CreateFragment();
            schemaResult=FromInSchema(in schemaFragment);
            if(schemaResult.MλIsFail()) {
                cursor.c.Rollback();
                goto L3;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            schema = schemaResult;
        // Resume point after the schema is skipped.
        L1:
            cursor.c.Save();
            tried&=~(1u<<0);
            savedLike = like;
            cursor.c.Save();
            Fragment<Token> likeFragment=cursor.c.CreateFragment();
            likeResult=LikeSqlNameOrRegex(in likeFragment);
            // A failed like clause never fails the statement, because control reaches L2, which
            // drops it.
            if(likeResult.MλIsFail()) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                like = likeResult;
                goto L6;
            }
        // Dropping the optional like clause leads straight to the success exit.
        L2:
            if((tried&(1u<<0))==0u) {
                tried|=1u<<0;
                cursor.c.Restore();
                like = savedLike;goto L6;
            }
            cursor.c.Rollback();
        // Skip the schema and try the like clause from the restored position.
        L3:
            if((tried&(1u<<1))==0u) {
                tried|=1u<<1;
                cursor.c.Restore();
                schema = savedSchema;goto L1;
            }
            cursor.c.Rollback();
        // Skip the kind and retry FUNCTIONS. When bit 2 is already set, the rule rolls back and
        // fails instead.
        L4:
            if((tried&(1u<<2))==0u) {
                tried|=1u<<2;
                cursor.c.Restore();
                kind = savedKind;goto L0;
            }
            cursor.c.Rollback();
        // Failure exit: rewind to the entry index and return null.
        L5:
            cursor.c.Reset(mark);goto L7;
        L6:
            cursor.c.SyncParent();
            // Optional parts that were skipped are passed as null.
            return CreateShowFunctions(showToken, kind, functionsToken, schema, like);
        L7:
            
            return null;
        }
        
        /// <summary>
        /// Parses SHOW, a required TablesViewsKeyword, then an optional FROM or IN schema and an
        /// optional like clause, using bits 1 and 0 of tried as ShowFunctions does. No required
        /// token follows the optional parts, so once the keyword matches the rule succeeds even
        /// when both optional parts are absent.
        /// </summary>
        protected SparkShowTablesViews ShowTablesViews(in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint tried=0u;
            int mark=0;
            Token showToken= null;
            SparkTablesViewsKeyword keywordResult = null;
            SparkTablesViewsKeyword keyword = null;
            SparkFromInSchema schemaResult = null;
            SparkFromInSchema schema = null;
            SparkLikeSqlNameOrRegex likeResult = null;
            SparkLikeSqlNameOrRegex like = null;
            SparkLikeSqlNameOrRegex savedLike=like;
            SparkFromInSchema savedSchema=schema;
            if(!s.MλAlloc(ref cursor)) goto L1;
            mark=cursor.c.RootIndex;
            if(!cursor.c.MoveNext()) goto L3;
            if(!(((cursor.c.Value!=null?cursor.c.Value.MλMatch<RObjectType>(Tokens._SHOW, this, default(RObjectType)):false)))) {
                MλFailed(cursor.c.Value);
                goto L3;
            }
            MλMatched(cursor.c.Value);
            showToken=cursor.c.Value;
            cursor.c.Save();
            SparkParser keywordParser=this;
            Fragment<Token> fragment=cursor.c.CreateFragment();
            // The tables-or-views keyword is required; if it fails, control goes straight to the
            // reset.
            keywordResult=keywordParser.TablesViewsKeyword(in fragment);
            if(keywordResult.MλIsFail()) {
                cursor.c.Rollback();
                goto L3;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            keyword = keywordResult;
            cursor.c.Save();
            tried&=~(1u<<1);
            savedSchema = schema;
            cursor.c.Save();
            fragment=cursor.c.CreateFragment();
            schemaResult=FromInSchema(in fragment);
            // A failed schema sends control to L2, which skips it and resumes at the like clause.
            if(schemaResult.MλIsFail()) {
                cursor.c.Rollback();
                goto L2;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            schema = schemaResult;
        // Resume point after the schema is skipped.
        L0:
            cursor.c.Save();
            tried&=~(1u<<0);
            savedLike = like;
            cursor.c.Save();
            fragment=cursor.c.CreateFragment();
            likeResult=LikeSqlNameOrRegex(in fragment);
            if(likeResult.MλIsFail()) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                like = likeResult;
                goto L4;
            }
        // The like clause failed or was absent; drop it and succeed with like null.
        L1:
            if((tried&(1u<<0))==0u) {
                tried|=1u<<0;
                cursor.c.Restore();
                like = savedLike;goto L4;
            }
            cursor.c.Rollback();
        // Skip the schema and try the like clause from the position saved after the keyword.
        L2:
            if((tried&(1u<<1))==0u) {
                tried|=1u<<1;
                cursor.c.Restore();
                schema = savedSchema;goto L0;
            }
            cursor.c.Rollback();
        // Failure exit, reached only when SHOW or the keyword did not match.
        L3:
            cursor.c.Reset(mark);goto L5;
        L4:
            cursor.c.SyncParent();
            // Schema and like are null when they were skipped.
            return CreateShowTablesViews(showToken, keyword, schema, like);
        L5:
            
            return null;
        }
    }
}
