/*
 * Abstract base for Teradata JSON temporal access expressions. It declares no children or
 * properties of its own, and each constructor only forwards its arguments to TdCompound, so every
 * node data item lives in derived types.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    using Miberia.AnsiSql.AST;

    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    
    /// <summary>
    /// Represents a Teradata JSON temporal access
    /// </summary>
    /// <remarks>
    /// Rule:
    ///     expression : @TD_ISO_TIMESTAMP | @TD_WITH_FLOOR_TIMESTAMP | @TD_WITH_CEIL_TIMESTAMP | @TD_TIMESTAMP | @TD_ISO_BUSDATE | @TD_WITH_FLOOR_BUSDATE | @TD_WITH_CEIL_BUSDATE | @TD_BUSDATE | @TD_BUSYEAR | @TD_BUSQUARTER | @TD_BUSMONTH | @TD_BUSWEEK
    /// </remarks>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification="Auto-generated.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Auto-generated.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Auto-generated.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification="Auto-generated.")]
    public abstract class TdJsonAccess : TdCompound
    {
        public new const string NodeName = "JsonAccess";

        /// <summary>
        /// The filler value is ignored, and 0 is always what reaches the base constructor.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdJsonAccess(int __filler)
            : base(0)
        {
            
        }

        /// <summary>
        /// Lets a derived type pass its own error flag through unchanged.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdJsonAccess(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Passes the raw text straight to the base class.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdJsonAccess(Sequence<PlainAtom> text)
            : base(text)
        {
            
        }

        /// <summary>
        /// This location-only form always passes true, so the resulting node is flagged as an
        /// error.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdJsonAccess(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            
        }

        /// <summary>
        /// Passes the single atom straight to the base class.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdJsonAccess(PlainAtom node)
            : base(node)
        {
            
        }
    }
}
