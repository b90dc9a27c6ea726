/*
 * Abstract base for the column element nodes of a materialized view column list, including the
 * alias node, and it adds no children of its own. Every constructor simply forwards to
 * OraCompound, offering the overloads that subclasses chain to: the filler form, the location
 * forms with and without an error flag, and the raw text and PlainAtom forms.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// <code>
    /// &lt;materialized_view_column_element&gt; ::= { &lt;alias&gt; | &lt;<see cref="OraMaterializedViewColumnPrimaryKey"/>&gt; }
    /// </code>
    /// </summary>
    public abstract class OraMaterializedViewColumnElement : OraCompound
    {
        public const string NodeName = "MaterializedViewColumnElement";

        /// <summary>
        /// The __filler value is ignored, and the base always receives 0.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMaterializedViewColumnElement(Int32 __filler)
            : base(0) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMaterializedViewColumnElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMaterializedViewColumnElement(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Shorthand that always marks the node as an error.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMaterializedViewColumnElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMaterializedViewColumnElement(PlainAtom node)
            : base(node) { }
    }
}
