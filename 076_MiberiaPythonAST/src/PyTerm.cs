/*
 * Abstract node for a term whose first member is a Factor, built the same way as PySum one level
 * down. The public Copy forwards to the abstract CopyTerm, which each concrete term overrides, so
 * copying through the base type yields the subclass's own copy. The constructors hand location,
 * error state, raw text or one atom to PyCompound. Factor is set only by the two constructors that
 * take a factor, so error, text and atom nodes leave it null.
 */
namespace Miberia.Python.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents an abstract PyTerm in the PyAST.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402", Justification = "Generated code.")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Generated code.")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1307", Justification = "Generated code.")]
    public abstract class PyTerm : PyCompound
    {
        /// <summary>
        /// The node type name.
        /// </summary>
        public const string NodeName = "Term";

        /// <summary>
        /// The Factor member.
        /// </summary>
        [FirstAttribute]
        public readonly PyFactor Factor;

        /// <summary>
        /// Creates a copy of this instance with the specified members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTerm Copy(PyFactor factor = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The base adds nothing here; the override decides how a null factor and the tracker
            // token are used.
            return this.CopyTerm(factor, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected abstract PyTerm CopyTerm(
            PyFactor factor,
            ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected PyTerm(PyFactor factor, int __filler)
            : base(0)
        {
            this.Factor = factor;
        }

        /// <summary>
        /// Located, non-error constructor; Factor is stored as given, with no null check at this
        /// level.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTerm(ref LocationInfo locationInfo, PyFactor factor)
            : base(ref locationInfo, isError: false)
        {
            this.Factor = factor;
        }

        [ExcludeFromCodeCoverage]
        protected PyTerm(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTerm(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error constructor: isError is forced true and Factor stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTerm(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTerm(PlainAtom node)
            : base(node)
        {
        }
    }
}
