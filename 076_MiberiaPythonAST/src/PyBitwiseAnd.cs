/*
 * PyBitwiseAnd is an abstract syntax-tree base node with one child field, ShiftExpr, which only
 * the two constructors that take a shift expression set. The other constructors build error nodes
 * or text-based nodes and leave ShiftExpr null. Copy hands its arguments to the abstract
 * CopyBitwiseAnd, so each concrete subclass decides how a copy is built.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    // PyBitwiseAnd
    //  : PyShiftExpr (AMPERSAND PyShiftExpr)*
    public abstract partial class PyBitwiseAnd : PyCompound
    {
        // __children__
        [Compound.FirstAttribute]
        public readonly PyShiftExpr ShiftExpr;

        /// <summary>
        /// The NodeName string for PyBitwiseAnd type nodes.
        /// </summary>
        public const string NodeName = "BitwiseAnd";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected abstract PyBitwiseAnd CopyBitwiseAnd(PyShiftExpr shiftExpr, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// The int parameter is never read here and only sets this overload apart from the others;
        /// this path gives the base no location info.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyBitwiseAnd(PyShiftExpr shiftExpr, int __filler)
            : base(0)
        {
            this.ShiftExpr = shiftExpr;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyBitwiseAnd(ref LocationInfo locationInfo, PyShiftExpr shiftExpr)
            : base(ref locationInfo, false)
        {
            this.ShiftExpr = shiftExpr;
        }
        /// <summary>
        /// isError goes to the base unchanged, and ShiftExpr stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyBitwiseAnd(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyBitwiseAnd(Sequence<PlainAtom> text) 
            : base(text)
        {
        }
        /// <summary>
        /// Marks the node as an error through the base, with ShiftExpr left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyBitwiseAnd(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyBitwiseAnd(PlainAtom node) 
            : base(node)
        {
        }


        /// <summary>
        /// Both arguments default to null and reach CopyBitwiseAnd as given, so the subclass
        /// decides what a null argument means.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyBitwiseAnd Copy(PyShiftExpr shiftExpr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return this.CopyBitwiseAnd(shiftExpr, trackerTokenSource);
        }
    } // end of class PyBitwiseAnd
}
