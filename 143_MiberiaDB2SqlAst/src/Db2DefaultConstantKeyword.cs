/*
 * Provides the node type for a DefaultConstant kind in the DB2 syntax tree, built on Db2Keyword
 * with Db2Constants.DefaultConstantKeyword as its AST type. Nodes are created through the internal
 * constructors, an implicit conversion via Db2Emit.Instance, or the nested Serializer.
 */
namespace Miberia.DB2.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System;
    using System.Diagnostics.CodeAnalysis;
    
    /// <summary>
    /// ExcludeFromCodeCoverage makes coverage tools skip this class.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public class Db2DefaultConstantKeyword : Miberia.DB2.Sql.Ast.Db2Keyword
    {
        private static readonly Zenletia.Common.Nil InitToken = Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        private const Int64 uniqueKey = 639276723740916421;
        protected override int AstType
        {
            get { return Miberia.DB2.Sql.Ast.Db2Constants.DefaultConstantKeyword; }
        }
        protected Db2DefaultConstantKeyword()
        {
        }
        /// <summary>
        /// Passes the source text, the kind cast to Keyword, and the AtomMetadata by reference
        /// straight to Db2Keyword. This constructor adds no logic of its own.
        /// </summary>
        internal Db2DefaultConstantKeyword(string text, DefaultConstant kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        internal Db2DefaultConstantKeyword(DefaultConstant kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        public static implicit operator Db2DefaultConstantKeyword(DefaultConstant kind)
        {
            return Miberia.DB2.Sql.Ast.Db2Emit.Instance.DefaultConstantKeyword(kind);
        }
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<Miberia.DB2.Sql.Ast.Db2DefaultConstantKeyword>
        {
            protected override Db2DefaultConstantKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2DefaultConstantKeyword();
            }
            /// <summary>
            /// Exposes the class's uniqueKey constant as the serializer's key.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
