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
/// Class SqlPeriodAsteriskedIdentifier.
/// Implements the <see cref="SqlCompound" />
/// </summary>
/// <seealso cref="SqlCompound" />
public class SqlPeriodAsteriskedIdentifier : SqlCompound {

    /// <summary>
    /// The dot
    /// </summary>
    public readonly SqlOperator Dot;
    /// <summary>
    /// The asteriske denfitier
    /// </summary>
    public readonly SqlAsteriskedIdentifier AsteriskedIdenfitier;
    /// <summary>
    /// The node name
    /// </summary>
    public new const string NodeName = "PeriodAsteriskedIdentifier";

    /// <summary>
    /// The factory
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// The unique key
    /// </summary>
    private const long uniqueKey = 639276723486336949L;
    /// <summary>
    /// Initializes a new instance of the <see cref="SqlPeriodAsteriskedIdentifier"/> class.
    /// </summary>
    /// <param name="dot">The dot.</param>
    /// <param name="asteriskedIdenfitier">The asteriske denfitier.</param>
    /// <exception cref="System.ArgumentNullException">Dot
    /// or
    /// asteriskedIdenfitier
    /// or
    /// value</exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlPeriodAsteriskedIdentifier(
        SqlOperator dot,
        SqlAsteriskedIdentifier asteriskedIdenfitier)
    : this(MemberValidation(dot, asteriskedIdenfitier) ? dot : null, asteriskedIdenfitier, 0) {}

    /// <summary>
    /// Members the validation.
    /// </summary>
    /// <param name="dot">The dot.</param>
    /// <param name="asteriskedIdenfitier">The asteriske denfitier.</param>
    /// <returns>System.Boolean.</returns>
    /// <exception cref="System.ArgumentNullException">Dot
    /// or
    /// asteriskedIdenfitier
    /// or
    /// value</exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlOperator dot, SqlAsteriskedIdentifier asteriskedIdenfitier) {
        // Only the first null member is reported, checked in declaration order: Dot before
        // AsteriskedIdenfitier.
        var paramName = dot == null ? nameof(Dot) :
            asteriskedIdenfitier == null ? nameof(AsteriskedIdenfitier) :
            null;
    
        // A non-null name means validation failed. Throwing here stops the chained constructor
        // before any field is assigned.
        if(paramName != null) {
            throw new ArgumentNullException(paramName, "SqlPeriodAsteriskedIdentifier must not contain null members.");
        }
    
        // This always returns true. It exists only so validation can run inside the
        // constructor-chaining expression ahead of the base constructor.
        return true;
    }

    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodAsteriskedIdentifier"/> class from being created.
    /// </summary>
    /// <param name="dot">The dot.</param>
    /// <param name="asteriskedIdenfitier">The asteriske denfitier.</param>
    /// <param name="__filler">The filler.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlPeriodAsteriskedIdentifier(SqlOperator dot, SqlAsteriskedIdentifier asteriskedIdenfitier, int __filler)
    : base (0) {
        // This constructor does not validate; the int filler only separates its signature from the
        // validating internal one. The serializer relies on it, so deserialized nodes skip the
        // null checks.
        Dot = dot;
        AsteriskedIdenfitier = asteriskedIdenfitier;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlPeriodAsteriskedIdentifier"/> class.
    /// </summary>
    /// <param name="dot">The dot.</param>
    /// <param name="asteriskedIdenfitier">The asteriske denfitier.</param>
    /// <param name="locationInfo">The location information.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlPeriodAsteriskedIdentifier(
        SqlOperator dot,
        SqlAsteriskedIdentifier asteriskedIdenfitier, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(dot, asteriskedIdenfitier) ? dot : null, asteriskedIdenfitier)
    { }

    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodAsteriskedIdentifier"/> class from being created.
    /// </summary>
    /// <param name="locationInfo">The location information.</param>
    /// <param name="dot">The dot.</param>
    /// <param name="asteriskedIdenfitier">The asteriske denfitier.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlPeriodAsteriskedIdentifier(ref LocationInfo locationInfo,
        SqlOperator dot,
        SqlAsteriskedIdentifier asteriskedIdenfitier) : base (ref locationInfo, false) {
        // This path does not validate either; validation happens only in the internal overload
        // that forwards here.
        Dot = dot;
        AsteriskedIdenfitier = asteriskedIdenfitier;
    }

    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodAsteriskedIdentifier"/> class from being created.
    /// </summary>
    /// <param name="locationInfo">The location information.</param>
    /// <param name="isError">if set to <c>true</c> [is error].</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected  SqlPeriodAsteriskedIdentifier(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }

    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodAsteriskedIdentifier"/> class from being created.
    /// </summary>
    /// <param name="text">The text.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlPeriodAsteriskedIdentifier(Sequence<PlainAtom> text) 
        : base(text) {}

    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodAsteriskedIdentifier"/> class from being created.
    /// </summary>
    /// <param name="locationInfo">The location information.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlPeriodAsteriskedIdentifier(ref LocationInfo locationInfo) 
        : base(ref locationInfo, true) {}
    /// <summary>
    /// Prevents a default instance of the <see cref="SqlPeriodAsteriskedIdentifier"/> class from being created.
    /// </summary>
    /// <param name="node">The node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlPeriodAsteriskedIdentifier(PlainAtom node) 
        : base(node) {}

    /// <summary>
    /// Gets the type of the ast.
    /// </summary>
    /// <value>The type of the ast.</value>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return Miberia.AnsiSql.AST.SqlConstants.PeriodAsteriskedIdentifier; } }

    /// <summary>
    /// Gets the slot.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="slot">The slot.</param>
    /// <returns>System.Int32.</returns>
    /// <exception cref="System.ArgumentException">Index out of bounds</exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        // Slot order is Dot, then AsteriskedIdenfitier, and must stay in step with SlotCount (2).
        // Any index outside 0..1 throws.
        switch(index) {
            case 0: return slot.Fill(Dot);
            case 1: return slot.Fill(AsteriskedIdenfitier);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }
    /// <summary>
    /// Gets the size of the slot.
    /// </summary>
    /// <value>The size of the slot.</value>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }


