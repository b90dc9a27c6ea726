/*
 * Models an annotated assignment made of a single subscript or attribute target, a colon, a type
 * hint and an optional right-hand side. The internal constructors check the three required
 * children for null, then hand off to protected constructors that only store fields; the remaining
 * constructors create error nodes from a location or raw text. GetSlot exposes the four children
 * in grammar order, and the nested Serializer writes them in that order and CreateObject reads
 * them back the same way. Copy, Replace and the nested Builder all produce new nodes through
 * PyEmit.Instance rather than by mutating this one.
 */
namespace Snowflake.SnowConvert.Python.AST;

#nullable disable
using System.Diagnostics.CodeAnalysis;

#region Production
// PyAssignSingleSubs := SingleSubscriptAttributeTarget colon:':' TypeHint assignAnnotatedRhs:PyAssignAnnotatedRhs ?
public class PyAssignSingleSubs : PyAssignment, IPyVariableDecl
{
#region Node's Members
	public readonly PySingleSubscriptAttributeTarget SingleSubscrptAttributeTarget;
	public readonly PyPunctuator Colon;
	public readonly PyTypeHint TypeHint;
	/// <summary>
	/// Optional member: an empty Option means the annotation has no assigned value.
	/// MemberValidation does not check it.
	/// </summary>
	public readonly Zenletia.Common.AST.Option<PyAssignAnnotatedRhs> AssignAnnotatedRhs;
#endregion

	public const string NodeName = "AssignSingleSubs";

	/// <summary>
	/// The declared name comes entirely from the target, so GetName returns whatever the subscript
	/// or attribute target reports.
	/// </summary>
	public override string GetName()
	{
		return SingleSubscrptAttributeTarget.GetName();
	}
#region Constructors
	[ExcludeFromCodeCoverage]
	internal PyAssignSingleSubs(PySingleSubscriptAttributeTarget singleSubscrptAttributeTarget, PyPunctuator colon, PyTypeHint typeHint, Zenletia.Common.AST.Option<PyAssignAnnotatedRhs> assignAnnotatedRhs)
		: this(MemberValidation(singleSubscrptAttributeTarget, colon, typeHint) ? singleSubscrptAttributeTarget : default, colon, typeHint, assignAnnotatedRhs, 0) { }

	/// <summary>
	/// Checks only the three required members in declaration order. The first null one determines
	/// the parameter name in the exception.
	/// </summary>
	[ExcludeFromCodeCoverage]
	static bool MemberValidation(PySingleSubscriptAttributeTarget singleSubscrptAttributeTarget, PyPunctuator colon, PyTypeHint typeHint)
	{
		if (singleSubscrptAttributeTarget is null) throw new System.ArgumentNullException("SingleSubscrptAttributeTarget", "PyAssignSingleSubs must not contain null members.");
		if (colon is null) throw new System.ArgumentNullException("Colon", "PyAssignSingleSubs must not contain null members.");
		if (typeHint is null) throw new System.ArgumentNullException("TypeHint", "PyAssignSingleSubs must not contain null members.");
        return true;
    }

	/// <summary>
	/// The int parameter exists only to separate this overload from the validating one. This path
	/// stores the values as given, with no null checks.
	/// </summary>
	[ExcludeFromCodeCoverage]
	// initialization-only constructor, used by deserialization
	protected PyAssignSingleSubs(PySingleSubscriptAttributeTarget singleSubscrptAttributeTarget, PyPunctuator colon, PyTypeHint typeHint, Zenletia.Common.AST.Option<PyAssignAnnotatedRhs> assignAnnotatedRhs, int __filler)
		: base(0)
	{
		this.SingleSubscrptAttributeTarget = singleSubscrptAttributeTarget;
		this.Colon = colon;
		this.TypeHint = typeHint;
		this.AssignAnnotatedRhs = assignAnnotatedRhs;
	}

	/// <summary>
	/// Same validation as the other internal constructor, but it keeps the supplied source location
	/// by handing it to the base through the location-first overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal PyAssignSingleSubs(PySingleSubscriptAttributeTarget singleSubscrptAttributeTarget, PyPunctuator colon, PyTypeHint typeHint, Zenletia.Common.AST.Option<PyAssignAnnotatedRhs> assignAnnotatedRhs, ref Zenletia.Common.AST.LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(singleSubscrptAttributeTarget, colon, typeHint) ? singleSubscrptAttributeTarget : default, colon, typeHint, assignAnnotatedRhs) { }

	[ExcludeFromCodeCoverage]
	// initialization-only constructor, used by copy/replace
	protected PyAssignSingleSubs(ref Zenletia.Common.AST.LocationInfo locationInfo, PySingleSubscriptAttributeTarget singleSubscrptAttributeTarget, PyPunctuator colon, PyTypeHint typeHint, Zenletia.Common.AST.Option<PyAssignAnnotatedRhs> assignAnnotatedRhs)
		: base(ref locationInfo, false)
	{
		this.SingleSubscrptAttributeTarget = singleSubscrptAttributeTarget;
		this.Colon = colon;
		this.TypeHint = typeHint;
		this.AssignAnnotatedRhs = assignAnnotatedRhs;
	}

