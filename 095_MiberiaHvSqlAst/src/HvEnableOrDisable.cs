/*
 * Shared abstract base of the ENABLE and DISABLE option nodes. It implements
 * ISqlColumnDefinitionOption so either node can stand wherever a column-definition option is
 * accepted. Its constructors only forward to HvCompound, and the location-only one marks the node
 * as an error.
 */
namespace Miberia.Hv.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;

    public abstract class HvEnableOrDisable : HvCompound, ISqlColumnDefinitionOption
    {
        /// <summary>
        /// Each subclass declares its own NodeName constant, which hides this one.
        /// </summary>
        public const string NodeName = "EnableOrDisable";

        [ExcludeFromCodeCoverage]
        protected HvEnableOrDisable(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvEnableOrDisable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvEnableOrDisable(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvEnableOrDisable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvEnableOrDisable(PlainAtom node) : base(node)
        {
        }
    }
}
