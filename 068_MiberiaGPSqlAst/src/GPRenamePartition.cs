namespace Miberia.GP.Sql.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Syntax node for renaming a partition: RENAME, optional DEFAULT, PARTITION, optional partition
/// value, TO and the new name, held as six slots in source order.
/// </summary>
public class GPRenamePartition : GPPartitionAction
{
	public readonly Miberia.AnsiSql.AST.SqlKeyword Rename;
	public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> Default;
	public readonly Miberia.AnsiSql.AST.SqlKeyword Partition;
	public readonly Option<GPAlterPartitionChoiceValue> Value;
	public readonly Miberia.AnsiSql.AST.SqlKeyword To;
	public readonly Miberia.AnsiSql.AST.SqlName NewName;

	public const string NodeName = "RenamePartition";

	/// <summary>
	/// Key that pairs this node type with its serializer; changing it would stop existing
	/// serialized trees from being read back into this type.
	/// </summary>
	private const long uniqueKey = 639276723827854846L;

	[ExcludeFromCodeCoverage]
	internal GPRenamePartition(
		Miberia.AnsiSql.AST.SqlKeyword @rename,
		Option<Miberia.AnsiSql.AST.SqlKeyword> @default,
		Miberia.AnsiSql.AST.SqlKeyword @partition,
		Option<GPAlterPartitionChoiceValue> @value,
		Miberia.AnsiSql.AST.SqlKeyword @to,
		Miberia.AnsiSql.AST.SqlName @newName)
		: this(
			MemberValidation(@rename, @partition, @to, @newName) ? rename : null, @default, @partition, @value, @to, @newName, 0)
	{
	}

	/// <summary>
	/// Throws ArgumentNullException naming the first required member that is null, checked in the
	/// order Rename, Partition, To, NewName; Default and Value are options and are not checked.
	/// </summary>
	[ExcludeFromCodeCoverage]
	static bool MemberValidation(
		Miberia.AnsiSql.AST.SqlKeyword @rename,
		Miberia.AnsiSql.AST.SqlKeyword @partition,
		Miberia.AnsiSql.AST.SqlKeyword @to,
		Miberia.AnsiSql.AST.SqlName @newName)
	{
		// A chain of conditionals picks exactly one name, so when both Rename and To are null only
		// "Rename" is reported.
		var nullMember = rename == null ? "Rename" : partition == null ? "Partition" : to == null ? "To" : newName == null ? "NewName" : null;
		if (nullMember != null) throw new System.ArgumentNullException(nullMember, $"GPRenamePartition must not contain null members.");
		return true;
	}

