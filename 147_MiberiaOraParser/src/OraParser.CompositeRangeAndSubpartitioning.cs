/*
 * Recursive-descent rules for composite range partitioning and for the subpartitioning clauses
 * under it, each reading tokens through a cursor over its input fragment and returning an AST
 * node, or null on failure. Each rule allocates a cursor, records its root index, and calls
 * sub-rules on fragments created at the current position, syncing and committing after each
 * success before reading the next part. A failing rule resets the cursor to its recorded root
 * before returning null. Where a rule has optional parts or alternatives, bits in a local uint
 * mark each fallback or alternative as used, so the goto jumps between labels cannot repeat one.
 * The three subpartition-by rules share TableSubpartitioningClause and pass it the SUBPARTITION
 * token their caller already matched.
 */
using System.Collections.Generic;
using S=Zenletia.Parsers.Coco;
using Ast=Zenletia.Common.AST;
using M=Zenletia.Common.Tools.Parser;
using Matcher=Zenletia.Matchine.Runtime.Matcher;
using FailTest=Zenletia.Matchine.Runtime.FailTest;
using Runtime=Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.Parser;


namespace Miberia.Ora.Parser
{
	public partial class OraParser: SqlParser
	{
		/// <summary>
		/// Parses a range partitioning part, a subpartition option, then a parenthesized,
		/// comma-separated list of range partition descriptions. Every part is required: a failed
		/// sub-rule, a missing token or a wrong token jumps to Label0, which resets to the root and
		/// returns null. For a list of two descriptions, partition_descriptions gets two items and
		/// separators gets the one comma between them.
		/// </summary>
		protected virtual OraCompositeRangePartitions CompositeRangePartitions(in Runtime.Collections.Fragment<S::Token> s)
		{

			var c = default(Runtime::CursorForFragment<S::Token>);
			var root = 0;
			Miberia.Ora.Sql.Ast.OraPartitionByRange subResult1 = null;
			Miberia.Ora.Sql.Ast.OraPartitionByRange partRange = null;
			Miberia.Ora.Sql.Ast.OraSubPartitionOption subResult2 = null;
			Miberia.Ora.Sql.Ast.OraSubPartitionOption partOptions = null;
			S::Token lparN = null;
			IList<Miberia.Ora.Sql.Ast.OraRangePartitionDesc> partition_descriptions = null;
			IList<S::Token> separators = null;
			S::Token rparN = null;
			if(s.MλAlloc(ref c))
			{
				root = c.c.RootIndex;
				// Each sub-rule gets its own fragment starting at this saved point; on failure the
				// point is rolled back and the whole rule fails, so the parts are read strictly in
				// order.
				c.c.Save();
				{ // Parenthesis
					var p = this;
					var s5 = c.c.CreateFragment();
					subResult1 = p.PartitionByRange(in s5);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(subResult1))
					{
						c.c.Rollback();
						goto Label0;
					}
					c.c.Sync();
					c.c.Commit();
					partRange = subResult1;
				}
				c.c.Save();
				{ // Class
					var p = this;
					var s6 = c.c.CreateFragment();
					subResult2 = p.SubPartitionOption(in s6);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(subResult2))
					{
						c.c.Rollback();
						goto Label0;
					}
					c.c.Sync();
					c.c.Commit();
					partOptions = subResult2;
				}
				// If no token follows the subpartition option, this block is skipped and control
				// falls into Label0, so the opening parenthesis is mandatory.
				if ((c.c.MoveNext()))
				{
					{ // Match
						var temp__1 = c.c.Value;
						if(temp__1 == null ? true : !((temp__1).MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(Matcher.RObjectType))))
						{
							MλFailed(c.c.Value);
							goto Label0;
						}
						MλMatched(c.c.Value);
						
						lparN = c.c.Value;
					}
					{ // List
						c.c.Save();
						var s7 = c.c.CreateFragment();
						// Seq fills partition_descriptions and separators through ref; a fail
						// result rolls back the list's save point and fails the rule.
						if (FailTest.Nullable.MatcherOps.MλIsFail(Seq<OraRangePartitionDesc, OraParser>(this, ref s7, new SequenceElementParser<Miberia.Ora.Sql.Ast.OraRangePartitionDesc, OraParser>((p, s2) => p.RangePartitionDesc(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref partition_descriptions, ref separators, false, 1, int.MaxValue)))
						{
							c.c.Rollback();
							goto Label0;
						}
						c.c.Sync();
						c.c.Commit();
					}
					// A missing closing parenthesis also drops out to Label0; only a matched RPAR
					// reaches the success label.
					if ((c.c.MoveNext()))
					{ // Match
						var temp__2 = c.c.Value;
						if(temp__2 == null ? true : !((temp__2).MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(Matcher.RObjectType))))
						{
							MλFailed(c.c.Value);
							goto Label0;
						}
						MλMatched(c.c.Value);
						
						rparN = c.c.Value;
						goto Label1;
					}
				}
			}
			Label0:
			c.c.Reset(root);
			goto Label2;
			Label1:
			c.c.SyncParent();
			return CreateCompositeRangePartitions(partRange, partOptions, lparN, partition_descriptions, separators, rparN);
			Label2:
			return null;
		}
		/// <summary>
		/// Parses BY, then one of HASH, LIST or RANGE, then a parenthesized name list, after a
		/// SUBPARTITION token the caller has already matched and passes in. The alternatives are
		/// tried in the order HASH, LIST, RANGE, all on the same token. Whichever one matches jumps
		/// to Label0, so kwHash holds the keyword actually read, not only HASH. The column list is
		/// required after every keyword. For "BY LIST (a, b)", HASH fails, LIST matches, and
		/// columns gets the name list for a and b.
		/// </summary>
		protected virtual OraTableSubpartitioningClause TableSubpartitioningClause(S::Token subpartition, in Runtime.Collections.Fragment<S::Token> s)
		{

			var c = default(Runtime::CursorForFragment<S::Token>);
			var Λοp_st = default(uint);
			var rootIndex_p_estado =0;
			S::Token kwBy = null;
			S::Token kwHash = null;
			S::Token lparN = null;
			Miberia.AnsiSql.AST.SqlNameList subResult = null;
			Miberia.AnsiSql.AST.SqlNameList columns = null;
			S::Token rparN = null;
			if(!s.MλAlloc(ref c))
			{
				goto Label1;
			}
			rootIndex_p_estado = c.c.RootIndex;
			if(!(c.c.MoveNext()))
			{
				goto Label3;
			}
			{ // Match
				var temp__3 = c.c.Value;
				if(temp__3 == null ? true : !((temp__3).MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._BY, this, default(Matcher.RObjectType))))
				{
					MλFailed(c.c.Value);
					goto Label3;
				}
				MλMatched(c.c.Value);
				
				kwBy = c.c.Value;
			}
			if(!(c.c.MoveNext()))
			{
				goto Label3;
			}
			// This save point is the keyword position that each alternative is retried from.
			c.c.Save();
			// The masks clear bit value 2 (RANGE tried) and bit value 1 (LIST tried); HASH needs
			// no bit because it is tested first and only once.
			Λοp_st &= 4294967293u;
			Λοp_st &= 4294967294u;
			{ // Match
				var temp__4 = c.c.Value;
				if(temp__4 == null ? true : !((temp__4).MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._HASH, this, default(Matcher.RObjectType))))
				{
					MλFailed(c.c.Value);
					// On a HASH mismatch the cursor is still at the saved keyword, so control
					// skips the Restore at Label1 and goes straight to the LIST attempt.
					goto Label2;
				}
				MλMatched(c.c.Value);
			}
			// Shared tail for all three keywords: the matched keyword is stored, then '(' NameList
			// ')' must follow. A failure anywhere here goes to Label1, which restores the keyword
			// position so the next untried alternative can test it.
			Label0:
			kwHash = c.c.Value;
			if((c.c.MoveNext()))
			{
				{ // Match
					var temp__5 = c.c.Value;
					if(temp__5 == null ? true : !((temp__5).MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(Matcher.RObjectType))))
					{
						MλFailed(c.c.Value);
						goto Label1;
					}
					MλMatched(c.c.Value);
					
					lparN = c.c.Value;
				}
				c.c.Save();
				{ // Parenthesis
					var p = this;
					var t = c.c.CreateFragment();
					subResult = p.NameList(ref t);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(subResult))
					{
						c.c.Rollback();
						goto Label1;
					}
					c.c.Sync();
					c.c.Commit();
					columns = subResult;
				}
				if((c.c.MoveNext()))
				{ // Match
					var temp__6 = c.c.Value;
					if(temp__6 == null ? true : !((temp__6).MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(Matcher.RObjectType))))
					{
						MλFailed(c.c.Value);
						goto Label1;
					}
					MλMatched(c.c.Value);
					
					rparN = c.c.Value;
					goto Label4;
				}
			}
			Label1:
			c.c.Restore();
			Label2:
			if(((Λοp_st & 1u) == 0u))
			{
				Λοp_st |= 1u;
				{ // Match
					var temp__7 = c.c.Value;
					if(temp__7 == null ? true : !((temp__7).MλMatch<Matcher.RObjectType>(Tokens._LIST, this, default(Matcher.RObjectType))))
					{
						MλFailed(c.c.Value);
						goto Label6;
					}
					MλMatched(c.c.Value);
					goto Label0;
				}
				Label6:;
			}
			if(((Λοp_st & 2u) == 0u))
			{
				Λοp_st |= 2u;
				{ // Match
					var temp__8 = c.c.Value;
					if(temp__8 == null ? true : !((temp__8).MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RANGE, this, default(Matcher.RObjectType))))
					{
						MλFailed(c.c.Value);
						goto Label7;
					}
					MλMatched(c.c.Value);
					goto Label0;
				}
				Label7:;
			}
			// Rollback drops the keyword save point before Reset returns the cursor to the rule's
			// root.
			c.c.Rollback();
			Label3:
			c.c.Reset(rootIndex_p_estado);
			goto Label5;
			Label4:
			c.c.SyncParent();
			// The node is built by CreateTablePartitioningClause from the caller's SUBPARTITION
			// token and the keyword held in kwHash.
			return CreateTablePartitioningClause(subpartition, kwBy, kwHash, lparN, columns, rparN);
			Label5:
			return null;
		}
		/// <summary>
		/// Parses a required TableSubpartitioningClause, passing the caller's SUBPARTITION token
		/// through, followed by an optional SubpartitionTemplate. A failed template does not fail
		/// the rule: the one-shot bit 0 fallback restores the position saved before the attempt,
		/// and the rule succeeds with a null template. A failed clause resets the cursor to the
		/// root and returns null.
		/// </summary>
		protected virtual OraSubpartitionByRange SubpartitionByRange(S::Token subpartition, in Runtime.Collections.Fragment<S::Token> s)
		{

			var c = default(Runtime::CursorForFragment<S::Token>);
			var Λοp_sub = default(uint);
			var root_sub =0;
			Miberia.Ora.Sql.Ast.OraTableSubpartitioningClause clause_specification = null;
			Miberia.Ora.Sql.Ast.OraTableSubpartitioningClause subResult = null;
			Miberia.Ora.Sql.Ast.OraSubpartitionTemplate subpartition_template = null;
			Miberia.Ora.Sql.Ast.OraSubpartitionTemplate subResult2 = null;
			var opt_copy2 = subResult2;
			if(s.MλAlloc(ref c))
			{
				root_sub = c.c.RootIndex;
				c.c.Save();
				{ // Parenthesis
					var p = this;
					var s3 = c.c.CreateFragment();
					subResult = p.TableSubpartitioningClause(subpartition, in s3);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(subResult))
					{
						c.c.Rollback();
						goto Label0;
					}
					c.c.Sync();
					c.c.Commit();
					clause_specification = subResult;
				}
				// The outer Save marks where to resume if no template follows, while the inner
				// Save below is what a failed attempt rolls back. opt_copy2 keeps the template
				// value from before the attempt, which is null here.
				c.c.Save();
				Λοp_sub &= 4294967294u;
				opt_copy2 = subResult2;
				{ // Parenthesis
					c.c.Save();
					var p = this;
					var s5 = c.c.CreateFragment();
					subResult2 = p.SubpartitionTemplate(in s5);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(subResult2))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						subpartition_template = subResult2;
						goto Label1;
					}
				}
			}
			// After a failed template attempt, bit 0 is set so this fallback runs only once. The
			// position from before the template is restored, subpartition_template is reset from
			// opt_copy2, and the success path is taken.
			if(((Λοp_sub & 1u) == 0u))
			{
				Λοp_sub |= 1u;
				c.c.Restore();
				subpartition_template = opt_copy2;
				goto Label1;
			}
			c.c.Rollback();
			Label0:
			c.c.Reset(root_sub);
			goto Label2;
			Label1:
			c.c.SyncParent();
			return CreateSubpartitionByRange(clause_specification, subpartition_template);
			Label2:
			return null;
		}
		/// <summary>
		/// Follows the same steps as SubpartitionByRange and differs only in the node built. The
		/// subpartitioning clause is required, and a missing template leaves subpartition_template
		/// null without failing the rule.
		/// </summary>
		protected virtual OraSubpartitionByList SubpartitionByList(S::Token subpartition, in Runtime.Collections.Fragment<S::Token> s)
		{

			var c = default(Runtime::CursorForFragment<S::Token>);
			var Λοp_sub2 = default(uint);
			var root_sub2 =0;
			Miberia.Ora.Sql.Ast.OraTableSubpartitioningClause clause_specification = null;
			Miberia.Ora.Sql.Ast.OraTableSubpartitioningClause subResult = null;
			Miberia.Ora.Sql.Ast.OraSubpartitionTemplate subpartition_template = null;
			Miberia.Ora.Sql.Ast.OraSubpartitionTemplate subResult2 = null;
			var opt_copy2 = subResult2;
			if(s.MλAlloc(ref c))
			{
				root_sub2 = c.c.RootIndex;
				c.c.Save();
				{ // Parenthesis
					var p = this;
					var s3 = c.c.CreateFragment();
					subResult = p.TableSubpartitioningClause(subpartition, in s3);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(subResult))
					{
						c.c.Rollback();
						goto Label0;
					}
					c.c.Sync();
					c.c.Commit();
					clause_specification = subResult;
				}
				c.c.Save();
				Λοp_sub2 &= 4294967294u;
				opt_copy2 = subResult2;
				{ // Parenthesis
					c.c.Save();
					var p = this;
					var s5 = c.c.CreateFragment();
					subResult2 = p.SubpartitionTemplate(in s5);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(subResult2))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						subpartition_template = subResult2;
						goto Label1;
					}
				}
			}
			// One-shot fallback for a missing template: the position saved before it is restored,
			// and the rule succeeds with the value from before the attempt.
			if(((Λοp_sub2 & 1u) == 0u))
			{
				Λοp_sub2 |= 1u;
				c.c.Restore();
				subpartition_template = opt_copy2;
				goto Label1;
			}
			c.c.Rollback();
			Label0:
			c.c.Reset(root_sub2);
			goto Label2;
			Label1:
			c.c.SyncParent();
			return CreateSubpartitionByList(clause_specification, subpartition_template);
			Label2:
			return null;
		}
		/// <summary>
		/// Parses a required subpartitioning clause followed by optional hash options from
		/// SubpartitionByHashOptions. If the options fail to parse, the same one-shot bit 0
		/// fallback as in the range and list rules restores the position, and the rule succeeds
		/// with subpartition_opts null.
		/// </summary>
		protected virtual OraSubpartitionByHash SubpartitionByHash(S::Token subpartition, in Runtime.Collections.Fragment<S::Token> s)
		{

			var c = default(Runtime::CursorForFragment<S::Token>);
			var Λοp_sub3 = default(uint);
			var root_sub3 =0;
			Miberia.Ora.Sql.Ast.OraTableSubpartitioningClause clause_specification = null;
			Miberia.Ora.Sql.Ast.OraTableSubpartitioningClause subResult = null;
			Miberia.Ora.Sql.Ast.OraSubpartitionsOrSubpartitionTemplate subpartition_opts = null;
			Miberia.Ora.Sql.Ast.OraSubpartitionsOrSubpartitionTemplate subResult2 = null;
			var opt_copy2 = subResult2;
			if(s.MλAlloc(ref c))
			{
				root_sub3 = c.c.RootIndex;
				c.c.Save();
				{ // Parenthesis
					var p = this;
					var s4 = c.c.CreateFragment();
					subResult = p.TableSubpartitioningClause(subpartition, in s4);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(subResult))
					{
						c.c.Rollback();
						goto Label0;
					}
					c.c.Sync();
					c.c.Commit();
					clause_specification = subResult;
				}
				c.c.Save();
				Λοp_sub3 &= 4294967294u;
				opt_copy2 = subResult2;
				{ // Parenthesis
					c.c.Save();
					var p = this;
					var s6 = c.c.CreateFragment();
					subResult2 = p.SubpartitionByHashOptions(in s6);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(subResult2))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						subpartition_opts = subResult2;
						goto Label1;
					}
				}
			}
			if(((Λοp_sub3 & 1u) == 0u))
			{
				Λοp_sub3 |= 1u;
				c.c.Restore();
				subpartition_opts = opt_copy2;
				goto Label1;
			}
			c.c.Rollback();
			Label0:
			c.c.Reset(root_sub3);
			goto Label2;
			Label1:
			c.c.SyncParent();
			return CreateSubpartitionByHash(clause_specification, subpartition_opts);
			Label2:
			return null;
		}
		/// <summary>
		/// Parses SUBPARTITION TEMPLATE followed by optional sequence options and an optional
		/// integer, at least one of which must be present. Bit value 2 guards the fallback that
		/// drops the sequence options, and bit value 1 guards the fallback that drops the integer.
		/// Example: for "SUBPARTITION TEMPLATE 4" where the sequence options do not match, the
		/// options fall back to null, 4 is read into intconN, and the check after Label1 passes.
		/// With neither part present, both fallbacks are used up and the cursor resets to the root.
		/// </summary>
		protected virtual OraSubpartitionTemplate SubpartitionTemplate(in Runtime.Collections.Fragment<S::Token> s)
		{

			var c = default(Runtime::CursorForFragment<S::Token>);
			var Λοp_stb = default(uint);
			var rootIndex_p_est =0;
			var index_pStb =0;
			S::Token kwSubpartition = null;
			S::Token kwTemplate = null;
			Miberia.Ora.Sql.Ast.OraSubpartitionSequenceOptions subResult = null;
			Miberia.Ora.Sql.Ast.OraSubpartitionSequenceOptions sequence_options = null;
			Runtime.Collections.Slice<S::Token> unknownSlice = default(Runtime.Collections.Slice<S::Token>);
			S::Token intconN = null;
			var seq_increment_opt_copy2 = intconN;
			var seq_opt_copy = sequence_options;
			if(!s.MλAlloc(ref c))
			{
				goto Label2;
			}
			rootIndex_p_est = c.c.RootIndex;
			if(!(c.c.MoveNext()))
			{
				goto Label4;
			}
			{ // Match
				var temp__11 = c.c.Value;
				if(temp__11 == null ? true : !((temp__11).MλMatch<Matcher.RObjectType>(Miberia.Ora.Parser.Tokens._SUBPARTITION, this, default(Matcher.RObjectType))))
				{
					MλFailed(c.c.Value);
					goto Label4;
				}
				MλMatched(c.c.Value);
				
				kwSubpartition = c.c.Value;
			}
			if(!(c.c.MoveNext()))
			{
				goto Label4;
			}
			{ // Match
				var temp__12 = c.c.Value;
				if(temp__12 == null ? true : !((temp__12).MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._TEMPLATE, this, default(Matcher.RObjectType))))
				{
					MλFailed(c.c.Value);
					goto Label4;
				}
				MλMatched(c.c.Value);
				
				kwTemplate = c.c.Value;
			}
			c.c.Save();
			// Clearing bit value 2 arms the one-time fallback that drops the sequence options;
			// seq_opt_copy keeps the pre-attempt value for it.
			Λοp_stb &= 4294967293u;
			seq_opt_copy = sequence_options;
			{ // StrictOption
				c.c.Save();
				var p = this;
				var s4 = c.c.CreateFragment();
				subResult = p.SequenceOptions(in s4);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(subResult))
				{
					c.c.Rollback();
					// Failed sequence options go to Label3, whose fallback restores the position,
					// resets sequence_options from seq_opt_copy and jumps back to Label0 to try
					// the integer.
					goto Label3;
				}
				c.c.Sync();
				c.c.Commit();
				sequence_options = subResult;
			}
			Label0:
			index_pStb = c.c.RootIndex + 1;
			c.c.Save();
			// At end of input there is no integer: bit value 1 is set to mark that fallback as
			// spent, and control reaches the presence check with intconN unchanged.
			if(!(c.c.MoveNext()))
			{
				Λοp_stb |= 1u;
			}
			else
			{
				Λοp_stb &= 4294967294u;
				seq_increment_opt_copy2 = intconN;
				{ // Match
					var temp__13 = c.c.Value;
					if(temp__13 == null ? true : !((temp__13).MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTCON, this, default(Matcher.RObjectType))))
					{
						MλFailed(c.c.Value);
						// A token that is not an integer sends control to Label2, where the
						// one-shot fallback restores the position saved before the integer and
						// resets intconN from its copy.
						goto Label2;
					}
					MλMatched(c.c.Value);
					intconN = c.c.Value;
				}
			}
			Label1:
			c.c.CreateSlice(index_pStb, ref unknownSlice);
			// At least one optional part is needed. An empty template falls through to Label2 and
			// Label3, and once both fallbacks are spent the cursor is rolled back and reset to the
			// root.
			if((sequence_options != null || intconN != null))
			{
				goto Label5;
			}
			Label2:
			if(((Λοp_stb & 1u) == 0u))
			{
				c.c.Restore();
				Λοp_stb |= 1u;
				intconN = seq_increment_opt_copy2;
				goto Label1;
			}
			c.c.Rollback();
			Label3:
			if(((Λοp_stb & 2u) == 0u))
			{
				Λοp_stb |= 2u;
				c.c.Restore();
				sequence_options = seq_opt_copy;
				goto Label0;
			}
			c.c.Rollback();
			Label4:
			c.c.Reset(rootIndex_p_est);
			goto Label6;
			Label5:
			c.c.SyncParent();
			return CreateSubpartitionTemplate(kwSubpartition, kwTemplate, sequence_options, intconN);
			Label6:
			return null;
		}
		/// <summary>
		/// Parses an optional SubpartitionByHashClause, then an optional SubpartitionTemplate, and
		/// succeeds when at least one is present. The fallbacks work as in SubpartitionTemplate:
		/// bit value 2 drops the hash clause and restarts at Label0, and bit value 1 drops the
		/// template and rechecks after Label1. With only a template present, the clause attempt
		/// fails, subpartitions stays null, and the template satisfies the check. With only
		/// "SUBPARTITIONS n" present, the template falls back and the clause alone satisfies the
		/// check.
		/// </summary>
		protected virtual OraSubpartitionsOrSubpartitionTemplate SubpartitionByHashOptions(in Runtime.Collections.Fragment<S::Token> s)
		{

			var c = default(Runtime::CursorForFragment<S::Token>);
			var Λοp = default(uint);
			var rootIndex_p_es =0;
			var index_p =0;
			Miberia.Ora.Sql.Ast.OraSubpartitionByHashSubpartitions subpartitions = null;
			Miberia.Ora.Sql.Ast.OraSubpartitionByHashSubpartitions subResult = null;
			var opt_copy2 = subpartitions;
			Runtime.Collections.Slice<S::Token> unknownSlice = default(Runtime.Collections.Slice<S::Token>);
			Miberia.Ora.Sql.Ast.OraSubpartitionTemplate subpartition_template = null;
			Miberia.Ora.Sql.Ast.OraSubpartitionTemplate subResult2 = null;
			var subpartition_template_copy = subpartition_template;
			if(!s.MλAlloc(ref c))
			{
				goto Label2;
			}
			rootIndex_p_es = c.c.RootIndex;
			c.c.Save();
			Λοp &= 4294967293u;
			opt_copy2 = subpartitions;
			{ // StrictOption
				c.c.Save();
				var p = this;
				var s3 = c.c.CreateFragment();
				subResult = p.SubpartitionByHashClause(in s3);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(subResult))
				{
					c.c.Rollback();
					goto Label3;
				}
				c.c.Sync();
				c.c.Commit();
				subpartitions = subResult;
			}
			Label0:
			index_p = c.c.RootIndex + 1;
			c.c.Save();
			Λοp &= 4294967294u;
			subpartition_template_copy = subpartition_template;
			{ // Parenthesis
				c.c.Save();
				var p = this;
				var s5 = c.c.CreateFragment();
				subResult2 = p.SubpartitionTemplate(in s5);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(subResult2))
				{
					c.c.Rollback();
					goto Label2;
				}
				c.c.Sync();
				c.c.Commit();
				subpartition_template = subResult2;
			}
			Label1:
			c.c.CreateSlice(index_p, ref unknownSlice);
			// If both parts are absent, control passes through Label2 and then Label3. When their
			// bits are already set, the rule rolls back, resets to the root and returns null.
			if((subpartitions != null || subpartition_template != null))
			{
				goto Label4;
			}
			Label2:
			if(((Λοp & 1u) == 0u))
			{
				Λοp |= 1u;
				c.c.Restore();
				subpartition_template = subpartition_template_copy;
				goto Label1;
			}
			c.c.Rollback();
			Label3:
			if(((Λοp & 2u) == 0u))
			{
				Λοp |= 2u;
				c.c.Restore();
				subpartitions = opt_copy2;
				goto Label0;
			}
			c.c.Rollback();
			c.c.Reset(rootIndex_p_es);
			goto Label5;
			Label4:
			c.c.SyncParent();
			return CreateSubpartitionByHashOptions(subpartitions, subpartition_template);
			Label5:
			return null;
		}
		/// <summary>
		/// Parses SUBPARTITIONS and an integer token, then an optional StoreIn clause. Both tokens
		/// are required, so a mismatch or end of input resets the cursor to the root. A failed
		/// StoreIn falls back once through bit 0 to the position before it, so "SUBPARTITIONS 4"
		/// alone yields a node with store_in null.
		/// </summary>
		protected virtual OraSubpartitionByHashSubpartitions SubpartitionByHashClause(in Runtime.Collections.Fragment<S::Token> s)
		{

			var c = default(Runtime::CursorForFragment<S::Token>);
			var Λοp_sh = default(uint);
			var rootIndex_sh =0;
			S::Token kwSubpartitions = null;
			S::Token intconN = null;
			Miberia.Ora.Sql.Ast.OraStoreIn subResult = null;
			Miberia.Ora.Sql.Ast.OraStoreIn store_in = null;
			var opt_copy = store_in;
			if(s.MλAlloc(ref c))
			{
				rootIndex_sh = c.c.RootIndex;
				if(!(c.c.MoveNext()))
				{
					goto Label0;
				}
				{ // Match
					var temp__17 = c.c.Value;
					if(temp__17 == null ? true : !((temp__17).MλMatch<Matcher.RObjectType>(Tokens._SUBPARTITIONS, this, default(Matcher.RObjectType))))
					{
						MλFailed(c.c.Value);
						goto Label0;
					}
					MλMatched(c.c.Value);
					
					kwSubpartitions = c.c.Value;
				}
				if(!(c.c.MoveNext()))
				{
					goto Label0;
				}
				{ // Match
					var temp__18 = c.c.Value;
					if(temp__18 == null ? true : !((temp__18).MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTCON, this, default(Matcher.RObjectType))))
					{
						MλFailed(c.c.Value);
						goto Label0;
					}
					MλMatched(c.c.Value);
					
					intconN = c.c.Value;
				}
				c.c.Save();
				Λοp_sh &= 4294967294u;
				opt_copy = store_in;
				{ // StrictOption
					c.c.Save();
					var p = this;
					var s4 = c.c.CreateFragment();
					subResult = p.StoreIn(in s4);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(subResult))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						store_in = subResult;
						goto Label1;
					}
				}
			}
			// Reached when StoreIn fails: the one-shot fallback restores the saved position, keeps
			// store_in at its pre-attempt value and takes the success path.
			if(((Λοp_sh & 1u) == 0u))
			{
				Λοp_sh |= 1u;
				c.c.Restore();
				store_in = opt_copy;
				goto Label1;
			}
			c.c.Rollback();
			Label0:
			c.c.Reset(rootIndex_sh);
			goto Label2;
			Label1:
			c.c.SyncParent();
			return CreateSubpartitionByHashClause(kwSubpartitions, intconN, store_in);
			Label2:
			return null;
		}
	} // class OraParser
}
