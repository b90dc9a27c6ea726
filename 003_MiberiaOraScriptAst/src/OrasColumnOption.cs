using System.Linq;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;using System.Text.RegularExpressions;

namespace Miberia.Ora.Script.Ast
{
    /// <summary>
    /// Represents the <see cref="NodeName"/>.
    /// </summary>
    public abstract class OrasColumnOption : OrasCompound
    {
        /// <summary>
        /// Shared base for the column option nodes. Being abstract, it declares no slots, type id
        /// or serializer of its own; each subclass supplies them.
        /// </summary>
        public const string NodeName = "ColumnOption";

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasColumnOption" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnOption(int __filler) : base(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasColumnOption"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates a new invalid instance of the <see cref="OrasColumnOption" /> class from <paramref name="text"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates a new invalid instance of the <see cref="OrasColumnOption" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasColumnOption"  /> class representing <paramref name="node"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnOption(PlainAtom node) : base(node)
        {
        }
    }
}
