/*
 * Represents an ALL or DISTINCT keyword as a keyword atom whose keyword value is the AllOrDistinct
 * kind cast to Keyword. Code normally gets instances through the implicit conversion from the
 * enum, which goes through SqlEmit. The serializer builds them through the private parameterless
 * constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public class SqlAllOrDistinctAlias: SqlKeyword, IUnfixedAtom
    {
        private SqlAllOrDistinctAlias() { }
        /// <summary>
        /// The cast to Keyword keeps the enum's underlying numeric value, so each AllOrDistinct
        /// member is read as the Keyword with the same number.
        /// </summary>
        internal SqlAllOrDistinctAlias(AllOrDistinct kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) {}
        /// <summary>
        /// Same as the metadata overload, but also passes the atom's source text to the base
        /// keyword.
        /// </summary>
        internal SqlAllOrDistinctAlias(string text, AllOrDistinct kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) {}

        /// <summary>
        /// Conversion goes through the shared SqlEmit instance instead of a constructor, so
        /// conversions produce the same nodes as the emitter.
        /// </summary>
        public static implicit operator SqlAllOrDistinctAlias(AllOrDistinct kind)
                => SqlEmit.Instance.AllOrDistinctAlias(kind);

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.AllOrDistinctAlias;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary>
        /// Computed once when the type initializes, so NodeIndex returns this cached value on every
        /// call.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();

        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723486651111L;

        /// <summary>
        /// Exported as ISerializerDelegate so composition can discover this serializer.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlAllOrDistinctAlias>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override SqlAllOrDistinctAlias CreateObject(SerializerContext ctx)
                => new SqlAllOrDistinctAlias();

            public override long Key => uniqueKey;
        }
    }
}
