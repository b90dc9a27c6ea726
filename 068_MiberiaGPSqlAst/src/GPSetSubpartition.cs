namespace Miberia.GP.Sql.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Syntax node for SET SUBPARTITION TEMPLATE followed by its subpartition elements; all four
/// members are required.
/// </summary>
public class GPSetSubpartition : GPPartitionAction
{
	public readonly Miberia.AnsiSql.AST.SqlKeyword Set;
	public readonly GPKeyword Subpartition;
	public readonly Miberia.AnsiSql.AST.SqlKeyword Template;
	public readonly GPSubpartitionElements SubpartitionSpec;

	public const string NodeName = "SetSubpartition";

	/// <summary>
	/// Key that pairs this node type with its serializer; existing serialized trees rely on it
	/// staying fixed.
	/// </summary>
	private const long uniqueKey = 639276723827856947L;

	[ExcludeFromCodeCoverage]
	internal GPSetSubpartition(
		Miberia.AnsiSql.AST.SqlKeyword @set,
		GPKeyword @subpartition,
		Miberia.AnsiSql.AST.SqlKeyword @template,
		GPSubpartitionElements @subpartitionSpec)
		: this(
			MemberValidation(@set, @subpartition, @template, @subpartitionSpec) ? set : null, @subpartition, @template, @subpartitionSpec, 0)
	{
	}

	/// <summary>
	/// Throws ArgumentNullException naming the first null member, checked in the order Set,
	/// Subpartition, Template, SubpartitionSpec.
	/// </summary>
	[ExcludeFromCodeCoverage]
	static bool MemberValidation(
		Miberia.AnsiSql.AST.SqlKeyword @set,
		GPKeyword @subpartition,
		Miberia.AnsiSql.AST.SqlKeyword @template,
		GPSubpartitionElements @subpartitionSpec)
	{
		var nullMember = set == null ? "Set" : subpartition == null ? "Subpartition" : template == null ? "Template" : subpartitionSpec == null ? "SubpartitionSpec" : null;
		if (nullMember != null) throw new System.ArgumentNullException(nullMember, $"GPSetSubpartition must not contain null members.");
		return true;
	}

