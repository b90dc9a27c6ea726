/*
 * Recursive-descent parse rules for a SQL dialect parser built on PgParser, each reading a token
 * fragment `s` through a cursor `c`. Each rule records the cursor's root index, matches keyword
 * tokens in order, and hands nested pieces (argument lists, literals, file formats) to other rules
 * on a child fragment taken after `Save()`. On success the rule calls `SyncParent()` and builds
 * its node through a `Create*` factory; on any mismatch it resets to the recorded index and
 * returns null. `StoredAs` reaches `DataFileFormat`, which tries `DataFileTypeFormat` and then
 * `DataFileInputFormat`. `ViewSpecification` tries five option rules in a fixed order before
 * falling back to the base parser.
 */
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.RS.Sql.Parser;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Parser;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.RS.Sql.Parser
{
#line hidden
	public partial class RSParser: Miberia.Pg.Sql.Parser.PgParser
	{

		/// <summary>
		/// Parses `WITH SERDEPROPERTIES &lt;argument list&gt;`, for example `WITH SERDEPROPERTIES
		/// ('a'='b')`; returns a node holding both keyword tokens and the list, or null when either
		/// keyword or the list fails to match.
		/// </summary>
		protected virtual RSWithSerdeProperties WithSerdeProperties(in Fragment<Token> s)
		{
			CursorForFragment<Token> c; c = default(CursorForFragment<Token>);
			int l = 0;
			Token withToken = null;
			Token serdePropertiesToken = null;
			SqlArgumentList argumentList = null;
			SqlArgumentList properties = null;
			if ((s.MλAlloc(ref c)))
			{
			// Root index at entry; every failure path passes it to `Reset` so the caller sees the
			// cursor where this rule began.
			l = ((int)(c.c).RootIndex);
			if ((c.c.MoveNext()))
			{
			// A missing token and a token other than WITH both count as a mismatch; `MλFailed` is
			// still handed the current value, which may be null.
			if (((default(object) == c.c.Value) || (! (c.c.Value).MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))))
			{
			this.MλFailed(c.c.Value);
			}
			else
			{
			this.MλMatched(c.c.Value);
			withToken = c.c.Value;
			if ((c.c.MoveNext()))
			{
			if (((default(object) == c.c.Value) || (! (c.c.Value).MλMatch<RObjectType>(Miberia.RS.Sql.Parser.Tokens._SERDEPROPERTIES, this, default(RObjectType)))))
			{
			this.MλFailed(c.c.Value);
			}
			else
			{
			this.MλMatched(c.c.Value);
			serdePropertiesToken = c.c.Value;
			(c.c).Save();
			// The `Save()` just above marks the position before the child fragment is cut, so a
			// failed `ArgumentList` can be undone with `Rollback()`.
			var fragment = (c.c).CreateFragment();
			argumentList = (this.ArgumentList(ref fragment)); 

			// On failure the rollback is followed by a fall-through to `Reset(l)` and null; on
			// success `Sync` and `Commit` keep the tokens that `ArgumentList` consumed.
			if (MatcherOps.MλIsFail(argumentList))
			{
			(c.c).Rollback();
			}
			else
			{
			(c.c).Sync();
			(c.c).Commit();
			properties = argumentList;
			// The jump to LBL_0 skips the reset, so only a full match reaches the factory call.
			goto LBL_0;
			}
			}
			}
			}
			}
			}
			(c.c).Reset(l);
			goto LBL_1;
			LBL_0:;
			(c.c).SyncParent();
			// `SyncParent` runs before the node is built, and only on the success path.
			return CreateWithSerdeProperties(withToken, serdePropertiesToken, properties);
			LBL_1:;
			return null;
		}

		/// <summary>
		/// Parses `STORED AS &lt;data file format&gt;`; returns null if STORED or AS is missing or
		/// if `DataFileFormat` yields a failure.
		/// </summary>
		protected virtual RSStoredAs StoredAs(in Fragment<Token> s)
		{
			CursorForFragment<Token> c; c = default(CursorForFragment<Token>);
			int l = 0;
			Token storedToken = null;
			Token asToken = null;
			IRSDataFileFormat format = null;
			IRSDataFileFormat dataFileFormat = null;
			if ((s.MλAlloc(ref c)))
			{
			l = ((int)(c.c).RootIndex);
			if ((c.c.MoveNext()))
			{
			if (((default(object) == c.c.Value) || (! (c.c.Value).MλMatch<RObjectType>(Miberia.Pg.Sql.Parser.Tokens._STORED, this, default(RObjectType)))))
			{
			this.MλFailed(c.c.Value);
			}
			else
			{
			this.MλMatched(c.c.Value);
			storedToken = c.c.Value;
			if ((c.c.MoveNext()))
			{
			if (((default(object) == c.c.Value) || (! (c.c.Value).MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType)))))
			{
			this.MλFailed(c.c.Value);
			}
			else
			{
			this.MλMatched(c.c.Value);
			asToken = c.c.Value;
			(c.c).Save();
			var fragment = (c.c).CreateFragment();
			// Unlike the argument-list rules, the child fragment is passed with `in`, matching
			// `DataFileFormat`'s signature.
			format = (this.DataFileFormat(in fragment)); 

			if (MatcherOps.MλIsFail(format))
			{
			(c.c).Rollback();
			}
			else
			{
			(c.c).Sync();
			(c.c).Commit();
			dataFileFormat = format;
			goto LBL_0;
			}
			}
			}
			}
			}
			}
			(c.c).Reset(l);
			goto LBL_1;
			LBL_0:;
			(c.c).SyncParent();
			return CreateStoredAs(storedToken, asToken, dataFileFormat);
			LBL_1:;
			return null;
		}

		/// <summary>
		/// Ordered choice between two alternatives: a single format keyword, then the
		/// INPUTFORMAT/OUTPUTFORMAT pair. The first alternative that matches is returned; if both
		/// fail the result is null.
		/// </summary>
		protected virtual IRSDataFileFormat DataFileFormat(in Fragment<Token> s)
		{
			CursorForFragment<Token> c; c = default(CursorForFragment<Token>);
			int l = 0;
			RSDataFileTypeFormat typeFormat = null;
			RSDataFileTypeFormat matchedTypeFormat = null;
			Fragment<Token> fragment;
			if ((s.MλAlloc(ref c)))
			{
			l = ((int)(c.c).RootIndex);
			(c.c).Save();
			fragment = (c.c).CreateFragment();
			// First alternative, tried on a saved position so a failed keyword match can be rolled
			// back.
			typeFormat = (this.DataFileTypeFormat(in fragment)); 

			if (MatcherOps.MλIsFail(typeFormat))
			{
			(c.c).Rollback();
			}
			else
			{
			(c.c).Sync();
			(c.c).Commit();
			matchedTypeFormat = typeFormat;
			goto LBL_0;
			}
			}
			(c.c).Reset(l);
			// After a failed first alternative the cursor has been reset to `l`, so the second
			// alternative starts from the same token.
			goto LBL_1;
			LBL_0:;
			(c.c).SyncParent();
			return matchedTypeFormat;
			LBL_1:;
			IRSDataFileFormat inputFormat = null;
			IRSDataFileFormat matchedInputFormat = null;
			// The cursor is allocated again from the original fragment `s` for the second attempt.
			if ((s.MλAlloc(ref c)))
			{
			l = ((int)(c.c).RootIndex);
			(c.c).Save();
			fragment = (c.c).CreateFragment();
			// Second alternative; if it also fails, control falls through to LBL_3 and the method
			// returns null.
			inputFormat = (this.DataFileInputFormat(in fragment)); 

			if (MatcherOps.MλIsFail(inputFormat))
			{
			(c.c).Rollback();
			}
			else
			{
			(c.c).Sync();
			(c.c).Commit();
			matchedInputFormat = inputFormat;
			goto LBL_2;
			}
			}
			(c.c).Reset(l);
			goto LBL_3;
			LBL_2:;
			(c.c).SyncParent();
			return matchedInputFormat;
			LBL_3:;
			return null;
		}

		// RSDataFileTypeFormat []
		// rhs: unknown.token("AVRO").union(
		//   unknown.token("ORC"), unknown.token("PARQUET"), unknown.token("RCFILE"), unknown.token("SEQUENCEFILE"), unknown.token("TEXTFILE"), unknown.token("CSV"), unknown.token("JSON")
		// );
		// first(rhs): [ORC PARQUET RCFILE SEQUENCEFILE TEXTFILE CSV JSON AVRO]
		protected virtual RSDataFileTypeFormat DataFileTypeFormat(in Fragment<Token> s)
		{
			// Matches exactly one format keyword: AVRO first, then ORC, PARQUET, RCFILE,
			// SEQUENCEFILE, TEXTFILE, CSV and JSON, all against the same token.
			CursorForFragment<Token> c; c = default(CursorForFragment<Token>);
			// One flag bit per non-AVRO alternative, ORC = 1 up to JSON = 64; a set bit means that
			// keyword has already been tried.
			uint triedAlternatives = 0u;
			int l = 0;
			Token formatToken = null;
			if ((! (s.MλAlloc(ref c))))
			{
			goto LBL_5;
			}
			l = ((int)(c.c).RootIndex);
			// With no token available, the method goes straight to the reset and null, skipping
			// the rollback.
			if ((! (c.c.MoveNext())))
			{
			goto LBL_1;
			}
			// Saved here so the rollback after all alternatives fail can undo the single
			// `MoveNext`.
			c.c.Save();
			// These masks clear the seven flag bits 64, 32, 16, 8, 4, 2 and 1 in turn; for example
			// 4294967294 is 0xFFFFFFFE, every bit set except bit value 1.
			triedAlternatives &= ((uint)4294967231u);
			triedAlternatives &= ((uint)4294967263u);
			triedAlternatives &= ((uint)4294967279u);
			triedAlternatives &= ((uint)4294967287u);
			triedAlternatives &= ((uint)4294967291u);
			triedAlternatives &= ((uint)4294967293u);
			triedAlternatives &= ((uint)4294967294u);
			// AVRO is tested without a flag; on a mismatch the code jumps to LBL_0 and tests the
			// remaining keywords without advancing the cursor.
			if (((default(object) == c.c.Value) || (! (c.c.Value).MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AVRO, this, default(RObjectType)))))
			{
			this.MλFailed(c.c.Value);
			goto LBL_0;;
			}
			this.MλMatched(c.c.Value);
			// Shared success point: each matching alternative jumps here, so the matched token,
			// whichever keyword it is, becomes `formatToken`.
			LBL_3:;
			formatToken = c.c.Value;
			goto LBL_4;
			LBL_0:;
			// Each guard sets its bit before testing, so an alternative is tried at most once. For
			// input `CSV`: AVRO fails, ORC through TEXTFILE fail and set bits 1 to 16, then the
			// bit-32 test matches and jumps to LBL_3.
			if (((triedAlternatives & ((uint)1u)) == ((uint)0)))
			{
			triedAlternatives = (uint)(triedAlternatives | ((uint)1u));
			if (((default(object) != c.c.Value) && ((c.c.Value).MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ORC, this, default(RObjectType)))))
			{
			this.MλMatched(c.c.Value);
			goto LBL_3;
			}
			this.MλFailed(c.c.Value);
			}
			if (((triedAlternatives & ((uint)2u)) == ((uint)0)))
			{
			triedAlternatives = (uint)(triedAlternatives | ((uint)2u));
			if (((default(object) != c.c.Value) && ((c.c.Value).MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PARQUET, this, default(RObjectType)))))
			{
			this.MλMatched(c.c.Value);
			goto LBL_3;
			}
			this.MλFailed(c.c.Value);
			}
			if (((triedAlternatives & ((uint)4u)) == ((uint)0)))
			{
			triedAlternatives = (uint)(triedAlternatives | ((uint)4u));
			if (((default(object) != c.c.Value) && ((c.c.Value).MλMatch<RObjectType>(Miberia.RS.Sql.Parser.Tokens._RCFILE, this, default(RObjectType)))))
			{
			this.MλMatched(c.c.Value);
			goto LBL_3;
			}
			this.MλFailed(c.c.Value);
			}
			if (((triedAlternatives & ((uint)8u)) == ((uint)0)))
			{
			triedAlternatives = (uint)(triedAlternatives | ((uint)8u));
			if (((default(object) != c.c.Value) && ((c.c.Value).MλMatch<RObjectType>(Miberia.RS.Sql.Parser.Tokens._SEQUENCEFILE, this, default(RObjectType)))))
			{
			this.MλMatched(c.c.Value);
			goto LBL_3;
			}
			this.MλFailed(c.c.Value);
			}
			if (((triedAlternatives & ((uint)16u)) == ((uint)0)))
			{
			triedAlternatives = (uint)(triedAlternatives | ((uint)16u));
			if (((default(object) != c.c.Value) && ((c.c.Value).MλMatch<RObjectType>(Miberia.RS.Sql.Parser.Tokens._TEXTFILE, this, default(RObjectType)))))
			{
			this.MλMatched(c.c.Value);
			goto LBL_3;
			}
			this.MλFailed(c.c.Value);
			}
			if (((triedAlternatives & ((uint)32u)) == ((uint)0)))
			{
			triedAlternatives = (uint)(triedAlternatives | ((uint)32u));
			if (((default(object) != c.c.Value) && ((c.c.Value).MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CSV, this, default(RObjectType)))))
			{
			this.MλMatched(c.c.Value);
			goto LBL_3;
			}
			this.MλFailed(c.c.Value);
			}
			if (((triedAlternatives & ((uint)64u)) == ((uint)0)))
			{
			triedAlternatives = (uint)(triedAlternatives | ((uint)64u));
			if (((default(object) != c.c.Value) && ((c.c.Value).MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._JSON, this, default(RObjectType)))))
			{
			this.MλMatched(c.c.Value);
			goto LBL_3;
			}
			this.MλFailed(c.c.Value);
			}
			(c.c).Rollback();
			// Reached after every alternative has failed (following the rollback) or when there
			// was no token at all.
			LBL_1:;
			(c.c).Reset(l);
			goto LBL_5;
			LBL_4:;
			(c.c).SyncParent();
			// The node is built from the single matched keyword token.
			return CreateDataFileTypeFormat(formatToken);
			LBL_5:;
			return null;
		}

		// IRSDataFileFormat []
		// rhs: unknown.token("INPUTFORMAT").tuple(
		//   unknown.reference("literalExpression"), unknown.token("OUTPUTFORMAT").tuple(
		//     unknown.reference("literalExpression")
		//   )
		// );
		protected virtual IRSDataFileFormat DataFileInputFormat(in Fragment<Token> s)
		{
			// Parses `INPUTFORMAT <literal> OUTPUTFORMAT <literal>`; both parts are required and
			// each must be a `SqlLiteralExpr`.
			CursorForFragment<Token> c; c = default(CursorForFragment<Token>);
			int l = 0;
			Token inputFormatToken = null;
			SqlExpr inputExpr = null;
			SqlLiteralExpr inputLiteral = null;
			Token outputFormatToken = null;
			SqlExpr outputExpr = null;
			SqlLiteralExpr outputLiteral = null;
			if ((s.MλAlloc(ref c)))
			{
			l = ((int)(c.c).RootIndex);
			if ((c.c.MoveNext()))
			{
			if (((default(object) == c.c.Value) || (! (c.c.Value).MλMatch<RObjectType>(Miberia.RS.Sql.Parser.Tokens._INPUTFORMAT, this, default(RObjectType)))))
			{
			this.MλFailed(c.c.Value);
			}
			else
			{
			this.MλMatched(c.c.Value);
			inputFormatToken = c.c.Value;
			(c.c).Save();
			var fragment = (c.c).CreateFragment();
			// `LiteralExpression` returns a general `SqlExpr`, so the result is type-checked below
			// before use.
			inputExpr = (this.LiteralExpression(ref fragment)); 

			if (MatcherOps.MλIsFail(inputExpr))
			{
			(c.c).Rollback();
			}
			else
			{
			(c.c).Sync();
			(c.c).Commit();
			// If the parsed expression is not a `SqlLiteralExpr`, `as` yields null. The rule then
			// fails through `Reset(l)`, even though the sub-parse was already committed.
			var inputCandidate = ((inputExpr) as SqlLiteralExpr);
			if ((inputCandidate != default(object)))
			{
			inputLiteral = inputCandidate;
			if ((c.c.MoveNext()))
			{
			if (((default(object) == c.c.Value) || (! (c.c.Value).MλMatch<RObjectType>(Miberia.RS.Sql.Parser.Tokens._OUTPUTFORMAT, this, default(RObjectType)))))
			{
			this.MλFailed(c.c.Value);
			}
			else
			{
			this.MλMatched(c.c.Value);
			outputFormatToken = c.c.Value;
			(c.c).Save();
			fragment = (c.c).CreateFragment();
			// The same `fragment` variable is reused for the second literal, cut after the
			// OUTPUTFORMAT token.
			outputExpr = (this.LiteralExpression(ref fragment)); 

			if (MatcherOps.MλIsFail(outputExpr))
			{
			(c.c).Rollback();
			}
			else
			{
			(c.c).Sync();
			(c.c).Commit();
			var outputCandidate = ((outputExpr) as SqlLiteralExpr);
			// Only when both literals pass the type check does control reach LBL_0 and the factory
			// call.
			if ((outputCandidate != default(object)))
			{
			outputLiteral = outputCandidate;
			goto LBL_0;
			}
			}
			}
			}
			}
			}
			}
			}
			}
			(c.c).Reset(l);
			goto LBL_1;
			LBL_0:;
			(c.c).SyncParent();
			// The factory receives both keyword tokens and both literals, in source order.
			return CreateDataFileInputFormat(inputFormatToken, inputLiteral, outputFormatToken, outputLiteral);
			LBL_1:;
			return null;
		}

		// RSLocation []
		// rhs: unknown.token("LOCATION").tuple(
		//   unknown.reference("literalExpression")
		// );
		// first(rhs): [LOCATION]
		protected virtual RSLocation Location(in Fragment<Token> s)
		{
			// Parses `LOCATION <literal>`, for example `LOCATION 's'`, and returns null if the
			// keyword is missing or the value is not a `SqlLiteralExpr`.
			CursorForFragment<Token> c; c = default(CursorForFragment<Token>);
			int l = 0;
			Token locationToken = null;
			SqlExpr locationExpr = null;
			SqlLiteralExpr locationLiteral = null;
			if ((s.MλAlloc(ref c)))
			{
			l = ((int)(c.c).RootIndex);
			if ((c.c.MoveNext()))
			{
			if (((default(object) == c.c.Value) || (! (c.c.Value).MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LOCATION, this, default(RObjectType)))))
			{
			this.MλFailed(c.c.Value);
			}
			else
			{
			this.MλMatched(c.c.Value);
			locationToken = c.c.Value;
			(c.c).Save();
			var fragment = (c.c).CreateFragment();
			locationExpr = (this.LiteralExpression(ref fragment)); 

			if (MatcherOps.MλIsFail(locationExpr))
			{
			(c.c).Rollback();
			}
			else
			{
			(c.c).Sync();
			(c.c).Commit();
			// A non-literal expression fails the cast, and the rule then resets and returns null.
			var candidate = ((locationExpr) as SqlLiteralExpr);
			if ((candidate != default(object)))
			{
			locationLiteral = candidate;
			goto LBL_0;
			}
			}
			}
			}
			}
			(c.c).Reset(l);
			goto LBL_1;
			LBL_0:;
			(c.c).SyncParent();
			return CreateLocation(locationToken, locationLiteral);
			LBL_1:;
			return null;
		}

		// RSTableProperties []
		// rhs: unknown.token("TABLE").tuple(
		//   unknown.token("PROPERTIES").tuple(
		//     unknown.reference("argumentList")
		//   )
		// );
		// first(rhs): [TABLE]
		protected virtual RSTableProperties TableProperties(in Fragment<Token> s)
		{
			// Parses `TABLE PROPERTIES <argument list>`, following the same two-keyword-then-list
			// steps as `WithSerdeProperties`.
			CursorForFragment<Token> c; c = default(CursorForFragment<Token>);
			int l = 0;
			Token tableToken = null;
			Token propertiesToken = null;
			SqlArgumentList argumentList = null;
			SqlArgumentList properties = null;
			if ((s.MλAlloc(ref c)))
			{
			l = ((int)(c.c).RootIndex);
			if ((c.c.MoveNext()))
			{
			if (((default(object) == c.c.Value) || (! (c.c.Value).MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)))))
			{
			this.MλFailed(c.c.Value);
			}
			else
			{
			this.MλMatched(c.c.Value);
			tableToken = c.c.Value;
			if ((c.c.MoveNext()))
			{
			if (((default(object) == c.c.Value) || (! (c.c.Value).MλMatch<RObjectType>(Miberia.RS.Sql.Parser.Tokens._PROPERTIES, this, default(RObjectType)))))
			{
			this.MλFailed(c.c.Value);
			}
			else
			{
			this.MλMatched(c.c.Value);
			propertiesToken = c.c.Value;
			(c.c).Save();
			var fragment = (c.c).CreateFragment();
			// The child fragment starts after PROPERTIES; a failure here rolls back and the whole
			// rule yields null.
			argumentList = (this.ArgumentList(ref fragment)); 

			if (MatcherOps.MλIsFail(argumentList))
			{
			(c.c).Rollback();
			}
			else
			{
			(c.c).Sync();
			(c.c).Commit();
			properties = argumentList;
			goto LBL_0;
			}
			}
			}
			}
			}
			}
			(c.c).Reset(l);
			goto LBL_1;
			LBL_0:;
			(c.c).SyncParent();
			// The factory receives both keyword tokens and the committed argument list.
			return CreateTableProperties(tableToken, propertiesToken, properties);
			LBL_1:;
			return null;
		}

		/// <summary>
		/// Overrides the base rule with an ordered choice among five dialect options: backup, auto
		/// refresh, dist style, distkey and sortkey. The first one that matches is returned; if
		/// none match, the base `ViewSpecification` is used. Because of this order, an earlier
		/// option wins whenever two could match the same tokens.
		/// </summary>
		protected override ISqlViewSpecification ViewSpecification(in Fragment<Token> s)
		{
			CursorForFragment<Token> c; c = default(CursorForFragment<Token>);
			int l = 0;
			RSBackUpOption backUpOption = null;
			RSBackUpOption matchedBackUpOption = null;
			Fragment<Token> fragment;
			if ((s.MλAlloc(ref c)))
			{
			l = ((int)(c.c).RootIndex);
			(c.c).Save();
			fragment = (c.c).CreateFragment();
			// First option; on failure the cursor is reset to `l` before the next option is tried.
			backUpOption = (this.BackUpOption(in fragment)); 

			if (MatcherOps.MλIsFail(backUpOption))
			{
			(c.c).Rollback();
			}
			else
			{
			(c.c).Sync();
			(c.c).Commit();
			matchedBackUpOption = backUpOption;
			goto LBL_0;
			}
			}
			(c.c).Reset(l);
			goto LBL_1;
			LBL_0:;
			(c.c).SyncParent();
			return matchedBackUpOption;
			LBL_1:;
			// Each later option repeats the allocate, save, parse, and commit-or-rollback steps on
			// a fresh cursor from `s`.
			RSAutoRefreshMaterializedOption autoRefreshOption = null;
			RSAutoRefreshMaterializedOption matchedAutoRefreshOption = null;
			if ((s.MλAlloc(ref c)))
			{
			l = ((int)(c.c).RootIndex);
			(c.c).Save();
			fragment = (c.c).CreateFragment();
			autoRefreshOption = (this.AutoRefreshMaterializedOption(in fragment)); 

			if (MatcherOps.MλIsFail(autoRefreshOption))
			{
			(c.c).Rollback();
			}
			else
			{
			(c.c).Sync();
			(c.c).Commit();
			matchedAutoRefreshOption = autoRefreshOption;
			goto LBL_2;
			}
			}
			(c.c).Reset(l);
			goto LBL_3;
			LBL_2:;
			(c.c).SyncParent();
			return matchedAutoRefreshOption;
			LBL_3:;
			RSDistStyleOption distStyleOption = null;
			RSDistStyleOption matchedDistStyleOption = null;
			if ((s.MλAlloc(ref c)))
			{
			l = ((int)(c.c).RootIndex);
			(c.c).Save();
			fragment = (c.c).CreateFragment();
			// Third option; reached only after the backup and auto-refresh rules have both failed.
			distStyleOption = (this.DistStyleOption(in fragment)); 

			if (MatcherOps.MλIsFail(distStyleOption))
			{
			(c.c).Rollback();
			}
			else
			{
			(c.c).Sync();
			(c.c).Commit();
			matchedDistStyleOption = distStyleOption;
			goto LBL_4;
			}
			}
			(c.c).Reset(l);
			goto LBL_5;
			LBL_4:;
			(c.c).SyncParent();
			return matchedDistStyleOption;
			LBL_5:;
			RSDistkeyOption distkeyOption = null;
			RSDistkeyOption matchedDistkeyOption = null;
			if ((s.MλAlloc(ref c)))
			{
			l = ((int)(c.c).RootIndex);
			(c.c).Save();
			fragment = (c.c).CreateFragment();
			distkeyOption = (this.DistkeyOption(in fragment)); 

			if (MatcherOps.MλIsFail(distkeyOption))
			{
			(c.c).Rollback();
			}
			else
			{
			(c.c).Sync();
			(c.c).Commit();
			matchedDistkeyOption = distkeyOption;
			goto LBL_6;
			}
			}
			(c.c).Reset(l);
			goto LBL_7;
			LBL_6:;
			(c.c).SyncParent();
			return matchedDistkeyOption;
			LBL_7:;
			RSSortkeyOption sortkeyOption = null;
			RSSortkeyOption matchedSortkeyOption = null;
			if ((s.MλAlloc(ref c)))
			{
			l = ((int)(c.c).RootIndex);
			(c.c).Save();
			fragment = (c.c).CreateFragment();
			// Last dialect option before the fallback.
			sortkeyOption = (this.SortkeyOption(in fragment)); 

			if (MatcherOps.MλIsFail(sortkeyOption))
			{
			(c.c).Rollback();
			}
			else
			{
			(c.c).Sync();
			(c.c).Commit();
			matchedSortkeyOption = sortkeyOption;
			goto LBL_8;
			}
			}
			(c.c).Reset(l);
			goto LBL_9;
			LBL_8:;
			(c.c).SyncParent();
			return matchedSortkeyOption;
			LBL_9:;
			// The base rule is given the untouched fragment `s`, since every failed option reset
			// its own cursor.
			return base.ViewSpecification(in s);
		}
	}
#line default
}
