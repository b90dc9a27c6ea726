/*
 * Abstract base for the action child held by VtAlterTableSet. It adds no members and only forwards
 * each constructor form, including the error-node forms, to VtCompound.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Vt.Sql.Ast
{
    public abstract class VtAlterTableSetAction
        : VtCompound
    {
        public const string NodeName = "AlterTableSetAction";

        [ExcludeFromCodeCoverage]
        protected VtAlterTableSetAction(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtAlterTableSetAction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtAlterTableSetAction(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes isError as true, so this form always builds an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtAlterTableSetAction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtAlterTableSetAction(PlainAtom node)
            : base(node)
        {
        }
    }
}