	/// <summary>
	/// Assigns the members without validation; the serializer reaches this constructor through the
	/// trailing int argument, so a tree that was validated before writing is not checked again on
	/// read.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected GPRenamePartition(
		Miberia.AnsiSql.AST.SqlKeyword @rename,
		Option<Miberia.AnsiSql.AST.SqlKeyword> @default,
		Miberia.AnsiSql.AST.SqlKeyword @partition,
		Option<GPAlterPartitionChoiceValue> @value,
		Miberia.AnsiSql.AST.SqlKeyword @to,
		Miberia.AnsiSql.AST.SqlName @newName,
		int __filler) : base(0)
	{
		Rename = rename;
		Default = @default;
		Partition = partition;
		Value = @value;
		To = to;
		NewName = newName;
	}

	/// <summary>
	/// The validation call sits inside the constructor chaining expression because that is the only
	/// place code can run before the chained constructor does.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal GPRenamePartition(
		Miberia.AnsiSql.AST.SqlKeyword @rename,
		Option<Miberia.AnsiSql.AST.SqlKeyword> @default,
		Miberia.AnsiSql.AST.SqlKeyword @partition,
		Option<GPAlterPartitionChoiceValue> @value,
		Miberia.AnsiSql.AST.SqlKeyword @to,
		Miberia.AnsiSql.AST.SqlName @newName,
		ref LocationInfo locationInfo)
		: this(
			ref locationInfo,
			MemberValidation(@rename, @partition, @to, @newName) ? rename : null, @default, @partition, @value, @to, @newName)
	{
	}

	[ExcludeFromCodeCoverage]
	protected GPRenamePartition(
		ref LocationInfo locationInfo,
		Miberia.AnsiSql.AST.SqlKeyword @rename,
		Option<Miberia.AnsiSql.AST.SqlKeyword> @default,
		Miberia.AnsiSql.AST.SqlKeyword @partition,
		Option<GPAlterPartitionChoiceValue> @value,
		Miberia.AnsiSql.AST.SqlKeyword @to,
		Miberia.AnsiSql.AST.SqlName @newName) : base(ref locationInfo, false)
	{
		Rename = rename;
		Default = @default;
		Partition = partition;
		Value = @value;
		To = to;
		NewName = newName;
	}

	/// <summary>
	/// The constructors from here down build error nodes or text-backed nodes and leave every
	/// member null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected GPRenamePartition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal GPRenamePartition(Sequence<PlainAtom> text) : base(text)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal GPRenamePartition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected GPRenamePartition(PlainAtom node) : base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get { return GPConstants.RenamePartition; }
	}

	/// <summary>
	/// Slot order must match the order of the syntax, the serializer and CreateObject; the optional
	/// members at 1 and 3 fill through Option so that an empty one yields an empty slot.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0: return slot.Fill(Rename);
			case 1: return Default.Fill(ref slot);
			case 2: return slot.Fill(Partition);
			case 3: return Value.Fill(ref slot);
			case 4: return slot.Fill(To);
			case 5: return slot.Fill(NewName);
			default:
				throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount
	{
		get { return 6; }
	}

	/// <summary>
	/// Created on first access without a lock, so two threads may each create a factory; both are
	/// equivalent.
	/// </summary>
	private static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static Factory<GPRenamePartition, Builder> Factory
	{
		get { return factory ?? (factory = new NodeFactory()); }
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<GPRenamePartition, Builder>
	{
		protected override GPRenamePartition CreateErrorNode(ref LocationInfo location)
		{
			return new GPRenamePartition(ref location);
		}

		protected override GPRenamePartition CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new GPRenamePartition(text);
		}

		public override Builder CreateBuilder(GPRenamePartition node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<GPRenamePartition>
	{
		public override long Key
		{
			get { return uniqueKey; }
		}

		/// <summary>
		/// Reads in CreateObject must follow this exact order, because the stream carries no member
		/// names.
		/// </summary>
		protected override void WriteChildren(GPRenamePartition node, SerializerContext ctx)
		{
			ctx.Write(node.Rename);
			node.Default.Serialize(ctx);
			ctx.Write(node.Partition);
			node.Value.Serialize(ctx);
			ctx.Write(node.To);
			ctx.Write(node.NewName);
		}

		protected override GPRenamePartition CreateObject(SerializerContext ctx)
		{
			return new GPRenamePartition(
				(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
				Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
				(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
				Option<GPAlterPartitionChoiceValue>.Read(ctx),
				(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
				(Miberia.AnsiSql.AST.SqlName)ctx.Read(),
				0);
		}
	}

	/// <summary>
	/// Passing null for any argument keeps the current member; a bool for default rebuilds the
	/// keyword from Keyword.DEFAULT rather than reusing the original token, with true giving the
	/// keyword and false removing it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public new GPRenamePartition Copy(
		System.Nullable<bool> @default = null,
		System.Nullable<Option<GPAlterPartitionChoiceValue>> @value = null,
		Miberia.AnsiSql.AST.SqlName @newName = null,
		ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// Rename, Partition and To are always carried over unchanged, since Copy offers no way to
		// replace them.
		var result = GPEmit.Instance.CreateRenamePartition(
			@rename: Rename,
			@default: @default.HasValue ? (@default.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Default : Option.Empty) : Default,
			@partition: Partition,
			@value: @value.HasValue ? @value.Value : Value,
			@to: To,
			@newName: @newName ?? NewName);
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return GPEmit.Instance.CreateRenamePartition(
			@rename: ctx.Apply(Rename),
			@default: ctx.Apply(Default),
			@partition: ctx.Apply(Partition),
			@value: ctx.Apply(Value),
			@to: ctx.Apply(To),
			@newName: ctx.Apply(NewName));
	}

	[ExcludeFromCodeCoverage]
	public new class Builder : CompoundBuilder<GPRenamePartition>
	{
		public Builder(GPRenamePartition origin = null) : base(origin)
		{
			if (origin != null)
			{
				// Only a present DEFAULT sets the flag, so a node without it leaves the flag null,
				// which Copy reads as keep as is.
				if (origin.Default.HasValue)
				{
					@default = origin.Default.HasValue;
				}
				if (origin.Value.HasValue)
				{
					@value.Value = origin.Value.Value;
				}
				// Value is only preloaded when present, but NewName is required and so is always
				// preloaded.
				@newName.Value = origin.NewName;
			}
		}

		public override int TypeId
		{
			get { return GPConstants.RenamePartition; }
		}

		private System.Nullable<bool> @default;

		public System.Nullable<bool> Default
		{
			get { return @default; }
			set
			{
				@default = value;
				SetModified();
			}
		}

		private BaseBuilder.Member<GPAlterPartitionChoiceValue> @value;

		public GPAlterPartitionChoiceValue Value
		{
			get { return @value.Value; }
			set { this.@value.SetValue(value, this); }
		}

		/// <in group="Value">
		/// Get a builder associated with the child Value node for modification. The child node will be replaced with the builder when this builder is built.
		/// </in>
		public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPAlterPartitionChoiceValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref @value);
		}

		/// <summary>
		/// Get a builder associated with the child Value node for modification. The child node will be replaced with the builder when this builder is built.
		/// </summary>
		public GPAlterPartitionChoiceValue.Builder GetValueBuilder()
		{
			return GetValueBuilder(GPAlterPartitionChoiceValue.Factory);
		}

		/// <in group="Value">
		/// Replace the child Value node with the Value node produced by the given builder when this builder is built.
		/// </in>
		public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPAlterPartitionChoiceValue
		{
			@value.SetBuilder(builder, this);
		}

		/// <in group="Value">
		/// Gets an accessor to the child Value node that can be used to edit the node or make modifications.
		/// The accessor is only valid until a different member of this builder is set or retrieved. The value of the child
		/// can be accesed through the .Value property on the accesspr. If a modification is made to the returned accesspr and 
		/// it is subsequently used to retrieve a different member, the modifications will be lost.
		/// 
		/// If a specific builder is required, use the GetValueBuilder method instead.
		/// </in>
		public MemberProxy<GPAlterPartitionChoiceValue> GetValueSlot()
		{
			return CreateMemberProxy(this,
				new MemberAccessor<GPAlterPartitionChoiceValue, Builder>(static builder => ref builder.@value));
		}

		private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> @newName;

		public Miberia.AnsiSql.AST.SqlName NewName
		{
			get { return @newName.Value; }
			set
			{
				@newName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "NewName value can't be null."), this);
			}
		}

		/// <in group="NewName">
		/// Get a builder associated with the child NewName node for modification. The child node will be replaced with the builder when this builder is built.
		/// </in>
		public TBuilder GetNewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref @newName);
		}

		/// <in group="NewName">
		/// Replace the child NewName node with the NewName node produced by the given builder when this builder is built.
		/// </in>
		public void SetNewNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
		{
			@newName.SetBuilder(builder, this);
		}

		/// <in group="NewName">
		/// Gets an accessor to the child NewName node that can be used to edit the node or make modifications.
		/// The accessor is only valid until a different member of this builder is set or retrieved. The value of the child
		/// can be accesed through the .Value property on the accesspr. If a modification is made to the returned accesspr and 
		/// it is subsequently used to retrieve a different member, the modifications will be lost.
		/// 
		/// If a specific builder is required, use the GetNewNameBuilder method instead.
		/// </in>
		public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNewNameSlot()
		{
			return CreateMemberProxy(this,
				new MemberAccessor<Miberia.AnsiSql.AST.SqlName, Builder>(static builder => ref builder.@newName));
		}

		/// <summary>
		/// With an origin the node is rebuilt through Copy so that the tokens it keeps and its copy
		/// tracking survive; otherwise a fresh node is emitted from the builder members and
		/// Comments.
		/// </summary>
		protected override GPRenamePartition BuildImpl()
		{
			if (Origin != null)
			{
				// Value is always passed wrapped in an option, so an unset Value here gives an
				// empty option and removes any value the origin had.
				return Origin.Copy(
					@default: @default,
					@value: Option.New((@value.Builder?.Build()) ?? (@value).Value),
					@newName: @newName.GetValue(),
					trackerTokenSource: CopyTrackerToken);
			}
			// A missing required member surfaces as ArgumentNullException from node creation and
			// is rethrown as the builder's missing-member error.
			try
			{
				return GPEmit.Instance.RenamePartition(
					@newName: @newName.GetValue(),
					@default: @default,
					@value: (@value.Builder?.Build()) ?? Value,
					comments: Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
