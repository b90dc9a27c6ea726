/*
 * Abstract base for table-factor nodes. It holds an ordered Options sequence and offers type-based
 * lookup over it. HasOptionType and GetOption both scan Options by runtime type. Copy forwards to
 * CopyTableFactor, which each subclass implements. The error-node constructors leave Options
 * unassigned.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Linq;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlTableFactor : SqlTableReference
    {
        public readonly Sequence<ISqlTableFactorOption> Options;

        public const string NodeName = "TableFactor";

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected abstract SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// True when at least one element of Options is of type T; an empty sequence gives false.
        /// </summary>
        public bool HasOptionType<T>()
            where T : ISqlTableFactorOption
        {
            return Options.Any(x => x is T);
        }

        /// <summary>
        /// Returns the first element of type T in sequence order, so when two such options exist,
        /// the later one is never returned; with no match, the result is default(T), which is null
        /// for reference types.
        /// </summary>
        public T GetOption<T>()
            where T : ISqlTableFactorOption
        {
            foreach (var option in Options)
            {
                if (option is T)
                {
                    return (T)((T)option);
                }
            }
            return default(T);
        }


        /// <summary>
        /// Passes options through unchanged, null included; the subclass's CopyTableFactor decides
        /// what a null options value means.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTableFactor Copy(Sequence<ISqlTableFactorOption> options = default(Sequence<ISqlTableFactorOption>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyTableFactor((options), trackerTokenSource);
        }

        /// <summary>
        /// The int __filler only separates this overload; Options is stored exactly as passed.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlTableFactor(Sequence<ISqlTableFactorOption> options, int __filler) : base(default(int))
        {
            Options = options;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlTableFactor(ref LocationInfo locationInfo, Sequence<ISqlTableFactorOption> options) : base(ref locationInfo, false)
        {
            Options = options;
        }

        /// <summary>
        /// This and the error-node constructors below never assign Options.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected SqlTableFactor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        // ctor(text) for error nodes
        protected SqlTableFactor(Sequence<PlainAtom> text) : base(text)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        // ctor(ref locationInfo) for error nodes
        protected SqlTableFactor(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected SqlTableFactor(PlainAtom node) : base(node)
        {
        }
    }
}
