/*
 * A keyword atom for ClusterOidsKeyword kinds, cast to the shared Keyword enum by both internal
 * constructors, which take either emit metadata or source text with atom metadata. The implicit
 * conversion from a kind delegates to PgEmit, and the nested Serializer, exported as an
 * ISerializerDelegate, begins from the private parameterless constructor.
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
    public class PgClusterOidsKeyword : PgKeyword
    {
        PgClusterOidsKeyword() : base() { }

        internal PgClusterOidsKeyword(ClusterOidsKeyword kind, ref EmitMetadata md): base((Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        internal PgClusterOidsKeyword(string text, ClusterOidsKeyword kind, ref AtomMetadata md) : base(text, (Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        /// <summary>
        /// As the first static initializer, this reads PgLanguageServices.InitToken before
        /// nodeIndex is assigned.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        public static implicit operator PgClusterOidsKeyword(ClusterOidsKeyword kind)
        {
            return PgEmit.Instance.ClusterOidsKeyword(kind);
        }
      
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.ClusterOidsKeyword; }
        }
        /// <summary>
        /// Set once when the type initializes and shared by all instances through NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Reported as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723732263144L; 
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<PgClusterOidsKeyword>
        {
            protected override PgClusterOidsKeyword CreateObject(SerializerContext ctx)
            {
                return new PgClusterOidsKeyword();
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
