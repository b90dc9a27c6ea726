/*
 * Models the check-constraint keyword node of the DB2 syntax tree and stores a
 * UniqueCheckConstraint kind through the Db2Keyword base. Its implicit conversion routes through
 * Db2Emit.Instance.CheckConstraintKeyword, and its MEF-exported Serializer recreates instances
 * from the parameterless constructor.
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
    public class Db2CheckConstraintKeyword : Miberia.DB2.Sql.Ast.Db2Keyword
    {
        private static readonly Zenletia.Common.Nil InitToken = Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        private const Int64 uniqueKey = 639276723740915153;
        protected override int AstType
        {
            get { return Miberia.DB2.Sql.Ast.Db2Constants.CheckConstraintKeyword; }
        }
        protected Db2CheckConstraintKeyword()
        {
        }
        /// <summary>
        /// The kind's type is UniqueCheckConstraint. The cast to Keyword lets the base constructor
        /// accept it, together with the original text.
        /// </summary>
        internal Db2CheckConstraintKeyword(string text, UniqueCheckConstraint kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        internal Db2CheckConstraintKeyword(UniqueCheckConstraint kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        public static implicit operator Db2CheckConstraintKeyword(UniqueCheckConstraint kind)
        {
            return Miberia.DB2.Sql.Ast.Db2Emit.Instance.CheckConstraintKeyword(kind);
        }
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        /// <summary>
        /// Exporting under ISerializerDelegate lets a MEF container find this serializer by
        /// contract without explicit registration.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<Miberia.DB2.Sql.Ast.Db2CheckConstraintKeyword>
        {
            /// <summary>
            /// Creates a bare instance; this is the only use of the protected parameterless
            /// constructor in this class.
            /// </summary>
            protected override Db2CheckConstraintKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2CheckConstraintKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
