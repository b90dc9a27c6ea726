/*
 * Abstract base for the drop actions that may appear after DROP in an ALTER TABLE. It holds the
 * optional clause that every action shares and gives subclasses constructors for validated,
 * located, error, text and atom nodes. The public Copy hands off to the subclass's CopyDropAction,
 * so the caller gets back a node of the concrete type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Spark.Sql.Ast
{
    public abstract class SparkDropAction : SparkCompound
    {
        /// <summary>
        /// Subclasses put this member in their own slot list, serializer and builder;
        /// SparkDropConstraint exposes it as slot 1.
        /// </summary>
        public readonly Option<Miberia.AnsiSql.AST.SqlIfNotExists> IfExist;

        /// <summary>
        /// The int argument is never read. It only picks this overload, which derived unvalidated
        /// constructors use, including the path taken by deserialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDropAction(Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExist, int __filler)
        :
        base(0)
        {
            this.IfExist = ifExist;
        }
        [ExcludeFromCodeCoverage]
        protected SparkDropAction(ref LocationInfo locationInfo, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExist)
        :
        base(ref locationInfo, false)
        {
            this.IfExist = ifExist;
        }
        /// <summary>
        /// Error constructor: IfExist keeps its default value, and the caller chooses whether the
        /// node is flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDropAction(ref LocationInfo locationInfo, bool isError)
        :
        base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SparkDropAction(Sequence<PlainAtom> text) : base(text) {
        }
        [ExcludeFromCodeCoverage]
        protected SparkDropAction(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected SparkDropAction(PlainAtom node) : base(node) {
        }
        /// <summary>
        /// Passing null for ifExist means keep the current clause. An Option that is present but
        /// empty replaces the clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract SparkDropAction CopyDropAction(Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifExist, ICopyTrackerTokenSource trackerTokenSource);
        [ExcludeFromCodeCoverage]
        public SparkDropAction Copy(Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifExist = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyDropAction(ifExist, trackerTokenSource);
        }
        public const string NodeName = "DropAction";
    }
}
