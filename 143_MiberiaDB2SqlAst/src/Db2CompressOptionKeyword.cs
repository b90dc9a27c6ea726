/*
 * Wraps a CompressOption kind as a keyword node of the DB2 syntax tree, reporting
 * Db2Constants.CompressOptionKeyword as its AST type. Nodes come from the internal constructors,
 * from an implicit conversion through Db2Emit.Instance, or from the nested Serializer, which
 * starts from the parameterless constructor.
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
    public class Db2CompressOptionKeyword : Miberia.DB2.Sql.Ast.Db2Keyword
    {
        private static readonly Zenletia.Common.Nil InitToken = Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary>
        /// The serializer reports this constant as its Key; being const, it is fixed at compile
        /// time.
        /// </summary>
        private const Int64 uniqueKey = 639276723740915770;
        protected override int AstType
        {
            get { return Miberia.DB2.Sql.Ast.Db2Constants.CompressOptionKeyword; }
        }
        /// <summary>
        /// Protected and empty; the nested Serializer's CreateObject calls it to get a blank node.
        /// </summary>
        protected Db2CompressOptionKeyword()
        {
        }
        /// <summary>
        /// Takes the source text alongside the kind and AtomMetadata; the text is forwarded
        /// unchanged to Db2Keyword.
        /// </summary>
        internal Db2CompressOptionKeyword(string text, CompressOption kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        internal Db2CompressOptionKeyword(CompressOption kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        public static implicit operator Db2CompressOptionKeyword(CompressOption kind)
        {
            return Miberia.DB2.Sql.Ast.Db2Emit.Instance.CompressOptionKeyword(kind);
        }
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<Miberia.DB2.Sql.Ast.Db2CompressOptionKeyword>
        {
            protected override Db2CompressOptionKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2CompressOptionKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
