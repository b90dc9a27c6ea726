/*
 * Parsing rules for Snowflake masking policies, stream sources and options, stage options and the
 * ADD SEARCH OPTIMIZATION clause. Each rule allocates a cursor over the fragment it gets and
 * matches tokens in order with MλMatch, reporting every attempt through MλMatched or MλFailed.
 * Sub-rules run on c.CreateFragment() after a Save, followed by Rollback on failure or Sync and
 * Commit on success. Optional parts and alternatives are retried through bits in a local flags
 * word: a bit is cleared when its choice is reached and set once its fallback has been taken. On
 * success a rule calls c.SyncParent() and passes the collected tokens and nodes to a Create…
 * factory. On failure it resets the cursor to the root index saved in choice and returns default,
 * which callers test with MatcherOps.MλIsFail.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using static Miberia.AnsiSql.Parser.Tokens;
using static Miberia.SnowFlake.Parser.Tokens;

namespace Miberia.SnowFlake.Parser
{
	public partial class SfParser : SqlParser
	{
		/// <summary>
		/// Accepts exactly one STAGE token; an empty fragment or any other first token yields
		/// default.
		/// </summary>
		SfCreateStreamSource StreamSourceStage(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			var choice = 0;
			Token type = null;
			if (s.MλAlloc(ref c))
			{
				choice = c.RootIndex;
				if (c.MoveNext()) {
					if (c.Value.MλMatch(_STAGE,this)) {
						MλMatched(c.Value);
						type = c.Value;
						goto LNLN_DEBU111_31_ok;
					}
					else
						MλFailed(c.Value);
				}
			}
			c.Reset(choice);
			goto LNLN_DEBU111_31_fail;
LNLN_DEBU111_31_ok:
			c.SyncParent();
			return CreateCreateStreamSourceStage(type);
LNLN_DEBU111_31_fail:
			return default;
		}

		/// <summary>
		/// Parses CREATE [OR REPLACE] MASKING POLICY [IF NOT EXISTS] name AS body; only the …Temp
		/// copies reach the factory, so a skipped option is passed as null.
		/// </summary>
		SfCreateMaskingPolicy CreateMaskingPolicy(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			uint flags = 0;
			var choice = 0;
			Token create = null;
			SqlOrReplace orReplace = null;
			SqlOrReplace orReplaceTemp = null;
			Token masking = null;
			Token policy = null;
			SqlIfNotExists ifNotExists = null;
			SqlIfNotExists ifNotExistsTemp = null;
			SqlName name = null;
			SqlName nameTemp = null;
			Token as_ = null;
			SfMaskingPolicyBody body = null;
			SfMaskingPolicyBody bodyTemp = null;
			// The _base copies hold each optional value as it was on entry to that option, and are
			// written back when the option is abandoned.
			SqlIfNotExists ifNotExistsTemp_base = ifNotExistsTemp;
			SqlOrReplace orReplaceTemp_base = orReplaceTemp;
			if (!s.MλAlloc(ref c))
				goto LNLN_DEBU325_259_fail;
			choice = c.RootIndex;
			if (!c.MoveNext())
				goto LNLN_DEBU331_244_fail;
			if (c.Value.MλMatch(_CREATE,this)) {
				MλMatched(c.Value);
				create = c.Value;
			}
			else {
				MλFailed(c.Value);
				goto LNLN_DEBU331_244_fail;
			}
			c.Save();
				// Bit 2 records whether OR REPLACE has been given up; while it is clear, a failure
				// anywhere up to MASKING POLICY retries with OR REPLACE skipped.
				flags &= ~(uint)(1 << 2);
				orReplaceTemp_base = orReplaceTemp;
			c.Save();
			orReplace = OrReplace(c.CreateFragment());
			if (MatcherOps.MλIsFail(orReplace)) {
				c.Rollback();
				// A failing OrReplace goes to the LNLN_DEBU131_31_fail handler, which sets bit 2,
				// restores the cursor and resumes at the label below without it.
				goto LNLN_DEBU131_31_fail;
			}
			c.Sync();
			c.Commit();
			orReplaceTemp = orReplace;
// Resume point after OR REPLACE is skipped; for CREATE MASKING POLICY p AS …, OrReplace fails once
// and matching continues here with MASKING.
LNLN_DEBU198_62_fail:
			if (!c.MoveNext())
				goto LNLN_DEBU131_31_fail;
			if (c.Value.MλMatch(_MASKING,this)) {
				MλMatched(c.Value);
				masking = c.Value;
			}
			else {
				MλFailed(c.Value);
				goto LNLN_DEBU131_31_fail;
			}
			if (!c.MoveNext())
				goto LNLN_DEBU131_31_fail;
			if (c.Value.MλMatch(_POLICY,this)) {
				MλMatched(c.Value);
				policy = c.Value;
			}
			else {
				MλFailed(c.Value);
				goto LNLN_DEBU131_31_fail;
			}
			c.Save();
				// Bit 1 plays the same role for IF NOT EXISTS, and it is cleared each time this
				// point is reached, so a retry that skipped OR REPLACE may again try both forms.
				flags &= ~(uint)(1 << 1);
				ifNotExistsTemp_base = ifNotExistsTemp;
			c.Save();
			ifNotExists = IfNotExists(c.CreateFragment());
			if (MatcherOps.MλIsFail(ifNotExists)) {
				c.Rollback();
				// This failure, and any later one in name, AS or body, goes to
				// LNLN_DEBU325_259_fail, whose first fallback skips IF NOT EXISTS.
				goto LNLN_DEBU325_259_fail;
			}
			c.Sync();
			c.Commit();
			ifNotExistsTemp = ifNotExists;
// Resume point after IF NOT EXISTS is skipped.
LNLN_DEBU120_40_fail:
			c.Save();
			name = Name(c.CreateFragment());
			if (MatcherOps.MλIsFail(name)) {
				c.Rollback();
				goto LNLN_DEBU325_259_fail;
			}
			c.Sync();
			c.Commit();
			nameTemp = name;
			if (!c.MoveNext())
				goto LNLN_DEBU325_259_fail;
			if (c.Value.MλMatch(_AS,this)) {
				MλMatched(c.Value);
				as_ = c.Value;
			}
			else {
				MλFailed(c.Value);
				goto LNLN_DEBU325_259_fail;
			}
			c.Save();
			body = MaskingPolicyBody(c.CreateFragment());
			if (MatcherOps.MλIsFail(body)) {
				c.Rollback();
				goto LNLN_DEBU325_259_fail;
			}
			c.Sync();
			c.Commit();
			bodyTemp = body;
			goto LNLN_DEBU131_35_ok;
// Fallback order: drop IF NOT EXISTS if not yet tried, otherwise roll back and fall into the OR
// REPLACE handler, and only when both bits are set reset to choice and return default.
LNLN_DEBU325_259_fail:
				if ((flags & (1 << 1)) == 0)
				{
					flags |= 1 << 1;
					c.Restore();
					ifNotExistsTemp = ifNotExistsTemp_base;
					goto LNLN_DEBU120_40_fail;
				}
				c.Rollback();
LNLN_DEBU131_31_fail:
				if ((flags & (1 << 2)) == 0)
				{
					flags |= 1 << 2;
					c.Restore();
					orReplaceTemp = orReplaceTemp_base;
					goto LNLN_DEBU198_62_fail;
				}
				c.Rollback();
LNLN_DEBU331_244_fail:
				c.Reset(choice);
				goto LNLN_DEBU331_251_fail;
LNLN_DEBU131_35_ok:
			c.SyncParent();
			return CreateSfCreateMaskingPolicy(create,orReplaceTemp,masking,policy,ifNotExistsTemp,nameTemp,as_,bodyTemp);
LNLN_DEBU331_251_fail:
			return default;
		}

		/// <summary>
		/// Parses ( name type, … ) RETURNS type, a _DEFERENCE token, an expression and an optional
		/// comment clause.
		/// </summary>
		SfMaskingPolicyBody MaskingPolicyBody(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			uint flags = 0;
			var choice = 0;
			Token lPar = null;
			IList<SfNameDataType> argSigTemp = null;
			IList<Token> commaTemp = null;
			Token rPar = null;
			Token returns = null;
			SqlDataType returnDataType = null;
			SqlDataType returnDataTypeTemp = null;
			Token defrence = null;
			SqlExpr body = null;
			SqlExpr bodyTemp = null;
			SfCommentClause comment = null;
			SfCommentClause commentTemp = null;
			SfCommentClause commentTempBase = commentTemp;
			if (s.MλAlloc(ref c))
			{
				choice = c.RootIndex;
				if (!c.MoveNext())
					goto LNLN_DEBU166_166_fail;
				if (c.Value.MλMatch(_LPAR,this)) {
					MλMatched(c.Value);
					lPar = c.Value;
				}
				else {
					MλFailed(c.Value);
					goto LNLN_DEBU166_166_fail;
				}
				c.Save();
				// Seq collects NameDataType items into argSigTemp and _COMMA separators into
				// commaTemp. The bounds 1 and int.MaxValue demand at least one argument, so ()
				// fails. Failure goes to LNLN_DEBU157_157_fail, which rolls back and then resets
				// to choice.
				if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq(this,c.CreateFragment(),(p,s2)=>{
					return p.NameDataType(s2);
				},_COMMA,ref argSigTemp,ref commaTemp,false,1,int.MaxValue)))
					goto LNLN_DEBU157_157_fail;
				c.Sync();
				c.Commit();
				if (!c.MoveNext())
					goto LNLN_DEBU166_166_fail;
				if (c.Value.MλMatch(_RPAR,this)) {
					MλMatched(c.Value);
					rPar = c.Value;
				}
				else {
					MλFailed(c.Value);
					goto LNLN_DEBU166_166_fail;
				}
				if (!c.MoveNext())
					goto LNLN_DEBU166_166_fail;
				if (c.Value.MλMatch(_RETURNS,this)) {
					MλMatched(c.Value);
					returns = c.Value;
				}
				else {
					MλFailed(c.Value);
					goto LNLN_DEBU166_166_fail;
				}
				c.Save();
				returnDataType = Type(c.CreateFragment());
				if (MatcherOps.MλIsFail(returnDataType)) {
					c.Rollback();
					goto LNLN_DEBU166_166_fail;
				}
				c.Sync();
				c.Commit();
				returnDataTypeTemp = returnDataType;
				if (!c.MoveNext())
					goto LNLN_DEBU166_166_fail;
				if (c.Value.MλMatch(_DEFERENCE,this)) {
					MλMatched(c.Value);
					defrence = c.Value;
				}
				else {
					MλFailed(c.Value);
					goto LNLN_DEBU166_166_fail;
				}
				c.Save();
				body = Expression(c.CreateFragment());
				if (MatcherOps.MλIsFail(body)) {
					c.Rollback();
					goto LNLN_DEBU166_166_fail;
				}
				c.Sync();
				c.Commit();
				bodyTemp = body;
				c.Save();
					// Bit 0 records whether the trailing comment clause has been given up.
					flags &= ~(uint)(1 << 0);
					commentTempBase = commentTemp;
				c.Save();
				comment = CommentClause(c.CreateFragment());
				// A missing comment is no error: after the rollback, control leaves the block and
				// reaches the flag check below.
				if (MatcherOps.MλIsFail(comment)) {
					c.Rollback();
				}
				else {
					c.Sync();
					c.Commit();
					commentTemp = comment;
					goto LNLN_DEBU166_170_ok;
				}
			}
			// With bit 0 still clear, the cursor is restored, commentTemp returns to its base
			// value and the body succeeds without a comment.
			if ((flags & (1 << 0)) == 0)
			{
				flags |= 1 << 0;
				c.Restore();
				commentTemp = commentTempBase;
				goto LNLN_DEBU166_170_ok;
			}
			c.Rollback();
LNLN_DEBU166_166_fail:
			c.Reset(choice);
			goto LNLN_DEBU280_176_fail;
LNLN_DEBU157_157_fail:
			c.Rollback();
			goto LNLN_DEBU166_166_fail;
LNLN_DEBU166_170_ok:
			c.SyncParent();
			return CreateSfMaskingPolicyBody(lPar,argSigTemp,commaTemp,rPar,returns,returnDataTypeTemp,defrence,bodyTemp,commentTemp);
LNLN_DEBU280_176_fail:
			return default;
		}

		/// <summary>
		/// Parses one argument as a name followed by a data type; if either sub-rule fails, the
		/// cursor resets and default is returned.
		/// </summary>
		SfNameDataType NameDataType(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			var choice = 0;
			SqlName name = null;
			SqlName nameTemp = null;
			SqlDataType type = null;
			SqlDataType typeTemp = null;
			if (s.MλAlloc(ref c))
			{
				choice = c.RootIndex;
				c.Save();
				name = Name(c.CreateFragment());
				if (MatcherOps.MλIsFail(name)) {
					c.Rollback();
					goto LNLN_DEBU322_322_fail;
				}
				c.Sync();
				c.Commit();
				nameTemp = name;
				c.Save();
				type = Type(c.CreateFragment());
				if (MatcherOps.MλIsFail(type)) {
					c.Rollback();
					goto LNLN_DEBU322_322_fail;
				}
				c.Sync();
				c.Commit();
				typeTemp = type;
				goto LNLN_DEBU322_326_ok;
			}
LNLN_DEBU322_322_fail:
			c.Reset(choice);
			goto LNLN_DEBU322_354_fail;
LNLN_DEBU322_326_ok:
			c.SyncParent();
			return CreateSfNameDataType(nameTemp,typeTemp);
LNLN_DEBU322_354_fail:
			return default;
		}

		/// <summary>
		/// First alternative: APPEND_ONLY, INSERT_ONLY or SHOW_INITIAL_ROWS, then =, then TRUE or
		/// FALSE. Whichever keyword matched is kept in appendOnly. Second alternative: a comment
		/// clause.
		/// </summary>
		private ISqlCreateTableOption StreamDdlConfigurationElement(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			uint flags = 0;
			var choice = 0;
			Token appendOnly = null;
			Token equals = null;
			Token value = null;
			if (!s.MλAlloc(ref c))
				goto LNLN_DEBU736_750_fail;
			choice = c.RootIndex;
			if (!c.MoveNext())
				goto LNLN_DEBU736_744_fail;
			c.Save();
			// Bits 2 and 1 record whether SHOW_INITIAL_ROWS and INSERT_ONLY have been tried; after
			// APPEND_ONLY fails, both are tested against the same current token.
			flags &= ~(uint)(1 << 2);
			flags &= ~(uint)(1 << 1);
			if (c.Value.MλMatch(_APPEND_ONLY,this)) {
				MλMatched(c.Value);
			}
			else {
				MλFailed(c.Value);
				goto LNLN_DEBU736_663_fail;
			}
// Shared continuation for every matching keyword; the INSERT_ONLY and SHOW_INITIAL_ROWS branches
// jump back here.
LNLN_DEBU701_625_ok:
			appendOnly = c.Value;
			if (!c.MoveNext())
				goto LNLN_DEBU701_637_fail;
			if (c.Value.MλMatch(_EQ,this)) {
				MλMatched(c.Value);
			}
			else {
				MλFailed(c.Value);
				goto LNLN_DEBU701_637_fail;
			}
			equals = c.Value;
			if (!c.MoveNext())
				goto LNLN_DEBU701_637_fail;
			c.Save();
			// Bit 0 records whether FALSE has been tried after TRUE.
			flags &= ~(uint)(1 << 0);
			if (c.Value.MλMatch(_TRUE,this)) {
				MλMatched(c.Value);
			}
			else {
				MλFailed(c.Value);
				goto LNLN_DEBU710_648_fail;
			}
LNLN_DEBU701_635_ok:
			value = c.Value;
			goto LNLN_DEBU736_700_ok;
// When TRUE fails, FALSE is tested on the same token; for INSERT_ONLY = FALSE, TRUE fails, FALSE
// matches and control jumps to the value assignment.
LNLN_DEBU710_648_fail:
			if ((flags & (1 << 0)) == 0)
			{
				flags |= 1 << 0;
				if (c.Value.MλMatch(_FALSE,this)) {
					MλMatched(c.Value);
					goto LNLN_DEBU701_635_ok;
				}
				else
					MλFailed(c.Value);
			}
			// Neither TRUE nor FALSE matched: this attempt is rolled back, the cursor restored,
			// and any keyword alternatives not yet tried are tested.
			c.Rollback();
LNLN_DEBU701_637_fail:
			c.Restore();
LNLN_DEBU736_663_fail:
			if ((flags & (1 << 1)) == 0)
			{
				flags |= 1 << 1;
				if (c.Value.MλMatch(_INSERT_ONLY,this)) {
					MλMatched(c.Value);
					goto LNLN_DEBU701_625_ok;
				}
				else
					MλFailed(c.Value);
			}
			if ((flags & (1 << 2)) == 0)
			{
				flags |= 1 << 2;
				if (c.Value.MλMatch(_SHOW_INITIAL_ROWS,this)) {
					MλMatched(c.Value);
					goto LNLN_DEBU701_625_ok;
				}
				else
					MλFailed(c.Value);
			}
			// All keyword forms are exhausted, so the cursor is reset to the root index and the
			// comment alternative is tried.
			c.Rollback();
LNLN_DEBU736_744_fail:
			c.Reset(choice);
			goto LNLN_DEBU921_128_fail;
LNLN_DEBU736_750_fail:
			c.Restore();
			goto LNLN_DEBU710_648_fail;
LNLN_DEBU736_700_ok:
			c.SyncParent();
			return CreateStreamDdlConfigurationElement(appendOnly,equals,value);
// The comment alternative allocates the cursor again from s, and a parsed SfCommentClause is
// returned directly as the table option.
LNLN_DEBU921_128_fail:
			SfCommentClause comment = null;
			SfCommentClause result = null;
			if (s.MλAlloc(ref c))
			{
				choice = c.RootIndex;
				c.Save();
				comment = CommentClause(c.CreateFragment());
				if (MatcherOps.MλIsFail(comment)) {
					c.Rollback();
				}
				else {
					c.Sync();
					c.Commit();
					result = comment;
					goto LNLN_DEBU933_129_ok;
				}
			}
			c.Reset(choice);
			goto LNLN_DEBU933_185_fail;
LNLN_DEBU933_129_ok:
			c.SyncParent();
			return result;
LNLN_DEBU933_185_fail:
			return default;
		}
		/// <summary>
		/// Stage options accept only a comment clause; on failure the cursor resets and default is
		/// returned.
		/// </summary>
		ISfStageOption StageConfigurationElement(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			var choice = 0;
			SfCommentClause comment = null;
			SfCommentClause result = null;
			if (s.MλAlloc(ref c))
			{
				choice = c.RootIndex;
				c.Save();
				comment = CommentClause(c.CreateFragment());
				if (MatcherOps.MλIsFail(comment)) {
					c.Rollback();
				}
				else {
					c.Sync();
					c.Commit();
					result = comment;
					goto LNLN_DEBU369_129_ok;
				}
			}
			c.Reset(choice);
			goto LNLN_DEBU369_185_fail;
LNLN_DEBU369_129_ok:
			c.SyncParent();
			return result;
LNLN_DEBU369_185_fail:
			return default;
		}

		/// <summary>
		/// Matches the fixed sequence ADD SEARCH OPTIMIZATION; a missing or different token at any
		/// of the three positions leads to a reset and default.
		/// </summary>
		SfSearchOptimizationClause SearchOptimizationClause(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			var choice = 0;
			Token add = null;
			Token search = null;
			Token optimization = null;
			if (s.MλAlloc(ref c))
			{
				choice = c.RootIndex;
				if (c.MoveNext()) {
					if (c.Value.MλMatch(_ADD,this)) {
						MλMatched(c.Value);
						add = c.Value;
						if (c.MoveNext()) {
							if (c.Value.MλMatch(_SEARCH,this)) {
								MλMatched(c.Value);
								search = c.Value;
								if (c.MoveNext()) {
									if (c.Value.MλMatch(_OPTIMIZATION,this)) {
										MλMatched(c.Value);
										optimization = c.Value;
										goto LNLN_DEBU915_128_ok;
									}
									else
										MλFailed(c.Value);
								}
							}
							else
								MλFailed(c.Value);
						}
					}
					else
						MλFailed(c.Value);
				}
			}
			c.Reset(choice);
			goto LNLN_DEBU915_132_fail;
LNLN_DEBU915_128_ok:
			c.SyncParent();
			return CreateSearchOptimizationClause(add,search,optimization);
LNLN_DEBU915_132_fail:
			return default;
		}

	}
}
