/*
 * Models the Spark SQL ALTER TABLE action that renames one partition to another as an AST node
 * with four readonly children: the source partition clause, the RENAME and TO keywords, and the
 * target partition clause. New nodes are created through SparkEmit by Copy, by Replace, or by the
 * nested Builder. The Builder's BuildImpl goes through Copy when editing an existing node and
 * through SparkEmit otherwise. The nested Serializer writes the four children in slot order and
 * reads them back in that same order. GetSlot exposes the children by index 0 to 3.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.Assessment.AssessmentMode.Attributes;


using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;



namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	[GrammarElementAttribute("RENAME PARTITION")]
	[CategoryAttribute("DDL Content")]
	public class SparkRenamePartition
	  :SqlAlterTableAction
	{
		#region Node Definition
		// Node type implementation
		public readonly SparkPartitionClause FromPartition;
		public readonly SqlKeyword Rename;
		public readonly SqlKeyword To;
		public readonly SparkPartitionClause ToPartition;

		public const string NodeName = "RenamePartition";

		#region Constructors

		// This is the constructor that gets called by the static factory.
		[ExcludeFromCodeCoverage]
		internal SparkRenamePartition(SparkPartitionClause fromPartition, SqlKeyword rename, SqlKeyword to, SparkPartitionClause toPartition)
			:this(MemberValidation(fromPartition, rename, to, toPartition) ? fromPartition : null, rename, to, toPartition, 0)
		{
		}

		/// <summary>
		/// Checks the members in declaration order and throws ArgumentNullException naming the
		/// first null one, so with both partitions null the error names FromPartition. It returns
		/// true only so it can sit inside the constructor-initializer ternary, which runs before
		/// any constructor body.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SparkPartitionClause fromPartition, SqlKeyword rename, SqlKeyword to, SparkPartitionClause toPartition)
		{
			string emptyMemberName = fromPartition == null ? "FromPartition" : rename == null ? "Rename" : to == null ? "To" : toPartition == null ? "ToPartition" :  null;
			if (emptyMemberName != null)
				throw new ArgumentNullException(emptyMemberName, "SparkRenamePartition must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns the members without validation. The unused int parameter only separates this
		/// overload from the validating internal one, which has the same four node parameters. The
		/// Serializer calls this overload directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkRenamePartition(SparkPartitionClause fromPartition, SqlKeyword rename, SqlKeyword to, SparkPartitionClause toPartition, int __filler)
			: base(0)
		{
			// Reading the static InitToken makes sure this class's static initializer, which
			// copies SparkLanguageServices.InitToken, has run before the node is used.
			_ = InitToken;
			// Members initialization
			FromPartition = fromPartition;
			Rename = rename;
			To = to;
			ToPartition = toPartition;
		}


		/// <summary>
		/// Location-aware counterpart of the validating constructor: validation runs in the
		/// initializer argument list, and the location is then passed to the base with isError
		/// false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkRenamePartition(SparkPartitionClause fromPartition, SqlKeyword rename, SqlKeyword to, SparkPartitionClause toPartition, ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(fromPartition, rename, to, toPartition) ? fromPartition : null, rename, to, toPartition)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SparkRenamePartition(ref LocationInfo locationInfo, SparkPartitionClause fromPartition, SqlKeyword rename, SqlKeyword to, SparkPartitionClause toPartition)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			// Members initialization
			FromPartition = fromPartition;
			Rename = rename;
			To = to;
			ToPartition = toPartition;
		}

		/// <summary>
		/// This and the following constructors leave all four members null. Factory1107 uses the
		/// single-LocationInfo overload, which passes isError true, and the text overload to create
		/// error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkRenamePartition(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal SparkRenamePartition(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal SparkRenamePartition(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected SparkRenamePartition(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SparkConstants.RenamePartition;
			}
		}

		/// <summary>
		/// Exposes the children by position, in the same order as the fields and the serializer.
		/// Indexes outside 0 to 3 throw, and SlotCount must stay equal to the number of cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(FromPartition);
				case 1: return slot.Fill(Rename);
				case 2: return slot.Fill(To);
				case 3: return slot.Fill(ToPartition);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		#region Factory

		/// <summary>
		/// Creates the factory on first access and caches it in the static factory field for later
		/// calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SparkRenamePartition, Builder> Factory
		{
			get
			{
				if (factory == null)
					factory = new Factory1107();
				return factory;
			}
		}

		#endregion

		#region Copy

	/// <summary>
	/// Builds a new node through SparkEmit rather than cloning. A null partition argument keeps
	/// this node's partition, and the Rename and To keywords are always reused. For example,
	/// Copy(toPartition: p) yields a node with the same FromPartition and with p as ToPartition.
	/// The result is then passed to TrackCopy with the optional token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
    public SparkRenamePartition Copy(SparkPartitionClause fromPartition = null, SparkPartitionClause toPartition = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
    	var result = SparkEmit.Instance.CreateRenamePartition(fromPartition ?? FromPartition, Rename, To, toPartition ?? ToPartition);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

		#endregion

		#region Replace

		/// <summary>
		/// Builds a new node from the replacer's result for each of the four children, taken in
		/// slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreateRenamePartition(ctx.Apply(FromPartition), ctx.Apply(Rename), ctx.Apply(To), ctx.Apply(ToPartition));
		}

		#endregion

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return SparkLanguageServices.Instance;
			}
		}

		#endregion
		/// <summary>
		/// Hides the inherited InitToken with this language's token; every constructor reads it.
		/// </summary>
		new static private readonly Nil InitToken = SparkLanguageServices.InitToken;
		private static Factory1107 factory = null;
		[ExcludeFromCodeCoverage]
		private class Factory1107 : Factory<SparkRenamePartition, Builder>
		{

			protected override SparkRenamePartition CreateErrorNode(ref LocationInfo location)
			{
				return new SparkRenamePartition(ref location);
			}

			protected override SparkRenamePartition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkRenamePartition(text);
			}

			public override Builder CreateBuilder(SparkRenamePartition node)
			{
				return new Builder(node);
			}
		}

		#region Serialization
		/// <summary>
		/// The Serializer reports this value as its Key.
		/// </summary>
		const long uniqueKey = 638399630830309910;
		/// <summary>
		/// The serializer class for this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkRenamePartition>
		{
			public override long Key { get { return SparkRenamePartition.uniqueKey; } }

			/// <summary>
			/// The write order here must match the read order in CreateObject: FromPartition,
			/// Rename, To, ToPartition.
			/// </summary>
			protected override void WriteChildren(SparkRenamePartition node, SerializerContext ctx)
			{
				// Directly write the objects to the given Stream.
				ctx.Write<SparkPartitionClause>(node.FromPartition);
				ctx.Write<SqlKeyword>(node.Rename);
				ctx.Write<SqlKeyword>(node.To);
				ctx.Write<SparkPartitionClause>(node.ToPartition);
			}

			/// <summary>
			/// Reads the four children back in write order and calls the filler constructor, so
			/// null members are not rejected here as they are by the validating constructors.
			/// </summary>
			protected override SparkRenamePartition CreateObject(SerializerContext ctx)
			{
				// Read again all the objects...
				// and put them back into one object
				return new SparkRenamePartition(
					(SparkPartitionClause)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SparkPartitionClause)ctx.Read(), 0);
			}
		}

		#endregion

		#region Builder
		/// <summary>
		/// The builder for this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder
		  : CompoundBuilder<SparkRenamePartition>
		{
			/// <summary>
			/// Only the two partitions are editable. The builder never passes keywords; when there
			/// is an origin, Copy reuses the origin's keywords.
			/// </summary>
			private Member<SparkPartitionClause> fromPartition;
			private Member<SparkPartitionClause> toPartition;

			/// <summary>
			/// With an origin, both members start from that node's partitions.
			/// </summary>
			public Builder(SparkRenamePartition origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					fromPartition.Value = origin.FromPartition;
					toPartition.Value = origin.ToPartition;

				}
			}

			public override int TypeId
			{
				get
				{
					return SparkConstants.RenamePartition;
				}
			}

			public SparkPartitionClause FromPartition
			{
				get
				{
					return fromPartition.Value;
				}
				set
				{
					// Null is rejected up front with ArgumentNullException before SetValue is
					// reached.
					fromPartition.SetValue(value ?? throw new ArgumentNullException("value", "FromPartition value can't be null."), this);
				}
			}

			/// <summary>
			/// Returns a sub-builder for FromPartition from the given factory through the base
			/// GetBuilder, which works on the member field by reference. In BuildImpl, a
			/// sub-builder's result takes precedence over the plain Value.
			/// </summary>
			public TBuilder GetFromPartitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SparkPartitionClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SparkPartitionClause, TNode, TBuilder>(factory, ref fromPartition);
			}

			/// <summary>
			/// Convenience overload that uses SparkPartitionClause's own factory.
			/// </summary>
			public SparkPartitionClause.Builder GetFromPartitionBuilder()
			{
				return GetFromPartitionBuilder<SparkPartitionClause, SparkPartitionClause.Builder>(SparkPartitionClause.Factory);
			}

			public void SetFromPartitionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SparkPartitionClause
			{
				fromPartition.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns a proxy bound to the fromPartition field through a ref-returning lambda.
			/// </summary>
			public MemberProxy<SparkPartitionClause> GetFromPartitionSlot()
			{
				return CreateMemberProxy(this, (SparkRenamePartition.Builder builder) => ref builder.fromPartition);
			}

			public SparkPartitionClause ToPartition
			{
				get
				{
					return toPartition.Value;
				}
				set
				{
					toPartition.SetValue(value ?? throw new ArgumentNullException("value", "ToPartition value can't be null."), this);
				}
			}

			/// <summary>
			/// Same as GetFromPartitionBuilder, but for the target partition member.
			/// </summary>
			public TBuilder GetToPartitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SparkPartitionClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SparkPartitionClause, TNode, TBuilder>(factory, ref toPartition);
			}

			public SparkPartitionClause.Builder GetToPartitionBuilder()
			{
				return GetToPartitionBuilder<SparkPartitionClause, SparkPartitionClause.Builder>(SparkPartitionClause.Factory);
			}

			public void SetToPartitionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SparkPartitionClause
			{
				toPartition.SetBuilder(builder, this);
			}

			public MemberProxy<SparkPartitionClause> GetToPartitionSlot()
			{
				return CreateMemberProxy(this, (SparkRenamePartition.Builder builder) => ref builder.toPartition);
			}

			/// <summary>
			/// Each partition comes from its sub-builder's Build when one is set, otherwise from
			/// its Value. With an origin, Copy keeps the origin's keywords, and a null partition
			/// falls back to the origin's. Without an origin, SparkEmit.RenamePartition creates a
			/// fresh node and passes along the collected Comments.
			/// </summary>
			protected override SparkRenamePartition BuildImpl()
			{
				if (this.Origin != null)
				{
					return Origin.Copy(fromPartition.Builder?.Build() ?? fromPartition.Value, toPartition.Builder?.Build() ?? toPartition.Value, CopyTrackerToken);
				}
				else
				{
					try
					{
						return SparkEmit.Instance.RenamePartition(fromPartition.Builder?.Build() ?? fromPartition.Value, toPartition.Builder?.Build() ?? toPartition.Value, Comments);
					}
					catch (ArgumentNullException ex)
					{
						// An ArgumentNullException raised while creating the node is converted by
						// GetMissingMemberException, and that exception is thrown instead.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}

		#endregion
		
	}
}
