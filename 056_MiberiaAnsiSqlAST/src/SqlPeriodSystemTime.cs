using System.Linq;
#pragma warning disable 168 // variable declared but never used                                              
#pragma warning disable 219 // assigned but its value is never used                                        
#pragma warning disable 109 // Static member hides a non static member                                     

namespace Miberia.AnsiSql.AST {
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


/// <summary>
/// Class SqlPeriodSystemTime.
/// Implements the <see cref="SqlPeriodSpecification" />
/// </summary>
/// <seealso cref="SqlPeriodSpecification" />
public class SqlPeriodSystemTime : SqlPeriodSpecification {

    /// <summary>
    /// The system time
    /// </summary>
    public readonly SqlKeyword SystemTime;
    /// <summary>
    /// The node name
    /// </summary>
    public new const string NodeName = "PeriodSystemTime";

    /// <summary>
    /// The factory
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// The unique key
    /// </summary>
    private const long uniqueKey = 639276723486338543L;
    /// <summary>
    /// Initializes a new instance of the <see cref="SqlPeriodSystemTime"/> class.
    /// </summary>
    /// <param name="period">The period.</param>
    /// <param name="for">The for.</param>
    /// <param name="systemTime">The system time.</param>
    /// <exception cref="System.ArgumentNullException">Period
    /// or
    /// For
    /// or
    /// SystemTime
    /// or
    /// value</exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlPeriodSystemTime(
        SqlKeyword period,
        SqlKeyword @for,
        SqlKeyword systemTime)
    : this(MemberValidation(period, @for, systemTime) ? period : null, @for, systemTime, 0) {}

    /// <summary>
    /// Members the validation.
    /// </summary>
    /// <param name="period">The period.</param>
    /// <param name="for">The for.</param>
    /// <param name="systemTime">The system time.</param>
    /// <returns>System.Boolean.</returns>
    /// <exception cref="System.ArgumentNullException">Period
    /// or
    /// For
    /// or
    /// SystemTime
    /// or
    /// value</exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword period, SqlKeyword @for, SqlKeyword systemTime) {
        // Only the first null is reported, in the order Period, For, SystemTime.
        var paramName = period == null ? nameof(Period) :
            @for == null ? nameof(For) :
            systemTime == null ? nameof(SystemTime) :
            null;
    
        // Throwing here stops the chain before the base constructor stores Period and For.
        if(paramName != null) {
            throw new ArgumentNullException(paramName, "SqlPeriodSystemTime must not contain null members.");
        }
    
        // This always returns true, which lets the check sit inside the this(...) initializer.
        return true;
    }

    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodSystemTime"/> class from being created.
    /// </summary>
    /// <param name="period">The period.</param>
    /// <param name="for">The for.</param>
    /// <param name="systemTime">The system time.</param>
    /// <param name="__filler">The filler.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlPeriodSystemTime(SqlKeyword period, SqlKeyword @for, SqlKeyword systemTime, int __filler)
    : base (period, @for, 0) {
        // Period and For are stored by the base. This constructor performs no null check, and the
        // serializer depends on that.
        SystemTime = systemTime;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlPeriodSystemTime"/> class.
    /// </summary>
    /// <param name="period">The period.</param>
    /// <param name="for">The for.</param>
    /// <param name="systemTime">The system time.</param>
    /// <param name="locationInfo">The location information.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlPeriodSystemTime(
        SqlKeyword period,
        SqlKeyword @for,
        SqlKeyword systemTime, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(period, @for, systemTime) ? period : null, @for, systemTime)
    { }

    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodSystemTime"/> class from being created.
    /// </summary>
    /// <param name="locationInfo">The location information.</param>
    /// <param name="period">The period.</param>
    /// <param name="for">The for.</param>
    /// <param name="systemTime">The system time.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlPeriodSystemTime(ref LocationInfo locationInfo,
        SqlKeyword period,
        SqlKeyword @for,
        SqlKeyword systemTime) : base (ref locationInfo, period, @for) {
        // This path does not validate; only the internal overload that forwards here checks for
        // nulls.
        SystemTime = systemTime;
    }

    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodSystemTime"/> class from being created.
    /// </summary>
    /// <param name="locationInfo">The location information.</param>
    /// <param name="isError">if set to <c>true</c> [is error].</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected  SqlPeriodSystemTime(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }

    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodSystemTime"/> class from being created.
    /// </summary>
    /// <param name="text">The text.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlPeriodSystemTime(Sequence<PlainAtom> text) 
        : base(text) {}

    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodSystemTime"/> class from being created.
    /// </summary>
    /// <param name="locationInfo">The location information.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlPeriodSystemTime(ref LocationInfo locationInfo) 
        : base(ref locationInfo, true) {}
    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodSystemTime"/> class from being created.
    /// </summary>
    /// <param name="node">The node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlPeriodSystemTime(PlainAtom node) 
        : base(node) {}

    /// <summary>
    /// Gets the type of the ast.
    /// </summary>
    /// <value>The type of the ast.</value>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return Miberia.AnsiSql.AST.SqlConstants.PeriodSystemTime; } }

    /// <summary>
    /// Gets the slot.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="slot">The slot.</param>
    /// <returns>System.Int32.</returns>
    /// <exception cref="System.ArgumentException">Index out of bounds</exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        // Slot order is Period, For, SystemTime, matching SlotCount (3). Any other index throws.
        switch(index) {
            case 0: return slot.Fill(Period);
            case 1: return slot.Fill(For);
            case 2: return slot.Fill(SystemTime);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }
    /// <summary>
    /// Gets the size of the slot.
    /// </summary>
    /// <value>The size of the slot.</value>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }


