/*
 * An immutable syntax-tree node for a partition element, with a required start body and an
 * optional partition name, end body and every body, all held in readonly fields. The internal
 * constructors check that the start body is not null and then hand off to protected constructors
 * that store the four members. GetSlot, the Serializer and Replace all visit the children in the
 * same order: name, start, end, every. The Builder gathers each member either as a value or as a
 * nested builder. Its BuildImpl then either copies an origin node through Copy or creates a new
 * node through GPEmit.
 */
namespace Miberia.GP.Sql.Ast
{
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

public class GPStartPartitionElement : GPPartitionElementBody
{
	public readonly Option<GPPartitionName> PartitionName;
	public readonly GPStartOrEndPartitionElement StartBody;
	public readonly Option<GPStartOrEndPartitionElement> EndBody;
	public readonly Option<GPEveryPartitionElement> EveryBody;
	public const string NodeName = "StartPartitionElement";
	/// <summary>
	/// Built by the Factory getter the first time it is read, then reused.
	/// </summary>
	static GPStartPartitionElement.NodeFactory factory;
	/// <summary>
	/// Returned as the Serializer's Key.
	/// </summary>
	private const long uniqueKey = 639276723828040856;

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(GPStartOrEndPartitionElement startBody)
	{
		// Only StartBody is checked, because the other three members are Option values and cannot
		// be null references.
		string missingMember = startBody == null ? "StartBody" : null;
		if (missingMember != null)
		    throw new ArgumentNullException(missingMember, "GPStartPartitionElement must not contain null members.");
		return true;
	}

	/// <summary>
	/// The check runs inside the constructor initializer so that it happens before the chained
	/// constructor; MemberValidation either returns true or throws, so the default branch is never
	/// taken. The trailing 0 picks the filler overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal GPStartPartitionElement(Option<GPPartitionName> partitionName, GPStartOrEndPartitionElement startBody, Option<GPStartOrEndPartitionElement> endBody, Option<GPEveryPartitionElement> everyBody) : this(MemberValidation(startBody) ? partitionName : default, startBody, endBody, everyBody, 0) { }

	/// <summary>
	/// Same check as the location-free constructor, but it chains to the overload that records
	/// source location.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal GPStartPartitionElement(Option<GPPartitionName> partitionName, GPStartOrEndPartitionElement startBody, Option<GPStartOrEndPartitionElement> endBody, Option<GPEveryPartitionElement> everyBody, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(startBody) ? partitionName : default, startBody, endBody, everyBody) { }

	/// <summary>
	/// The extra int is there only to give this signature a different shape from the validating
	/// four-argument constructor; it is not used.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected GPStartPartitionElement(Option<GPPartitionName> partitionName, GPStartOrEndPartitionElement startBody, Option<GPStartOrEndPartitionElement> endBody, Option<GPEveryPartitionElement> everyBody, int __filler) : base(0)
	{
		PartitionName = partitionName;
		StartBody = startBody;
		EndBody = endBody;
		EveryBody = everyBody;
	}

	/// <summary>
	/// Passes false for the same flag that the isError constructor forwards, whereas the
	/// location-only constructor passes true.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected GPStartPartitionElement(ref LocationInfo locationInfo, Option<GPPartitionName> partitionName, GPStartOrEndPartitionElement startBody, Option<GPStartOrEndPartitionElement> endBody, Option<GPEveryPartitionElement> everyBody) : base(ref locationInfo, false)
	{
		PartitionName = partitionName;
		StartBody = startBody;
		EndBody = endBody;
		EveryBody = everyBody;
	}

	[ExcludeFromCodeCoverage]
	protected GPStartPartitionElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

	/// <summary>
	/// Builds an error node from raw text; NodeFactory uses this when it creates error nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal GPStartPartitionElement(Sequence<PlainAtom> text) : base(text) {}

	[ExcludeFromCodeCoverage]
	protected internal GPStartPartitionElement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

