/*
 * Defines the terminal node for the keyword that opens a descriptor clause, built from a Descript
 * value. The value arrives either through the implicit conversion, which goes through SqlEmit, or
 * through internal constructors that cast the kind to Keyword. A nested serializer creates
 * instances with the private parameterless constructor and identifies the type by its key.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents a terminal that identifies a <see cref="SqlDescriptor"/>.
    /// </summary>
    /// <remarks>
    /// <para>Syntax:</para>
    /// <code>
    /// Literal
    ///   Desc-key  :=  DESCRIPT, DESCRIPTION
    /// </code>
    /// </remarks>
    public class SqlDescriptorKeyword : SqlKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723486651673L;

        private SqlDescriptorKeyword() 
        {
        }

        internal SqlDescriptorKeyword(Descript kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal SqlDescriptorKeyword(string text, Descript kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Lets a Descript value be used where this keyword is expected, for example when assigning
        /// SqlDescriptor.Builder.DescKey.
        /// </summary>
        public static implicit operator SqlDescriptorKeyword(Descript kind)
        {
            return SqlEmit.Instance.DescriptorKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType 
        { 
            get { return SqlConstants.DescriptorKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex 
        {
            get { return nodeIndex; }
        }
        /// <summary>
        /// Computed once during type initialization and then returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
  
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<SqlDescriptorKeyword>
        {
            /// <summary>
            /// Creates the instance through the parameterless constructor, so no kind or text is
            /// set here.
            /// </summary>
            protected override SqlDescriptorKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlDescriptorKeyword();
            }

            public override long Key 
            { 
                get { return SqlDescriptorKeyword.uniqueKey; } 
            }
        }
    }
}
