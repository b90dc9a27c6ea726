/*
 * Declares the abstract base for the procedure-or-result part of an ALLOCATE CURSOR statement, of
 * which HvAllocateCursorProcedure is one subclass. It adds no children of its own: each protected
 * constructor passes its arguments straight to HvCompound, giving subclasses the same constructor
 * set to chain to.
 */
#pragma warning disable CS1591 //Disable warning about undocumented classes.

using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

#nullable enable
namespace Miberia.Hv.Sql.Ast
{
    public abstract class HvAllocateCursorProcedureOrResult : HvCompound
    {
        public const string NodeName = "AllocateCursorProcedureOrResult";

        /// <summary>
        /// The value of __filler is ignored and 0 is always passed on; the parameter only separates
        /// this overload from the others.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvAllocateCursorProcedureOrResult(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvAllocateCursorProcedureOrResult(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvAllocateCursorProcedureOrResult(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes true for isError, so any node built through this constructor is an error
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvAllocateCursorProcedureOrResult(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvAllocateCursorProcedureOrResult(PlainAtom node)
            : base(node)
        {
        }
    }
}
