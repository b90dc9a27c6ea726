/*
 * Models a chained assignment: a sequence of star targets followed by one annotated right-hand
 * side. GetName reports only the first target, and GetNames flattens the names of all targets.
 * Construction, slots, copying, serialization and the nested Builder follow the same pattern as
 * the other assignment nodes. Slot 0 and the builder treat the whole target sequence as a single
 * member.
 */
namespace Snowflake.SnowConvert.Python.AST;

#nullable disable
using System.Diagnostics.CodeAnalysis;
using System.Linq;
#region Production
// PyAssignStar := StarTargetsAssign+ AnnotatedRhs
public class PyAssignStar : PyAssignment, IPyVariableDecl
{
#region Node's Members
	public readonly Zenletia.Common.AST.Sequence<PyStarTargetsAssign> StarTargetsAssign;
	public readonly PyAnnotatedRhs AnnotatedRhs;
#endregion

	public const string NodeName = "AssignStar";

	public override string GetName()
	{
		// FirstOrDefault together with the null-conditional operator returns null for an empty
		// sequence instead of throwing.
		return StarTargetsAssign.FirstOrDefault()?.GetName();
	}

	public override string[] GetNames()
	{
		// Concatenates each target's GetNames result in sequence order. For two targets a and b,
		// the array holds a's names followed by b's.
		return StarTargetsAssign.SelectMany(s => s.GetNames()).ToArray();
	}
#region Constructors
	[ExcludeFromCodeCoverage]
	internal PyAssignStar(Zenletia.Common.AST.Sequence<PyStarTargetsAssign> starTargetsAssign, PyAnnotatedRhs annotatedRhs)
		: this(MemberValidation(starTargetsAssign, annotatedRhs) ? starTargetsAssign : default, annotatedRhs, 0) { }

	[ExcludeFromCodeCoverage]
	static bool MemberValidation(Zenletia.Common.AST.Sequence<PyStarTargetsAssign> starTargetsAssign, PyAnnotatedRhs annotatedRhs)
	{
		if (starTargetsAssign is null) throw new System.ArgumentNullException("StarTargetsAssign", "PyAssignStar must not contain null members.");
		if (annotatedRhs is null) throw new System.ArgumentNullException("AnnotatedRhs", "PyAssignStar must not contain null members.");
        return true;
    }

	/// <summary>
	/// Used by deserialization. The int parameter only selects this overload, and no null checks
	/// run.
	/// </summary>
	[ExcludeFromCodeCoverage]
	// initialization-only constructor, used by deserialization
	protected PyAssignStar(Zenletia.Common.AST.Sequence<PyStarTargetsAssign> starTargetsAssign, PyAnnotatedRhs annotatedRhs, int __filler)
		: base(0)
	{
		this.StarTargetsAssign = starTargetsAssign;
		this.AnnotatedRhs = annotatedRhs;
	}

	[ExcludeFromCodeCoverage]
	internal PyAssignStar(Zenletia.Common.AST.Sequence<PyStarTargetsAssign> starTargetsAssign, PyAnnotatedRhs annotatedRhs, ref Zenletia.Common.AST.LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(starTargetsAssign, annotatedRhs) ? starTargetsAssign : default, annotatedRhs) { }

	[ExcludeFromCodeCoverage]
	// initialization-only constructor, used by copy/replace
	protected PyAssignStar(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<PyStarTargetsAssign> starTargetsAssign, PyAnnotatedRhs annotatedRhs)
		: base(ref locationInfo, false)
	{
		this.StarTargetsAssign = starTargetsAssign;
		this.AnnotatedRhs = annotatedRhs;
	}

	[ExcludeFromCodeCoverage]
	// called by READ
	protected PyAssignStar(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError) { }

