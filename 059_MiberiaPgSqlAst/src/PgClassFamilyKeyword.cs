/*
 * A keyword atom for PgClassFamilyKeywords kinds; both internal constructors cast the kind to the
 * shared Keyword enum, pairing it with emit metadata or with source text and atom metadata.
 * Instances are produced by PgEmit, including through the implicit conversion from a kind, and the
 * exported Serializer recreates them from the private parameterless constructor.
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
    public class PgClassFamilyKeyword : PgKeyword
    {
        PgClassFamilyKeyword() : base() { }

        internal PgClassFamilyKeyword(PgClassFamilyKeywords kind, ref EmitMetadata md): base((Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        internal PgClassFamilyKeyword(string text, PgClassFamilyKeywords kind, ref AtomMetadata md) : base(text, (Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        /// <summary>
        /// Static initializers run in textual order, so PgLanguageServices.InitToken is read before
        /// nodeIndex gets its value.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        public static implicit operator PgClassFamilyKeyword(PgClassFamilyKeywords kind)
        {
            return PgEmit.Instance.ClassFamilyKeyword(kind);
        }
      
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.ClassFamilyKeyword; }
        }
        /// <summary>
        /// Obtained once for the class by Atom.GetNodeIndex and returned by every instance's
        /// NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// The constant behind Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723732262985L; 
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<PgClassFamilyKeyword>
        {
            protected override PgClassFamilyKeyword CreateObject(SerializerContext ctx)
            {
                return new PgClassFamilyKeyword();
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
