/*
 * Recursive-descent rules for Scala parameter lists: a parenthesised clause, an implicit clause, a
 * comma-separated list of parameters, each parameter with its annotations, name, optional type and
 * optional default, and the three forms a parameter type can take, plus annotated types and
 * operators. Every rule allocates a cursor over its input fragment and saves a position before
 * each sub-rule. On a failed sub-rule it rolls back; on success it syncs and commits. It calls
 * SyncParent just before returning a node, so the parent sees the consumed tokens. On failure a
 * rule resets to the root index it started at and returns null, which callers test through the
 * fail-test helpers.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Scala.AST;
using AnyFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Snowflake.SnowConvert.Scala.Parser;

public partial class ScalaParser : BaseParser<SclSource>
{
	/// <summary>
	/// Parses '(' Params ')' and, if that cannot complete, falls back to an empty '(' ')'. The
	/// first Save after the left paren marks the point the fallback restores to; the second is the
	/// one rolled back or committed around Params. Example: for "()" Params fails, so the loop
	/// restores to after '(' and matches ')' with null parameters. For "(a, b" with no closing
	/// paren, the fallback retries ')' right after '(' and, failing again, rolls back and returns
	/// null.
	/// </summary>
	SclParamClause ParamClause(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token leftParen = null;
		SclParams parameters = null;
		// Snapshot of parameters, still null at this point, restored on the fallback so a list
		// parsed before a missing ')' is not kept.
		SclParams savedParameters = parameters;
		bool withoutParams = false;
		bool expectRightParen = false;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			// An empty fragment cannot start a clause.
			if (!c.c.MoveNext())
			{
				c.c.Reset(rootIndex);
				return null;
			}
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default))
			{
				this.MλFailed(c.c.Value);
				c.c.Reset(rootIndex);
				return null;
			}
			this.MλMatched(c.c.Value);
			leftParen = c.c.Value;
			c.c.Save();
			savedParameters = parameters;
			c.c.Save();
			var fragment = c.c.CreateFragment();
			SclParams parsed = Params(in fragment);
			// A failed Params leaves expectRightParen false, so the first pass of the loop below
			// skips straight to the fallback.
			if (AnyFailTest.MλIsFail(parsed))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				parameters = parsed;
				expectRightParen = true;
			}
		}
		// Runs at most twice: once after Params, then once more from the saved point just after
		// '(' with no parameters.
		while (true)
		{
			if (expectRightParen && c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default))
				{
					this.MλMatched(c.c.Value);
					Token rightParen = c.c.Value;
					c.c.SyncParent();
					return CreateParamClause(leftParen, parameters, rightParen);
				}
				this.MλFailed(c.c.Value);
			}
			if (!withoutParams)
			{
				withoutParams = true;
				c.c.Restore();
				parameters = savedParameters;
				expectRightParen = true;
				continue;
			}
			c.c.Rollback();
			c.c.Reset(rootIndex);
			return null;
		}
	}

	/// <summary>
	/// Matches '(' implicit Params ')' strictly in order; there is no fallback, so any missing
	/// piece, including an empty parameter list, sends control to the final reset and a null
	/// result.
	/// </summary>
	SclImplicitParams ImplicitParams(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default))
				{
					this.MλMatched(c.c.Value);
					Token leftParen = c.c.Value;
					if (c.c.MoveNext())
					{
						if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._IMPLICIT, this, default))
						{
							this.MλMatched(c.c.Value);
							Token implicitKeyword = c.c.Value;
							c.c.Save();
							var fragment = c.c.CreateFragment();
							SclParams parameters = Params(in fragment);
							if (AnyFailTest.MλIsFail(parameters))
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								if (c.c.MoveNext())
								{
									if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default))
									{
										this.MλMatched(c.c.Value);
										Token rightParen = c.c.Value;
										c.c.SyncParent();
										return CreateImplicitParams(leftParen, implicitKeyword, parameters, rightParen);
									}
									this.MλFailed(c.c.Value);
								}
							}
						}
						else
						{
							this.MλFailed(c.c.Value);
						}
					}
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
		}
		c.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Parses Param elements separated by comma tokens through the shared Seq helper, called with
	/// bounds 1 and int.MaxValue, which fills parameters and commas by reference.
	/// </summary>
	SclParams Params(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		IList<SclParam> parameters = null;
		IList<Token> commas = null;
		Token trailingNewLine = null;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			var fragment = c.c.CreateFragment();
			if (NullableFailTest.MλIsFail<bool>(Seq<SclParam, ScalaParser>(this, ref fragment,
				new BaseParser.SequenceElementParser<SclParam, ScalaParser>((parser, element) => parser.Param(in element)),
				Tokens._COMMA, ref parameters, ref commas, true, 1, int.MaxValue)))
			{
				c.c.Rollback();
				c.c.Reset(rootIndex);
				return null;
			}
			c.c.Sync();
			c.c.Commit();
			// This Save lets a missing trailing newline be undone by the Restore at the end, so
			// the list is still returned, only without a newline token.
			c.c.Save();
			Token newLine = NewLineAsToken(ref c.c);
			if (!AnyFailTest.MλIsFail(newLine))
			{
				trailingNewLine = newLine;
				c.c.SyncParent();
				return CreateParams(parameters, commas, trailingNewLine);
			}
		}
		c.c.Restore();
		c.c.SyncParent();
		return CreateParams(parameters, commas, trailingNewLine);
	}

	/// <summary>
	/// Parses zero or more annotations, a required identifier, then an optional colon type and an
	/// optional default value. Each optional part takes two Saves: the inner one is rolled back
	/// with the failed sub-rule and the outer one is restored, leaving the cursor where that part
	/// began. Only a missing identifier makes the whole parameter fail.
	/// </summary>
	SclParam Param(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		IList<SclAnnotation> annotations = null;
		SclIdent name = null;
		SclColonParamType colonType = null;
		SclAssignExpr defaultValue = null;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			int annotationCount = 0;
			// Keeps taking annotations until one fails; that failed attempt is rolled back so its
			// tokens are left for Ident.
			while (true)
			{
				c.c.Save();
				fragment = c.c.CreateFragment();
				SclAnnotation annotation = Annotation(in fragment);
				if (AnyFailTest.MλIsFail(annotation))
				{
					c.c.Rollback();
					break;
				}
				c.c.Sync();
				c.c.Commit();
				BindingOps.AddBinding<SclAnnotation, SclAnnotation>(ref annotations, annotation);
				annotationCount = annotations == null ? 0 : annotations.Count;
			}
			// With no annotation accepted, annotations is still null here and the count is zero.
			BindingOps.SetLength<SclAnnotation>(annotations, annotationCount);
			c.c.Save();
			fragment = c.c.CreateFragment();
			SclIdent ident = Ident(in fragment);
			if (AnyFailTest.MλIsFail(ident))
			{
				c.c.Rollback();
				c.c.Reset(rootIndex);
				return null;
			}
			c.c.Sync();
			c.c.Commit();
			name = ident;
			c.c.Save();
			c.c.Save();
			fragment = c.c.CreateFragment();
			SclColonParamType colon = ColonParamType(in fragment);
			if (AnyFailTest.MλIsFail(colon))
			{
				c.c.Rollback();
				c.c.Restore();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				colonType = colon;
			}
			c.c.Save();
			c.c.Save();
			fragment = c.c.CreateFragment();
			SclAssignExpr assign = AssignExpr(in fragment);
			if (AnyFailTest.MλIsFail(assign))
			{
				c.c.Rollback();
				c.c.Restore();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				defaultValue = assign;
			}
		}
		else
		{
			c.c.Reset(rootIndex);
			return null;
		}
		c.c.SyncParent();
		// Optional parts that were not found are passed as null fields.
		return CreateParam(annotations, name, colonType, defaultValue);
	}

	/// <summary>
	/// Matches the colon token followed by a ParamType; a colon without a valid type fails the
	/// whole rule, so Param restores to before the colon.
	/// </summary>
	SclColonParamType ColonParamType(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._COLON, this, default))
				{
					this.MλMatched(c.c.Value);
					Token colon = c.c.Value;
					c.c.Save();
					var fragment = c.c.CreateFragment();
					SclParamType paramType = ParamType(in fragment);
					if (AnyFailTest.MλIsFail(paramType))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return CreateColonParamType(colon, paramType);
					}
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
		}
		c.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Matches the assign token followed by an Expr, giving the default-value node Param stores; an
	/// assign token without a valid expression fails the rule.
	/// </summary>
	SclAssignExpr AssignExpr(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ASSIGN, this, default))
				{
					this.MλMatched(c.c.Value);
					Token assign = c.c.Value;
					c.c.Save();
					var fragment = c.c.CreateFragment();
					SclExpr expr = Expr(in fragment);
					if (AnyFailTest.MλIsFail(expr))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return CreateAssignExpr(assign, expr);
					}
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
		}
		c.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Tries three alternatives in order, each on a fresh cursor from the same fragment after
	/// resetting to its root: Type followed by asterisk, plain Type, then right-arrow Type. The
	/// asterisk form must come before plain Type, which would otherwise succeed on the same prefix
	/// and leave the asterisk unconsumed. The first success is returned as is.
	/// </summary>
	SclParamType ParamType(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Fragment<Token> fragment;
		SclParamType paramType;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			paramType = ParamTypeTypeAsterix(in fragment);
			if (AnyFailTest.MλIsFail(paramType))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return paramType;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			paramType = ParamTypeType(in fragment);
			if (AnyFailTest.MλIsFail(paramType))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return paramType;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			paramType = ParamTypeLambda(in fragment);
			if (AnyFailTest.MλIsFail(paramType))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return paramType;
			}
		}
		c.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Wraps a plain Type as a parameter type node.
	/// </summary>
	SclParamType ParamTypeType(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			var fragment = c.c.CreateFragment();
			SclType type = Type(in fragment);
			if (AnyFailTest.MλIsFail(type))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return CreateParamTypeType(type);
			}
		}
		c.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Requires the right-arrow token before the Type; without it the rule fails without calling
	/// Type.
	/// </summary>
	SclParamType ParamTypeLambda(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RIGHTARROW, this, default))
				{
					this.MλMatched(c.c.Value);
					Token arrow = c.c.Value;
					c.c.Save();
					var fragment = c.c.CreateFragment();
					SclType type = Type(in fragment);
					if (AnyFailTest.MλIsFail(type))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return CreateParamTypeLambda(arrow, type);
					}
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
		}
		c.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Needs a Type immediately followed by the asterisk token; a Type alone fails here, and
	/// ParamType then parses it again as ParamTypeType.
	/// </summary>
	SclParamType ParamTypeTypeAsterix(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			var fragment = c.c.CreateFragment();
			SclType type = Type(in fragment);
			if (AnyFailTest.MλIsFail(type))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				if (c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ASTERISK, this, default))
					{
						this.MλMatched(c.c.Value);
						Token asterisk = c.c.Value;
						c.c.SyncParent();
						return CreateParamTypeAsterix(type, asterisk);
					}
					this.MλFailed(c.c.Value);
				}
			}
		}
		c.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Parses a SimpleType and then any number of trailing annotations; a failed SimpleType fails
	/// the rule, while zero annotations is accepted.
	/// </summary>
	SclAnnotType AnnotType(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		IList<SclAnnotation> annotations = null;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			var fragment = c.c.CreateFragment();
			SclSimpleType simpleType = SimpleType(in fragment);
			if (AnyFailTest.MλIsFail(simpleType))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				// annotations has not been assigned yet, so the count starts at zero.
				int annotationCount = annotations == null ? 0 : annotations.Count;
				while (true)
				{
					c.c.Save();
					fragment = c.c.CreateFragment();
					SclAnnotation annotation = Annotation(in fragment);
					if (AnyFailTest.MλIsFail(annotation))
					{
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
					BindingOps.AddBinding<SclAnnotation, SclAnnotation>(ref annotations, annotation);
					annotationCount = annotations == null ? 0 : annotations.Count;
				}
				BindingOps.SetLength<SclAnnotation>(annotations, annotationCount);
				c.c.SyncParent();
				return CreateAnnotType(simpleType, annotations);
			}
		}
		c.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Delegates to IsOperator on the allocated cursor and passes its token through on success,
	/// resetting to the root index otherwise.
	/// </summary>
	Token Operator(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			Token op = IsOperator(ref c.c);
			if (!AnyFailTest.MλIsFail(op))
			{
				c.c.SyncParent();
				return op;
			}
		}
		c.c.Reset(rootIndex);
		return null;
	}
}
