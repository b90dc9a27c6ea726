/*
 * Abstract base for the node held in TdLocking.Config. Its constructors only forward to
 * TdCompound, covering the normal, error, text and atom construction paths.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdLockingConfig : TdCompound
    {
        public const string NodeName = "LockingConfig";

        [ExcludeFromCodeCoverage]
        protected TdLockingConfig(int __filler)
        :base((0))
        {
        }
        [ExcludeFromCodeCoverage]
    protected TdLockingConfig(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected TdLockingConfig(Sequence<PlainAtom> text)
    : base(text) { }

    [ExcludeFromCodeCoverage]
    protected TdLockingConfig(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected TdLockingConfig(PlainAtom node)
    : base(node) { }
}
}
