/*
 * Represents an InstanceStaticConstructor value as a SQL keyword atom. The value is widened to
 * Keyword on construction and stored by SqlKeyword, which also supplies Kind and equality by kind.
 * An implicit conversion from the enum asks SqlEmit.Instance to build nodes. The nested serializer
 * creates empty nodes through the protected constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlInstanceStaticConstructorKeyword : SqlKeyword
    {
        /// <summary>
        /// Reported as the serializer's Key; each keyword class shown here has its own value.
        /// </summary>
        private const long uniqueKey = 639276723486645923L;

        #region Factory methods
    	protected SqlInstanceStaticConstructorKeyword() : base() { }
        internal SqlInstanceStaticConstructorKeyword(InstanceStaticConstructor kind, ref EmitMetadata md) : base((Keyword)(kind), ref md)  { }
        internal SqlInstanceStaticConstructorKeyword(string text, InstanceStaticConstructor kind, ref AtomMetadata md) : base(text, (Keyword)(kind), ref md)  {}
        public static implicit operator SqlInstanceStaticConstructorKeyword(InstanceStaticConstructor kind)
        {
            return SqlEmit.Instance.InstanceStaticConstructorKeyword(kind, default(Comments));
        }

        #endregion

    	/// <summary> AstType </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.InstanceStaticConstructorKeyword; } }

        /// <summary> NodeIndex </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Each keyword class has its own static field, so each calls Atom.GetNodeIndex separately,
        /// once.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();


        /// <summary> Basic serializer </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlInstanceStaticConstructorKeyword>
        {
            /// <summary> Create object </summary>
            protected override SqlInstanceStaticConstructorKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlInstanceStaticConstructorKeyword();
            }
            /// <summary> Object key </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