# region Factory
    /// <summary>
    /// Gets the factory.
    /// </summary>
    /// <value>The factory.</value>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new static Factory<SqlPeriodAsteriskedIdentifier, Builder> Factory {
        // The factory is created on first access and then reused for every later call.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Class NodeFactory.
    /// Implements the <see cref="Artinsoft.Common.AST.Factory{SqlPeriodAsteriskedIdentifier, Builder}" />
    /// </summary>
    /// <seealso cref="Artinsoft.Common.AST.Factory{SqlPeriodAsteriskedIdentifier, Builder}" />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class NodeFactory : Zenletia.Common.AST.Factory<SqlPeriodAsteriskedIdentifier, Builder> {
        /// <summary>
        /// Error nodes built from a location call the constructor that passes isError = true to the
        /// base.
        /// </summary>
        protected override SqlPeriodAsteriskedIdentifier CreateErrorNode
            (ref LocationInfo location) {
            return new SqlPeriodAsteriskedIdentifier(ref location);
        }

        /// <summary>
        /// Error nodes built from raw text keep that text through the base constructor.
        /// </summary>
        protected override SqlPeriodAsteriskedIdentifier CreateErrorNode
            (Sequence<PlainAtom> text) {
            return new SqlPeriodAsteriskedIdentifier(text);
        }

        /// <summary>
        /// Passing the node as origin makes the builder's BuildImpl copy it instead of emitting a
        /// new node.
        /// </summary>
        public override SqlPeriodAsteriskedIdentifier.Builder CreateBuilder
            (SqlPeriodAsteriskedIdentifier node) {
            return new SqlPeriodAsteriskedIdentifier.Builder(node);
        }
    }
#endregion Factory

    /// <summary>
    /// The period asteriske denfitier identifier
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlPeriodAsteriskedIdentifier Copy(SqlAsteriskedIdentifier asteriskedIdenfitier = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        // Dot always comes from this node and cannot be replaced here. A null argument keeps the
        // current AsteriskedIdenfitier.
        var result = (Miberia.AnsiSql.AST.SqlPeriodAsteriskedIdentifier) SqlEmit.Instance.CreatePeriodAsteriskedIdentifier(Dot, asteriskedIdenfitier ?? AsteriskedIdenfitier);
        // The copy is registered with the tracker source, which may be null, before it is
        // returned.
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
        // Each member is passed through the replacer context, and a new node is emitted even when
        // nothing changes.
        return SqlEmit.Instance.CreatePeriodAsteriskedIdentifier
            ( ctx.Apply(Dot)
            , ctx.Apply(AsteriskedIdenfitier)
            );
    }
#region Serialization

    /// <summary>
    /// Class Serializer.
    /// Implements the <see cref="Artinsoft.Common.AST.Compound.CompoundSerializer{Miberia.AnsiSql.AST.SqlPeriodAsteriskedIdentifier}" />
    /// </summary>
    /// <seealso cref="Artinsoft.Common.AST.Compound.CompoundSerializer{Miberia.AnsiSql.AST.SqlPeriodAsteriskedIdentifier}" />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.AnsiSql.AST.SqlPeriodAsteriskedIdentifier>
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
        protected override void WriteChildren(Miberia.AnsiSql.AST.SqlPeriodAsteriskedIdentifier node, SerializerContext ctx) {
            // The write order must match the read order in CreateObject: Dot first, then
            // AsteriskedIdenfitier.
            ctx.Write(node.Dot);
            ctx.Write(node.AsteriskedIdenfitier);
        }

        /// <summary>
        /// Creates the object.
        /// </summary>
        /// <param name="ctx">The CTX.</param>
        /// <returns>Miberia.AnsiSql.AST.SqlPeriodAsteriskedIdentifier.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Miberia.AnsiSql.AST.SqlPeriodAsteriskedIdentifier CreateObject(SerializerContext ctx) {
            // The reads are evaluated left to right, so they line up with WriteChildren. The
            // filler constructor skips null validation.
            return new SqlPeriodAsteriskedIdentifier((SqlOperator)ctx.Read(), (SqlAsteriskedIdentifier)ctx.Read(), 0);
        }
    }
