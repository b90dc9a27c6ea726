/*
 * Parsing rules for a Python token stream, each turning a fragment of tokens into an AST node or
 * returning null when the tokens do not fit. Every rule gets a cursor from its incoming fragment,
 * saves a position, and gives a child fragment to a sub-rule. On success it calls Sync, Commit and
 * SyncParent before building its node; on failure it calls Rollback and Reset back to the root
 * index it recorded. Rules with several alternatives try them in a fixed order, and the first one
 * that succeeds wins. The single-token rules can also be re-entered to resume matching after an
 * earlier hit.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using AST = Snowflake.SnowConvert.Python.AST;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Snowflake.SnowConvert.Python.Parser {
	public partial class PythonParser : BaseParser<AST.PySource> {
		
		/// <summary>
		/// Succeeds exactly when StarExprs succeeds on the child fragment, and wraps that result
		/// through CreateAnnotatedStars.
		/// </summary>
		private AST.PyAnnotatedStars AnnotatedStars(in Fragment<Token> source) {
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			AST.PyStarExprs starExprs = null;
			if(source.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				starExprs = StarExprs(fragment);
				if(MatcherOps.MλIsFail(starExprs)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateAnnotatedStars(starExprs);
				}
			}
			// Reached when the cursor could not be allocated or StarExprs failed; the cursor goes
			// back to the recorded root index, or to zero if allocation never happened.
			cursor.c.Reset(rootIndex);
			return null;
		}
		
		/// <summary>
		/// Matches exactly one augmented-assignment operator token. When the fragment is re-entered
		/// without a fresh allocation, the scan resumes after the first operator that matches the
		/// token, so that operator is skipped.
		/// </summary>
		private AST.PyAugAssign AugAssign(in Fragment<Token> source) {
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			// Holds the index of the next operator to try: 0 on a fresh allocation, or one past
			// the matched operator after the re-entry scan.
			var firstAlternative = 1;
			var operators = new[] {
				Tokens._PLUS_ASSIGN,
				Tokens._MINUS_ASSIGN,
				Tokens._STAR_ASSIGN,
				Tokens._AT_ASSIGN,
				Tokens._DIV_ASSIGN,
				Tokens._MODULO_ASSIGN,
				Tokens._BTWSAND_ASSIGN,
				Tokens._BTWSOR_ASSIGN,
				Tokens._BTWSXOR_ASSIGN,
				Tokens._SHIFTLEFT_ASSIGN,
				Tokens._SHIFTRIGHT_ASSIGN,
				Tokens._DOUBLESTAR_ASSIGN,
				Tokens._FDIV_ASSIGN
			};
			if(source.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				if(!cursor.c.MoveNext()) {
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Save();
				firstAlternative = 0;
			}
			else {
				cursor.c.Restore();
				// The index is one-based here, so operators[firstAlternative - 1] tests the
				// candidate. With a subtraction-assignment token, the scan stops at 2 and the loop
				// below resumes at the third operator; with no match it ends at Length + 1 and the
				// loop does not run.
				while(firstAlternative <= operators.Length && !(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(operators[firstAlternative - 1], this, default(RObjectType)))) {
					firstAlternative++;
				}
			}
			for(var k = firstAlternative; k < operators.Length; k++) {
				if(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(operators[k], this, default(RObjectType))) {
					MλMatched(cursor.c.Value);
					var op = cursor.c.Value;
					cursor.c.SyncParent();
					return CreateAugAssign(op);
				}
				// Each operator the current token fails against is reported before the next one is
				// tried.
				MλFailed(cursor.c.Value);
			}
			// No operator matched, so the saved position is dropped and the cursor returns to the
			// root.
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}
		
		/// <summary>
		/// Matches star targets, an optional backslash, an equals token and a second optional
		/// backslash. The leading backslash is tried at most twice, first as present and then as
		/// absent, before the rule gives up.
		/// </summary>
		private AST.PyStarTargetsAssign StarTargetsAssign(in Fragment<Token> source) {
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			var retried = false;
			AST.PyStarTargets targets = null;
			AST.PyStarTargets starTargets = null;
			Token backSlash = null;
			Token leadingBackSlash = null;
			Token equal = null;
			Token trailing = null;
			Token trailingBackSlash = null;
			// On re-entry the saved position is restored and the rule fails, because nothing
			// was parsed on this path.
			if(!source.MλAlloc(ref cursor)) {
				cursor.c.Restore();
				cursor.c.Rollback();
				cursor.c.Reset(rootIndex);
				return null;
			}
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			targets = StarTargets(fragment);
			// The targets are mandatory; without them nothing else is attempted.
			if(MatcherOps.MλIsFail(targets)) {
				cursor.c.Rollback();
				cursor.c.Reset(rootIndex);
				return null;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			starTargets = targets;
			// The first Save marks the point just after the targets, which the retry path
			// restores. The second Save is the one undone if the backslash fails.
			cursor.c.Save();
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			backSlash = BackSlash(fragment);
			// A missing backslash is not an error: the cursor returns to just after the targets
			// and the retry flag is set, so the loop gets only one pass.
			if(MatcherOps.MλIsFail(backSlash)) {
				cursor.c.Rollback();
				retried = true;
				cursor.c.Restore();
				leadingBackSlash = null;
			}
			else {
				cursor.c.Sync();
				cursor.c.Commit();
				leadingBackSlash = backSlash;
			}
			while(true) {
				if(cursor.c.MoveNext()) {
					// For example, with "a = ..." the backslash fails, and the first pass finds
					// the equals token right after the targets.
					if(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EQUAL, this, default(RObjectType))) {
						MλMatched(cursor.c.Value);
						equal = cursor.c.Value;
						cursor.c.Save();
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						trailing = BackSlash(fragment);
						// The trailing backslash is optional; on failure the cursor returns to
						// just after the equals token and null is stored for it.
						if(MatcherOps.MλIsFail(trailing)) {
							cursor.c.Rollback();
							cursor.c.Restore();
							trailingBackSlash = null;
						}
						else {
							cursor.c.Sync();
							cursor.c.Commit();
							trailingBackSlash = trailing;
						}
						cursor.c.SyncParent();
						return CreateStarTargetsAssign(starTargets, leadingBackSlash, equal, trailingBackSlash);
					}
					MλFailed(cursor.c.Value);
				}
				// A second miss on the equals token means both the with-backslash and the
				// without-backslash readings failed, so the whole rule fails.
				if(retried) {
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return null;
				}
				// If a backslash was matched but no equals token followed, the rule returns to
				// just after the targets and retries with no leading backslash.
				retried = true;
				cursor.c.Restore();
				leadingBackSlash = null;
			}
		}
		
		/// <summary>
		/// Ordered choice between ImportName and ImportFrom. ImportFrom is tried only after
		/// ImportName fails and the cursor is reset to the root.
		/// </summary>
		private AST.PyImport Import(in Fragment<Token> source) {
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			AST.PyImportName importName = null;
			var fragment = default(Fragment<Token>);
			if(source.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				importName = ImportName(fragment);
				if(MatcherOps.MλIsFail(importName)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return importName;
				}
			}
			cursor.c.Reset(rootIndex);
			AST.PyImportFrom importFrom = null;
			// Each alternative gets the cursor again from the same source fragment, so both
			// alternatives start from the same tokens.
			if(source.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				importFrom = ImportFrom(fragment);
				if(MatcherOps.MλIsFail(importFrom)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return importFrom;
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		
		/// <summary>
		/// Ordered choice that tries ImportFromDot first, then ImportFromDotName. When both could
		/// match, the first wins.
		/// </summary>
		private AST.PyImportFrom ImportFrom(in Fragment<Token> source) {
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			AST.PyImportFromDot fromDot = null;
			var fragment = default(Fragment<Token>);
			if(source.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				fromDot = ImportFromDot(fragment);
				if(MatcherOps.MλIsFail(fromDot)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return fromDot;
				}
			}
			cursor.c.Reset(rootIndex);
			AST.PyImportFromDotName fromDotName = null;
			if(source.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				fromDotName = ImportFromDotName(fragment);
				if(MatcherOps.MλIsFail(fromDotName)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return fromDotName;
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		
		/// <summary>
		/// Public entry point that parses a whole token sequence as import-from targets, using an
		/// enumerable cursor instead of a fragment cursor.
		/// </summary>
		public AST.PyImportFromTargets ParseImportFromTargets(IEnumerable<Token> s) {
			var cursor = default(CursorForEnum<Token>);
			var rootIndex = 0;
			AST.PyImportFromTargets targets = null;
			if(AllocOps.MλAlloc(s, ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				targets = ImportFromTargets(fragment);
				if(MatcherOps.MλIsFail(targets)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					// The targets must use up the whole input. If any token is left after them,
					// the method falls through and returns null even though the targets parsed.
					if(!cursor.c.MoveNext()) {
						cursor.c.SyncParent();
						return targets;
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		
		/// <summary>
		/// Tries, in order, the parenthesized name list, the plain name list and the star form. Any
		/// reordering changes which result wins when an earlier form also fits.
		/// </summary>
		private AST.PyImportFromTargets ImportFromTargets(in Fragment<Token> source) {
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			AST.PyImportFromAsNamesPSeq asNamesPSeq = null;
			var fragment = default(Fragment<Token>);
			if(source.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				asNamesPSeq = ImportFromAsNamesPSeq(fragment);
				if(MatcherOps.MλIsFail(asNamesPSeq)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return asNamesPSeq;
				}
			}
			cursor.c.Reset(rootIndex);
			AST.PyImportFromAsNameSeq asNameSeq = null;
			if(source.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				asNameSeq = ImportFromAsNameSeq(fragment);
				if(MatcherOps.MλIsFail(asNameSeq)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return asNameSeq;
				}
			}
			cursor.c.Reset(rootIndex);
			AST.PyImportFromAsStar asStar = null;
			if(source.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				asStar = ImportFromAsStar(fragment);
				if(MatcherOps.MλIsFail(asStar)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return asStar;
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		
		private AST.PyName Name(in Fragment<Token> source) {
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			var firstAlternative = 1;
			// Either token kind yields a name node through ToName.
			var kinds = new[] { Tokens._NAME, Tokens._UNDERSCORE };
			if(source.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				if(!cursor.c.MoveNext()) {
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Save();
				firstAlternative = 0;
			}
			else {
				cursor.c.Restore();
				// Same one-based resume scan as in AugAssign. On re-entry with a plain name token,
				// the scan stops at 1 and only the underscore kind is tried next, which that token
				// fails.
				while(firstAlternative <= kinds.Length && !(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(kinds[firstAlternative - 1], this, default(RObjectType)))) {
					firstAlternative++;
				}
			}
			// On a fresh allocation with an underscore token, index 0 fails and is reported, then
			// index 1 matches.
			for(var k = firstAlternative; k < kinds.Length; k++) {
				if(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(kinds[k], this, default(RObjectType))) {
					MλMatched(cursor.c.Value);
					var name = cursor.c.Value;
					cursor.c.SyncParent();
					return ToName(name);
				}
				MλFailed(cursor.c.Value);
			}
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}
		
		/// <summary>
		/// Ordered choice: a try with finally is attempted first, then the excepts form, then the
		/// except-star form. Each later form is tried only after the earlier ones fail and the
		/// cursor is reset.
		/// </summary>
		private AST.PyTry Try(in Fragment<Token> source) {
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			AST.PyTryFinally tryFinally = null;
			var fragment = default(Fragment<Token>);
			if(source.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				tryFinally = TryFinally(fragment);
				if(MatcherOps.MλIsFail(tryFinally)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return tryFinally;
				}
			}
			cursor.c.Reset(rootIndex);
			AST.PyTryExcepts tryExcepts = null;
			if(source.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				tryExcepts = TryExcepts(fragment);
				if(MatcherOps.MλIsFail(tryExcepts)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return tryExcepts;
				}
			}
			cursor.c.Reset(rootIndex);
			AST.PyTryExceptStar tryExceptStar = null;
			if(source.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				tryExceptStar = TryExceptStar(fragment);
				if(MatcherOps.MλIsFail(tryExceptStar)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return tryExceptStar;
				}
			}
			// All three forms failed, so the cursor returns to the root and no try statement is
			// produced.
			cursor.c.Reset(rootIndex);
			return null;
		}
	}
}
