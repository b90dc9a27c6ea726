/*
 * Represents a parsed clause made of an Overflow keyword and an optional tablespace clause. The
 * internal constructors require a non-null keyword through MemberValidation, while Tablespace may
 * be empty; both then chain to protected constructors that store the two members. GetSlot exposes
 * them as slots 0 and 1, Copy and Replace emit new nodes through OraEmit.Instance, and the nested
 * Serializer writes the keyword and then the option, reading them back in that order. The nested
 * Builder edits only the tablespace, held as a value or a child builder, and BuildImpl either
 * copies the origin node or asks the emitter for a new one, passing the builder's Comments.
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
	/// AST node: PartitioningStorageOverFlow
	/// </summary>
	public class OraPartitioningStorageOverFlow : OraClause
	{
		/// <summary>
		/// The internal constructors require this to be non-null. The Builder offers no way to
		/// change it, so Copy always carries the current keyword over.
		/// </summary>
		public readonly
			SqlKeyword Overflow;
		/// <summary>
		/// Optional, and no validation applies to it, so an empty option is a valid state.
		/// </summary>
		public readonly
			Option<OraTablespaceClause> Tablespace;

		public const string NodeName = "PartitioningStorageOverFlow";
		static NodeFactory factory;

		#region AST structure

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal OraPartitioningStorageOverFlow(SqlKeyword overflow, Option<OraTablespaceClause> tablespace) : this(MemberValidation(overflow)? overflow: null, tablespace, 0)
		{
		}


		/// <exclude/>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword overflow)
		{
			string emptyMember = null;

			// Only Overflow is checked; Tablespace is never passed to this method.
			if (overflow == null)
				emptyMember = "Overflow";

			if (emptyMember != null)
			{
				// Throws instead of returning false, so the conditional in the callers always
				// passes overflow through.
				throw new ArgumentNullException(emptyMember, "OraPartitioningStorageOverFlow must not contain null members."); } return true;
		}


		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected OraPartitioningStorageOverFlow(SqlKeyword overflow, Option<OraTablespaceClause> tablespace, int __filler) : base(0)
		{ 
			// Assigns both members without checks. The int argument is unused and only picks this
			// overload, which the Serializer relies on.
			this.Overflow = overflow;
			this.Tablespace = tablespace;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal OraPartitioningStorageOverFlow(SqlKeyword overflow, Option<OraTablespaceClause> tablespace, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(overflow)? overflow: null, tablespace)
		{
		}


		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected OraPartitioningStorageOverFlow(ref LocationInfo locationInfo, SqlKeyword overflow, Option<OraTablespaceClause> tablespace) : base(ref locationInfo, false)
		{ 
			// The location-carrying variant; base receives isError false, which marks a regular
			// node.
			this.Overflow = overflow;
			this.Tablespace = tablespace;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected OraPartitioningStorageOverFlow(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal
		OraPartitioningStorageOverFlow(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal
		OraPartitioningStorageOverFlow(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected
		OraPartitioningStorageOverFlow(PlainAtom node) : base(node)
		{
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.PartitioningStorageOverFlow;
			}
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Overflow is placed into the slot directly, while Tablespace fills the slot through
			// its own Option.
			if (index == 0)// Overflow
			{
				return slot.Fill(Overflow);
			} 
			if (index == 1)// Tablespace
			{
				return Tablespace.Fill(ref slot);
			} 
			throw new System.ArgumentException("Index out of bounds");
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		#endregion

		/// <summary>
		/// A NodeFactory for OraPartitioningStorageOverFlow.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraPartitioningStorageOverFlow, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public OraPartitioningStorageOverFlow Copy(
			Option<OraTablespaceClause>? tablespace = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument, the default, keeps the current Tablespace, while an explicitly
			// passed empty option clears it. Overflow is always taken from this node.
			var result = OraEmit.Instance.CreatePartitioningStorageOverFlow(Overflow, (tablespace ?? Tablespace));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both members go through the replacer context before the new node is emitted; this
			// node is not changed.
			var comp = OraEmit.Instance.CreatePartitioningStorageOverFlow(
				ctx.Apply(Overflow), ctx.Apply(Tablespace));

			return comp;
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraPartitioningStorageOverFlow, Builder>
		{
			protected override OraPartitioningStorageOverFlow CreateErrorNode(ref LocationInfo location)
			{
				return new OraPartitioningStorageOverFlow(ref location);
			}
			protected override OraPartitioningStorageOverFlow CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPartitioningStorageOverFlow(text);
			}
			public override Builder CreateBuilder(OraPartitioningStorageOverFlow node)
			{
				return new Builder(node);
			}
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<OraPartitioningStorageOverFlow>
		{
			public override long Key
			{
				get
				{
						return uniqueKey;
				}
			}
			protected override void WriteChildren(OraPartitioningStorageOverFlow node, SerializerContext ctx)
			{
				// The keyword is written first and the option second, and CreateObject reads them
				// in the same order.
				ctx.Write(node.Overflow);
				node.Tablespace.Serialize(ctx);
			}
			protected override OraPartitioningStorageOverFlow CreateObject(SerializerContext ctx)
			{
				// The cast expects ctx.Read to return the SqlKeyword that was written first. The
				// node is built without MemberValidation.
				return new OraPartitioningStorageOverFlow((SqlKeyword)ctx.Read(), Option<OraTablespaceClause>.Read(ctx), 0);
			}
		}
		/// <exclude/>
		private
		const long uniqueKey = 639276723778866251;

		/// <summary>
		/// A minimal default builder for OraPartitioningStorageOverFlow that can always be constructed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPartitioningStorageOverFlow>
		{
			public Builder(OraPartitioningStorageOverFlow origin = null) : base(origin)
			{
				if (origin != null)
				{
					// An empty origin option leaves the member unset, so the builder starts
					// without a tablespace.
					if (origin.Tablespace.HasValue)
						tablespace.Value = origin.Tablespace.Value;
				}
			}
			/// <exclude/>
			public override int TypeId
			{
				get
				{
					return OraConstants.PartitioningStorageOverFlow;
				}
			}

			/// <summary>
			/// Holds either a plain OraTablespaceClause value or a child builder. BuildImpl prefers
			/// the builder's result when that result is non-null.
			/// </summary>
			BaseBuilder.Member<OraTablespaceClause> tablespace;

			/// <summary>
			/// Gets or sets the Tablespace value.
			/// </summary>
			public OraTablespaceClause Tablespace
			{
				get
				{
					return tablespace.Value;
				}
				set
				{
					tablespace.SetValue(value, this);
				}
			}


			/// <summary>
			/// Gets the OraTablespaceClause builder using a provided builder factory.
			/// </summary>
			/// <param name="factory">A factory for the custom builder.</param>
			public TBuilder GetTablespaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraTablespaceClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref tablespace);
			}

			/// <summary>
			/// Sets the OraTablespaceClause builder.
			/// </summary>
			/// <param name="builder">The custom builder.</param>
			public void SetTablespaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTablespaceClause
			{
				tablespace.SetBuilder(builder, this);
			}


			/// <summary>
			/// A proxy for the Tablespace builder member.
			/// </summary>
			public MemberProxy<OraTablespaceClause> GetTablespaceSlot()
			{
				// The lambda returns the field by reference, so the proxy reaches this builder's
				// own member and not a copy of it.
				return CreateMemberProxy(this, b => ref b.tablespace);
			}


			/// <exclude/>
			protected override OraPartitioningStorageOverFlow BuildImpl()
			{
				if (Origin != null)
				{
					// Wraps the built or stored clause in an Option for Copy, which keeps the
					// origin's Overflow keyword.
					return Origin.Copy(
					Option.New(tablespace.Builder?.Build() ?? tablespace.Value),
						this.CopyTrackerToken);
				}
				else
				{
					try
					{
						// Passes only the tablespace and the builder's Comments; this builder
						// supplies no Overflow keyword. An ArgumentNullException from the emitter
						// is rethrown as the exception that GetMissingMemberException returns.
						return OraEmit.Instance.PartitioningStorageOverFlow(
							tablespace.Builder?.Build() ?? tablespace.Value, this.Comments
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
