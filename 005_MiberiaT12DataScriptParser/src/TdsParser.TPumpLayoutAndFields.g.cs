using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.T12Data.Sql.Parser;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.Tools;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;

namespace Miberia.T12Data.Script.Parser
{
	public partial class TdsParser : BaseParser<Miberia.T12Data.Script.Ast.TdsSource>
	{
		protected Miberia.T12Data.Script.Ast.TdsTPumpName TPName(in Fragment<Token> s, Token point)
		{
			int rbod = 0;
			Token n__NODE0 = default;
			Miberia.T12Data.Script.Ast.TdsSingleAccess n__NODE6 = default;
			Miberia.T12Data.Script.Ast.TdsSingleAccess lst_n__NODE6 = default;
			
			CursorForFragment<Token> c = default;
			if (s.MλAlloc(ref c))
			{
				rbod = c.c.RootIndex;
				if (c.c.MoveNext()) {
					 if (
						!(
							!ReferenceEquals(c.c.Value, null) &&
							c.c.Value.MλMatch<RObjectType>(Tokens._NAME, this, default(RObjectType))
							)
						) {this.MλFailed(c.c.Value);}else{
						{ this.MλMatched(c.c.Value); n__NODE0 = c.c.Value; };
						c.c.Save();
						Fragment<Token> s1 = c.c.CreateFragment();
						n__NODE6 = SingleAccess(in s1);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n__NODE6)) c.c.Rollback(); else {
							c.c.Sync(); c.c.Commit(); lst_n__NODE6 = n__NODE6;
							c.c.SyncParent();
							return (CreateTPName( point,n__NODE0,lst_n__NODE6));
						};
					};	
				}
			}
			c.c.Reset(rbod);
			return null;
		}
		protected Miberia.T12Data.Script.Ast.TdsTPumpEndLoad TPEndLoad(in Fragment<Token> s, Token point)
		{
			int rbod = 0;
			Token n__NODE0 = default;
			Token n__NODE1 = default;
			
			CursorForFragment<Token> c = default;
			if (s.MλAlloc(ref c))
			{
				rbod = c.c.RootIndex;
				if (c.c.MoveNext()) {
					 if (
						!(
							!ReferenceEquals(c.c.Value, null) &&
							c.c.Value.MλMatch<RObjectType>(Tokens._END_, this, default(RObjectType))
							)
						) {this.MλFailed(c.c.Value);}else{
						{ this.MλMatched(c.c.Value); n__NODE0 = c.c.Value; };
						if (c.c.MoveNext()) {
							 if (
								!(
									!ReferenceEquals(c.c.Value, null) &&
									c.c.Value.MλMatch<RObjectType>(Tokens._LOAD, this, default(RObjectType))
									)
								) {this.MλFailed(c.c.Value);}else{
								{ this.MλMatched(c.c.Value); n__NODE1 = c.c.Value; };
								c.c.SyncParent();
								return (CreateTPEndLoad( point,n__NODE0,n__NODE1));
							};	
						}
					};	
				}
			}
			c.c.Reset(rbod);
			return null;
		}
		protected Miberia.T12Data.Script.Ast.TdsTPumpFiller TPFiller(in Fragment<Token> s, Token point)
		{
			int rbod = 0;
			Miberia.T12Data.Script.Ast.TdsCommonFiller n__NODE2 = default;
			Miberia.T12Data.Script.Ast.TdsCommonFiller lst_n__NODE2 = default;
			
			CursorForFragment<Token> c = default;
			if (s.MλAlloc(ref c))
			{
				rbod = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> s1 = c.c.CreateFragment();
				n__NODE2 = CommonFiller(in s1, point);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n__NODE2)) c.c.Rollback(); else {
					c.c.Sync(); c.c.Commit(); lst_n__NODE2 = n__NODE2;
					c.c.SyncParent();
					return (CreateTPFiller(lst_n__NODE2));
				};
			}
			c.c.Reset(rbod);
			return null;
		}

		private Miberia.T12Data.Script.Ast.TdsTPumpField TPField(in Fragment<Token> s, Token point)
		{
			int rbod = 0;
			bool matched = false;
			Token n__NODE0 = default;
			Token n__NODE1 = default;
			Token lst_n__NODE1 = default;
			Miberia.T12Data.Script.Ast.TdsTPumpFieldStatement n__NODE2 = default;
			Miberia.T12Data.Script.Ast.TdsTPumpFieldStatement lst_n__NODE2 = default;
			Miberia.T12Data.Script.Ast.TdsCommonMacrocharset n__NODE3 = default;
			Miberia.T12Data.Script.Ast.TdsCommonMacrocharset lst_n__NODE3 = default;
			Miberia.T12Data.Script.Ast.TdsTPumpNullIf n__NODE4 = default;
			Miberia.T12Data.Script.Ast.TdsTPumpNullIf lst_n__NODE4 = default;
			Miberia.T12Data.Script.Ast.TdsFieldDrop n__NODE5 = default;
			Miberia.T12Data.Script.Ast.TdsFieldDrop lst_n__NODE5 = default;
			Token n__NODE8 = default;
			
			CursorForFragment<Token> c = default;
			if (s.MλAlloc(ref c))
			{
				rbod = c.c.RootIndex;
				if (c.c.MoveNext()) {
					 if (
						!(
							!ReferenceEquals(c.c.Value, null) &&
							c.c.Value.MλMatch<RObjectType>(Tokens._FIELD, this, default(RObjectType))
							)
						) {this.MλFailed(c.c.Value);}else{
						{ this.MλMatched(c.c.Value); n__NODE0 = c.c.Value; };
						c.c.Save();
						Fragment<Token> s1 = c.c.CreateFragment();
						n__NODE1 = StringLiteral(in s1);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n__NODE1)) c.c.Rollback(); else {
							c.c.Sync(); c.c.Commit(); lst_n__NODE1 = n__NODE1;
							c.c.Save();
							Fragment<Token> s2 = c.c.CreateFragment();
							n__NODE2 = TPFieldStatement(in s2);
							if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n__NODE2)) c.c.Rollback(); else { c.c.Sync(); c.c.Commit(); lst_n__NODE2 = n__NODE2; matched = true; };
						};
					};	
				}
				if (!matched) { c.c.Reset(rbod); return null; }

				c.c.Save();
				c.c.Save();
				Fragment<Token> s3 = c.c.CreateFragment();
				n__NODE3 = MacroCharset(in s3);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n__NODE3)) { c.c.Rollback(); c.c.Restore(); } else { c.c.Sync(); c.c.Commit(); lst_n__NODE3 = n__NODE3; };

				c.c.Save();
				c.c.Save();
				Fragment<Token> s4 = c.c.CreateFragment();
				n__NODE4 = TPNullIf(in s4);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n__NODE4)) { c.c.Rollback(); c.c.Restore(); } else { c.c.Sync(); c.c.Commit(); lst_n__NODE4 = n__NODE4; };

				c.c.Save();
				c.c.Save();
				Fragment<Token> s5 = c.c.CreateFragment();
				n__NODE5 = FieldDrop(in s5);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n__NODE5)) { c.c.Rollback(); c.c.Restore(); } else { c.c.Sync(); c.c.Commit(); lst_n__NODE5 = n__NODE5; };

				c.c.Save();
				if (c.c.MoveNext()) {
					 if (
						!(
							!ReferenceEquals(c.c.Value, null) &&
							c.c.Value.MλMatch<RObjectType>(Tokens._KEY, this, default(RObjectType))
							)
						) {this.MλFailed(c.c.Value); c.c.Restore();}else{
						{ this.MλMatched(c.c.Value); n__NODE8 = c.c.Value; };
					};	
				}
			}
			else
			{
				c.c.Restore();
			}
			c.c.SyncParent();
			return (CreateTPField( point,n__NODE0,lst_n__NODE1,lst_n__NODE2,lst_n__NODE3,lst_n__NODE4,lst_n__NODE5,n__NODE8));
		}

		private Miberia.T12Data.Script.Ast.TdsTPumpNullIf TPNullIf(in Fragment<Token> s)
		{
			int rbod = 0;
			Token n__NODE0 = default;
			Miberia.T12Data.Script.Ast.TdsExpr n__NODE1 = default;
			Miberia.T12Data.Script.Ast.TdsExpr lst_n__NODE1 = default;
			
			CursorForFragment<Token> c = default;
			if (s.MλAlloc(ref c))
			{
				rbod = c.c.RootIndex;
				if (c.c.MoveNext()) {
					 if (
						!(
							!ReferenceEquals(c.c.Value, null) &&
							c.c.Value.MλMatch<RObjectType>(Tokens._NULLIF, this, default(RObjectType))
							)
						) {this.MλFailed(c.c.Value);}else{
						{ this.MλMatched(c.c.Value); n__NODE0 = c.c.Value; };
						c.c.Save();
						Fragment<Token> s1 = c.c.CreateFragment();
						n__NODE1 = Expression(in s1);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n__NODE1)) c.c.Rollback(); else {
							c.c.Sync(); c.c.Commit(); lst_n__NODE1 = n__NODE1;
							c.c.SyncParent();
							return (CreateTPNullIf( n__NODE0,lst_n__NODE1));
						};
					};	
				}
			}
			c.c.Reset(rbod);
			return null;
		}

		private Miberia.T12Data.Script.Ast.TdsTPumpFieldStatement TPFieldStatement(in Fragment<Token> s)
		{
			int rbod = 0;
			Miberia.T12Data.Script.Ast.TdsStartPosition n__NODE1 = default;
			Miberia.T12Data.Script.Ast.TdsStartPosition lst_n__NODE1 = default;
			Miberia.AnsiSql.AST.SqlDataType n__NODE2 = default;
			Miberia.AnsiSql.AST.SqlDataType lst_n__NODE2 = default;
			
			CursorForFragment<Token> c = default;
			if (s.MλAlloc(ref c))
			{
				rbod = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> s1 = c.c.CreateFragment();
				n__NODE1 = StartPosition(in s1);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n__NODE1)) c.c.Rollback(); else { c.c.Sync(); c.c.Commit(); lst_n__NODE1 = n__NODE1; 
				n__NODE2 = DataType(ref c.c);
				if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n__NODE2)) {
					lst_n__NODE2 = n__NODE2;
					c.c.SyncParent();
					return (CreateTPFieldStatement( lst_n__NODE1,lst_n__NODE2));
				}
				};
			}
			c.c.Reset(rbod);
			return null;
		}
		protected Miberia.T12Data.Script.Ast.TdsTPumpLayout TPLayout(in Fragment<Token> s, Token point)
		{
			int rbod = 0;
			bool matched = false;
			Token n__NODE1 = default;
			Token n__NODE2 = default;
			Miberia.T12Data.Script.Ast.TdsCommonMacrocharset n__NODE3 = default;
			Miberia.T12Data.Script.Ast.TdsCommonMacrocharset lst_n__NODE3 = default;
			Miberia.T12Data.Script.Ast.TdsContinueIfOrIndicators n__NODE4 = default;
			Miberia.T12Data.Script.Ast.TdsContinueIfOrIndicators lst_n__NODE4 = default;
			
			CursorForFragment<Token> c = default;
			if (s.MλAlloc(ref c))
			{
				rbod = c.c.RootIndex;
				if (c.c.MoveNext()) {
					 if (
						!(
							!ReferenceEquals(c.c.Value, null) &&
							c.c.Value.MλMatch<RObjectType>(Tokens._LAYOUT, this, default(RObjectType))
							)
						) {this.MλFailed(c.c.Value);}else{
						{ this.MλMatched(c.c.Value); n__NODE1 = c.c.Value; };
						matched = true;
					};	
				}
				if (!matched) { c.c.Reset(rbod); return null; }

				c.c.Save();
				if (c.c.MoveNext()) {
					 if (
						!(
							!ReferenceEquals(c.c.Value, null) &&
							c.c.Value.MλMatch<RObjectType>(Tokens._IDENT, this, default(RObjectType))
							)
						) {this.MλFailed(c.c.Value); c.c.Restore();}else{
						{ this.MλMatched(c.c.Value); n__NODE2 = c.c.Value; };
					};	
				}

				c.c.Save();
				c.c.Save();
				Fragment<Token> s2 = c.c.CreateFragment();
				n__NODE3 = MacroCharset(in s2);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n__NODE3)) { c.c.Rollback(); c.c.Restore(); } else { c.c.Sync(); c.c.Commit(); lst_n__NODE3 = n__NODE3; };

				c.c.Save();
				c.c.Save();
				Fragment<Token> s3 = c.c.CreateFragment();
				n__NODE4 = ContinueOrIndicators(in s3);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n__NODE4)) { c.c.Rollback(); c.c.Restore(); } else { c.c.Sync(); c.c.Commit(); lst_n__NODE4 = n__NODE4; };
			}
			else
			{
				c.c.Restore();
			}
			c.c.SyncParent();
			return (CreateTPLayout( point,n__NODE1,n__NODE2,lst_n__NODE3,lst_n__NODE4));
		}

		protected Miberia.T12Data.Script.Ast.TdsTPumpBeginLoad TPBeginLoad(in Fragment<Token> s, Token point)
		{
			int rbod = 0;
			bool matched = false;
			Token n__NODE1 = default;
			Token n__NODE2 = default;
			Token n__NODE3 = default;
			Token n__NODE4 = default;
			Token n__NODE5 = default;
			Miberia.T12Data.Script.Ast.TdsCompound n__NODE6 = default;
			IList<Miberia.T12Data.Script.Ast.TdsCompound> n__NODE6_Lst = default;
			
			CursorForFragment<Token> c = default;
			if (s.MλAlloc(ref c))
			{
				rbod = c.c.RootIndex;
				if (c.c.MoveNext()) {
					 if (
						!(
							!ReferenceEquals(c.c.Value, null) &&
							c.c.Value.MλMatch<RObjectType>(Tokens._BEGIN, this, default(RObjectType))
							)
						) {this.MλFailed(c.c.Value);}else{
						{ this.MλMatched(c.c.Value); n__NODE1 = c.c.Value; };
						if (c.c.MoveNext()) {
							 if (
								!(
									!ReferenceEquals(c.c.Value, null) &&
									c.c.Value.MλMatch<RObjectType>(Tokens._LOAD, this, default(RObjectType))
									)
								) {this.MλFailed(c.c.Value);}else{
								{ this.MλMatched(c.c.Value); n__NODE2 = c.c.Value; };
								if (c.c.MoveNext()) {
									 if (
										!(
											!ReferenceEquals(c.c.Value, null) &&
											c.c.Value.MλMatch<RObjectType>(Tokens._SESSIONS, this, default(RObjectType))
											)
										) {this.MλFailed(c.c.Value);}else{
										{ this.MλMatched(c.c.Value); n__NODE3 = c.c.Value; };
										if (c.c.MoveNext()) {
											 if (
												!(
													!ReferenceEquals(c.c.Value, null) &&
													c.c.Value.MλMatch<RObjectType>(Tokens._INTCON, this, default(RObjectType))
													)
												) {this.MλFailed(c.c.Value);}else{
												{ this.MλMatched(c.c.Value); n__NODE4 = c.c.Value; };
												matched = true;
											};	
										};
									};	
								};
							};	
						};
					};	
				}
				if (!matched) { c.c.Reset(rbod); return null; }

				c.c.Save();
				if (c.c.MoveNext()) {
					 if (
						!(
							!ReferenceEquals(c.c.Value, null) &&
							c.c.Value.MλMatch<RObjectType>(Tokens._INTCON, this, default(RObjectType))
							)
						) {this.MλFailed(c.c.Value); c.c.Restore();}else{
						{ this.MλMatched(c.c.Value); n__NODE5 = c.c.Value; };
					};	
				}
			}
			else
			{
				c.c.Restore();
			}
			int id3 = n__NODE6_Lst != null ? n__NODE6_Lst.Count : 0;
			while (true)
			{
				c.c.Save();
				Fragment<Token> s1 = c.c.CreateFragment();
				n__NODE6 = TPBeginLoadOption(in s1);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n__NODE6)) { c.c.Rollback(); break; }
				c.c.Sync(); c.c.Commit(); MatcherOps.AddBinding(ref n__NODE6_Lst, n__NODE6);
				id3 = n__NODE6_Lst != null ? n__NODE6_Lst.Count : 0;
			}
			MatcherOps.SetLength(n__NODE6_Lst, id3);
			c.c.SyncParent();
			return (CreateTPBeginLoad( point,n__NODE1,n__NODE2,n__NODE3,n__NODE4,n__NODE5,n__NODE6_Lst));
		}
	}
}
