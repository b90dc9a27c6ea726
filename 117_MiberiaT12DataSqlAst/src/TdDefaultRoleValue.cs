/*
 * Serves as the abstract base for the value part of a default-role option;
 * TdDefaultRoleKeywordValue derives from it. It adds no members, only protected constructors that
 * forward each shape (filler, location with error flag, text, plain atom) to TdCompound.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Microsoft.VisualBasic;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Emit;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;

    public abstract class TdDefaultRoleValue : TdCompound
    {
        public const string NodeName = "DefaultRoleValue";

        [ExcludeFromCodeCoverage]
        protected TdDefaultRoleValue(
          int __filler)
          : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDefaultRoleValue(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDefaultRoleValue(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Forwards isError true, so nodes built this way are error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDefaultRoleValue(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdDefaultRoleValue(PlainAtom node)
          : base(node)
        {
        }
    }
}
