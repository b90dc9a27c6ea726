/*
 * Recursive-descent rules over a token stream: each method matches one production and returns a
 * built node, or null on failure. Every rule opens a cursor from its input with MλAlloc and
 * records the starting RootIndex. Each sub-rule call is bracketed by Save and CreateFragment,
 * followed by Rollback if it fails or by Sync and Commit if it succeeds. On overall success a rule
 * calls SyncParent and hands the matched tokens and child nodes to a Create method; on failure it
 * calls Reset with the saved index and returns null. Choice rules try their alternatives in a
 * fixed order and return the first that succeeds, and ParseDef is the entry point that also
 * requires the whole token sequence to be used.
 */
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.Parser;


#pragma warning disable CS0168, CS1522, CS1591

namespace Snowflake.SnowConvert.Scala.Parser
{
	public partial class ScalaParser : BaseParser<SclSource>
	{
		/// <summary>
		/// Matches LBRACKET, then an Ident, then RBRACKET, in that order; a mismatch at any step,
		/// or running out of tokens, drops to the Reset at the end and returns null. Example: the
		/// tokens [ x ] give CreateAccessQualifierId all three pieces, while [ x with no closing
		/// bracket returns null.
		/// </summary>
		private SclAccessQualifierId AccessQualifierId(in Fragment<Token>  s)
		{
			CursorForFragment<Token> _l = default(CursorForFragment<Token>);
			// _p holds the RootIndex seen on entry so the failure path can Reset the cursor to
			// where this rule began.
			int _p = 0;
			Token _token_LBRACKET = default(Token);
			SclIdent  _rule_Ident = default;
			SclIdent _l1m1_Ident = default(SclIdent);
			SclIdent _var_Ident = default(SclIdent);
			Token _token_RBRACKET = default(Token);
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				if (_l.c.MoveNext())
				{
					// A null token or any token other than LBRACKET is passed to MλFailed; when
					// MoveNext returns false the step fails without any MλFailed call.
					if (_l.c.Value is null || !_l.c.Value.MλMatch(Tokens._LBRACKET, this, default(RObjectType))) MλFailed(_l.c.Value); else
					{
						MλMatched(_l.c.Value);
						_token_LBRACKET = _l.c.Value;
						// This Save is paired below with Rollback if Ident fails, or with Sync
						// then Commit if it succeeds; every success branch in these rules calls
						// Sync before Commit.
						_l.c.Save();
						Fragment<Token> _l1m1 = _l.c.CreateFragment();
						_rule_Ident = Ident(_l1m1);
						if (_rule_Ident.MλIsFail()) _l.c.Rollback(); else
						{
							_l.c.Sync();
							_l.c.Commit();
							_l1m1_Ident = _rule_Ident;
							_var_Ident = _l1m1_Ident;
							if (_l.c.MoveNext())
							{
								if (_l.c.Value is null || !_l.c.Value.MλMatch(Tokens._RBRACKET, this, default(RObjectType))) MλFailed(_l.c.Value); else
								{
									MλMatched(_l.c.Value);
									_token_RBRACKET = _l.c.Value;
									goto _L_0;
								}
							}
						}
					}
				}
			}
			// Every failed step ends here; Reset(_p) returns the cursor to the entry index before
			// null is returned.
			_l.c.Reset(_p);
			goto _L_1;
			_L_0:
			_l.c.SyncParent();
			return CreateAccessQualifierId(_token_LBRACKET, _var_Ident , _token_RBRACKET);
			_L_1:
			return null;
		}
		/// <summary>
		/// Matches AT, then SimpleType, then ArgumentExprs; both sub-rules are required, so an AT
		/// followed by a type but no argument expressions returns null.
		/// </summary>
		private SclConstrAnnotation ConstrAnnotation(in Fragment<Token>  s)
		{
			CursorForFragment<Token> _l = default(CursorForFragment<Token>);
			int _p = 0;
			Token _token__AT = default(Token);
			SclSimpleType  _rule_SimpleType = default;
			SclSimpleType _l1m1_SimpleType = default(SclSimpleType);
			SclSimpleType _var_SimpleType = default(SclSimpleType);
			SclArgumentExprs  _rule_ArgumentExprs = default;
			SclArgumentExprs _l1m2_ArgumentExprs = default(SclArgumentExprs);
			SclArgumentExprs _var_ArgumentExprs = default(SclArgumentExprs);
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				if (_l.c.MoveNext())
				{
					if (_l.c.Value is null || !_l.c.Value.MλMatch(Tokens._AT, this, default(RObjectType))) MλFailed(_l.c.Value); else
					{
						MλMatched(_l.c.Value);
						_token__AT = _l.c.Value;
						_l.c.Save();
						Fragment<Token> _l1m1 = _l.c.CreateFragment();
						_rule_SimpleType = SimpleType(_l1m1);
						if (_rule_SimpleType.MλIsFail()) _l.c.Rollback(); else
						{
							_l.c.Sync();
							_l.c.Commit();
							_l1m1_SimpleType = _rule_SimpleType;
							_var_SimpleType = _l1m1_SimpleType;
							// A fresh Save and fragment are taken after SimpleType commits, so a
							// failing ArgumentExprs rolls back only its own attempt before the
							// whole rule resets.
							_l.c.Save();
							Fragment<Token> _l1m2 = _l.c.CreateFragment();
							_rule_ArgumentExprs = ArgumentExprs(_l1m2);
							if (_rule_ArgumentExprs.MλIsFail()) _l.c.Rollback(); else
							{
								_l.c.Sync();
								_l.c.Commit();
								_l1m2_ArgumentExprs = _rule_ArgumentExprs;
								_var_ArgumentExprs = _l1m2_ArgumentExprs;
								goto _L_0;
							}
						}
					}
				}
			}
			_l.c.Reset(_p);
			goto _L_1;
			_L_0:
			_l.c.SyncParent();
			return CreateConstrAnnotation(_token__AT, _var_SimpleType , _var_ArgumentExprs);
			_L_1:
			return null;
		}
		/// <summary>
		/// Entry rule taking a plain token sequence through CursorForEnum. It succeeds only when
		/// Def matches and the following MoveNext returns false, meaning no token is left; a
		/// complete definition followed by one stray token therefore returns null. Unlike the other
		/// rules it returns the Def node as it is, with no Create call.
		/// </summary>
		private SclDef ParseDef(IEnumerable<Token>  s)
		{
			CursorForEnum<Token> _l = default(CursorForEnum<Token>);
			int _p = 0;
			SclDef  _rule_Def = default;
			SclDef _l1m1_Def = default(SclDef);
			SclDef _var_Def = default(SclDef);
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				_l.c.Save();
				Fragment<Token> _l1m1 = _l.c.CreateFragment();
				_rule_Def = Def(_l1m1);
				if (_rule_Def.MλIsFail()) _l.c.Rollback(); else
				{
					_l.c.Sync();
					_l.c.Commit();
					_l1m1_Def = _rule_Def;
					_var_Def = _l1m1_Def;
					// Any token left after the definition makes this test false, so control falls
					// to the Reset below.
					if (!_l.c.MoveNext())
					{
						// SyncParent is called inside this branch because it is the only way to
						// reach _L_0.
						_l.c.SyncParent();
						goto _L_0;
					}
				}
			}
			_l.c.Reset(_p);
			goto _L_1;
			_L_0:
			return _var_Def;
			_L_1:
			return null;
		}
		/// <summary>
		/// Wraps a successful PackageObject in a CreateTopStatPackageObject node; it matches no
		/// token itself.
		/// </summary>
		private SclTopStatPackageObject TopStatPackageObject(in Fragment<Token>  s)
		{
			CursorForFragment<Token> _l = default(CursorForFragment<Token>);
			int _p = 0;
			SclPackageObject  _rule_PackageObject = default;
			SclPackageObject _l1m1_PackageObject = default(SclPackageObject);
			SclPackageObject _var_PackageObject = default(SclPackageObject);
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				_l.c.Save();
				Fragment<Token> _l1m1 = _l.c.CreateFragment();
				_rule_PackageObject = PackageObject(_l1m1);
				if (_rule_PackageObject.MλIsFail()) _l.c.Rollback(); else
				{
					_l.c.Sync();
					_l.c.Commit();
					_l1m1_PackageObject = _rule_PackageObject;
					_var_PackageObject = _l1m1_PackageObject;
					goto _L_0;
				}
			}
			_l.c.Reset(_p);
			goto _L_1;
			_L_0:
			_l.c.SyncParent();
			return CreateTopStatPackageObject(_var_PackageObject);
			_L_1:
			return null;
		}
		/// <summary>
		/// Requires the PACKAGE token directly followed by the OBJECT token, then an ObjectDef;
		/// both tokens are passed to CreatePackageObject along with the definition.
		/// </summary>
		private SclPackageObject PackageObject(in Fragment<Token>  s)
		{
			CursorForFragment<Token> _l = default(CursorForFragment<Token>);
			int _p = 0;
			Token _token__PACKAGE = default(Token);
			Token _token__OBJECT = default(Token);
			SclObjectDef  _rule_ObjectDef = default;
			SclObjectDef _l1m2_ObjectDef = default(SclObjectDef);
			SclObjectDef _var_ObjectDef = default(SclObjectDef);
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				if (_l.c.MoveNext())
				{
					if (_l.c.Value is null || !_l.c.Value.MλMatch(Tokens._PACKAGE, this, default(RObjectType))) MλFailed(_l.c.Value); else
					{
						MλMatched(_l.c.Value);
						_token__PACKAGE = _l.c.Value;
						if (_l.c.MoveNext())
						{
							if (_l.c.Value is null || !_l.c.Value.MλMatch(Tokens._OBJECT, this, default(RObjectType))) MλFailed(_l.c.Value); else
							{
								MλMatched(_l.c.Value);
								_token__OBJECT = _l.c.Value;
								_l.c.Save();
								Fragment<Token> _l1m2 = _l.c.CreateFragment();
								_rule_ObjectDef = ObjectDef(_l1m2);
								if (_rule_ObjectDef.MλIsFail()) _l.c.Rollback(); else
								{
									_l.c.Sync();
									_l.c.Commit();
									_l1m2_ObjectDef = _rule_ObjectDef;
									_var_ObjectDef = _l1m2_ObjectDef;
									goto _L_0;
								}
							}
						}
					}
				}
			}
			_l.c.Reset(_p);
			goto _L_1;
			_L_0:
			_l.c.SyncParent();
			return CreatePackageObject(_token__PACKAGE, _token__OBJECT, _var_ObjectDef);
			_L_1:
			return null;
		}
		/// <summary>
		/// Ordered choice over DefFunDef, DefPatVarDef, DefTmplDef and DefTypeDef. Each attempt
		/// calls MλAlloc again and re-reads RootIndex, and a failed attempt Resets to it before the
		/// next one is tried. The first success is returned directly, so reordering the blocks
		/// changes which alternative wins when more than one could match. Null is returned only
		/// after all four fail.
		/// </summary>
		private SclDef Def(in Fragment<Token>  s)
		{
			CursorForFragment<Token> _l = default(CursorForFragment<Token>);
			int _p = 0;
			SclDefFunDef  _rule_DefFunDef = default;
			SclDefFunDef _l1m1_DefFunDef = default(SclDefFunDef);
			SclDefFunDef _var_DefFunDef = default(SclDefFunDef);
			// _l1m1 is declared once and reused as the fragment for every alternative below.
			Fragment<Token> _l1m1;
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				_l.c.Save();
				_l1m1 = _l.c.CreateFragment();
				_rule_DefFunDef = DefFunDef(_l1m1);
				if (_rule_DefFunDef.MλIsFail()) _l.c.Rollback(); else
				{
					_l.c.Sync();
					_l.c.Commit();
					_l1m1_DefFunDef = _rule_DefFunDef;
					_var_DefFunDef = _l1m1_DefFunDef;
					goto _L_0;
				}
			}
			_l.c.Reset(_p);
			goto _L_1;
			_L_0:
			_l.c.SyncParent();
			return _var_DefFunDef;
			// Reached when DefFunDef did not match; the second alternative starts again from the
			// same input s.
			_L_1:
			SclDefPatVarDef  _rule_DefPatVarDef = default;
			SclDefPatVarDef _l1m2_DefPatVarDef = default(SclDefPatVarDef);
			SclDefPatVarDef _var_DefPatVarDef = default(SclDefPatVarDef);
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				_l.c.Save();
				_l1m1 = _l.c.CreateFragment();
				_rule_DefPatVarDef = DefPatVarDef(_l1m1);
				if (_rule_DefPatVarDef.MλIsFail()) _l.c.Rollback(); else
				{
					_l.c.Sync();
					_l.c.Commit();
					_l1m2_DefPatVarDef = _rule_DefPatVarDef;
					_var_DefPatVarDef = _l1m2_DefPatVarDef;
					goto _L_2;
				}
			}
			_l.c.Reset(_p);
			goto _L_3;
			_L_2:
			_l.c.SyncParent();
			return _var_DefPatVarDef;
			// Third alternative, tried only after both earlier ones failed and reset.
			_L_3:
			SclDefTmplDef  _rule_DefTmplDef = default;
			SclDefTmplDef _l1m3_DefTmplDef = default(SclDefTmplDef);
			SclDefTmplDef _var_DefTmplDef = default(SclDefTmplDef);
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				_l.c.Save();
				_l1m1 = _l.c.CreateFragment();
				_rule_DefTmplDef = DefTmplDef(_l1m1);
				if (_rule_DefTmplDef.MλIsFail()) _l.c.Rollback(); else
				{
					_l.c.Sync();
					_l.c.Commit();
					_l1m3_DefTmplDef = _rule_DefTmplDef;
					_var_DefTmplDef = _l1m3_DefTmplDef;
					goto _L_4;
				}
			}
			_l.c.Reset(_p);
			goto _L_5;
			_L_4:
			_l.c.SyncParent();
			return _var_DefTmplDef;
			// Last alternative; its failure leads straight to returning null.
			_L_5:
			SclDefTypeDef  _rule_DefTypeDef = default;
			SclDefTypeDef _l1m4_DefTypeDef = default(SclDefTypeDef);
			SclDefTypeDef _var_DefTypeDef = default(SclDefTypeDef);
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				_l.c.Save();
				_l1m1 = _l.c.CreateFragment();
				_rule_DefTypeDef = DefTypeDef(_l1m1);
				if (_rule_DefTypeDef.MλIsFail()) _l.c.Rollback(); else
				{
					_l.c.Sync();
					_l.c.Commit();
					_l1m4_DefTypeDef = _rule_DefTypeDef;
					_var_DefTypeDef = _l1m4_DefTypeDef;
					goto _L_6;
				}
			}
			_l.c.Reset(_p);
			goto _L_7;
			_L_6:
			_l.c.SyncParent();
			return _var_DefTypeDef;
			_L_7:
			return null;
		}
		/// <summary>
		/// Matches the DEF token followed by a FunDef; the DEF token is kept so CreateDefFunDef
		/// receives it.
		/// </summary>
		private SclDefFunDef DefFunDef(in Fragment<Token>  s)
		{
			CursorForFragment<Token> _l = default(CursorForFragment<Token>);
			int _p = 0;
			Token _token__DEF = default(Token);
			SclFunDef  _rule_FunDef = default;
			SclFunDef _l1m2_FunDef = default(SclFunDef);
			SclFunDef _var_FunDef = default(SclFunDef);
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				if (_l.c.MoveNext())
				{
					if (_l.c.Value is null || !_l.c.Value.MλMatch(Tokens._DEF, this, default(RObjectType))) MλFailed(_l.c.Value); else
					{
						MλMatched(_l.c.Value);
						_token__DEF = _l.c.Value;
						_l.c.Save();
						Fragment<Token> _l1m2 = _l.c.CreateFragment();
						_rule_FunDef = FunDef(_l1m2);
						if (_rule_FunDef.MλIsFail()) _l.c.Rollback(); else
						{
							_l.c.Sync();
							_l.c.Commit();
							_l1m2_FunDef = _rule_FunDef;
							_var_FunDef = _l1m2_FunDef;
							goto _L_0;
						}
					}
				}
			}
			_l.c.Reset(_p);
			goto _L_1;
			_L_0:
			_l.c.SyncParent();
			return CreateDefFunDef(_token__DEF, _var_FunDef);
			_L_1:
			return null;
		}
		/// <summary>
		/// Wraps a successful PatVarDef in a CreateDefPatVarDef node, adding no tokens of its own.
		/// </summary>
		private SclDefPatVarDef DefPatVarDef(in Fragment<Token>  s)
		{
			CursorForFragment<Token> _l = default(CursorForFragment<Token>);
			int _p = 0;
			SclPatVarDef  _rule_PatVarDef = default;
			SclPatVarDef _l1m1_PatVarDef = default(SclPatVarDef);
			SclPatVarDef _var_PatVarDef = default(SclPatVarDef);
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				_l.c.Save();
				Fragment<Token> _l1m1 = _l.c.CreateFragment();
				_rule_PatVarDef = PatVarDef(_l1m1);
				if (_rule_PatVarDef.MλIsFail()) _l.c.Rollback(); else
				{
					_l.c.Sync();
					_l.c.Commit();
					_l1m1_PatVarDef = _rule_PatVarDef;
					_var_PatVarDef = _l1m1_PatVarDef;
					goto _L_0;
				}
			}
			_l.c.Reset(_p);
			goto _L_1;
			_L_0:
			_l.c.SyncParent();
			return CreateDefPatVarDef(_var_PatVarDef);
			_L_1:
			return null;
		}
		/// <summary>
		/// Tries PatVarDefVal first and PatVarDefVar second, returning whichever matches first
		/// without wrapping it, or null if neither does.
		/// </summary>
		private SclPatVarDef PatVarDef(in Fragment<Token>  s)
		{
			CursorForFragment<Token> _l = default(CursorForFragment<Token>);
			int _p = 0;
			SclPatVarDefVal  _rule_PatVarDefVal = default;
			SclPatVarDefVal _l1m1_PatVarDefVal = default(SclPatVarDefVal);
			SclPatVarDefVal _var_PatVarDefVal = default(SclPatVarDefVal);
			Fragment<Token> _l1m1;
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				_l.c.Save();
				_l1m1 = _l.c.CreateFragment();
				_rule_PatVarDefVal = PatVarDefVal(_l1m1);
				if (_rule_PatVarDefVal.MλIsFail()) _l.c.Rollback(); else
				{
					_l.c.Sync();
					_l.c.Commit();
					_l1m1_PatVarDefVal = _rule_PatVarDefVal;
					_var_PatVarDefVal = _l1m1_PatVarDefVal;
					goto _L_0;
				}
			}
			_l.c.Reset(_p);
			goto _L_1;
			_L_0:
			_l.c.SyncParent();
			return _var_PatVarDefVal;
			_L_1:
			SclPatVarDefVar  _rule_PatVarDefVar = default;
			SclPatVarDefVar _l1m2_PatVarDefVar = default(SclPatVarDefVar);
			SclPatVarDefVar _var_PatVarDefVar = default(SclPatVarDefVar);
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				_l.c.Save();
				_l1m1 = _l.c.CreateFragment();
				_rule_PatVarDefVar = PatVarDefVar(_l1m1);
				if (_rule_PatVarDefVar.MλIsFail()) _l.c.Rollback(); else
				{
					_l.c.Sync();
					_l.c.Commit();
					_l1m2_PatVarDefVar = _rule_PatVarDefVar;
					_var_PatVarDefVar = _l1m2_PatVarDefVar;
					goto _L_2;
				}
			}
			_l.c.Reset(_p);
			goto _L_3;
			_L_2:
			_l.c.SyncParent();
			return _var_PatVarDefVar;
			_L_3:
			return null;
		}
		/// <summary>
		/// Matches the VAL token followed by a PatDef, and passes both to CreatePatVarDefVal.
		/// </summary>
		private SclPatVarDefVal PatVarDefVal(in Fragment<Token>  s)
		{
			CursorForFragment<Token> _l = default(CursorForFragment<Token>);
			int _p = 0;
			Token _token__VAL = default(Token);
			SclPatDef  _rule_PatDef = default;
			SclPatDef _l1m1_PatDef = default(SclPatDef);
			SclPatDef _var_PatDef = default(SclPatDef);
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				if (_l.c.MoveNext())
				{
					if (_l.c.Value is null || !_l.c.Value.MλMatch(Tokens._VAL, this, default(RObjectType))) MλFailed(_l.c.Value); else
					{
						MλMatched(_l.c.Value);
						_token__VAL = _l.c.Value;
						_l.c.Save();
						Fragment<Token> _l1m1 = _l.c.CreateFragment();
						_rule_PatDef = PatDef(_l1m1);
						if (_rule_PatDef.MλIsFail()) _l.c.Rollback(); else
						{
							_l.c.Sync();
							_l.c.Commit();
							_l1m1_PatDef = _rule_PatDef;
							_var_PatDef = _l1m1_PatDef;
							goto _L_0;
						}
					}
				}
			}
			_l.c.Reset(_p);
			goto _L_1;
			_L_0:
			_l.c.SyncParent();
			return CreatePatVarDefVal(_token__VAL, _var_PatDef);
			_L_1:
			return null;
		}
		/// <summary>
		/// Parses one or more comma-separated Pattern2 items, an optional ColonType, ASSIGN and an
		/// Expr. The optional type is handled by a retry: the first pass tries ColonType, and if
		/// that step or any step after it fails, a second pass restarts just after the patterns
		/// with no type. Example: for a, b = e the patterns are [a, b] with one comma; ColonType
		/// fails, the retry matches ASSIGN and Expr, and CreatePatDef receives the default type
		/// value.
		/// </summary>
		private SclPatDef PatDef(in Fragment<Token>  s)
		{
			CursorForFragment<Token> _l = default(CursorForFragment<Token>);
			// Bit 1 of _nop records that the type-less retry has been used, so it happens at most
			// once.
			uint _nop = 0U;
			int _p = 0;
			IList<SclPattern2> _var_pat = default;
			IList<Token> _var_commas = default;
			SclColonType _tmp_typ = default(SclColonType);
			Token _token__ASSIGN = default(Token);
			SclExpr _var_rhs = default;
			// _backupTyp1 keeps the type value from before the first pass; restoring it on retry
			// discards any ColonType parsed by the failed pass.
			SclColonType _backupTyp1 = _tmp_typ;
			if (!s.MλAlloc(ref _l)) goto _L_1;
			_p = _l.c.RootIndex;
			_l.c.Save();
			Fragment<Token> _l3 = _l.c.CreateFragment();
			// Seq needs at least 1 and at most int.MaxValue Pattern2 items separated by COMMA,
			// filling _var_pat and _var_commas; on failure control goes to _L_2, which rolls back
			// and then resets.
			if (Seq<SclPattern2, ScalaParser>(this, ref _l3, new SequenceElementParser<SclPattern2, ScalaParser>((ScalaParser p, Fragment<Token> s2) => p.Pattern2(s2)), Tokens._COMMA, ref _var_pat, ref _var_commas, false, 1, int.MaxValue).MλIsFail()) goto _L_2;
			_l.c.Sync();
			_l.c.Commit();
			// This Save marks the point after the patterns that Restore returns to for the retry,
			// or that Rollback discards once both passes have failed.
			_l.c.Save();
			// Clearing bit 1 marks the first pass as not yet retried.
			_nop &= ~1U;
			_backupTyp1 = _tmp_typ;
			_l.c.Save();
			Fragment<Token> _l1m1 = _l.c.CreateFragment();
			SclColonType _rule_ColonType = ColonType(_l1m1);
			// A missing type is not an error by itself: after Rollback, control goes to _L2_1,
			// which starts the pass without a type.
			if (_rule_ColonType.MλIsFail())
			{
				_l.c.Rollback();
				goto _L2_1;
			}
			_l.c.Sync();
			_l.c.Commit();
			_tmp_typ = _rule_ColonType;
			// Both passes resume here: ASSIGN must come next, followed by an Expr.
			_L2_0:
			if (_l.c.MoveNext())
			{
				if (_l.c.Value is null || !_l.c.Value.MλMatch(Tokens._ASSIGN, this, default(RObjectType))) MλFailed(_l.c.Value); else
				{
					MλMatched(_l.c.Value);
					_token__ASSIGN = _l.c.Value;
					_l.c.Save();
					Fragment<Token> _l1m2 = _l.c.CreateFragment();
					SclExpr _rule_Expr = Expr(_l1m2);
					if (_rule_Expr.MλIsFail()) _l.c.Rollback(); else
					{
						_l.c.Sync();
						_l.c.Commit();
						_var_rhs = _rule_Expr;
						goto _L_0;
					}
				}
			}
			// Reached when ColonType, ASSIGN or Expr fails. The first time, bit 1 is set, the
			// cursor is restored to the Save after the patterns and the type is reset; the second
			// time control falls through to Rollback and Reset. Example: a: Int with no ASSIGN
			// fails at ASSIGN on the first pass and at the colon on the retry, so null is
			// returned.
			_L2_1:
			if ((_nop & 1U) == 0U)
			{
				_nop |= 1U;
				_l.c.Restore();
				_tmp_typ = _backupTyp1;
				goto _L2_0;
			}
			_l.c.Rollback();
			_L_3:
			_l.c.Reset(_p);
			goto _L_1;
			// A failed pattern list must Rollback the Save taken before Seq before it joins the
			// shared Reset at _L_3.
			_L_2:
			_l.c.Rollback();
			goto _L_3;
			// On success _tmp_typ holds either the ColonType from the first pass or the backup
			// value restored for the retry.
			_L_0:
			_l.c.SyncParent();
			return CreatePatDef(_var_pat, _var_commas, _tmp_typ, _token__ASSIGN, _var_rhs);
			_L_1:
			return null;
		}
		/// <summary>
		/// Matches the VAR token followed by a VarDef, and passes both to CreatePatVarDefVar.
		/// </summary>
		private SclPatVarDefVar PatVarDefVar(in Fragment<Token>  s)
		{
			CursorForFragment<Token> _l = default(CursorForFragment<Token>);
			int _p = 0;
			Token _token__VAR = default(Token);
			SclVarDef  _rule_VarDef = default;
			SclVarDef _l1m2_VarDef = default(SclVarDef);
			SclVarDef _var_VarDef = default(SclVarDef);
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				if (_l.c.MoveNext())
				{
					if (_l.c.Value is null || !_l.c.Value.MλMatch(Tokens._VAR, this, default(RObjectType))) MλFailed(_l.c.Value); else
					{
						MλMatched(_l.c.Value);
						_token__VAR = _l.c.Value;
						_l.c.Save();
						Fragment<Token> _l1m2 = _l.c.CreateFragment();
						_rule_VarDef = VarDef(_l1m2);
						if (_rule_VarDef.MλIsFail()) _l.c.Rollback(); else
						{
							_l.c.Sync();
							_l.c.Commit();
							_l1m2_VarDef = _rule_VarDef;
							_var_VarDef = _l1m2_VarDef;
							goto _L_0;
						}
					}
				}
			}
			_l.c.Reset(_p);
			goto _L_1;
			_L_0:
			_l.c.SyncParent();
			return CreatePatVarDefVar(_token__VAR, _var_VarDef);
			_L_1:
			return null;
		}
		/// <summary>
		/// Tries VarDefPatDef before VarDefIdsType and returns the first that matches, unwrapped;
		/// null is returned when both fail, each after its own Reset.
		/// </summary>
		private SclVarDef VarDef(in Fragment<Token>  s)
		{
			CursorForFragment<Token> _l = default(CursorForFragment<Token>);
			int _p = 0;
			SclVarDefPatDef  _rule_VarDefPatDef = default;
			SclVarDefPatDef _l1m1_VarDefPatDef = default(SclVarDefPatDef);
			SclVarDefPatDef _var_VarDefPatDef = default(SclVarDefPatDef);
			Fragment<Token> _l1m1;
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				_l.c.Save();
				_l1m1 = _l.c.CreateFragment();
				_rule_VarDefPatDef = VarDefPatDef(_l1m1);
				if (_rule_VarDefPatDef.MλIsFail()) _l.c.Rollback(); else
				{
					_l.c.Sync();
					_l.c.Commit();
					_l1m1_VarDefPatDef = _rule_VarDefPatDef;
					_var_VarDefPatDef = _l1m1_VarDefPatDef;
					goto _L_0;
				}
			}
			_l.c.Reset(_p);
			goto _L_1;
			_L_0:
			_l.c.SyncParent();
			return _var_VarDefPatDef;
			_L_1:
			SclVarDefIdsType  _rule_VarDefIdsType = default;
			SclVarDefIdsType _l1m2_VarDefIdsType = default(SclVarDefIdsType);
			SclVarDefIdsType _var_VarDefIdsType = default(SclVarDefIdsType);
			if (s.MλAlloc(ref _l))
			{
				_p = _l.c.RootIndex;
				_l.c.Save();
				_l1m1 = _l.c.CreateFragment();
				_rule_VarDefIdsType = VarDefIdsType(_l1m1);
				if (_rule_VarDefIdsType.MλIsFail()) _l.c.Rollback(); else
				{
					_l.c.Sync();
					_l.c.Commit();
					_l1m2_VarDefIdsType = _rule_VarDefIdsType;
					_var_VarDefIdsType = _l1m2_VarDefIdsType;
					goto _L_2;
				}
			}
			_l.c.Reset(_p);
			goto _L_3;
			_L_2:
			_l.c.SyncParent();
			return _var_VarDefIdsType;
			_L_3:
			return null;
		}

	}
}
