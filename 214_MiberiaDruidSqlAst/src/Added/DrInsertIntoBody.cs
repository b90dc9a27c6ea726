// Added: the first commit uses this node class (DrEmit.CreateInsertIntoBody, DrConstants.InsertIntoBody, DrExtent.DrInsertIntoBody, the
// delegate provider, the matcher factory, the parser (122) and the converter (087)) but does not hold it;
// written from its callers, in the form of the other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Druid.Sql.Ast
{
	/// <summary>
	/// [INTO] target values PARTITIONED BY ... [CLUSTERED BY ...]: the ANSI insert body with the
	/// partitioning and clustering clauses Druid requires after it.
	/// </summary>
	public class DrInsertIntoBody : SqlInsertIntoBody, IDrAst
	{
		/// <summary>
		/// Only the constructors that take members assign this field. The location, text and atom
		/// constructors used for error nodes leave it at its default (null), so code reading it on
		/// an error node gets no clause.
		/// </summary>
		public readonly DrPartitionedBy PartitionedBy;
		/// <summary>
		/// Unlike PartitionedBy, this member is optional and is held as an Option. The builder and
		/// Copy can therefore leave it empty.
		/// </summary>
		public readonly Option<DrClusteredBy> ClusteredBy;

		public new const string NodeName = "InsertIntoBody";

		/// <summary>
		/// Each member-setting constructor reads this field, which forces the class's static
		/// initialiser to run. That initialiser reads DrLanguageServices.InitToken, so the Druid
		/// language services are initialised before such a node is finished.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = DrLanguageServices.InitToken;
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serializer.Key returns this value, so it identifies this node type to the serialisation
		/// system. It must stay different from the keys of other serializers, such as the Druid
		/// keyword's.
		/// </summary>
		private const long uniqueKey = 639276725214000003L;

		/// <summary>
		/// MemberValidation runs while the arguments of the chained call are evaluated. A null
		/// InsertionTarget or PartitionedBy therefore throws before any base constructor runs. The
		/// call always returns true when it returns at all, so into passes through unchanged and
		/// the default branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DrInsertIntoBody(Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SqlInsertIntoValues> insertBody, DrPartitionedBy partitionedBy, Option<DrClusteredBy> clusteredBy)
			: this(MemberValidation(insertionTarget, partitionedBy) ? into : default, insertionTarget, insertBody, partitionedBy, clusteredBy, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlInsertionTarget insertionTarget, DrPartitionedBy partitionedBy)
		{
			string missing =
				insertionTarget == null ? "InsertionTarget" :
				partitionedBy == null ? "PartitionedBy" :
				null;
			if (missing != null)
			{
				// The member name goes into ParamName. For example, if both members are null,
				// ParamName is "InsertionTarget".
				throw new ArgumentNullException(missing, "DrInsertIntoBody must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int only tells this overload apart from the validating one. It is reached after the
		/// check above, and directly from deserialisation, where a null member is stored as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrInsertIntoBody(Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SqlInsertIntoValues> insertBody, DrPartitionedBy partitionedBy, Option<DrClusteredBy> clusteredBy, int __filler)
			: base(into, insertionTarget, insertBody, 0)
		{
			_ = InitToken;
			PartitionedBy = partitionedBy;
			ClusteredBy = clusteredBy;
		}

		/// <summary>
		/// Same null check as the constructor above, followed by the overload that also records the
		/// source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DrInsertIntoBody(Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SqlInsertIntoValues> insertBody, DrPartitionedBy partitionedBy, Option<DrClusteredBy> clusteredBy, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(insertionTarget, partitionedBy) ? into : default, insertionTarget, insertBody, partitionedBy, clusteredBy)
		{
		}

		[ExcludeFromCodeCoverage]
		protected DrInsertIntoBody(ref LocationInfo locationInfo, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SqlInsertIntoValues> insertBody, DrPartitionedBy partitionedBy, Option<DrClusteredBy> clusteredBy)
			: base(ref locationInfo, into, insertionTarget, insertBody)
		{
			_ = InitToken;
			PartitionedBy = partitionedBy;
			ClusteredBy = clusteredBy;
		}

		/// <summary>
		/// An error node: neither Druid member is assigned here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrInsertIntoBody(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// An error node made from raw atoms; NodeFactory uses it when it is given text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DrInsertIntoBody(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Passes isError as true, so this is the location-only error node that NodeFactory
		/// creates.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DrInsertIntoBody(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected DrInsertIntoBody(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Returns the Druid kind rather than the inherited ANSI one, so code that dispatches on
		/// AstType sees a Druid node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => DrConstants.InsertIntoBody;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => DrLanguageServices.Instance;

		/// <summary>
		/// For example, index 3 yields PartitionedBy and index 5 throws. Indices 0, 2 and 4 are
		/// Options and fill the slot through the Option itself.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 5.
			switch (index)
			{
				case 0:
					return Into.Fill(ref slot);
				case 1:
					return slot.Fill(InsertionTarget);
				case 2:
					return InsertBody.Fill(ref slot);
				case 3:
					return slot.Fill(PartitionedBy);
				case 4:
					return ClusteredBy.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// The three inherited members plus PartitionedBy and ClusteredBy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// Hides the base factory, so Factory on this type yields builders of this node and the
		/// error nodes defined below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<DrInsertIntoBody, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new DrInsertIntoBody Copy(bool? into = null, SqlInsertionTarget insertionTarget = null, Option<SqlInsertIntoValues>? insertBody = null, DrPartitionedBy partitionedBy = null, Option<DrClusteredBy>? clusteredBy = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The nullable Option parameters let a caller clear InsertBody or ClusteredBy by
			// passing an empty Option. InsertionTarget and PartitionedBy go through ??, so they
			// can be replaced but not cleared. For into, true emits a new INTO keyword, false
			// drops it, and null keeps the current token.
			var copy = DrEmit.Instance.CreateInsertIntoBody(into.HasValue ? into.Value ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into) : Option<SqlKeyword>.Empty : Into, insertionTarget ?? InsertionTarget, insertBody.HasValue ? insertBody.Value : InsertBody, partitionedBy ?? PartitionedBy, clusteredBy.HasValue ? clusteredBy.Value : ClusteredBy);
			// Records the new node as a copy of this one through the given token source, which may
			// be null.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each of the five members passes through ctx.Apply, so a replacement can reach the
			// Druid clauses as well as the inherited ones. The node is rebuilt through the
			// emitter.
			return DrEmit.Instance.CreateInsertIntoBody(ctx.Apply(Into), ctx.Apply(InsertionTarget), ctx.Apply(InsertBody), ctx.Apply(PartitionedBy), ctx.Apply(ClusteredBy));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<DrInsertIntoBody, Builder>
		{
			protected override DrInsertIntoBody CreateErrorNode(ref LocationInfo location)
			{
				return new DrInsertIntoBody(ref location);
			}

			protected override DrInsertIntoBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new DrInsertIntoBody(text);
			}

			/// <summary>
			/// The node becomes the builder's origin, so BuildImpl later takes the Copy path.
			/// </summary>
			public override Builder CreateBuilder(DrInsertIntoBody node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<DrInsertIntoBody>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(DrInsertIntoBody node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				node.Into.Serialize(ctx);
				// Required members are written as nodes, and the Options serialise themselves. The
				// order matches GetSlot.
				ctx.Write(node.InsertionTarget);
				node.InsertBody.Serialize(ctx);
				ctx.Write(node.PartitionedBy);
				node.ClusteredBy.Serialize(ctx);
			}

			protected override DrInsertIntoBody CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new DrInsertIntoBody(Option<SqlKeyword>.Read(ctx), (SqlInsertionTarget)ctx.Read(), Option<SqlInsertIntoValues>.Read(ctx), (DrPartitionedBy)ctx.Read(), Option<DrClusteredBy>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<DrInsertIntoBody>
		{
			/// <summary>
			/// INTO is a fixed keyword, so only its presence is kept. Null means the flag was never
			/// set.
			/// </summary>
			private bool? into;
			private Member<SqlInsertionTarget> insertionTarget;
			private Member<SqlInsertIntoValues> insertBody;
			private Member<DrPartitionedBy> partitionedBy;
			private Member<DrClusteredBy> clusteredBy;

			public Builder(DrInsertIntoBody origin = null) : base(origin)
			{
				if (origin != null)
				{
					// With an origin this always becomes true or false, never null. BuildImpl
					// therefore always passes an explicit INTO choice to Copy.
					into = origin.Into.HasValue;
					insertionTarget.Value = origin.InsertionTarget;
					// An empty Option leaves the member unset rather than storing null.
					if (origin.InsertBody.HasValue)
					{
						insertBody.Value = origin.InsertBody.Value;
					}
					partitionedBy.Value = origin.PartitionedBy;
					if (origin.ClusteredBy.HasValue)
					{
						clusteredBy.Value = origin.ClusteredBy.Value;
					}
				}
			}

			public override int TypeId => DrConstants.InsertIntoBody;

			public bool? Into
			{
				get => into;
				set
				{
					into = value;
					SetModified();
				}
			}

			public SqlInsertionTarget InsertionTarget
			{
				get => insertionTarget.Value;
				// Null is rejected on assignment. A member that is never assigned is only reported
				// when the node is built.
				set => insertionTarget.SetValue(value ?? throw new ArgumentNullException("value", "InsertionTarget value can't be null."), this);
			}

			public TBuilder GetInsertionTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlInsertionTarget
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns the member's existing child builder or one created through the factory,
				// as the base GetBuilder decides.
				return GetBuilder(factory, ref insertionTarget);
			}

			public void SetInsertionTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertionTarget
			{
				insertionTarget.SetBuilder(builder, this);
			}

			public MemberProxy<SqlInsertionTarget> GetInsertionTargetSlot()
			{
				// The proxy reads and writes the member field by reference, in place.
				return CreateMemberProxy(this, builder => ref builder.insertionTarget);
			}

			public SqlInsertIntoValues InsertBody
			{
				get => insertBody.Value;
				// InsertBody is optional, so null is accepted here.
				set => insertBody.SetValue(value, this);
			}

			public TBuilder GetInsertBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlInsertIntoValues
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref insertBody);
			}

			public void SetInsertBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertIntoValues
			{
				insertBody.SetBuilder(builder, this);
			}

			public MemberProxy<SqlInsertIntoValues> GetInsertBodySlot()
			{
				return CreateMemberProxy(this, builder => ref builder.insertBody);
			}

			public DrPartitionedBy PartitionedBy
			{
				get => partitionedBy.Value;
				// Required like InsertionTarget, so null is rejected.
				set => partitionedBy.SetValue(value ?? throw new ArgumentNullException("value", "PartitionedBy value can't be null."), this);
			}

			public TBuilder GetPartitionedByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DrPartitionedBy
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref partitionedBy);
			}

			public void SetPartitionedByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DrPartitionedBy
			{
				partitionedBy.SetBuilder(builder, this);
			}

			public MemberProxy<DrPartitionedBy> GetPartitionedBySlot()
			{
				return CreateMemberProxy(this, builder => ref builder.partitionedBy);
			}

			public DrClusteredBy ClusteredBy
			{
				get => clusteredBy.Value;
				// ClusteredBy is optional, so null is accepted here.
				set => clusteredBy.SetValue(value, this);
			}

			public TBuilder GetClusteredByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DrClusteredBy
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref clusteredBy);
			}

			public void SetClusteredByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DrClusteredBy
			{
				clusteredBy.SetBuilder(builder, this);
			}

			public MemberProxy<DrClusteredBy> GetClusteredBySlot()
			{
				return CreateMemberProxy(this, builder => ref builder.clusteredBy);
			}

			protected override DrInsertIntoBody BuildImpl()
			{
				if (Origin != null)
				{
					// Both optional members are passed as non-null Options. Copy therefore always
					// takes them from the builder, so clearing one in the builder also clears it
					// in the copy.
					return Origin.Copy(into, insertionTarget.GetValue(), Option.New(insertBody.GetValue()), partitionedBy.GetValue(), Option.New(clusteredBy.GetValue()), CopyTrackerToken);
				}
				try
				{
					// The emitter takes InsertionTarget before into, unlike the constructors, and
					// also receives the builder's Comments.
					return DrEmit.Instance.InsertIntoBody(InsertionTarget, into, InsertBody, PartitionedBy, ClusteredBy, Comments);
				}
				catch (ArgumentNullException exception)
				{
					// An ArgumentNullException thrown while emitting is turned into the builder's
					// missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
