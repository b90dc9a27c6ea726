/*
 * Abstract base for SnowFlake format-type-options nodes. It adds only the NodeName constant and
 * constructors that forward their arguments unchanged to SfCompound, so subclasses supply all
 * members and behaviour.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    public abstract class SfFormatTypeOptions : SfCompound
    {
        public new const string NodeName = "FormatTypeOptions";

        [ExcludeFromCodeCoverage]
        protected SfFormatTypeOptions(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfFormatTypeOptions(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfFormatTypeOptions(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// This overload always creates an error node by passing isError: true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfFormatTypeOptions(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfFormatTypeOptions(PlainAtom node)
            : base(node)
        {
        }
    }
}
