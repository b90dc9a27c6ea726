/*
 * Parses INSERT and CREATE FUNCTION constructs by overriding or adding to SqlParser productions.
 * Each method takes a token fragment and returns an AST node built by a Create factory, or null
 * when it does not match. Most methods follow one cursor pattern. MλAlloc opens a cursor on the
 * fragment and RootIndex is kept as a marker. Each sub-parse runs between Save and CreateFragment
 * and is then kept with Sync and Commit or undone with Rollback. A match ends with SyncParent and
 * a miss ends with Reset to the marker, while two overrides fall back to their base
 * implementation.
 */
namespace Miberia.T12Data.Sql.Parser
{
	using Zenletia.Common.Tools.Parser;
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Matchine.Runtime.Matcher;
	using Zenletia.Parsers.Coco;
	using Miberia.AnsiSql.AST;
	using Miberia.AnsiSql.Parser;
	using Miberia.T12Data.Sql.Ast;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using static Zenletia.Matchine.Runtime.MatcherOps;
	using RuntimeMatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
	using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
	using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
	using TcmTokens = Miberia.AnsiSql.Parser.Tokens;

	/// <summary>
	/// Represents a parser for SQL code.
	/// </summary>
	public partial class TdParser
		: SqlParser
	{
		/// <summary>
		/// Matches an identifier from T12Ident, a DOT and a STRINGN token. On success, names holds
		/// the identifier and the string token in that order, dots holds the single dot, and the
		/// result is true. Any miss truncates both lists, resets the cursor and returns null, so
		/// this method never returns false and callers must test for null.
		/// </summary>
		protected virtual bool? T12QualifiedNameExprWithLiteralN(in Fragment<Token> s, out IList<Token> names, out IList<Token> dots) {
			names = null;
			dots = null;
			var __c = default(CursorForFragment<Token>);
			var __markerName = 0;
			Token name0 = null;
			Token name = null;
			Token dot0 = null;
			(int dots, int names)? __test = null;
			var __priorNames = 0;
			if (s.MλAlloc(ref __c)) {
				__markerName = __c.c.RootIndex;
				// names was just set to null, so __priorNames is 0 and every failure path
				// truncates names back to zero entries.
				__priorNames = names == null ? 0 : names.Count;
				__c.c.Save();
				var __fr1 = __c.c.CreateFragment();
				if (FailOps.MλIsFail(name0 = this.T12Ident(__fr1)))
				{
					__c.c.Rollback();
					RuntimeMatcherOps.SetLength(names, __priorNames);
					__c.c.Reset(__markerName);
					return null;
				}

				__c.c.Sync();
				// The identifier is bound before the dot is seen, so if the rest fails this
				// binding has to be removed again. That is why the list sizes are recorded next.
				__c.c.Commit(); AddBinding(ref names, name0);

				// This snapshot is taken after the first binding, giving dots 0 and names 1, so
				// the fallout path can truncate both lists to these sizes.
				__test = (dots == null ? 0 : dots.Count, names == null ? 0 : names.Count);
				if (__c.c.MoveNext()) {
					var __isDot = __c.c.Value is not null
						&& __c.c.Value.MλMatch<RObjectType>(TcmTokens._DOT, this, default(RObjectType));
					if (!__isDot) {
						this.MλFailed(__c.c.Value);
					}
					else {
						this.MλMatched(__c.c.Value);
						dot0 = __c.c.Value;
						if (__c.c.MoveNext()) {
							var __isString = __c.c.Value is not null
								&& __c.c.Value.MλMatch<RObjectType>(Tokens._STRINGN, this, default(RObjectType));
							if (!__isString) {
								this.MλFailed(__c.c.Value);
							}
							else {
								this.MλMatched(__c.c.Value);
								name = __c.c.Value;
								if (!FailOps.MλIsFail(name))
								{
									AddBinding(ref names, name);
									// The dot is bound only after the string has matched, so dots
									// never gains a dot without the name that follows it.
									if (!FailOps.MλIsFail(dot0))
									{
										AddBinding(ref dots, dot0);
										__c.c.Save();
										__c.c.SyncParent();
										return true;
									}
								}
							}
						}
					}
				}
			}
			else { __c.c.Rollback(); }

			// Re-initialize for FALLOUT
			if (__test.HasValue) {
				RuntimeMatcherOps.SetLength(dots, __test.Value.dots);
				RuntimeMatcherOps.SetLength(names, __test.Value.names);
			}
			// The final truncation to __priorNames also removes the identifier bound before the
			// dot, leaving names as it was on entry.
			RuntimeMatcherOps.SetLength(names, __priorNames);
			__c.c.Reset(__markerName);
			return null;
		}

		/// <summary>
		/// Gets an instance of the parsing function for the production 'InsertStatementStart'. PEG: <code>INS</code>
		/// </summary>
		/// <param name="s">Fragment of sequence to be parsed.</param>
		/// <returns>The parsing result or <see cref="BaseParser.Fail{T}"/> if not match.</returns>
		protected override SqlInsertStatementStart InsertStatementStart(in Fragment<Token> s)
		{
			// A lone INS token is accepted as the start of an insert and turned into a node by
			// CreateInsStartKeyword. Any other token, or an empty fragment, resets the cursor and
			// lets base.InsertStatementStart decide.
			var __c = default(CursorForFragment<Token>);
			var __markerName = 0;
			Token insTok1 = null;
			if (s.MλAlloc(ref __c)) {
				__markerName = __c.c.RootIndex;
				if (__c.c.MoveNext()) {
					var __isIns = __c.c.Value is not null
						&& __c.c.Value.MλMatch<RObjectType>(Tokens._INS, this, default(RObjectType));
					if (!__isIns) {
						this.MλFailed(__c.c.Value);
					}
					else {
						this.MλMatched(__c.c.Value);
						insTok1 = __c.c.Value;
						__c.c.SyncParent();
						return CreateInsStartKeyword(insTok1);
					}
				}
			}
			// The reset is needed so the base production reads the fragment from its first token
			// rather than after the rejected one.
			__c.c.Reset(__markerName);
			return base.InsertStatementStart(s);
		}

		/// <summary>
		/// Gets an instance of the parsing function for the production 'InsertIntoBody'. PEG: <code>INTO? InsertionTarget InsertIntoValues</code>
		/// </summary>
		/// <param name="s">Fragment of sequence to be parsed.</param>
		/// <returns>The parsing result or <see cref="BaseParser.Fail{T}"/> if not match.</returns>
		protected override SqlInsertIntoBody InsertIntoBody(in Fragment<Token> s)
		{
			var __c = default(CursorForFragment<Token>);
			// Bit 1 (DONE_FAIL) marks that the pass without INTO has been taken, so the loop below
			// runs at most two passes.
			uint controlPathFlags = 0u;
			var __markerName = 0;
			Token into = null;
			SqlInsertionTarget target = null;
			SqlInsertIntoValues values = null;
			// priorInto keeps the initial null, so the second pass can drop an INTO token matched
			// on the first pass.
			Token priorInto = into;
			var __attempt = s.MλAlloc(ref __c);
			if (__attempt) {
				__markerName = __c.c.RootIndex;
				__c.c.Save();
				// With no token at all the flag is set at once, so only one pass runs and there is
				// no retry.
				if (!__c.c.MoveNext())
					controlPathFlags |= (1u/* DONE_FAIL */);
				else
				{
					// Clear Fail flag...
					controlPathFlags &= ~(1u/* DONE_FAIL */);
					priorInto = into;
					var __isInto = __c.c.Value is not null
						&& __c.c.Value.MλMatch<RObjectType>(TcmTokens._INTO, this, default(RObjectType));
					if (!__isInto) {
						this.MλFailed(__c.c.Value);
						// When the first token is not INTO, the first pass is skipped and the loop
						// goes straight to the retry, which restores the cursor so that token is
						// read as the start of the target.
						__attempt = false;
					}
					else {
						this.MλMatched(__c.c.Value);
						into = __c.c.Value;
					}
				}
			}

			// For INTO t VALUES (1), the first pass matches. For t VALUES (1), INTO misses and the
			// second pass parses from t. If INTO matched but the target or values then failed, the
			// second pass reparses from the INTO token itself with into set to null.
			while (true) {
				if (__attempt) {
					__c.c.Save();
					var __fr0 = __c.c.CreateFragment();
					if (FailOps.MλIsFail(target = this.InsertionTarget(__fr0)))
					{ __c.c.Rollback(); }
					else {
						__c.c.Sync();
						__c.c.Commit();
						__c.c.Save();
						var __fr2 = __c.c.CreateFragment();
						if (FailOps.MλIsFail(values = this.InsertIntoValues(__fr2)))
						{ __c.c.Rollback(); }
						else {
							__c.c.Sync();
							__c.c.Commit();
							__c.c.SyncParent();
							return CreateInsertIntoBody(into, target, values);
						}
					}
				}

				if ((controlPathFlags & (1u/* DONE_FAIL */)) != 0u)
					break;

				// In case previous expression consume some tokens... 
				__c.c.Restore(); controlPathFlags |= (1u/* DONE_FAIL */);
				into = priorInto;
				__attempt = true;
			}

			// Both passes failed, so the whole body is undone and the cursor returns to the
			// marker.
			__c.c.Rollback();
			__c.c.Reset(__markerName);
			return null;
		}

		/// <summary>
		/// Gets an instance of the parsing function for the production 'InsertionTarget'. PEG: <code>TeradataConnector;</code>
		/// </summary>
		/// <param name="s">Fragment of sequence to be parsed.</param>
		/// <returns>The parsing result or <see cref="BaseParser.Fail{T}"/> if not match.</returns>
		protected override SqlInsertionTarget InsertionTarget(in Fragment<Token> s)
		{
			// A TeradataConnector is tried first and wrapped by CreateInsertionTargetConnector.
			// Otherwise the cursor is reset and the base target rules apply.
			var __c = default(CursorForFragment<Token>);
			var __markerName = 0;
			TdConnector connector = null;
			if (s.MλAlloc(ref __c)) {
				__markerName = __c.c.RootIndex;
				__c.c.Save();
				var __fr0 = __c.c.CreateFragment();
				if (FailOps.MλIsFail(connector = this.TeradataConnector(__fr0)))
				{ __c.c.Rollback(); }
				else {
					__c.c.Sync();
					__c.c.Commit();
					__c.c.SyncParent();
					return CreateInsertionTargetConnector(connector);
				}
			}
			__c.c.Reset(__markerName);
			return base.InsertionTarget(s);
		}

		/// <summary>
		/// Gets an instance of the parsing function for the production 'InsertValuesConstructor'. PEG: <code>insertColumnList? overrideClause? VALUES LPAR expr (COMMA expr)* RPAR using?</code>
		/// </summary>
		/// <param name="s">Fragment of sequence to be parsed.</param>
		/// <param name="cl">Attribute 'InsertValuesConstructor.cl'</param>
		/// <param name="oc">Attribute 'InsertValuesConstructor.oc'</param>
		/// <returns>The parsing result or <see cref="BaseParser.Fail{T}"/> if not match.</returns>
		protected override SqlInsertValuesConstructor InsertValuesConstructor(SqlInsertColumnList cl, SqlOverrideClause oc, in Fragment<Token> s)
		{
			// cl and oc arrive already parsed and are only passed through to
			// CreateInsertValuesConstructor. This method reads VALUES, LPAR, one or more
			// comma-separated expressions, RPAR and an optional using clause. Each missing
			// required token resets the cursor and returns null.
			var __c = default(CursorForFragment<Token>);
			uint controlPathFlags = 0u;
			var __markerName = 0;
			Token values0 = null;
			Token lpar0 = null;
			IList<SqlExpr> items = null;
			IList<Token> commas = null;
			Token rpar0 = null;
			SqlUsing using0 = null;
			SqlUsing usingClause = null;
			SqlUsing priorUsingClause = usingClause;
			if (s.MλAlloc(ref __c)) {
				__markerName = __c.c.RootIndex;
				if (!__c.c.MoveNext())
				{ __c.c.Reset(__markerName); return null; }
				var __isValues = __c.c.Value is not null
					&& __c.c.Value.MλMatch<RObjectType>(TcmTokens._VALUES, this, default(RObjectType));
				if (!__isValues)
				{ this.MλFailed(__c.c.Value); __c.c.Reset(__markerName); return null; }
				this.MλMatched(__c.c.Value);
				values0 = __c.c.Value;

				if (!__c.c.MoveNext())
				{ __c.c.Reset(__markerName); return null; }
				var __isLpar = __c.c.Value is not null
					&& __c.c.Value.MλMatch<RObjectType>(TcmTokens._LPAR, this, default(RObjectType));
				if (!__isLpar)
				{ this.MλFailed(__c.c.Value); __c.c.Reset(__markerName); return null; }
				this.MλMatched(__c.c.Value);
				lpar0 = __c.c.Value;

				__c.c.Save();
				var __fr2 = __c.c.CreateFragment();
				// Seq with a minimum of 1 and a maximum of int.MaxValue needs at least one
				// Expression, so VALUES () fails here. items receives the expressions and commas
				// the separators.
				if (NullableFailOps.MλIsFail(base.Seq<SqlExpr, TdParser>(this, __fr2, new BaseParser.SequenceElementParser<SqlExpr, TdParser>((p, s2) => p.Expression(s2)), TcmTokens._COMMA, ref items, ref commas, false, 1, int.MaxValue)))
				{ __c.c.Rollback(); __c.c.Reset(__markerName); return null; }

				__c.c.Sync();
				__c.c.Commit();

				if (!__c.c.MoveNext())
				{ __c.c.Reset(__markerName); return null; }
				var __isRpar = __c.c.Value is not null
					&& __c.c.Value.MλMatch<RObjectType>(TcmTokens._RPAR, this, default(RObjectType));
				if (!__isRpar)
				{ this.MλFailed(__c.c.Value); __c.c.Reset(__markerName); return null; }
				this.MλMatched(__c.c.Value);
				rpar0 = __c.c.Value;

				// This outer save marks the position just after RPAR. The inner save below is
				// dropped again if Using fails.
				__c.c.Save();
				controlPathFlags &= ~(1u/* DONE_FAIL */); priorUsingClause = usingClause;

				__c.c.Save();
				var __fr3 = __c.c.CreateFragment();
				if (FailOps.MλIsFail(using0 = this.Using(__fr3)))
				{ __c.c.Rollback(); }
				else {
					__c.c.Sync();
					__c.c.Commit();
					usingClause = using0;
					__c.c.SyncParent();
					return CreateInsertValuesConstructor(cl, oc, values0, lpar0, items, commas, rpar0, usingClause);
				}
			}

			// Reached when Using did not match, because the flag is still clear. The cursor is
			// restored to just after RPAR and the node is built with usingClause null, which makes
			// the using clause optional. For example, VALUES (1, 2) followed by any other token
			// yields two items and one comma.
			if ((controlPathFlags & (1u/* DONE_FAIL */)) == 0u)
			{
				controlPathFlags |= (1u/* DONE_FAIL */);
				__c.c.Restore();
				usingClause = priorUsingClause;
				__c.c.SyncParent();
				return CreateInsertValuesConstructor(cl, oc, values0, lpar0, items, commas, rpar0, usingClause);
			}

			__c.c.Rollback();
			__c.c.Reset(__markerName);
			return null;
		}

		/// <summary>
		/// Gets an instance of the parsing function for the rule 'create_function' in the grammar. PEG: <code>functionDefinitionStart createFunctionBody / CREATE routine_definition</code>
		/// </summary>
		/// <param name="s">Fragment of sequence to be parsed</param>
		/// <param name="isNested">Attribute '__attributes.isNested'</param>
		/// <returns>The parsing result or <see cref="BaseParser.Fail{T}"/> if not match.</returns>
		protected override SqlCreateFunction CreateFunction(in Fragment<Token> s, bool isNested)
		{
			// _isCreateFunction records that FunctionDefinitionStart and its position matched. The
			// CREATE recovery alternative below runs only in that case, so a fragment whose start
			// does not match returns null without trying it.
			var _isCreateFunction = false;
			var __c = default(CursorForFragment<Token>);
			var __markerName = 0;
			int position = 0;
			SqlFunctionDefinitionStart functionDefinitionStart = null;
			SqlCreateFunction functionBody = null;
			if (s.MλAlloc(ref __c)) {
				__markerName = __c.c.RootIndex;
				__c.c.Save();
				var __fr0 = __c.c.CreateFragment();
				// FunctionDefinitionStart also yields position through an out parameter. The
				// position is checked for failure on its own and then passed to
				// CreateFunctionBody.
				functionDefinitionStart = this.FunctionDefinitionStart(__fr0, out position);
				if (FailOps.MλIsFail(functionDefinitionStart))
				{ __c.c.Rollback(); }
				else {
					__c.c.Sync();
					if (FailOps.MλIsFail(position))
					{ __c.c.Rollback(); }
					else {
						__c.c.Commit();
						_isCreateFunction = true;
						__c.c.Save();
						var __fr2 = __c.c.CreateFragment();
						if (FailOps.MλIsFail(functionBody = this.CreateFunctionBody(__fr2, functionDefinitionStart, position)))
						{ __c.c.Rollback(); }
						else {
							__c.c.Sync();
							__c.c.Commit();
							__c.c.SyncParent();
							return functionBody;
						}
					}
				}
			}
			// Resetting lets the second alternative read from the first token again, discarding
			// whatever the failed body consumed.
			__c.c.Reset(__markerName);

			Token createToken = null;
			SqlCreateFunction routine_definition = null;
			if (_isCreateFunction) {
				if (s.MλAlloc(ref __c)) {
					__markerName = __c.c.RootIndex;
					if (__c.c.MoveNext()) {
						var __isCreate = __c.c.Value is not null
							&& __c.c.Value.MλMatch<RObjectType>(TcmTokens._CREATE, this, default(RObjectType));
						if (!__isCreate) {
							this.MλFailed(__c.c.Value);
						}
						else {
							this.MλMatched(__c.c.Value);
							createToken = __c.c.Value;
							__c.c.Save();
							var __fr3 = __c.c.CreateFragment();
							// After a CREATE token, the rest of the fragment goes to
							// base.TryRecover with CreateFunctionRecovery and
							// SqlCreateFunction.Factory. A non-fail result is returned as the
							// function; otherwise the method ends with null.
							if (FailOps.MλIsFail(routine_definition = base.TryRecover<SqlCreateFunction>(createToken, __fr3, CreateFunctionRecovery, SqlCreateFunction.Factory)))
							{ __c.c.Rollback(); }
							else {
								__c.c.Sync();
								__c.c.Commit();
								__c.c.SyncParent();
								return routine_definition;
							}
						}
					}
				}
				__c.c.Reset(__markerName);
			}
			return null;
		}

		/// <summary>
		/// Gets an instance of the production 'createFunctionBody'. PEG: <code>Name ParameterList ReturnsClause RoutineCharacteristics* RoutineBodyWithRecovery</code>
		/// </summary>
		/// <param name="s">Fragment of sequence to be parsed.</param>
		/// <param name="st">Attribute 'createFunctionBody.subroutineType'</param>
		/// <param name="position">Attribute 'createFunctionBody.position'</param>
		/// <returns>The parsing result or <see cref="BaseParser.Fail{T}"/> if not match.</returns>
		protected SqlCreateFunction CreateFunctionBody(in Fragment<Token> s, SqlFunctionDefinitionStart st, int position)
		{
			// Name, ParameterList and ReturnsClause are required in that order, followed by
			// RoutineBodyWithRecovery. If any of these fails, the cursor resets to the marker and
			// the method returns null. st is passed unchanged to CreateCreateFunctionDefinition.
			var __c = default(CursorForFragment<Token>);
			var __markerName = 0;
			SqlName name = null;
			SqlParameterList paramList = null;
			SqlReturnsClause retClause = null;
			ISqlRoutineCharacteristic rtChars = null;
			IList<ISqlRoutineCharacteristic> _rtChars_List0 = null;
			SqlRoutineBody routineBodyWithRecovery = null;
			int rtChars_lastFailPosition = 0;
			if (s.MλAlloc(ref __c)) {
				__markerName = __c.c.RootIndex;
				__c.c.Save();
				var __fr0 = __c.c.CreateFragment();
				if (FailOps.MλIsFail(name = this.Name(__fr0)))
				{ __c.c.Rollback(); __c.c.Reset(__markerName); return null; }

				__c.c.Sync();
				__c.c.Commit();
				__c.c.Save();
				var __fr2 = __c.c.CreateFragment();
				if (FailOps.MλIsFail(paramList = this.ParameterList(__fr2)))
				{ __c.c.Rollback(); __c.c.Reset(__markerName); return null; }

				__c.c.Sync();
				__c.c.Commit();
				__c.c.Save();
				var __fr4 = __c.c.CreateFragment();
				if (FailOps.MλIsFail(retClause = this.ReturnsClause(__fr4)))
				{ __c.c.Rollback(); __c.c.Reset(__markerName); return null; }

				__c.c.Sync();
				__c.c.Commit();
				// Zero or more RoutineCharacteristics are collected until one fails. The failed
				// attempt is rolled back and never bound, so the list stays null when none match.
				rtChars_lastFailPosition = _rtChars_List0 == null ? 0 : _rtChars_List0.Count;
				while (true) {
					__c.c.Save();
					var __fr6 = __c.c.CreateFragment();
					if (FailOps.MλIsFail(rtChars = this.RoutineCharacteristics(__fr6)))
					{ __c.c.Rollback(); break; }

					__c.c.Sync();
					__c.c.Commit(); AddBinding(ref _rtChars_List0, rtChars);
					rtChars_lastFailPosition = _rtChars_List0 == null ? 0 : _rtChars_List0.Count;
				}
				// rtChars_lastFailPosition is the count after the last successful item, so this
				// truncation keeps every collected characteristic.
				RuntimeMatcherOps.SetLength(_rtChars_List0, rtChars_lastFailPosition);

				__c.c.Save();
				var __fr7 = __c.c.CreateFragment();
				if (FailOps.MλIsFail(routineBodyWithRecovery = this.RoutineBodyWithRecovery(__fr7)))
				{ __c.c.Rollback(); __c.c.Reset(__markerName); return null; }

				__c.c.Sync();
				__c.c.Commit();
				__c.c.SyncParent();
				return CreateCreateFunctionDefinition(st, name, paramList, retClause, _rtChars_List0, null, routineBodyWithRecovery);
			}
			__c.c.Reset(__markerName);
			return null;
		}

		/// <summary>
		/// Gets an instance of the parsing function for the rule 'parameter_list' in the grammar. PEG: <code>LPAR (parameterDeclaration (COMMA parameterDeclaration)*)? RPAR</code>
		/// </summary>
		/// <param name="s">Fragment of sequence to be parsed</param>
		/// <returns>The parsing result or <see cref="BaseParser.Fail{T}"/> if not match.</returns>
		protected override SqlParameterList ParameterList(in Fragment<Token> s)
		{
			// Reads LPAR, a comma-separated list of ParameterDeclaration items and RPAR. The list
			// minimum is 0, so () yields an empty parameter list. Unlike the expression list in
			// InsertValuesConstructor, Seq is also given ParameterDeclarationRecovery and
			// SqlParameterDeclarationValue.Factory.
			var __c = default(CursorForFragment<Token>);
			var __markerName = 0;
			Token lpar = null;
			IList<SqlParameterDeclaration> p_list = null;
			IList<Token> _p_list_List0 = null;
			Token rpar = null;
			if (s.MλAlloc(ref __c)) {
				__markerName = __c.c.RootIndex;
				if (__c.c.MoveNext()) {
					var __isLpar = __c.c.Value is not null
						&& __c.c.Value.MλMatch<RObjectType>(TcmTokens._LPAR, this, default(RObjectType));
					if (!__isLpar) {
						this.MλFailed(__c.c.Value);
					}
					else {
						this.MλMatched(__c.c.Value);
						lpar = __c.c.Value;
						__c.c.Save();
						var __fr2 = __c.c.CreateFragment();
						// p_list receives the declarations, and _p_list_List0 takes the place that
						// the commas list has in InsertValuesConstructor.
						if (NullableFailOps.MλIsFail(base.Seq<SqlParameterDeclaration, TdParser, SqlParameterDeclarationValue>(this, __fr2, new BaseParser.SequenceElementParser<SqlParameterDeclaration, TdParser>((p, s2) => p.ParameterDeclaration(s2)), TcmTokens._COMMA, ParameterDeclarationRecovery, SqlParameterDeclarationValue.Factory, ref p_list, ref _p_list_List0, false, 0, int.MaxValue)))
						{ __c.c.Rollback(); __c.c.Reset(__markerName); return null; }

						__c.c.Sync();
						__c.c.Commit();
						// A missing RPAR or the end of input falls through to the reset and a null
						// result, even though the list was already committed.
						if (__c.c.MoveNext()) {
							var __isRpar = __c.c.Value is not null
								&& __c.c.Value.MλMatch<RObjectType>(TcmTokens._RPAR, this, default(RObjectType));
							if (!__isRpar) {
								this.MλFailed(__c.c.Value);
							}
							else {
								this.MλMatched(__c.c.Value);
								rpar = __c.c.Value;
								__c.c.SyncParent();
								return CreateParameterList(lpar, p_list, _p_list_List0, rpar);
							}
						}
					}
				}
			}
			// Re-initialize for FALLOUT
			__c.c.Reset(__markerName);
			return null;
		}
	}
}
