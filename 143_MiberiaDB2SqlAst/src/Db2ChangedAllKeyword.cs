/*
 * Wraps a ChangedAll kind as a Db2Keyword leaf of the DB2 syntax tree, reporting
 * Db2Constants.ChangedAllKeyword as its AST type. Besides the two internal constructors, callers
 * can assign a ChangedAll value directly, which converts through
 * Db2Emit.Instance.ChangedAllKeyword.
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
    public class Db2ChangedAllKeyword : Miberia.DB2.Sql.Ast.Db2Keyword
    {
        private static readonly Zenletia.Common.Nil InitToken = Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        private const Int64 uniqueKey = 639276723740914833;
        protected override int AstType
        {
            get { return Miberia.DB2.Sql.Ast.Db2Constants.ChangedAllKeyword; }
        }
        protected Db2ChangedAllKeyword()
        {
        }
        internal Db2ChangedAllKeyword(string text, ChangedAll kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        internal Db2ChangedAllKeyword(ChangedAll kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        /// <summary>
        /// Lets a bare ChangedAll value stand wherever this node type is expected; the emit factory
        /// builds the node, not a constructor called here.
        /// </summary>
        public static implicit operator Db2ChangedAllKeyword(ChangedAll kind)
        {
            return Miberia.DB2.Sql.Ast.Db2Emit.Instance.ChangedAllKeyword(kind);
        }
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<Miberia.DB2.Sql.Ast.Db2ChangedAllKeyword>
        {
            /// <summary>
            /// Returns a node from the parameterless constructor, which receives no kind, text or
            /// metadata.
            /// </summary>
            protected override Db2ChangedAllKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2ChangedAllKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
