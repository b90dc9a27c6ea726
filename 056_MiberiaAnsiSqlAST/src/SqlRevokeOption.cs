/*
 * Abstract base for revoke-option nodes. It declares no children and only forwards each
 * construction path (plain, located, text-based, error and atom-based) to SqlCompound, leaving the
 * node's type id and slots to derived classes.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using System.Runtime;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// The basic <see cref="Compound"/> class of "RevokeOption".
    /// </summary>
    public abstract class SqlRevokeOption : SqlCompound
    {
        [ExcludeFromCodeCoverage]
        protected SqlRevokeOption(int __filler) : base(0) { }
        [ExcludeFromCodeCoverage]
        protected SqlRevokeOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected SqlRevokeOption(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Passes true as the error flag, matching the error-node constructors of the concrete
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRevokeOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlRevokeOption(PlainAtom node) : base(node) { }

        /// <summary>
        /// <see cref="RevokeOption"/> node name.
        /// </summary>
        public const string NodeName = "RevokeOption";
    }
}
