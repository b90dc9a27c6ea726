// Added: the first commit uses this node class (SyEmit.CreatePartitionElement, SyConstants.PartitionElement, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
	/// <summary>
	/// One partition of a PARTITION/SUBPARTITION list: the partition name and its IN dbspace clause.
	/// </summary>
	public class SyPartitionElement : SyCompound
	{
		public readonly SqlName PartitionName;
		public readonly SyInDbSpace InDbspace;

		public const string NodeName = "PartitionElement";

		private static NodeFactory factory;
		private const long uniqueKey = 639276723798185001L;

		/// <summary>
		/// MemberValidation runs inside the constructor-initializer argument list, so a null member
		/// throws before the base constructor runs. It returns true or throws, so the conditional
		/// always passes partitionName through, and the trailing 0 selects the filler overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyPartitionElement(SqlName partitionName, SyInDbSpace inDbspace)
			: this(MemberValidation(partitionName, inDbspace) ? partitionName : null, inDbspace, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName partitionName, SyInDbSpace inDbspace)
		{
			// For example, if both arguments are null the name is "PartitionName"; if only
			// inDbspace is null it is "InDbspace"; if neither is null, missing stays null and the
			// method returns true.
			string missing =
				partitionName == null ? "PartitionName" :
				inDbspace == null ? "InDbspace" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "SyPartitionElement must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The filler constructor stores its arguments unchecked. The validating constructor
		/// reaches it after MemberValidation has passed, and the serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SyPartitionElement(SqlName partitionName, SyInDbSpace inDbspace, int __filler)
			: base(0)
		{
			PartitionName = partitionName;
			InDbspace = inDbspace;
		}

		/// <summary>
		/// This overload runs the same validation as the plain one, then forwards to the
		/// constructor that takes the location first. The different parameter order is what keeps
		/// the two overload signatures apart.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyPartitionElement(SqlName partitionName, SyInDbSpace inDbspace, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(partitionName, inDbspace) ? partitionName : null, inDbspace)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SyPartitionElement(ref LocationInfo locationInfo, SqlName partitionName, SyInDbSpace inDbspace)
			: base(ref locationInfo, false)
		{
			PartitionName = partitionName;
			InDbspace = inDbspace;
		}

		/// <summary>
		/// Error-node constructors pass only location or text to the base and leave PartitionName
		/// and InDbspace null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SyPartitionElement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SyPartitionElement(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// NodeFactory.CreateErrorNode uses this overload, which passes true as the base isError
		/// argument.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SyPartitionElement(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SyPartitionElement(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SyConstants.PartitionElement;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 2.
			switch (index)
			{
				// GetSlot maps index 0 to PartitionName and index 1 to InDbspace; any other index,
				// such as 2, throws ArgumentException.
				case 0:
					return slot.Fill(PartitionName);
				case 1:
					return slot.Fill(InDbspace);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// The factory is created on the first read of Factory and reused for later reads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SyPartitionElement, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyPartitionElement Copy(SqlName partitionName = null, SyInDbSpace inDbspace = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Because null means "keep the current value", Copy cannot clear a member. For
			// example, Copy(inDbspace: d) returns a node with the same PartitionName and d as
			// InDbspace.
			var copy = SyEmit.Instance.CreatePartitionElement(partitionName ?? PartitionName, inDbspace ?? InDbspace);
			// TrackCopy is given the new node and the optional token source, and the copy is
			// returned after it.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply, and a new node is built from the results through
			// CreatePartitionElement.
			return SyEmit.Instance.CreatePartitionElement(ctx.Apply(PartitionName), ctx.Apply(InDbspace));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SyPartitionElement, Builder>
		{
			protected override SyPartitionElement CreateErrorNode(ref LocationInfo location)
			{
				return new SyPartitionElement(ref location);
			}

			protected override SyPartitionElement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SyPartitionElement(text);
			}

			public override Builder CreateBuilder(SyPartitionElement node)
			{
				// The builder is seeded from the given node, so its Origin is that node.
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SyPartitionElement>
		{
			/// <summary>
			/// The serializer reports uniqueKey as its Key.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(SyPartitionElement node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.PartitionName);
				ctx.Write(node.InDbspace);
			}

			protected override SyPartitionElement CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new SyPartitionElement((SqlName)ctx.Read(), (SyInDbSpace)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SyPartitionElement>
		{
			private Member<SqlName> partitionName;
			private Member<SyInDbSpace> inDbspace;

			/// <summary>
			/// With an origin, both members start from the origin's values. Without one, they start
			/// unset until a value or a child builder is supplied.
			/// </summary>
			public Builder(SyPartitionElement origin = null) : base(origin)
			{
				if (origin != null)
				{
					partitionName.Value = origin.PartitionName;
					inDbspace.Value = origin.InDbspace;
				}
			}

			public override int TypeId => SyConstants.PartitionElement;

			public SqlName PartitionName
			{
				get => partitionName.Value;
				// The setter throws on null and passes the builder itself to SetValue, as the
				// InDbspace setter does.
				set => partitionName.SetValue(value ?? throw new ArgumentNullException("value", "PartitionName value can't be null."), this);
			}

			public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref partitionName);
			}

			public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				partitionName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetPartitionNameSlot()
			{
				// The proxy gets a ref to the builder's partitionName member rather than a copy of
				// its value.
				return CreateMemberProxy(this, builder => ref builder.partitionName);
			}

			public SyInDbSpace InDbspace
			{
				get => inDbspace.Value;
				set => inDbspace.SetValue(value ?? throw new ArgumentNullException("value", "InDbspace value can't be null."), this);
			}

			public TBuilder GetInDbspaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SyInDbSpace
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref inDbspace);
			}

			public void SetInDbspaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SyInDbSpace
			{
				inDbspace.SetBuilder(builder, this);
			}

			public MemberProxy<SyInDbSpace> GetInDbspaceSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.inDbspace);
			}

			/// <summary>
			/// With an Origin, the build goes through Origin.Copy. A member that GetValue returns
			/// as null then keeps the origin's value, and CopyTrackerToken links the result to the
			/// origin.
			/// </summary>
			protected override SyPartitionElement BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(partitionName.GetValue(), inDbspace.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an Origin, the node is created from the two member values through
					// SyEmit.PartitionElement.
					return SyEmit.Instance.PartitionElement(partitionName.GetValue(), inDbspace.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					// An ArgumentNullException raised while creating the node is rethrown as the
					// exception GetMissingMemberException builds from it.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
