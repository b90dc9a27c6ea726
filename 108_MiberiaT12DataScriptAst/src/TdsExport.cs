/*
 * Abstract base for BTEQ export statements, holding an optional leading point and the EXPORT
 * keyword. Its constructors store fields without validation and come in filler, location-based and
 * error forms for subclasses to chain to. Copy hands off to CopyExport, so each concrete subclass
 * decides how its own type is copied with a changed point.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;


namespace Miberia.T12Data.Script.Ast
{
    using static TdsConstants;

    
    /// <summary>
    /// This class represents the following grammar rule: <br/>
    /// export : [POINT] &lt;EXPORT>
    /// </summary>
    [Category("BTEQ", true, false)]
    [GrammarElement("EXPORT", true, false)]
    public abstract class TdsExport : TdsStatWithPoint, ITdsScriptTopLevelStatement
    {
        public const string NodeName = "Export";

        public readonly TdsKeyword Export;

        /// <summary>
        /// The int parameter only separates this storing overload from the location-based one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsExport(Option<TdsOperator> point, TdsKeyword export, int __filler)
            : base(point, 0)
        {
            this.Export = export;
        }

        [ExcludeFromCodeCoverage]
        protected TdsExport(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword export)
            : base(ref locationInfo, point)
        {
            this.Export = export;
        }

        /// <summary>
        /// Error-node constructor that leaves Export null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsExport(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsExport(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsExport(ref LocationInfo locationInfo)
            : this(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsExport(PlainAtom node)
            : base(node)
        {
        }


        /// <summary>
        /// Each subclass implements this, and here Copy is its only caller, passing both arguments
        /// straight through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract TdsExport CopyExport(bool? point, ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public new TdsExport Copy(
            bool? point = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Returns whatever the subclass produces, typed as TdsExport.
            return CopyExport(point, trackerTokenSource);
        }
    }
}
