using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser
	{
		/// <summary>
		/// Returns a declaration item paired with its terminating semicolon, or null. The strict
		/// path needs a member from PlPackageItemDeclarationsListMember followed by a literal
		/// _SCOLON token. The recovery path is tried only after that fails; it takes whatever
		/// TryRecoverPackageDeclarationItems yields and requires the semicolon through EXPECT with
		/// SemicolonExpect.
		/// </summary>
		protected virtual SqlDeclarationItemWithSemiColon DeclarationPackageItemWithSemiColon(in Fragment<Token> s)
		{
			// One cursor serves both alternatives; each MλAlloc call refills it from s, so the
			// second attempt starts from the same input as the first.
			var c = new CursorForFragment<Token>();
			int index = 0;
			ISqlDeclarationItem m4 = null;
			ISqlDeclarationItem item1 = null;
			Token m7 = null;
			if (s.MλAlloc(ref c))
			{
				// index keeps the root position from the latest successful allocation, so Reset
				// can rewind there when this alternative fails.
				index = c.c.RootIndex;
				// Save must come before the sub-rule so Rollback can undo whatever the failed
				// member consumed.
				c.c.Save();
				var fragment0 = c.c.CreateFragment();
				m4 = this.PlPackageItemDeclarationsListMember(in fragment0);
				if (m4.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					// Sync then Commit keeps the tokens the member consumed, so MoveNext below
					// reads the token right after it.
					c.c.Sync();
					c.c.Commit();
					item1 = m4;
					// If no token follows the member, control falls through to Reset and the
					// recovery path, not to a result without a semicolon.
					if (c.c.MoveNext())
					{
						if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SCOLON, this, default(RObjectType)))
						{
							this.MλMatched(c.c.Value);
							m7 = c.c.Value;
							goto L0;
						}
						else
						{
							// The non-semicolon token is passed to MλFailed before the whole first
							// alternative is abandoned.
							this.MλFailed(c.c.Value);
						}
					}
				}
			}
			// Reached by every failure of the strict path: a failed allocation, a failed member, a
			// missing token or a wrong token.
			c.c.Reset(index);
			goto L1;
		L0:
			c.c.SyncParent();
			return CreateDeclarationItemWithSemiColon(item1, m7);
		L1:
			ISqlDeclarationItem item = null;
			ISqlDeclarationItem item0 = null;
			Token idSemicolon = null;
			Token idSemicolon2 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment1 = c.c.CreateFragment();
				// Even a member that the strict parser already rejected can come back here as a
				// recovered node.
				item = this.TryRecoverPackageDeclarationItems(in fragment1);
				if (item.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item0 = item;
					// Unlike the strict path, the semicolon is taken through EXPECT, and the item
					// is kept only when that call does not report failure.
					idSemicolon = this.EXPECT(ref c.c, SemicolonExpect);
					if (idSemicolon.MλIsFail() == false)
					{
						idSemicolon2 = idSemicolon;
						goto L2;
					}
				}
			}
			c.c.Reset(index);
			goto L3;
		L2:
			c.c.SyncParent();
			return CreateDeclarationItemWithSemiColon(item0, idSemicolon2);
		L3:
			return null;
		}
		
		/// <summary>
		/// Recovery for item lists that may hold full bodies. It tries procedure definitions, then
		/// function definitions, then the declaration-only recoveries in TryRecoverItems. The first
		/// alternative that does not fail is returned, so a definition recovery wins over a
		/// declaration recovery on the same tokens.
		/// </summary>
		protected virtual ISqlDeclarationItem TryRecoverDeclarationItems(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			int index = 0;
			OraPlProcedureDefinition item = null;
			OraPlProcedureDefinition item0 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment0 = c.c.CreateFragment();
				// TryRecover takes the fragment by ref together with a recovery set and a factory,
				// and its result is typed as the node the factory builds.
				item = TryRecover(ref fragment0, PlProcedureDefinitionRecovery, OraPlProcedureDefinition.Factory);
				if (item.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item0 = item;
					goto L0;
				}
			}
			c.c.Reset(index);
			goto L1;
		L0:
			c.c.SyncParent();
			return item0;
		L1:
			OraPlFunctionDefinition m2 = null;
			OraPlFunctionDefinition item1 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment1 = c.c.CreateFragment();
				m2 = TryRecover(ref fragment1, PlFunctionDefinitionRecovery, OraPlFunctionDefinition.Factory);
				if (m2.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item1 = m2;
					goto L2;
				}
			}
			c.c.Reset(index);
			goto L3;
		L2:
			c.c.SyncParent();
			return item1;
		L3:
			ISqlDeclarationItem m4 = null;
			ISqlDeclarationItem item2 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment2 = c.c.CreateFragment();
				// The shared declaration recoveries are the last resort here, after both
				// definition forms failed.
				m4 = this.TryRecoverItems(in fragment2);
				if (m4.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item2 = m4;
					goto L4;
				}
			}
			c.c.Reset(index);
			goto L5;
		L4:
			c.c.SyncParent();
			return item2;
		L5:
			return null;
		}
		
		/// <summary>
		/// Recovery for the package item path of DeclarationPackageItemWithSemiColon. The typed
		/// procedure, function and cursor recoveries come first. Only when none applies does it
		/// fall back to PackageItemDeclarationRecovery, which yields an OraPlItemMemberError node.
		/// </summary>
		protected virtual ISqlDeclarationItem TryRecoverPackageDeclarationItems(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			int index = 0;
			ISqlDeclarationItem item = null;
			ISqlDeclarationItem item0 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment0 = c.c.CreateFragment();
				item = this.TryRecoverItems(in fragment0);
				if (item.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item0 = item;
					goto L0;
				}
			}
			c.c.Reset(index);
			goto L1;
		L0:
			c.c.SyncParent();
			return item0;
		L1:
			OraPlItemMemberError m2 = null;
			OraPlItemMemberError item1 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment1 = c.c.CreateFragment();
				// Catch-all step: anything this recovery set accepts becomes an error member
				// instead of making the whole item fail.
				m2 = TryRecover(ref fragment1, PackageItemDeclarationRecovery, OraPlItemMemberError.Factory);
				if (m2.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item1 = m2;
					goto L2;
				}
			}
			c.c.Reset(index);
			goto L3;
		L2:
			c.c.SyncParent();
			return item1;
		L3:
			return null;
		}
		
		/// <summary>
		/// Typed recovery for items without bodies, in this order: procedure declaration, function
		/// declaration, cursor definition. Each uses its own recovery set and factory, and null
		/// means none of the three applied.
		/// </summary>
		protected virtual ISqlDeclarationItem TryRecoverItems(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			int index = 0;
			OraPlProcedureDeclaration item = null;
			OraPlProcedureDeclaration item0 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment0 = c.c.CreateFragment();
				item = TryRecover(ref fragment0, PlProcedureDeclarationRecovery, OraPlProcedureDeclaration.Factory);
				if (item.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item0 = item;
					goto L0;
				}
			}
			c.c.Reset(index);
			goto L1;
		L0:
			c.c.SyncParent();
			return item0;
		L1:
			OraPlFunctionDeclaration m2 = null;
			OraPlFunctionDeclaration item1 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment1 = c.c.CreateFragment();
				m2 = TryRecover(ref fragment1, PlFunctionDeclarationRecovery, OraPlFunctionDeclaration.Factory);
				if (m2.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item1 = m2;
					goto L2;
				}
			}
			c.c.Reset(index);
			goto L3;
		L2:
			c.c.SyncParent();
			return item1;
		L3:
			OraPlCursorDefinition m4 = null;
			OraPlCursorDefinition item2 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment2 = c.c.CreateFragment();
				m4 = TryRecover(ref fragment2, PlCursorRecovery, OraPlCursorDefinition.Factory);
				if (m4.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item2 = m4;
					goto L4;
				}
			}
			c.c.Reset(index);
			goto L5;
		L4:
			c.c.SyncParent();
			return item2;
		L5:
			return null;
		}
		/// <summary>
		/// Ordered choice for item lists that allow bodies. Full procedure and function definitions
		/// are tried first, and every declaration-only member comes last through
		/// PlPackageItemDeclarationsListMember. Because the first success returns at once, moving
		/// the declaration alternative earlier would stop the definition rules from ever being
		/// reached on input both could accept.
		/// </summary>
		protected virtual ISqlDeclarationItem PlItemListMember(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			int index = 0;
			OraPlProcedureDefinition item = null;
			OraPlProcedureDefinition item0 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment0 = c.c.CreateFragment();
				item = this.PlProcedureDefinition(in fragment0);
				if (item.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item0 = item;
					goto L0;
				}
			}
			c.c.Reset(index);
			goto L1;
		L0:
			c.c.SyncParent();
			return item0;
		L1:
			OraPlFunctionDefinition m2 = null;
			OraPlFunctionDefinition item1 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment1 = c.c.CreateFragment();
				m2 = this.PlFunctionDefinition(in fragment1);
				if (m2.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item1 = m2;
					goto L2;
				}
			}
			c.c.Reset(index);
			goto L3;
		L2:
			c.c.SyncParent();
			return item1;
		L3:
			ISqlDeclarationItem m4 = null;
			ISqlDeclarationItem item2 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment2 = c.c.CreateFragment();
				m4 = this.PlPackageItemDeclarationsListMember(in fragment2);
				if (m4.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item2 = m4;
					goto L4;
				}
			}
			c.c.Reset(index);
			goto L5;
		L4:
			c.c.SyncParent();
			return item2;
		L5:
			return null;
		}
		protected virtual ISqlDeclarationItem PlPackageItemDeclarationsListMember(in Fragment<Token> s)
		{
			var c = new CursorForFragment<Token>();
			int index = 0;
			OraPlPragma item = null;
			OraPlPragma item0 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment0 = c.c.CreateFragment();
				item = this.PlPragma(in fragment0);
				if (item.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item0 = item;
					goto L0;
				}
			}
			c.c.Reset(index);
			goto L1;
		L0:
			c.c.SyncParent();
			return item0;
		L1:
			OraPlProcedureDeclaration m2 = null;
			OraPlProcedureDeclaration item1 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment1 = c.c.CreateFragment();
				m2 = this.PlProcedureDeclaration(in fragment1);
				if (m2.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item1 = m2;
					goto L2;
				}
			}
			c.c.Reset(index);
			goto L3;
		L2:
			c.c.SyncParent();
			return item1;
		L3:
			OraPlFunctionDeclaration m4 = null;
			OraPlFunctionDeclaration item2 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment2 = c.c.CreateFragment();
				m4 = this.PlFunctionDeclaration(in fragment2);
				if (m4.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item2 = m4;
					goto L4;
				}
			}
			c.c.Reset(index);
			goto L5;
		L4:
			c.c.SyncParent();
			return item2;
		L5:
			OraPlTypeDefinition m6 = null;
			OraPlTypeDefinition item3 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment3 = c.c.CreateFragment();
				m6 = this.PlTypeDefinition(in fragment3);
				if (m6.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item3 = m6;
					goto L6;
				}
			}
			c.c.Reset(index);
			goto L7;
		L6:
			c.c.SyncParent();
			return item3;
		L7:
			OraPlConstantDeclaration m8 = null;
			OraPlConstantDeclaration item4 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment4 = c.c.CreateFragment();
				// A constant that starts with a name and CONSTANT but is malformed can still come
				// back as a recovered node from this call, and it then ends the chain.
				m8 = this.PlConstantDeclaration(in fragment4);
				if (m8.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item4 = m8;
					goto L8;
				}
			}
			c.c.Reset(index);
			goto L9;
		L8:
			c.c.SyncParent();
			return item4;
		L9:
			OraPlExceptionDeclaration m10 = null;
			OraPlExceptionDeclaration item5 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment5 = c.c.CreateFragment();
				m10 = this.ExceptionDeclaration(in fragment5);
				if (m10.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item5 = m10;
					goto L10;
				}
			}
			c.c.Reset(index);
			goto L11;
		L10:
			c.c.SyncParent();
			return item5;
		L11:
			OraPlCursorDefinition m12 = null;
			OraPlCursorDefinition item6 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment6 = c.c.CreateFragment();
				m12 = this.PlCursorDefinition(in fragment6);
				if (m12.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item6 = m12;
					goto L12;
				}
			}
			c.c.Reset(index);
			goto L13;
		L12:
			c.c.SyncParent();
			return item6;
		L13:
			OraPlCursorDeclaration m14 = null;
			OraPlCursorDeclaration item7 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment7 = c.c.CreateFragment();
				m14 = this.PlCursorDeclaration(in fragment7);
				if (m14.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item7 = m14;
					goto L14;
				}
			}
			c.c.Reset(index);
			goto L15;
		L14:
			c.c.SyncParent();
			return item7;
		L15:
			ISqlDeclarationItem m16 = null;
			ISqlDeclarationItem item8 = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment8 = c.c.CreateFragment();
				// Local variables come last, so a declaration that any earlier rule accepts is
				// never parsed as a variable.
				m16 = this.LocalVariableDeclare(ref fragment8);
				if (m16.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					item8 = m16;
					goto L16;
				}
			}
			c.c.Reset(index);
			goto L17;
		L16:
			c.c.SyncParent();
			return item8;
		L17:
			return null;
		}
		/// <summary>
		/// Parses a name, the CONSTANT token, a data type attribute and a default assignment. flag
		/// records whether CONSTANT was reached. Input that fails after that point goes to
		/// recovery, while input that never shows CONSTANT returns null. For example, if the second
		/// token is not CONSTANT, flag stays false and null comes back. If the token after CONSTANT
		/// is not a valid type attribute, flag is already true and PlConstantRecovery runs.
		/// </summary>
		protected virtual OraPlConstantDeclaration PlConstantDeclaration(in Fragment<Token> s)
		{
			bool flag = false;
			var c = new CursorForFragment<Token>();
			int index = 0;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				// An _END_ token at the start means there is no constant here, and null is
				// returned at once without trying the name rule or recovery.
				if (c.c.MoveNext() && c.c.Value.kind == Miberia.AnsiSql.Parser.Tokens._END_)
				{
					goto L0;
				}
			}
			c.c.Reset(index);
			goto L1;
		L0:
			c.c.SyncParent();
			return null;
		L1:
			SqlName item2 = null;
			SqlName name = null;
			Token m3 = null;
			SqlTypeAttribute m5 = null;
			SqlTypeAttribute dataTypeAttribute = null;
			OraPlDefaultExprAssign m7 = null;
			OraPlDefaultExprAssign item = null;
			if (s.MλAlloc(ref c))
			{
				index = c.c.RootIndex;
				c.c.Save();
				var fragment0 = c.c.CreateFragment();
				item2 = this.Name(ref fragment0);
				if (item2.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					name = item2;
					if (c.c.MoveNext())
					{
						if (c.c.Value != null && c.c.Value.MλMatch(Tokens._CONSTANT, this, default(RObjectType)))
						{
							this.MλMatched(c.c.Value);
							m3 = c.c.Value;
							// From here on the input is committed to being a constant, so a later
							// failure leads to recovery instead of a plain null.
							int num = 1;
							flag = (num != 0);
							if (num != 0)
							{
								c.c.Save();
								var fragment1 = c.c.CreateFragment();
								m5 = this.PlDataTypeAttribute(in fragment1);
								if (m5.MλIsFail())
								{
									// Rolling back a failed type attribute leaves flag true, so
									// this failure still reaches the recovery step.
									c.c.Rollback();
								}
								else
								{
									c.c.Sync();
									c.c.Commit();
									dataTypeAttribute = m5;
									c.c.Save();
									var fragment2 = c.c.CreateFragment();
									m7 = this.DefaultExprAssign(in fragment2);
									if (m7.MλIsFail())
									{
										c.c.Rollback();
									}
									else
									{
										c.c.Sync();
										c.c.Commit();
										item = m7;
										goto L2;
									}
								}
							}
						}
						else
						{
							this.MλFailed(c.c.Value);
						}
					}
				}
			}
			c.c.Reset(index);
			goto L3;
		L2:
			c.c.SyncParent();
			// The CONSTANT token is handed to the node together with the name, type attribute and
			// default assignment.
			return CreatePlConstantDeclaration(name, m3, dataTypeAttribute, item);
		L3:
			OraPlConstantDeclaration item3 = null;
			OraPlConstantDeclaration m4 = null;
			if (flag)
			{
				// Unsafe.AsRef turns the read-only in parameter into the ref that TryRecover
				// requires. Recovery runs over s itself, not over a freshly allocated cursor, so
				// it sees the fragment from its start.
				item3 = this.TryRecover(ref Unsafe.AsRef(in s), PlConstantRecovery, OraPlConstantDeclaration.Factory);
				if (item3.MλIsFail() == false)
				{
					m4 = item3;
					return m4;
				}
			}
			// Null when CONSTANT was never matched, or when recovery also failed.
			return null;
		}
	}
}
