/*
 * Assigns each name a fixed integer code from 0 to 126, twice over: once as an internal
 * compile-time constant and once as a public static readonly field holding the same value. The
 * codes are contiguous and fall into three runs, 0–99, 100–111 and 112–126, each closed by an
 * internal marker equal to its last code. The internal constants can appear where C# demands a
 * constant, such as switch case labels. The public fields are read at run time, so callers in
 * other assemblies see this build's values rather than copies taken at their own compile time.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Zenletia.JavaScript.AST
{
	/// <summary>
	/// ExcludeFromCodeCoverage keeps this class out of coverage reports; its body is nothing but
	/// field declarations with initializers.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class JSConstants
	{
		/// <summary>
		/// Codes start at zero and rise by one per line with no gaps or repeats. Inserting a name
		/// anywhere but at the end of a run means renumbering every later constant, moving the
		/// markers below and keeping the public mirrors in step.
		/// </summary>
		internal const int _ArgList = 0;
		internal const int _ArrayLiteral = 1;
		internal const int _ArrowFunction = 2;
		internal const int _Assign = 3;
		internal const int _CommaExpr = 4;
		/// <summary>
		/// _Mult through _Or take the unbroken run 5 to 27, so this whole operator-named group can
		/// be picked out with one range test, 5 &lt;= code &amp;&amp; code &lt;= 27; placing
		/// another name inside the run would widen what that test accepts.
		/// </summary>
		internal const int _Mult = 5;
		internal const int _Div = 6;
		internal const int _Mod = 7;
		internal const int _Plus = 8;
		internal const int _Minus = 9;
		internal const int _LeftShift = 10;
		internal const int _RightShift = 11;
		internal const int _UnsignedRightShift = 12;
		internal const int _Gt = 13;
		internal const int _GtEq = 14;
		internal const int _Lt = 15;
		internal const int _LtEq = 16;
		internal const int _Eql = 17;
		internal const int _NotEql = 18;
		internal const int _ExactEql = 19;
		internal const int _NotExactEql = 20;
		internal const int _InstanceOf = 21;
		internal const int _In = 22;
		internal const int _BitOr = 23;
		internal const int _BitAnd = 24;
		internal const int _BitXor = 25;
		internal const int _And = 26;
		internal const int _Or = 27;
		internal const int _Block = 28;
		internal const int _Break = 29;
		internal const int _Call = 30;
		internal const int _Class = 31;
		internal const int _ClassBody = 32;
		internal const int _ClassExpr = 33;
		internal const int _ClassGetterOrSetter = 34;
		/// <summary>
		/// _For through _ForVar take 46 to 51, with _ForVar last even though its name sorts before
		/// _ForVarIn, so order by name and order by code differ here.
		/// </summary>
		internal const int _Cond = 35;
		internal const int _Continue = 36;
		internal const int _DebuggerStat = 37;
		internal const int _DeleteExpr = 38;
		internal const int _Do = 39;
		internal const int _EmptyStat = 40;
		internal const int _ExprElementAccess = 41;
		internal const int _ExpressionStat = 42;
		internal const int _ExprMemberAccess = 43;
		internal const int _Extends = 44;
		internal const int _Field = 45;
		internal const int _For = 46;
		internal const int _ForIn = 47;
		internal const int _ForVarIn = 48;
		internal const int _ForOf = 49;
		internal const int _ForVarOf = 50;
		internal const int _ForVar = 51;
		internal const int _Function = 52;
		internal const int _FunctionExpr = 53;
		internal const int _GetterPropertyAssignment = 54;
		internal const int _If = 55;
		internal const int _Else = 56;
		internal const int _LabeledStat = 57;
		internal const int _Method = 58;
		internal const int _NameValuePropertyAssignment = 59;
		internal const int _Nested = 60;
		internal const int _NewObject = 61;
		internal const int _ObjectLiteral = 62;
		internal const int _Param = 63;
		internal const int _ParamList = 64;
		internal const int _Program = 65;
		internal const int _Return = 66;
		internal const int _SetterPropertyAssignment = 67;
		internal const int _SimpleLiteralExpr = 68;
		internal const int _SingleAccess = 69;
		internal const int _Super = 70;
		internal const int _Switch = 71;
		internal const int _SwitchSection = 72;
		internal const int _Case = 73;
		internal const int _DefaultCase = 74;
		internal const int _TemplateLiteral = 75;
		internal const int _InterpolatedText = 76;
		internal const int _InterpolatedExpression = 77;
		internal const int _This = 78;
		internal const int _Throw = 79;
		internal const int _Try = 80;
		internal const int _Catch = 81;
		internal const int _Finally = 82;
		internal const int _TypeOf = 83;
		/// <summary>
		/// _Inc, _Dec, _PreDec and _PreInc are 84 to 87. The prefix pair lists decrement before
		/// increment, the reverse of the postfix pair, so anything that tests by number rather than
		/// by name must keep to these exact values.
		/// </summary>
		internal const int _Inc = 84;
		internal const int _Dec = 85;
		internal const int _PreDec = 86;
		internal const int _PreInc = 87;
		internal const int _Negate = 88;
		internal const int _Positive = 89;
		internal const int _Not = 90;
		internal const int _BitNot = 91;
		internal const int _Spread = 92;
		internal const int _VarDeclarator = 93;
		internal const int _VarInit = 94;
		internal const int _VarStat = 95;
		internal const int _VoidExpr = 96;
		internal const int _While = 97;
		internal const int _With = 98;
		internal const int _YieldStat = 99;
		/// <summary>
		/// LastCompoundValue equals the last code of the first run, 99, so code &lt;=
		/// LastCompoundValue tests membership in 0–99. It shares its value with _YieldStat, lacks
		/// the leading underscore the other two markers have, and has no public mirror. Appending a
		/// name to this run means raising it and shifting everything from 100 upward.
		/// </summary>
		internal const int LastCompoundValue = 99;
		/// <summary>
		/// The second run starts right after the first marker, at 100, and holds twelve codes
		/// through 111.
		/// </summary>
		internal const int _AccessorKind = 100;
		internal const int _AsgOperator = 101;
		internal const int _Comma = 102;
		internal const int _Ident = 103;
		internal const int _Keyword = 104;
		internal const int _Operator = 105;
		internal const int _PropertyName = 106;
		internal const int _Punctuator = 107;
		internal const int _SimpleLiteral = 108;
		internal const int _BtickLiteral = 109;
		internal const int _TemplateText = 110;
		internal const int _VarDeclarationKeyword = 111;
		/// <summary>
		/// _LastLeafValue closes the second run at 111, so a code lies in that run when
		/// LastCompoundValue &lt; code &amp;&amp; code &lt;= _LastLeafValue. For example, _Ident
		/// (103) passes both tests, while _Atom (113) fails the second.
		/// </summary>
		internal const int _LastLeafValue = 111;
		/// <summary>
		/// The third run, 112 to 126, holds fifteen codes. Similar names here do not share codes
		/// with earlier entries: _ArgumentList is 112 while _ArgList is 0, so the two never compare
		/// equal.
		/// </summary>
		internal const int _ArgumentList = 112;
		internal const int _Atom = 113;
		internal const int _BinaryOperation1 = 114;
		internal const int _BinaryOperation = 115;
		internal const int _ClassMember = 116;
		internal const int _Compound = 117;
		internal const int _Expr = 118;
		internal const int _BaseFor = 119;
		internal const int _PropertyAssignment = 120;
		internal const int _Stat = 121;
		internal const int _SwitchLabel = 122;
		internal const int _InterpolatedContent = 123;
		internal const int _UnaryExpr = 124;
		internal const int _OperatorUnaryExpr = 125;
		internal const int _VarDecl = 126;
		/// <summary>
		/// _LastValue equals the highest code, 126, so there are 127 codes in all and an array
		/// indexed by code needs _LastValue + 1 = 127 slots. Any name added after _VarDecl must
		/// raise it.
		/// </summary>
		internal const int _LastValue = 126;
		/// <summary>
		/// Each public field copies the internal constant of the same name, without its underscore.
		/// Being static readonly rather than const, the value is fetched from this class at run
		/// time instead of being compiled into callers. The initializers read only compile-time
		/// constants, so their textual order does not matter. An initializer that read another
		/// static readonly field declared further down would see 0 instead.
		/// </summary>
		public static readonly int ArgList = JSConstants._ArgList;
		public static readonly int ArrayLiteral = JSConstants._ArrayLiteral;
		public static readonly int ArrowFunction = JSConstants._ArrowFunction;
		public static readonly int Assign = JSConstants._Assign;
		public static readonly int CommaExpr = JSConstants._CommaExpr;
		public static readonly int Mult = JSConstants._Mult;
		public static readonly int Div = JSConstants._Div;
		public static readonly int Mod = JSConstants._Mod;
		public static readonly int Plus = JSConstants._Plus;
		public static readonly int Minus = JSConstants._Minus;
		public static readonly int LeftShift = JSConstants._LeftShift;
		public static readonly int RightShift = JSConstants._RightShift;
		public static readonly int UnsignedRightShift = JSConstants._UnsignedRightShift;
		public static readonly int Gt = JSConstants._Gt;
		public static readonly int GtEq = JSConstants._GtEq;
		public static readonly int Lt = JSConstants._Lt;
		public static readonly int LtEq = JSConstants._LtEq;
		public static readonly int Eql = JSConstants._Eql;
		public static readonly int NotEql = JSConstants._NotEql;
		public static readonly int ExactEql = JSConstants._ExactEql;
		public static readonly int NotExactEql = JSConstants._NotExactEql;
		public static readonly int InstanceOf = JSConstants._InstanceOf;
		public static readonly int In = JSConstants._In;
		public static readonly int BitOr = JSConstants._BitOr;
		public static readonly int BitAnd = JSConstants._BitAnd;
		public static readonly int BitXor = JSConstants._BitXor;
		public static readonly int And = JSConstants._And;
		public static readonly int Or = JSConstants._Or;
		public static readonly int Block = JSConstants._Block;
		public static readonly int Break = JSConstants._Break;
		public static readonly int Call = JSConstants._Call;
		public static readonly int Class = JSConstants._Class;
		public static readonly int ClassBody = JSConstants._ClassBody;
		public static readonly int ClassExpr = JSConstants._ClassExpr;
		public static readonly int ClassGetterOrSetter = JSConstants._ClassGetterOrSetter;
		public static readonly int Cond = JSConstants._Cond;
		public static readonly int Continue = JSConstants._Continue;
		public static readonly int DebuggerStat = JSConstants._DebuggerStat;
		public static readonly int DeleteExpr = JSConstants._DeleteExpr;
		public static readonly int Do = JSConstants._Do;
		public static readonly int EmptyStat = JSConstants._EmptyStat;
		public static readonly int ExprElementAccess = JSConstants._ExprElementAccess;
		public static readonly int ExpressionStat = JSConstants._ExpressionStat;
		public static readonly int ExprMemberAccess = JSConstants._ExprMemberAccess;
		public static readonly int Extends = JSConstants._Extends;
		public static readonly int Field = JSConstants._Field;
		public static readonly int For = JSConstants._For;
		public static readonly int ForIn = JSConstants._ForIn;
		public static readonly int ForVarIn = JSConstants._ForVarIn;
		public static readonly int ForOf = JSConstants._ForOf;
		public static readonly int ForVarOf = JSConstants._ForVarOf;
		public static readonly int ForVar = JSConstants._ForVar;
		public static readonly int Function = JSConstants._Function;
		public static readonly int FunctionExpr = JSConstants._FunctionExpr;
		public static readonly int GetterPropertyAssignment = JSConstants._GetterPropertyAssignment;
		public static readonly int If = JSConstants._If;
		public static readonly int Else = JSConstants._Else;
		public static readonly int LabeledStat = JSConstants._LabeledStat;
		public static readonly int Method = JSConstants._Method;
		public static readonly int NameValuePropertyAssignment = JSConstants._NameValuePropertyAssignment;
		public static readonly int Nested = JSConstants._Nested;
		public static readonly int NewObject = JSConstants._NewObject;
		public static readonly int ObjectLiteral = JSConstants._ObjectLiteral;
		public static readonly int Param = JSConstants._Param;
		public static readonly int ParamList = JSConstants._ParamList;
		public static readonly int Program = JSConstants._Program;
		public static readonly int Return = JSConstants._Return;
		public static readonly int SetterPropertyAssignment = JSConstants._SetterPropertyAssignment;
		public static readonly int SimpleLiteralExpr = JSConstants._SimpleLiteralExpr;
		public static readonly int SingleAccess = JSConstants._SingleAccess;
		public static readonly int Super = JSConstants._Super;
		public static readonly int Switch = JSConstants._Switch;
		public static readonly int SwitchSection = JSConstants._SwitchSection;
		public static readonly int Case = JSConstants._Case;
		public static readonly int DefaultCase = JSConstants._DefaultCase;
		public static readonly int TemplateLiteral = JSConstants._TemplateLiteral;
		public static readonly int InterpolatedText = JSConstants._InterpolatedText;
		public static readonly int InterpolatedExpression = JSConstants._InterpolatedExpression;
		public static readonly int This = JSConstants._This;
		public static readonly int Throw = JSConstants._Throw;
		public static readonly int Try = JSConstants._Try;
		public static readonly int Catch = JSConstants._Catch;
		public static readonly int Finally = JSConstants._Finally;
		public static readonly int TypeOf = JSConstants._TypeOf;
		public static readonly int Inc = JSConstants._Inc;
		public static readonly int Dec = JSConstants._Dec;
		public static readonly int PreDec = JSConstants._PreDec;
		public static readonly int PreInc = JSConstants._PreInc;
		public static readonly int Negate = JSConstants._Negate;
		public static readonly int Positive = JSConstants._Positive;
		public static readonly int Not = JSConstants._Not;
		public static readonly int BitNot = JSConstants._BitNot;
		public static readonly int Spread = JSConstants._Spread;
		public static readonly int VarDeclarator = JSConstants._VarDeclarator;
		public static readonly int VarInit = JSConstants._VarInit;
		public static readonly int VarStat = JSConstants._VarStat;
		public static readonly int VoidExpr = JSConstants._VoidExpr;
		public static readonly int While = JSConstants._While;
		public static readonly int With = JSConstants._With;
		public static readonly int YieldStat = JSConstants._YieldStat;
		/// <summary>
		/// Public mirrors for the second run, 100 to 111, begin here. None of the three markers
		/// gets a public field, so outside this assembly the run bounds have to come from
		/// neighbouring mirrors such as YieldStat (99) and AccessorKind (100).
		/// </summary>
		public static readonly int AccessorKind = JSConstants._AccessorKind;
		public static readonly int AsgOperator = JSConstants._AsgOperator;
		public static readonly int Comma = JSConstants._Comma;
		public static readonly int Ident = JSConstants._Ident;
		public static readonly int Keyword = JSConstants._Keyword;
		public static readonly int Operator = JSConstants._Operator;
		public static readonly int PropertyName = JSConstants._PropertyName;
		public static readonly int Punctuator = JSConstants._Punctuator;
		public static readonly int SimpleLiteral = JSConstants._SimpleLiteral;
		public static readonly int BtickLiteral = JSConstants._BtickLiteral;
		public static readonly int TemplateText = JSConstants._TemplateText;
		public static readonly int VarDeclarationKeyword = JSConstants._VarDeclarationKeyword;
		/// <summary>
		/// Mirrors for the third run, 112 to 126, finish the list at VarDecl, which equals
		/// _LastValue.
		/// </summary>
		public static readonly int ArgumentList = JSConstants._ArgumentList;
		public static readonly int Atom = JSConstants._Atom;
		public static readonly int BinaryOperation1 = JSConstants._BinaryOperation1;
		public static readonly int BinaryOperation = JSConstants._BinaryOperation;
		public static readonly int ClassMember = JSConstants._ClassMember;
		public static readonly int Compound = JSConstants._Compound;
		public static readonly int Expr = JSConstants._Expr;
		public static readonly int BaseFor = JSConstants._BaseFor;
		public static readonly int PropertyAssignment = JSConstants._PropertyAssignment;
		public static readonly int Stat = JSConstants._Stat;
		public static readonly int SwitchLabel = JSConstants._SwitchLabel;
		public static readonly int InterpolatedContent = JSConstants._InterpolatedContent;
		public static readonly int UnaryExpr = JSConstants._UnaryExpr;
		public static readonly int OperatorUnaryExpr = JSConstants._OperatorUnaryExpr;
		public static readonly int VarDecl = JSConstants._VarDecl;
	}
}