#endregion Serialization

    /// <summary>
    /// Class Builder.
    /// Implements the <see cref="Artinsoft.Common.AST.CompoundBuilder{SqlPeriodAsteriskedIdentifier}" />
    /// </summary>
    /// <seealso cref="Artinsoft.Common.AST.CompoundBuilder{SqlPeriodAsteriskedIdentifier}" />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    new public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.AnsiSql.AST.SqlPeriodAsteriskedIdentifier> {
        /// <summary>
        /// The asteriske denfitier
        /// </summary>
        BaseBuilder.Member<Miberia.AnsiSql.AST.SqlAsteriskedIdentifier> asteriskedIdenfitier;

        /// <summary>
        /// Initializes a new instance of the <see cref="Builder"/> class.
        /// </summary>
        /// <param name="origin">The origin.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Builder(Miberia.AnsiSql.AST.SqlPeriodAsteriskedIdentifier origin = null) : base(origin) {
            // With no origin, the member stays unset until it is assigned. BuildImpl then reports
            // the missing member.
            if(origin != null) {
                // Dot has no builder member. It can only come from the origin, through Copy.
                this.asteriskedIdenfitier.Value = origin.AsteriskedIdenfitier;
            }
        }

        /// <summary>
        /// Gets the type identifier.
        /// </summary>
        /// <value>The type identifier.</value>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override int TypeId { get { return Miberia.AnsiSql.AST.SqlConstants.PeriodAsteriskedIdentifier; } }

# region Members
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Miberia.AnsiSql.AST.SqlAsteriskedIdentifier AsteriskedIdenfitier {
            // This returns the stored value. It is null when no origin was given and nothing has
            // been set.
            get { return this.asteriskedIdenfitier.Value; }
            // Null is rejected here, so an unset member can only come from never assigning it.
            set { this.asteriskedIdenfitier.SetValue(value ?? throw new ArgumentNullException("value",  "AsteriskedIdenfitier value can't be null.") , this); }
        }

        /// <summary>
        /// Gets the value builder.
        /// </summary>
        /// <typeparam name="TNode">The type of the t node.</typeparam>
        /// <typeparam name="TBuilder">The type of the t builder.</typeparam>
        /// <param name="factory">The factory.</param>
        /// <returns>TBuilder.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TBuilder GetAsteriskedIdenfitierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Miberia.AnsiSql.AST.SqlAsteriskedIdentifier
            where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> {
            // The slot is passed by ref so that GetBuilder can store the nested builder in this
            // member.
            return GetBuilder(factory, ref this.asteriskedIdenfitier);
        }

        /// <summary>
        /// Sets the value builder.
        /// </summary>
        /// <typeparam name="TNode">The type of the t node.</typeparam>
        /// <param name="builder">The builder.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public void SetAsteriskedIdenfitierBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : Miberia.AnsiSql.AST.SqlAsteriskedIdentifier {
            // The nested builder takes the member's place. This builder is passed in so it is tied
            // to that member.
            this.asteriskedIdenfitier.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the value slot.
        /// </summary>
        /// <returns>Artinsoft.Common.AST.MemberProxy&lt;Miberia.AnsiSql.AST.SqlAsteriskedIdentifier&gt;.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public MemberProxy<Miberia.AnsiSql.AST.SqlAsteriskedIdentifier> GetAsteriskedIdenfitierSlot() {
            // The proxy reaches the field through a ref accessor, so changes made through it reach
            // this builder's member directly.
            return BaseBuilder.CreateMemberProxy(this, builder => ref builder.asteriskedIdenfitier);
        }
#endregion Members

        /// <summary>
        /// Builds the implementation.
        /// </summary>
        /// <returns>SqlPeriodAsteriskedIdentifier.</returns>
        /// <exception cref="System.Exception"></exception>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Miberia.AnsiSql.AST.SqlPeriodAsteriskedIdentifier BuildImpl() {
            // With an origin, the result is a copy: Dot is kept and only AsteriskedIdenfitier can
            // differ.
            if(this.Origin != null) {
                // CopyTrackerToken links the new node to its source through TrackCopy.
                return this.Origin.Copy(asteriskedIdenfitier.GetValue(), CopyTrackerToken);
            }
            // Without an origin, Dot is never supplied by this builder. Only the identifier and
            // the comments are passed.
            try {
                return SqlEmit.Instance.PeriodAsteriskedIdentifier
                    ( asteriskedIdenfitier.GetValue()
                    , this.Comments
                    );
            } catch(ArgumentNullException e) {
                // A null failure from the emitter is turned into the builder's missing-member
                // exception.
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
} // end of namespace Miberia.AnsiSql.AST
