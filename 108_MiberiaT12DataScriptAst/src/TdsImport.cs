/*
 * Abstract base for IMPORT statement nodes. It holds the Import keyword, and its base class holds
 * the optional point operator. Subclasses supply copying through CopyImport and may override
 * GetFile and GetSeparator, which return null here.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    [GrammarElementAttribute("IMPORT")]
    [CategoryAttribute("BTEQ")]
    public abstract class TdsImport : TdsStatWithPoint, IBteqAst
    {
        /// <summary>
        /// This stays null in nodes built by the error, text and PlainAtom constructors, because
        /// those never assign it.
        /// </summary>
        public readonly TdsKeyword Import;

        public const string NodeName = "Import";

        [ExcludeFromCodeCoverage]
        protected TdsImport(Option<TdsOperator> point, TdsKeyword import, int __filler) : base(point, 0)
        {
            Import = import;
        }

        [ExcludeFromCodeCoverage]
        protected TdsImport(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword import) : base(ref locationInfo, point)
        {
            Import = import;
        }

        [ExcludeFromCodeCoverage]
        protected TdsImport(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected TdsImport(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected TdsImport(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsImport(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected abstract TdsImport CopyImport(bool? point, ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// Copy passes both arguments unchanged to the subclass's CopyImport, which decides how
        /// point is applied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsImport Copy(bool? point = default, ICopyTrackerTokenSource trackerTokenSource = default) => CopyImport(point, trackerTokenSource);

        /// <summary>
        /// Callers must handle null here when a subclass has no file to report.
        /// </summary>
        public virtual TdsFileOrDdName GetFile() => null;

        public virtual string GetSeparator() => null;
    }
}
