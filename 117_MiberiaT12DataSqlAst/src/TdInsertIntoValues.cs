/*
 * Abstract base for this dialect's insert-values nodes: every constructor forwards to
 * SqlInsertIntoValues and reads InitToken, and Services reports TdLanguageServices.Instance.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// An InsertIntoValues is implicit generic InsertIntoValues.
    /// </summary>
    public abstract class TdInsertIntoValues : SqlInsertIntoValues, IT12DataAst
    {
        /// <summary>
        /// Reading InitToken runs the static constructor below if it has not yet run, so
        /// TdLanguageServices is initialized before any derived node is built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdInsertIntoValues(int __filler) : base(0) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected TdInsertIntoValues(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected TdInsertIntoValues(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        /// <summary>
        /// The location-only form always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdInsertIntoValues(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected TdInsertIntoValues(PlainAtom node) : base(node) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        public const string NodeName = "InsertIntoValues";

        static readonly Nil InitToken;

        static TdInsertIntoValues()
        {
            InitToken = TdLanguageServices.InitToken;
        }
    } // TdInsertIntoValues
} // namespace Miberia.T12Data.Sql.Ast
