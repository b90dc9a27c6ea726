/*
 * Abstract base for shift-expression nodes that holds one PySum child. The public Copy forwards to
 * a protected abstract hook, so each subclass returns a copy of its own concrete kind. The
 * constructors set Sum directly, or mark the node as an error, with or without a location.
 */
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Python.AST
{
    public 
    abstract 
    class 
    PyShiftExpr : PyCompound 
    {
        // Compound node id.
        public const string NodeName ="ShiftExpr";

        /// <summary>
        /// A subclass implements this and should treat a null sum as keeping its current Sum.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract 
        PyShiftExpr CopyShiftExpr (PySum sum, ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// The int parameter only separates this overload; it sets Sum without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected 
        PyShiftExpr(PySum sum, int __filler): base(0)
        {
            Sum = sum;
        }

        /// <summary>
        /// Passes isError false, so this constructor builds a normal node with a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected 
        PyShiftExpr(ref LocationInfo locationInfo, PySum sum): base(ref locationInfo, false)
        {
            Sum = sum;
        }

        /// <summary>
        /// Lets the caller choose the error flag; Sum stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected 
        PyShiftExpr(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError){}

        [ExcludeFromCodeCoverage]
        protected
        PyShiftExpr(Sequence<PlainAtom> text) : base(text)
        {

        }

        [ExcludeFromCodeCoverage]
        protected
        PyShiftExpr(ref LocationInfo locationInfo): base(ref locationInfo, true){}

        [ExcludeFromCodeCoverage]
        protected 
        PyShiftExpr(PlainAtom node): base(node){}
        
        /// <summary>
        /// Returns the subclass's copy, typed as PyShiftExpr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public 
        PyShiftExpr Copy(PySum sum = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyShiftExpr (sum, trackerTokenSource);
        }

        [FirstAttribute]
        public readonly PySum Sum;

    }
}
