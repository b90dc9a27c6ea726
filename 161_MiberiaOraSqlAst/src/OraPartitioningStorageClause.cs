/*
 * Represents a parsed node whose single child is a Sequence of SqlClause items. The internal
 * constructors reject a null Sequence through MemberValidation and chain to protected constructors
 * that store it; the other constructors build error nodes from a location, raw text or an atom.
 * GetSlot exposes the sequence as slot 0, Copy and Replace emit new nodes through
 * OraEmit.Instance, and the nested Serializer writes and reads the sequence. The nested Builder
 * holds either a replacement Sequence or a lazily created SequenceBuilder, and BuildImpl combines
 * them, copying the origin node when there is one.
 */
using System;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// AST node: PartitioningStorageClause
	/// </summary>
	public class OraPartitioningStorageClause : OraCompound
	{
		/// <summary>
		/// The internal constructors refuse null, but an empty Sequence passes the check. Error
		/// nodes and deserialized nodes skip the check entirely.
		/// </summary>
		public readonly
			Sequence<SqlClause> Items;

		public const string NodeName = "PartitioningStorageClause";
		static NodeFactory factory;

		#region AST structure

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal OraPartitioningStorageClause(Sequence<SqlClause> items) : this(MemberValidation(items)? items: null, 0)
		{
		}


		/// <exclude/>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(Sequence<SqlClause> items)
		{
			string emptyMember = null;

			if (items == null)
				emptyMember = "Items";

			if (emptyMember != null)
			{
				// Throws instead of returning false, so the constructors' conditional never
				// substitutes null.
				throw new ArgumentNullException(emptyMember, "OraPartitioningStorageClause must not contain null members."); } return true;
		}


		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected OraPartitioningStorageClause(Sequence<SqlClause> items, int __filler) : base(0)
		{ 
			// Stores the Sequence without validation. The int argument is never read; it only
			// selects this overload, which the Serializer calls.
			this.Items = items;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal OraPartitioningStorageClause(Sequence<SqlClause> items, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(items)? items: null)
		{
		}


		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected OraPartitioningStorageClause(ref LocationInfo locationInfo, Sequence<SqlClause> items) : base(ref locationInfo, false)
		{ 
			// Reached from the location-taking internal constructor after validation; base
			// receives isError false, which marks a regular node.
			this.Items = items;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected OraPartitioningStorageClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal
		OraPartitioningStorageClause(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal
		OraPartitioningStorageClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected
		OraPartitioningStorageClause(PlainAtom node) : base(node)
		{
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.PartitioningStorageClause;
			}
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Items is slot 0 and the only slot, as SlotCount states; any other index throws.
			if (index == 0)// Items
			{
				return Items.Fill(ref slot);
			} 
			throw new System.ArgumentException("Index out of bounds");
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		#endregion

		/// <summary>
		/// A NodeFactory for OraPartitioningStorageClause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraPartitioningStorageClause, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public OraPartitioningStorageClause Copy(
			Sequence<SqlClause> items = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument, the default, keeps the current Items. For example, Copy() gives a
			// node over the same Sequence, while Copy(s) swaps in s.
			var result = OraEmit.Instance.CreatePartitioningStorageClause((items ?? Items));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer is applied to the whole Sequence and a new node is emitted; this node's
			// readonly field is not changed.
			var comp = OraEmit.Instance.CreatePartitioningStorageClause(
				ctx.Apply(Items));

			return comp;
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraPartitioningStorageClause, Builder>
		{
			protected override OraPartitioningStorageClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraPartitioningStorageClause(ref location);
			}
			protected override OraPartitioningStorageClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPartitioningStorageClause(text);
			}
			public override Builder CreateBuilder(OraPartitioningStorageClause node)
			{
				return new Builder(node);
			}
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<OraPartitioningStorageClause>
		{
			public override long Key
			{
				get
				{
						return uniqueKey;
				}
			}
			protected override void WriteChildren(OraPartitioningStorageClause node, SerializerContext ctx)
			{
				node.Items.Serialize(ctx);
			}
			protected override OraPartitioningStorageClause CreateObject(SerializerContext ctx)
			{
				// Reads the Sequence written by WriteChildren and builds the node without
				// MemberValidation.
				return new OraPartitioningStorageClause(Sequence<SqlClause>.Read(ctx), 0);
			}
		}
		/// <exclude/>
		private
		const long uniqueKey = 639276723778864838;

		/// <summary>
		/// A minimal default builder for OraPartitioningStorageClause that can always be constructed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPartitioningStorageClause>
		{
			public Builder(OraPartitioningStorageClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Seeds the builder with the origin's items, so an unedited build reproduces
					// them.
					items = origin.Items;
				}
			}
			/// <exclude/>
			public override int TypeId
			{
				get
				{
					return OraConstants.PartitioningStorageClause;
				}
			}

			Sequence<SqlClause> items;
			/// <summary>
			/// Created on first access to ItemsBuilder from the current items. When it is present
			/// and its build gives a non-null result, BuildImpl uses that result.
			/// </summary>
			SequenceBuilder<SqlClause> itemsBuilder;
			public SequenceBuilder<SqlClause> ItemsBuilder
			{
				get
				{
					return itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder(items));
				}
			}
			public Sequence<SqlClause> Items
			{
				get
				{
					return items;
				}
				set
				{
					// There is no null check here. With an origin, a null value ends up as
					// Copy(null), which keeps the origin's Items.
					items = value;
					SetModified();
					// Discards a pending SequenceBuilder, so the Sequence just set is what the
					// next build uses.
					itemsBuilder = null;
				}
			}
			/// <exclude/>
			protected override OraPartitioningStorageClause BuildImpl()
			{
				if (Origin != null)
				{
					// Uses the SequenceBuilder's result when it exists and is non-null, otherwise
					// items; the result is not written back into items.
					return Origin.Copy(
						itemsBuilder?.Build() ?? items,
						this.CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, an ArgumentNullException from the emitter is rethrown
						// as the exception that GetMissingMemberException builds.
						return OraEmit.Instance.PartitioningStorageClause(
							itemsBuilder?.Build() ?? items
						);
					}
					catch(ArgumentNullException e)
					{
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
