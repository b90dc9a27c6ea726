/*
 * Parses trigger definitions from token fragments: the CREATE ... TRIGGER header, the ordered list
 * of body clauses, and the NEW/OLD/PARENT, FORWARD/REVERSE CROSSEDITION, FOLLOWS/PRECEDES and
 * NESTED TABLE ... OF sub-clauses. Each method opens a cursor on its fragment with MλAlloc and
 * records the root index so it can Reset there on failure. It then walks tokens with MoveNext,
 * tests each against a keyword with MλMatch, and reports the outcome through MλMatched or
 * MλFailed. Sub-rules run on a child fragment from CreateFragment between a Save and either Sync
 * plus Commit on success or Rollback on failure. Optional parts and keyword choices are tried in a
 * fixed order: bits of a local _state word mark which alternatives are used up, and labels let a
 * later failure jump back to try the next one, while success calls SyncParent and builds a node
 * through a Create… factory.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using System.Collections.Generic;
using System.Collections.Immutable;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Matches CREATE [OR REPLACE] [NONEDITIONABLE | EDITIONABLE] TRIGGER name. It tries OR
        /// REPLACE present first and absent second; within each, it tries NONEDITIONABLE, then
        /// EDITIONABLE, then no edition keyword. Bit 4 of _state marks that the branch without OR
        /// REPLACE is in use, bit 1 that EDITIONABLE has been tried, and bit 2 that the branch
        /// without an edition keyword has been taken. Only when every combination fails does it
        /// reset to the start and return default.
        /// </summary>
        protected override SqlTriggerStart TriggerStart(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _c;
            _c = default;
            System.UInt32 _state = 0;
            System.Int32 _initialPosition = 0;
            global::Zenletia.Parsers.Coco.Token tkCREATE = default;
            global::Miberia.AnsiSql.AST.SqlOrReplace orReplaceMatch = default;
            global::Miberia.AnsiSql.AST.SqlOrReplace orReplace = default;
            global::Zenletia.Parsers.Coco.Token tkEditionable = default;
            global::Zenletia.Parsers.Coco.Token tkTRIGGER = default;
            global::Miberia.AnsiSql.AST.SqlName nameMatch = default;
            global::Miberia.AnsiSql.AST.SqlName name = default;
            // The backups hold values from before an optional part was tried, so a retry that
            // skips the part can put the variable back instead of keeping what the abandoned
            // branch set.
            global::Zenletia.Parsers.Coco.Token tkEditionableBackup = tkEditionable;
            global::Miberia.AnsiSql.AST.SqlOrReplace orReplaceBackup = orReplace;
            // If no cursor can be allocated for the fragment, control goes straight to the
            // reset-and-fail exit.
            if (!s.MλAlloc(ref _c))
                goto L6;
            _initialPosition = _c.c.RootIndex;
            if (!_c.c.MoveNext())
                goto L6;
            // CREATE is mandatory and has no alternative, so a mismatch fails the whole rule at
            // once.
            if (!(_c.c.Value is not null? _c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(RObjectType)): false))
            {
                MλFailed(_c.c.Value);
                goto L6;
            }
            MλMatched(_c.c.Value);
            tkCREATE = _c.c.Value;
            _c.c.Save();
            // 4294967291 is ~4u, so this clears only the OR REPLACE flag; the masks 4294967293,
            // 4294967294 and 4294967287 used below are ~2u, ~1u and ~8u in the same way.
            _state = _state & 4294967291;
            orReplaceBackup = orReplace;
            _c.c.Save();
            {
                Fragment<Zenletia.Parsers.Coco.Token> _s;
                _s = _c.c.CreateFragment();
                // OrReplace parses on a child fragment; on failure Rollback drops the checkpoint
                // and L5 switches to the branch without OR REPLACE.
                orReplaceMatch = OrReplace(ref _s);
            }
            if (MλIsFail(orReplaceMatch))
            {
                _c.c.Rollback();
                goto L5;
            }
            _c.c.Sync();
            _c.c.Commit();
            orReplace = orReplaceMatch;
// Entry point for the edition keyword, reached once after OR REPLACE matched and again from L5
// when retrying without it.
L0:
            _c.c.Save();
            if (!_c.c.MoveNext())
            {
                // With no token left to inspect, the optional keyword is skipped: bit 2 is set and
                // control goes straight to the TRIGGER check.
                _c.c.Restore();
                _state = _state | 2;
                goto L2;
            }
            // Clearing bits 2 and 1 on each entry lets every edition alternative be tried again
            // for each OR REPLACE choice; without it, a retry from L5 would find them marked as
            // spent.
            _state = _state & 4294967293;
            tkEditionableBackup = tkEditionable;
            _state = _state & 4294967294;
            // NONEDITIONABLE is tried first; on a mismatch, L4 tests EDITIONABLE against the same
            // token.
            if (!(_c.c.Value is not null? _c.c.Value.MλMatch(Tokens._NONEDITIONABLE, this, default(RObjectType)): false))
            {
                MλFailed(_c.c.Value);
                goto L4;
            }
            MλMatched(_c.c.Value);
L1:
            tkEditionable = _c.c.Value;
L2:
            if (_c.c.MoveNext())
            {
                if (_c.c.Value is not null? _c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._TRIGGER, this, default(RObjectType)): false)
                {
                    MλMatched(_c.c.Value);
                    tkTRIGGER = _c.c.Value;
                    _c.c.Save();
                    {
                        Fragment<Zenletia.Parsers.Coco.Token> _s;
                        _s = _c.c.CreateFragment();
                        nameMatch = Name(ref _s);
                    }
                    if (MλIsFail(nameMatch))
                    {
                        _c.c.Rollback();
                    }
                    else
                    {
                        _c.c.Sync();
                        _c.c.Commit();
                        name = nameMatch;
                        goto L7;
                    }
                }
                else
                {
                    MλFailed(_c.c.Value);
                }
            }
            // If the branch without an edition keyword was already in use, the edition choices are
            // exhausted, so the checkpoint is dropped and L5 retries without OR REPLACE.
            if ((_state & 2) != 0)
            {
                _c.c.Rollback();
                goto L5;
            }
            // Otherwise the cursor returns to the edition checkpoint, and L4 moves on to the next
            // untried edition alternative.
            _c.c.Restore();
L4:
            if ((_state & 1) == 0)
            {
                _state = _state | 1;
                if (_c.c.Value is not null? _c.c.Value.MλMatch(Tokens._EDITIONABLE, this, default(RObjectType)): false)
                {
                    MλMatched(_c.c.Value);
                    goto L1;
                }
                MλFailed(_c.c.Value);
            }
            // Last edition alternative: restore to before the keyword, put back the saved
            // tkEditionable, and try TRIGGER directly.
            if ((_state & 2) == 0)
            {
                _state = _state | 2;
                _c.c.Restore();
                tkEditionable = tkEditionableBackup;
                goto L2;
            }
            _c.c.Rollback();
L5:
            if ((_state & 4) == 0)
            {
                _state = _state | 4;
                _c.c.Restore();
                orReplace = orReplaceBackup;
                goto L0;
            }
            _c.c.Rollback();
L6:
            _c.c.Reset(_initialPosition);
            return default;
L7:
            _c.c.SyncParent();
            return this.CreateCreateTriggerStart(tkCREATE, orReplace, tkEditionable, tkTRIGGER, name);
        }
        
        /// <summary>
        /// Builds a trigger's ordered clause list: optional table sharing, optional default
        /// collation, the required action time, the required events list, an optional ON clause,
        /// optional REFERENCING, and the required triggered action. Each optional part is tried
        /// present first and absent second, with bits 8, 4, 2 and 1 of _state marking that its
        /// absent branch is in use. A failure in a later part backtracks to the nearest optional
        /// part whose absent branch is still untried.
        /// </summary>
        protected override Zenletia.Common.AST.Sequence<ISqlTriggerClause> TriggerBody(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _c;
            _c = default;
            System.UInt32 _state = 0;
            System.Int32 _initialPosition = 0;
            global::Miberia.Ora.Sql.Ast.OraTableSharing tableSharing = default;
            System.Collections.Generic.IList<ISqlTriggerClause> Seq = default;
            global::Miberia.Ora.Sql.Ast.OraDefaultCollationClause collation = default;
            global::Miberia.AnsiSql.AST.SqlActionTime actionTime = default;
            global::Miberia.AnsiSql.AST.SqlTriggerEventsList events = default;
            global::Miberia.AnsiSql.AST.SqlBaseTriggerOnClause onClause = default;
            global::Miberia.AnsiSql.AST.SqlTriggerReferencing referencing = default;
            global::Miberia.AnsiSql.AST.SqlTriggeredAction triggeredAction = default;
            // Each _initialPosition_ variable saves Seq's length before its optional part, so a
            // retry can trim away the clauses that the abandoned branch appended.
            System.Int32 _initialPosition_Referencing = 0;
            System.Int32 _initialPosition_OnClause = 0;
            System.Int32 _initialPosition_Collation = 0;
            System.Int32 _initialPosition_Seq = 0;
            global::Miberia.AnsiSql.AST.ISqlTriggerClause tableSharingClause;
            if (!s.MλAlloc(ref _c))
                goto L9;
            _initialPosition = _c.c.RootIndex;
            _c.c.Save();
            _state = _state & 4294967287;
            // Seq is still null before the first binding, so the saved length is 0 in that case.
            _initialPosition_Seq = Seq is null? 0 : Seq.Count;
            _c.c.Save();
            {
                Fragment<Zenletia.Parsers.Coco.Token> _s;
                _s = _c.c.CreateFragment();
                tableSharing = TableSharing(in _s);
            }
            if (MλIsFail(tableSharing))
            {
                _c.c.Rollback();
                goto L7;
            }
            _c.c.Sync();
            _c.c.Commit();
            tableSharingClause = tableSharing;
            // A table-sharing result that MλIsFail does not flag but that is null is treated as
            // absent and goes to the retry without it.
            if (tableSharingClause is null)
                goto L7;
            // AddBinding takes Seq by ref and appends the clause, so the list grows in the order
            // the parts are matched.
            MatcherOps.AddBinding<ISqlTriggerClause, ISqlTriggerClause>(ref Seq, tableSharingClause);
L0:
            _c.c.Save();
            _state = _state & 4294967291;
            _initialPosition_Collation = Seq is null? 0 : Seq.Count;
            _c.c.Save();
            {
                Fragment<Zenletia.Parsers.Coco.Token> _s;
                _s = _c.c.CreateFragment();
                collation = DefaultCollationClause(in _s);
            }
            if (MλIsFail(collation))
            {
                _c.c.Rollback();
                // A failed collation clause, action time or events list all lead to L6, which
                // retries without collation before giving up on table sharing.
                goto L6;
            }
            _c.c.Sync();
            _c.c.Commit();
            MatcherOps.AddBinding<ISqlTriggerClause,OraDefaultCollationClause>(ref Seq, collation);
L1:
            _c.c.Save();
            {
                Fragment<Zenletia.Parsers.Coco.Token> _s;
                _s = _c.c.CreateFragment();
                actionTime = ActionTime(in _s);
            }
            if (MλIsFail(actionTime))
            {
                _c.c.Rollback();
                goto L6;
            }
            _c.c.Sync();
            _c.c.Commit();
            // Action time and the events list are required, so they have no flag of their own and
            // their failure only backtracks to earlier optional parts.
            MatcherOps.AddBinding<ISqlTriggerClause,SqlActionTime>(ref Seq, actionTime);
            _c.c.Save();
            {
                Fragment<Zenletia.Parsers.Coco.Token> _s;
                _s = _c.c.CreateFragment();
                events = TriggerEventsList(ref _s);
            }
            if (MλIsFail(events))
            {
                _c.c.Rollback();
                goto L6;
            }
            _c.c.Sync();
            _c.c.Commit();
            MatcherOps.AddBinding<ISqlTriggerClause,SqlTriggerEventsList>(ref Seq, events);
            _c.c.Save();
            // Clearing the ON-clause flag here and the REFERENCING flag at L2 on each pass lets
            // those choices be retried after an earlier part changes.
            _state = _state & 4294967293;
            _initialPosition_OnClause = Seq is null? 0 : Seq.Count;
            _c.c.Save();
            {
                Fragment<Zenletia.Parsers.Coco.Token> _s;
                _s = _c.c.CreateFragment();
                onClause = TriggerOnClause(ref _s);
            }
            if (MλIsFail(onClause))
            {
                _c.c.Rollback();
                // When the ON clause fails, REFERENCING has not been tried yet, so control skips
                // L4 and goes to L5.
                goto L5;
            }
            _c.c.Sync();
            _c.c.Commit();
            MatcherOps.AddBinding<ISqlTriggerClause,SqlBaseTriggerOnClause>(ref Seq, onClause);
L2:
            _c.c.Save();
            _state = _state & 4294967294;
            _initialPosition_Referencing = Seq is null? 0 : Seq.Count;
            _c.c.Save();
            {
                Fragment<Zenletia.Parsers.Coco.Token> _s;
                _s = _c.c.CreateFragment();
                referencing = TriggerReferencing(ref _s);
            }
            if (MλIsFail(referencing))
            {
                _c.c.Rollback();
                goto L4;
            }
            _c.c.Sync();
            _c.c.Commit();
            MatcherOps.AddBinding<ISqlTriggerClause, SqlTriggerReferencing>(ref Seq, referencing);
L3:
            _c.c.Save();
            {
                Fragment<Zenletia.Parsers.Coco.Token> _s;
                _s = _c.c.CreateFragment();
                triggeredAction = TriggeredAction(ref _s);
            }
            // A failed triggered action falls into L4, the start of the backtracking chain.
            if (MλIsFail(triggeredAction))
            {
                _c.c.Rollback();
            }
            else
            {
                _c.c.Sync();
                _c.c.Commit();
                MatcherOps.AddBinding<ISqlTriggerClause,SqlTriggeredAction>(ref Seq, triggeredAction);
                goto L8;
            }
// Example: ON and REFERENCING matched, then the action fails. L4 sets bit 1, trims Seq back to its
// length before REFERENCING, and retries the action. If that fails too, L5 sets bit 2, trims back
// to before ON, and restarts at L2, whose mask clears bit 1 so REFERENCING is tried again without
// ON.
L4:
            if ((_state & 1) == 0)
            {
                _state = _state | 1;
                _c.c.Restore();
                // SetLength discards the bindings of the abandoned branch, so no clause appears
                // twice or from a path that was given up.
                MatcherOps.SetLength(Seq, _initialPosition_Referencing);
                goto L3;
            }
            _c.c.Rollback();
L5:
            if ((_state & 2) == 0)
            {
                _state = _state | 2;
                _c.c.Restore();
                MatcherOps.SetLength(Seq, _initialPosition_OnClause);
                goto L2;
            }
            _c.c.Rollback();
L6:
            if ((_state & 4) == 0)
            {
                _state = _state | 4;
                _c.c.Restore();
                MatcherOps.SetLength(Seq, _initialPosition_Collation);
                goto L1;
            }
            _c.c.Rollback();
// Table sharing is the outermost choice; once its absent branch also fails, the whole body fails.
L7:
            if ((_state & 8) == 0)
            {
                _state = _state | 8;
                _c.c.Restore();
                MatcherOps.SetLength(Seq, _initialPosition_Seq);
                goto L0;
            }
            _c.c.Rollback();
L9:
            _c.c.Reset(_initialPosition);
            return default;
L8:
            _c.c.SyncParent();
            // ToSeq turns the accumulated list into the Sequence type this override returns.
            return SequenceExt.ToSeq(Seq);
        }
        
        /// <summary>
        /// Matches NEW, OLD or PARENT, tried in that order, followed by an AS clause, and builds
        /// the node from the qualifier token and that clause. Bit 1 of _state marks OLD as tried
        /// and bit 2 marks PARENT; if the keyword or the AS clause fails under all three, the rule
        /// fails.
        /// </summary>
        protected override global::Miberia.AnsiSql.AST.SqlTransitionTableOrVariable TransitionTableOrVariable(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _c;
            _c = default;
            System.UInt32 _state = 0;
            System.Int32 _initialPosition = 0;
            global::Zenletia.Parsers.Coco.Token tkQualifier = default;
            global::Miberia.AnsiSql.AST.SqlAsClause asClauseMatch = default;
            global::Miberia.AnsiSql.AST.SqlAsClause _result = default;
            if (!s.MλAlloc(ref _c))
                goto L3;
            _initialPosition = _c.c.RootIndex;
            if (!_c.c.MoveNext())
                goto L3;
            _c.c.Save();
            // Both flags are cleared before the first keyword check; since _state starts at 0,
            // these masks leave it at 0.
            _state = _state & 4294967293;
            _state = _state & 4294967294;
            if (!(_c.c.Value is not null? _c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._NEW, this, default(RObjectType)): false))
            {
                MλFailed(_c.c.Value);
                goto L2;
            }
            MλMatched(_c.c.Value);
// Shared continuation for whichever qualifier matched: record the qualifier, then parse AsClause
// on a child fragment.
L0:
            tkQualifier = _c.c.Value;
            _c.c.Save();
            {
                Fragment<Zenletia.Parsers.Coco.Token> _s;
                _s = _c.c.CreateFragment();
                asClauseMatch = AsClause(ref _s);
            }
            if (MλIsFail(asClauseMatch))
            {
                _c.c.Rollback();
            }
            else
            {
                _c.c.Sync();
                _c.c.Commit();
                _result = asClauseMatch;
                goto L4;
            }
            // After a failed AS clause, the cursor returns to the checkpoint taken before the
            // qualifier, and L2 tries the next keyword.
            _c.c.Restore();
L2:
            if ((_state & 1) == 0)
            {
                _state = _state | 1;
                if (_c.c.Value is not null? _c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._OLD, this, default(RObjectType)): false)
                {
                    MλMatched(_c.c.Value);
                    goto L0;
                }
                MλFailed(_c.c.Value);
            }
            if ((_state & 2) == 0)
            {
                _state = _state | 2;
                if (_c.c.Value is not null? _c.c.Value.MλMatch(Tokens._PARENT, this, default(RObjectType)): false)
                {
                    MλMatched(_c.c.Value);
                    goto L0;
                }
                MλFailed(_c.c.Value);
            }
            // All three qualifiers are spent, so the checkpoint is dropped and the rule fails.
            _c.c.Rollback();
L3:
            _c.c.Reset(_initialPosition);
            return default;
L4:
            _c.c.SyncParent();
            return CreateTransition(tkQualifier, _result);
        }
        
        /// <summary>
        /// Matches FORWARD or REVERSE followed by CROSSEDITION, trying FORWARD first; bit 1 of
        /// _state marks REVERSE as tried. Both tokens go to CreateTriggerEditionClause.
        /// </summary>
        protected virtual global::Miberia.Ora.Sql.Ast.OraTriggerEditionClause TriggerEditionClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _c;
            _c = default;
            System.UInt32 _state = 0;
            System.Int32 _initialPosition = 0;
            global::Zenletia.Parsers.Coco.Token tkDirection = default;
            global::Zenletia.Parsers.Coco.Token tkCROSSEDITION = default;
            if (!s.MλAlloc(ref _c))
                goto L3;
            _initialPosition = _c.c.RootIndex;
            if (!_c.c.MoveNext())
                goto L3;
            _c.c.Save();
            _state = _state & 4294967294;
            if (!(_c.c.Value is not null? _c.c.Value.MλMatch(Tokens._FORWARD, this, default(RObjectType)): false))
            {
                MλFailed(_c.c.Value);
                goto L2;
            }
            MλMatched(_c.c.Value);
L0:
            tkDirection = _c.c.Value;
            // CROSSEDITION is required; a missing token or a different keyword sends the cursor
            // back to the checkpoint so the other direction can be tried.
            if (_c.c.MoveNext())
            {
                if (_c.c.Value is not null? _c.c.Value.MλMatch(Tokens._CROSSEDITION, this, default(RObjectType)): false)
                {
                    MλMatched(_c.c.Value);
                    tkCROSSEDITION = _c.c.Value;
                    goto L4;
                }
                MλFailed(_c.c.Value);
            }
            _c.c.Restore();
L2:
            if ((_state & 1) == 0)
            {
                _state = _state | 1;
                if (_c.c.Value is not null? _c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._REVERSE, this, default(RObjectType)): false)
                {
                    MλMatched(_c.c.Value);
                    goto L0;
                }
                MλFailed(_c.c.Value);
            }
            _c.c.Rollback();
L3:
            _c.c.Reset(_initialPosition);
            return default;
L4:
            _c.c.SyncParent();
            return CreateTriggerEditionClause(tkDirection, tkCROSSEDITION);
        }
        
        /// <summary>
        /// Matches FOLLOWS or PRECEDES followed by a name list, trying FOLLOWS first; the chosen
        /// keyword and the list go to CreateTriggerOrderingClause.
        /// </summary>
        protected virtual global::Miberia.Ora.Sql.Ast.OraTriggerOrderingClause TriggerOrderingClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _c;
            _c = default;
            System.UInt32 _state = 0;
            System.Int32 _initialPosition = 0;
            global::Zenletia.Parsers.Coco.Token tkOrder = default;
            global::Miberia.AnsiSql.AST.SqlNameList nameListMatch = default;
            global::Miberia.AnsiSql.AST.SqlNameList _result = default;
            if (!s.MλAlloc(ref _c))
                goto L3;
            _initialPosition = _c.c.RootIndex;
            if (!_c.c.MoveNext())
                goto L3;
            _c.c.Save();
            _state = _state & 4294967294;
            if (!(_c.c.Value is not null? _c.c.Value.MλMatch(Tokens._FOLLOWS, this, default(RObjectType)): false))
            {
                MλFailed(_c.c.Value);
                goto L2;
            }
            MλMatched(_c.c.Value);
L0:
            tkOrder = _c.c.Value;
            _c.c.Save();
            {
                Fragment<Zenletia.Parsers.Coco.Token> _s;
                _s = _c.c.CreateFragment();
                // NameList parses on a child fragment; success jumps to L4, while failure rolls
                // back and lets L2 try PRECEDES.
                nameListMatch = NameList(ref _s);
            }
            if (MλIsFail(nameListMatch))
            {
                _c.c.Rollback();
            }
            else
            {
                _c.c.Sync();
                _c.c.Commit();
                _result = nameListMatch;
                goto L4;
            }
            _c.c.Restore();
L2:
            if ((_state & 1) == 0)
            {
                _state = _state | 1;
                if (_c.c.Value is not null? _c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._PRECEDES, this, default(RObjectType)): false)
                {
                    MλMatched(_c.c.Value);
                    goto L0;
                }
                MλFailed(_c.c.Value);
            }
            // Both keywords are spent, so the checkpoint is dropped and the rule fails.
            _c.c.Rollback();
L3:
            _c.c.Reset(_initialPosition);
            return default;
L4:
            _c.c.SyncParent();
            return CreateTriggerOrderingClause(tkOrder, _result);
        }
        
        /// <summary>
        /// Matches the fixed sequence NESTED TABLE name OF with no alternatives, so it needs no
        /// _state word. Each step is nested inside the previous step's success, and any mismatch or
        /// end of tokens falls through to the shared reset and default return.
        /// </summary>
        protected virtual global::Miberia.Ora.Sql.Ast.OraNestedTableOfClause NestedTableOfClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _c;
            _c = default;
            System.Int32 _initialPosition = 0;
            global::Zenletia.Parsers.Coco.Token tkNESTED = default;
            global::Zenletia.Parsers.Coco.Token tkTABLE = default;
            global::Miberia.AnsiSql.AST.SqlName nameMatch = default;
            global::Miberia.AnsiSql.AST.SqlName name = default;
            global::Zenletia.Parsers.Coco.Token tkOF = default;
            if (s.MλAlloc(ref _c))
            {
                _initialPosition = _c.c.RootIndex;
                if (_c.c.MoveNext())
                {
                    if (_c.c.Value is not null? _c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._NESTED_, this, default(RObjectType)): false)
                    {
                        MλMatched(_c.c.Value);
                        tkNESTED = _c.c.Value;
                        if (_c.c.MoveNext())
                        {
                            if (_c.c.Value is not null? _c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)): false)
                            {
                                MλMatched(_c.c.Value);
                                tkTABLE = _c.c.Value;
                                // The only checkpoint wraps Name, the one sub-rule, so the tokens
                                // it consumes can be committed or rolled back.
                                _c.c.Save();
                                {
                                    Fragment<Zenletia.Parsers.Coco.Token> _s;
                                    _s = _c.c.CreateFragment();
                                    nameMatch = Name(ref _s);
                                }
                                if (MλIsFail(nameMatch))
                                {
                                    _c.c.Rollback();
                                }
                                else
                                {
                                    _c.c.Sync();
                                    _c.c.Commit();
                                    name = nameMatch;
                                    // OF must follow the name; only its match reaches L0, where
                                    // the four parts are passed to CreateNestedTableOfClause.
                                    if (_c.c.MoveNext())
                                    {
                                        if (_c.c.Value is not null? _c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._OF, this, default(RObjectType)): false)
                                        {
                                            MλMatched(_c.c.Value);
                                            tkOF = _c.c.Value;
                                            goto L0;
                                        }
                                        MλFailed(_c.c.Value);
                                    }
                                }
                            }
                            else
                            {
                                MλFailed(_c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(_c.c.Value);
                    }
                }
            }
            // Every failure path in this method converges here.
            _c.c.Reset(_initialPosition);
            return default;
L0:
            _c.c.SyncParent();
            return CreateNestedTableOfClause(tkNESTED, tkTABLE, name, tkOF);
        }
    }
}
