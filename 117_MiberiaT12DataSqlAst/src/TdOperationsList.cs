/*
 * Defines a tree node holding a comma-separated sequence of ISqlGrant items, with its
 * construction, copy, rewrite, serialization and builder. Internal constructors reject a null
 * sequence, while the protected ones store it as given. Serialization and building both go through
 * the single Operations member. Builder keeps either a whole sequence or a lazily created sequence
 * builder; at build time the sequence builder wins whenever it exists.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdOperationsList : TdOperations
	{
		/// <summary>
		/// The only child member, exposed as slot 0 and serialized on its own.
		/// </summary>
		public readonly Sequence<ISqlGrant, SqlComma> Operations;

		public const String NodeName = "OperationsList";

		private static
			Factory<TdOperationsList, TdOperationsList.Builder>
			factory;

		/// <summary>
		/// Key the serializer reports for this node type; it sits in the file as a fixed constant.
		/// </summary>
		private const Int64 uniqueKey = 639276723623816634;

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[ExcludeFromCodeCoverage]
		internal TdOperationsList(Sequence<ISqlGrant, SqlComma> operations) :
			this(MemberValidation(operations) ? operations : default(Sequence<ISqlGrant, SqlComma>), 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static Boolean MemberValidation(Sequence<ISqlGrant, SqlComma> operations)
		{
			String nullNodeName
				= operations == null ? TdOperations.NodeName : null;
			if (nullNodeName != null)
			{
				throw new ArgumentNullException(nullNodeName, "TdOperationsList must not contain null members.");
			}
			return true;
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), ExcludeFromCodeCoverage]
		protected TdOperationsList(Sequence<ISqlGrant, SqlComma> operations, Int32 __filler)
			: base(0)
		{
			this.Operations = operations;
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[ExcludeFromCodeCoverage]
		internal TdOperationsList(Sequence<ISqlGrant, SqlComma> operations, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(operations) ? operations : default(Sequence<ISqlGrant, SqlComma>))
		{
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), ExcludeFromCodeCoverage]
		protected TdOperationsList(ref LocationInfo locationInfo, Sequence<ISqlGrant, SqlComma> operations)
			: base(ref locationInfo, false)
		{
			this.Operations = operations;
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), ExcludeFromCodeCoverage]
		protected TdOperationsList(ref LocationInfo locationInfo, Boolean isError)
			: base(ref locationInfo, isError)
		{
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), ExcludeFromCodeCoverage]
		protected internal TdOperationsList(Sequence<PlainAtom> text) :
			base(text)
		{
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), ExcludeFromCodeCoverage]
		protected internal TdOperationsList(ref LocationInfo locationInfo) :
			base(ref locationInfo, true)
		{
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), ExcludeFromCodeCoverage]
		protected TdOperationsList(PlainAtom node) :
			base(node)
		{
		}

		/// <summary>
		/// Returns the type id corresponding to this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 AstType
		{
			get { return TdConstants.OperationsList; }
		}

		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					// Only index 0 is valid, which matches a SlotCount of 1.
					return Operations.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount { get { return 1; } }

		/// <summary>
		/// Retrieve the factory to create nodes of this type
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdOperationsList, TdOperationsList.Builder> Factory
		{
			// Made on first access and kept in the static field for later calls.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public TdOperationsList Copy(Sequence<ISqlGrant, SqlComma> operations = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current sequence, so a copy can never hold a null
			// Operations.
			var newNode
				= TdEmit.Instance.CreateOperationsList(operations ?? Operations);
			// Links the copy to this node through the token source, when one is given.
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Make a copy of this tree changing what is specified.
		/// </summary>
		/// 
		/// <param name="ctx">Defines replacements to perform.</param>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the context's replacements to the sequence and builds a new node from the
			// result.
			return TdEmit.Instance.CreateOperationsList(ctx.Apply(Operations));
		}

		/// <summary>
		/// Factory for <see cref="TdOperationsList">TdOperationsList nodes</see>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private new class NodeFactory : Factory<TdOperationsList, TdOperationsList.Builder>
		{
			protected override TdOperationsList CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new TdOperationsList(ref location);
			}

			protected override TdOperationsList CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdOperationsList(text);
			}

			public override TdOperationsList.Builder CreateBuilder(TdOperationsList node)
			{
				return new TdOperationsList.Builder(node);
			}
		}

		/// <summary>
		/// Serializer for <see cref="TdOperationsList">TdOperationsList nodes</see>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<TdOperationsList>
		{
			public override Int64 Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TdOperationsList node, SerializerContext ctx)
			{
				// The sequence writes itself, and CreateObject reads it back with Sequence.Read in
				// the same single step.
				node.Operations.Serialize(ctx);
			}

			protected override TdOperationsList CreateObject(SerializerContext ctx)
			{
				// Uses the unvalidated constructor, so the sequence read back is not null-checked.
				return new TdOperationsList(Sequence<ISqlGrant, SqlComma>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Builder for <see cref="TdOperationsList">TdOperationsList nodes</see>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		new public class Builder : CompoundBuilder<TdOperationsList>
		{
			private Sequence<ISqlGrant, SqlComma> operations;
			/// <summary>
			/// Made only when OperationsBuilder is first read; once it exists, its result replaces
			/// operations at build time.
			/// </summary>
			private SequenceBuilder<ISqlGrant, SqlComma> operationsBuilder;

			public Builder(TdOperationsList origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.operations = origin.Operations;
				}
			}

			public override Int32 TypeId
			{
				get
				{
					return TdConstants.OperationsList;
				}
			}

			public
				SequenceBuilder<ISqlGrant, SqlComma>
				OperationsBuilder
			{
				get
				{
					// Seeded from the current operations value, so edits through it start from the
					// origin's items.
					return operationsBuilder
						?? (operationsBuilder = base.CreateSequenceBuilder<ISqlGrant, SqlComma>(operations));
				}
			}

			public
				Sequence<ISqlGrant, SqlComma>
				Operations
			{
				get { return operations; }
				set
				{
					this.operations = value;
					SetModified();
					// Drops any existing sequence builder; without this, its older contents would
					// override the newly set value in BuildImpl.
					operationsBuilder = null;
				}
			}

			protected override
				TdOperationsList
				BuildImpl()
			{
				// Copy version
				if (Origin != null)
				{
					// Uses the sequence builder's result if one was made, otherwise the stored
					// sequence. If both are null, Copy keeps the origin's Operations.
					return Origin.Copy(
						operationsBuilder?.Build() ?? operations,
						base.CopyTrackerToken
					);
				}
				else try
				{
					// With no origin, the sequence comes entirely from the builder.
					return TdEmit.Instance.OperationsList(
						operationsBuilder?.Build() ?? operations
					);
				}
				catch (ArgumentNullException ex)
				{
					// Turns a null-member failure from the emitter into the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
