/*
 * Abstract base shared by TdLogAccessFunctionMapping and TdLogAccessMacro. It has no members of
 * its own beyond NodeName, and its constructors pass through to TdCompound.
 */
namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdLogAccessObject : Miberia.T12Data.Sql.Ast.TdCompound
    {
        /// <summary>
        /// Each derived node hides this with its own NodeName using new.
        /// </summary>
        public const string NodeName = "LogAccessObject";

        /// <summary>
        /// Ignores its argument and passes 0 to TdCompound. The derived unvalidated constructors
        /// reach it through base(0).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLogAccessObject(int _ignored) : base(0)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLogAccessObject(
            ref Zenletia.Common.AST.LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLogAccessObject(
            Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text
        ) : base(text) { }

        /// <summary>
        /// Construction from a location alone always marks the node as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLogAccessObject(
            ref Zenletia.Common.AST.LocationInfo locationInfo
        ) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLogAccessObject(
            Zenletia.Common.AST.PlainAtom node
        ) : base(node) { }
    }
}
