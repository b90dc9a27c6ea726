/*
 * Represents a ClientKeyword kind as a Db2Keyword node, with Db2Constants.ClientKeywordValue as
 * its AST type. Construction goes through one of two internal constructors or through the implicit
 * conversion via Db2Emit.Instance. The nested Serializer supplies empty instances identified by
 * its fixed key.
 */
namespace Miberia.DB2.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System;
    using System.Diagnostics.CodeAnalysis;
    
    [ExcludeFromCodeCoverage()]
    public class Db2ClientKeywordValue : Miberia.DB2.Sql.Ast.Db2Keyword
    {
        /// <summary>
        /// Read from Db2LanguageServices when this type is initialized. It is read before nodeIndex
        /// is assigned, because static initializers run in textual order.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        private const Int64 uniqueKey = 639276723740915315;
        protected override int AstType
        {
            get { return Miberia.DB2.Sql.Ast.Db2Constants.ClientKeywordValue; }
        }
        protected Db2ClientKeywordValue()
        {
        }
        internal Db2ClientKeywordValue(string text, ClientKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        internal Db2ClientKeywordValue(ClientKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        /// <summary>
        /// Converting a ClientKeyword value calls Db2Emit.Instance.ClientKeywordValue, so the emit
        /// factory decides how the node and its EmitMetadata are made.
        /// </summary>
        public static implicit operator Db2ClientKeywordValue(ClientKeyword kind)
        {
            return Miberia.DB2.Sql.Ast.Db2Emit.Instance.ClientKeywordValue(kind);
        }
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<Miberia.DB2.Sql.Ast.Db2ClientKeywordValue>
        {
            protected override Db2ClientKeywordValue CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2ClientKeywordValue();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
