/*
 * Represents a keyword atom whose kind is a NormalizedForm, cast to Keyword when passed to the
 * SqlKeyword base. Code usually gets one through the implicit conversion, which calls
 * SqlEmit.Instance.NormalForm. The serializer starts deserialization from a blank instance made by
 * the private parameterless constructor.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    /// <summary>Represents a nominal atom, which is both lexical and grammar element, such as: ANSI, IDENTIFICATION, TYPE. </summary>
    public class SqlNormalForm : SqlKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723486651333L;

        SqlNormalForm() { }

        /// <summary>
        /// The NormalizedForm value is reinterpreted as a Keyword for the base constructor.
        /// </summary>
        internal SqlNormalForm(NormalizedForm kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        
        internal SqlNormalForm(string text, NormalizedForm kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Lets a NormalizedForm be used wherever a SqlNormalForm is expected, creating the node
        /// through SqlEmit.
        /// </summary>
        public static implicit operator SqlNormalForm(NormalizedForm kind) => SqlEmit.Instance.NormalForm(kind);

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.NormalForm; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary>
        /// Computed once, when the type is initialized, and shared by all instances.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();

        /// <summary> Serializer for SqlNormalForm </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlNormalForm>, ISerializerDelegate
        {

            protected override SqlNormalForm CreateObject(SerializerContext ctx)
            {
                // Returns a blank node through the private parameterless constructor.
                return new SqlNormalForm();
            }
            
            public override long Key => uniqueKey;
        }
    }
}
