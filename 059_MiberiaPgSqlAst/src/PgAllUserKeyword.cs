/*
 * A keyword atom whose kind comes from the AllUserKeyword enum and is cast to the shared Keyword
 * enum in both internal constructors, one taking source text with atom metadata, the other emit
 * metadata. The parameterless constructor is protected, so subclasses can call it as well as the
 * nested Serializer; the implicit conversion builds instances through PgEmit.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
    public class PgAllUserKeyword : PgKeyword
    {
        protected PgAllUserKeyword() : base() { }

        internal PgAllUserKeyword(string text, AllUserKeyword kind, ref AtomMetadata md) : base(text, (Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        internal PgAllUserKeyword(AllUserKeyword kind, ref EmitMetadata md): base((Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        /// <summary>
        /// Being first among the static initializers, this reads PgLanguageServices.InitToken
        /// before nodeIndex is set.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        public static implicit operator PgAllUserKeyword(AllUserKeyword kind)
        {
            return PgEmit.Instance.AllUserKeyword(kind);
        }
      
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.AllUserKeyword; }
        }
        /// <summary>
        /// Fetched once at type initialization and returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723732262673L; 
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<PgAllUserKeyword>
        {
            protected override PgAllUserKeyword CreateObject(SerializerContext ctx)
            {
                return new PgAllUserKeyword();
            }
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
        }
    }
}
