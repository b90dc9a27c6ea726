/*
 * Parses DDL pieces of a SQL dialect by recursive descent over token fragments, extending the base
 * SqlParser: identity START WITH options, column ENCRYPT clauses with their salt settings,
 * repeated inline column constraints, REF column constraints and a UNIQUE set quantifier. Each
 * rule allocates a cursor on the fragment it is given, matches keyword tokens one by one and
 * passes child fragments to sibling rules. So ColumnEncrypt calls EncryptSpec, which calls
 * SaltNoSalt, and IdentityStartWithOption calls IdentityLimitValue. A rule that succeeds calls
 * SyncParent so the caller's cursor moves past what it consumed, then builds its node through a
 * Create factory. A rule that fails resets its cursor to the root index it recorded and returns
 * null, except SetQuantifier, which passes the same fragment to the base rule. Optional parts are
 * tried under Save checkpoints and a bail bitmask, where a set bit marks an optional part whose
 * "leave it out" alternative has already been taken.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Matches START WITH, then an optional start value and an optional LIMIT VALUE, but
        /// succeeds only if at least one of the two was found. The 2u bit of bail guards the start
        /// value and the 1u bit the limit value. A failure jumps back to the latest part not yet
        /// skipped, restores the cursor and retries with that part left out. Example: for START
        /// WITH LIMIT VALUE the start value fails, 2u is set, and the limit value then parses from
        /// the restored position, giving a node with a null start value.
        /// </summary>
        protected virtual OraIdentityStartWithOption IdentityStartWithOption(in Fragment<Token> s)
        {
            var bail=UInt32.MinValue;
            var rootIndex = 0;
            var topIndex = 0;
            Slice<Token> anySlice;
            Token _START = null;
            Token _WITH = null;
            SqlSequenceGeneratorStartValue start_value = null;
            SqlSequenceGeneratorStartValue _start_value__ = null;
            OraIdentityLimitValue _limit_value = null;
            OraIdentityLimitValue _limit_value__ = null;
            // Snapshots of the captured values, put back when the matching part is skipped so a
            // failed attempt leaves no partial result behind.
            var tmp_0 =_limit_value__;
            var _tmpStart_value_89=_start_value__;
            CursorForFragment<Token> c;
            if(!s.MλAlloc(out c)){
                goto __TryCombinators_23;
            }
            rootIndex=c.c.RootIndex;
            if(!c.c.MoveNext()){
                goto __chain_spinoff;
            }
            // A null current token (the ?. case) counts as a mismatch, the same as a wrong
            // keyword.
            if(!(c.c.Value?.MλMatch(Tokens._START, this, default(RObjectType))??false)){MλFailed(c.c.Value);
                goto __chain_spinoff;
            }
            MλMatched(c.c.Value);
            _START=c.c.Value;
            if(!c.c.MoveNext()){
                goto __chain_spinoff;
            }
            if(!(c.c.Value?.MλMatch(Tokens._WITH, this, default(RObjectType))??false)){MλFailed(c.c.Value);
                goto __chain_spinoff;
            }
            MλMatched(c.c.Value);
            _WITH=c.c.Value;
            // Checkpoint used by the skip path: after a failed start value, Restore returns the
            // cursor here before the limit value is tried.
            c.c.Save();
            bail&= ~2u;
            _tmpStart_value_89=_start_value__;
            c.c.Save();
            {
                // The child rule sees only a fragment starting at the cursor. Sync carries the
                // child's progress back into this cursor, and Commit settles the checkpoint taken
                // before the call, whereas a failure rolls back to it.
                var s_=c.c.CreateFragment();
                start_value=SequenceGeneratorStartValue(s_);
                if (start_value.MλIsFail()){
                    c.c.Rollback();
                    goto __TryCombinators_5;
                }
                c.c.Sync();
                c.c.Commit();
                _start_value__=start_value;
            }
            // Re-entered when the start value is skipped. topIndex marks where the trailing
            // optional part begins and feeds CreateSlice below, and clearing 1u on every entry
            // lets the limit value be skipped again on this new path.
            inner_chain_special:
            topIndex=c.c.RootIndex+1;
            c.c.Save();
            bail&= ~1u;
            tmp_0=_limit_value__;
            c.c.Save();
            {
                var s_=c.c.CreateFragment();
                _limit_value=IdentityLimitValue(s_);
                if (_limit_value.MλIsFail()){
                    c.c.Rollback();
                    goto __TryCombinators_23;
                }
                c.c.Sync();
                c.c.Commit();
                _limit_value__=_limit_value;
            }
            inner_chain_end:
            c.c.CreateSlice(topIndex,out anySlice);
            // Both optional parts may be skipped one at a time, but START WITH alone is not
            // accepted. With both values null, control falls into the fallback chain, which ends
            // in null once every bit is set.
            if(_start_value__!=null||_limit_value__!=null){
                goto __chain_success;
            }
            // A clear 1u bit means the limit value has not yet been tried as absent: mark it,
            // rewind to the checkpoint and re-check the result with the snapshot value.
            __TryCombinators_23:
            if((bail & 1u)==0u){
                bail|= 1u;
                c.c.Restore();
                _limit_value__=tmp_0;
                goto inner_chain_end;
            }
            c.c.Rollback();
            // Reached directly when the start value fails, and after the limit fallbacks run out.
            // Skipping the start value loops back, so the limit value is parsed again from the
            // restored position. For bare START WITH both paths fail and the method returns null.
            __TryCombinators_5:
            if((bail & 2u)==0u){
                bail|= 2u;
                c.c.Restore();
                _start_value__=_tmpStart_value_89;
                goto inner_chain_special;
            }
            c.c.Rollback();
            // Returns the cursor to where this rule began, so a caller trying another rule starts
            // from the same token.
            __chain_spinoff:
            c.c.Reset(rootIndex);
            goto __spinoff_88;
            __chain_success:
            {
                c.c.SyncParent();
                return CreateIdentityStartWithOption(_START,_WITH,_start_value__,_limit_value__);
            }
            __spinoff_88:
            return null;
        }
        /// <summary>
        /// Matches the two keywords LIMIT VALUE in order. A missing token or any other keyword
        /// resets the cursor and returns null.
        /// </summary>
        protected virtual OraIdentityLimitValue IdentityLimitValue(in Fragment<Token> s)
        {
            Token _LIMIT = null;
            Token _VALUE = null;
            var rootIndex = 0;
            CursorForFragment<Token> c;
            if(s.MλAlloc(out c)){
                rootIndex=c.c.RootIndex;
                if(c.c.MoveNext()){
                    if(!(c.c.Value?.MλMatch(Tokens._LIMIT, this, default(RObjectType))??false)){MλFailed(c.c.Value);
                    } else {
                        MλMatched(c.c.Value);
                        _LIMIT=c.c.Value;
                        if(c.c.MoveNext()){
                            if(!(c.c.Value?.MλMatch(Tokens._VALUE, this, default(RObjectType))??false)){MλFailed(c.c.Value);
                            } else {
                                MλMatched(c.c.Value);
                                _VALUE=c.c.Value;
                                goto inner_chain_end;
                            }
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            goto __spinoff_91;
            inner_chain_end:
            {
                c.c.SyncParent();
                return CreateIdentityLimitValue(_LIMIT,_VALUE);
            }
            __spinoff_91:
            return null;
        }
        /// <summary>
        /// Tries the single keyword UNIQUE first and builds a unique quantifier from it. Anything
        /// else is left to the base rule.
        /// </summary>
        protected override SqlSetQuantifier SetQuantifier(in Fragment<Token> s)
        {
            Token _UNIQUE = null;
            var rootIndex = 0;
            CursorForFragment<Token> c;
            if(s.MλAlloc(out c)){
                rootIndex=c.c.RootIndex;
                if(c.c.MoveNext()){
                    if(!(c.c.Value?.MλMatch(Tokens._UNIQUE, this, default(RObjectType))??false)){MλFailed(c.c.Value);
                    } else {
                        MλMatched(c.c.Value);
                        _UNIQUE=c.c.Value;
                        goto inner_chain_end;
                    }
                }
            }
            // The reset is needed before delegating: the base rule reads the same fragment and
            // must start at the token this attempt consumed or rejected.
            c.c.Reset(rootIndex);
            goto __spinoff_174;
            inner_chain_end:
            {
                c.c.SyncParent();
                return CreateSetQuantifierUnique(_UNIQUE);
            }
            __spinoff_174:
            
            return base.SetQuantifier(in s);
        }
        /// <summary>
        /// Requires ENCRYPT followed by an encryption spec. If EncryptSpec fails, the ENCRYPT
        /// keyword alone is not accepted and the cursor is reset.
        /// </summary>
        protected virtual OraColumnEncrypt ColumnEncrypt(in Fragment<Token> s)
        {
            Token _ENCRYPT = null;
            OraEncryptionSpec encryptSpec = null;
            OraEncryptionSpec encryptSpec_ = null;
            var rootIndex = 0;
            CursorForFragment<Token> c;
            if(s.MλAlloc(out c)){
                rootIndex=c.c.RootIndex;
                if(c.c.MoveNext()){
                    if(!(c.c.Value?.MλMatch(Tokens._ENCRYPT, this, default(RObjectType))??false)){MλFailed(c.c.Value);
                    } else {
                        MλMatched(c.c.Value);
                        _ENCRYPT=c.c.Value;
                        c.c.Save();
                        {
                            var s_=c.c.CreateFragment();
                            encryptSpec=EncryptSpec(s_);
                            // On failure Rollback returns to the checkpoint taken just before the
                            // spec, so tokens read by EncryptSpec do not stay consumed.
                            if (encryptSpec.MλIsFail()){
                                c.c.Rollback();
                            } else {
                                c.c.Sync();
                                c.c.Commit();
                                encryptSpec_=encryptSpec;
                                goto inner_chain_end;
                            }
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            goto __spinoff_158;
            inner_chain_end:
            {
                c.c.SyncParent();
                return CreateColumnEncrypt(_ENCRYPT,encryptSpec_);
            }
            __spinoff_158:
            return null;
        }
        /// <summary>
        /// Parses up to four optional parts in order: USING with an algorithm string, an
        /// identified-by-password clause, a bare string constant and a salt setting. The result is
        /// accepted when any of the five captured values is non-null, so an empty spec fails. Bail
        /// bits 8u, 4u, 2u and 1u guard the four parts in that order. A failing part falls back to
        /// the nearest part whose skip has not been tried, and re-entering a part clears the bit of
        /// that part.
        /// </summary>
        protected virtual OraEncryptionSpec EncryptSpec(in Fragment<Token> s)
        {
            var bail=UInt32.MinValue;
            var rootIndex = 0;
            var topIndex = 0;
            Slice<Token> anySlice;
            Token _USING = null;
            Token encryptAlgorithm = null;
            OraIdentifiedByPasswordClause _spec = null;
            OraIdentifiedByPasswordClause _spec__ = null;
            Token _stringcon = null;
            OraSaltNoSalt saltNoSalt = null;
            OraSaltNoSalt saltNoSalt_ = null;
            var tmp_0=saltNoSalt_;
            var _tmp_85=_spec__;
            var tmp_2=_stringcon;
            var _tmp_9=encryptAlgorithm;
            var _tmpUsing_My=_USING;
            CursorForFragment<Token> c;
            if(!s.MλAlloc(out c)){
                goto __TryCombinators_136;
            }
            rootIndex=c.c.RootIndex;
            // When the fragment is already exhausted, the USING group is marked skipped at once
            // and control moves to the next part without a restore, since nothing was read.
            c.c.Save();
            if(!c.c.MoveNext()){
                bail|= 8u;
                goto __chain_1;
            }
            bail&= ~8u;
            _tmp_9=encryptAlgorithm;
            _tmpUsing_My=_USING;
            // USING followed by anything but a string constant abandons the whole group. The last
            // fallback restores both USING and the algorithm token to their snapshots.
            if(!(c.c.Value?.MλMatch(Tokens._USING, this, default(RObjectType))??false)){MλFailed(c.c.Value);
                goto __chain_spinoff;
            }
            MλMatched(c.c.Value);
            _USING=c.c.Value;
            if(!c.c.MoveNext()){
                goto __chain_spinoff;
            }
            if(!(c.c.Value?.MλMatch(Tokens._STRINGCON, this, default(RObjectType))??false)){MλFailed(c.c.Value);
                goto __chain_spinoff;
            }
            MλMatched(c.c.Value);
            encryptAlgorithm=c.c.Value;
            __chain_1:
            c.c.Save();
            bail&= ~4u;
            _tmp_85=_spec__;
            c.c.Save();
            {
                var s_=c.c.CreateFragment();
                _spec=IdentifiedByPassword(s_);
                if (_spec.MλIsFail()){
                    c.c.Rollback();
                    goto __TryCombinators_87;
                }
                c.c.Sync();
                c.c.Commit();
                _spec__=_spec;
            }
            __chain_2:
            c.c.Save();
            if(!c.c.MoveNext()){
                bail|= 2u;
                goto __chain_3;
            }
            bail&= ~2u;
            tmp_2=_stringcon;
            // Example: for USING 'x' NO SALT, the password clause fails and is skipped under 4u.
            // NO is not a string constant, so 2u skips the bare string, and SaltNoSalt then parses
            // NO SALT from the restored position.
            if(!(c.c.Value?.MλMatch(Tokens._STRINGCON, this, default(RObjectType))??false)){MλFailed(c.c.Value);
                goto inner_chain_special;
            }
            MλMatched(c.c.Value);
            _stringcon=c.c.Value;
            __chain_3:
            topIndex=c.c.RootIndex+1;
            c.c.Save();
            bail&= ~1u;
            tmp_0=saltNoSalt_;
            c.c.Save();
            {
                var s_=c.c.CreateFragment();
                saltNoSalt=SaltNoSalt(s_);
                if (saltNoSalt.MλIsFail()){
                    c.c.Rollback();
                    goto __TryCombinators_136;
                }
                c.c.Sync();
                c.c.Commit();
                saltNoSalt_=saltNoSalt;
            }
            inner_chain_end:
            c.c.CreateSlice(topIndex,out anySlice);
            // Requiring at least one non-null value keeps an all-skipped spec from matching zero
            // tokens.
            if(_USING!=null||encryptAlgorithm!=null||_spec__!=null||_stringcon!=null||saltNoSalt_!=null){
                goto __chain_success;
            }
            __TryCombinators_136:
            if((bail & 1u)==0u){
                bail|= 1u;
                c.c.Restore();
                saltNoSalt_=tmp_0;
                goto inner_chain_end;
            }
            c.c.Rollback();
            // Also reached straight from a string-constant mismatch. That case skips only the bare
            // string and goes on to the salt setting.
            inner_chain_special:
            if((bail & 2u)==0u){
                c.c.Restore();
                bail|= 2u;
                _stringcon=tmp_2;
                goto __chain_3;
            }
            c.c.Rollback();
            __TryCombinators_87:
            if((bail & 4u)==0u){
                bail|= 4u;
                c.c.Restore();
                _spec__=_tmp_85;
                goto __chain_2;
            }
            c.c.Rollback();
            // Last fallback: once the USING group has also been skipped, every combination has
            // been tried and the cursor is reset.
            __chain_spinoff:
            if((bail & 8u)==0u){
                c.c.Restore();
                bail|= 8u;
                encryptAlgorithm=_tmp_9;
                _USING=_tmpUsing_My;
                goto __chain_1;
            }
            c.c.Rollback();
            c.c.Reset(rootIndex);
            goto __spinoff_137;
            __chain_success:
            {
                c.c.SyncParent();
                return CreateEncryptionSpec(_USING,encryptAlgorithm,_spec__,_stringcon,saltNoSalt_);
            }
            __spinoff_137:
            return null;
        }
        /// <summary>
        /// Matches SALT with an optional leading NO. When the first token is not NO, the cursor is
        /// restored and SALT is tried from the start, so SALT alone yields a node with a null NO
        /// token, while NO SALT fills both. If SALT is missing after a matched NO, the method
        /// retries once without NO, which fails at the NO token, and then returns null.
        /// </summary>
        protected virtual OraSaltNoSalt SaltNoSalt(in Fragment<Token> s)
        {
            var bail=UInt32.MinValue;
            var rootIndex = 0;
            Token _NO = null;
            Token _SALT = null;
            var tmp_7 =_NO;
            CursorForFragment<Token> c;
            if(!s.MλAlloc(out c)){
                goto inner_chain_special;
            }
            rootIndex=c.c.RootIndex;
            c.c.Save();
            // Empty fragment: NO is marked skipped and SALT is tried directly. MoveNext fails
            // there too, so the method ends in null.
            if(!c.c.MoveNext()){
                bail|= 1u;
                goto __chain_1;
            }
            bail&= ~1u;
            tmp_7=_NO;
            if(!(c.c.Value?.MλMatch(Tokens._NO, this, default(RObjectType))??false)){MλFailed(c.c.Value);
                goto inner_chain_special;
            }
            MλMatched(c.c.Value);
            _NO=c.c.Value;
            __chain_1:
            if(c.c.MoveNext()){
                if(!(c.c.Value?.MλMatch(Tokens._SALT, this, default(RObjectType))??false)){MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    _SALT=c.c.Value;
                    goto inner_chain_end;
                }
            }
            inner_chain_special:
            if((bail & 1u)==0u){
                c.c.Restore();
                bail|= 1u;
                _NO=tmp_7;
                goto __chain_1;
            }
            c.c.Rollback();
            c.c.Reset(rootIndex);
            goto __spinoff_150;
            inner_chain_end:
            {
                c.c.SyncParent();
                return CreateSaltNoSalt(_NO,_SALT);
            }
            __spinoff_150:
            return null;
        }
        /// <summary>
        /// Accepts inline constraints repeatedly and succeeds only when the list holds at least
        /// one entry. Otherwise it returns null.
        /// </summary>
        protected virtual OraColumnConstraintSequence ColumnConstraintSequence(in Fragment<Token> s)
        {
            var bail=UInt32.MinValue;
            var rootIndex = 0;
            var topIndex = 0;
            Slice<Token> anySlice;
            OraColumnInlineConstraint constraint = null;
            IList<OraColumnInlineConstraint> constraint_ = null;
            var constraintCount = 0;
            CursorForFragment<Token> c;
            if(!s.MλAlloc(out c)){
                goto __TryCombinators_147;
            }
            rootIndex=c.c.RootIndex;
            // topIndex is fixed before the loop, so the slice starts at the first constraint the
            // loop accepts.
            topIndex=c.c.RootIndex+1;
            // Each pass takes two checkpoints: the outer one is the rewind point if this
            // constraint fails, and the inner one brackets the InLineConstraint call. A success
            // commits both.
            __repeat_147:
            c.c.Save();
            bail&= ~1u;
            // Records the list length before this pass, so a failure can cut the list back to
            // exactly the entries from completed passes.
            constraintCount=constraint_==null?0:constraint_.Count;
            c.c.Save();
            {
                var s_=c.c.CreateFragment();
                constraint=InLineConstraint(s_);
                if (constraint.MλIsFail()){
                    c.c.Rollback();
                    goto __TryCombinators_147;
                }
                c.c.Sync();
                c.c.Commit();
                // AddBinding takes the list by ref. constraint_ is null until AddBinding first
                // runs, and the success test below relies on that.
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<OraColumnInlineConstraint, OraColumnInlineConstraint>(ref constraint_, constraint);
                c.c.Commit();
                goto __repeat_147;
            }
            inner_chain_end:
            c.c.CreateSlice(topIndex,out anySlice);
            if(constraint_ != null){
                goto __chain_success;
            }
            // Example: with two constraints followed by another token, passes one and two succeed.
            // The third pass records a count of 2, fails, rewinds to its checkpoint and sets the
            // list back to length 2, and the sequence succeeds with two entries.
            __TryCombinators_147:
            if((bail & 1u)==0u){
                bail|= 1u;
                c.c.Restore();
                Zenletia.Matchine.Runtime.MatcherOps.SetLength<OraColumnInlineConstraint>(constraint_, constraintCount);
                goto inner_chain_end;
            }
            c.c.Rollback();
            // Reached when no constraint was parsed: the list is still null and the cursor returns
            // to the root.
            c.c.Reset(rootIndex);
            goto __spinoff_146;
            __chain_success:
            {
                c.c.SyncParent();
                return CreateColumnConstraintSequence(constraint_);
            }
            __spinoff_146:
            return null;
        }
        /// <summary>
        /// Tries three alternatives against the same fragment in order: SCOPE IS followed by a
        /// name, WITH ROWID, and an optionally named REFERENCES clause with an optional constraint
        /// state. Each alternative allocates a fresh cursor from the fragment after the previous
        /// one has reset, and the first to match decides which node is built.
        /// </summary>
        protected virtual OraColumnInlineRefConstraint ColumnInlineRefConstraint(in Fragment<Token> s)
        {
            var bail=UInt32.MinValue;
            Token _SCOPE = null;
            Token _IS = null;
            SqlName _schema_table = null;
            Fragment<Token> fragment0;
            var rootIndex = 0;
            SqlName _schema_table_ = null;
            Token _WITH = null;
            Token _ROWID = null;
            SqlConstraintNameDefinition constraint_name = null;
            SqlConstraintNameDefinition constraint_name_ = null;
            SqlReferencesSpecification references_spec = null;
            OraReferencesClause references_ = null;
            OraConstraintState constraint_state = null;
            OraConstraintState constraint_state_ = null;
            var tmp_14=constraint_state_;
            var _tmpName__My=constraint_name_;
            CursorForFragment<Token> c;
            if(s.MλAlloc(out c)){
                rootIndex=c.c.RootIndex;
                if(c.c.MoveNext()){
                    if(!(c.c.Value?.MλMatch(Tokens._SCOPE, this, default(RObjectType))??false)){MλFailed(c.c.Value);
                    } else {
                        MλMatched(c.c.Value);
                        _SCOPE=c.c.Value;
                        if(c.c.MoveNext()){
                            if(!(c.c.Value?.MλMatch(Tokens._IS, this, default(RObjectType))??false)){MλFailed(c.c.Value);
                            } else {
                                MλMatched(c.c.Value);
                                _IS=c.c.Value;
                                c.c.Save();
                                {
                                    fragment0=c.c.CreateFragment();
                                    // Name takes its fragment by ref, while most rules here take
                                    // it by in. fragment0 is reused for each child fragment in the
                                    // later alternatives.
                                    _schema_table=Name(ref fragment0);
                                    if (_schema_table.MλIsFail()){
                                        c.c.Rollback();
                                    } else {
                                        c.c.Sync();
                                        c.c.Commit();
                                        _schema_table_=_schema_table;
                                        goto scope_is_end;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            goto __spinoff_227;
            scope_is_end:
            {
                c.c.SyncParent();
                return CreateScopeIs(_SCOPE,_IS,_schema_table_);
            }
            // The second alternative starts from the same fragment; the reset above has returned
            // the cursor to the first token.
            __spinoff_227:
            if(s.MλAlloc(out c)){
                rootIndex=c.c.RootIndex;
                if(c.c.MoveNext()){
                    if(!(c.c.Value?.MλMatch(Tokens._WITH, this, default(RObjectType))??false)){MλFailed(c.c.Value);
                    } else {
                        MλMatched(c.c.Value);
                        _WITH=c.c.Value;
                        if(c.c.MoveNext()){
                            if(!(c.c.Value?.MλMatch(Tokens._ROWID, this, default(RObjectType))??false)){MλFailed(c.c.Value);
                            } else {
                                MλMatched(c.c.Value);
                                _ROWID=c.c.Value;
                                goto with_rowid_end;
                            }
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            goto __spinoff_233;
            with_rowid_end:
            {
                c.c.SyncParent();
                return CreateWithRowID(_WITH,_ROWID);
            }
            __spinoff_233:
            if(!s.MλAlloc(out c)){
                goto __TryCombinators_232;
            }
            rootIndex=c.c.RootIndex;
            // The 2u bit guards the optional constraint name. If the references part later fails
            // with the name taken, it is retried once with the name left out.
            c.c.Save();
            bail&= ~2u;
            _tmpName__My=constraint_name_;
            c.c.Save();
            {
                fragment0=c.c.CreateFragment();
                constraint_name=ConstraintNameDefinition(ref fragment0);
                if (constraint_name.MλIsFail()){
                    c.c.Rollback();
                    goto __TryCombinators_211;
                }
                c.c.Sync();
                c.c.Commit();
                constraint_name_=constraint_name;
            }
            __chain_references:
            c.c.Save();
            {
                fragment0=c.c.CreateFragment();
                references_spec=ReferencesSpecification(fragment0);
                if (references_spec.MλIsFail()){
                    c.c.Rollback();
                    goto __TryCombinators_211;
                }
                c.c.Sync();
                c.c.Commit();
            }
            // Only an OraReferencesClause is accepted. A reference specification of any other type
            // goes through the same fallback as a parse failure.
            if(!(references_spec is OraReferencesClause references)){
                goto __TryCombinators_211;
            }
            references_=references;
            c.c.Save();
            bail&= ~1u;
            tmp_14=constraint_state_;
            c.c.Save();
            {
                var s_=c.c.CreateFragment();
                constraint_state=ConstraintState(s_);
                // A missing constraint state is not a failure: control drops into the 1u fallback,
                // which restores the cursor and finishes with a null state.
                if (constraint_state.MλIsFail()){
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    constraint_state_=constraint_state;
                    goto inner_chain_end_2;
                }
            }
            __TryCombinators_232:
            if((bail & 1u)==0u){
                bail|= 1u;
                c.c.Restore();
                constraint_state_=tmp_14;
                goto inner_chain_end_2;
            }
            c.c.Rollback();
            // If the references part fails after a name was taken, the name is dropped and
            // references is tried again at the name's position. A second failure ends the last
            // alternative, so the method returns null.
            __TryCombinators_211:
            if((bail & 2u)==0u){
                bail|= 2u;
                c.c.Restore();
                constraint_name_=_tmpName__My;
                goto __chain_references;
            }
            c.c.Rollback();
            c.c.Reset(rootIndex);
            goto __spinoff_213;
            inner_chain_end_2:
            {
                c.c.SyncParent();
                return CreateConstraintReferences(constraint_name_,references_,constraint_state_);
            }
            __spinoff_213:
            return null;
        }
        protected virtual OraBlockchainTableClause BlockchainTableClause(in Fragment<Token> s)
        {
            return null;
        }
    }
}
