/*
 * Represents a comparison operator as a Db2Operator node, storing a ComparisonOperator kind cast
 * to Operator. Unlike the keyword classes here, its parameterless constructor and Serializer are
 * private, so only this class reaches them. The Serializer is typed to Db2Operator while still
 * creating a Db2ComparisonOperator.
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
    public class Db2ComparisonOperator : Miberia.DB2.Sql.Ast.Db2Operator
    {
        private static readonly Zenletia.Common.Nil InitToken = Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        private const Int64 uniqueKey = 639276723740915616;
        protected override int AstType
        {
            get { return Miberia.DB2.Sql.Ast.Db2Constants.ComparisonOperator; }
        }
        private Db2ComparisonOperator()
        {
        }
        internal Db2ComparisonOperator(ComparisonOperator kind, ref EmitMetadata md)
            : base((Operator)kind, ref md)
        {
        }
        internal Db2ComparisonOperator(string text, ComparisonOperator kind, ref AtomMetadata md)
            : base(text, (Operator)kind, ref md)
        {
        }
        /// <summary>
        /// The parameter is named modifier but holds a ComparisonOperator; the conversion builds
        /// the node through Db2Emit.Instance.ComparisonOperator.
        /// </summary>
        public static implicit operator Db2ComparisonOperator(ComparisonOperator modifier)
        {
            return Miberia.DB2.Sql.Ast.Db2Emit.Instance.ComparisonOperator(modifier);
        }
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        private class Serializer : Zenletia.Common.AST.Atom.Serializer<Miberia.DB2.Sql.Ast.Db2Operator>
        {
            /// <summary>
            /// Declared to return Db2Operator, matching the serializer's type argument, while the
            /// object it creates is a Db2ComparisonOperator.
            /// </summary>
            protected override Db2Operator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2ComparisonOperator();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
