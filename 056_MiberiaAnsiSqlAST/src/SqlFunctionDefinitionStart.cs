/*
 * Abstract base for the start of a function definition, holding only the Options sequence of start
 * options and implementing ISqlStartRoutineDefinition. The public Copy forwards to the abstract
 * CopyFunctionDefinitionStart. Each concrete subclass therefore decides how a copy is built,
 * including what a null options argument means.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlFunctionDefinitionStart : SqlCompound, ISqlStartRoutineDefinition
    {
        public readonly Sequence<SqlStartOption> Options;

        public const string NodeName = "FunctionDefinitionStart";

        [ExcludeFromCodeCoverage]
        protected abstract SqlFunctionDefinitionStart CopyFunctionDefinitionStart(Sequence<SqlStartOption> options, ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public SqlFunctionDefinitionStart Copy(Sequence<SqlStartOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyFunctionDefinitionStart(options, trackerTokenSource);
        }

        #region Class Initializers

        /// <summary>
        /// No constructor here null-checks options. The filler and location forms store it
        /// directly, and the error forms leave it unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlFunctionDefinitionStart(Sequence<SqlStartOption> options, int __filler) : base(0)
        {
            Options = options;
        }

        [ExcludeFromCodeCoverage]
        protected SqlFunctionDefinitionStart(ref LocationInfo locationInfo, Sequence<SqlStartOption> options) : base(ref locationInfo, false)
        {
            Options = options;
        }

        [ExcludeFromCodeCoverage]
        protected SqlFunctionDefinitionStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlFunctionDefinitionStart(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlFunctionDefinitionStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlFunctionDefinitionStart(PlainAtom node) : base(node)
        { }
        #endregion
    }
}