# region Factory
    /// <summary>
    /// Gets the factory.
    /// </summary>
    /// <value>The factory.</value>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new static Factory<SqlPeriodSystemTime, Builder> Factory {
        // The factory is built on first access and reused afterwards.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Copies the period specification.
    /// </summary>
    /// <param name="trackerTokenSource">The tracker token source.</param>
    /// <returns>SqlPeriodSpecification.</returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SqlPeriodSpecification CopyPeriodSpecification
        (ICopyTrackerTokenSource trackerTokenSource) {
        // Inside this class, this call resolves to the new Copy below, not back to the base Copy,
        // so it does not recurse.
        return Copy(trackerTokenSource);
    }

    /// <summary>
    /// The period system time period for
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new SqlPeriodSystemTime Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
        // All three keywords are reused unchanged; this copy offers no overrides.
        var result = (Miberia.AnsiSql.AST.SqlPeriodSystemTime) SqlEmit.Instance.CreatePeriodSystemTime(Period, For, SystemTime);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Replaces the specified CTX.
    /// </summary>
    /// <param name="ctx">The CTX.</param>
    /// <returns>Compound.</returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        // Each keyword goes through the replacer context, and a fresh node is always emitted.
        return SqlEmit.Instance.CreatePeriodSystemTime
            ( ctx.Apply(Period)
            , ctx.Apply(For)
            , ctx.Apply(SystemTime)
            );
    }

    /// <summary>
    /// Class NodeFactory.
    /// Implements the <see cref="Artinsoft.Common.AST.Factory{SqlPeriodSystemTime, Builder}" />
    /// </summary>
    /// <seealso cref="Artinsoft.Common.AST.Factory{SqlPeriodSystemTime, Builder}" />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class NodeFactory : Zenletia.Common.AST.Factory<SqlPeriodSystemTime, Builder> {
        protected override SqlPeriodSystemTime CreateErrorNode
            (ref LocationInfo location) {
            // This uses the constructor that marks the node as an error.
            return new SqlPeriodSystemTime(ref location);
        }

        protected override SqlPeriodSystemTime CreateErrorNode
            (Sequence<PlainAtom> text) {
            // The error node keeps the raw text it was built from.
            return new SqlPeriodSystemTime(text);
        }

        public override SqlPeriodSystemTime.Builder CreateBuilder
            (SqlPeriodSystemTime node) {
            // Giving the node as origin makes BuildImpl return a copy of it.
            return new SqlPeriodSystemTime.Builder(node);
        }
    }
#endregion Factory
#region Serialization

    /// <summary>
    /// Class Serializer.
    /// Implements the <see cref="Artinsoft.Common.AST.Compound.CompoundSerializer{Miberia.AnsiSql.AST.SqlPeriodSystemTime}" />
    /// </summary>
    /// <seealso cref="Artinsoft.Common.AST.Compound.CompoundSerializer{Miberia.AnsiSql.AST.SqlPeriodSystemTime}" />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.AnsiSql.AST.SqlPeriodSystemTime>
    {
        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// Writes the children.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The CTX.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override void WriteChildren(Miberia.AnsiSql.AST.SqlPeriodSystemTime node, SerializerContext ctx) {
            // The order Period, For, SystemTime must match the reads in CreateObject.
            ctx.Write(node.Period);
            ctx.Write(node.For);
            ctx.Write(node.SystemTime);
        }

        /// <summary>
        /// Creates the object.
        /// </summary>
        /// <param name="ctx">The CTX.</param>
        /// <returns>Miberia.AnsiSql.AST.SqlPeriodSystemTime.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Miberia.AnsiSql.AST.SqlPeriodSystemTime CreateObject(SerializerContext ctx) {
            // The three reads are evaluated left to right, in write order. The filler constructor
            // skips validation.
            return new SqlPeriodSystemTime((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }
    }
#endregion Serialization

    /// <summary>
    /// Class Builder.
    /// Implements the <see cref="Artinsoft.Common.AST.CompoundBuilder{SqlPeriodSystemTime}" />
    /// </summary>
    /// <seealso cref="Artinsoft.Common.AST.CompoundBuilder{SqlPeriodSystemTime}" />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    new public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.AnsiSql.AST.SqlPeriodSystemTime> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Builder"/> class.
        /// </summary>
        /// <param name="origin">The origin.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Builder(Miberia.AnsiSql.AST.SqlPeriodSystemTime origin = null) : base(origin) {
        }

        /// <summary>
        /// Gets the type identifier.
        /// </summary>
        /// <value>The type identifier.</value>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override int TypeId { get { return Miberia.AnsiSql.AST.SqlConstants.PeriodSystemTime; } }

        /// <summary>
        /// Builds the implementation.
        /// </summary>
        /// <returns>SqlPeriodSystemTime.</returns>
        /// <exception cref="System.Exception"></exception>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Miberia.AnsiSql.AST.SqlPeriodSystemTime BuildImpl() {
            // The builder has no members, so a build with an origin is a plain copy of that
            // origin.
            if(this.Origin != null) {
                return this.Origin.Copy(CopyTrackerToken);
            }
            try {
                // Without an origin, only the comments are passed; the keywords come from the
                // emitter.
                return SqlEmit.Instance.PeriodSystemTime
                    ( this.Comments
                    );
            } catch(ArgumentNullException e) {
                // A null failure from the emitter is reported as the builder's missing-member
                // exception.
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
} // end of namespace Miberia.AnsiSql.AST
