/*
 * Wraps a ResultOption value as an SQL keyword atom by casting it to Keyword for the SqlKeyword
 * base. Instances come from the internal constructors, from the implicit conversion through
 * SqlEmit.Instance, or empty from the Serializer.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlResultOption : SqlKeyword,global::Zenletia.Common.AST.IUnfixedAtom
    {
        private const long uniqueKey = 639276723486650292;
        protected SqlResultOption() : base()
        {
        }
        internal SqlResultOption(ResultOption kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        internal SqlResultOption(String text, ResultOption kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }
        /// <summary>
        /// Lets a plain ResultOption be used wherever a SqlResultOption is expected; it builds the
        /// atom with default Comments.
        /// </summary>
        public static implicit operator SqlResultOption(ResultOption kind)
        {
            return SqlEmit.Instance.ResultOption(kind, default(Comments));
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.ResultOption; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        

        /// <summary>
        /// Computed once, when the type is initialised, and served by NodeIndex for every instance.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();

        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlResultOption>
        {
            /// <summary>
            /// Returns an instance built with the protected parameterless constructor, with no kind
            /// or text set here.
            /// </summary>
            protected override SqlResultOption CreateObject(SerializerContext ctx)
            {
                return new SqlResultOption();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
