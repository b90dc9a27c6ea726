/*
 * Provides the Codeunits keyword node of the DB2 syntax tree, holding a Codeunits kind cast to
 * Keyword in the Db2Keyword base. The two internal constructors differ in whether they receive
 * source text with AtomMetadata or EmitMetadata alone.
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
    public class Db2CodeunitsKeyword : Miberia.DB2.Sql.Ast.Db2Keyword
    {
        private static readonly Zenletia.Common.Nil InitToken = Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;
        /// <summary>
        /// Every Db2CodeunitsKeyword returns this same value from NodeIndex; it is taken from
        /// Atom.GetNodeIndex once per type, not per instance.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        private const Int64 uniqueKey = 639276723740915463;
        protected override int AstType
        {
            get { return Miberia.DB2.Sql.Ast.Db2Constants.CodeunitsKeyword; }
        }
        protected Db2CodeunitsKeyword()
        {
        }
        internal Db2CodeunitsKeyword(string text, Codeunits kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        internal Db2CodeunitsKeyword(Codeunits kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        public static implicit operator Db2CodeunitsKeyword(Codeunits kind)
        {
            return Miberia.DB2.Sql.Ast.Db2Emit.Instance.CodeunitsKeyword(kind);
        }
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        /// <summary>
        /// The Serializer is protected, so subclasses can reach it. It is typed to
        /// Db2CodeunitsKeyword, so CreateObject returns this exact type.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<Miberia.DB2.Sql.Ast.Db2CodeunitsKeyword>
        {
            protected override Db2CodeunitsKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2CodeunitsKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
