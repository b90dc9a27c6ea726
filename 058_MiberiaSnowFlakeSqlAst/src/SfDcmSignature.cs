/*
 * Serves as an abstract base for signature nodes with no members of its own. Its constructors pass
 * a location, an error flag, raw text or a plain atom straight to SfCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public abstract partial class SfDcmSignature : SfCompound
    {
    }

    [ExcludeFromCodeCoverage]
    public abstract partial class SfDcmSignature
    {
        public const string NodeName = "DcmSignature";

        protected SfDcmSignature(int __filler) : base(0) { }
        protected SfDcmSignature(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        protected SfDcmSignature(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// A location alone always produces an error node.
        /// </summary>
        protected SfDcmSignature(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        protected SfDcmSignature(PlainAtom node) : base(node) { }
    }
}
