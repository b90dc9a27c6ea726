/*
 * Parses Scala simple expressions from a token fragment by recursive descent with backtracking.
 * Each rule follows the same pattern. It allocates a cursor over the fragment and remembers the
 * root offset. For each alternative it saves the cursor, hands a child fragment to a sub-rule, and
 * then either rolls back on failure or syncs, commits and syncs to the parent on success.
 * Alternatives are tried in a fixed order and the first success is returned, so reordering them
 * changes which parse wins; a rule that matches nothing resets to its offset and returns null.
 */
#nullable disable
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Snowflake.SnowConvert.Scala.Parser
{
	public partial class ScalaParser : BaseParser<SclSource>
	{
		// SIMPLE EXPRESSION
		private SclSimpleExprBase SimpleExpr(in Fragment<Token> s, int stopTokenKind, bool allowParamNewLine, bool forLambda, bool hasTail)
		{
			// Builds a simple expression in three stages: a lone closing brace, then a function
			// call, then a single expression followed by an optional tail and any number of
			// further tails. stopTokenKind and allowParamNewLine are passed down to sub-rules, and
			// hasTail gates whether tails are attempted.
			var c = new CursorForFragment<Token>();
			var off = 0;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					// A right brace at the start is matched and the method returns null instead of
					// an expression; SyncParent carries the consumed brace to the parent cursor.
					if (c.c.Value != null && c.c.Value.MλMatch(Tokens._RBRACE, this, default(RObjectType)))
					{
						this.MλMatched(c.c.Value);
						c.c.SyncParent();
						return null;
					}
					else
						this.MλFailed(c.c.Value);
				}
			}
			// Resetting to the starting offset lets the next alternative read the same tokens the
			// first one saw.
			c.c.Reset(off);

			SclSimpleExprBase callExpr = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				if (!CheckTimeout(ref c.c).MλIsFail())
				{
					c.c.Save();
					var callFragment = c.c.CreateFragment();
					// A call expression takes priority: if it parses, it is returned whole and no
					// single expression or tail is attempted.
					callExpr = CallFunctionExpr(in callFragment, stopTokenKind, allowParamNewLine);
					if (callExpr.MλIsFail())
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return callExpr;
					}
				}
			}
			c.c.Reset(off);

			SclSingleExpr single = default;
			SclSingleExpr head = default;
			SclTailExpr tail = default;
			IList<SclTailExpr> tails = default;
			SclTailExpr rest = default;
			IList<SclTailExpr> rests = default;
			int restsCount = default;
			int tailsCount = default;
			var tailMatched = false;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				c.c.Save();
				var singleFragment = c.c.CreateFragment();
				// forLambda reaches only SingleExpr; the call alternative above does not receive
				// it. If no single expression parses, the whole rule resets and returns null.
				single = SingleExpr(in singleFragment, stopTokenKind, forLambda);
				if (single.MλIsFail())
				{
					c.c.Rollback();
					c.c.Reset(off);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				head = single;
				c.c.Save();
				// tails is still null here, so tailsCount is 0; it is the length tails is trimmed
				// back to if the tail attempt is abandoned.
				tailsCount = tails == null ? 0 : tails.Count;
				// The first tail is tried only when ContinueIf accepts hasTail, and at most one
				// tail is bound to tails in this step.
				if (!CheckTimeout(ref c.c).MλIsFail() && !ContinueIf(ref c.c, hasTail).MλIsFail())
				{
					c.c.Save();
					var tailFragment = c.c.CreateFragment();
					// TailExpr gets the head and the current cursor by reference in addition to
					// its own child fragment.
					tail = TailExpr(in tailFragment, head, stopTokenKind, ref c.c, allowParamNewLine);
					if (tail.MλIsFail())
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						MatcherOps.AddBinding(ref tails, tail);
						tailMatched = true;
					}
				}
			}
			// Without a matched tail, Restore undoes the save taken before the attempt and tails
			// is cut back to its recorded length.
			if (!tailMatched)
			{
				c.c.Restore();
				MatcherOps.SetLength(tails, tailsCount);
			}

			restsCount = rests == null ? 0 : rests.Count;
			while (true)
			{
				// Further tails repeat while ContinueIf accepts hasTail combined with
				// HasHead(tails), so whether this loop runs depends on the first tail attempt.
				// Each extra tail is parsed from head, not from the previous tail, and is appended
				// to rests.
				if (CheckTimeout(ref c.c).MλIsFail() || ContinueIf(ref c.c, hasTail && HasHead(tails)).MλIsFail())
					break;
				c.c.Save();
				var restFragment = c.c.CreateFragment();
				rest = TailExpr(in restFragment, head, stopTokenKind, ref c.c, allowParamNewLine);
				if (rest.MλIsFail())
				{
					// A failing tail rolls back its own tokens and ends the loop, keeping every
					// tail matched before it.
					c.c.Rollback();
					break;
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					MatcherOps.AddBinding(ref rests, rest);
					// restsCount follows every append, so SetLength after the loop keeps all
					// collected tails.
					restsCount = rests == null ? 0 : rests.Count;
				}
			}
			MatcherOps.SetLength(rests, restsCount);
			c.c.SyncParent();
			// The node combines head, the optional first-tail list and the repeated rests; either
			// list may be null when nothing was bound.
			return CreateSimpleExpr(head, tails, rests);
		}

		private SclSingleExpr SingleExpr(in Fragment<Token> s, int stopTokenKind, bool forLambda)
		{
			// Tries single-expression forms in this order: new, block, literal, interpolated
			// literal, underscore, path, parenthesized expressions, brace lambda, XML, and finally
			// a recovered brace block. Earlier forms shadow later ones that begin with the same
			// tokens. For example, a block starting with an opening brace is tried before the
			// brace lambda and before recovery.
			var c = new CursorForFragment<Token>();
			var off = 0;
			SclSingleExprNew newExpr = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				newExpr = SingleExprNew(in fragment);
				if (newExpr.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return newExpr;
				}
			}
			c.c.Reset(off);
			SclSingleExprBlockExpr blockExpr = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				// Only the block alternative receives forLambda.
				blockExpr = SingleExprBlockExpr(in fragment, forLambda);
				if (blockExpr.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return blockExpr;
				}
			}
			c.c.Reset(off);
			SclSingleExprLiteral literal = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				literal = SingleExprLiteral(in fragment);
				if (literal.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return literal;
				}
			}
			c.c.Reset(off);
			SclInterpolation interpolation = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				interpolation = InterpolatedLiteral(in fragment);
				if (interpolation.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return interpolation;
				}
			}
			c.c.Reset(off);
			SclSingleExprUnderscore underscore = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				underscore = SingleExprUnderscore(in fragment);
				if (underscore.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return underscore;
				}
			}
			c.c.Reset(off);
			SclSingleExprPath path = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				// Only the path alternative receives stopTokenKind.
				path = SingleExprPath(in fragment, stopTokenKind);
				if (path.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return path;
				}
			}
			c.c.Reset(off);
			SclSingleExprParExprs parExprs = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				parExprs = SingleExprParExprs(in fragment);
				if (parExprs.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return parExprs;
				}
			}
			c.c.Reset(off);
			SclSingleExprBraceExprLambda braceLambda = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				braceLambda = SingleExprBraceExprLambda(in fragment);
				if (braceLambda.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return braceLambda;
				}
			}
			c.c.Reset(off);
			SclSingleExprXmlExpr xmlExpr = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				xmlExpr = SingleExprXmlExpr(in fragment);
				if (xmlExpr.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return xmlExpr;
				}
			}
			c.c.Reset(off);
			SclSingleExpr recovered = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				// Recovery is the last resort, reached only after every other form has failed at
				// this offset.
				recovered = TryRecoverBlock(in fragment);
				if (recovered.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return recovered;
				}
			}
			c.c.Reset(off);
			return null;
		}

		private SclSingleExpr TryRecoverBlock(in Fragment<Token> s)
		{
			// Matches an opening brace, lets TryRecover parse a block using BlockRecovery and
			// SclBlock.Factory, and then requires a closing brace. The three parts are wrapped
			// through CreateBlockExprBlock and CreateSingleExprBlockExpr.
			var c = new CursorForFragment<Token>();
			var off = 0;
			Token openBrace = default;
			SclBlock block = default;
			Token closeBrace = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value != null && c.c.Value.MλMatch(Tokens._LBRACE, this, default(RObjectType)))
					{
						this.MλMatched(c.c.Value);
						openBrace = c.c.Value;
						c.c.Save();
						var fragment = c.c.CreateFragment();
						block = TryRecover<SclBlock>(ref fragment, BlockRecovery, SclBlock.Factory);
						if (block.MλIsFail())
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							// If the closing brace is missing, the method falls through to the
							// reset and returns null even though a block was recovered.
							if (c.c.MoveNext())
							{
								if (c.c.Value != null && c.c.Value.MλMatch(Tokens._RBRACE, this, default(RObjectType)))
								{
									this.MλMatched(c.c.Value);
									closeBrace = c.c.Value;
									c.c.SyncParent();
									return CreateSingleExprBlockExpr(CreateBlockExprBlock(openBrace, block, closeBrace));
								}
								else
									this.MλFailed(c.c.Value);
							}
						}
					}
					else
						this.MλFailed(c.c.Value);
				}
			}
			c.c.Reset(off);
			return null;
		}

		private SclSingleExprNew SingleExprNew(in Fragment<Token> s)
		{
			// Both alternatives begin with the new keyword. A class template is tried first, and a
			// template body is tried from the same offset only if the class template fails.
			var c = new CursorForFragment<Token>();
			var off = 0;
			SclSingleExprNewClassTemplate classTemplate = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				classTemplate = SingleExprNewClassTemplate(in fragment);
				if (classTemplate.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return classTemplate;
				}
			}
			// Resetting here makes the template-body alternative re-read the new token.
			c.c.Reset(off);
			SclSingleExprNewTemplateBody templateBody = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				templateBody = SingleExprNewTemplateBody(in fragment);
				if (templateBody.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return templateBody;
				}
			}
			c.c.Reset(off);
			return null;
		}

		private SclSingleExprNewClassTemplate SingleExprNewClassTemplate(in Fragment<Token> s)
		{
			// Parses the new keyword followed by a class template; a failure at either step resets
			// the cursor and yields null.
			var c = new CursorForFragment<Token>();
			var off = 0;
			Token newToken = default;
			SclClassTemplate classTemplate = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value != null && c.c.Value.MλMatch(Tokens._NEW, this, default(RObjectType)))
					{
						this.MλMatched(c.c.Value);
						newToken = c.c.Value;
						c.c.Save();
						var fragment = c.c.CreateFragment();
						classTemplate = ClassTemplate(in fragment);
						if (classTemplate.MλIsFail())
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							c.c.SyncParent();
							// The node keeps the new token alongside the parsed class template.
							return CreateSingleExprNewClassTemplate(newToken, classTemplate);
						}
					}
					else
						this.MλFailed(c.c.Value);
				}
			}
			c.c.Reset(off);
			return null;
		}

		private SclSingleExprNewTemplateBody SingleExprNewTemplateBody(in Fragment<Token> s)
		{
			// Same shape as the class-template rule, but parses a template body after the new
			// keyword.
			var c = new CursorForFragment<Token>();
			var off = 0;
			Token newToken = default;
			SclTemplateBody templateBody = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value != null && c.c.Value.MλMatch(Tokens._NEW, this, default(RObjectType)))
					{
						this.MλMatched(c.c.Value);
						newToken = c.c.Value;
						c.c.Save();
						var fragment = c.c.CreateFragment();
						templateBody = TemplateBody(in fragment);
						if (templateBody.MλIsFail())
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							c.c.SyncParent();
							return CreateSingleExprNewTemplateBody(newToken, templateBody);
						}
					}
					else
						this.MλFailed(c.c.Value);
				}
			}
			c.c.Reset(off);
			return null;
		}

		private SclSingleExprUnderscore SingleExprUnderscore(in Fragment<Token> s)
		{
			// Matches a single underscore token that must not be followed by a line break.
			var c = new CursorForFragment<Token>();
			var off = 0;
			Token underscore = default;
			if (s.MλAlloc(ref c))
			{
				off = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value != null && c.c.Value.MλMatch(Tokens._UNDERSCORE, this, default(RObjectType)))
					{
						this.MλMatched(c.c.Value);
						underscore = c.c.Value;
						// When CheckNoNewLine fails, the underscore has already been reported as
						// matched, but the method still resets and returns null.
						if (!CheckNoNewLine(ref c.c).MλIsFail())
						{
							c.c.SyncParent();
							return CreateSingleExprUnderscore(underscore);
						}
					}
					else
						this.MλFailed(c.c.Value);
				}
			}
			c.c.Reset(off);
			return null;
		}

		private SclSingleExprXmlExpr SingleExprXmlExpr(in Fragment<Token> s)
		{
			return null;
		}

	}
}
