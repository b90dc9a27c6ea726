/*
 * Parses local variable declarations, their NOT NULL and default-value parts, cursor headers,
 * host-variable placeholders and assignment targets, using backtracking productions over token
 * fragments. Each production allocates a cursor on its fragment and matches single tokens with
 * MλMatch, reporting every outcome through MλMatched or MλFailed. Sub-rules run on a child
 * fragment between Save and either Sync plus Commit or Rollback. A success calls SyncParent and
 * builds its node through a Create factory; a failure resets to the root index and returns null.
 * LocalVariableDeclare chains NameList, TypeAttribute, NotNullClause and
 * LocalVariableAssignExpression, while PlAssignStatementTarget tries PlPlaceHolder, which is built
 * on HostParameterName.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Miberia.Ora.Sql.Ast;
using Zenletia.Matchine.Runtime.Matcher;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser: Miberia.AnsiSql.Parser.SqlParser
    {
        
        #region Productions
		/// <summary>
		/// Matches the CURSOR token, a required Name and an optional PlCursorParameterSeq. It
		/// returns null if the fragment is empty, the first token is not CURSOR, or Name fails.
		/// </summary>
		protected virtual OraPlCursorNameParameters PlCursorNameParameters(in Fragment<Token> s, out bool isCursor)
		{
			isCursor = false;
			var cursor = default(CursorForFragment<Token>);
			Token cursorToken = null;
			SqlName name = null;
			OraPlCursorParameterSeq parameters = null;
			// If the cursor cannot be allocated, control skips to the final Restore and builds a
			// node whose token, name and parameters are all null, with isCursor false.
			if (s.MλAlloc(ref cursor))
			{
				var rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._CURSOR, this, default(RObjectType))))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(rootIndex);
					return null;
				}
				this.MλMatched(cursor.c.Value);
				cursorToken = cursor.c.Value;
				// isCursor is set before Name is parsed, so it stays true when Name then fails and
				// null is returned.
				isCursor = true;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var nameResult = Name(in fragment);
				if (MatcherOps.MλIsFail(nameResult))
				{
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				name = nameResult;
				// Optional part: two checkpoints are taken so a failed parameter sequence can be
				// rolled back and the cursor restored, leaving parameters null.
				cursor.c.Save();
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var parametersResult = PlCursorParameterSeq(in fragment);
				if (!MatcherOps.MλIsFail(parametersResult))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					parameters = parametersResult;
					cursor.c.SyncParent();
					return CreatePlCursorNameParameters(cursorToken, name, parameters);
				}
				cursor.c.Rollback();
			}
			cursor.c.Restore();
			cursor.c.SyncParent();
			return CreatePlCursorNameParameters(cursorToken, name, parameters);
		}
		
		/// <summary>
		/// Accepts an optional NOT NULL prefix followed by COLONASSIGN or DEFAULT and a required
		/// Expression. For example, NOT NULL DEFAULT 0 yields all four parts, and DEFAULT 0 yields
		/// null NOT and NULL tokens.
		/// </summary>
		protected virtual OraPlDefaultExprAssign DefaultExprAssign(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			Token notToken = null;
			Token nullToken = null;
			Token assignToken = null;
			SqlExpr expression = null;
			if (!s.MλAlloc(ref cursor))
			{
				return null;
			}
			var rootIndex = cursor.c.RootIndex;
			// This checkpoint marks the position before the prefix; both Restore calls below
			// rewind to it when the prefix has to be dropped.
			cursor.c.Save();
			var withoutNotNull = false;
			if (!cursor.c.MoveNext())
			{
				withoutNotNull = true;
			}
			else
			{
				var notNullMatched = false;
				if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType)))
				{
					this.MλMatched(cursor.c.Value);
					notToken = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._NULL, this, default(RObjectType)))
						{
							this.MλMatched(cursor.c.Value);
							nullToken = cursor.c.Value;
							notNullMatched = true;
						}
						else
						{
							this.MλFailed(cursor.c.Value);
						}
					}
				}
				else
				{
					this.MλFailed(cursor.c.Value);
				}
				// A NOT that is not followed by NULL, or any other first token, discards the
				// prefix so the assignment is read from the first token.
				if (!notNullMatched)
				{
					cursor.c.Restore();
					withoutNotNull = true;
					notToken = null;
					nullToken = null;
				}
			}
			// Runs at most twice: once after a matched NOT NULL, and once without it. The
			// withoutNotNull flag ends the loop on the second pass.
			while (true)
			{
				if (cursor.c.MoveNext())
				{
					cursor.c.Save();
					// Attempt 0 tests COLONASSIGN and attempt 1 tests DEFAULT. Because continue
					// does not move the cursor, both attempts look at the same token.
					for (var attempt = 0; attempt < 2; attempt++)
					{
						var kind = attempt == 0 ? Tokens._COLONASSIGN : Tokens._DEFAULT;
						if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(kind, this, default(RObjectType))))
						{
							this.MλFailed(cursor.c.Value);
							continue;
						}
						this.MλMatched(cursor.c.Value);
						assignToken = cursor.c.Value;
						cursor.c.Save();
						var fragment = cursor.c.CreateFragment();
						var expressionResult = Expression(in fragment);
						if (!MatcherOps.MλIsFail(expressionResult))
						{
							cursor.c.Sync();
							cursor.c.Commit();
							expression = expressionResult;
							cursor.c.SyncParent();
							return CreateDefaultExprAssign(notToken, nullToken, assignToken, expression);
						}
						// The expression failed after an assignment token matched, so the cursor
						// returns to that token and the next attempt re-tests it.
						cursor.c.Rollback();
						cursor.c.Restore();
					}
					cursor.c.Rollback();
				}
				if (withoutNotNull)
				{
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return null;
				}
				// The prefix matched but no assignment followed. The cursor rewinds before NOT, so
				// NOT NULL with nothing after it fails on both passes and returns null.
				cursor.c.Restore();
				withoutNotNull = true;
				notToken = null;
				nullToken = null;
			}
		}
		
		/// <summary>
		/// The same choice between COLONASSIGN and DEFAULT followed by an Expression, with no NOT
		/// NULL prefix. The node is built with null NOT and NULL tokens.
		/// </summary>
		protected virtual OraPlDefaultExprAssign DefaultExprAssignWithoutNotNull(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			Token assignToken = null;
			SqlExpr expression = null;
			var firstAttempt = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Save();
			}
			else
			{
				cursor.c.Restore();
				firstAttempt = 1;
			}
			// firstAttempt picks where the alternatives start: 0 begins with COLONASSIGN and 1
			// starts directly at DEFAULT.
			for (var attempt = firstAttempt; attempt < 2; attempt++)
			{
				var kind = attempt == 0 ? Tokens._COLONASSIGN : Tokens._DEFAULT;
				if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(kind, this, default(RObjectType))))
				{
					this.MλFailed(cursor.c.Value);
					continue;
				}
				this.MλMatched(cursor.c.Value);
				assignToken = cursor.c.Value;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var expressionResult = Expression(in fragment);
				if (!MatcherOps.MλIsFail(expressionResult))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					expression = expressionResult;
					cursor.c.SyncParent();
					return CreateDefaultExprAssign(null, null, assignToken, expression);
				}
				cursor.c.Rollback();
				cursor.c.Restore();
			}
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}
		#endregion Productions
		#region Partial-Productions
		
		/// <summary>
		/// Parses a name list and a required type, then an optional NOT NULL clause and an optional
		/// assignment. It returns null when the next token is _END_, or when NameList or
		/// TypeAttribute fails.
		/// </summary>
		protected override ISqlDeclarationItem LocalVariableDeclare(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				// An _END_ token returns null after SyncParent rather than Reset, so this exit is
				// handled differently from a parse failure.
				if (cursor.c.MoveNext() && cursor.c.Value.kind == Tokens._END_)
				{
					cursor.c.SyncParent();
					return null;
				}
			}
			// The peek consumed a token, so the cursor is reset and reallocated, letting NameList
			// start again from the first token.
			cursor.c.Reset(rootIndex);
			SqlNameList names = null;
			SqlTypeAttribute typeAttribute = null;
			SqlNotNullClause notNull = null;
			SqlLocalVariableAssignExpression assignment = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var namesResult = NameList(in fragment);
				if (MatcherOps.MλIsFail(namesResult))
				{
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				names = namesResult;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var typeAttributeResult = TypeAttribute(in fragment);
				if (MatcherOps.MλIsFail(typeAttributeResult))
				{
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				typeAttribute = typeAttributeResult;
				// Optional NOT NULL clause: on failure the attempt is rolled back and the cursor
				// restored, so the assignment is looked for at the same position.
				cursor.c.Save();
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var notNullResult = NotNullClause(in fragment);
				if (MatcherOps.MλIsFail(notNullResult))
				{
					cursor.c.Rollback();
					cursor.c.Restore();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					notNull = notNullResult;
				}
				// Optional default assignment, handled the same way; a failure leaves assignment
				// null but the declaration still succeeds.
				cursor.c.Save();
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var assignmentResult = LocalVariableAssignExpression(in fragment);
				if (MatcherOps.MλIsFail(assignmentResult))
				{
					cursor.c.Rollback();
					cursor.c.Restore();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					assignment = assignmentResult;
				}
			}
			else
			{
				// If the second allocation fails, the declaration is built with names, type,
				// clause and assignment all null.
				cursor.c.Restore();
			}
			cursor.c.SyncParent();
			return CreatePlVariableDeclaration(names, typeAttribute, notNull, assignment);
		}
		
		/// <summary>
		/// Accepts NOT NULL or a bare NULL. For example, NULL alone gives a clause with a null NOT
		/// token, while NOT followed by anything but NULL fails.
		/// </summary>
		protected override SqlNotNullClause NotNullClause(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			Token notToken = null;
			Token nullToken = null;
			var withoutNot = false;
			var readNull = false;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				if (!cursor.c.MoveNext())
				{
					withoutNot = true;
					readNull = true;
				}
				else if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType)))
				{
					this.MλMatched(cursor.c.Value);
					notToken = cursor.c.Value;
					readNull = true;
				}
				else
				{
					this.MλFailed(cursor.c.Value);
				}
			}
			// The first pass reads NULL after a matched NOT. If that fails, or NOT was absent, a
			// second pass rewinds and tests the first token itself as NULL.
			while (true)
			{
				if (readNull && cursor.c.MoveNext())
				{
					if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._NULL, this, default(RObjectType)))
					{
						this.MλMatched(cursor.c.Value);
						nullToken = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateNotNullClause(notToken, nullToken);
					}
					this.MλFailed(cursor.c.Value);
				}
				if (withoutNot)
				{
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return null;
				}
				// Rewind to before the first token so it can be re-read as NULL, with the NOT
				// token cleared.
				cursor.c.Restore();
				withoutNot = true;
				notToken = null;
				readNull = true;
			}
		}
		#endregion Partial-Productions
		#region Bridge
		
		/// <summary>
		/// Delegates entirely to PlDataTypeAttribute and passes its node through unchanged. It
		/// returns null when that rule fails.
		/// </summary>
		protected override SqlTypeAttribute TypeAttribute(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var typeAttributeResult = PlDataTypeAttribute(in fragment);
				if (MatcherOps.MλIsFail(typeAttributeResult))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return typeAttributeResult;
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		
		/// <summary>
		/// A required host parameter, then an optional indicator parameter that may or may not be
		/// introduced by the INDICATOR token. Once the first parameter matches, a placeholder is
		/// returned even without an indicator.
		/// </summary>
		protected virtual OraPlPlaceHolder PlPlaceHolder(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			SqlHostParameterName hostParameter = null;
			Token indicatorToken = null;
			var withoutIndicator = false;
			var readIndicatorParameter = false;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var hostParameterResult = HostParameterName(in fragment);
				if (MatcherOps.MλIsFail(hostParameterResult))
				{
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				hostParameter = hostParameterResult;
				// The checkpoint after the first parameter lets the indicator part be retried from
				// here, or abandoned.
				cursor.c.Save();
				if (!cursor.c.MoveNext())
				{
					withoutIndicator = true;
					readIndicatorParameter = true;
				}
				else if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._INDICATOR, this, default(RObjectType)))
				{
					this.MλMatched(cursor.c.Value);
					indicatorToken = cursor.c.Value;
					readIndicatorParameter = true;
				}
				else
				{
					this.MλFailed(cursor.c.Value);
				}
			}
			// The first pass reads the parameter after INDICATOR. The second pass, after Restore,
			// reads it with no keyword, so two adjacent host parameters also pair up.
			while (true)
			{
				if (readIndicatorParameter)
				{
					cursor.c.Save();
					var fragment = cursor.c.CreateFragment();
					var indicatorParameterResult = HostParameterName(in fragment);
					if (!MatcherOps.MλIsFail(indicatorParameterResult))
					{
						cursor.c.Sync();
						cursor.c.Commit();
						cursor.c.SyncParent();
						return CreatePlPlaceHolder(hostParameter, indicatorToken, indicatorParameterResult);
					}
					cursor.c.Rollback();
				}
				if (withoutIndicator)
				{
					break;
				}
				// Either INDICATOR was absent, or the parameter after it failed. The keyword is
				// dropped and parsing returns to just after the first parameter.
				cursor.c.Restore();
				withoutIndicator = true;
				indicatorToken = null;
				readIndicatorParameter = true;
			}
			// No indicator parameter was found on either pass, so the placeholder carries only the
			// first host parameter.
			cursor.c.Rollback();
			cursor.c.SyncParent();
			return CreatePlPlaceHolder(hostParameter, indicatorToken, null);
		}
		
		/// <summary>
		/// Two ordered alternatives, each a COLON token followed by a signed numeric literal or by
		/// a qualified name. The numeric form is tried first, with a reset and a fresh cursor in
		/// between.
		/// </summary>
		protected override SqlHostParameterName HostParameterName(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._COLON, this, default(RObjectType))))
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						Token colonToken = cursor.c.Value;
						cursor.c.Save();
						var fragment = cursor.c.CreateFragment();
						var literal = SignedNumericLiteral(in fragment);
						if (MatcherOps.MλIsFail(literal))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							cursor.c.SyncParent();
							return base.CreateHostParameterName(colonToken, literal);
						}
					}
				}
			}
			// Rewind to the fragment start so the second alternative re-reads the COLON token.
			cursor.c.Reset(rootIndex);
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._COLON, this, default(RObjectType))))
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						Token colonToken = cursor.c.Value;
						cursor.c.Save();
						var fragment = cursor.c.CreateFragment();
						var qualifiedName = QualifiedNameExpr(in fragment);
						if (MatcherOps.MλIsFail(qualifiedName))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							cursor.c.SyncParent();
							return base.CreateHostParameterName(colonToken, qualifiedName);
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		#endregion Bridge
		#region Scanner
		
		/// <summary>
		/// Ordered choice: a placeholder is tried first, then PlExpressionTarget, and the first one
		/// that succeeds is returned as the target.
		/// </summary>
		protected virtual OraPlAssignStatementTarget PlAssignStatementTarget(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var placeHolder = PlPlaceHolder(in fragment);
				if (MatcherOps.MλIsFail(placeHolder))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return placeHolder;
				}
			}
			// The placeholder attempt failed, so the cursor is reset before the expression target
			// is tried from the same first token.
			cursor.c.Reset(rootIndex);
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var expressionTarget = PlExpressionTarget(in fragment);
				if (MatcherOps.MλIsFail(expressionTarget))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return expressionTarget;
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		#endregion Scanner
    }
}
