/*
 * Represents a CurrentClientKeyword kind as a keyword node of the DB2 syntax tree, with
 * Db2Constants.CurrentClientKeywordValue as its AST type. The implicit conversion calls
 * Db2Emit.Instance.CurrentClientKeywordValue, and the nested Serializer rebuilds instances
 * starting from the parameterless constructor.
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
    public class Db2CurrentClientKeywordValue : Miberia.DB2.Sql.Ast.Db2Keyword
    {
        /// <summary>
        /// Assigned at type initialization ahead of nodeIndex, since C# runs static field
        /// initializers in textual order.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        private const Int64 uniqueKey = 639276723740916109;
        protected override int AstType
        {
            get { return Miberia.DB2.Sql.Ast.Db2Constants.CurrentClientKeywordValue; }
        }
        protected Db2CurrentClientKeywordValue()
        {
        }
        internal Db2CurrentClientKeywordValue(string text, CurrentClientKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        /// <summary>
        /// This form takes no text, only the kind cast to Keyword and the EmitMetadata passed by
        /// reference.
        /// </summary>
        internal Db2CurrentClientKeywordValue(CurrentClientKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        public static implicit operator Db2CurrentClientKeywordValue(CurrentClientKeyword kind)
        {
            return Miberia.DB2.Sql.Ast.Db2Emit.Instance.CurrentClientKeywordValue(kind);
        }
        /// <summary>
        /// Returns the per-type index, so every instance reports the same value.
        /// </summary>
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<Miberia.DB2.Sql.Ast.Db2CurrentClientKeywordValue>
        {
            protected override Db2CurrentClientKeywordValue CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2CurrentClientKeywordValue();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
