/*
 * Parses the list-partition and reference-partition clauses of the Oracle dialect from a fragment
 * of tokens, as part of the partial OraParser class. The rule methods that match tokens each open
 * a fresh cursor on their fragment, test keyword tokens in place and hand nested rules a child
 * fragment. On success they build the node through the matching Create method; on failure they
 * reset the cursor to where they began and return null, which callers detect with
 * AnyTypeFail.MλIsFail. Optional elements are tried present first and, when something later fails,
 * retried absent, with one bit of __globalState per optional element recording that it has been
 * dropped. ListPartitionDescription descends through ListValuesClause, ListValues and
 * ListValuesSpecification down to NullOrLiteral, while ReferencePartitioning uses
 * ReferencePartitioningDescSequence for its optional trailing list.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser: SqlParser
    {
        /// <summary>
        /// Matches PARTITION, an optional Name, a required ListValuesClause, an optional
        /// TablePartitionDescription and an optional subpartition choice, in that order. A failure
        /// falls through the retry labels from the latest optional element back to the earliest:
        /// bit 0 is the subpartitions, bit 1 the table description, bit 2 the name. For example,
        /// PARTITION p VALUES (1) with nothing after it fails TablePartitionDescription and sets
        /// bit 1, then fails the subpartitions and sets bit 0, and still returns a node with both
        /// left empty.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraListPartitionDescription ListPartitionDescription(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
			var __λcursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			// Skip bits for the optional elements; the masks ~4, ~2 and ~1 below clear bits 2, 1
			// and 0 just before that element is tried, so each element gets a fresh
			// present-then-absent attempt.
			uint __globalState = 0;
			int __initialPos = 0;
			Zenletia.Parsers.Coco.Token _PARTITION1 = null;
			SqlName _listPartitionName1 = null, listPartitionName1 = null;
			Miberia.Ora.Sql.Ast.OraListValuesClause _listValuesClause1 = null, listValuesClause1 = null;
			Miberia.Ora.Sql.Ast.OraTablePartitionDescription _tablePartitionDescription1 = null, tablePartitionDescription1 = null;
			Zenletia.Common.AST.Choice<Miberia.Ora.Sql.Ast.OraSubpartitionSequenceOptions, Miberia.Ora.Sql.Ast.OraHashSubpartsByQuantity> _subpartitions1 = default(Zenletia.Common.AST.Choice<Miberia.Ora.Sql.Ast.OraSubpartitionSequenceOptions, Miberia.Ora.Sql.Ast.OraHashSubpartsByQuantity>), subpartitions1 = default(Zenletia.Common.AST.Choice<Miberia.Ora.Sql.Ast.OraSubpartitionSequenceOptions, Miberia.Ora.Sql.Ast.OraHashSubpartsByQuantity>);
			// The copies ending in 0 keep the value each optional element had before its attempt,
			// so a retry can put it back when the element is dropped.
			var subpartitions0 = subpartitions1;
			var tablePartitionDescription0 = tablePartitionDescription1;
			var listPartitionName0 = listPartitionName1;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> __λfragment;
			if (!s.MλAlloc(ref __λcursor))
			goto __subpartitions_retry;
			// The error path resets the cursor to this root index before returning null.
			__initialPos = __λcursor.c.RootIndex;
			if (!__λcursor.c.MoveNext())
			goto __current_choice_error;
			// PARTITION is required: end of input or any other token goes straight to the error
			// path without trying the retries.
			if (!(__λcursor.c.Value != null && __λcursor.c.Value.MλMatch<RObjectType>(Tokens._PARTITION, this, default(RObjectType))))
			{
			MλFailed(__λcursor.c.Value);
			goto __current_choice_error;
			}
			MλMatched(__λcursor.c.Value);
			_PARTITION1 = __λcursor.c.Value;
			__λcursor.c.Save();
			// Clearing bit 2 allows one later retry of the rule without the name.
			__globalState &= ~((uint)4);
			listPartitionName0 = listPartitionName1;
			__λcursor.c.Save();
			__λfragment = __λcursor.c.CreateFragment();
			// Name receives its fragment by ref, unlike the other nested rules here, which get a
			// fresh fragment passed in.
			_listPartitionName1 = Name(ref __λfragment);
			if (AnyTypeFail.MλIsFail(_listPartitionName1))
			{
			__λcursor.c.Rollback();
			goto __listPartitionName_retry;
			}
			// A successful nested rule is kept with Sync and Commit before its result is copied to
			// the variable the builder reads.
			__λcursor.c.Sync();
			__λcursor.c.Commit();
			listPartitionName1 = _listPartitionName1;
			// Reached after a parsed name and, from the name retry, with the name dropped and the
			// cursor restored to just after PARTITION.
			__listValuesClause_start:
			__λcursor.c.Save();
			_listValuesClause1 = ListValuesClause(__λcursor.c.CreateFragment());
			// ListValuesClause is required, so its failure goes to the name retry: if a name was
			// parsed the rule tries once more without it, otherwise it gives up.
			if (AnyTypeFail.MλIsFail(_listValuesClause1))
			{
			__λcursor.c.Rollback();
			goto __listPartitionName_retry;
			}
			__λcursor.c.Sync();
			__λcursor.c.Commit();
			listValuesClause1 = _listValuesClause1;
			__λcursor.c.Save();
			// Clears bit 1 before trying the optional table description.
			__globalState &= ~((uint)2);
			tablePartitionDescription0 = tablePartitionDescription1;
			__λcursor.c.Save();
			_tablePartitionDescription1 = TablePartitionDescription(__λcursor.c.CreateFragment());
			if (AnyTypeFail.MλIsFail(_tablePartitionDescription1))
			{
			__λcursor.c.Rollback();
			goto __tablePartitionDescription_retry;
			}
			__λcursor.c.Sync();
			__λcursor.c.Commit();
			tablePartitionDescription1 = _tablePartitionDescription1;
			// Reached after a parsed table description or, from its retry, with the description
			// dropped; bit 0 is cleared on every entry so the subpartition choice is tried again
			// from the restored position.
			__subpartitions_start:
			__λcursor.c.Save();
			__globalState &= ~((uint)1);
			subpartitions0 = subpartitions1;
			__λcursor.c.Save();
			_subpartitions1 = SubPartitionsSequenceOptionsOrHashSubpartsByQuantity(__λcursor.c.CreateFragment());
			// A parsed subpartition choice completes the rule at once; nothing after it is
			// checked.
			if (!AnyTypeFail.MλIsFail(_subpartitions1))
			{
			__λcursor.c.Sync();
			__λcursor.c.Commit();
			subpartitions1 = _subpartitions1;
			goto __current_choice_stop;
			}
			__λcursor.c.Rollback();
			__subpartitions_retry:
			if ((__globalState & (1u<<0)) == 0)
			{
			__globalState |= (1u<<0);
			__λcursor.c.Restore();
			subpartitions1 = subpartitions0;
			goto __current_choice_stop;
			}
			__λcursor.c.Rollback();
			__tablePartitionDescription_retry:
			if ((__globalState & (1u<<1)) == 0)
			{
			__globalState |= (1u<<1);
			__λcursor.c.Restore();
			tablePartitionDescription1 = tablePartitionDescription0;
			goto __subpartitions_start;
			}
			__λcursor.c.Rollback();
			__listPartitionName_retry:
			if ((__globalState & (1u<<2)) == 0)
			{
			__globalState |= (1u<<2);
			__λcursor.c.Restore();
			listPartitionName1 = listPartitionName0;
			goto __listValuesClause_start;
			}
			__λcursor.c.Rollback();
			// Every failure ends here, with the cursor reset to the start position and null
			// returned to the caller.
			__current_choice_error:
			__λcursor.c.Reset(__initialPos);
			return null;
			__current_choice_stop:
			__λcursor.c.SyncParent();
			return CreateListPartitionDescription(_PARTITION1, listPartitionName1, listValuesClause1, tablePartitionDescription1, subpartitions1);
        }

        /// <summary>
        /// Matches VALUES and LPAR, then an optional ListValues and an optional DEFAULT token, then
        /// RPAR; at least one of the list and DEFAULT must be present. Bit 1 marks the list as
        /// dropped and bit 0 marks DEFAULT as dropped. A failure at RPAR first retries without
        /// DEFAULT, then without the list, which sends control back to look for DEFAULT alone, so
        /// VALUES (DEFAULT) can still succeed when ListValues does not accept it.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraListValuesClause ListValuesClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
			var __λcursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint __globalState = 0;
			int __initialPos = 0;
			int __initialPos0 = 0;
			Zenletia.Parsers.Coco.Token _VALUES1 = null, _LPAR1 = null;
			Miberia.Ora.Sql.Ast.OraListValues _listValues2 = null, _listValues1 = null;
			Slice<Zenletia.Parsers.Coco.Token> __slice0 = default(Slice<Zenletia.Parsers.Coco.Token>);
			Zenletia.Parsers.Coco.Token _defaultTok1 = null, _RPAR1 = null;
			var _defaultTok0 = _defaultTok1;
			var _listValues0 = _listValues1;
			if (!s.MλAlloc(ref __λcursor))
			goto __defaultTok_retry;
			// VALUES and LPAR are both required and either mismatch fails the rule directly
			// through this reset position.
			__initialPos0 = __λcursor.c.RootIndex;
			if (!__λcursor.c.MoveNext())
			goto __current_choice_reset;
			if (!(__λcursor.c.Value != null && __λcursor.c.Value.MλMatch<RObjectType>(Tokens._VALUES, this, default(RObjectType))))
			{
			MλFailed(__λcursor.c.Value);
			goto __current_choice_reset;
			}
			MλMatched(__λcursor.c.Value);
			_VALUES1 = __λcursor.c.Value;
			if (!__λcursor.c.MoveNext())
			goto __current_choice_reset;
			if (!(__λcursor.c.Value != null && __λcursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType))))
			{
			MλFailed(__λcursor.c.Value);
			goto __current_choice_reset;
			}
			MλMatched(__λcursor.c.Value);
			_LPAR1 = __λcursor.c.Value;
			__λcursor.c.Save();
			__globalState &= ~((uint)2);
			_listValues0 = _listValues1;
			__λcursor.c.Save();
			_listValues2 = ListValues(__λcursor.c.CreateFragment());
			// A failed list is not fatal: the retry marks it absent and goes on to look for
			// DEFAULT at the same position.
			if (AnyTypeFail.MλIsFail(_listValues2))
			{
			__λcursor.c.Rollback();
			goto __listValues_retry;
			}
			__λcursor.c.Sync();
			__λcursor.c.Commit();
			_listValues1 = _listValues2;
			__slice0Start:
			__initialPos = __λcursor.c.RootIndex + 1;
			__λcursor.c.Save();
			// Running out of tokens here marks DEFAULT absent at once, with no retry for it; RPAR
			// is still required below.
			if (!__λcursor.c.MoveNext())
			__globalState |= (1u<<0); else
			{
			__globalState &= ~((uint)1);
			_defaultTok0 = _defaultTok1;
			// A token other than DEFAULT drops it through the retry, which restores the cursor so
			// that token can then be tested as RPAR.
			if (!(__λcursor.c.Value != null && __λcursor.c.Value.MλMatch<RObjectType>(Tokens._DEFAULT, this, default(RObjectType))))
			{
			MλFailed(__λcursor.c.Value);
			goto __defaultTok_retry;
			}
			MλMatched(__λcursor.c.Value);
			_defaultTok1 = __λcursor.c.Value;
			}
			__slice0End:
			__λcursor.c.CreateSlice(__initialPos, ref __slice0);
			// The close is accepted only if the list, DEFAULT or both were matched; VALUES () with
			// neither falls into the retries, sets both bits and fails.
			if (_listValues1 != null || _defaultTok1 != null)
			{
			if (__λcursor.c.MoveNext())
			{
			if (!(__λcursor.c.Value != null && __λcursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType))))
			MλFailed(__λcursor.c.Value); else
			{
			MλMatched(__λcursor.c.Value);
			_RPAR1 = __λcursor.c.Value;
			goto __current_choice_stop;
			}
			}
			}
			// A missing or wrong RPAR lands here too: if DEFAULT was matched it is dropped and the
			// close is looked for again at the restored position.
			__defaultTok_retry:
			if ((__globalState & (1u<<0)) == 0)
			{
			__λcursor.c.Restore();
			__globalState |= (1u<<0);
			_defaultTok1 = _defaultTok0;
			goto __slice0End;
			}
			__λcursor.c.Rollback();
			// Once DEFAULT is exhausted, a parsed list is dropped and the search restarts at the
			// slice, trying DEFAULT alone; with both bits set the rule fails.
			__listValues_retry:
			if ((__globalState & (1u<<1)) == 0)
			{
			__globalState |= (1u<<1);
			__λcursor.c.Restore();
			_listValues1 = _listValues0;
			goto __slice0Start;
			}
			__λcursor.c.Rollback();
			// Resets the cursor to the position before VALUES and returns null through the error
			// label.
			__current_choice_reset:
			__λcursor.c.Reset(__initialPos0);
			goto __current_choice_error;
			__current_choice_stop:
			__λcursor.c.SyncParent();
			return CreateListValuesClause(_VALUES1, _LPAR1, _listValues1, _defaultTok1, _RPAR1);
			__current_choice_error:
			return null;
        }

        /// <summary>
        /// Parses a comma-separated sequence of ListValuesSpecification, at least one and at most
        /// Int32.MaxValue, through the base Seq helper; the specifications and the separating COMMA
        /// tokens come back in two lists passed to CreateListValues. There is no optional element,
        /// so a failed sequence rolls back, resets the cursor and returns null without retries.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraListValues ListValues(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
			var __λcursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int __initialPos = 0;
			IList<Miberia.Ora.Sql.Ast.OraListValuesSpecification> _values0 = null;
			IList<Zenletia.Parsers.Coco.Token> _COMMA0 = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> __λfragment;
			if (s.MλAlloc(ref __λcursor))
			{
			__initialPos = __λcursor.c.RootIndex;
			__λcursor.c.Save();
			__λfragment = __λcursor.c.CreateFragment();
			// Seq reports failure through its bool result, checked with NullableFail.MλIsFail; the
			// lambda calls ListValuesSpecification on this parser for each element.
			if (!NullableFail.MλIsFail<bool>(base.Seq<Miberia.Ora.Sql.Ast.OraListValuesSpecification, OraParser>(this, ref __λfragment, 
															new SequenceElementParser<Miberia.Ora.Sql.Ast.OraListValuesSpecification, OraParser>(((p, s__0) => p.ListValuesSpecification(s__0))), 
															Tokens._COMMA, ref _values0, ref _COMMA0, false, 1, Int32.MaxValue))) 
			{
			__λcursor.c.Sync();
			__λcursor.c.Commit();
			goto __current_choice_stop;
			}
			__λcursor.c.Rollback();
			}
			__λcursor.c.Reset(__initialPos);
			goto __current_choice_error;
			__current_choice_stop:
			__λcursor.c.SyncParent();
			return CreateListValues(_values0, _COMMA0);
			__current_choice_error:
			return null;
        }

        /// <summary>
        /// Parses one list value: an optional LPAR, a comma-separated list of at least one
        /// NullOrLiteral, and an RPAR that is tested only when the LPAR matched. Bit 1 marks the
        /// LPAR as dropped and bit 0 the RPAR. For example, (1, 2) keeps both parentheses and two
        /// values, while a bare 1 fails the LPAR test, sets bit 1 and parses the list from the same
        /// position.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraListValuesSpecification ListValuesSpecification(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
			var __λcursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint __globalState = 0;
			int __initialPos = 0;
			Zenletia.Parsers.Coco.Token _LPAR1 = null;
			IList<Miberia.Ora.Sql.Ast.OraNullOrLiteral> _list0 = null;
			IList<Zenletia.Parsers.Coco.Token> __comma0 = null;
			Zenletia.Parsers.Coco.Token _RPAR1 = null;
			var __rPar0 = _RPAR1;
			var __lPar0 = _LPAR1;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> __λfragment;
			if (!s.MλAlloc(ref __λcursor))
			goto __rPar_retry;
			__initialPos = __λcursor.c.RootIndex;
			__λcursor.c.Save();
			// At the end of input the LPAR is marked absent straight away, so a later list failure
			// has no retry left and fails the rule.
			if (!__λcursor.c.MoveNext())
			__globalState |= (1u<<1); else
			{
			__globalState &= ~((uint)2);
			__lPar0 = _LPAR1;
			if (!(__λcursor.c.Value != null && __λcursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType))))
			{
			MλFailed(__λcursor.c.Value);
			goto __lPar_retry;
			}
			MλMatched(__λcursor.c.Value);
			_LPAR1 = __λcursor.c.Value;
			}
			__current_option_start:
			__λcursor.c.Save();
			__λfragment = __λcursor.c.CreateFragment();
			// If the list fails, the rule retries once from the same start without the LPAR, so
			// the LPAR token is handed to NullOrLiteral as part of the first value; after that
			// retry it fails.
			if (NullableFail.MλIsFail<bool>(base.Seq<Miberia.Ora.Sql.Ast.OraNullOrLiteral, OraParser>(this, ref __λfragment, 
															new SequenceElementParser<Miberia.Ora.Sql.Ast.OraNullOrLiteral, OraParser>(((p, s__0) => p.NullOrLiteral(s__0))), 
															Tokens._COMMA, ref _list0, ref __comma0, false, 1, Int32.MaxValue))) 
			goto __current_option_error;
			__λcursor.c.Sync();
			__λcursor.c.Commit();
			__λcursor.c.Save();
			// If no token follows the list, RPAR is marked absent and the specification ends
			// successfully.
			if (!__λcursor.c.MoveNext())
			{
			__globalState |= (1u<<0);
			goto __current_option_end;
			}
			__globalState &= ~((uint)1);
			__rPar0 = _RPAR1;
			// Without an LPAR the next token is not tested and control goes to the RPAR retry,
			// which restores the cursor so that token is left for the caller.
			if (_LPAR1 != null) {
			if (!(__λcursor.c.Value != null && __λcursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType))))
			MλFailed(__λcursor.c.Value); else
			{
			MλMatched(__λcursor.c.Value);
			_RPAR1 = __λcursor.c.Value;
			goto __current_option_end;
			}
			}
			// First RPAR failure, or no LPAR: mark RPAR absent, put back its previous value and
			// finish successfully.
			__rPar_retry:
			if ((__globalState & (1u<<0)) == 0)
			{
			__λcursor.c.Restore();
			__globalState |= (1u<<0);
			_RPAR1 = __rPar0;
			goto __current_option_end;
			}
			__λcursor.c.Rollback();
			// Also reached from a failed list: if the LPAR was matched, it is dropped and the list
			// is parsed again from the restored start.
			__lPar_retry:
			if ((__globalState & (1u<<1)) == 0)
			{
			__λcursor.c.Restore();
			__globalState |= (1u<<1);
			_LPAR1 = __lPar0;
			goto __current_option_start;
			}
			__λcursor.c.Rollback();
			__λcursor.c.Reset(__initialPos);
			goto __current_choice_error;
			__current_option_error:
			__λcursor.c.Rollback();
			goto __lPar_retry;
			__current_option_end:
			__λcursor.c.SyncParent();
			return CreateListValuesSpecification(_LPAR1, _list0, __comma0, _RPAR1);
			__current_choice_error:
			return null;
        }

        /// <summary>
        /// Parses one value as an optional NULL token followed by an optional Expression, and needs
        /// at least one of them. NULL is tried first, so a leading NULL keyword is kept as the
        /// token and Expression starts at the next token. Bit 1 marks NULL as dropped and bit 0 the
        /// expression. For example, NULL followed by a COMMA matches NULL, fails Expression on the
        /// comma, drops it and returns the NULL token alone.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraNullOrLiteral NullOrLiteral(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
			var __λcursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint __globalState = 0;
			int __initialPos = 0, __initialPos0 = 0;
			Zenletia.Parsers.Coco.Token _NULL1 = null;
			Slice<Zenletia.Parsers.Coco.Token> __slice0 = default(Slice<Zenletia.Parsers.Coco.Token>);
			Miberia.AnsiSql.AST.SqlExpr _expression1 = null, expression1 = null;
			var expression0 = expression1;
			var _NULL0 = _NULL1;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> __λfragment;
			if (!s.MλAlloc(ref __λcursor))
			goto __expression_retry;
			__initialPos0 = __λcursor.c.RootIndex;
			__λcursor.c.Save();
			// At the end of input NULL is marked absent without a test, so once Expression fails
			// there is no second try and the rule fails.
			if (!__λcursor.c.MoveNext())
			__globalState |= (1u<<1); else
			{
			__globalState &= ~((uint)2);
			_NULL0 = _NULL1;
			// Any other token drops NULL through its retry, which restores the cursor and starts
			// the expression at that token.
			if (!(__λcursor.c.Value != null && __λcursor.c.Value.MλMatch<RObjectType>(Tokens._NULL, this, default(RObjectType))))
			{
			MλFailed(__λcursor.c.Value);
			goto __null_retry;
			}
			MλMatched(__λcursor.c.Value);
			_NULL1 = __λcursor.c.Value;
			}
			__current_option_start:
			__initialPos = __λcursor.c.RootIndex + 1;
			__λcursor.c.Save();
			__globalState &= ~((uint)1);
			expression0 = expression1;
			__λcursor.c.Save();
			__λfragment = __λcursor.c.CreateFragment();
			_expression1 = this.Expression(ref __λfragment);
			// A failed expression is dropped once; the check below then decides whether NULL alone
			// is enough.
			if (AnyTypeFail.MλIsFail(_expression1))
			{
			__λcursor.c.Rollback();
			goto __expression_retry;
			}
			__λcursor.c.Sync();
			__λcursor.c.Commit();
			expression1 = _expression1;
			__slice0End:
			__λcursor.c.CreateSlice(__initialPos, ref __slice0);
			// Succeeds when NULL, the expression or both matched; with neither, control falls into
			// the retries, which end in failure because both bits are then set.
			if (_NULL1 != null || expression1 != null)
			goto __current_option_end;
			__expression_retry:
			if ((__globalState & (1u<<0)) == 0)
			{
			__globalState |= (1u<<0);
			__λcursor.c.Restore();
			expression1 = expression0;
			goto __slice0End;
			}
			__λcursor.c.Rollback();
			__null_retry:
			if ((__globalState & (1u<<1)) == 0)
			{
			__λcursor.c.Restore();
			__globalState |= (1u<<1);
			_NULL1 = _NULL0;
			goto __current_option_start;
			}
			__λcursor.c.Rollback();
			__λcursor.c.Reset(__initialPos0);
			goto __current_option_error;
			__current_option_end:
			__λcursor.c.SyncParent();
			return CreateNullOrLiteral(_NULL1, expression1);
			__current_option_error:
			return null;
        }

        protected virtual Miberia.Ora.Sql.Ast.OraHashSubpartsByQuantity HashSubpartsByQuantity(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            return null;
        }

        /// <summary>
        /// Matches PARTITION BY REFERENCE ( Name ) with every part required, then an optional
        /// ReferencePartitioningDescSequence tracked by bit 0. Any failure in the required part
        /// resets the cursor to the start and returns null; a failed sequence is only dropped, and
        /// the rule still succeeds with a null sequence.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraReferencePartitioning ReferencePartitioning(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
			var __λcursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint __globalState = 0;
			int __initialPos = 0;
			Zenletia.Parsers.Coco.Token _PARTITION1 = null, _BY1 = null, _REFERENCE1 = null, _LPAR1 = null, _RPAR1 = null;
			Miberia.AnsiSql.AST.SqlName _referencePartitioningName0 = null, _referencePartitioningName1 = null;
			Miberia.Ora.Sql.Ast.OraReferencePartitioningDescSequence _sequence2 = null, _sequence1 = null;
			var _sequence0 = _sequence1;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> __λfragment;
			if (s.MλAlloc(ref __λcursor))
			{
			__initialPos = __λcursor.c.RootIndex;
			if (!__λcursor.c.MoveNext())
			goto __current_choice_error;
			if (!(__λcursor.c.Value != null && __λcursor.c.Value.MλMatch<RObjectType>(Tokens._PARTITION, this, default(RObjectType))))
			{
			MλFailed(__λcursor.c.Value);
			goto __current_choice_error;
			}
			MλMatched(__λcursor.c.Value);
			_PARTITION1 = __λcursor.c.Value;
			if (!__λcursor.c.MoveNext())
			goto __current_choice_error;
			if (!(__λcursor.c.Value != null && __λcursor.c.Value.MλMatch<RObjectType>(Tokens._BY, this, default(RObjectType))))
			{
			MλFailed(__λcursor.c.Value);
			goto __current_choice_error;
			}
			MλMatched(__λcursor.c.Value);
			_BY1 = __λcursor.c.Value;
			if (!__λcursor.c.MoveNext())
			goto __current_choice_error;
			if (!(__λcursor.c.Value != null && __λcursor.c.Value.MλMatch<RObjectType>(Tokens._REFERENCE, this, default(RObjectType))))
			{
			MλFailed(__λcursor.c.Value);
			goto __current_choice_error;
			}
			MλMatched(__λcursor.c.Value);
			_REFERENCE1 = __λcursor.c.Value;
			if (!__λcursor.c.MoveNext())
			goto __current_choice_error;
			if (!(__λcursor.c.Value != null && __λcursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType))))
			{
			MλFailed(__λcursor.c.Value);
			goto __current_choice_error;
			}
			MλMatched(__λcursor.c.Value);
			_LPAR1 = __λcursor.c.Value;
			__λcursor.c.Save();
			__λfragment = __λcursor.c.CreateFragment();
			_referencePartitioningName0 = Name(ref __λfragment);
			// The name between the parentheses is required here, unlike the optional partition
			// name in ListPartitionDescription; its failure ends the rule.
			if (AnyTypeFail.MλIsFail(_referencePartitioningName0))
			{
			__λcursor.c.Rollback();
			goto __current_choice_error;
			}
			__λcursor.c.Sync();
			__λcursor.c.Commit();
			_referencePartitioningName1 = _referencePartitioningName0;
			if (!__λcursor.c.MoveNext())
			goto __current_choice_error;
			if (!(__λcursor.c.Value != null && __λcursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType))))
			{
			MλFailed(__λcursor.c.Value);
			goto __current_choice_error;
			}
			MλMatched(__λcursor.c.Value);
			_RPAR1 = __λcursor.c.Value;
			__λcursor.c.Save();
			// Clears bit 0 before trying the optional sequence.
			__globalState &= ~((uint)1);
			_sequence0 = _sequence1;
			__λcursor.c.Save();
			_sequence2 = ReferencePartitioningDescSequence(__λcursor.c.CreateFragment());
			if (AnyTypeFail.MλIsFail(_sequence2))
			{
			__λcursor.c.Rollback();
			}
			else
			{
			__λcursor.c.Sync();
			__λcursor.c.Commit();
			_sequence1 = _sequence2;
			goto __current_choice_stop;
			}
			}
			// Reached after a failed sequence: the first time, it is marked absent, its previous
			// null value is put back and the rule finishes with the required prefix alone.
			if ((__globalState & (1u<<0)) == 0)
			{
			__globalState |= (1u<<0);
			__λcursor.c.Restore();
			_sequence1 = _sequence0;
			goto __current_choice_stop;
			}
			__λcursor.c.Rollback();
			__current_choice_error:
			__λcursor.c.Reset(__initialPos);
			return null;
			__current_choice_stop:
			__λcursor.c.SyncParent();
			return CreateReferencePartitioning(_PARTITION1, _BY1, _REFERENCE1, _LPAR1, _referencePartitioningName1, _RPAR1, _sequence1);
        }

        /// <summary>
        /// Matches LPAR, a comma-separated list of at least one ReferencePartitioningDesc and RPAR,
        /// all required and with no retries. The descriptors are gathered in __lPar0 and the commas
        /// in __comma0; a mismatched token or end of input falls out of the nested blocks to the
        /// reset, and a failed list rolls back first through __sequence0_error.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraReferencePartitioningDescSequence ReferencePartitioningDescSequence(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
			var __λcursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int __initialPos = 0;
			Zenletia.Parsers.Coco.Token _LPAR1 = null;
			IList<Miberia.Ora.Sql.Ast.OraReferencePartitioningDesc> __lPar0 = null;
			IList<Zenletia.Parsers.Coco.Token> __comma0 = null;
			Zenletia.Parsers.Coco.Token _RPAR1 = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> __λfragment;
			if (s.MλAlloc(ref __λcursor))
			{
			__initialPos = __λcursor.c.RootIndex;
			if (__λcursor.c.MoveNext())
			{
			if (!(__λcursor.c.Value != null && __λcursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType))))
			MλFailed(__λcursor.c.Value); else
			{
			MλMatched(__λcursor.c.Value);
			_LPAR1 = __λcursor.c.Value;
			__λcursor.c.Save();
			__λfragment = __λcursor.c.CreateFragment();
			if (NullableFail.MλIsFail<bool>(base.Seq<Miberia.Ora.Sql.Ast.OraReferencePartitioningDesc, OraParser>(this, ref __λfragment, 
															new SequenceElementParser<Miberia.Ora.Sql.Ast.OraReferencePartitioningDesc
																, OraParser
															>(((p, s__0) => p.ReferencePartitioningDesc(s__0))), 
															Tokens._COMMA, ref __lPar0, ref __comma0, 
															false, 1, Int32.MaxValue))) 
			goto __sequence0_error;
			__λcursor.c.Sync();
			__λcursor.c.Commit();
			if (__λcursor.c.MoveNext())
			{
			if (!(__λcursor.c.Value != null && __λcursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType))))
			MλFailed(__λcursor.c.Value); else
			{
			MλMatched(__λcursor.c.Value);
			_RPAR1 = __λcursor.c.Value;
			goto __current_choice_stop;
			}
			}
			}
			}
			}
			// Every failure path ends here, with the cursor reset to the start and null returned.
			__current_choice_reset:
			__λcursor.c.Reset(__initialPos);
			goto __current_choice_error;
			__sequence0_error:
			__λcursor.c.Rollback();
			goto __current_choice_reset;
			__current_choice_stop:
			__λcursor.c.SyncParent();
			return CreateReferencePartitioningDescSequence(_LPAR1, __lPar0, __comma0, _RPAR1);
			__current_choice_error:
			return null;
        }
    }
}
