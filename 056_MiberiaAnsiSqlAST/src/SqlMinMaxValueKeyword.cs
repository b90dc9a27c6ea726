/*
 * Represents a MinMaxValueKeyword as a keyword atom, stored through SqlKeyword after a cast to
 * Keyword. An implicit conversion from the enum builds nodes via SqlEmit.Instance. The nested
 * serializer recreates nodes for deserialization with the parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlMinMaxValueKeyword : SqlKeyword
    {
        private const long uniqueKey = 639276723486646618L;

        #region Factory methods
    	/// <summary>
    	/// Private, unlike most of the other keyword classes, so code outside this class can create
    	/// or chain to an instance only through the internal constructors. The nested Serializer
    	/// can still call it.
    	/// </summary>
    	private SqlMinMaxValueKeyword() : base() { }
        internal SqlMinMaxValueKeyword(MinMaxValueKeyword kind, ref EmitMetadata md) : base((Keyword)(kind), ref md)  { }
        internal SqlMinMaxValueKeyword(string text, MinMaxValueKeyword kind, ref AtomMetadata md) : base(text, (Keyword)(kind), ref md)  {}
        public static implicit operator SqlMinMaxValueKeyword(MinMaxValueKeyword kind)
        {
            return SqlEmit.Instance.MinMaxValueKeyword(kind, default(Comments));
        }

        #endregion

    	/// <summary> AstType </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.MinMaxValueKeyword; } }

        /// <summary> NodeIndex </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private static readonly int nodeIndex = Atom.GetNodeIndex();


        /// <summary> Basic serializer </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlMinMaxValueKeyword>
        {
            /// <summary> Create object </summary>
            protected override SqlMinMaxValueKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // ctx is unused, and the kind is left at its default of 0.
                return new SqlMinMaxValueKeyword();
            }
            /// <summary> Object key </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
