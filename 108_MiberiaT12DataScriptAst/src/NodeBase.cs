/*
 * Defines three stacked abstract statement nodes, and each level adds one optional token to its
 * base: an operator under Point, then a Set keyword, then an on-or-off keyword. Each level has a
 * public Copy that passes its nullable flags unchanged to an abstract Copy hook, which concrete
 * subclasses implement. Because every hook is abstract, a concrete subclass must supply all of the
 * hooks on its chain. Constructors come in matching families that chain upward level by level.
 * Member-only and located forms store each level's token; error, raw-text and single-atom forms
 * assign none of the added members.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using SnowFlake.Common.Script.Ast;

    /// <summary>
    /// This is the bottom of the chain and sits directly on TdsStat; every constructor of the two
    /// derived classes ends up in one of the constructors below.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1503:CurlyBracketsMustNotBeOmitted")]
    public abstract class TdsStatWithPoint : TdsStat
    {
        /// <summary>
        /// This field is public and not readonly, so it can be reassigned after construction,
        /// unlike Set and OnOrOff further down.
        /// </summary>
        public Option<TdsOperator> Point;

        /// <summary>
        /// Declared with new, so this level reports its own name in place of the one inherited from
        /// TdsStat; each derived level hides it again the same way.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public new const string NodeName = "StatWithPoint";

        /// <summary>
        /// Subclasses build the copy here; the deeper level documents a null flag as keeping the
        /// original value and a non-null flag as overriding it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1521:IndexerAccessorBodiesMustBeBracedCorrectly")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        protected abstract TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// Every argument is optional, so Copy() with no arguments passes null for the flag and the
        /// tracker token source alike.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1521:IndexerAccessorBodiesMustBeBracedCorrectly")]
        public TdsStatWithPoint Copy(
            bool? point = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // This only forwards the arguments; nothing here tracks the copy, so any tracking has
            // to happen in the subclass hook.
            return CopyStatWithPoint(
                point,
                trackerTokenSource);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsStatWithPoint" /> class.
        /// </summary>
        /// <param name="point">The point.</param>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithPoint(Option<TdsOperator> point, int __filler)
            : base(0)
        {
            // __filler is never read; this member-only form passes 0 to TdsStat's int constructor,
            // and the two derived levels repeat that pattern with their own filler.
            this.Point = point;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsStatWithPoint" /> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="point">The point.</param>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithPoint(ref LocationInfo locationInfo, Option<TdsOperator> point)
            : base(ref locationInfo, false)
        {
            // In the located form, the base records the location with isError set to false, and
            // then the operator is stored.
            this.Point = point;
        }

        /// <summary>
        /// The error form forwards isError as given and leaves Point unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithPoint(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Raw text goes straight to the base and no member is set, so Point keeps its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithPoint(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// This is shorthand for an error node: it always passes true as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithPoint(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single atom through the base; Point stays unassigned here as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithPoint(PlainAtom node)
            : base(node)
        {
        }
    }

    /// <summary>
    /// Adds an optional Set keyword on top of the operator, and its Copy takes one more flag after
    /// point.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1503:CurlyBracketsMustNotBeOmitted")]
    public abstract class TdsStatWithSet : TdsStatWithPoint
    {
        /// <summary>
        /// Readonly, so only the constructors that take a set argument can give it a value.
        /// </summary>
        public readonly Option<TdsKeyword> Set;

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public new const string NodeName = "StatWithSet";

        /// <summary>
        /// This two-flag hook sits beside the single-flag hook inherited from TdsStatWithPoint, and
        /// a concrete subclass has to implement both.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1521:IndexerAccessorBodiesMustBeBracedCorrectly")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        protected abstract TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// This overload keeps point as its first parameter and appends set, so argument positions
        /// line up with the chain order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1521:IndexerAccessorBodiesMustBeBracedCorrectly")]
        public TdsStatWithSet Copy(
            bool? point = null,
            bool? set = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Both flags and the token source pass unchanged to the subclass hook.
            return CopyStatWithSet(
                point,
                set,
                trackerTokenSource);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsStatWithSet" /> class.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="set">The set.</param>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithSet(Option<TdsOperator> point, Option<TdsKeyword> set, int __filler)
            : base(point, 0)
        {
            // Point goes through the base member-only constructor with 0 as its filler before Set
            // is stored here.
            this.Set = set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsStatWithSet" /> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="point">The point.</param>
        /// <param name="set">The set.</param>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithSet(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set)
            : base(ref locationInfo, point)
        {
            // The base stores the location and Point with isError set to false, and this level
            // stores Set.
            this.Set = set;
        }

        /// <summary>
        /// The error form adds nothing at this level, so Set is left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithSet(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Raw text is forwarded down the chain, and neither Point nor Set is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithSet(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always builds an error node, like the shorthand at the base level.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithSet(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// A single atom is forwarded down the chain with no members set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithSet(PlainAtom node)
            : base(node)
        {
        }
    }

    /// <summary>
    /// This is the top of the chain and the only class in the file that implements IBteqAst; it
    /// adds the on-or-off keyword after Point and Set.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1503:CurlyBracketsMustNotBeOmitted")]
    public abstract class TdsStatWithOnOrOFF : TdsStatWithSet, IBteqAst
    {
        /// <summary>
        /// Readonly like Set; the error, raw-text and atom constructors leave it unassigned.
        /// </summary>
        public readonly Option<TdsKeyword> OnOrOff;

        /// <summary>
        /// Hides the name inherited from TdsStatWithSet, so this level reports its own.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public new const string NodeName = "StatWithOnOrOFF";

        /// <summary>
        /// Copies the specified <see cref="TdsStatWithOnOrOFF"/>
        /// by overriding the <see cref="TdsEmit"/> values if provided.
        /// </summary>
        /// <param name="point">Null to use the original value.</param>
        /// <param name="set">Null to use the original value.</param>
        /// <param name="onOrOff">Null to use the original value.</param>
        /// <param name="trackerTokenSource">The tracker token source.</param>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected abstract TdsStatWithOnOrOFF CopyStatWithOnOrOFF(
            bool? point,
            bool? set,
            bool? onOrOff,
            ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// The flags follow the chain order point, set, onOrOff; for example, passing onOrOff:
        /// false with the others left null asks the hook to change only the third token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TdsStatWithOnOrOFF Copy(
            bool? point = null,
            bool? set = null,
            bool? onOrOff = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // All four arguments go unchanged to the subclass hook.
            return CopyStatWithOnOrOFF(
                point,
                set,
                onOrOff,
                trackerTokenSource);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsStatWithOnOrOFF" /> class.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="set">The set.</param>
        /// <param name="onOrOff">The on or off.</param>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithOnOrOFF(Option<TdsOperator> point, Option<TdsKeyword> set, Option<TdsKeyword> onOrOff, int __filler)
            : base(point, set, 0)
        {
            // Point and Set pass through both base member-only constructors, each with a 0 filler,
            // before OnOrOff is stored.
            this.OnOrOff = onOrOff;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsStatWithOnOrOFF" /> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="point">The point.</param>
        /// <param name="set">The set.</param>
        /// <param name="onOrOff">The on or off.</param>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithOnOrOFF(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, Option<TdsKeyword> onOrOff)
            : base(ref locationInfo, point, set)
        {
            // The base chain handles the location, Point and Set with isError set to false, and
            // then OnOrOff is stored.
            this.OnOrOff = onOrOff;
        }

        /// <summary>
        /// The error form forwards isError unchanged and sets none of the three tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithOnOrOFF(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Raw text is forwarded down to TdsStat and no token is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithOnOrOFF(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always an error node, because true is passed as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithOnOrOFF(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// A single atom is forwarded down the chain and all three tokens stay unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatWithOnOrOFF(PlainAtom node)
            : base(node)
        {
        }
    }
}
