/*
 * Holds a CharCharacterIntInteger kind as a keyword node of the DB2 syntax tree. It follows the
 * same pattern as the other keyword classes here: an AST type constant, a per-type node index, two
 * internal constructors feeding Db2Keyword, an implicit conversion routed through
 * Db2Emit.Instance, and a MEF-exported serializer keyed by a fixed constant.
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
    /// Because of ExcludeFromCodeCoverage, coverage tools skip this class.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public class Db2CharCharacterIntIntegerKeyword : Miberia.DB2.Sql.Ast.Db2Keyword
    {
        private static readonly Zenletia.Common.Nil InitToken = Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary>
        /// Returned by the nested Serializer's Key. As a compile-time constant, every build reports
        /// the same value.
        /// </summary>
        private const Int64 uniqueKey = 639276723740914996;
        protected override int AstType
        {
            get { return Miberia.DB2.Sql.Ast.Db2Constants.CharCharacterIntIntegerKeyword; }
        }
        protected Db2CharCharacterIntIntegerKeyword()
        {
        }
        internal Db2CharCharacterIntIntegerKeyword(string text, CharCharacterIntInteger kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        /// <summary>
        /// Used when a node is made from the kind alone, with EmitMetadata instead of source text.
        /// </summary>
        internal Db2CharCharacterIntIntegerKeyword(CharCharacterIntInteger kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        public static implicit operator Db2CharCharacterIntIntegerKeyword(CharCharacterIntInteger kind)
        {
            return Miberia.DB2.Sql.Ast.Db2Emit.Instance.CharCharacterIntIntegerKeyword(kind);
        }
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<Miberia.DB2.Sql.Ast.Db2CharCharacterIntIntegerKeyword>
        {
            protected override Db2CharCharacterIntIntegerKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2CharCharacterIntIntegerKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
