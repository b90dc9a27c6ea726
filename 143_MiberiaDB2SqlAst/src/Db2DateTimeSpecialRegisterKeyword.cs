/*
 * Models a DateTimeSpecialRegister kind as a Db2Keyword node of the DB2 syntax tree. Two internal
 * constructors feed the Db2Keyword base, one with source text and AtomMetadata and one with
 * EmitMetadata. The implicit conversion and the MEF-exported Serializer are the other two ways to
 * get an instance.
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
    public class Db2DateTimeSpecialRegisterKeyword : Miberia.DB2.Sql.Ast.Db2Keyword
    {
        private static readonly Zenletia.Common.Nil InitToken = Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        private const Int64 uniqueKey = 639276723740916274;
        /// <summary>
        /// Returns the Db2Constants entry for this node type. The value comes from Db2Constants,
        /// not from the kind the node holds.
        /// </summary>
        protected override int AstType
        {
            get { return Miberia.DB2.Sql.Ast.Db2Constants.DateTimeSpecialRegisterKeyword; }
        }
        protected Db2DateTimeSpecialRegisterKeyword()
        {
        }
        internal Db2DateTimeSpecialRegisterKeyword(string text, DateTimeSpecialRegister kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        internal Db2DateTimeSpecialRegisterKeyword(DateTimeSpecialRegister kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        /// <summary>
        /// Assigning a DateTimeSpecialRegister value to a variable of this type runs this operator
        /// and yields the node that Db2Emit.Instance creates.
        /// </summary>
        public static implicit operator Db2DateTimeSpecialRegisterKeyword(DateTimeSpecialRegister kind)
        {
            return Miberia.DB2.Sql.Ast.Db2Emit.Instance.DateTimeSpecialRegisterKeyword(kind);
        }
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<Miberia.DB2.Sql.Ast.Db2DateTimeSpecialRegisterKeyword>
        {
            protected override Db2DateTimeSpecialRegisterKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2DateTimeSpecialRegisterKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