	[ExcludeFromCodeCoverage]
	protected internal PyAssignStar(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		: base(text) { }

	[ExcludeFromCodeCoverage]
	protected internal PyAssignStar(ref Zenletia.Common.AST.LocationInfo locationInfo)
		: base(ref locationInfo, true) { }

	[ExcludeFromCodeCoverage]
	protected PyAssignStar(Zenletia.Common.AST.PlainAtom node)
		: base(node) { }
#endregion
#region Copy and Replace
	[ExcludeFromCodeCoverage]
	protected override int AstType => PyConstants.AssignStar;

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
	{
		switch (index)
		{
			case 0: return this.StarTargetsAssign.Fill(ref slot);
			case 1: return slot.Fill(this.AnnotatedRhs);
			default: throw new System.ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 2;

	private static Factory483 factory;

	[ExcludeFromCodeCoverage]
	public static Zenletia.Common.AST.Factory<PyAssignStar, Builder> Factory => factory ?? (factory = new Factory483());

	/// <summary>
	/// A null argument keeps the current sequence or right-hand side, so Copy() with no arguments
	/// reproduces the node and records it with the tracker.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public PyAssignStar Copy(Zenletia.Common.AST.Sequence<PyStarTargetsAssign> starTargetsAssign = default, PyAnnotatedRhs annotatedRhs = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
	{
		var copy = PyEmit.Instance.CreateAssignStar(starTargetsAssign ?? this.StarTargetsAssign, annotatedRhs ?? this.AnnotatedRhs);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	[ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		// Applies the replacer context to the whole sequence and to the right-hand side.
		return PyEmit.Instance.CreateAssignStar(ctx.Apply(this.StarTargetsAssign), ctx.Apply(this.AnnotatedRhs));
	}

	[ExcludeFromCodeCoverage]
	private class Factory483 : Zenletia.Common.AST.Factory<PyAssignStar, Builder>
	{
		protected override PyAssignStar CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new PyAssignStar(ref location);
		protected override PyAssignStar CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new PyAssignStar(text);
		public override Builder CreateBuilder(PyAssignStar node) => new Builder(node);
	}

	[ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyAssignStar>
	{
		public override long Key => uniqueKey;	

		protected override void WriteChildren(PyAssignStar node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// The sequence is written through SequenceExt and read back with Sequence.Read in
			// CreateObject. The two orders must match.
			Zenletia.Common.AST.SequenceExt.Serialize(node.StarTargetsAssign, ctx);
			ctx.Write(node.AnnotatedRhs);
		}

		protected override PyAssignStar CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			return new PyAssignStar(Zenletia.Common.AST.Sequence<PyStarTargetsAssign>.Read(ctx), (PyAnnotatedRhs)ctx.Read(), 0);
		}
	}
#endregion
#region Builder
	[ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<PyAssignStar>
	{
		/// <summary>
		/// Holds both the plain sequence and an optional sequence builder. At build time the
		/// builder's result wins whenever the builder exists.
		/// </summary>
		Zenletia.Common.AST.Sequence<PyStarTargetsAssign> starTargetsAssign;
		Zenletia.Common.AST.SequenceBuilder<PyStarTargetsAssign> starTargetsAssignBuilder;		
		Zenletia.Common.AST.BaseBuilder.Member<PyAnnotatedRhs> annotatedRhs;

        public Builder(PyAssignStar origin = default(PyAssignStar))
            : base(origin)
        {
            if (origin != null)
            {
                this.starTargetsAssign = origin.StarTargetsAssign;
                this.annotatedRhs.Value = origin.AnnotatedRhs;
            }
        }

		public override int TypeId => PyConstants.AssignStar;		

		/// <summary>
		/// Created on first access from the current sequence. Once it exists, its edits replace
		/// starTargetsAssign when BuildImpl runs.
		/// </summary>
		public Zenletia.Common.AST.SequenceBuilder<PyStarTargetsAssign> StarTargetsAssignBuilder { get { return this.starTargetsAssignBuilder ?? (this.starTargetsAssignBuilder = CreateSequenceBuilder(starTargetsAssign)); } }

		public Zenletia.Common.AST.Sequence<PyStarTargetsAssign> StarTargetsAssign 
		{
			get { return this.starTargetsAssign; }
			set
			{
				this.starTargetsAssign = value;
				SetModified();	// needed because the sequence may have duplicates when replaced
				// Drops any existing sequence builder so that its stale edits cannot override the
				// sequence just assigned.
				this.starTargetsAssignBuilder = null;
			}
		}

		public PyAnnotatedRhs AnnotatedRhs 
		{
			get { return this.annotatedRhs.Value; }
			// Rejects null right away, because the right-hand side is required.
			set { this.annotatedRhs.SetValue(value ?? throw new System.ArgumentNullException("value", "AnnotatedRhs value can't be null."), this); }
		}

		public TBuilder GetAnnotatedRhsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
			where TNode : PyAnnotatedRhs
			where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref annotatedRhs);
		}

		public void SetAnnotatedRhsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
			where TNode : PyAnnotatedRhs
		{
			this.annotatedRhs.SetBuilder(builder, this);
		}

		public Zenletia.Common.AST.MemberProxy<PyAnnotatedRhs> GetAnnotatedRhsSlot()
		{
            return CreateMemberProxy<Builder, PyAnnotatedRhs>(this, target => ref target.annotatedRhs);
		}

		/// <summary>
		/// Uses Copy when an origin node exists, otherwise emits a new node. A missing right-hand
		/// side surfaces as the missing-member exception.
		/// </summary>
		protected override PyAssignStar BuildImpl()
		{
            if(this.Origin != null)
            {
                return this.Origin.Copy(this.starTargetsAssignBuilder?.Build() ?? starTargetsAssign, annotatedRhs.GetValue(), CopyTrackerToken);
            }
            try
            {
                // PyEmit.AssignStar takes the right-hand side first and the targets second, the
                // reverse of the constructor's parameter order.
                return PyEmit.Instance.AssignStar(annotatedRhs.GetValue(), this.starTargetsAssignBuilder?.Build() ?? starTargetsAssign);
            }
            catch(System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
		}
	}	
#endregion
#region Serialization Code
	/// <summary>
	/// Distinguishes this node type's serializer from the others, so it must stay unique.
	/// </summary>
	private const long uniqueKey = 638309936253354500L;
#endregion
}
#endregion
