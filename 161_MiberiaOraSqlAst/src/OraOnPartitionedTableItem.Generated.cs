/*
 * Defines a syntax-tree node that holds an optional SqlName and a required partition description,
 * along with the code to validate, copy, rewrite, serialize and build it. The internal
 * constructors validate their input and then delegate to protected constructors that assign the
 * readonly fields. GetSlot, the Serializer and the Builder all handle the two members in the same
 * order: Ident, then PartitionDescription. Copy and Replace never change an existing node; they
 * create a new one through OraEmit. The Builder stores either a plain value or a nested builder
 * for each member and turns them into a node in BuildImpl.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraOnPartitionedTableItem : OraCompound
	{
		public readonly Option<SqlName> Ident;
		public readonly OraOnPartitionedTableItemDescription PartitionDescription;

		public const string NodeName = "OnPartitionedTableItem";
		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key so serialized data can identify this node type.
		/// </summary>
		private const long uniqueKey = 639276723779911910L;
		
		
		// Validation method to ensure members are not null.
		// partitionDescription
		#pragma warning disable CS8263
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraOnPartitionedTableItemDescription partitionDescription)
		{
			// partitionDescription checking
			var _partitionDescription = partitionDescription == null ? "PartitionDescription" : null;
			// The check yields the member's name only when it is null, and that name becomes the
			// exception's parameter name. MemberValidation therefore either throws or returns
			// true, never false.
			if (_partitionDescription != null)
			{
				throw new ArgumentNullException(_partitionDescription, "OraOnPartitionedTableItem must not contain null members.");
			}
			return true;
		}
		#pragma warning restore CS8263

		/// <summary>
		/// MemberValidation is placed inside the ternary so it runs before the chained constructor.
		/// Because it never returns false, the default branch is never taken and ident passes
		/// through unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraOnPartitionedTableItem(Option<SqlName> ident, OraOnPartitionedTableItemDescription partitionDescription) : this(MemberValidation(partitionDescription) ? ident : default, partitionDescription, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraOnPartitionedTableItem(Option<SqlName> ident, OraOnPartitionedTableItemDescription partitionDescription, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(partitionDescription) ? ident : default, partitionDescription) { }

		/// <summary>
		/// The unused int only separates this overload from the validating one. The Serializer
		/// calls it, so deserialized nodes skip MemberValidation and carry no location info.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraOnPartitionedTableItem(Option<SqlName> ident, OraOnPartitionedTableItemDescription partitionDescription, int __filler)
		: base(0)
		{
			this.Ident = ident;
			this.PartitionDescription = partitionDescription;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraOnPartitionedTableItem(ref LocationInfo locationInfo, Option<SqlName> ident, OraOnPartitionedTableItemDescription partitionDescription) 
		: base(ref locationInfo, false)
		{
			this.Ident = ident;
			this.PartitionDescription = partitionDescription;
		}
		
		/// <summary>
		/// Error-node constructors leave both fields at their defaults, so PartitionDescription is
		/// null on such nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraOnPartitionedTableItem(ref LocationInfo locationInfo, bool isError) 
		: base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraOnPartitionedTableItem(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// This passes isError true to the base constructor; NodeFactory.CreateErrorNode uses it
		/// for error nodes with a location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraOnPartitionedTableItem(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraOnPartitionedTableItem(PlainAtom node) : base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.OnPartitionedTableItem; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
		    // Index 0 maps to Ident and index 1 to PartitionDescription, and any other index, such
		    // as 2, throws. SlotCount must stay 2 to match.
		    if (index == 0)
				return this.Ident.Fill(ref slot);
		    if (index == 1)
				return slot.Fill(this.PartitionDescription);
		    throw new System.ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraOnPartitionedTableItem, Builder> Factory
		{
			// The factory is created on first access and cached in the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument means keep this node's value. Ident is wrapped as Nullable&lt;Option&gt;
		/// so a caller can pass an empty Option to clear it, which differs from null.
		/// PartitionDescription cannot be cleared this way, since null falls back to the current
		/// value.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraOnPartitionedTableItem Copy(Option<SqlName>? ident = null, OraOnPartitionedTableItemDescription partitionDescription = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return CopyOnPartitionedTableItem(ident, partitionDescription, trackerTokenSource);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected virtual OraOnPartitionedTableItem CopyOnPartitionedTableItem(System.Nullable<Option<SqlName>> ident, OraOnPartitionedTableItemDescription partitionDescription, ICopyTrackerTokenSource trackerTokenSource)
		{
			// For example, Copy(ident: someName) yields a node with the new Ident and this node's
			// PartitionDescription.
			var node = OraEmit.Instance.CreateOnPartitionedTableItem(ident.HasValue ? ident.Value : this.Ident, partitionDescription ?? this.PartitionDescription);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer context, and a new node is always emitted,
			// even if nothing changed.
			return OraEmit.Instance.CreateOnPartitionedTableItem(ctx.Apply(this.Ident), ctx.Apply(this.PartitionDescription));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraOnPartitionedTableItem, Builder>
		{
			protected override OraOnPartitionedTableItem CreateErrorNode(ref LocationInfo location)
			{
				return new OraOnPartitionedTableItem(ref location);
			}

			protected override OraOnPartitionedTableItem CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraOnPartitionedTableItem(text);
			}
			
			public override Builder CreateBuilder(OraOnPartitionedTableItem node)
			{
				return new Builder(node);
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraOnPartitionedTableItem>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraOnPartitionedTableItem node, SerializerContext ctx)
			{
				// The write order must match CreateObject, which reads the Option first and then
				// the description.
				node.Ident.Serialize(ctx);
				ctx.Write(node.PartitionDescription);
			}

			protected override OraOnPartitionedTableItem CreateObject(SerializerContext ctx)
			{
				// The read description is cast to OraOnPartitionedTableItemDescription, so any
				// other type read here fails the cast.
				return new OraOnPartitionedTableItem(
					Option<SqlName>.Read(ctx), (OraOnPartitionedTableItemDescription)ctx.Read(), 0
				);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraOnPartitionedTableItem>
		{
			private BaseBuilder.Member<SqlName> ident;
			private BaseBuilder.Member<OraOnPartitionedTableItemDescription> partitionDescription;

			public Builder(OraOnPartitionedTableItem origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Ident is copied only when present; otherwise the member stays unset.
					if (origin.Ident.HasValue)
					{
						this.ident.Value = origin.Ident.Value;
					}

					this.partitionDescription.Value = origin.PartitionDescription;
				}
			}

		 	public override int TypeId { get { return OraConstants.OnPartitionedTableItem; } }

			public SqlName Ident
			{
				get { return this.ident.Value; }
				// Unlike PartitionDescription, this setter accepts null.
				set { this.ident.SetValue(value, this); }
			}

			public TBuilder GetIdentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref ident);
			}

			public void SetIdentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				ident.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlName> GetIdentSlot()
			{
				// The ref-returning lambda lets the proxy reach the builder's own member field
				// rather than a copy of it.
				return CreateMemberProxy(this, dtx => ref dtx.ident);
			}
			
			public OraOnPartitionedTableItemDescription PartitionDescription
			{
				get { return this.partitionDescription.Value; }
				// A null value is rejected here at once, not only when Build runs.
				set { this.partitionDescription.SetValue(value ?? throw new ArgumentNullException("value", "PartitionDescription value can't be null."), this); }
			}

			public TBuilder GetPartitionDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraOnPartitionedTableItemDescription where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref partitionDescription);
			}

			/// <summary>
			/// This shortcut uses the description type's own Factory to produce its Builder.
			/// </summary>
			public OraOnPartitionedTableItemDescription.Builder GetPartitionDescriptionBuilder()
			{
				return this.GetPartitionDescriptionBuilder<OraOnPartitionedTableItemDescription, OraOnPartitionedTableItemDescription.Builder>(OraOnPartitionedTableItemDescription.Factory);
			}

			public void SetPartitionDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraOnPartitionedTableItemDescription
			{
				partitionDescription.SetBuilder(builder, this);
			}
			
			public MemberProxy<OraOnPartitionedTableItemDescription> GetPartitionDescriptionSlot()
			{
				return CreateMemberProxy(this, dtx => ref dtx.partitionDescription);
			}
			
			protected override OraOnPartitionedTableItem BuildImpl()
			{
				if (Origin != null)
				{
					// For each member, a nested builder takes precedence over a stored value. The
					// result is a copy of Origin, so the new node is linked to the builder's
					// copy-tracker token.
					return Origin.Copy(
						ident: Option.New( ident.Builder?.Build() ?? ident.Value ), partitionDescription: partitionDescription.Builder?.Build() ?? partitionDescription.Value,
						trackerTokenSource: CopyTrackerToken
					);
				}
				else
				{
					// When there is no origin, a new node is created. An ArgumentNullException
					// raised during creation, for example for a partition description that was
					// never set, is rethrown as the base builder's missing-member exception.
					try
					{ return OraEmit.Instance.OnPartitionedTableItem( ident.Builder?.Build() ?? ident.Value, partitionDescription.Builder?.Build() ?? partitionDescription.Value ); }
					catch (System.ArgumentNullException e)
					{ throw base.GetMissingMemberException(e); }
				}
			}
		}
	}
    
}
