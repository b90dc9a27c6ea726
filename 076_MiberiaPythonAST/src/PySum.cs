/*
 * Abstract node for a sum whose first member is a Term, with PySumOpTerm and PySumTerm as its
 * concrete forms. The public Copy forwards to the abstract CopySum, and each concrete node
 * overrides it with its own Copy, so copying through the base type keeps the runtime kind. The
 * constructors pass location, error state, raw text or a single atom up to PyCompound. Only the
 * two that take a term set it, so error, text and atom nodes leave Term null.
 */
namespace Miberia.Python.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents an abstract PySum in the PyAST.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402", Justification = "Generated code.")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Generated code.")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1307", Justification = "Generated code.")]
    public abstract class PySum : PyCompound
    {
        /// <summary>
        /// The node type name.
        /// </summary>
        public const string NodeName = "Sum";

        /// <summary>
        /// The Term member.
        /// </summary>
        [FirstAttribute]
        public readonly PyTerm Term;

        /// <summary>
        /// Creates a copy of this instance with the specified members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySum Copy(PyTerm term = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Dispatches to the subclass; in the shown overrides a null term keeps the current
            // Term.
            return this.CopySum(term, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected abstract PySum CopySum(
            PyTerm term,
            ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// The int only tells this location-free overload apart from the others. Term is stored
        /// with no null check, so the concrete constructors validate it before chaining here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySum(PyTerm term, int __filler)
            : base(0)
        {
            this.Term = term;
        }

        [ExcludeFromCodeCoverage]
        protected PySum(ref LocationInfo locationInfo, PyTerm term)
            : base(ref locationInfo, isError: false)
        {
            this.Term = term;
        }

        [ExcludeFromCodeCoverage]
        protected PySum(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySum(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error constructor: isError is forced true and Term stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySum(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySum(PlainAtom node)
            : base(node)
        {
        }
    }
}
