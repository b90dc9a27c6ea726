/*
 * Defines a node that stores a ConditionInformationKeyword kind through the Db2Keyword base and
 * reports Db2Constants.ConditionInformationKeyword as its AST type. Nodes are built by the
 * internal constructors, by implicit conversion through Db2Emit.Instance, or as empty shells by
 * the MEF-exported Serializer.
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
    public class Db2ConditionInformationKeyword : Miberia.DB2.Sql.Ast.Db2Keyword
    {
        private static readonly Zenletia.Common.Nil InitToken = Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        private const Int64 uniqueKey = 639276723740915929;
        protected override int AstType
        {
            get { return Miberia.DB2.Sql.Ast.Db2Constants.ConditionInformationKeyword; }
        }
        protected Db2ConditionInformationKeyword()
        {
        }
        /// <summary>
        /// The enum parameter shares its name with this class minus the Db2 prefix. It is cast to
        /// Keyword before reaching the base constructor.
        /// </summary>
        internal Db2ConditionInformationKeyword(string text, ConditionInformationKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        internal Db2ConditionInformationKeyword(ConditionInformationKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        public static implicit operator Db2ConditionInformationKeyword(ConditionInformationKeyword kind)
        {
            return Miberia.DB2.Sql.Ast.Db2Emit.Instance.ConditionInformationKeyword(kind);
        }
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        /// <summary>
        /// ISerializerDelegate is the MEF contract, so the serializer becomes available to any
        /// container composing that contract.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<Miberia.DB2.Sql.Ast.Db2ConditionInformationKeyword>
        {
            protected override Db2ConditionInformationKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2ConditionInformationKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
