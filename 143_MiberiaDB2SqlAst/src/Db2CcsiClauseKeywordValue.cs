/*
 * Represents one CcsiClauseKeywordValue kind as a Db2Keyword node in the DB2 syntax tree.
 * Instances come from source text with AtomMetadata, from the kind alone with EmitMetadata, or
 * from an implicit conversion through Db2Emit.Instance. The nested Serializer builds empty
 * instances through the parameterless constructor.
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
    public class Db2CcsiClauseKeywordValue : Miberia.DB2.Sql.Ast.Db2Keyword
    {
        private static readonly Zenletia.Common.Nil InitToken = Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;
        /// <summary>
        /// Fetched once when the type is initialized, after InitToken, because static initializers
        /// run in textual order. Every instance shares it through NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        private const Int64 uniqueKey = 639276723740914687;
        protected override int AstType
        {
            get { return Miberia.DB2.Sql.Ast.Db2Constants.CcsiClauseKeywordValue; }
        }
        protected Db2CcsiClauseKeywordValue()
        {
        }
        /// <summary>
        /// The kind is cast to Keyword so the shared Db2Keyword constructor can take it; the text
        /// and metadata go straight to the base.
        /// </summary>
        internal Db2CcsiClauseKeywordValue(string text, CcsiClauseKeywordValue kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        internal Db2CcsiClauseKeywordValue(CcsiClauseKeywordValue kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        public static implicit operator Db2CcsiClauseKeywordValue(CcsiClauseKeywordValue kind)
        {
            return Miberia.DB2.Sql.Ast.Db2Emit.Instance.CcsiClauseKeywordValue(kind);
        }
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<Miberia.DB2.Sql.Ast.Db2CcsiClauseKeywordValue>
        {
            protected override Db2CcsiClauseKeywordValue CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2CcsiClauseKeywordValue();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
