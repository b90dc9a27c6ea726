/*
 * Holds the recursive-descent rules of the Oracle parser for hash partitions, partition items,
 * compression choices, overflow storage and subpartition sequences. Each rule allocates a cursor
 * over the token fragment it is given and records its root index. It then matches keyword tokens
 * with MλMatch and calls sub-rules on fresh fragments, guarded by Save, Commit and Rollback. On
 * success it calls SyncParent and returns a node from a Create factory or a child's result; on
 * failure it resets to the root index and returns null. Optional parts are retried as skips
 * through a bit mask, and ordered choices return the first alternative that succeeds.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using CharType = System.Char;
using CharValue = System.Char;
using IntType = System.Int32;
using IntValue = System.Int32;
using Miberia.Ora.Sql.Ast;
using RealType = System.Double;
using RealValue = System.Double;
using StringType = System.String;
using StringValue = System.String;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
namespace Miberia.Ora.Parser
{
    public partial class OraParser: SqlParser
	{
        /// <summary>
        /// Matches an open paren, one required item, any number of comma-and-item pairs and a close
        /// paren. It passes both tokens, the item list and the comma list to
        /// CreateIndividualHashPartitions.
        /// </summary>
        protected virtual OraIndividualHashPartitions/*!*/ IndividualHashPartitions(in Fragment<Token> s)
        {
            // __u snapshots the comma count, item count and last comma before each loop iteration,
            // so a half-matched iteration can be undone.
            CursorForFragment<Token> c = default; u<IntType, IntType, Token>? __u = null;
            // Root index, used by the Reset at the end to undo everything when the rule fails.
            IntType r0r1r2r3 = 0;
            /*!<-<)*/if (s.MλAlloc(ref c))
            {
			/*<)*/r0r1r2r3 = c.c.RootIndex;
			if (c.c.MoveNext())
			{
			if (!(c.c.Value?.MλMatch(Tokens._LPAR, this, default(RObjectType)) ?? false)) this.MλFailed(c.c.Value); else /*!<-<(-o*/{this.MλMatched(c.c.Value);
/*<(>--o-<)*/Token t0 = c.c.Value;
// Sub-rule call pattern used throughout: save, hand a fresh fragment to the rule, then roll back
// on a fail result or sync and commit on success.
c.c.Save();
OraParser _this = this;
Fragment<Token> _s_ = c.c.CreateFragment();
OraIndividualHashPartitionItem/*!*/ t1 = _this.IndividualHashPartitionItem(_s_);
/*!-o-<)*/if (FailOps.MλIsFail(t1)) c.c.Rollback(); else {
c.c.Sync(); c.c.Commit();
/*<)*/IList<OraIndividualHashPartitionItem>? t2 = null; MatcherOps.AddBinding<OraIndividualHashPartitionItem, OraIndividualHashPartitionItem>(ref t2, t1);
IList<Token>? t3 = null; Token? t6 = null;
/*<(>--(<)*/while (true){c.c.Save(); if (!c.c.MoveNext()) goto L0;
// Example: after items A and B and one comma, the snapshot is (1, 2, that comma). A failed third
// iteration then trims back to exactly those counts.
__u = new u<IntType,IntType,Token>((t3 is null?0:t3.Count),(t2 is null?0:t2.Count),t6);
if (!(c.c.Value?.MλMatch(Tokens._COMMA, this, default(RObjectType)) ?? false)) {this.MλFailed(c.c.Value); break;}
this.MλMatched(c.c.Value);
t6 = c.c.Value;
c.c.Save();
_this = this;
_s_ = c.c.CreateFragment();
OraIndividualHashPartitionItem/*!*/ t7 = _this.IndividualHashPartitionItem(_s_);
// An item is missing after a comma, so the break leads to the trimming below. The rollback at L0
// then puts the cursor back before the dangling comma, leaving it for the close-paren test.
if (FailOps.MλIsFail(t7)){c.c.Rollback(); break;}
c.c.Sync(); c.c.Commit();
// The item is added before the comma. A break after this point is still undone by SetLength below.
MatcherOps.AddBinding<OraIndividualHashPartitionItem, OraIndividualHashPartitionItem>(ref t2, t7);
if (FailOps.MλIsFail(t6)) break;
MatcherOps.AddBinding<Token, Token>(ref t3, t6);
c.c.Commit();}
// Cuts both lists back to the snapshot counts and restores the last accepted comma, dropping
// anything added by the failed iteration.
MatcherOps.SetLength(t3, __u.commas);
MatcherOps.SetLength(t2, __u.items);
t6 = __u.comma;
// Both the break path and the end-of-input path arrive here to roll back the position saved at the
// start of the last iteration.
L0: c.c.Rollback();
if (c.c.MoveNext())
{
if (!(c.c.Value?.MλMatch(Tokens._RPAR, this, default(RObjectType)) ?? false)) this.MλFailed(c.c.Value); else {this.MλMatched(c.c.Value);
Token t8 = c.c.Value;
// t2 is never null here because the first item is required.
c.c.SyncParent(); return CreateIndividualHashPartitions(t0,t2,t3,t8);}
}}}}}
c.c.Reset(r0r1r2r3);
return null;} 
/// <summary>
/// Matches a PARTITION or SUBPARTITION keyword, then five optional parts in fixed order: name,
/// read-only, indexing, deferred segment creation and partitioning storage. Bits 4 to 0 of mask0
/// record that the skip alternative of each optional part was taken; bit 5 records that
/// SUBPARTITION was tried.
/// </summary>
protected virtual OraIndividualHashPartitionItem/*!*/ IndividualHashPartitionItem(in Fragment<Token> s)
{
CursorForFragment<Token> c = default;
UInt32 mask0 = 0; IntType r0r1r2r3 = 0;
Token? t0 = null;
AnsiSql.AST.SqlName? t1 = null, t3 = null;
OraReadOnlyClause? t5 = null, t7 = null;
OraIndexingClause? t9 = null, t11 = null;
OraDeferredSegmentCreation? t13 = null, t15 = null;
OraPartitioningStorageClause? t17 = null, t19 = null;
OraParser _this;
Fragment<Token> ___s_;
if (!s.MλAlloc(ref c)) goto L11;
r0r1r2r3 = c.c.RootIndex;
if (!c.c.MoveNext()) goto L11;
// PARTITION failing jumps to L10, which tests the same token against SUBPARTITION.
c.c.Save(); mask0 &= ~(1U<<5);
if (!(c.c.Value?.MλMatch(Tokens._PARTITION, this, default(RObjectType)) ?? false)) {this.MλFailed(c.c.Value); goto L10;}
this.MλMatched(c.c.Value);
// Both keywords continue here with the matched token kept in t0.
L0: t0 = c.c.Value;
c.c.Save(); mask0 &= ~(1U<<4);
// The value before the attempt is copied into t3 so that the skip path can restore t1.
t3 = t1;
c.c.Save();
_this = this;
___s_ = c.c.CreateFragment();
AnsiSql.AST.SqlName/*!*/ t2 = _this.Name(ref ___s_);
// If Name fails, L9 sets bit 4, restores the position and the old t1, and continues at L1 as if no
// name were present.
if (FailOps.MλIsFail(t2)){c.c.Rollback(); goto L9;}
c.c.Sync(); c.c.Commit();
t1 = t2;
L1: c.c.Save(); mask0 &= ~(1U<<3);
t7 = t5;
c.c.Save();
_this = this;
___s_ = c.c.CreateFragment();
OraReadOnlyClause/*!*/ t6 = _this.ReadOnlyClause(___s_);
if (FailOps.MλIsFail(t6)){c.c.Rollback(); goto L8;}
c.c.Sync(); c.c.Commit();
t5 = t6;
L2: c.c.Save(); mask0 &= ~(1U<<2);
t11 = t9;
c.c.Save();
_this = this;
___s_ = c.c.CreateFragment();
OraIndexingClause/*!*/ t10 = _this.IndexingClause(___s_);
if (FailOps.MλIsFail(t10)){c.c.Rollback(); goto L7;}
c.c.Sync(); c.c.Commit();
t9 = t10;
L3: c.c.Save(); mask0 &= ~(1U<<1);
t15 = t13;
c.c.Save();
_this = this;
___s_ = c.c.CreateFragment();
OraDeferredSegmentCreation/*!*/ t14 = _this.DeferredSegmentCreation(___s_);
if (FailOps.MλIsFail(t14)){c.c.Rollback(); goto L6;}
c.c.Sync(); c.c.Commit();
t13 = t14;
L4: c.c.Save(); mask0 &= ~(1U<<0);
t19 = t17;
c.c.Save();
_this = this;
___s_ = c.c.CreateFragment();
OraPartitioningStorageClause/*!*/ t18 = _this.PartitioningStorageClause(___s_);
if (FailOps.MλIsFail(t18)){c.c.Rollback(); goto L5;}
c.c.Sync(); c.c.Commit();
t17 = t18;
// Example trace: PARTITION followed by a name and nothing else. ReadOnlyClause fails, so L8 sets
// bit 3 and jumps to L2, and each later part skips the same way. L5 sets bit 0 and reaches here
// with t0 and t1 set and the other three null.
L12: c.c.SyncParent(); return CreateIndividualHashPartitionItem(t0,t1,t5,t9,t13,t17);
// The bit is cleared just before each attempt, so a part's first failure always takes its skip
// branch.
L5: if ((mask0 & (1U<<0))==0){mask0 |= (1U<<0); c.c.Restore(); t17 = t19; goto L12;}
c.c.Rollback();
L6: if ((mask0 & (1U<<1))==0){mask0 |= (1U<<1); c.c.Restore(); t13 = t15; goto L4;}
c.c.Rollback();
L7: if ((mask0 & (1U<<2))==0){mask0 |= (1U<<2); c.c.Restore(); t9 = t11; goto L3;}
c.c.Rollback();
L8: if ((mask0 & (1U<<3))==0){mask0 |= (1U<<3); c.c.Restore(); t5 = t7; goto L2;}
c.c.Rollback();
L9: if ((mask0 & (1U<<4))==0){mask0 |= (1U<<4); c.c.Restore(); t1 = t3; goto L1;}
c.c.Rollback(); c.c.Restore();
// SUBPARTITION is tried only once. If it also fails, control falls through to the rollback, the
// reset and a null result.
L10: if ((mask0 & (1U<<5))==0){mask0 |= (1U<<5);
if (c.c.Value?.MλMatch(Tokens._SUBPARTITION, this, default(RObjectType)) ?? false) {this.MλMatched(c.c.Value); goto L0;}
this.MλFailed(c.c.Value);}
c.c.Rollback();
L11: c.c.Reset(r0r1r2r3);
return null;} 
/// <summary>
/// Requires the PARTITIONS keyword and an integer literal, then optionally StoreIn,
/// TableOrIndexCompression and OverFlowStoreIn in that order, using bits 2 to 0 of mask0 for the
/// skips.
/// </summary>
protected virtual OraHashPartitionByQuantity/*!*/ HashPartitionsByQuantity(in Fragment<Token> s)
{
CursorForFragment<Token> c = default;
UInt32 mask0 = 0; IntType r0r1r2r3 = 0;
Token? t0 = null;
Token? t1 = null;
OraStoreIn? t4 = null, t5 = null;
OraTableOrIndexCompression? t8 = null, t9 = null;
OraOverFlowStoreIn? t11 = null, t12 = null;
OraParser _this;
Fragment<Token> _s_;
if (!s.MλAlloc(ref c)) goto L5;
r0r1r2r3 = c.c.RootIndex;
if (!c.c.MoveNext()) goto L5;
// A miss on either required token goes straight to L5 and returns null.
if (!(c.c.Value?.MλMatch(Tokens._PARTITIONS, this, default(RObjectType)) ?? false)) {this.MλFailed(c.c.Value); goto L5;}
this.MλMatched(c.c.Value);
t0 = c.c.Value;
if (!c.c.MoveNext()) goto L5;
if (!(c.c.Value?.MλMatch(Tokens._INTCON, this, default(RObjectType)) ?? false)) {this.MλFailed(c.c.Value); goto L5;}
this.MλMatched(c.c.Value);
t1 = c.c.Value;
c.c.Save(); mask0 &= ~(1U<<2);
t5 = t4;
c.c.Save();
_this = this;
_s_ = c.c.CreateFragment();
OraStoreIn/*!*/ t3 = _this.StoreIn(_s_);
if (FailOps.MλIsFail(t3)){c.c.Rollback(); goto L4;}
c.c.Sync(); c.c.Commit();
t4 = t3;
L0: c.c.Save(); mask0 &= ~(1U<<1);
t9 = t8;
c.c.Save();
_this = this;
_s_ = c.c.CreateFragment();
OraTableOrIndexCompression/*!*/ t7 = _this.TableOrIndexCompression(_s_);
if (FailOps.MλIsFail(t7)){c.c.Rollback(); goto L3;}
c.c.Sync(); c.c.Commit();
t8 = t7;
L1: c.c.Save(); mask0 &= ~(1U<<0);
t12 = t11;
c.c.Save();
_this = this;
_s_ = c.c.CreateFragment();
OraOverFlowStoreIn/*!*/ t10 = _this.OverFlowStoreIn(_s_);
if (FailOps.MλIsFail(t10)){c.c.Rollback(); goto L2;}
c.c.Sync(); c.c.Commit();
t11 = t10;
// Example: PARTITIONS 4 with nothing after it. Each optional part fails and skips, so the node is
// built from the two tokens and three nulls.
L6: c.c.SyncParent(); return CreateHashPartitionsByQuantity(t0,t1,t4,t8,t11);
L2: if ((mask0 & (1U<<0))==0){mask0 |= (1U<<0); c.c.Restore(); t11 = t12; goto L6;}
c.c.Rollback();
L3: if ((mask0 & (1U<<1))==0){mask0 |= (1U<<1); c.c.Restore(); t8 = t9; goto L1;}
c.c.Rollback();
// A failed StoreIn restores t4 from t5 and resumes at L0 with the compression attempt.
L4: if ((mask0 & (1U<<2))==0){mask0 |= (1U<<2); c.c.Restore(); t4 = t5; goto L0;}
c.c.Rollback();
L5: c.c.Reset(r0r1r2r3);
return null;} 
/// <summary>
/// Ordered choice: a table compression is tried first, then an index compression. Whichever matches
/// is wrapped in the two-way Choice type.
/// </summary>
protected virtual OraTableOrIndexCompression/*!*/ TableOrIndexCompression(in Fragment<Token> s)
{
CursorForFragment<Token> c = default;
IntType r0r1r2r3 = 0;
/*!<-<)*/if (s.MλAlloc(ref c))
{
r0r1r2r3 = c.c.RootIndex;
/*!o-<)*/c.c.Save();
OraParser _this = this;
Fragment<Token> _s_ = c.c.CreateFragment();
OraTableCompression/*!*/ t0 = _this.TableCompression(_s_);
/*!-o-<)*/if (FailOps.MλIsFail(t0)){c.c.Rollback();/*!o--<)*/goto L0;}
c.c.Sync(); c.c.Commit();
/*<(>-(--)*/c.c.SyncParent(); return/*!*/ new OraTableOrIndexCompression((Zenletia.Common.AST.Choice<OraTableCompression, OraIndexCompression>)t0);
}
// The cursor is reset and reallocated from s, so the second alternative starts at the same token
// as the first.
L0: c.c.Reset(r0r1r2r3);
/*!<-o*/if (s.MλAlloc(ref c))
{
r0r1r2r3 = c.c.RootIndex;
/*!o-<)*/c.c.Save();
OraParser _this = this;
Fragment<Token> _s_ = c.c.CreateFragment();
OraIndexCompression/*!*/ t1 = _this.IndexCompression(_s_);
/*!-o-<)*/if (FailOps.MλIsFail(t1)){c.c.Rollback();/*!o--<)*/goto L1;}
c.c.Sync(); c.c.Commit();
/*<(>-(--)*/c.c.SyncParent(); return/*!*/ new OraTableOrIndexCompression((Zenletia.Common.AST.Choice<OraTableCompression, OraIndexCompression>)t1);
}
L1: c.c.Reset(r0r1r2r3);
return null;
}
/// <summary>
/// Requires an OVERFLOW keyword followed by a successful StoreIn. Either missing yields null.
/// </summary>
protected virtual OraOverFlowStoreIn/*!*/ OverFlowStoreIn(in Fragment<Token> s)
{
CursorForFragment<Token> c = default;
IntType r0r1r2r3 = 0;
/*!<-<)*/if (s.MλAlloc(ref c))
{
/*<)*/r0r1r2r3 = c.c.RootIndex;
if (c.c.MoveNext())
{
if (!(c.c.Value?.MλMatch(Tokens._OVERFLOW, this, default(RObjectType)) ?? false)) this.MλFailed(c.c.Value); else /*!<-<(-o*/{this.MλMatched(c.c.Value);
/*<(>--o-<)*/Token t0 = c.c.Value;
c.c.Save();
OraParser _this = this;
Fragment<Token> _s_ = c.c.CreateFragment();
OraStoreIn/*!*/ t1 = _this.StoreIn(_s_);
/*!-o-<)*/if (FailOps.MλIsFail(t1)) c.c.Rollback(); else {
c.c.Sync(); c.c.Commit();
/*<(>-(-o--<)*/c.c.SyncParent(); return CreateOverFlowStoreIn(t0,t1);}}
}
}
c.c.Reset(r0r1r2r3);
return null;} 
/// <summary>
/// Matches an open paren, a subpartition sequence and a close paren, in that order.
/// </summary>
protected virtual OraSubpartitionSequenceOptions/*!*/ SequenceOptions(in Fragment<Token> s)
{
CursorForFragment<Token> c = default;
IntType r0r1r2r3 = 0;
/*!<-<)*/if (s.MλAlloc(ref c))
{
/*<)*/r0r1r2r3 = c.c.RootIndex;
if (c.c.MoveNext())
{
if (!(c.c.Value?.MλMatch(Tokens._LPAR, this, default(RObjectType)) ?? false)) this.MλFailed(c.c.Value); else /*!<-<(-o*/{this.MλMatched(c.c.Value);
/*<(>--o-<)*/Token t0 = c.c.Value;
c.c.Save();
OraParser _this = this;
Fragment<Token> _s_ = c.c.CreateFragment();
OraSubpartsSequence/*!*/ t1 = _this.SubpartsSequence(_s_);
/*!-o-<)*/if (FailOps.MλIsFail(t1)) c.c.Rollback(); else {
c.c.Sync(); c.c.Commit();
if (c.c.MoveNext())
{
if (!(c.c.Value?.MλMatch(Tokens._RPAR, this, default(RObjectType)) ?? false)) this.MλFailed(c.c.Value); else {this.MλMatched(c.c.Value);
/*<)*/Token t2 = c.c.Value;
/*<(>-(-(-o--)*/c.c.SyncParent(); return CreateSequenceOptions(t0,t1,t2);}
}}}}
}
c.c.Reset(r0r1r2r3);
return null;} 
/// <summary>
/// Tries range, list and individual hash subpartition sequences in that order and returns the first
/// successful child result unchanged. Input that more than one could match is taken by the
/// earliest.
/// </summary>
protected virtual OraSubpartsSequence/*!*/ SubpartsSequence(in Fragment<Token> s)
{
CursorForFragment<Token> c = default;
IntType r0r1r2r3 = 0;
/*!<-<)*/if (s.MλAlloc(ref c))
{
r0r1r2r3 = c.c.RootIndex;
/*!o-<)*/c.c.Save();
OraParser _this = this;
Fragment<Token> _s_ = c.c.CreateFragment();
OraSubpartsSequence/*!*/ t0 = _this.RangeSubpartitionDescSequence(_s_);
/*!-o-<)*/if (FailOps.MλIsFail(t0)){c.c.Rollback();/*!o--<)*/goto L2;}
c.c.Sync(); c.c.Commit();
/*<(>-(--)*/c.c.SyncParent(); return t0;
}
L2: c.c.Reset(r0r1r2r3);
/*!<-o*/if (s.MλAlloc(ref c))
{
r0r1r2r3 = c.c.RootIndex;
/*!o-<)*/c.c.Save();
OraParser _this = this;
Fragment<Token> _s_ = c.c.CreateFragment();
OraSubpartsSequence/*!*/ t1 = _this.ListSubpartitionDescSequence(_s_);
/*!-o-<)*/if (FailOps.MλIsFail(t1)){c.c.Rollback();/*!o--<)*/goto L3;}
c.c.Sync(); c.c.Commit();
/*<(>-(--)*/c.c.SyncParent(); return t1;
}
L3: c.c.Reset(r0r1r2r3);
/*!<-o*/if (s.MλAlloc(ref c))
{
r0r1r2r3 = c.c.RootIndex;
/*!o-<)*/c.c.Save();
OraParser _this = this;
Fragment<Token> _s_ = c.c.CreateFragment();
OraSubpartsSequence/*!*/ t2 = _this.IndividualHashSubpartsSequence(_s_);
/*!-o-<)*/if (FailOps.MλIsFail(t2)){c.c.Rollback();/*!o--<)*/goto L4;}
c.c.Sync(); c.c.Commit();
/*<(>-(--)*/c.c.SyncParent(); return t2;
}
L4: c.c.Reset(r0r1r2r3);
// Reached only when all three alternatives fail.
return null;}   }}
