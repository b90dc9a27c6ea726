/*
 * Represents a DeferredImmediate kind as a keyword node of the DB2 syntax tree, reporting
 * Db2Constants.DeferredImmediateKeyword as its AST type. Instances come from the two internal
 * constructors, from implicit conversion through Db2Emit.Instance.DeferredImmediateKeyword, or
 * from the MEF-exported Serializer.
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
    public class Db2DeferredImmediateKeyword : Miberia.DB2.Sql.Ast.Db2Keyword
    {
        private static readonly Zenletia.Common.Nil InitToken = Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;
        /// <summary>
        /// Obtained from Atom.GetNodeIndex once when the type initializes, and returned by
        /// NodeIndex for every instance.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        private const Int64 uniqueKey = 639276723740916576;
        protected override int AstType
        {
            get { return Miberia.DB2.Sql.Ast.Db2Constants.DeferredImmediateKeyword; }
        }
        protected Db2DeferredImmediateKeyword()
        {
        }
        internal Db2DeferredImmediateKeyword(string text, DeferredImmediate kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        internal Db2DeferredImmediateKeyword(DeferredImmediate kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        public static implicit operator Db2DeferredImmediateKeyword(DeferredImmediate kind)
        {
            return Miberia.DB2.Sql.Ast.Db2Emit.Instance.DeferredImmediateKeyword(kind);
        }
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<Miberia.DB2.Sql.Ast.Db2DeferredImmediateKeyword>
        {
            /// <summary>
            /// The result comes from the protected parameterless constructor, which receives no
            /// kind, text or metadata.
            /// </summary>
            protected override Db2DeferredImmediateKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2DeferredImmediateKeyword();
            }
            /// <summary>
            /// Returns this class's uniqueKey constant, fixed at compile time.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
