using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Vt.Sql.Ast
{
    /// <summary>
    /// Generated class for node type ForRangeBody.
    /// </summary>
    public class VtForRangeBody : SqlForRangeBody
    {
        /// <summary>
        /// Read-only field containing the first element
        /// in the compound.
        /// </summary>
        [First]
        public readonly SqlKeyword Range;

        /// <summary>
        /// Read-only field containing the element after
        /// LeftExpr in the compound.
        /// </summary>
        [After(nameof(LeftExpr))]
        public readonly SqlPunctuator DoubleDot;

        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "ForRangeBody";

        /// <summary>
        /// Holding the shared init token in a static field makes the type initializer read
        /// VtLanguageServices.InitToken, so that class is initialized before any node of this type
        /// exists.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Runs once per app domain, before the first constructor or static member of this type is
        /// used.
        /// </summary>
        static VtForRangeBody()
        {
            InitToken = VtLanguageServices.InitToken;
        }

        /// <summary>
        /// Constructs a new VtForRangeBody node.
        /// </summary>
        /// <param name="range">Value to set the Range member to.</param>
        /// <param name="reverse">Value to set the Reverse member to.</param>
        /// <param name="leftExpr">Value to set the LeftExpr member to.</param>
        /// <param name="doubleDot">Value to set the DoubleDot member to.</param>
        /// <param name="rightExpr">Value to set the RightExpr member to.</param>
        /// <param name="byExpr">Value to set the ByExpr member to.</param>
        [ExcludeFromCodeCoverage]
        internal VtForRangeBody
          (SqlKeyword range, Option<SqlKeyword> reverse, SqlExpr leftExpr, SqlPunctuator doubleDot, SqlExpr rightExpr, Option<SqlByExpr> byExpr)
        	: this(	(MemberValidation(range, leftExpr, doubleDot, rightExpr) ? range : null)
        		, reverse
        		, leftExpr
        		, doubleDot
        		, rightExpr
        		, byExpr
        		, 0
        	)
        {
        }

        /// <summary>
        /// Returns true only so it can run inside a constructor initializer; on any null required
        /// member it throws instead of letting the node be built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword range, SqlExpr leftExpr, SqlPunctuator doubleDot, SqlExpr rightExpr)
        {
            // Checks in slot order, so with several nulls only the first of Range, LeftExpr,
            // DoubleDot, RightExpr is reported. Reverse and ByExpr are Option values and are not
            // checked.
            string nullMember = range == null ? "Range" : leftExpr == null ? "LeftExpr" : doubleDot == null ? "DoubleDot" : rightExpr == null ? "RightExpr" : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "VtForRangeBody must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Constructs a new VtForRangeBody node.
        /// </summary>
        /// <param name="range">Value to set the Range member to.</param>
        /// <param name="reverse">Value to set the Reverse member to.</param>
        /// <param name="leftExpr">Value to set the LeftExpr member to.</param>
        /// <param name="doubleDot">Value to set the DoubleDot member to.</param>
        /// <param name="rightExpr">Value to set the RightExpr member to.</param>
        /// <param name="byExpr">Value to set the ByExpr member to.</param>
        /// <param name="__filler"> Dummy parameter to allow for calls to this constructor with null values.</param>
        [ExcludeFromCodeCoverage]
        protected VtForRangeBody
            (SqlKeyword range, Option<SqlKeyword> reverse, SqlExpr leftExpr, SqlPunctuator doubleDot, SqlExpr rightExpr, Option<SqlByExpr> byExpr, int __filler)
        	: base (reverse, leftExpr, rightExpr, byExpr, 0)
        {
            // Touching the static field forces the static constructor to have run before the node
            // is used.
            _ = InitToken;
            Range = range;
            DoubleDot = doubleDot;
        }
        /// <summary>
        /// Constructs a new VtForRangeBody node.
        /// </summary>
        /// <param name="range">Value to set the Range member to.</param>
        /// <param name="reverse">Value to set the Reverse member to.</param>
        /// <param name="leftExpr">Value to set the LeftExpr member to.</param>
        /// <param name="doubleDot">Value to set the DoubleDot member to.</param>
        /// <param name="rightExpr">Value to set the RightExpr member to.</param>
        /// <param name="byExpr">Value to set the ByExpr member to.</param>
        /// <param name="locationInfo">The location information.</param>
        [ExcludeFromCodeCoverage]
        internal VtForRangeBody
            (SqlKeyword range, Option<SqlKeyword> reverse, SqlExpr leftExpr, SqlPunctuator doubleDot, SqlExpr rightExpr, Option<SqlByExpr> byExpr, ref LocationInfo locationInfo)
        	: this(	ref locationInfo
        		, (MemberValidation(range, leftExpr, doubleDot, rightExpr) ? range : null)
        		, reverse
        		, leftExpr
        		, doubleDot
        		, rightExpr
        		, byExpr
        	)
        {}

        /// <summary>
        /// Constructs a new VtForRangeBody node.
        /// </summary>
        /// <param name="range">Value to set the Range member to.</param>
        /// <param name="reverse">Value to set the Reverse member to.</param>
        /// <param name="leftExpr">Value to set the LeftExpr member to.</param>
        /// <param name="doubleDot">Value to set the DoubleDot member to.</param>
        /// <param name="rightExpr">Value to set the RightExpr member to.</param>
        /// <param name="byExpr">Value to set the ByExpr member to.</param>
        /// <param name="locationInfo">The location information.</param>
        [ExcludeFromCodeCoverage]
        protected VtForRangeBody
            (ref LocationInfo locationInfo, SqlKeyword range, Option<SqlKeyword> reverse, SqlExpr leftExpr, SqlPunctuator doubleDot, SqlExpr rightExpr, Option<SqlByExpr> byExpr)
        	: base(ref locationInfo, reverse, leftExpr, rightExpr, byExpr)
        {
            _ = InitToken;
            Range = range;
            DoubleDot = doubleDot;
        }
        /// <summary>
        /// Builds an error node at a location; no members are set, so Range and DoubleDot stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtForRangeBody(ref LocationInfo locationInfo, bool isError)
        	: base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Builds an error node from raw atoms; the members are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtForRangeBody(Sequence<PlainAtom> text)
        	: base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Location-only overload always produces an error node, because it passes isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtForRangeBody(ref LocationInfo locationInfo)
        	: base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected VtForRangeBody(PlainAtom node)
        	: base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Gets the AST type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override int AstType { get { return VtConstants.ForRangeBody; } }

        /// <summary>
        /// Gets the slot at the given index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="slot">Where the fetched slot will be stored.</param>
        /// <returns>The new slot index.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match WriteChildren and CreateObject: Range, Reverse, LeftExpr,
            // DoubleDot, RightExpr, ByExpr. Optional slots fill through the Option so that an
            // absent value still takes its index.
            switch (index)
            {
                case 0: return slot.Fill(Range);
                case 1: return Reverse.Fill(ref slot);
                case 2: return slot.Fill(LeftExpr);
                case 3: return slot.Fill(DoubleDot);
                case 4: return slot.Fill(RightExpr);
                case 5: return ByExpr.Fill(ref slot);
                // Valid indices are 0 through 5, which matches SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// The slot count.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        /// <summary>
        /// Error nodes made here skip MemberValidation, so callers of error nodes must not assume
        /// non-null members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtForRangeBody, VtForRangeBody.Builder>
        {
            protected override VtForRangeBody CreateErrorNode(ref LocationInfo location)
            { return new VtForRangeBody(ref location); }

            protected override VtForRangeBody CreateErrorNode(Sequence<PlainAtom> text)
            { return new VtForRangeBody(text); }

            public override VtForRangeBody.Builder CreateBuilder(VtForRangeBody node)
            { return new VtForRangeBody.Builder(node); }
        }
        private static NodeFactory factory;

        /// <summary>
        /// Gets the factory that can be used to create messages.
        /// This will allow maximum reuse of message instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<VtForRangeBody, VtForRangeBody.Builder> Factory
        {
        	// Lazily created without locking; concurrent first calls may each create a factory and
        	// one of them wins, and the factory holds no state.
        	get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Identifies this node type in the serialized stream; changing it stops nodes written
        /// earlier from being read.
        /// </summary>
        private const long uniqueKey = 639276723730689279L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtForRangeBody>
        {
            public override long Key
            {
                get { return VtForRangeBody.uniqueKey; }
            }

            /// <summary>
            /// Write order must stay the same as the read order in CreateObject, or the fields are
            /// read back into the wrong members.
            /// </summary>
            protected override void WriteChildren(VtForRangeBody node, SerializerContext ctx)
            {
                ctx.Write(node.Range);
                node.Reverse.Serialize(ctx);
                ctx.Write(node.LeftExpr);
                ctx.Write(node.DoubleDot);
                ctx.Write(node.RightExpr);
                node.ByExpr.Serialize(ctx);
            }

            /// <summary>
            /// Uses the filler constructor, so deserialized nodes are not re-validated for null
            /// members.
            /// </summary>
            protected override VtForRangeBody CreateObject(SerializerContext ctx)
            {
        		return new VtForRangeBody(
        			  (SqlKeyword)ctx.Read()
        			, (Option<SqlKeyword>.Read(ctx))
        			, (SqlExpr)ctx.Read()
        			, (SqlPunctuator)ctx.Read()
        			, (SqlExpr)ctx.Read()
        			, (Option<SqlByExpr>.Read(ctx))
        			, 0
                );
            }
        }

        /// <summary>
        /// Makes a copy of this ForRangeBody, but it applies all replacements defined in the "copies" overrides.
        /// </summary>
        /// <param name="reverse">The new value of the Reverse.</param>
        /// <param name="leftExpr">The new value of the LeftExpr.</param>
        /// <param name="rightExpr">The new value of the RightExpr.</param>
        /// <param name="byExpr">The new value of the ByExpr.</param>
        /// <param name="trackerTokenSource">The copy tracker token source.</param>
        /// <returns>A copy of this ForRangeBody.</returns>
        [ExcludeFromCodeCoverage]
        public VtForRangeBody Copy(bool? reverse = null, SqlExpr leftExpr = null, SqlExpr rightExpr = null, Option<SqlByExpr>? byExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
        	// A reverse of null keeps the current Reverse, true adds a Reverse keyword and false
        	// removes it. Range and DoubleDot are always kept from this node. A null leftExpr or
        	// rightExpr means keep the existing one, so Copy cannot clear them.
        	VtForRangeBody node = VtEmit.Instance.CreateForRangeBody(this.Range, reverse.HasValue ? (reverse.Value ? Option.New<SqlKeyword>((SqlKeyword)Miberia.AnsiSql.AST.Keyword.Reverse) : Option.Empty) : this.Reverse, leftExpr ?? this.LeftExpr, this.DoubleDot, rightExpr ?? this.RightExpr, byExpr.HasValue ? byExpr.Value : this.ByExpr);
            this.TrackCopy(node, trackerTokenSource);
        	return node;
        }

        /// <summary>
        /// Every member, including Range and DoubleDot, goes through the replacer, unlike Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
        	return VtEmit.Instance.CreateForRangeBody(
                ctx.Apply<SqlKeyword>(this.Range),
                ctx.Apply<SqlKeyword>(this.Reverse),
                ctx.Apply<SqlExpr>(this.LeftExpr),
                ctx.Apply<SqlPunctuator>(this.DoubleDot),
                ctx.Apply<SqlExpr>(this.RightExpr),
                ctx.Apply<SqlByExpr>(this.ByExpr));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return VtLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtForRangeBody>
        {
        	public Builder(VtForRangeBody origin = null)
        		: base(origin)
        	{
        		// Only members of SqlForRangeBody are loaded; Range and DoubleDot come from Origin
        		// in BuildImpl.
        		if (origin != null)
        		{
        		    // Members from 'SqlForRangeBody'
        		    this.reverse = origin.Reverse.HasValue ? true : null;
        			this.leftExpr.Value = origin.LeftExpr;
        			this.rightExpr.Value = origin.RightExpr;
        		    if (origin.ByExpr.HasValue) this.byExpr.Value = origin.ByExpr.Value;
        		};
        	}

        	public override int TypeId { get { return VtConstants.ForRangeBody; } }

        	[ExcludeFromCodeCoverage]
        	public new bool? Reverse
        	{
        	    get { return this.reverse; }
        		// Marks the builder modified even if the value is unchanged.
        		set { this.reverse = value; this.SetModified(); }
        	}
        	private bool? reverse;

        	private BaseBuilder.Member<SqlExpr> leftExpr;
        	private BaseBuilder.Member<SqlExpr> rightExpr;
        	private BaseBuilder.Member<SqlByExpr> byExpr;

        	[ExcludeFromCodeCoverage]
        	public new SqlExpr LeftExpr
        	{
                get { return this.leftExpr.Value; }
        	    // Rejects null at assignment, so a missing LeftExpr surfaces only when it was
        	    // never set.
        	    set { this.leftExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "LeftExpr value can't be null."), this); }
        	}
        	[ExcludeFromCodeCoverage]
        	public TBuilder GetLeftExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        	{
        		return ((IBaseBuilder)this).GetBuilder(factory, ref this.leftExpr);
        	}
        	[ExcludeFromCodeCoverage]
        	public void SetLeftExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
        	{
        		this.leftExpr.SetBuilder(builder, this);
        	}
        	[ExcludeFromCodeCoverage]
        	public MemberProxy<SqlExpr> GetLeftExprSlot()
        	{
        		return BaseBuilder.CreateMemberProxy<VtForRangeBody.Builder, SqlExpr>(this, builder => ref builder.leftExpr);
        	}

        	[ExcludeFromCodeCoverage]
        	public new SqlExpr RightExpr
        	{
                get { return this.rightExpr.Value; }
        	    set { this.rightExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RightExpr value can't be null."), this); }
        	}
        	[ExcludeFromCodeCoverage]
        	public TBuilder GetRightExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        	{
        		return ((IBaseBuilder)this).GetBuilder(factory, ref this.rightExpr);
        	}
        	[ExcludeFromCodeCoverage]
        	public void SetRightExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
        	{
        		this.rightExpr.SetBuilder(builder, this);
        	}
        	[ExcludeFromCodeCoverage]
        	public MemberProxy<SqlExpr> GetRightExprSlot()
        	{
        		return BaseBuilder.CreateMemberProxy<VtForRangeBody.Builder, SqlExpr>(this, builder => ref builder.rightExpr);
        	}

        	[ExcludeFromCodeCoverage]
        	public new SqlByExpr ByExpr
        	{
        	    get { return this.byExpr.Value; }
        		// Null is allowed because ByExpr is optional.
        		set { this.byExpr.SetValue(value, this); }
        	}
        	[ExcludeFromCodeCoverage]
        	public TBuilder GetByExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlByExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        	{
        		return ((IBaseBuilder)this).GetBuilder(factory, ref this.byExpr);
        	}
        	[ExcludeFromCodeCoverage]
        	public void SetByExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlByExpr
        	{
        		this.byExpr.SetBuilder(builder, this);
        	}
        	[ExcludeFromCodeCoverage]
        	public MemberProxy<SqlByExpr> GetByExprSlot()
        	{
        		return BaseBuilder.CreateMemberProxy<VtForRangeBody.Builder, SqlByExpr>(this, builder => ref builder.byExpr);
        	}

        	[ExcludeFromCodeCoverage]
        	protected override VtForRangeBody BuildImpl()
        	{
        		// With an origin, the build is a tracked copy. A builder with no ByExpr value and
        		// no nested builder passes Option.New of null to the copy, rather than leaving the
        		// step unchanged.
        		if (this.Origin != null)
        		{
        			return this.Origin.Copy(
        				reverse: this.reverse,
        				leftExpr: this.leftExpr.GetValue(),
        				rightExpr: this.rightExpr.GetValue(),
        				byExpr: Option.New(((IBuilder<SqlByExpr>)this.byExpr.Builder)?.Build() ?? this.byExpr.Value),
        				trackerTokenSource: this.CopyTrackerToken
        			);
        		}
        		// Without an origin, the Emit call produces the keyword tokens itself, and only
        		// the expressions, flag and comments come from the builder.
        		try { 
        			return VtEmit.Instance.ForRangeBody(
        				leftExpr: this.leftExpr.GetValue(),
        				rightExpr: this.rightExpr.GetValue(),
        				reverse: this.reverse,
        				byExpr: ((IBuilder<SqlByExpr>)this.byExpr.Builder)?.Build() ?? this.byExpr.Value,
        				comments: this.Comments);
        		}
        		catch (ArgumentNullException ex)
        		{
        			// Turns a null-argument failure into a missing-member error for the builder.
        			throw this.GetMissingMemberException(ex);
        		}
        	}
        }
    }
}
