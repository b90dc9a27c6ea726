using System.Linq;
#pragma warning disable 168 // variable declared but never used                                              
#pragma warning disable 219 // assigned but its value is never used                                        
#pragma warning disable 109 // Static member hides a non static member                                     

namespace Miberia.AnsiSql.AST {
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


/// <summary>
/// Class SqlPeriodSpecification.
/// Implements the <see cref="SqlCompound" />
/// </summary>
/// <seealso cref="SqlCompound" />
public abstract class SqlPeriodSpecification : SqlCompound {

    /// <summary>
    /// The period
    /// </summary>
    public readonly SqlKeyword Period;
    /// <summary>
    /// The for
    /// </summary>
    public readonly SqlKeyword For;
    /// <summary>
    /// The node name
    /// </summary>
    public new const string NodeName = "PeriodSpecification";

    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodSpecification"/> class from being created.
    /// </summary>
    /// <param name="period">The period.</param>
    /// <param name="for">The for.</param>
    /// <param name="__filler">The filler.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlPeriodSpecification(SqlKeyword period, SqlKeyword @for, int __filler)
    : base (0) {
        // The base type does not check for nulls; each concrete subclass validates before it
        // reaches this constructor.
        Period = period;
        For = @for;
    }

    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodSpecification"/> class from being created.
    /// </summary>
    /// <param name="locationInfo">The location information.</param>
    /// <param name="period">The period.</param>
    /// <param name="for">The for.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlPeriodSpecification(ref LocationInfo locationInfo,
        SqlKeyword period,
        SqlKeyword @for) : base (ref locationInfo, false) {
        // This is the located variant. Like the filler constructor, it stores the keywords as
        // given.
        Period = period;
        For = @for;
    }

    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodSpecification"/> class from being created.
    /// </summary>
    /// <param name="locationInfo">The location information.</param>
    /// <param name="isError">if set to <c>true</c> [is error].</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected  SqlPeriodSpecification(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }

    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodSpecification"/> class from being created.
    /// </summary>
    /// <param name="text">The text.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlPeriodSpecification(Sequence<PlainAtom> text) 
        : base(text) {}

    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodSpecification"/> class from being created.
    /// </summary>
    /// <param name="locationInfo">The location information.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlPeriodSpecification(ref LocationInfo locationInfo) 
        : base(ref locationInfo, true) {}
    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodSpecification"/> class from being created.
    /// </summary>
    /// <param name="node">The node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlPeriodSpecification(PlainAtom node) 
        : base(node) {}

    /// <summary>
    /// Copies the period specification.
    /// </summary>
    /// <param name="trackerTokenSource">The tracker token source.</param>
    /// <returns>SqlPeriodSpecification.</returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected abstract SqlPeriodSpecification CopyPeriodSpecification(ICopyTrackerTokenSource trackerTokenSource);


    /// <summary>
    /// The period specification period for
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlPeriodSpecification Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
        // This method is not virtual but forwards to the abstract hook, so a caller holding the
        // base type still gets a copy of the concrete subtype.
        return CopyPeriodSpecification(trackerTokenSource);
    }
}
} // end of namespace Miberia.AnsiSql.AST
