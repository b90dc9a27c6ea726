/*
 * Abstract base for Oracle SQL clause nodes. It forwards each constructor form to SqlClause and
 * ties every subclass to OraLanguageServices.Instance through Services.
 */
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public abstract class OraClause : SqlClause, IOraAst
    {
        public new const string NodeName = "Clause";

        private static readonly Nil InitToken;

        /// <summary>
        /// Reads OraLanguageServices.InitToken once, before any clause instance can exist.
        /// </summary>
        static OraClause()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraClause( int __filler )
            : base( 0 )
        {
            // Discarded read of the static field, which each constructor repeats. Touching the
            // field guarantees that the static constructor above has already run.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraClause( ref LocationInfo locationInfo, bool isError )
            : base( ref locationInfo, isError )
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraClause( Sequence<PlainAtom> text )
            : base( text )
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraClause( ref LocationInfo locationInfo )
            : base( ref locationInfo, true )
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraClause( PlainAtom node )
            : base( node )
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }
    }
}