	[ExcludeFromCodeCoverage]
	protected GPStartPartitionElement(PlainAtom node) : base(node) {}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return GPConstants.StartPartitionElement; } }

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// The indexes 0 to 3 must match SlotCount and the order the Serializer writes in; any
		// other index throws.
		switch (index) {
		case 0: return this.PartitionName.Fill(ref slot);
		case 1: return slot.Fill(this.StartBody);
		case 2: return this.EndBody.Fill(ref slot);
		case 3: return this.EveryBody.Fill(ref slot);
		default: throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 4; } }

	[ExcludeFromCodeCoverage]
	public static Factory<GPStartPartitionElement, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	/// <summary>
	/// The nullable Option parameters let a caller tell "keep the current member" (null) apart from
	/// "replace it", so passing an explicit Option, even an empty one, overwrites the member.
	/// Because a null startBody means "keep", StartBody cannot be cleared through Copy.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public GPStartPartitionElement Copy(Option<GPPartitionName>? partitionName = null, GPStartOrEndPartitionElement startBody = null, Option<GPStartOrEndPartitionElement>? endBody = null, Option<GPEveryPartitionElement>? everyBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var result = GPEmit.Instance.CreateStartPartitionElement(partitionName.HasValue ? partitionName.Value : this.PartitionName, startBody != null ? startBody : this.StartBody, endBody.HasValue ? endBody.Value : this.EndBody, everyBody.HasValue ? everyBody.Value : this.EveryBody);
		// Records that result was copied from this node, using the optional token source.
		this.TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Each child is passed through the replacer context in slot order, and a new node is
		// created from the results.
		return GPEmit.Instance.CreateStartPartitionElement(ctx.Apply(this.PartitionName), ctx.Apply(this.StartBody), ctx.Apply(this.EndBody), ctx.Apply(this.EveryBody));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<GPStartPartitionElement, Builder>
	{
		/// <summary>
		/// Error nodes made here carry only location or text, so their four member fields keep
		/// their default values.
		/// </summary>
		protected override GPStartPartitionElement CreateErrorNode(ref LocationInfo location) { return new GPStartPartitionElement(ref location); }
		protected override GPStartPartitionElement CreateErrorNode(Sequence<PlainAtom> text) { return new GPStartPartitionElement(text); }
		public override Builder CreateBuilder(GPStartPartitionElement node) { return new GPStartPartitionElement.Builder(node); }
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<GPStartPartitionElement>
	{
		public override long Key { get { return uniqueKey; } }
		/// <summary>
		/// This write order has to match the read order in CreateObject exactly, or deserialized
		/// members would land in the wrong fields.
		/// </summary>
		protected override void WriteChildren(GPStartPartitionElement node, SerializerContext ctx)
		{
			node.PartitionName.Serialize(ctx);
			ctx.Write(node.StartBody);
			node.EndBody.Serialize(ctx);
			node.EveryBody.Serialize(ctx);
		}
		protected override GPStartPartitionElement CreateObject(SerializerContext ctx)
		{
			// Uses the protected filler constructor directly rather than the validating internal
			// one.
			return new GPStartPartitionElement(Option<GPPartitionName>.Read(ctx), (GPStartOrEndPartitionElement)ctx.Read(), Option<GPStartOrEndPartitionElement>.Read(ctx), Option<GPEveryPartitionElement>.Read(ctx), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<GPStartPartitionElement>
	{
		/// <summary>
		/// Each Member can hold either a plain value or a nested builder, and BuildImpl resolves
		/// which one to use.
		/// </summary>
		Member<GPPartitionName> partitionName;
		Member<GPStartOrEndPartitionElement> startBody;
		Member<GPStartOrEndPartitionElement> endBody;
		Member<GPEveryPartitionElement> everyBody;

		public Builder(GPStartPartitionElement origin = null) : base(origin)
		{
			// With no origin, every member starts unset.
			if (origin != null)
			{
				// Optional members are copied only when present, so an empty Option on the origin
				// stays unset in the builder.
				if (origin.PartitionName.HasValue) this.partitionName.Value = origin.PartitionName.Value;
				this.startBody.Value = origin.StartBody;
				if (origin.EndBody.HasValue) this.endBody.Value = origin.EndBody.Value;
				if (origin.EveryBody.HasValue) this.everyBody.Value = origin.EveryBody.Value;
			}
		}

		public override int TypeId { get { return GPConstants.StartPartitionElement; } }

		public GPPartitionName PartitionName
		{
			get { return partitionName.Value; }
			set { partitionName.SetValue(value, this); }
		}
		public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPPartitionName where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			// Passing the field by ref lets GetBuilder install or reuse a nested builder in the
			// partitionName slot.
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref partitionName);
		}
		public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPPartitionName
		{
			partitionName.SetBuilder(builder, this);
		}
		/// <summary>
		/// The ref-returning lambda gives the proxy direct access to the builder's own field rather
		/// than to a copy of it.
		/// </summary>
		public MemberProxy<GPPartitionName> GetPartitionNameSlot() { return CreateMemberProxy(this, (builder) => ref builder.partitionName); }
		public GPStartOrEndPartitionElement StartBody
		{
			get { return startBody.Value; }
			// StartBody rejects null at assignment time through a throw expression, whereas the
			// setters for the optional members accept null.
			set { startBody.SetValue((value == null) ? throw new ArgumentNullException(nameof(value), "StartBody value can't be null.") : value, this); }
		}
		public TBuilder GetStartBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPStartOrEndPartitionElement where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref startBody);
		}
		public void SetStartBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPStartOrEndPartitionElement
		{
			startBody.SetBuilder(builder, this);
		}
		public MemberProxy<GPStartOrEndPartitionElement> GetStartBodySlot() { return CreateMemberProxy(this, (builder) => ref builder.startBody); }
		public GPStartOrEndPartitionElement EndBody
		{
			get { return endBody.Value; }
			set { endBody.SetValue(value, this); }
		}
		public TBuilder GetEndBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPStartOrEndPartitionElement where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref endBody);
		}
		public void SetEndBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPStartOrEndPartitionElement
		{
			endBody.SetBuilder(builder, this);
		}
		public MemberProxy<GPStartOrEndPartitionElement> GetEndBodySlot() { return CreateMemberProxy(this, (builder) => ref builder.endBody); }
		public GPEveryPartitionElement EveryBody
		{
			get { return everyBody.Value; }
			set { everyBody.SetValue(value, this); }
		}
		public TBuilder GetEveryBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPEveryPartitionElement where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref everyBody);
		}
		public void SetEveryBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPEveryPartitionElement
		{
			everyBody.SetBuilder(builder, this);
		}
		public MemberProxy<GPEveryPartitionElement> GetEveryBodySlot() { return CreateMemberProxy(this, (builder) => ref builder.everyBody); }
		protected override GPStartPartitionElement BuildImpl()
		{
			// When copying an origin, each optional member comes from its nested builder's Build
			// result when one is set, and from its stored value otherwise. Each is wrapped with
			// Option.New, so every Copy argument has a value and every optional member of the
			// origin is replaced. The builder's copy-tracker token links the result to the origin.
			if (base.Origin != null) return base.Origin.Copy(Option.New((this.partitionName.Builder as IBuilder<GPPartitionName>)?.Build() ?? this.partitionName.Value), this.startBody.GetValue(), Option.New((this.endBody.Builder as IBuilder<GPStartOrEndPartitionElement>)?.Build() ?? this.endBody.Value), Option.New((this.everyBody.Builder as IBuilder<GPEveryPartitionElement>)?.Build() ?? this.everyBody.Value), base.CopyTrackerToken);
			else
			{
				// Without an origin, GPEmit takes the start body first. A null member surfaces as
				// an ArgumentNullException, which is turned into the base builder's missing-member
				// exception.
				try { return GPEmit.Instance.StartPartitionElement(this.startBody.GetValue(), (this.partitionName.Builder as IBuilder<GPPartitionName>)?.Build() ?? this.partitionName.Value, (this.endBody.Builder as IBuilder<GPStartOrEndPartitionElement>)?.Build() ?? this.endBody.Value, (this.everyBody.Builder as IBuilder<GPEveryPartitionElement>)?.Build() ?? this.everyBody.Value); }
				catch (ArgumentNullException exc) { throw base.GetMissingMemberException(exc); }
			}
		}
	}
}

}
