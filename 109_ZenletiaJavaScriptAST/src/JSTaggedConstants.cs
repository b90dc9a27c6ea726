/*
 * Builds a second table of the same 127 names as JSConstants, each value formed by OR-ing a shared
 * mask into the matching public JSConstants code. With the mask at 0, every value here equals its
 * JSConstants counterpart: Assign is 0 | 3 = 3 and VarDecl is 0 | 126 = 126. The fields are static
 * readonly, so they are computed when the class is first initialized, after the runtime has
 * initialized JSConstants, whose public fields they read. The three run markers of JSConstants
 * have no counterpart here.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Zenletia.JavaScript.AST
{
	/// <summary>
	/// Coverage tooling skips this class as well; it contains only field initializers.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class JSTaggedConstants
	{
		/// <summary>
		/// ExtentMask is a private const, so it is folded into each initializer below at compile
		/// time and is invisible outside this class. Every JSConstants code fits in the low seven
		/// bits, since the largest is 126 (binary 1111110). A mask that set any of those bits would
		/// merge distinct codes: a mask of 1 would give Div 6 | 1 = 7 and Mod 7 | 1 = 7. A mask
		/// using only bits from 128 upward would leave each code recoverable as value &amp; 127.
		/// </summary>
		private const int ExtentMask = 0;
		/// <summary>
		/// Each initializer reads the public static readonly field of JSConstants, not its internal
		/// const, so the value is obtained at run time. Reading that field first completes
		/// JSConstants' type initialization, so it already holds its code rather than 0.
		/// </summary>
		public static readonly int ArgList = JSTaggedConstants.ExtentMask | JSConstants.ArgList;
		public static readonly int ArrayLiteral = JSTaggedConstants.ExtentMask | JSConstants.ArrayLiteral;
		public static readonly int ArrowFunction = JSTaggedConstants.ExtentMask | JSConstants.ArrowFunction;
		public static readonly int Assign = JSTaggedConstants.ExtentMask | JSConstants.Assign;
		public static readonly int CommaExpr = JSTaggedConstants.ExtentMask | JSConstants.CommaExpr;
		/// <summary>
		/// Mult through Or still occupy 5 to 27 here, because OR with 0 changes no bits.
		/// </summary>
		public static readonly int Mult = JSTaggedConstants.ExtentMask | JSConstants.Mult;
		public static readonly int Div = JSTaggedConstants.ExtentMask | JSConstants.Div;
		public static readonly int Mod = JSTaggedConstants.ExtentMask | JSConstants.Mod;
		public static readonly int Plus = JSTaggedConstants.ExtentMask | JSConstants.Plus;
		public static readonly int Minus = JSTaggedConstants.ExtentMask | JSConstants.Minus;
		public static readonly int LeftShift = JSTaggedConstants.ExtentMask | JSConstants.LeftShift;
		public static readonly int RightShift = JSTaggedConstants.ExtentMask | JSConstants.RightShift;
		public static readonly int UnsignedRightShift = JSTaggedConstants.ExtentMask | JSConstants.UnsignedRightShift;
		public static readonly int Gt = JSTaggedConstants.ExtentMask | JSConstants.Gt;
		public static readonly int GtEq = JSTaggedConstants.ExtentMask | JSConstants.GtEq;
		public static readonly int Lt = JSTaggedConstants.ExtentMask | JSConstants.Lt;
		public static readonly int LtEq = JSTaggedConstants.ExtentMask | JSConstants.LtEq;
		public static readonly int Eql = JSTaggedConstants.ExtentMask | JSConstants.Eql;
		public static readonly int NotEql = JSTaggedConstants.ExtentMask | JSConstants.NotEql;
		public static readonly int ExactEql = JSTaggedConstants.ExtentMask | JSConstants.ExactEql;
		public static readonly int NotExactEql = JSTaggedConstants.ExtentMask | JSConstants.NotExactEql;
		public static readonly int InstanceOf = JSTaggedConstants.ExtentMask | JSConstants.InstanceOf;
		public static readonly int In = JSTaggedConstants.ExtentMask | JSConstants.In;
		public static readonly int BitOr = JSTaggedConstants.ExtentMask | JSConstants.BitOr;
		public static readonly int BitAnd = JSTaggedConstants.ExtentMask | JSConstants.BitAnd;
		public static readonly int BitXor = JSTaggedConstants.ExtentMask | JSConstants.BitXor;
		public static readonly int And = JSTaggedConstants.ExtentMask | JSConstants.And;
		public static readonly int Or = JSTaggedConstants.ExtentMask | JSConstants.Or;
		public static readonly int Block = JSTaggedConstants.ExtentMask | JSConstants.Block;
		public static readonly int Break = JSTaggedConstants.ExtentMask | JSConstants.Break;
		/// <summary>
		/// Every line repeats one pattern, mask OR the same-named code. A line whose right-hand
		/// field named a different entry, such as Call built from JSConstants.Cond, would still
		/// compile, so each right-hand name must match its left-hand one.
		/// </summary>
		public static readonly int Call = JSTaggedConstants.ExtentMask | JSConstants.Call;
		public static readonly int Class = JSTaggedConstants.ExtentMask | JSConstants.Class;
		public static readonly int ClassBody = JSTaggedConstants.ExtentMask | JSConstants.ClassBody;
		public static readonly int ClassExpr = JSTaggedConstants.ExtentMask | JSConstants.ClassExpr;
		public static readonly int ClassGetterOrSetter = JSTaggedConstants.ExtentMask | JSConstants.ClassGetterOrSetter;
		public static readonly int Cond = JSTaggedConstants.ExtentMask | JSConstants.Cond;
		public static readonly int Continue = JSTaggedConstants.ExtentMask | JSConstants.Continue;
		public static readonly int DebuggerStat = JSTaggedConstants.ExtentMask | JSConstants.DebuggerStat;
		public static readonly int DeleteExpr = JSTaggedConstants.ExtentMask | JSConstants.DeleteExpr;
		public static readonly int Do = JSTaggedConstants.ExtentMask | JSConstants.Do;
		public static readonly int EmptyStat = JSTaggedConstants.ExtentMask | JSConstants.EmptyStat;
		public static readonly int ExprElementAccess = JSTaggedConstants.ExtentMask | JSConstants.ExprElementAccess;
		public static readonly int ExpressionStat = JSTaggedConstants.ExtentMask | JSConstants.ExpressionStat;
		public static readonly int ExprMemberAccess = JSTaggedConstants.ExtentMask | JSConstants.ExprMemberAccess;
		public static readonly int Extends = JSTaggedConstants.ExtentMask | JSConstants.Extends;
		public static readonly int Field = JSTaggedConstants.ExtentMask | JSConstants.Field;
		public static readonly int For = JSTaggedConstants.ExtentMask | JSConstants.For;
		public static readonly int ForIn = JSTaggedConstants.ExtentMask | JSConstants.ForIn;
		public static readonly int ForVarIn = JSTaggedConstants.ExtentMask | JSConstants.ForVarIn;
		public static readonly int ForOf = JSTaggedConstants.ExtentMask | JSConstants.ForOf;
		public static readonly int ForVarOf = JSTaggedConstants.ExtentMask | JSConstants.ForVarOf;
		public static readonly int ForVar = JSTaggedConstants.ExtentMask | JSConstants.ForVar;
		public static readonly int Function = JSTaggedConstants.ExtentMask | JSConstants.Function;
		public static readonly int FunctionExpr = JSTaggedConstants.ExtentMask | JSConstants.FunctionExpr;
		public static readonly int GetterPropertyAssignment = JSTaggedConstants.ExtentMask | JSConstants.GetterPropertyAssignment;
		public static readonly int If = JSTaggedConstants.ExtentMask | JSConstants.If;
		public static readonly int Else = JSTaggedConstants.ExtentMask | JSConstants.Else;
		public static readonly int LabeledStat = JSTaggedConstants.ExtentMask | JSConstants.LabeledStat;
		public static readonly int Method = JSTaggedConstants.ExtentMask | JSConstants.Method;
		public static readonly int NameValuePropertyAssignment = JSTaggedConstants.ExtentMask | JSConstants.NameValuePropertyAssignment;
		public static readonly int Nested = JSTaggedConstants.ExtentMask | JSConstants.Nested;
		public static readonly int NewObject = JSTaggedConstants.ExtentMask | JSConstants.NewObject;
		public static readonly int ObjectLiteral = JSTaggedConstants.ExtentMask | JSConstants.ObjectLiteral;
		public static readonly int Param = JSTaggedConstants.ExtentMask | JSConstants.Param;
		public static readonly int ParamList = JSTaggedConstants.ExtentMask | JSConstants.ParamList;
		/// <summary>
		/// Program is 0 | 65 = 65, the same as JSConstants.Program, so a code taken from either
		/// table compares equal to the other. Mixing the two tables in one comparison works only
		/// while that equality holds.
		/// </summary>
		public static readonly int Program = JSTaggedConstants.ExtentMask | JSConstants.Program;
		public static readonly int Return = JSTaggedConstants.ExtentMask | JSConstants.Return;
		public static readonly int SetterPropertyAssignment = JSTaggedConstants.ExtentMask | JSConstants.SetterPropertyAssignment;
		public static readonly int SimpleLiteralExpr = JSTaggedConstants.ExtentMask | JSConstants.SimpleLiteralExpr;
		public static readonly int SingleAccess = JSTaggedConstants.ExtentMask | JSConstants.SingleAccess;
		public static readonly int Super = JSTaggedConstants.ExtentMask | JSConstants.Super;
		public static readonly int Switch = JSTaggedConstants.ExtentMask | JSConstants.Switch;
		public static readonly int SwitchSection = JSTaggedConstants.ExtentMask | JSConstants.SwitchSection;
		public static readonly int Case = JSTaggedConstants.ExtentMask | JSConstants.Case;
		public static readonly int DefaultCase = JSTaggedConstants.ExtentMask | JSConstants.DefaultCase;
		public static readonly int TemplateLiteral = JSTaggedConstants.ExtentMask | JSConstants.TemplateLiteral;
		public static readonly int InterpolatedText = JSTaggedConstants.ExtentMask | JSConstants.InterpolatedText;
		public static readonly int InterpolatedExpression = JSTaggedConstants.ExtentMask | JSConstants.InterpolatedExpression;
		public static readonly int This = JSTaggedConstants.ExtentMask | JSConstants.This;
		public static readonly int Throw = JSTaggedConstants.ExtentMask | JSConstants.Throw;
		public static readonly int Try = JSTaggedConstants.ExtentMask | JSConstants.Try;
		public static readonly int Catch = JSTaggedConstants.ExtentMask | JSConstants.Catch;
		public static readonly int Finally = JSTaggedConstants.ExtentMask | JSConstants.Finally;
		public static readonly int TypeOf = JSTaggedConstants.ExtentMask | JSConstants.TypeOf;
		/// <summary>
		/// Inc, Dec, PreDec and PreInc keep their JSConstants values 84 to 87 unchanged, order
		/// included.
		/// </summary>
		public static readonly int Inc = JSTaggedConstants.ExtentMask | JSConstants.Inc;
		public static readonly int Dec = JSTaggedConstants.ExtentMask | JSConstants.Dec;
		public static readonly int PreDec = JSTaggedConstants.ExtentMask | JSConstants.PreDec;
		public static readonly int PreInc = JSTaggedConstants.ExtentMask | JSConstants.PreInc;
		public static readonly int Negate = JSTaggedConstants.ExtentMask | JSConstants.Negate;
		public static readonly int Positive = JSTaggedConstants.ExtentMask | JSConstants.Positive;
		public static readonly int Not = JSTaggedConstants.ExtentMask | JSConstants.Not;
		public static readonly int BitNot = JSTaggedConstants.ExtentMask | JSConstants.BitNot;
		public static readonly int Spread = JSTaggedConstants.ExtentMask | JSConstants.Spread;
		public static readonly int VarDeclarator = JSTaggedConstants.ExtentMask | JSConstants.VarDeclarator;
		public static readonly int VarInit = JSTaggedConstants.ExtentMask | JSConstants.VarInit;
		public static readonly int VarStat = JSTaggedConstants.ExtentMask | JSConstants.VarStat;
		public static readonly int VoidExpr = JSTaggedConstants.ExtentMask | JSConstants.VoidExpr;
		public static readonly int While = JSTaggedConstants.ExtentMask | JSConstants.While;
		public static readonly int With = JSTaggedConstants.ExtentMask | JSConstants.With;
		/// <summary>
		/// YieldStat (99) is the top of the first run. JSConstants.LastCompoundValue has the same
		/// value but is internal, so outside the assembly this field serves as the usable bound.
		/// </summary>
		public static readonly int YieldStat = JSTaggedConstants.ExtentMask | JSConstants.YieldStat;
		/// <summary>
		/// AccessorKind opens the codes from 100 to 111. With no marker fields in this class, a
		/// range test on tagged values has to use JSConstants' markers, which hold untagged values
		/// and match only because the mask is 0.
		/// </summary>
		public static readonly int AccessorKind = JSTaggedConstants.ExtentMask | JSConstants.AccessorKind;
		public static readonly int AsgOperator = JSTaggedConstants.ExtentMask | JSConstants.AsgOperator;
		public static readonly int Comma = JSTaggedConstants.ExtentMask | JSConstants.Comma;
		public static readonly int Ident = JSTaggedConstants.ExtentMask | JSConstants.Ident;
		public static readonly int Keyword = JSTaggedConstants.ExtentMask | JSConstants.Keyword;
		public static readonly int Operator = JSTaggedConstants.ExtentMask | JSConstants.Operator;
		public static readonly int PropertyName = JSTaggedConstants.ExtentMask | JSConstants.PropertyName;
		public static readonly int Punctuator = JSTaggedConstants.ExtentMask | JSConstants.Punctuator;
		public static readonly int SimpleLiteral = JSTaggedConstants.ExtentMask | JSConstants.SimpleLiteral;
		public static readonly int BtickLiteral = JSTaggedConstants.ExtentMask | JSConstants.BtickLiteral;
		public static readonly int TemplateText = JSTaggedConstants.ExtentMask | JSConstants.TemplateText;
		public static readonly int VarDeclarationKeyword = JSTaggedConstants.ExtentMask | JSConstants.VarDeclarationKeyword;
		/// <summary>
		/// ArgumentList starts the codes from 112 to 126, the last run copied from JSConstants.
		/// </summary>
		public static readonly int ArgumentList = JSTaggedConstants.ExtentMask | JSConstants.ArgumentList;
		public static readonly int Atom = JSTaggedConstants.ExtentMask | JSConstants.Atom;
		public static readonly int BinaryOperation1 = JSTaggedConstants.ExtentMask | JSConstants.BinaryOperation1;
		public static readonly int BinaryOperation = JSTaggedConstants.ExtentMask | JSConstants.BinaryOperation;
		public static readonly int ClassMember = JSTaggedConstants.ExtentMask | JSConstants.ClassMember;
		public static readonly int Compound = JSTaggedConstants.ExtentMask | JSConstants.Compound;
		public static readonly int Expr = JSTaggedConstants.ExtentMask | JSConstants.Expr;
		public static readonly int BaseFor = JSTaggedConstants.ExtentMask | JSConstants.BaseFor;
		public static readonly int PropertyAssignment = JSTaggedConstants.ExtentMask | JSConstants.PropertyAssignment;
		public static readonly int Stat = JSTaggedConstants.ExtentMask | JSConstants.Stat;
		public static readonly int SwitchLabel = JSTaggedConstants.ExtentMask | JSConstants.SwitchLabel;
		public static readonly int InterpolatedContent = JSTaggedConstants.ExtentMask | JSConstants.InterpolatedContent;
		public static readonly int UnaryExpr = JSTaggedConstants.ExtentMask | JSConstants.UnaryExpr;
		public static readonly int OperatorUnaryExpr = JSTaggedConstants.ExtentMask | JSConstants.OperatorUnaryExpr;
		/// <summary>
		/// VarDecl is the last field, 0 | 126 = 126. A name appended to JSConstants gets no tagged
		/// value until a matching line is added here.
		/// </summary>
		public static readonly int VarDecl = JSTaggedConstants.ExtentMask | JSConstants.VarDecl;
	}
}
