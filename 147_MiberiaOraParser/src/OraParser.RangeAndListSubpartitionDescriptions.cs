/*
 * Parses Oracle subpartition descriptions, comma-separated lists of them and
 * list-or-composite-list partitioning, using backtracking matchers over a token Fragment. Each
 * method allocates a cursor from its input fragment and brackets every sub-rule call with Save. On
 * success the call is followed by Sync and Commit, and on failure by Rollback. A method that
 * succeeds calls SyncParent and passes what it captured to a Create… factory, while a failed match
 * resets the cursor to its root index and returns null. The three sequence methods share one loop,
 * and the other methods track optional elements in a uint bitmask, using goto labels to retry with
 * an element left out.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Immutable;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Ora.Parser{
	public partial class OraParser : SqlParser {

		/// <summary>
		/// Parses one or more RangeSubpartitionDesc items separated by commas, e.g. "d1, d2, d3"
		/// yields three descriptions and two comma tokens. On success the comma count is always one
		/// less than the item count. Returns null when even the first item fails.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraSubpartsSequence RangeSubpartitionDescSequence(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			int i27 = 0;
			Miberia.Ora.Sql.Ast.OraRangeSubpartitionDesc subdesc = null;
			IList<Miberia.Ora.Sql.Ast.OraRangeSubpartitionDesc> subdescs = null;
			Token comma = default(Token);
			Miberia.Ora.Sql.Ast.OraRangeSubpartitionDesc subpart = null;
			IList<Token> _commas = null;
			// The false branch never runs; it only gives check the anonymous type used for
			// per-iteration snapshots while starting it as null.
			var check = false ? new { commas = 0, subdesc = 0, comma = default(Token) } : null;
			if (s.MλAlloc(ref c)) { //RSubExpressionFragment
				i27 = c.c.RootIndex;
				c.c.Save();
				subdesc = this.RangeSubpartitionDesc(c.c.CreateFragment());
				// A failing first item leaves subdescs null and reaches the Reset below, so the
				// whole sequence fails.
				if (subdesc.MλIsFail()) {
					c.c.Rollback(); } else {
					c.c.Sync();
					c.c.Commit();
					MatcherOps.AddBinding(ref subdescs, subdesc);
					while (true) {
						c.c.Save();
						// Running out of tokens after a complete item ends the list successfully;
						// the rollback undoes this iteration's Save.
						if (!c.c.MoveNext()) {
							c.c.Rollback();
							goto use_694; }
						// Snapshot taken before this iteration adds anything, so a half-matched
						// "comma then bad item" can be undone after the loop.
						check = new {
							commas = _commas==null?0:_commas.Count,
							subdesc = subdescs==null?0:subdescs.Count,
							comma = comma };
						Token s67;
						// MoveNext has stepped onto the token after the last item; only a COMMA
						// continues the list, and anything else ends it.
						var i28 = (s67 = c.c.Value) == null ? false : s67.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType)); //RTokenMatcher
						if (!i28) {
							this.MλFailed(c.c.Value); break; //RTokenMatcher
						}
						this.MλMatched(c.c.Value);
						comma = c.c.Value;
						c.c.Save();
						// The item after the comma is parsed from a fresh fragment starting after
						// the comma token.
						subpart = this.RangeSubpartitionDesc(c.c.CreateFragment());
						if (subpart.MλIsFail()) {
							c.c.Rollback(); break; }
						c.c.Sync();
						c.c.Commit();
						MatcherOps.AddBinding(ref subdescs, subpart);
						if (comma.MλIsFail()) { // Is fail.
							break; }
						// A comma is stored only after the item following it has parsed, which
						// keeps the two lists in step.
						MatcherOps.AddBinding(ref _commas, comma);
						c.c.Commit();
					}
					// Trims both lists back to the last complete iteration and pops the
					// iteration's Save, so a trailing comma is left unconsumed. Example: for "d1,
					// d2, )" the second iteration's snapshot is 1 comma and 2 items. The item
					// after the second comma fails, so the result keeps 2 items and 1 comma, and
					// the cursor stops before that comma.
					MatcherOps.SetLength(_commas, check.commas);
					MatcherOps.SetLength(subdescs, check.subdesc);
					comma = check.comma;
					c.c.Rollback(); goto use_694; }}
			c.c.Reset(i27); //RSeqExpressionFragment
			return null;
			use_694:
			c.c.SyncParent();
			// With a single item, _commas is still null when passed on.
			return CreateRangeSubpartitionDescSequence(subdescs,_commas);
		}
		
		/// <summary>
		/// Same loop as RangeSubpartitionDescSequence, with ListSubpartitionDesc as the item rule
		/// and CreateListSubpartitionDescSequence as the factory.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraSubpartsSequence ListSubpartitionDescSequence(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			int i27 = 0;
			Miberia.Ora.Sql.Ast.OraListSubpartitionDesc subdesc = null;
			IList<Miberia.Ora.Sql.Ast.OraListSubpartitionDesc> subdescs = null;
			Token comma = default(Token);
			Miberia.Ora.Sql.Ast.OraListSubpartitionDesc subpart = null;
			IList<Token> _commas = null;
			var check = false ? new { commas = 0, subdesc = 0, comma = default(Token) } : null;
			if (s.MλAlloc(ref c)) { //RSubExpressionFragment
				i27 = c.c.RootIndex;
				c.c.Save();
				subdesc = this.ListSubpartitionDesc(c.c.CreateFragment());
				if (subdesc.MλIsFail()) {
					c.c.Rollback(); } else {
					c.c.Sync();
					c.c.Commit();
					MatcherOps.AddBinding(ref subdescs, subdesc);
					while (true) {
						c.c.Save();
						if (!c.c.MoveNext()) {
							c.c.Rollback();
							goto use_712; }
						check = new {
							commas = _commas==null?0:_commas.Count,
							subdesc = subdescs==null?0:subdescs.Count,
							comma = comma };
						Token s67;
						var i28 = (s67 = c.c.Value) == null ? false : s67.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType)); //RTokenMatcher
						if (!i28) {
							this.MλFailed(c.c.Value); break; //RTokenMatcher
						}
						this.MλMatched(c.c.Value);
						comma = c.c.Value;
						c.c.Save();
						subpart = this.ListSubpartitionDesc(c.c.CreateFragment());
						if (subpart.MλIsFail()) {
							c.c.Rollback(); break; }
						c.c.Sync();
						c.c.Commit();
						MatcherOps.AddBinding(ref subdescs, subpart);
						if (comma.MλIsFail()) { // Is fail.
							break; }
						MatcherOps.AddBinding(ref _commas, comma);
						c.c.Commit();
					}
					MatcherOps.SetLength(_commas, check.commas);
					MatcherOps.SetLength(subdescs, check.subdesc);
					comma = check.comma;
					c.c.Rollback(); goto use_712; }}
			c.c.Reset(i27); //RSeqExpressionFragment
			return null;
			use_712:
			c.c.SyncParent();
			return CreateListSubpartitionDescSequence(subdescs,_commas);
		}
		
		/// <summary>
		/// Same comma-list loop with IndividualHashPartitionItem as the item rule; the result is
		/// built by CreateIndividualHashSubpartsSequence.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraSubpartsSequence IndividualHashSubpartsSequence(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			int i27 = 0;
			Miberia.Ora.Sql.Ast.OraIndividualHashPartitionItem hashsub = null;
			IList<Miberia.Ora.Sql.Ast.OraIndividualHashPartitionItem> hashsubs = null;
			Token comma = default(Token);
			Miberia.Ora.Sql.Ast.OraIndividualHashPartitionItem subpart = null;
			IList<Token> _commas = null;
			var check = false ? new { commas = 0, hashsub = 0, comma = default(Token) } : null;
			if (s.MλAlloc(ref c)) { //RSubExpressionFragment
				i27 = c.c.RootIndex;
				c.c.Save();
				hashsub = this.IndividualHashPartitionItem(c.c.CreateFragment());
				if (hashsub.MλIsFail()) {
					c.c.Rollback(); } else {
					c.c.Sync();
					c.c.Commit();
					MatcherOps.AddBinding(ref hashsubs, hashsub);
					while (true) {
						c.c.Save();
						if (!c.c.MoveNext()) {
							c.c.Rollback();
							goto use_728; }
						check = new {
							commas = _commas==null?0:_commas.Count,
							hashsub = hashsubs==null?0:hashsubs.Count,
							comma = comma };
						Token s67;
						var i28 = (s67 = c.c.Value) == null ? false : s67.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType)); //RTokenMatcher
						if (!i28) {
							this.MλFailed(c.c.Value); break; //RTokenMatcher
						}
						this.MλMatched(c.c.Value);
						comma = c.c.Value;
						c.c.Save();
						subpart = this.IndividualHashPartitionItem(c.c.CreateFragment());
						if (subpart.MλIsFail()) {
							c.c.Rollback(); break; }
						c.c.Sync();
						c.c.Commit();
						MatcherOps.AddBinding(ref hashsubs, subpart);
						if (comma.MλIsFail()) { // Is fail.
							break; }
						MatcherOps.AddBinding(ref _commas, comma);
						c.c.Commit();
					}
					MatcherOps.SetLength(_commas, check.commas);
					MatcherOps.SetLength(hashsubs, check.hashsub);
					comma = check.comma;
					c.c.Rollback(); goto use_728; }}
			c.c.Reset(i27); //RSeqExpressionFragment
			return null;
			use_728:
			c.c.SyncParent();
			return CreateIndividualHashSubpartsSequence(hashsubs,_commas);
		}
		
		/// <summary>
		/// Matches SUBPARTITION, an optional Name and a required RangeValuesClause, then optional
		/// read-only, indexing, partitioning-storage and external-data clauses, in that order. Each
		/// optional element owns one bit of check: 16 name, 8 read-only, 4 indexing, 2 partitioning
		/// storage, 1 external data. A clear bit means the element may still be tried; a set bit
		/// means it has been given up and is treated as absent.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraRangeSubpartitionDesc RangeSubpartitionDesc(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			uint check = 0U;
			int i27 = 0;
			Token subpart = default(Token);
			Miberia.AnsiSql.AST.SqlName subname = null;
			Miberia.AnsiSql.AST.SqlName name1 = null;
			Miberia.Ora.Sql.Ast.OraRangeValuesClause rangeval10 = null;
			Miberia.Ora.Sql.Ast.OraRangeValuesClause rangeval = null;
			Miberia.Ora.Sql.Ast.OraReadOnlyClause roclause = null;
			Miberia.Ora.Sql.Ast.OraReadOnlyClause roclause22 = null;
			Miberia.Ora.Sql.Ast.OraIndexingClause indclause = null;
			Miberia.Ora.Sql.Ast.OraIndexingClause indclause31 = null;
			Miberia.Ora.Sql.Ast.OraPartitioningStorageClause partclause = null;
			Miberia.Ora.Sql.Ast.OraPartitioningStorageClause partclause37 = null;
			Miberia.Ora.Sql.Ast.OraExternalDataProps externaldata = null;
			Miberia.Ora.Sql.Ast.OraExternalDataProps externaldata43 = null;
			var savedExternaldata = externaldata43;
			var savedPartclause = partclause37;
			var savedIndclause = indclause31;
			var savedRoclause = roclause22;
			var savedName = name1;
			Fragment<Token> fragment;
			Token s67;
			bool i28;
			if (!s.MλAlloc(ref c)) { //RCapturePlus
				goto nextExternalData; }
			i27 = c.c.RootIndex;
			if (!c.c.MoveNext()) { //RTokenMatcher
				goto fail; }
			// The SUBPARTITION keyword is mandatory; a missing or different token goes straight to
			// fail.
			i28 = (s67 = c.c.Value) == null ? false : s67.MλMatch(Tokens._SUBPARTITION, this, default(RObjectType));
			if (!i28) { //RTokenMatcher
				this.MλFailed(c.c.Value);
				goto fail; }
			this.MλMatched(c.c.Value);
			subpart = c.c.Value;
			c.c.Save();
			// The mask is all ones except bit 16, so this clears the name's bit and lets nextName
			// later retry without a name. The outer Save just above is the point Restore returns
			// to.
			check &= 4294967279U;
			savedName = name1;
			c.c.Save();
			fragment = c.c.CreateFragment();
			subname = this.Name(ref fragment);
			if (subname.MλIsFail()) {
				c.c.Rollback(); goto nextName; }
			c.c.Sync();
			c.c.Commit();
			name1 = subname;
			afterName:
			c.c.Save();
			// If this fails after a name was taken, nextName restores the position before the name
			// and returns to afterName with name1 reset. That way a token the name consumed can be
			// read as the start of the range-values clause. A second failure here makes the method
			// fail.
			rangeval = this.RangeValuesClause(c.c.CreateFragment());
			if (rangeval.MλIsFail()) {
				c.c.Rollback(); goto nextName; }
			c.c.Sync();
			c.c.Commit();
			rangeval10 = rangeval;
			c.c.Save();
			check &= 4294967287U;
			savedRoclause = roclause22;
			c.c.Save();
			roclause = this.ReadOnlyClause(c.c.CreateFragment());
			if (roclause.MλIsFail()) {
				c.c.Rollback(); goto nextReadOnly; }
			c.c.Sync();
			c.c.Commit();
			roclause22 = roclause;
			afterReadOnly:
			c.c.Save();
			check &= 4294967291U;
			savedIndclause = indclause31;
			c.c.Save();
			indclause = this.IndexingClause(c.c.CreateFragment());
			if (indclause.MλIsFail()) {
				c.c.Rollback(); goto nextIndexing; }
			c.c.Sync();
			c.c.Commit();
			indclause31 = indclause;
			afterIndexing:
			c.c.Save();
			check &= 4294967293U;
			savedPartclause = partclause37;
			c.c.Save();
			partclause = this.PartitioningStorageClause(c.c.CreateFragment());
			if (partclause.MλIsFail()) {
				c.c.Rollback(); goto nextPartitioning; }
			c.c.Sync();
			c.c.Commit();
			partclause37 = partclause;
			afterPartitioning:
			c.c.Save();
			check &= 4294967294U;
			savedExternaldata = externaldata43;
			c.c.Save();
			externaldata = this.ExternalDataProps(c.c.CreateFragment());
			// Failure here falls into nextExternalData with bit 1 still clear, which restores the
			// position and succeeds with no external-data clause.
			if (externaldata.MλIsFail()) {
				c.c.Rollback(); }
			else {
				c.c.Sync();
				c.c.Commit();
				externaldata43 = externaldata;
				goto use_740; }
			// These labels form a chain from the latest optional element back to the earliest. On
			// its first visit each label retries from after its own element, treating it as
			// absent. When its bit is already set, the label rolls back its outer Save and falls
			// through to the previous element's label.
			nextExternalData:
			if ((check & 1U)==0U) {
				check |= 1U;
				c.c.Restore(); // Restoring captures.
				externaldata43 = savedExternaldata;
				goto use_740; }
			c.c.Rollback();
			nextPartitioning:
			if ((check & 2U)==0U) {
				check |= 2U;
				c.c.Restore(); // Restoring captures.
				partclause37 = savedPartclause;
				goto afterPartitioning; }
			c.c.Rollback();
			nextIndexing:
			if ((check & 4U)==0U) {
				check |= 4U;
				c.c.Restore(); // Restoring captures.
				indclause31 = savedIndclause;
				goto afterIndexing; }
			c.c.Rollback();
			nextReadOnly:
			if ((check & 8U)==0U) {
				check |= 8U;
				c.c.Restore(); // Restoring captures.
				roclause22 = savedRoclause;
				goto afterReadOnly; }
			c.c.Rollback();
			nextName:
			if ((check & 16U)==0U) {
				check |= 16U;
				c.c.Restore(); // Restoring captures.
				name1 = savedName;
				goto afterName; }
			c.c.Rollback();
			fail:
			c.c.Reset(i27);
			return null;
			use_740:
			c.c.SyncParent();
			// An element given up is passed as its saved value, which is null here because each
			// saved value was copied from a variable not yet assigned.
			return CreateRangeSubpartitionDesc(subpart, name1, rangeval10, roclause22, indclause31, partclause37, externaldata43);
		}
		
		/// <summary>
		/// Same shape as RangeSubpartitionDesc, with ListValuesClause as the required clause; the
		/// bit assignments and the retry chain are identical.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraListSubpartitionDesc ListSubpartitionDesc(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			uint check = 0U;
			int i27 = 0;
			Token subpart = default(Token);
			Miberia.AnsiSql.AST.SqlName subname = null;
			Miberia.AnsiSql.AST.SqlName name11 = null;
			Miberia.Ora.Sql.Ast.OraListValuesClause listval10 = null;
			Miberia.Ora.Sql.Ast.OraListValuesClause listval = null;
			Miberia.Ora.Sql.Ast.OraReadOnlyClause roclause = null;
			Miberia.Ora.Sql.Ast.OraReadOnlyClause roclause22 = null;
			Miberia.Ora.Sql.Ast.OraIndexingClause indclause = null;
			Miberia.Ora.Sql.Ast.OraIndexingClause indclause31 = null;
			Miberia.Ora.Sql.Ast.OraPartitioningStorageClause partclause = null;
			Miberia.Ora.Sql.Ast.OraPartitioningStorageClause partclause37 = null;
			Miberia.Ora.Sql.Ast.OraExternalDataProps externaldata = null;
			Miberia.Ora.Sql.Ast.OraExternalDataProps externaldata43 = null;
			var savedExternaldata = externaldata43;
			var savedPartclause = partclause37;
			var savedIndclause = indclause31;
			var savedRoclause = roclause22;
			var savedName = name11;
			Fragment<Token> fragment;
			Token s67;
			bool i28;
			if (!s.MλAlloc(ref c)) { //RCapturePlus
				goto nextExternalData; }
			i27 = c.c.RootIndex;
			if (!c.c.MoveNext()) { //RTokenMatcher
				goto fail; }
			i28 = (s67 = c.c.Value) == null ? false : s67.MλMatch(Tokens._SUBPARTITION, this, default(RObjectType));
			if (!i28) { //RTokenMatcher
				this.MλFailed(c.c.Value);
				goto fail; }
			this.MλMatched(c.c.Value);
			subpart = c.c.Value;
			c.c.Save();
			check &= 4294967279U;
			savedName = name11;
			c.c.Save();
			fragment = c.c.CreateFragment();
			subname = this.Name(ref fragment);
			if (subname.MλIsFail()) {
				c.c.Rollback(); goto nextName; }
			c.c.Sync();
			c.c.Commit();
			name11 = subname;
			afterName:
			c.c.Save();
			listval = this.ListValuesClause(c.c.CreateFragment());
			if (listval.MλIsFail()) {
				c.c.Rollback(); goto nextName; }
			c.c.Sync();
			c.c.Commit();
			listval10 = listval;
			c.c.Save();
			check &= 4294967287U;
			savedRoclause = roclause22;
			c.c.Save();
			roclause = this.ReadOnlyClause(c.c.CreateFragment());
			if (roclause.MλIsFail()) {
				c.c.Rollback(); goto nextReadOnly; }
			c.c.Sync();
			c.c.Commit();
			roclause22 = roclause;
			afterReadOnly:
			c.c.Save();
			check &= 4294967291U;
			savedIndclause = indclause31;
			c.c.Save();
			indclause = this.IndexingClause(c.c.CreateFragment());
			if (indclause.MλIsFail()) {
				c.c.Rollback(); goto nextIndexing; }
			c.c.Sync();
			c.c.Commit();
			indclause31 = indclause;
			afterIndexing:
			c.c.Save();
			check &= 4294967293U;
			savedPartclause = partclause37;
			c.c.Save();
			partclause = this.PartitioningStorageClause(c.c.CreateFragment());
			if (partclause.MλIsFail()) {
				c.c.Rollback(); goto nextPartitioning; }
			c.c.Sync();
			c.c.Commit();
			partclause37 = partclause;
			afterPartitioning:
			c.c.Save();
			check &= 4294967294U;
			savedExternaldata = externaldata43;
			c.c.Save();
			externaldata = this.ExternalDataProps(c.c.CreateFragment());
			if (externaldata.MλIsFail()) {
				c.c.Rollback(); }
			else {
				c.c.Sync();
				c.c.Commit();
				externaldata43 = externaldata;
				goto use_740; }
			nextExternalData:
			if ((check & 1U)==0U) {
				check |= 1U;
				c.c.Restore(); // Restoring captures.
				externaldata43 = savedExternaldata;
				goto use_740; }
			c.c.Rollback();
			nextPartitioning:
			if ((check & 2U)==0U) {
				check |= 2U;
				c.c.Restore(); // Restoring captures.
				partclause37 = savedPartclause;
				goto afterPartitioning; }
			c.c.Rollback();
			nextIndexing:
			if ((check & 4U)==0U) {
				check |= 4U;
				c.c.Restore(); // Restoring captures.
				indclause31 = savedIndclause;
				goto afterIndexing; }
			c.c.Rollback();
			nextReadOnly:
			if ((check & 8U)==0U) {
				check |= 8U;
				c.c.Restore(); // Restoring captures.
				roclause22 = savedRoclause;
				goto afterReadOnly; }
			c.c.Rollback();
			nextName:
			if ((check & 16U)==0U) {
				check |= 16U;
				c.c.Restore(); // Restoring captures.
				name11 = savedName;
				goto afterName; }
			c.c.Rollback();
			fail:
			c.c.Reset(i27);
			return null;
			use_740:
			c.c.SyncParent();
			return CreateListSubpartitionDesc(subpart, name11, listval10, roclause22, indclause31, partclause37, externaldata43);
		}
		
		/// <summary>
		/// Parses a required CommonListPartition, then optional CompositeListPartitions and
		/// ListPartition, both built on the common part. Bit 2 covers the composite part and bit 1
		/// the list part. The match succeeds only if at least one of the two optional parts
		/// matched.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraTablePartitioningClause ListOrCompositeListPartition(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			uint check = 0U;
			int i43 = 0;
			int i27 = 0;
			Miberia.Ora.Sql.Ast.OraCommonListPartition commonpart = null;
			Miberia.Ora.Sql.Ast.OraCommonListPartition commonpart46 = null;
			Miberia.Ora.Sql.Ast.OraCompositeListPartitions comppart = null;
			Miberia.Ora.Sql.Ast.OraCompositeListPartitions comppart45 = null;
			Slice<Token> _opt = default(Slice<Token>);
			Miberia.Ora.Sql.Ast.OraListPartition commondescs = null;
			Miberia.Ora.Sql.Ast.OraListPartition commondescs47 = null;
			var savedCommondescs = commondescs47;
			var savedComppart = comppart45;
			if (!s.MλAlloc(ref c)) { //RCapturePlus
				goto nextListPartition; }
			i27 = c.c.RootIndex;
			c.c.Save();
			// Without a common part there is nothing to retry, so failure goes straight to fail.
			commonpart = this.CommonListPartition(c.c.CreateFragment());
			if (commonpart.MλIsFail()) {
				c.c.Rollback(); goto fail; }
			c.c.Sync();
			c.c.Commit();
			commonpart46 = commonpart;
			c.c.Save();
			check &= 4294967293U;
			savedComppart = comppart45;
			c.c.Save();
			// On failure, nextCompositeList sets bit 2, restores the position and continues at
			// afterCompositeList with comppart45 left null.
			comppart = this.CompositeListPartitions(commonpart46, c.c.CreateFragment());
			if (comppart.MλIsFail()) {
				c.c.Rollback(); goto nextCompositeList; }
			c.c.Sync();
			c.c.Commit();
			comppart45 = comppart;
			afterCompositeList:
			i43 = c.c.RootIndex+1;
			c.c.Save();
			check &= 4294967294U;
			savedCommondescs = commondescs47;
			c.c.Save();
			commondescs = this.ListPartition(commonpart46, c.c.CreateFragment());
			if (commondescs.MλIsFail()) {
				c.c.Rollback(); goto nextListPartition; }
			c.c.Sync();
			c.c.Commit();
			commondescs47 = commondescs;
			afterListPartition:
			c.c.CreateSlice(i43, ref _opt);
			// Example: if both the composite and list parts failed, both bits are set. Control
			// then falls to nextListPartition and rolls back, falls to nextCompositeList and rolls
			// back again, and reaches fail.
			if (comppart45 != null || commondescs47 != null) {
				goto use_758; }
			nextListPartition:
			if ((check & 1U)==0U) {
				check |= 1U;
				c.c.Restore(); // Restoring captures.
				commondescs47 = savedCommondescs;
				goto afterListPartition; }
			c.c.Rollback();
			nextCompositeList:
			if ((check & 2U)==0U) {
				check |= 2U;
				c.c.Restore(); // Restoring captures.
				comppart45 = savedComppart;
				goto afterCompositeList; }
			c.c.Rollback();
			fail:
			c.c.Reset(i27);
			return null;
			use_758:
			c.c.SyncParent();
			// Either argument may be null, but not both.
			return CreateListOrCompositeListPartition(comppart45, commondescs47);
		}
		
		}

}
