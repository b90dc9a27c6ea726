/*
 * Abstract base for DB2 subquery table definition nodes, placed under the ANSI SQL table contents
 * source. It adds no children and only passes its constructors to the base, so normal, error and
 * raw-text nodes can be built.
 */
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    abstract public class Db2SubqueryTableDefinition : SqlTableContentsSource
    {
#pragma warning disable 0414
#pragma warning disable 0169
        /// <summary>
        /// Each constructor reads this field, which makes its initializer load the DB2 InitToken
        /// first.
        /// </summary>
        static readonly Nil InitToken = Db2LanguageServices.InitToken;
#pragma warning restore 0414
#pragma warning restore 0169

        public const string NodeName = "SubqueryTableDefinition";

        /// <summary>
        /// The int parameter only tells this overload apart from the others.
        /// </summary>
        protected Db2SubqueryTableDefinition(int __filler)
            : base(0)
        {
            _ = InitToken;
        }

        protected Db2SubqueryTableDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        protected Db2SubqueryTableDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        protected Db2SubqueryTableDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected Db2SubqueryTableDefinition(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Subclasses report the DB2 language services singleton unless they override this.
        /// </summary>
        public override LanguageServices Services
        {
            get
            {
                return Db2LanguageServices.Instance;
            }
        }
    }
}
