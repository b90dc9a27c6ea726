/*
 * Defines the syntax-tree node that wraps a single TdIndexDefinition child, along with its
 * factory, serializer and builder. The validating internal constructors reject a null
 * IndexDefinition. Copy and Replace create new nodes through TdEmit.Instance instead of changing
 * this one. The child is slot 0, the only slot, and it is the only value the serializer writes and
 * reads. The builder holds the child as a member that may be a value or a nested builder, and on
 * build it either copies its origin or creates a fresh node.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Represents a parsed TdCollectIndexDefinition production.
	/// </summary>
	public class TdCollectIndexDefinition: TdCollectExpr
	{

		/// <summary>
		/// The wrapped index definition; required by the constructors that call MemberValidation.
		/// </summary>
		public readonly TdIndexDefinition IndexDefinition;

		public const string NodeName = "CollectIndexDefinition";

		#region Constructors

#pragma warning disable 169
	/// <summary>
	/// Validates inside the initializer, then chains to the __filler overload; the second default
	/// is its int argument. The ternary always yields indexDefinition, because MemberValidation
	/// either returns true or throws.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		internal TdCollectIndexDefinition(TdIndexDefinition indexDefinition): this(MemberValidation(indexDefinition) ? indexDefinition : default, default)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException with parameter name "IndexDefinition" when the child is
		/// null; otherwise returns true so it can run inside a constructor initializer.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		private static bool MemberValidation(TdIndexDefinition indexDefinition)
		{
			string argName = indexDefinition == null ? "IndexDefinition" : null;
			if(argName != null)
				throw new ArgumentNullException(argName, "TdCollectIndexDefinition must not contain null members.");
			return true;
		}
#pragma warning restore 169

		/// <summary>
		/// Assigns the field without checking it; used by the validating constructor above and by
		/// the serializer's CreateObject.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected TdCollectIndexDefinition(TdIndexDefinition indexDefinition, int __filler) : base(0)
		{
			this.IndexDefinition = indexDefinition;
		}

		/// <summary>
		/// Constructs a new node with the specified location.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		internal TdCollectIndexDefinition(TdIndexDefinition indexDefinition, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(indexDefinition) ? indexDefinition : default)
		{
		}

		/// <summary>
		/// Constructs a new node with the specified location.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected TdCollectIndexDefinition(ref LocationInfo locationInfo, TdIndexDefinition indexDefinition): base(ref locationInfo, false)
		{
			this.IndexDefinition = indexDefinition;
		}

		/// <summary>
		/// Constructs a new node with the specified location and error flag.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected TdCollectIndexDefinition(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Constructs a new error node from a sequence of orphan atoms.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected internal TdCollectIndexDefinition(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <summary>
		/// Constructs an error node starting at the specified location.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected internal TdCollectIndexDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Constructs an error node starting and ending at a specified token.
		/// </summary>
		/// <param name="node">The orphan token.</param>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected TdCollectIndexDefinition(PlainAtom node)
			: base(node)
		{
		}

		#endregion

		#region ICompoundPattern Members

		/// <summary>
		/// Gets the unique ast type id for this instance.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int AstType => TdConstants.CollectIndexDefinition;

		/// <summary>
		/// Returns all slots for this node.
		/// </summary>
		/// <param name="index">Slot index.</param>
		/// <param name="slot">Slot where information is returned.</param>
		/// <returns><c>True</c> if the slot contains an element, <c>False</c> otherwise.</returns>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int GetSlot(int index, ref Slot slot) => index switch
		{
			0 => slot.Fill(IndexDefinition),
			_ => throw new ArgumentException("Index out of bounds"),
		};

		/// <summary>
		/// Returns the number of slots in this node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int SlotCount => 1;

		#endregion

		#region NodeFactory

		/// <summary>
		/// Created on first access and cached in the static field below. It maps error nodes to
		/// this class's error constructors and builders to Builder.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public static Factory<TdCollectIndexDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());
		private static NodeFactory factory;

		/// <summary>
		/// A null indexDefinition keeps the current child, so Copy() with no arguments yields a new
		/// node holding the same IndexDefinition.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public TdCollectIndexDefinition Copy(TdIndexDefinition indexDefinition = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdCollectIndexDefinition copy = TdEmit.Instance.CreateCollectIndexDefinition(indexDefinition ?? this.IndexDefinition);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node with its one child passed through ctx.Apply.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateCollectIndexDefinition(ctx.Apply(IndexDefinition));

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		private class NodeFactory : Factory<TdCollectIndexDefinition, Builder>
		{
			protected override TdCollectIndexDefinition CreateErrorNode(ref LocationInfo location)
			{
				return new TdCollectIndexDefinition(ref location);
			}

			protected override TdCollectIndexDefinition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdCollectIndexDefinition(text);
			}

			public override Builder CreateBuilder(TdCollectIndexDefinition node)
			{
				return new Builder(node);
			}
		}

		#endregion
		
		#region Serializer

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate. It writes exactly one child, which
		/// CreateObject reads back.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		[global::System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdCollectIndexDefinition>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdCollectIndexDefinition node, SerializerContext ctx)
			{
				ctx.Write(node.IndexDefinition);
			}

			protected override TdCollectIndexDefinition CreateObject(SerializerContext ctx)
			{
				// Casts the single stored child back to TdIndexDefinition and uses the unvalidated
				// constructor, so no null check runs here.
				return new TdCollectIndexDefinition((TdIndexDefinition)ctx.Read(), 0);
			}
		}
		/// <summary>
		/// Returned as the serializer's Key; it differs from the key used by TdCollectIndex's
		/// serializer.
		/// </summary>
		private const long uniqueKey = 639276723623961653L;

		#endregion

		#region Builder

		/// <summary>
		/// Mutable counterpart of the node, with IndexDefinition as its only settable member.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public class Builder : CompoundBuilder<TdCollectIndexDefinition>
		{

			public TdIndexDefinition IndexDefinition
			{
				get => indexDefinition.Value;

				set
				{
					// Null is rejected at assignment, so a missing child only surfaces when the
					// node is built.
					indexDefinition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IndexDefinition value can't be null."), this);
				}
			}
			/// <summary>
			/// Holds either a plain value or a nested builder attached through
			/// SetIndexDefinitionBuilder or GetIndexDefinitionBuilder.
			/// </summary>
			private Member<TdIndexDefinition> indexDefinition;

			public Builder(TdCollectIndexDefinition origin = null): base(origin)
			{
				if(origin != null)
				{
					// Seeds the member from the origin, so an unmodified builder copies the same
					// child back.
					indexDefinition.Value = origin.IndexDefinition;
				}
			}

			public override int TypeId => TdConstants.CollectIndexDefinition;

			public TBuilder GetIndexDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: TdIndexDefinition where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref indexDefinition);
			}

			public void SetIndexDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdIndexDefinition
			{
				indexDefinition.SetBuilder(builder, this);
			}

			/// <summary>
			/// The proxy reaches indexDefinition by ref through the lambda, so changes made through
			/// it land on this builder.
			/// </summary>
			public MemberProxy<TdIndexDefinition> GetIndexDefinitionSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.indexDefinition);
			}

			/// <summary>
			/// With an origin, builds through Copy, which still returns a new node even if nothing
			/// changed.
			/// </summary>
			protected override TdCollectIndexDefinition BuildImpl()
			{
				if(Origin != null)
					return Origin.Copy(indexDefinition.GetValue(), CopyTrackerToken);

				// Without an origin, an ArgumentNullException raised while creating the node, such
				// as from an unset IndexDefinition, is rethrown as the builder's missing-member
				// exception.
				try
				{
					return TdEmit.Instance.CollectIndexDefinition(indexDefinition.GetValue());
				}
				catch(ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion
	}
}
