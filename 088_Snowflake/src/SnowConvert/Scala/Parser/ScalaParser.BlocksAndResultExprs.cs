/*
 * Parses Scala block bodies and the result expression that can close a block, building AST nodes
 * from a token fragment by backtracking. Each rule gets a cursor from the incoming fragment with
 * MλAlloc. It parses sub-rules on child fragments, wrapping each attempt in Save, followed by
 * either Rollback on failure or Sync and Commit on success. On success it calls SyncParent and
 * returns a node built by a Create* factory; on failure it calls Reset(rootIndex) and returns
 * null. Block calls BlockStat and ResultExpr, and ResultExprBlockBindings calls Block again, so
 * lambda-like bodies nest recursively.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Scala.AST;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;


namespace Snowflake.SnowConvert.Scala.Parser
{
	public partial class ScalaParser : BaseParser<Snowflake.SnowConvert.Scala.AST.SclSource>
	{
		/// <summary>
		/// Matches an optional run of statements separated by semicolons, then an optional result
		/// expression, as a small state machine. Either part may be missing, but not both.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclBlock Block(in Fragment<Token> s)
		{
			// States of the machine below; Complete builds the node, and the two Retry states fall
			// back to leaving out the result or the statements.
			const int ParseStatements = 0;
			const int ParseResult = 1;
			const int Complete = 2;
			const int RetryResult = 3;
			const int RetryStatements = 4;
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			// Bit value 1 marks that the "no result expression" fallback was taken; bit value 2
			// marks the same for the statement list. Each bit lets its fallback run at most once
			// per attempt.
			uint tried = 0U;
			int sliceStart = 0;
			int rootIndex = 0;
			System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclBlockStat> statements = null;
			System.Collections.Generic.IList<Token> semicolons = null;
			Slice<Token> slice = default(Slice<Token>);
			Snowflake.SnowConvert.Scala.AST.SclResultExpr result = null;
			// Value of result before ResultExpr runs, restored when the result is dropped.
			Snowflake.SnowConvert.Scala.AST.SclResultExpr savedResult = result;
			// Snapshot of list sizes after the last fully parsed statement, used to trim entries
			// added by a later partial match.
			StatementCounts<int, int> counts = null;
			int statementCount = 0;
			Fragment<Token> fragment;
			// When the cursor cannot be allocated, the machine starts at RetryResult instead of
			// parsing statements.
			int step = s.MλAlloc(ref cursor) ? ParseStatements : RetryResult;
			while(true)
			{
				switch(step)
				{
					case ParseStatements:
						rootIndex = cursor.c.RootIndex;
						cursor.c.Save();
						tried &= ~2U;
						// Remembered so that RetryStatements can truncate the list back to its
						// size before this attempt.
						statementCount = statements == null ? 0 : statements.Count;
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						// If the first statement fails, RetryStatements continues without a
						// statement list and tries only a result expression.
						Snowflake.SnowConvert.Scala.AST.SclBlockStat first = BlockStat(in fragment);
						if(FailOps.MλIsFail(first))
						{
							cursor.c.Rollback();
							step = RetryStatements;
							break;
						}
						cursor.c.Sync();
						cursor.c.Commit();
						MatcherOps.AddBinding<Snowflake.SnowConvert.Scala.AST.SclBlockStat, Snowflake.SnowConvert.Scala.AST.SclBlockStat>(ref statements, first);
						counts = new StatementCounts<int, int>(statements == null ? 0 : statements.Count, semicolons == null ? 0 : semicolons.Count);
						while(true)
						{
							// Each further statement must be preceded by a semicolon; when no
							// semicolon follows, the list ends.
							Token semicolon = SemiAsToken(ref cursor.c);
							if(FailOps.MλIsFail(semicolon))
							break;
							MatcherOps.AddBinding<Token, Token>(ref semicolons, semicolon);
							cursor.c.Save();
							fragment = cursor.c.CreateFragment();
							Snowflake.SnowConvert.Scala.AST.SclBlockStat next = BlockStat(in fragment);
							// A semicolon with no statement after it ends the loop. Its token is
							// already in semicolons, but counts was not updated for it.
							if(FailOps.MλIsFail(next))
							{
								cursor.c.Rollback();
								break;
							}
							cursor.c.Sync();
							cursor.c.Commit();
							MatcherOps.AddBinding<Snowflake.SnowConvert.Scala.AST.SclBlockStat, Snowflake.SnowConvert.Scala.AST.SclBlockStat>(ref statements, next);
							counts = new StatementCounts<int, int>(statements == null ? 0 : statements.Count, semicolons == null ? 0 : semicolons.Count);
						}
						// Trims both lists to the last snapshot. For "a; b;", semicolons briefly
						// holds two tokens, but counts.semis is 1, so the trailing one is dropped.
						MatcherOps.SetLength<Snowflake.SnowConvert.Scala.AST.SclBlockStat>(statements, counts.stats);
						MatcherOps.SetLength<Token>(semicolons, counts.semis);
						step = ParseResult;
						break;
					case ParseResult:
						// The slice built at Complete starts just after the cursor's current root
						// index, i.e. after the statements.
						sliceStart = cursor.c.RootIndex + 1;
						cursor.c.Save();
						tried &= ~1U;
						// Kept so that RetryResult can undo a failed result without losing an
						// earlier value.
						savedResult = result;
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						Snowflake.SnowConvert.Scala.AST.SclResultExpr parsed = ResultExpr(in fragment);
						if(FailOps.MλIsFail(parsed))
						{
							cursor.c.Rollback();
							step = RetryResult;
							break;
						}
						cursor.c.Sync();
						cursor.c.Commit();
						result = parsed;
						step = Complete;
						break;
					// A block needs at least one statement or a result expression. With neither,
					// control goes to RetryResult, whose bit 1 is already set by then.
					case Complete:
						cursor.c.CreateSlice(sliceStart, ref slice);
						if(statements != null || result is not null)
						{
							cursor.c.SyncParent();
							return CreateBlock(statements, semicolons, result);
						}
						step = RetryResult;
						break;
					// The first visit drops the result and completes with the statements alone. A
					// later visit rolls back and moves on to the statement fallback.
					case RetryResult:
						if((tried & 1U) == 0U)
						{
							tried |= 1U;
							cursor.c.Restore();
							result = savedResult;
							step = Complete;
							break;
						}
						cursor.c.Rollback();
						step = RetryStatements;
						break;
					// The first visit discards any statements added since this attempt began and
					// retries with only a result expression. A second visit means both fallbacks
					// failed, so it resets the cursor to the root index and returns null.
					case RetryStatements:
						if((tried & 2U) == 0U)
						{
							tried |= 2U;
							cursor.c.Restore();
							MatcherOps.SetLength<Snowflake.SnowConvert.Scala.AST.SclBlockStat>(statements, statementCount);
							step = ParseResult;
							break;
						}
						cursor.c.Rollback();
						cursor.c.Reset(rootIndex);
						return null;
				}
			}
		}

		/// <summary>
		/// Ordered choice over the four statement forms: import, definition, template definition,
		/// then expression. The first that matches is returned, so an input matching two forms gets
		/// the earlier one. Before each later try, the cursor is reset to the root index.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclBlockStat BlockStat(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;
			// Each alternative allocates a fresh cursor from the same fragment, so every attempt
			// starts from the fragment's beginning.
			if(s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Snowflake.SnowConvert.Scala.AST.SclBlockStatImport import = BlockStatImport(in fragment);
				if(FailOps.MλIsFail(import))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return import;
				}
			}
			// Reached only when the import attempt failed or the cursor could not be allocated.
			cursor.c.Reset(rootIndex);
			if(s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Snowflake.SnowConvert.Scala.AST.SclBlockStatDef definition = BlockStatDef(in fragment);
				if(FailOps.MλIsFail(definition))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return definition;
				}
			}
			cursor.c.Reset(rootIndex);
			if(s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Snowflake.SnowConvert.Scala.AST.SclBlockStatTmplDef templateDefinition = BlockStatTmplDef(in fragment);
				if(FailOps.MλIsFail(templateDefinition))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return templateDefinition;
				}
			}
			cursor.c.Reset(rootIndex);
			if(s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Snowflake.SnowConvert.Scala.AST.SclBlockStatExpr1 expression = BlockStatExpr1(in fragment);
				if(FailOps.MλIsFail(expression))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return expression;
				}
			}
			cursor.c.Reset(rootIndex);
			// None of the statement forms matched.
			return null;
		}

		/// <summary>
		/// Wraps a successful Import parse in a block-statement node. Any failure resets the cursor
		/// and returns null.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclBlockStatImport BlockStatImport(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if(s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				Snowflake.SnowConvert.Scala.AST.SclImport import = Import(in fragment);
				if(FailOps.MλIsFail(import))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateBlockStatImport(import);
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches zero or more annotations, an optional modifier token (IMPLICIT is tried first,
		/// then LAZY), and then a required Def. When Def fails after a modifier was taken, it
		/// retries once without the modifier, starting from the token that was taken as a modifier.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclBlockStatDef BlockStatDef(in Fragment<Token> s)
		{
			const int TakeModifier = 0;
			const int ParseDefinition = 1;
			const int Retry = 2;
			const int NextAlternative = 3;
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			// Bit value 1 means the LAZY test has been made; bit value 2 means the no-modifier
			// path has been used, so a later Def failure ends the rule.
			uint tried = 0U;
			int rootIndex = 0;
			System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclAnnotation> annotations = null;
			Token modifier = null;
			Token savedModifier = modifier;
			int annotationCount = 0;
			Fragment<Token> fragment;
			// Used only when the cursor cannot be allocated, in which case the machine starts at
			// Retry.
			int step = Retry;
			if(s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				// The annotation loop stops at the first token run that is not an annotation. The
				// list is then trimmed to the count recorded after the last success.
				annotationCount = annotations == null ? 0 : annotations.Count;
				while(true)
				{
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					Snowflake.SnowConvert.Scala.AST.SclAnnotation annotation = Annotation(in fragment);
					if(FailOps.MλIsFail(annotation))
					{
						cursor.c.Rollback();
						break;
					}
					cursor.c.Sync();
					cursor.c.Commit();
					MatcherOps.AddBinding<Snowflake.SnowConvert.Scala.AST.SclAnnotation, Snowflake.SnowConvert.Scala.AST.SclAnnotation>(ref annotations, annotation);
					annotationCount = annotations == null ? 0 : annotations.Count;
				}
				MatcherOps.SetLength<Snowflake.SnowConvert.Scala.AST.SclAnnotation>(annotations, annotationCount);
				cursor.c.Save();
				// With no token left after the annotations, no modifier is possible, so the
				// no-modifier path is marked as used and Def is tried directly.
				if(!cursor.c.MoveNext())
				{
					cursor.c.Restore();
					tried |= 2U;
					step = ParseDefinition;
				}
				else
				{
					tried &= ~2U;
					savedModifier = modifier;
					tried &= ~1U;
					// The IMPLICIT test is the first modifier choice; if it fails, NextAlternative
					// tests the same token for LAZY.
					if(cursor.c.Value is null ||
					!cursor.c.Value.MλMatch<RObjectType>(Tokens._IMPLICIT, this, default(RObjectType)))
					{
						MλFailed(cursor.c.Value);
						step = NextAlternative;
					}
					else
					{
						MλMatched(cursor.c.Value);
						step = TakeModifier;
					}
				}
			}
			while(true)
			{
				switch(step)
				{
					// The current token becomes the modifier, and Def is parsed from the token
					// after it.
					case TakeModifier:
						modifier = cursor.c.Value;
						step = ParseDefinition;
						break;
					case ParseDefinition:
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						Snowflake.SnowConvert.Scala.AST.SclDef definition = Def(in fragment);
						if(FailOps.MλIsFail(definition))
						{
							cursor.c.Rollback();
							step = Retry;
							break;
						}
						cursor.c.Sync();
						cursor.c.Commit();
						cursor.c.SyncParent();
						return CreateBlockStatDef(annotations, modifier, definition);
					// Bit 2 set means Def has already failed without a modifier, so nothing is
					// left to try. Otherwise the cursor is restored to before the modifier token.
					case Retry:
						if((tried & 2U) != 0U)
						{
							cursor.c.Rollback();
							cursor.c.Reset(rootIndex);
							return null;
						}
						cursor.c.Restore();
						step = NextAlternative;
						break;
					// Example: for "implicit" followed by something Def rejects, IMPLICIT matches
					// first and Def fails. Here, LAZY is tested, and if it does not match, Def is
					// tried again with modifier reset to savedModifier.
					case NextAlternative:
						if((tried & 1U) == 0U)
						{
							tried |= 1U;
							if(cursor.c.Value is not null &&
							cursor.c.Value.MλMatch<RObjectType>(Tokens._LAZY, this, default(RObjectType)))
							{
								MλMatched(cursor.c.Value);
								step = TakeModifier;
								break;
							}
							MλFailed(cursor.c.Value);
						}
						// This no-modifier fallback runs at most once; after that, both modifier
						// choices and the plain form have been tried.
						if((tried & 2U) == 0U)
						{
							tried |= 2U;
							cursor.c.Restore();
							modifier = savedModifier;
							step = ParseDefinition;
							break;
						}
						cursor.c.Rollback();
						cursor.c.Reset(rootIndex);
						return null;
				}
			}
		}

		/// <summary>
		/// Matches zero or more annotations, zero or more local modifiers, and then a required
		/// TmplDef. Unlike BlockStatDef, this rule does not retry without the modifiers: a TmplDef
		/// failure makes the whole rule return null.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclBlockStatTmplDef BlockStatTmplDef(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclAnnotation> annotations = null;
			System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclModifierLocal> modifiers = null;
			int modifierCount = 0;
			int annotationCount = 0;
			if(s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				annotationCount = annotations == null ? 0 : annotations.Count;
				Fragment<Token> fragment;
				while(true)
				{
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					Snowflake.SnowConvert.Scala.AST.SclAnnotation annotation = Annotation(in fragment);
					if(FailOps.MλIsFail(annotation))
					{
						cursor.c.Rollback();
						break;
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						MatcherOps.AddBinding<Snowflake.SnowConvert.Scala.AST.SclAnnotation, Snowflake.SnowConvert.Scala.AST.SclAnnotation>(ref annotations, annotation);
						annotationCount = annotations == null ? 0 : annotations.Count;
					}
				}
				// Trims the list to the count taken after the last annotation that parsed fully.
				MatcherOps.SetLength<Snowflake.SnowConvert.Scala.AST.SclAnnotation>(annotations, annotationCount);
				modifierCount = modifiers == null ? 0 : modifiers.Count;
				while(true)
				{
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					Snowflake.SnowConvert.Scala.AST.SclModifierLocal modifier = ModifierLocal(in fragment);
					if(FailOps.MλIsFail(modifier))
					{
						cursor.c.Rollback();
						break;
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						MatcherOps.AddBinding<Snowflake.SnowConvert.Scala.AST.SclModifierLocal, Snowflake.SnowConvert.Scala.AST.SclModifierLocal>(ref modifiers, modifier);
						modifierCount = modifiers == null ? 0 : modifiers.Count;
					}
				}
				MatcherOps.SetLength<Snowflake.SnowConvert.Scala.AST.SclModifierLocal>(modifiers, modifierCount);
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				// The only required part; the annotations and modifiers above may both be empty.
				Snowflake.SnowConvert.Scala.AST.SclTmplDef templateDefinition = TmplDef(in fragment);
				if(FailOps.MλIsFail(templateDefinition))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateBlockStatTmplDef(annotations, modifiers, templateDefinition);
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Ordered choice: the block-shaped result form is tried before a plain Expr1, so input
		/// matching both becomes a ResultExprBlock node.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclResultExpr ResultExpr(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;
			if(s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Snowflake.SnowConvert.Scala.AST.SclResultExprBlock block = ResultExprBlock(in fragment);
				if(FailOps.MλIsFail(block))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return block;
				}
			}
			cursor.c.Reset(rootIndex);
			if(s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Snowflake.SnowConvert.Scala.AST.SclResultExprExpr1 expression = ResultExprExpr1(in fragment);
				if(FailOps.MλIsFail(expression))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return expression;
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Wraps a successful Expr1 parse in a result-expression node. Any failure resets the
		/// cursor and returns null.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclResultExprExpr1 ResultExprExpr1(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if(s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				Snowflake.SnowConvert.Scala.AST.SclExpr1 expression = Expr1(in fragment);
				if(FailOps.MλIsFail(expression))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateResultExprExpr1(expression);
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Ordered choice between the bindings form, tried first, and the compound-type form.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclResultExprBlock ResultExprBlock(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;
			if(s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Snowflake.SnowConvert.Scala.AST.SclResultExprBlockBindings bindings = ResultExprBlockBindings(in fragment);
				if(FailOps.MλIsFail(bindings))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return bindings;
				}
			}
			cursor.c.Reset(rootIndex);
			if(s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Snowflake.SnowConvert.Scala.AST.SclResultExprBlockCompoundType compoundType = ResultExprBlockCompoundType(in fragment);
				if(FailOps.MλIsFail(compoundType))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return compoundType;
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches Bindings, then a RIGHTARROW token, then a Block, and builds a node from all
		/// three. The body is parsed by Block, which may end in another ResultExpr, so arrows can
		/// nest (e.g. "x =&gt; y =&gt; y"). A failure in any of the three parts falls through to
		/// the reset and null return.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclResultExprBlockBindings ResultExprBlockBindings(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if(s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				Snowflake.SnowConvert.Scala.AST.SclBindings bindings = Bindings(in fragment);
				if(FailOps.MλIsFail(bindings))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					// With no token after the bindings, or a token that is not RIGHTARROW, the
					// rule fails.
					if(cursor.c.MoveNext())
					{
						if(cursor.c.Value is null ||
						!cursor.c.Value.MλMatch<RObjectType>(Tokens._RIGHTARROW, this, default(RObjectType)))
						MλFailed(cursor.c.Value); else
						{
							MλMatched(cursor.c.Value);
							Token arrow = cursor.c.Value;
							cursor.c.Save();
							fragment = cursor.c.CreateFragment();
							// Recursive call: the arrow's body is a full block with its own
							// statements and optional result.
							Snowflake.SnowConvert.Scala.AST.SclBlock block = Block(in fragment);
							if(FailOps.MλIsFail(block))
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								cursor.c.SyncParent();
								return CreateResultExprBlockBindings(bindings, arrow, block);
							}
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Ordered choice between the underscore form, tried first, and the identifier form; each
		/// is delegated to its own rule.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclResultExprBlockCompoundType ResultExprBlockCompoundType(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;
			if(s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Snowflake.SnowConvert.Scala.AST.SclResultExprBlockCompoundTypeUnderscore underscore = ResultExprBlockCompoundTypeUnderscore(in fragment);
				if(FailOps.MλIsFail(underscore))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return underscore;
				}
			}
			cursor.c.Reset(rootIndex);
			if(s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Snowflake.SnowConvert.Scala.AST.SclResultExprBlockCompoundTypeId identifier = ResultExprBlockCompoundTypeId(in fragment);
				if(FailOps.MλIsFail(identifier))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return identifier;
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
	}
}
