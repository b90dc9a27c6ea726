/*
 * Parses block declaration items (exception, cursor, nested procedure and function declarations,
 * and local variable declarations) as recursive-descent rules over a token fragment. Every rule
 * allocates a cursor from its input, records a start index, and then matches tokens and sub-rules
 * in order. Each sub-rule runs on a fragment created at a Save point and is then either Synced and
 * Committed or Rolled back. A failure resets the cursor to the start and returns default, while a
 * success calls SyncParent and passes the matched pieces to a Create method. Optional parts pair
 * an outer Save with a bit in retried: the part is tried first and, if it or what follows fails,
 * the cursor is restored to the outer save point and matching continues without it.
 */
#pragma warning disable warnings

namespace Miberia.SnowFlake.Parser
{
	using Zenletia.Parsers.Coco;
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Matcher;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Common.Tools.Parser;
	using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
	
	using Miberia.AnsiSql;
	using Miberia.AnsiSql.AST;
	using Miberia.AnsiSql.Parser;
	using Miberia.SnowFlake.Sql.Ast;
	public partial class SfParser: SqlParser
	{

		/// <summary>
		/// Matches Name, the EXCEPTION keyword and an optional ExceptionData. Name and keyword are
		/// required, and a miss on either resets to start and returns default.
		/// </summary>
		private SfExceptionDeclaration ExceptionDeclarationItem(in Fragment<Token> input) {
			CursorForFragment<Token> cursor = default;
			uint retried = 0;
			int start = 0;
			SqlName nameResult = default;
			SqlName name = default;
			Token exceptionKeyword = default;
			SfExceptionData dataResult = default;
			SfExceptionData data = default;
			// Snapshot of data taken just before ExceptionData is tried, put back when that
			// attempt is dropped.
			SfExceptionData savedData = data;
			if ( input.MλAlloc(ref cursor) ) {
				// Every failure path in this rule resets the cursor to this index.
				start = cursor.c.RootIndex;
				cursor.c.Save();
				{
					var fragment = cursor.c.CreateFragment();
					nameResult = Name(fragment);
				}
				if ( MatcherOps.MλIsFail(nameResult) ) {
					cursor.c.Rollback();
					cursor.c.Reset(start);
					return default;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				name = nameResult;
				if ( !cursor.c.MoveNext() ) {
					cursor.c.Reset(start);
					return default;
				}
				if ( !( ( cursor.c.Value != null ) && cursor.c.Value.MλMatch<RObjectType>( Tokens._EXCEPTION, this, default ) ) ) {
					this.MλFailed( cursor.c.Value);
					cursor.c.Reset(start);
					return default;
				}
				this.MλMatched( cursor.c.Value);
				exceptionKeyword = cursor.c.Value;
				// Outer save point just after EXCEPTION, where Restore returns when ExceptionData
				// does not parse.
				cursor.c.Save();
				// The mask is all ones except the lowest bit, so this clears bit 0, marking the
				// optional ExceptionData as not yet skipped.
				retried &= 4294967294U;
				savedData = data;
				// Inner save point for the sub-rule, where Commit keeps its tokens and Rollback
				// discards them.
				cursor.c.Save();
				{
					var fragment = cursor.c.CreateFragment();
					dataResult = ExceptionData(in fragment);
				}
				if ( !MatcherOps.MλIsFail(dataResult) ) {
					cursor.c.Sync();
					cursor.c.Commit();
					data = dataResult;
					cursor.c.SyncParent();
					return CreateExceptionDeclarationItem(name, exceptionKeyword, data);
				}
				cursor.c.Rollback();
			}
			// ExceptionData failed and bit 0 is still clear, so the rule takes the without-data
			// branch once: it rewinds to the outer save point and builds the item with data back
			// at its snapshot, which is default here. A declaration with no parenthesised code and
			// message ends here.
			if ( (retried & 1) == 0 ) {
				retried |= 1;
				cursor.c.Restore();
				data = savedData;
				cursor.c.SyncParent();
				return CreateExceptionDeclarationItem(name, exceptionKeyword, data);
			}
			cursor.c.Rollback();
			cursor.c.Reset(start);
			return default;
		}

		/// <summary>
		/// Matches '(' literal-expression ',' literal ')'. Every piece is required, and any miss
		/// resets to start and returns default.
		/// </summary>
		private SfExceptionData ExceptionData(in Fragment<Token> input) {
			CursorForFragment<Token> cursor = default;
			int start = 0;
			Token leftParen = default;
			SqlExpr codeResult = default;
			SqlLiteralExpr code = default;
			Token comma = default;
			SqlLiteral messageResult = default;
			SqlLiteral message = default;
			Token rightParen = default;
			if ( !input.MλAlloc(ref cursor) ) {
				cursor.c.Reset(start);
				return default;
			}
			start = cursor.c.RootIndex;
			if ( !cursor.c.MoveNext() ) {
				cursor.c.Reset(start);
				return default;
			}
			if ( !( ( cursor.c.Value != null ) && cursor.c.Value.MλMatch<RObjectType>( Tokens._LPAR, this, default ) ) ) {
				this.MλFailed( cursor.c.Value);
				cursor.c.Reset(start);
				return default;
			}
			this.MλMatched( cursor.c.Value);
			leftParen = cursor.c.Value;
			cursor.c.Save();
			{
				var fragment = cursor.c.CreateFragment();
				codeResult = LiteralExpression(fragment);
			}
			if ( MatcherOps.MλIsFail(codeResult) ) {
				cursor.c.Rollback();
				cursor.c.Reset(start);
				return default;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			// LiteralExpression returns an SqlExpr, but the code must be an SqlLiteralExpr, so any
			// other expression type makes the rule fail and reset to start.
			if ( ( (code = codeResult as SqlLiteralExpr) == null ) ) {
				cursor.c.Reset(start);
				return default;
			}
			if ( !cursor.c.MoveNext() ) {
				cursor.c.Reset(start);
				return default;
			}
			if ( !( ( cursor.c.Value != null ) && cursor.c.Value.MλMatch<RObjectType>( Tokens._COMMA, this, default ) ) ) {
				this.MλFailed( cursor.c.Value);
				cursor.c.Reset(start);
				return default;
			}
			this.MλMatched( cursor.c.Value);
			comma = cursor.c.Value;
			cursor.c.Save();
			{
				var fragment = cursor.c.CreateFragment();
				messageResult = Literal(fragment);
			}
			if ( MatcherOps.MλIsFail(messageResult) ) {
				cursor.c.Rollback();
				cursor.c.Reset(start);
				return default;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			message = messageResult;
			if ( !cursor.c.MoveNext() ) {
				cursor.c.Reset(start);
				return default;
			}
			if ( !( ( cursor.c.Value != null ) && cursor.c.Value.MλMatch<RObjectType>( Tokens._RPAR, this, default ) ) ) {
				this.MλFailed( cursor.c.Value);
				cursor.c.Reset(start);
				return default;
			}
			this.MλMatched( cursor.c.Value);
			rightParen = cursor.c.Value;
			cursor.c.SyncParent();
			return CreateExceptionData(leftParen, code, comma, message, rightParen);
		}

		/// <summary>
		/// Matches Name CURSOR [ArgumentList] FOR CursorSetQueryOrName. The argument list is tried
		/// first, and if it or the FOR clause after it fails, the rule rewinds to just after CURSOR
		/// and tries the FOR clause with no arguments.
		/// </summary>
		private SfCursorDeclaration CursorDeclarationItem(in Fragment<Token> input) {
			CursorForFragment<Token> cursor = default;
			uint retried = 0;
			int start = 0;
			SqlName nameResult = default;
			SqlName name = default;
			Token cursorKeyword = default;
			SqlArgumentList argumentsResult = default;
			SqlArgumentList arguments = default;
			Token forKeyword = default;
			SqlCursorSetQueryOrName queryResult = default;
			SqlCursorSetQueryOrName query = default;
			SqlArgumentList savedArguments = arguments;
			// Becomes true only once the FOR keyword and its query have both parsed, and it
			// decides whether the fallback below runs.
			bool matched = false;
			if ( input.MλAlloc(ref cursor) ) {
				start = cursor.c.RootIndex;
				cursor.c.Save();
				{
					var fragment = cursor.c.CreateFragment();
					nameResult = Name(fragment);
				}
				if ( MatcherOps.MλIsFail(nameResult) ) {
					cursor.c.Rollback();
					cursor.c.Reset(start);
					return default;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				name = nameResult;
				if ( !cursor.c.MoveNext() ) {
					cursor.c.Reset(start);
					return default;
				}
				if ( !( ( cursor.c.Value != null ) && cursor.c.Value.MλMatch<RObjectType>( Tokens._CURSOR, this, default ) ) ) {
					this.MλFailed( cursor.c.Value);
					cursor.c.Reset(start);
					return default;
				}
				this.MλMatched( cursor.c.Value);
				cursorKeyword = cursor.c.Value;
				// Outer save point just after CURSOR, which is the target of Restore in the
				// fallback.
				cursor.c.Save();
				retried &= 4294967294U;
				savedArguments = arguments;
				cursor.c.Save();
				{
					var fragment = cursor.c.CreateFragment();
					argumentsResult = ArgumentList(fragment);
				}
				if ( MatcherOps.MλIsFail(argumentsResult) ) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					arguments = argumentsResult;
					// The FOR clause is tried right after the argument list, and if it fails,
					// matched stays false so the fallback retries without the arguments.
					matched = MatchForClause();
				}
			}
			// This fallback is taken at most once, guarded by bit 0. For example, if ArgumentList
			// fails on 'c CURSOR FOR ...', it was rolled back, Restore returns to after CURSOR,
			// arguments reverts to its default snapshot, and MatchForClause runs from there.
			if ( !matched ) {
				if ( (retried & 1) == 0 ) {
					retried |= 1;
					cursor.c.Restore();
					arguments = savedArguments;
					matched = MatchForClause();
				}
				if ( !matched ) {
					cursor.c.Rollback();
					cursor.c.Reset(start);
					return default;
				}
			}
			// Reached only with matched true, so forKeyword and query were set by MatchForClause.
			cursor.c.SyncParent();
			return CreateCursorDeclarationItem(name, cursorKeyword, arguments, forKeyword, query);

			// Local function that shares the method's locals, so the forKeyword and query it sets
			// are what the final Create call reads. It returns false without resetting and leaves
			// the rewind to its caller.
			bool MatchForClause() {
				if ( !cursor.c.MoveNext() ) return false;
				if ( !( ( cursor.c.Value != null ) && cursor.c.Value.MλMatch<RObjectType>( Tokens._FOR, this, default ) ) ) {
					this.MλFailed( cursor.c.Value);
					return false;
				}
				this.MλMatched( cursor.c.Value);
				forKeyword = cursor.c.Value;
				cursor.c.Save();
				{
					var fragment = cursor.c.CreateFragment();
					queryResult = CursorSetQueryOrName(fragment);
				}
				if ( MatcherOps.MλIsFail(queryResult) ) {
					cursor.c.Rollback();
					return false;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				query = queryResult;
				return true;
			}
		}

		/// <summary>
		/// Matches NestedProcedureHeading [ReturnsClause] AS [DeclareStatement] CompoundStat. The
		/// two optional parts use separate retried bits: bit 1 for the returns clause and bit 0 for
		/// the declarations.
		/// </summary>
		private SfNestedProcedureDefinition NestedProcedureDeclaration(in Fragment<Token> input) {
			CursorForFragment<Token> cursor = default;
			uint retried = 0;
			int start = 0;
			SfNestedProcedureHeading headingResult = default;
			SfNestedProcedureHeading heading = default;
			SqlReturnsClause returnsResult = default;
			SqlReturnsClause returns = default;
			Token asKeyword = default;
			SqlDeclareStatement declarationsResult = default;
			SqlDeclareStatement declarations = default;
			SqlCompoundStat bodyResult = default;
			SqlCompoundStat body = default;
			SqlDeclareStatement savedDeclarations = declarations;
			SqlReturnsClause savedReturns = returns;
			bool matched;
			if ( input.MλAlloc(ref cursor) ) {
				start = cursor.c.RootIndex;
				cursor.c.Save();
				{
					var fragment = cursor.c.CreateFragment();
					headingResult = NestedProcedureHeading(in fragment);
				}
				if ( MatcherOps.MλIsFail(headingResult) ) {
					cursor.c.Rollback();
					cursor.c.Reset(start);
					return default;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				heading = headingResult;
				// Outer save point after the heading, where the returns fallback restores to.
				cursor.c.Save();
				// The mask is all ones except the value 2, so this clears bit 1 only and leaves
				// the declarations bit alone.
				retried &= 4294967293U;
				savedReturns = returns;
				cursor.c.Save();
				{
					var fragment = cursor.c.CreateFragment();
					returnsResult = ReturnsClause(fragment);
				}
				// A missing returns clause is not final, since matched stays false and the
				// fallback below retries AS and the body without it.
				if ( MatcherOps.MλIsFail(returnsResult) ) {
					cursor.c.Rollback();
					matched = false;
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					returns = returnsResult;
					matched = MatchAsAndBody();
				}
			}
			else {
				matched = MatchBodyWithoutDeclarations();
			}
			// Returns fallback, run once: it rewinds to after the heading, puts returns back to
			// its snapshot, and calls MatchAsAndBody again. That call clears bit 0 afresh, so the
			// declarations fallback is available on this attempt too.
			if ( !matched ) {
				if ( (retried & 2) == 0 ) {
					retried |= 2;
					cursor.c.Restore();
					returns = savedReturns;
					matched = MatchAsAndBody();
				}
				if ( !matched ) {
					cursor.c.Rollback();
					cursor.c.Reset(start);
					return default;
				}
			}
			cursor.c.SyncParent();
			return CreateNestedProcedureDefinition(heading, returns, asKeyword, declarations, body);

			// Matches AS, then tries DeclareStatement followed by the body, and falls back to the
			// body alone if either of those fails.
			bool MatchAsAndBody() {
				if ( !cursor.c.MoveNext() ) return false;
				if ( !( ( cursor.c.Value != null ) && cursor.c.Value.MλMatch<RObjectType>( Tokens._AS, this, default ) ) ) {
					this.MλFailed( cursor.c.Value);
					return false;
				}
				this.MλMatched( cursor.c.Value);
				asKeyword = cursor.c.Value;
				// Save point just after AS, which MatchBodyWithoutDeclarations restores to.
				cursor.c.Save();
				retried &= 4294967294U;
				savedDeclarations = declarations;
				cursor.c.Save();
				{
					var fragment = cursor.c.CreateFragment();
					declarationsResult = DeclareStatement(fragment);
				}
				if ( MatcherOps.MλIsFail(declarationsResult) ) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					declarations = declarationsResult;
					if ( MatchBody() ) return true;
				}
				// Reached when DeclareStatement or the body after it failed. If DeclareStatement
				// does not parse after AS, it was rolled back and the body is parsed from just
				// after AS with declarations left at default.
				return MatchBodyWithoutDeclarations();
			}

			// Tries the body once with declarations reset, and because bit 0 is then set, a second
			// call goes straight to Rollback and returns false.
			bool MatchBodyWithoutDeclarations() {
				if ( (retried & 1) == 0 ) {
					retried |= 1;
					cursor.c.Restore();
					declarations = savedDeclarations;
					if ( MatchBody() ) return true;
				}
				cursor.c.Rollback();
				return false;
			}

			// Parses the CompoundStat at the current position inside its own Save/Commit pair, so
			// a failure rolls back only that save point.
			bool MatchBody() {
				cursor.c.Save();
				{
					var fragment = cursor.c.CreateFragment();
					bodyResult = CompoundStat(fragment);
				}
				if ( MatcherOps.MλIsFail(bodyResult) ) {
					cursor.c.Rollback();
					return false;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				body = bodyResult;
				return true;
			}
		}

		/// <summary>
		/// Matches Name FUNCTION ParameterList ReturnsClause AS followed by a string-constant
		/// token. Unlike the nested procedure rule, the returns clause is required here, and the
		/// body is kept as that single token rather than parsed into statements.
		/// </summary>
		private SfNestedProcedureDefinition NestedFunctionDeclaration(in Fragment<Token> input) {
			CursorForFragment<Token> cursor = default;
			int start = 0;
			SqlName nameResult = default;
			SqlName name = default;
			Token functionKeyword = default;
			SqlParameterList parametersResult = default;
			SqlParameterList parameters = default;
			SqlReturnsClause returnsResult = default;
			SqlReturnsClause returns = default;
			Token asKeyword = default;
			Token bodyText = default;
			if ( !input.MλAlloc(ref cursor) ) {
				cursor.c.Reset(start);
				return default;
			}
			start = cursor.c.RootIndex;
			cursor.c.Save();
			{
				var fragment = cursor.c.CreateFragment();
				nameResult = Name(fragment);
			}
			if ( MatcherOps.MλIsFail(nameResult) ) {
				cursor.c.Rollback();
				cursor.c.Reset(start);
				return default;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			name = nameResult;
			if ( !cursor.c.MoveNext() ) {
				cursor.c.Reset(start);
				return default;
			}
			if ( !( ( cursor.c.Value != null ) && cursor.c.Value.MλMatch<RObjectType>( Tokens._FUNCTION, this, default ) ) ) {
				this.MλFailed( cursor.c.Value);
				cursor.c.Reset(start);
				return default;
			}
			this.MλMatched( cursor.c.Value);
			functionKeyword = cursor.c.Value;
			cursor.c.Save();
			{
				var fragment = cursor.c.CreateFragment();
				parametersResult = ParameterList(fragment);
			}
			if ( MatcherOps.MλIsFail(parametersResult) ) {
				cursor.c.Rollback();
				cursor.c.Reset(start);
				return default;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			parameters = parametersResult;
			cursor.c.Save();
			{
				var fragment = cursor.c.CreateFragment();
				returnsResult = ReturnsClause(fragment);
			}
			if ( MatcherOps.MλIsFail(returnsResult) ) {
				cursor.c.Rollback();
				cursor.c.Reset(start);
				return default;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			returns = returnsResult;
			if ( !cursor.c.MoveNext() ) {
				cursor.c.Reset(start);
				return default;
			}
			if ( !( ( cursor.c.Value != null ) && cursor.c.Value.MλMatch<RObjectType>( Tokens._AS, this, default ) ) ) {
				this.MλFailed( cursor.c.Value);
				cursor.c.Reset(start);
				return default;
			}
			this.MλMatched( cursor.c.Value);
			asKeyword = cursor.c.Value;
			if ( !cursor.c.MoveNext() ) {
				cursor.c.Reset(start);
				return default;
			}
			if ( !( ( cursor.c.Value != null ) && cursor.c.Value.MλMatch<RObjectType>( Tokens._STRINGCON, this, default ) ) ) {
				this.MλFailed( cursor.c.Value);
				cursor.c.Reset(start);
				return default;
			}
			this.MλMatched( cursor.c.Value);
			bodyText = cursor.c.Value;
			cursor.c.SyncParent();
			// Builds the same SfNestedProcedureDefinition type that the procedure rule returns,
			// but through a separate factory.
			return CreateNestedFunctionDefinition(name, functionKeyword, parameters, returns, asKeyword, bodyText);
		}

		/// <summary>
		/// Matches Name PROCEDURE ParameterList with no optional parts, and
		/// NestedProcedureDeclaration runs it first and fails whenever it fails.
		/// </summary>
		private SfNestedProcedureHeading NestedProcedureHeading(in Fragment<Token> input) {
			CursorForFragment<Token> cursor = default;
			int start = 0;
			SqlName nameResult = default;
			SqlName name = default;
			Token procedureKeyword = default;
			SqlParameterList parametersResult = default;
			SqlParameterList parameters = default;
			if ( !input.MλAlloc(ref cursor) ) {
				cursor.c.Reset(start);
				return default;
			}
			start = cursor.c.RootIndex;
			cursor.c.Save();
			{
				var fragment = cursor.c.CreateFragment();
				nameResult = Name(fragment);
			}
			if ( MatcherOps.MλIsFail(nameResult) ) {
				cursor.c.Rollback();
				cursor.c.Reset(start);
				return default;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			name = nameResult;
			if ( !cursor.c.MoveNext() ) {
				cursor.c.Reset(start);
				return default;
			}
			if ( !( ( cursor.c.Value != null ) && cursor.c.Value.MλMatch<RObjectType>( Tokens._PROCEDURE, this, default ) ) ) {
				this.MλFailed( cursor.c.Value);
				cursor.c.Reset(start);
				return default;
			}
			this.MλMatched( cursor.c.Value);
			procedureKeyword = cursor.c.Value;
			cursor.c.Save();
			{
				var fragment = cursor.c.CreateFragment();
				parametersResult = ParameterList(fragment);
			}
			if ( MatcherOps.MλIsFail(parametersResult) ) {
				cursor.c.Rollback();
				cursor.c.Reset(start);
				return default;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			parameters = parametersResult;
			cursor.c.SyncParent();
			return CreateNestedProcedureHeading(name, procedureKeyword, parameters);
		}

		/// <summary>
		/// Matches a name list, an optional type and an optional assignment. Bit 1 of retried
		/// guards the type and bit 0 guards the assignment, so each of them can be skipped once.
		/// </summary>
		protected override ISqlDeclarationItem LocalVariableDeclare(in Fragment<Token> input) {
			CursorForFragment<Token> cursor = default;
			uint retried = 0;
			int start = 0;
			SqlNameList namesResult = default;
			SqlNameList names = default;
			SqlTypeAttribute typeResult = default;
			SqlTypeAttribute type = default;
			SqlLocalVariableAssignExpression assignmentResult = default;
			SqlLocalVariableAssignExpression assignment = default;
			SqlLocalVariableAssignExpression savedAssignment = assignment;
			SqlTypeAttribute savedType = type;
			if ( input.MλAlloc(ref cursor) ) {
				start = cursor.c.RootIndex;
				cursor.c.Save();
				{
					var fragment = cursor.c.CreateFragment();
					// InvalidDeclareVariableNames is passed through to NameList together with the
					// fragment.
					namesResult = NameList(fragment, InvalidDeclareVariableNames);
				}
				if ( MatcherOps.MλIsFail(namesResult) ) {
					cursor.c.Rollback();
					cursor.c.Reset(start);
					return default;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				names = namesResult;
				// Outer save point after the names, where a failed TypeAttribute restores to.
				cursor.c.Save();
				retried &= 4294967293U;
				savedType = type;
				cursor.c.Save();
				{
					var fragment = cursor.c.CreateFragment();
					typeResult = TypeAttribute(fragment);
				}
				if ( MatcherOps.MλIsFail(typeResult) ) {
					cursor.c.Rollback();
					// Bit 1 was just cleared, so a failed type is skipped by rewinding to after
					// the names and keeping type at its default snapshot.
					if ( (retried & 2) == 0 ) {
						retried |= 2;
						cursor.c.Restore();
						type = savedType;
					}
					else {
						cursor.c.Rollback();
						cursor.c.Reset(start);
						return default;
					}
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					type = typeResult;
				}
				// Outer save point before the assignment, taken whether or not a type was matched.
				cursor.c.Save();
				retried &= 4294967294U;
				savedAssignment = assignment;
				cursor.c.Save();
				{
					var fragment = cursor.c.CreateFragment();
					assignmentResult = LocalVariableAssignExpression(fragment);
				}
				if ( !MatcherOps.MλIsFail(assignmentResult) ) {
					cursor.c.Sync();
					cursor.c.Commit();
					assignment = assignmentResult;
					cursor.c.SyncParent();
					return CreateLocalVariableDeclare(names, type, assignment);
				}
				cursor.c.Rollback();
			}
			// The assignment is missing, so it is skipped once and the declaration is built from
			// names and type alone. For example, names followed by a type and nothing more end
			// here with assignment left at default.
			if ( (retried & 1) == 0 ) {
				retried |= 1;
				cursor.c.Restore();
				assignment = savedAssignment;
				cursor.c.SyncParent();
				return CreateLocalVariableDeclare(names, type, assignment);
			}
			cursor.c.Rollback();
			cursor.c.Reset(start);
			return default;
		}
}}