	/// <summary>
	/// Unvalidated path that CreateObject reaches through the trailing int argument.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected GPSetSubpartition(
		Miberia.AnsiSql.AST.SqlKeyword @set,
		GPKeyword @subpartition,
		Miberia.AnsiSql.AST.SqlKeyword @template,
		GPSubpartitionElements @subpartitionSpec,
		int __filler) : base(0)
	{
		Set = @set;
		Subpartition = @subpartition;
		Template = @template;
		SubpartitionSpec = @subpartitionSpec;
	}

	[ExcludeFromCodeCoverage]
	internal GPSetSubpartition(
		Miberia.AnsiSql.AST.SqlKeyword @set,
		GPKeyword @subpartition,
		Miberia.AnsiSql.AST.SqlKeyword @template,
		GPSubpartitionElements @subpartitionSpec,
		ref LocationInfo locationInfo)
		: this(
			ref locationInfo,
			MemberValidation(@set, @subpartition, @template, @subpartitionSpec) ? set : null, @subpartition, @template, @subpartitionSpec)
	{
	}

	[ExcludeFromCodeCoverage]
	protected GPSetSubpartition(
		ref LocationInfo locationInfo,
		Miberia.AnsiSql.AST.SqlKeyword @set,
		GPKeyword @subpartition,
		Miberia.AnsiSql.AST.SqlKeyword @template,
		GPSubpartitionElements @subpartitionSpec) : base(ref locationInfo, false)
	{
		Set = @set;
		Subpartition = @subpartition;
		Template = @template;
		SubpartitionSpec = @subpartitionSpec;
	}

	[ExcludeFromCodeCoverage]
	protected GPSetSubpartition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal GPSetSubpartition(Sequence<PlainAtom> text) : base(text)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal GPSetSubpartition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected GPSetSubpartition(PlainAtom node) : base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get { return GPConstants.SetSubpartition; }
	}

	/// <summary>
	/// Slot order matches the syntax and the order used by WriteChildren and CreateObject.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0: return slot.Fill(Set);
			case 1: return slot.Fill(Subpartition);
			case 2: return slot.Fill(Template);
			case 3: return slot.Fill(SubpartitionSpec);
			default:
				throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount
	{
		get { return 4; }
	}

	private static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static Factory<GPSetSubpartition, Builder> Factory
	{
		get { return factory ?? (factory = new NodeFactory()); }
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<GPSetSubpartition, Builder>
	{
		protected override GPSetSubpartition CreateErrorNode(ref LocationInfo location)
		{
			return new GPSetSubpartition(ref location);
		}

		protected override GPSetSubpartition CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new GPSetSubpartition(text);
		}

		public override Builder CreateBuilder(GPSetSubpartition node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<GPSetSubpartition>
	{
		public override long Key
		{
			get { return uniqueKey; }
		}

		/// <summary>
		/// CreateObject reads the members back in this same order.
		/// </summary>
		protected override void WriteChildren(GPSetSubpartition node, SerializerContext ctx)
		{
			ctx.Write(node.Set);
			ctx.Write(node.Subpartition);
			ctx.Write(node.Template);
			ctx.Write(node.SubpartitionSpec);
		}

		protected override GPSetSubpartition CreateObject(SerializerContext ctx)
		{
			return new GPSetSubpartition(
				(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
				(GPKeyword)ctx.Read(),
				(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
				(GPSubpartitionElements)ctx.Read(),
				0);
		}
	}

	/// <summary>
	/// Only the element list can be replaced; the three keywords are always reused from this node,
	/// and a null argument keeps the current list.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public new GPSetSubpartition Copy(
		GPSubpartitionElements @subpartitionSpec = null,
		ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var result = GPEmit.Instance.CreateSetSubpartition(
			@set: Set,
			@subpartition: Subpartition,
			@template: Template,
			@subpartitionSpec: subpartitionSpec ?? SubpartitionSpec);
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return GPEmit.Instance.CreateSetSubpartition(
			@set: ctx.Apply(Set),
			@subpartition: ctx.Apply(Subpartition),
			@template: ctx.Apply(Template),
			@subpartitionSpec: ctx.Apply(SubpartitionSpec));
	}

	[ExcludeFromCodeCoverage]
	public new class Builder : CompoundBuilder<GPSetSubpartition>
	{
		/// <summary>
		/// SubpartitionSpec is the only editable member, so it is the only one preloaded from the
		/// origin.
		/// </summary>
		public Builder(GPSetSubpartition origin = null) : base(origin)
		{
			if (origin != null)
			{
				@subpartitionSpec.Value = origin.SubpartitionSpec;
			}
		}

		public override int TypeId
		{
			get { return GPConstants.SetSubpartition; }
		}

		private BaseBuilder.Member<GPSubpartitionElements> @subpartitionSpec;

		public GPSubpartitionElements SubpartitionSpec
		{
			get { return @subpartitionSpec.Value; }
			set
			{
				@subpartitionSpec.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "SubpartitionSpec value can't be null."), this);
			}
		}

		/// <in group="SubpartitionSpec">
		/// Get a builder associated with the child SubpartitionSpec node for modification. The child node will be replaced with the builder when this builder is built.
		/// </in>
		public TBuilder GetSubpartitionSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPSubpartitionElements where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref @subpartitionSpec);
		}

		/// <summary>
		/// Get a builder associated with the child SubpartitionSpec node for modification. The child node will be replaced with the builder when this builder is built.
		/// </summary>
		public GPSubpartitionElements.Builder GetSubpartitionSpecBuilder()
		{
			return GetSubpartitionSpecBuilder(GPSubpartitionElements.Factory);
		}

		/// <in group="SubpartitionSpec">
		/// Replace the child SubpartitionSpec node with the SubpartitionSpec node produced by the given builder when this builder is built.
		/// </in>
		public void SetSubpartitionSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPSubpartitionElements
		{
			@subpartitionSpec.SetBuilder(builder, this);
		}

		/// <in group="SubpartitionSpec">
		/// Gets an accessor to the child SubpartitionSpec node that can be used to edit the node or make modifications.
		/// The accessor is only valid until a different member of this builder is set or retrieved. The value of the child
		/// can be accesed through the .Value property on the accesspr. If a modification is made to the returned accesspr and 
		/// it is subsequently used to retrieve a different member, the modifications will be lost.
		/// 
		/// If a specific builder is required, use the GetSubpartitionSpecBuilder method instead.
		/// </in>
		public MemberProxy<GPSubpartitionElements> GetSubpartitionSpecSlot()
		{
			return CreateMemberProxy(this,
				new MemberAccessor<GPSubpartitionElements, Builder>(static builder => ref builder.@subpartitionSpec));
		}

		/// <summary>
		/// A child builder, if one was attached, takes priority over the stored value in both
		/// paths.
		/// </summary>
		protected override GPSetSubpartition BuildImpl()
		{
			if (Origin != null)
			{
				return Origin.Copy(
					@subpartitionSpec: (@subpartitionSpec.Builder?.Build()) ?? (@subpartitionSpec).Value,
					trackerTokenSource: CopyTrackerToken);
			}
			// A SubpartitionSpec that was never set reaches node creation as null, and the
			// resulting ArgumentNullException is turned into the builder's missing-member error.
			try
			{
				return GPEmit.Instance.SetSubpartition(
					@subpartitionSpec: (@subpartitionSpec.Builder?.Build()) ?? SubpartitionSpec,
					comments: Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
