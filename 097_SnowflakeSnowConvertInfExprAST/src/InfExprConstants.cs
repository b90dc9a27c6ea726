/*
 * Assigns each InfExpr node kind a distinct integer type id, counting up from zero in declaration
 * order. The ids fall into three consecutive ranges: node kinds 0 to 30 ending at Prog, leaf token
 * kinds 31 to 37 ending at VariableRef, and category kinds 38 to 42 ending at Compound.
 * InfExprConstants keeps the ids as internal compile-time constants and also exposes each one as a
 * public static readonly field. InfExprTaggedConstants republishes the same ids combined with a
 * mask. Node classes report these ids, as InfExprProg does with Prog for both its AstType and its
 * builder's TypeId.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.InfExpr.AST
{
    [ExcludeFromCodeCoverage]
    public class InfExprConstants
    {
        /// <summary>
        /// Every later id is its predecessor plus one, so the ids are the positions in this list.
        /// Inserting or reordering an entry shifts every id after it and moves the range boundaries
        /// below.
        /// </summary>
        internal const int _Plus = 0;
        /// <summary>
        /// Because each id depends only on the one before it, an entry can be added in the middle
        /// by pointing the next entry at the new name, with no renumbering by hand.
        /// </summary>
        internal const int _Minus = _Plus + 1;
        internal const int _Multiply = _Minus + 1;
        internal const int _Div = _Multiply + 1;
        internal const int _Modulus = _Div + 1;
        internal const int _ConcatPipe = _Modulus + 1;
        internal const int _Or = _ConcatPipe + 1;
        internal const int _And = _Or + 1;
        internal const int _GreaterThan = _And + 1;
        internal const int _LessThan = _GreaterThan + 1;
        internal const int _GreaterEqualThan = _LessThan + 1;
        internal const int _LessEqualThan = _GreaterEqualThan + 1;
        internal const int _EqualsThan = _LessEqualThan + 1;
        internal const int _NotEqualToThan = _EqualsThan + 1;
        internal const int _CaretNotEqualToThan = _NotEqualToThan + 1;
        internal const int _Different = _CaretNotEqualToThan + 1;
        internal const int _Call = _Different + 1;
        internal const int _IdAccess = _Call + 1;
        internal const int _InstanceTableNameAccess = _IdAccess + 1;
        internal const int _LiteralExpr = _InstanceTableNameAccess + 1;
        internal const int _LookupCall = _LiteralExpr + 1;
        internal const int _Negative = _LookupCall + 1;
        internal const int _NestedExpr = _Negative + 1;
        internal const int _Not = _NestedExpr + 1;
        internal const int _Positive = _Not + 1;
        internal const int _SpCall = _Positive + 1;
        internal const int _Star = _SpCall + 1;
        internal const int _TaskPropertyAccess = _Star + 1;
        internal const int _UdfCall = _TaskPropertyAccess + 1;
        internal const int _VarRefAccess = _UdfCall + 1;
        internal const int _Prog = _VarRefAccess + 1;
        /// <summary>
        /// Marks the upper end of the first range: every id from 0 up to this value (30, Prog)
        /// belongs to the node kinds listed above it. The first leaf id is built from this marker,
        /// so any new node kind should go before Prog or the marker must be moved with it.
        /// </summary>
        internal const int LastCompoundValue = _Prog;
        /// <summary>
        /// The leaf range starts right after the last node kind, so Comma is 31.
        /// </summary>
        internal const int _Comma = LastCompoundValue + 1;
        internal const int _Ident = _Comma + 1;
        internal const int _Keyword = _Ident + 1;
        internal const int _LiteralValue = _Keyword + 1;
        internal const int _Operator = _LiteralValue + 1;
        internal const int _Punctuator = _Operator + 1;
        internal const int _VariableRef = _Punctuator + 1;
        /// <summary>
        /// Marks the upper end of the leaf range, 37 (VariableRef), which makes Comma through
        /// VariableRef ids 31 to 37. A test such as id &gt; LastCompoundValue &amp;&amp; id &lt;=
        /// _LastLeafValue selects exactly these seven kinds.
        /// </summary>
        internal const int _LastLeafValue = _VariableRef;
        /// <summary>
        /// The category range starts after the last leaf, so BinaryOperation1 is 38 and Compound is
        /// 42.
        /// </summary>
        internal const int _BinaryOperation1 = _LastLeafValue + 1;
        internal const int _BinaryOperation = _BinaryOperation1 + 1;
        internal const int _Expression = _BinaryOperation + 1;
        internal const int _Atom = _Expression + 1;
        internal const int _Compound = _Atom + 1;
        /// <summary>
        /// Highest id in use, 42. Any new kind appended to the end must also move this marker, or
        /// it will fall outside the counted range.
        /// </summary>
        internal const int _LastValue = _Compound;
        /// <summary>
        /// The public copies are static readonly fields, not const. Code in other assemblies
        /// therefore reads the value at run time rather than compiling a fixed number into itself.
        /// The internal consts remain usable where C# requires a constant, such as switch case
        /// labels inside this assembly. The boundary markers have no public copy.
        /// </summary>
        public static readonly int Plus = _Plus;
        public static readonly int Minus = _Minus;
        public static readonly int Multiply = _Multiply;
        public static readonly int Div = _Div;
        public static readonly int Modulus = _Modulus;
        public static readonly int ConcatPipe = _ConcatPipe;
        public static readonly int Or = _Or;
        public static readonly int And = _And;
        public static readonly int GreaterThan = _GreaterThan;
        public static readonly int LessThan = _LessThan;
        public static readonly int GreaterEqualThan = _GreaterEqualThan;
        public static readonly int LessEqualThan = _LessEqualThan;
        public static readonly int EqualsThan = _EqualsThan;
        public static readonly int NotEqualToThan = _NotEqualToThan;
        public static readonly int CaretNotEqualToThan = _CaretNotEqualToThan;
        public static readonly int Different = _Different;
        public static readonly int Call = _Call;
        public static readonly int IdAccess = _IdAccess;
        public static readonly int InstanceTableNameAccess = _InstanceTableNameAccess;
        public static readonly int LiteralExpr = _LiteralExpr;
        public static readonly int LookupCall = _LookupCall;
        public static readonly int Negative = _Negative;
        public static readonly int NestedExpr = _NestedExpr;
        public static readonly int Not = _Not;
        public static readonly int Positive = _Positive;
        public static readonly int SpCall = _SpCall;
        public static readonly int Star = _Star;
        public static readonly int TaskPropertyAccess = _TaskPropertyAccess;
        public static readonly int UdfCall = _UdfCall;
        public static readonly int VarRefAccess = _VarRefAccess;
        public static readonly int Prog = _Prog;
        public static readonly int Comma = _Comma;
        public static readonly int Ident = _Ident;
        public static readonly int Keyword = _Keyword;
        public static readonly int LiteralValue = _LiteralValue;
        public static readonly int Operator = _Operator;
        public static readonly int Punctuator = _Punctuator;
        public static readonly int VariableRef = _VariableRef;
        public static readonly int BinaryOperation1 = _BinaryOperation1;
        public static readonly int BinaryOperation = _BinaryOperation;
        public static readonly int Expression = _Expression;
        public static readonly int Atom = _Atom;
        public static readonly int Compound = _Compound;
    }

    /// <summary>
    /// Mirrors every public id of InfExprConstants, combined with ExtentMask by bitwise OR.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class InfExprTaggedConstants
    {
        /// <summary>
        /// With the mask at zero, OR-ing it leaves each id unchanged; for example, Prog is 0 | 30 =
        /// 30, the same as InfExprConstants.Prog. A nonzero mask would set the same bits on every
        /// tagged id, so the mask's bits would need to lie above 42 to keep the plain ids
        /// recoverable.
        /// </summary>
        private const int ExtentMask = 0;

        /// <summary>
        /// Each field copies from the public readonly field rather than the const, so it takes its
        /// value when this class is initialized at run time.
        /// </summary>
        public static readonly int Plus = ExtentMask | InfExprConstants.Plus;
        public static readonly int Minus = ExtentMask | InfExprConstants.Minus;
        public static readonly int Multiply = ExtentMask | InfExprConstants.Multiply;
        public static readonly int Div = ExtentMask | InfExprConstants.Div;
        public static readonly int Modulus = ExtentMask | InfExprConstants.Modulus;
        public static readonly int ConcatPipe = ExtentMask | InfExprConstants.ConcatPipe;
        public static readonly int Or = ExtentMask | InfExprConstants.Or;
        public static readonly int And = ExtentMask | InfExprConstants.And;
        public static readonly int GreaterThan = ExtentMask | InfExprConstants.GreaterThan;
        public static readonly int LessThan = ExtentMask | InfExprConstants.LessThan;
        public static readonly int GreaterEqualThan = ExtentMask | InfExprConstants.GreaterEqualThan;
        public static readonly int LessEqualThan = ExtentMask | InfExprConstants.LessEqualThan;
        public static readonly int EqualsThan = ExtentMask | InfExprConstants.EqualsThan;
        public static readonly int NotEqualToThan = ExtentMask | InfExprConstants.NotEqualToThan;
        public static readonly int CaretNotEqualToThan = ExtentMask | InfExprConstants.CaretNotEqualToThan;
        public static readonly int Different = ExtentMask | InfExprConstants.Different;
        public static readonly int Call = ExtentMask | InfExprConstants.Call;
        public static readonly int IdAccess = ExtentMask | InfExprConstants.IdAccess;
        public static readonly int InstanceTableNameAccess = ExtentMask | InfExprConstants.InstanceTableNameAccess;
        public static readonly int LiteralExpr = ExtentMask | InfExprConstants.LiteralExpr;
        public static readonly int LookupCall = ExtentMask | InfExprConstants.LookupCall;
        public static readonly int Negative = ExtentMask | InfExprConstants.Negative;
        public static readonly int NestedExpr = ExtentMask | InfExprConstants.NestedExpr;
        public static readonly int Not = ExtentMask | InfExprConstants.Not;
        public static readonly int Positive = ExtentMask | InfExprConstants.Positive;
        public static readonly int SpCall = ExtentMask | InfExprConstants.SpCall;
        public static readonly int Star = ExtentMask | InfExprConstants.Star;
        public static readonly int TaskPropertyAccess = ExtentMask | InfExprConstants.TaskPropertyAccess;
        public static readonly int UdfCall = ExtentMask | InfExprConstants.UdfCall;
        public static readonly int VarRefAccess = ExtentMask | InfExprConstants.VarRefAccess;
        public static readonly int Prog = ExtentMask | InfExprConstants.Prog;
        public static readonly int Comma = ExtentMask | InfExprConstants.Comma;
        public static readonly int Ident = ExtentMask | InfExprConstants.Ident;
        public static readonly int Keyword = ExtentMask | InfExprConstants.Keyword;
        public static readonly int LiteralValue = ExtentMask | InfExprConstants.LiteralValue;
        public static readonly int Operator = ExtentMask | InfExprConstants.Operator;
        public static readonly int Punctuator = ExtentMask | InfExprConstants.Punctuator;
        public static readonly int VariableRef = ExtentMask | InfExprConstants.VariableRef;
        public static readonly int BinaryOperation1 = ExtentMask | InfExprConstants.BinaryOperation1;
        public static readonly int BinaryOperation = ExtentMask | InfExprConstants.BinaryOperation;
        public static readonly int Expression = ExtentMask | InfExprConstants.Expression;
        public static readonly int Atom = ExtentMask | InfExprConstants.Atom;
        public static readonly int Compound = ExtentMask | InfExprConstants.Compound;
    }
}