	/// <summary>
	/// Sets only the base state. The fields stay null, so a node built here has no children until
	/// something else fills them.
	/// </summary>
	[ExcludeFromCodeCoverage]
	// called by READ
	protected PyAssignSingleSubs(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError) { }

	[ExcludeFromCodeCoverage]
	protected internal PyAssignSingleSubs(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		: base(text) { }

	/// <summary>
	/// Passes true for the error flag, so this builds an error node at the given location.
	/// Factory482 uses it for that.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal PyAssignSingleSubs(ref Zenletia.Common.AST.LocationInfo locationInfo)
		: base(ref locationInfo, true) { }

	[ExcludeFromCodeCoverage]
	protected PyAssignSingleSubs(Zenletia.Common.AST.PlainAtom node)
		: base(node) { }
#endregion
#region Copy and Replace
	[ExcludeFromCodeCoverage]
	protected override int AstType => PyConstants.AssignSingleSubs;

	/// <summary>
	/// Slot indices follow grammar order and must stay in step with SlotCount (4). Index 3
	/// delegates to the Option, which fills the slot itself whether or not a value is present. Any
	/// other index throws.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
	{
		switch (index)
		{
			case 0: return slot.Fill(this.SingleSubscrptAttributeTarget);
			case 1: return slot.Fill(this.Colon);
			case 2: return slot.Fill(this.TypeHint);
			case 3: return this.AssignAnnotatedRhs.Fill(ref slot);
			default: throw new System.ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 4;

	private static Factory482 factory;

	/// <summary>
	/// Created lazily on first access and cached in the static field after that.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Zenletia.Common.AST.Factory<PyAssignSingleSubs, Builder> Factory => factory ?? (factory = new Factory482());

	/// <summary>
	/// A null argument means keep the current child. Colon has no parameter and is always reused.
	/// The Nullable wrapper around the Option separates "not supplied" (null keeps the existing
	/// right-hand side) from an explicit empty Option, which removes it. For example,
	/// Copy(typeHint: h) keeps the target, colon and right-hand side and swaps only the hint.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public PyAssignSingleSubs Copy(PySingleSubscriptAttributeTarget singleSubscrptAttributeTarget = default, PyTypeHint typeHint = default, System.Nullable<Zenletia.Common.AST.Option<PyAssignAnnotatedRhs>> assignAnnotatedRhs = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
	{
		var copy = PyEmit.Instance.CreateAssignSingleSubs(singleSubscrptAttributeTarget ?? this.SingleSubscrptAttributeTarget, this.Colon, typeHint ?? this.TypeHint, assignAnnotatedRhs == null ? this.AssignAnnotatedRhs : assignAnnotatedRhs.Value);
		// Records the copy against the optional tracker token source before returning it.
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	[ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		// Unlike Copy, this runs every child through the replacer context, including Colon and the
		// optional right-hand side.
		return PyEmit.Instance.CreateAssignSingleSubs(ctx.Apply(this.SingleSubscrptAttributeTarget), ctx.Apply(this.Colon), ctx.Apply(this.TypeHint), ctx.Apply(this.AssignAnnotatedRhs));
	}

	[ExcludeFromCodeCoverage]
	private class Factory482 : Zenletia.Common.AST.Factory<PyAssignSingleSubs, Builder>
	{
		protected override PyAssignSingleSubs CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new PyAssignSingleSubs(ref location);
		protected override PyAssignSingleSubs CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new PyAssignSingleSubs(text);
		public override Builder CreateBuilder(PyAssignSingleSubs node) => new Builder(node);
	}

	[ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyAssignSingleSubs>
	{
		/// <summary>
		/// The constant uniqueKey identifies this node type among the serializer delegates.
		/// </summary>
		public override long Key => uniqueKey;	

		/// <summary>
		/// The write order here must match the read order in CreateObject: target, colon, hint,
		/// then the Option's own encoding.
		/// </summary>
		protected override void WriteChildren(PyAssignSingleSubs node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write(node.SingleSubscrptAttributeTarget);
			ctx.Write(node.Colon);
			ctx.Write(node.TypeHint);
			node.AssignAnnotatedRhs.Serialize(ctx);
		}

		protected override PyAssignSingleSubs CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// Goes through the filler constructor, so deserialized nodes skip the null checks.
			return new PyAssignSingleSubs((PySingleSubscriptAttributeTarget)ctx.Read(), (PyPunctuator)ctx.Read(), (PyTypeHint)ctx.Read(), Zenletia.Common.AST.Option<PyAssignAnnotatedRhs>.Read(ctx), 0);
		}
	}
#endregion
#region Builder
	[ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<PyAssignSingleSubs>
	{
		/// <summary>
		/// The builder keeps no Colon member. On the origin path, Copy reuses the origin's colon.
		/// </summary>
		Zenletia.Common.AST.BaseBuilder.Member<PySingleSubscriptAttributeTarget> singleSubscrptAttributeTarget;		
		Zenletia.Common.AST.BaseBuilder.Member<PyTypeHint> typeHint;		
		Zenletia.Common.AST.BaseBuilder.Member<PyAssignAnnotatedRhs> assignAnnotatedRhs;

        public Builder(PyAssignSingleSubs origin = default(PyAssignSingleSubs))
            : base(origin)
        {
            if (origin != null)
            {
                this.singleSubscrptAttributeTarget.Value = origin.SingleSubscrptAttributeTarget;
                this.typeHint.Value = origin.TypeHint;
                // The right-hand side is copied only when present, so an absent one leaves the
                // member unset.
                if (origin.AssignAnnotatedRhs.HasValue) this.assignAnnotatedRhs.Value = origin.AssignAnnotatedRhs.Value;
            }
        }

		public override int TypeId => PyConstants.AssignSingleSubs;		

		public PySingleSubscriptAttributeTarget SingleSubscrptAttributeTarget 
		{
			get { return this.singleSubscrptAttributeTarget.Value; }
			// Rejects null right away with its own message, instead of failing later at build
			// time.
			set { this.singleSubscrptAttributeTarget.SetValue(value ?? throw new System.ArgumentNullException("value", "SingleSubscrptAttributeTarget value can't be null."), this); }
		}

		/// <summary>
		/// Returns a child builder for the target member from the given factory, so the target can
		/// be edited in place. Its result is picked up when GetValue is called in BuildImpl.
		/// </summary>
		public TBuilder GetSingleSubscrptAttributeTargetBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
			where TNode : PySingleSubscriptAttributeTarget
			where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref singleSubscrptAttributeTarget);
		}

		public void SetSingleSubscrptAttributeTargetBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
			where TNode : PySingleSubscriptAttributeTarget
		{
			this.singleSubscrptAttributeTarget.SetBuilder(builder, this);
		}

		public Zenletia.Common.AST.MemberProxy<PySingleSubscriptAttributeTarget> GetSingleSubscrptAttributeTargetSlot()
		{
            // The proxy reaches the member field by reference, so writes through it change this
            // builder's state.
            return CreateMemberProxy<Builder, PySingleSubscriptAttributeTarget>(this, target => ref target.singleSubscrptAttributeTarget);
		}

		public PyTypeHint TypeHint 
		{
			get { return this.typeHint.Value; }
			set { this.typeHint.SetValue(value ?? throw new System.ArgumentNullException("value", "TypeHint value can't be null."), this); }
		}

		public TBuilder GetTypeHintBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
			where TNode : PyTypeHint
			where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref typeHint);
		}

		public void SetTypeHintBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
			where TNode : PyTypeHint
		{
			this.typeHint.SetBuilder(builder, this);
		}

		public Zenletia.Common.AST.MemberProxy<PyTypeHint> GetTypeHintSlot()
		{
            return CreateMemberProxy<Builder, PyTypeHint>(this, target => ref target.typeHint);
		}

		public PyAssignAnnotatedRhs AssignAnnotatedRhs
		{
			get { return this.assignAnnotatedRhs.Value; }
			// No null check here, unlike the required members, because the right-hand side is
			// optional.
			set { this.assignAnnotatedRhs.SetValue(value, this); }
		}

		public TBuilder GetAssignAnnotatedRhsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
			where TNode : PyAssignAnnotatedRhs
			where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref assignAnnotatedRhs);
		}

		public void SetAssignAnnotatedRhsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
			where TNode : PyAssignAnnotatedRhs
		{
			this.assignAnnotatedRhs.SetBuilder(builder, this);
		}

		public Zenletia.Common.AST.MemberProxy<PyAssignAnnotatedRhs> GetAssignAnnotatedRhsSlot()
		{
            return CreateMemberProxy<Builder, PyAssignAnnotatedRhs>(this, target => ref target.assignAnnotatedRhs);
		}

		/// <summary>
		/// If an origin node exists, the node is rebuilt with Copy so copy tracking is kept.
		/// Otherwise a fresh node is emitted with the builder's comments. An ArgumentNullException
		/// from a missing required member is turned into the framework's missing-member exception.
		/// </summary>
		protected override PyAssignSingleSubs BuildImpl()
		{
            if(this.Origin != null)
            {
                // A pending right-hand-side builder takes precedence over the stored value.
                return this.Origin.Copy(singleSubscrptAttributeTarget.GetValue(), typeHint.GetValue(), this.assignAnnotatedRhs.Builder?.Build() ?? this.assignAnnotatedRhs.Value, CopyTrackerToken);
            }
            try
            {
                // Comments are passed only on this path; the origin path above does not pass them.
                return PyEmit.Instance.AssignSingleSubs(singleSubscrptAttributeTarget.GetValue(), typeHint.GetValue(), this.assignAnnotatedRhs.Builder?.Build() ?? this.assignAnnotatedRhs.Value, this.Comments);
            }
            catch(System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
		}
	}	
#endregion
#region Serialization Code
	private const long uniqueKey = 638309936253353530L;
#endregion
}
#endregion
