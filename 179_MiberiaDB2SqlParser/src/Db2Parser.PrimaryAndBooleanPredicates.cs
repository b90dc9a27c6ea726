/*
 * Holds parsing rules in the Db2Parser partial class for DB2 predicate suffixes and DB2 primary
 * values. Each rule binds a CursorForFragment to its token Fragment with MλAlloc, reads keyword
 * tokens with MoveNext and MλMatch, and reports each result through MλMatched or MλFailed. Save,
 * Restore and Rollback let a rule back out of an optional token and try again without it.
 * Sub-rules run on a fragment made by CreateFragment, and their tokens are kept with Sync and
 * Commit. On success SyncParent is called before a Create… factory builds the node; on failure the
 * cursor is Reset to start and null is returned.
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using System;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using AST = Miberia.AnsiSql.AST;
    namespace Miberia.DB2.Sql.Parser
    {

        public partial class Db2Parser : SqlParser
        {
    


       		/// <summary>
       		/// Parses "[IS] [NOT] OF DYNAMIC TYPE type-list" after an already parsed expr. Both
       		/// leading keywords are optional: each is first tried as present, and on a later
       		/// failure the rule retries with that keyword skipped. The expr is not inspected here;
       		/// it is only handed to CreateOfDynamicType.
       		/// </summary>
       		protected virtual AST.SqlExpr OfDynamicType( AST.SqlExpr expr, in Fragment<Token> s ) {
				var c = new CursorForFragment<Token>();
				// Backtracking flags: bit 2 set means the "skip IS" path is taken or used up, bit
				// 1 the same for NOT. A clear bit means that keyword's skip path can still be
				// tried.
				System.UInt32 matched = 0;
				int start = 0;
				Token isTok = null;
				Token notTok = null;
				Token ofTok = null;
				Token dynamicTok = null;
				Token typeTok = null;
				AST.SqlTypeList typelist = null;
				// Copies taken before each optional keyword is matched, so a retry without it can
				// clear the token it had set.
				Token savedNotTok = notTok;
				Token savedIsTok  = isTok;
				// When the fragment cannot be allocated, there is nothing to match, so the flow
				// goes straight to the null return without touching the cursor.
				if( !s.MλAlloc( ref c ) ) goto __5;
				start = c.c.RootIndex;
				// Marks the position before IS, so that __3 can Restore to it and re-read the same
				// token as the start of NOT or OF.
				c.c.Save();
				if( !c.c.MoveNext() ){
					// No token left: the IS slot counts as already skipped, so a later failure
					// does not retry this path.
					matched |= 2;
				} else {
					matched &= ~(System.UInt32)2;
					savedIsTok	= isTok;
					if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._IS, this, default))){
						MλFailed(c.c.Value);
						goto __3;
					}
					MλMatched(c.c.Value);
					isTok = c.c.Value;
				}
				__0:
				c.c.Save();
				if( !c.c.MoveNext() ){
					matched |= 1;
				} else {
					matched &= ~(System.UInt32)1;
					savedNotTok	= notTok;
					if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NOT, this, default))){
						MλFailed(c.c.Value);
						goto __2;
					}
					MλMatched(c.c.Value);
					notTok = c.c.Value;
				}
				// Entered again from __2 when NOT is skipped. If any MoveNext in this chain fails,
				// control drops out of the ifs into __2, the same as a keyword mismatch.
				__1: if( c.c.MoveNext() ){
					if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._OF, this, default))){
						MλFailed(c.c.Value);
						goto __2;
					}
					MλMatched(c.c.Value);
					ofTok = c.c.Value;
					if( c.c.MoveNext() ){
						if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._DYNAMIC, this, default))){
							MλFailed(c.c.Value);
							goto __2;
						}
						MλMatched(c.c.Value);
						dynamicTok = c.c.Value;
						if( c.c.MoveNext() ){
							if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._TYPE, this, default))){
								MλFailed(c.c.Value);
								goto __2;
							}
							MλMatched(c.c.Value);
							typeTok = c.c.Value;
							// TypeList runs on a fragment starting after TYPE. On failure only
							// this save is rolled back and the outer backtracking goes on; on
							// success Sync and Commit keep the tokens it used.
							c.c.Save();
							var typeListFragment = c.c.CreateFragment();
							var typeListResult = base.TypeList( typeListFragment );
							if( typeListResult.MλIsFail() ){
								c.c.Rollback();
								goto __2;
							}
							c.c.Sync();
							c.c.Commit();
							typelist = typeListResult;
							goto __4;
						}
					}
				}
				// Example: for "IS OF DYNAMIC TYPE …", NOT fails against OF, so bit 1 is set, the
				// cursor goes back to just after IS, notTok is cleared, and __1 reads OF again as
				// the OF keyword.
				__2: if( (matched & 1) == 0 ) { 
					c.c.Restore();
					matched |= 1;
					notTok = savedNotTok;
					goto __1; 
				}
				// Both NOT paths failed, so the NOT save is dropped before the IS path is retried.
				c.c.Rollback();
				// Example: for "NOT OF DYNAMIC TYPE …", IS fails against NOT and jumps here; the
				// cursor goes back before that token and __0 matches it as NOT.
				__3: if( (matched & 2) == 0 ) { 
					c.c.Restore();
					matched |= 2;
					isTok = savedIsTok;
					goto __0; 
				}
				c.c.Rollback();
				// Every combination failed: the cursor returns to where this rule started.
				c.c.Reset( start );
				goto __5;
				__4:
				c.c.SyncParent();
				return CreateOfDynamicType( expr, isTok ,notTok ,ofTok ,dynamicTok ,typeTok ,typelist );
				__5:	return null;
			}
       



       		/// <summary>
       		/// Parses "SELECTIVITY literal". The value must come back from LiteralExpression as an
       		/// SqlLiteralExpr; any other expression type makes the whole rule fail.
       		/// </summary>
       		protected virtual AST.SqlExpr Selectivity( AST.SqlExpr expr, in Fragment<Token> s ) {
       			var c = new CursorForFragment<Token>();
       			int start = 0;
       			Token selecttivityToken = null;
       			AST.SqlExpr inner = null;
				AST.SqlLiteralExpr innerLiteral = null;
				if( s.MλAlloc( ref c ) ) {
				  	start = c.c.RootIndex;
					if( c.c.MoveNext() ){
						if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._SELECTIVITY, this, default))){
							MλFailed(c.c.Value);
							goto __0;
						}
						MλMatched(c.c.Value);
						selecttivityToken = c.c.Value;
						c.c.Save();
						var literalFragment = c.c.CreateFragment();
						var literalResult = LiteralExpression( literalFragment );
						if( literalResult.MλIsFail() ){
							c.c.Rollback();
							goto __0;
						}
						c.c.Sync();
						c.c.Commit();
						inner = literalResult;
						// A LiteralExpression result of another type falls through to __0, where
						// Reset(start) returns the cursor to the rule's start.
						if( inner is AST.SqlLiteralExpr literal ){
							innerLiteral = literal;
							goto __1;
						}
					}
				}
				__0:
				c.c.Reset( start );
				goto __2;
       			__1:
       			c.c.SyncParent();
				return CreateSelectivity( expr, selecttivityToken, innerLiteral );
				__2:	return null;
       		}
       		


			/// <summary>
			/// Ordered choice over DB2 primary forms: each block tries one sub-rule from the same
			/// start, and the first success is returned at once. Because the order decides which
			/// rule wins when more than one could match, moving a block changes what gets parsed.
			/// </summary>
			protected override AST.SqlExpr ValueExpressionPrimary( in Fragment<Token> s ) {
				var c = new CursorForFragment<Token>();
				System.Int32 start = 0;
				{
				Db2VariableAttribute variableAttribute = null;
				if( s.MλAlloc( ref c ) ) {
					start = c.c.RootIndex;
					c.c.Save();
					var fragment = c.c.CreateFragment();
					var result = this.VariableAttribute( fragment );
					if( result.MλIsFail() ){
						c.c.Rollback();
						goto __0;
					}
					c.c.Sync();
					c.c.Commit();
					variableAttribute = result;
					goto __1;
				}
				__0: 
				c.c.Reset( start );
				goto __2;
				__1:
				c.c.SyncParent();
				return variableAttribute;
				__2:
				;
				}
				{
				Db2JsonExistsFunction jsonExists = null;
				if( s.MλAlloc( ref c ) ) {
					start = c.c.RootIndex;
					c.c.Save();
					var fragment = c.c.CreateFragment();
					var result = this.JsonExistsFunction( fragment );
					if( result.MλIsFail() ){
						c.c.Rollback();
						goto __3;
					}
					c.c.Sync();
					c.c.Commit();
					jsonExists = result;
					goto __4;
				}
				__3: 
				c.c.Reset( start );
				goto __5;
				__4:
				c.c.SyncParent();
				return jsonExists;
				__5:
				;
				}
				{
				Db2XmlExistsFunction xmlExists = null;
				if( s.MλAlloc( ref c ) ) {
					start = c.c.RootIndex;
					c.c.Save();
					var fragment = c.c.CreateFragment();
					var result = this.XmlExistsFunction( fragment );
					if( result.MλIsFail() ){
						c.c.Rollback();
						goto __6;
					}
					c.c.Sync();
					c.c.Commit();
					xmlExists = result;
					goto __7;
				}
				__6: 
				c.c.Reset( start );
				goto __8;
				__7:
				c.c.SyncParent();
				return xmlExists;
				__8:
				;
				}
				{
				Db2TypeStringConstantExpr typeStringConstant = null;
				if( s.MλAlloc( ref c ) ) {
					start = c.c.RootIndex;
					c.c.Save();
					var fragment = c.c.CreateFragment();
					var result = this.TypeStringConstantExpr( fragment );
					if( result.MλIsFail() ){
						c.c.Rollback();
						goto __9;
					}
					c.c.Sync();
					c.c.Commit();
					typeStringConstant = result;
					goto __10;
				}
				__9: 
				c.c.Reset( start );
				goto __11;
				__10:
				c.c.SyncParent();
				return typeStringConstant;
				__11:
				;
				}
				{
				Db2RowChangeExpression rowChange = null;
				if( s.MλAlloc( ref c ) ) {
					start = c.c.RootIndex;
					c.c.Save();
					var fragment = c.c.CreateFragment();
					var result = this.RowChangeExpression( fragment );
					if( result.MλIsFail() ){
						c.c.Rollback();
						goto __12;
					}
					c.c.Sync();
					c.c.Commit();
					rowChange = result;
					goto __13;
				}
				__12: 
				c.c.Reset( start );
				goto __14;
				__13:
				c.c.SyncParent();
				return rowChange;
				__14:
				;
				}
				{
				AST.SqlExpr dateTime = null;
				if( s.MλAlloc( ref c ) ) {
					start = c.c.RootIndex;
					c.c.Save();
					var fragment = c.c.CreateFragment();
					var result = this.DateTimeExpression( fragment );
					if( result.MλIsFail() ){
						c.c.Rollback();
						goto __15;
					}
					c.c.Sync();
					c.c.Commit();
					dateTime = result;
					goto __16;
				}
				__15: 
				c.c.Reset( start );
				goto __17;
				__16:
				c.c.SyncParent();
				return dateTime;
				__17:
				;
				}
				{
				AST.SqlExpr dateTime = null;
				if( s.MλAlloc( ref c ) ) {
					start = c.c.RootIndex;
					c.c.Save();
					var fragment = c.c.CreateFragment();
					var result = this.DateTimeExpression( fragment );
					if( result.MλIsFail() ){
						c.c.Rollback();
						goto __18;
					}
					c.c.Sync();
					c.c.Commit();
					dateTime = result;
					goto __19;
				}
				__18: 
				c.c.Reset( start );
				goto __20;
				__19:
				c.c.SyncParent();
				return dateTime;
				__20:
				;
				}
				{
				AST.SqlExpr currentServer = null;
				if( s.MλAlloc( ref c ) ) {
					start = c.c.RootIndex;
					c.c.Save();
					var fragment = c.c.CreateFragment();
					var result = this.CurrentServerExpr( fragment );
					if( result.MλIsFail() ){
						c.c.Rollback();
						goto __21;
					}
					c.c.Sync();
					c.c.Commit();
					currentServer = result;
					goto __22;
				}
				__21: 
				c.c.Reset( start );
				goto __23;
				__22:
				c.c.SyncParent();
				return currentServer;
				__23:
				;
				}
				{
				AST.SqlExpr specialRegister = null;
				if( s.MλAlloc( ref c ) ) {
					start = c.c.RootIndex;
					c.c.Save();
					var fragment = c.c.CreateFragment();
					var result = this.SpecialRegister( fragment );
					if( result.MλIsFail() ){
						c.c.Rollback();
						goto __24;
					}
					c.c.Sync();
					c.c.Commit();
					specialRegister = result;
					goto __25;
				}
				__24: 
				c.c.Reset( start );
				goto __26;
				__25:
				c.c.SyncParent();
				return specialRegister;
				__26:
				;
				}
				{
				Db2FunctionCastExpr functionCast = null;
				if( s.MλAlloc( ref c ) ) {
					start = c.c.RootIndex;
					c.c.Save();
					var fragment = c.c.CreateFragment();
					var result = this.FunctionCastExpr( fragment );
					if( result.MλIsFail() ){
						c.c.Rollback();
						goto __27;
					}
					c.c.Sync();
					c.c.Commit();
					functionCast = result;
					goto __28;
				}
				__27: 
				c.c.Reset( start );
				goto __29;
				__28:
				c.c.SyncParent();
				return functionCast;
				__29:
				;
				}
				{
				Db2ArrayFullSelect arrayFullSelect = null;
				if( s.MλAlloc( ref c ) ) {
					start = c.c.RootIndex;
					c.c.Save();
					var fragment = c.c.CreateFragment();
					var result = this.ArrayFullSelect( fragment );
					if( result.MλIsFail() ){
						c.c.Rollback();
						goto __30;
					}
					c.c.Sync();
					c.c.Commit();
					arrayFullSelect = result;
					goto __31;
				}
				__30: 
				c.c.Reset( start );
				goto __32;
				__31:
				c.c.SyncParent();
				return arrayFullSelect;
				__32:
				;
				}
				{
				Db2PreviousValueExpr previousValue = null;
				if( s.MλAlloc( ref c ) ) {
					start = c.c.RootIndex;
					c.c.Save();
					var fragment = c.c.CreateFragment();
					var result = this.PreviousValueForExpr( fragment );
					if( result.MλIsFail() ){
						c.c.Rollback();
						goto __33;
					}
					c.c.Sync();
					c.c.Commit();
					previousValue = result;
					goto __34;
				}
				__33: 
				c.c.Reset( start );
				goto __35;
				__34:
				c.c.SyncParent();
				return previousValue;
				__35:
				;
				}
				// When no DB2 form matches, the ANSI rule from the base class handles the input.
				return base.ValueExpressionPrimary( s );

			}   
       		


       		/// <summary>
       		/// Parses "IS [NOT] TRUE|FALSE|ON|OFF" after expr. IS is required. NOT is optional and
       		/// is retried as absent when the keyword after it fails. The matched keyword token is
       		/// passed to CreateBooleanPredicate as its third token.
       		/// </summary>
       		protected virtual AST.SqlExpr BooleanPredicate( AST.SqlExpr expr, in Fragment<Token> s ) {
				var c = new CursorForFragment<Token>();
				// Bits 1, 2 and 4 mark FALSE, ON and OFF as tried for the current token; bit 8
				// marks the "skip NOT" path as taken or used up.
				System.UInt32 matched = 0;
				int start = 0;
				Token isTok = null;
				Token notTok = null;
				Token typeTok = null;
				Token savedNotTok = notTok;
				if( !s.MλAlloc( ref c ) ) goto __5;
				start = c.c.RootIndex;
				if( !c.c.MoveNext() ) goto __4;
				if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._IS, this, default))){
					MλFailed(c.c.Value);
					goto __4;
				}
				MλMatched(c.c.Value);
				isTok = c.c.Value;
				// Marks the position after IS, so that __3 can return there and read the same
				// token as the keyword.
				c.c.Save();
				if( !c.c.MoveNext() ){
					matched |= 8;
				} else {
					matched &= ~(System.UInt32)8;
					savedNotTok	= notTok;
					if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NOT, this, default))){
						MλFailed(c.c.Value);
						goto __3;
					}
					MλMatched(c.c.Value);
					notTok = c.c.Value;
				}
				__0:
				if( !c.c.MoveNext() ) goto __3;
				c.c.Save();
				// The keyword flags are cleared on every entry, so after NOT is skipped all four
				// keywords are tested again on the new token.
				matched &= ~(System.UInt32)4;
				matched &= ~(System.UInt32)2;
				matched &= ~(System.UInt32)1;
				if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._TRUE, this, default))){
					MλFailed(c.c.Value);
					goto __2;
				}
				MλMatched(c.c.Value);
				__1:
				typeTok = c.c.Value;
				goto __6;
				// FALSE, ON and OFF are tested in turn against the token that failed as TRUE, each
				// only once; a match goes back to __1 to record it.
				__2:
				if(( matched & 1) == 0 )
				{
					matched |= 1;
					if(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._FALSE, this, default)){
						MλMatched(c.c.Value);
						goto __1;
					}
					MλFailed(c.c.Value);
				}
				if(( matched & 2) == 0 )
				{
					matched |= 2;
					if(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ON, this, default)){
						MλMatched(c.c.Value);
						goto __1;
					}
					MλFailed(c.c.Value);
				}
				if(( matched & 4) == 0 )
				{
					matched |= 4;
					if(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._OFF, this, default)){
						MλMatched(c.c.Value);
						goto __1;
					}
					MλFailed(c.c.Value);
				}
				// None of the four keywords matched on this path, so the keyword save is
				// discarded.
				c.c.Rollback();
				// Example: for "IS ON", NOT fails against ON, bit 8 is set, the cursor returns to
				// just after IS, and __0 reads ON; TRUE and FALSE fail, then ON matches.
				__3: if( (matched & 8) == 0 ) { 
					c.c.Restore();
					matched |= 8;
					notTok = savedNotTok;
					goto __0; 
				}
				c.c.Rollback();
				// All paths failed: the cursor returns to the token before IS and the rule gives
				// null.
				__4:
				c.c.Reset( start );
				goto __7;
				__5:
				c.c.Restore();
				goto __2;
				__6:
				c.c.SyncParent();
				return CreateBooleanPredicate( expr, isTok ,notTok ,typeTok );
				__7:	return null;
			}

       		/// <summary>
       		/// Parses "IS [NOT] FOUND|OPEN" after expr, with the same optional-NOT retry as
       		/// BooleanPredicate. The matched keyword token goes to CreateCursorPredicate.
       		/// </summary>
       		protected virtual Db2CursorPredicate CursorPredicate( AST.SqlExpr expr, in Fragment<Token> s ) {
				var c = new CursorForFragment<Token>();
				// Bit 1 marks OPEN as tried for the current token; bit 2 marks the "skip NOT" path
				// as taken or used up.
				System.UInt32 matched = 0;
				int start = 0;
				Token isTok = null;
				Token notTok = null;
				Token typeTok = null;
				Token savedNotTok = notTok;
				if( !s.MλAlloc( ref c ) ) goto __5;
				start = c.c.RootIndex;
				if( !c.c.MoveNext() ) goto __4;
				if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._IS, this, default))){
					MλFailed(c.c.Value);
					goto __4;
				}
				MλMatched(c.c.Value);
				isTok = c.c.Value;
				c.c.Save();
				if( !c.c.MoveNext() ){
					matched |= 2;
				} else {
					matched &= ~(System.UInt32)2;
					savedNotTok	= notTok;
					if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NOT, this, default))){
						MλFailed(c.c.Value);
						goto __3;
					}
					MλMatched(c.c.Value);
					notTok = c.c.Value;
				}
				__0:
				if( !c.c.MoveNext() ) goto __3;
				c.c.Save();
				// Clearing bit 1 here lets OPEN be tried again when __0 is re-entered after NOT is
				// skipped.
				matched &= ~(System.UInt32)1;
				if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._FOUND, this, default))){
					MλFailed(c.c.Value);
					goto __2;
				}
				MλMatched(c.c.Value);
				__1:
				typeTok = c.c.Value;
				goto __6;
				// OPEN is the only alternative to FOUND. Example: for "IS NOT OPEN", FOUND fails
				// against OPEN, and this branch matches it with NOT kept.
				__2:
				if(( matched & 1) == 0 )
				{
					matched |= 1;
					if(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._OPEN, this, default)){
						MλMatched(c.c.Value);
						goto __1;
					}
					MλFailed(c.c.Value);
				}
				c.c.Rollback();
				// Example: for "IS FOUND", NOT fails against FOUND, so the cursor goes back to
				// just after IS and __0 matches FOUND with notTok left null.
				__3: if( (matched & 2) == 0 ) { 
					c.c.Restore();
					matched |= 2;
					notTok = savedNotTok;
					goto __0; 
				}
				c.c.Rollback();
				__4:
				c.c.Reset( start );
				goto __7;
				__5:
				c.c.Restore();
				goto __2;
				__6:
				c.c.SyncParent();
				return CreateCursorPredicate( expr, isTok ,notTok ,typeTok );
				__7:	return null;
			}

        }

    }
