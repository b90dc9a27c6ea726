/*
 * Models a hash subpartitioning clause as an immutable syntax-tree node with a required table
 * subpartitioning clause and an optional subpartitions-or-template clause. The validated
 * constructors null-check only the required member; the optional one is an Option value that may
 * be empty. Copy, Replace and the nested Builder all create new nodes through OraEmit.Instance,
 * while the nested Serializer writes both members in a fixed order and rebuilds them through the
 * unvalidated constructor. The Builder holds each member in a Member slot that can carry either a
 * value or a child builder, so nested clauses can be edited in place before BuildImpl.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public  class OraSubpartitionByHash : OraCompound 
	{
		/// <summary>
		/// Required child at slot 0; the validated constructors reject null here.
		/// </summary>
		public readonly OraTableSubpartitioningClause SubpartitioningClause;
		/// <summary>
		/// Optional child at slot 1; an empty Option stands for an absent clause.
		/// </summary>
		public readonly Option<OraSubpartitionsOrSubpartitionTemplate> SubpartitionClause;

		public const string NodeName = "SubpartitionByHash";

		private const long uniqueKey = 639276723778899157L;

		/// <summary>
		/// Validates only subpartitioningClause before chaining; the optional member passes through
		/// as given, and the 0 selects the filler overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraSubpartitionByHash(OraTableSubpartitioningClause subpartitioningClause, Option<OraSubpartitionsOrSubpartitionTemplate> subpartitionClause): this((MemberValidation(subpartitioningClause))? subpartitioningClause : null, subpartitionClause,0)
		{}

		/// <summary>
		/// Returns true or throws ArgumentNullException naming SubpartitioningClause, so it can sit
		/// in the constructor-chaining conditional.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraTableSubpartitioningClause subpartitioningClause)
		{
			string missingMember = (subpartitioningClause == null) ? "SubpartitioningClause" : null;
			if (missingMember != null)
				throw new System.ArgumentNullException(missingMember, "OraSubpartitionByHash must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated constructor; Serializer.CreateObject goes through here, so a required clause
		/// read from the stream is not null-checked at this point.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSubpartitionByHash(OraTableSubpartitioningClause subpartitioningClause, Option<OraSubpartitionsOrSubpartitionTemplate> subpartitionClause, int __filler) : base(0)
		{
SubpartitioningClause = subpartitioningClause;
SubpartitionClause = subpartitionClause;
		}

		/// <summary>
		/// Validated counterpart that also keeps the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraSubpartitionByHash(OraTableSubpartitioningClause subpartitioningClause, Option<OraSubpartitionsOrSubpartitionTemplate> subpartitionClause, ref LocationInfo locationInfo): this(ref locationInfo, (MemberValidation(subpartitioningClause))? subpartitioningClause : null, subpartitionClause)
		{}

		[ExcludeFromCodeCoverage]
		protected OraSubpartitionByHash(ref LocationInfo locationInfo, OraTableSubpartitioningClause subpartitioningClause, Option<OraSubpartitionsOrSubpartitionTemplate> subpartitionClause) : base(ref locationInfo, false)
		{
SubpartitioningClause = subpartitioningClause;
SubpartitionClause = subpartitionClause;
		}

		[ExcludeFromCodeCoverage]
		protected OraSubpartitionByHash(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text; both members keep their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraSubpartitionByHash(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node holding only a location, with isError passed as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraSubpartitionByHash(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraSubpartitionByHash(PlainAtom node) : base(node)
		{
		}

		/// <summary>
		/// Gets node type which is the unique type ID of the node class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.SubpartitionByHash;
			}
		}

		/// <summary>
		/// Gets a slot by index.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 takes the node directly, while slot 1 lets the Option fill the slot itself,
			// which covers the empty case; the count of 2 below must match.
			if (index == 0) return slot.Fill(this.SubpartitioningClause);
			if (index == 1) return SubpartitionClause.Fill(ref slot);
			
			throw new System.ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraSubpartitionByHash, OraSubpartitionByHash.Builder> Factory
		{
			get
			{
				// Created on first access and reused after that.
				return factory ?? (factory = new NodeFactory());
			}
		}
		private static NodeFactory factory;
			[ExcludeFromCodeCoverage]
			private class NodeFactory : Factory<OraSubpartitionByHash, OraSubpartitionByHash.Builder>
			{

				protected override OraSubpartitionByHash CreateErrorNode(ref LocationInfo location)
				{
					return new OraSubpartitionByHash(ref location);
				}

				protected override OraSubpartitionByHash CreateErrorNode(Sequence<PlainAtom> text)
				{
					return new OraSubpartitionByHash(text);
				}

				public override Builder CreateBuilder(OraSubpartitionByHash node)
				{
					return new Builder(node);
				}
			}

		/// <summary>
		/// The Option parameter is nullable so null can mean keep this node's value; for example
		/// Copy(newClause) replaces SubpartitioningClause and keeps the existing
		/// SubpartitionClause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraSubpartitionByHash Copy(OraTableSubpartitioningClause subpartitioningClause = null, Option<OraSubpartitionsOrSubpartitionTemplate>? subpartitionClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraSubpartitionByHash clone = OraEmit.Instance.CreateSubpartitionByHash(
				subpartitioningClause ?? this.SubpartitioningClause,
				subpartitionClause ?? this.SubpartitionClause
			);
			TrackCopy(clone, trackerTokenSource);
			return clone;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member is rewritten separately through the replacer context, then a new node is
			// emitted from both results.
			return OraEmit.Instance.CreateSubpartitionByHash(ctx.Apply(this.SubpartitioningClause), ctx.Apply(this.SubpartitionClause));
		}

		/// <summary>
		/// This class is responsible for deserializing serialized node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraSubpartitionByHash>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraSubpartitionByHash node, SerializerContext ctx)
			{
				// Writes the required clause, then the Option; CreateObject reads in the same
				// order, so the two methods must change together.
				ctx.Write(node.SubpartitioningClause);
				node.SubpartitionClause.Serialize(ctx);
			}

			protected override OraSubpartitionByHash CreateObject(SerializerContext ctx)
			{
			    return new OraSubpartitionByHash(
					(OraTableSubpartitioningClause)ctx.Read(),
					Option<OraSubpartitionsOrSubpartitionTemplate>.Read(ctx),
					0
				);
			}
		}

		/// <summary>
		/// This class is responsible for building a new instance of OraSubpartitionByHash.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraSubpartitionByHash>
		{
			/// <summary>
			/// Member slots that can hold either a finished node or a child builder for it.
			/// </summary>
			private Member<OraTableSubpartitioningClause> subpartitioningClause;
			private Member<OraSubpartitionsOrSubpartitionTemplate> subpartitionClause;

			public Builder(OraSubpartitionByHash origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.subpartitioningClause.Value = origin.SubpartitioningClause;
					// An empty origin Option leaves the builder member in its default state.
					if (origin.SubpartitionClause.HasValue)
					{
						this.subpartitionClause.Value = origin.SubpartitionClause.Value;
					}
				}
			}

			/// <summary>
			/// Matches the node's AstType, so builder and node report one type id.
			/// </summary>
			public override int TypeId
			{
				get
				{
					return OraConstants.SubpartitionByHash;
				}
			}

			#region SubpartitioningClause		
			public OraTableSubpartitioningClause SubpartitioningClause
			{
				get
				{
					return this.subpartitioningClause.Value;
				}

				set
				{
					// Rejects null at once because this member is required; the optional member's
					// setter below accepts null.
					this.subpartitioningClause.SetValue(value ?? throw new System.ArgumentNullException("value", "SubpartitioningClause value can't be null."), this);
				}
			}

			public TBuilder GetSubpartitioningClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraTableSubpartitioningClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the member by reference so the shared helper can attach a child builder
				// made from the given factory.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraTableSubpartitioningClause, TNode, TBuilder>(factory, ref subpartitioningClause);
			}

			public OraTableSubpartitioningClause.Builder GetSubpartitioningClauseBuilder()
			{
				// Uses the clause type's own Factory as the default builder source.
				return GetSubpartitioningClauseBuilder(OraTableSubpartitioningClause.Factory);
			}

			public void SetSubpartitioningClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTableSubpartitioningClause
			{
				subpartitioningClause.SetBuilder(builder, this);
			}

		    public MemberProxy<OraTableSubpartitioningClause> GetSubpartitioningClauseSlot()
			{
				// The ref-returning lambda gives the proxy direct access to this builder's field,
				// so writes through the proxy change the member itself.
				return CreateMemberProxy<Builder, OraTableSubpartitioningClause>(this, (Builder builder) => ref builder.subpartitioningClause);
			}
			#endregion

			#region SubpartitionClause		
			public OraSubpartitionsOrSubpartitionTemplate SubpartitionClause
			{
				get
				{
					return this.subpartitionClause.Value;
				}

				set
				{
					// No null check, so the optional clause can be cleared.
					this.subpartitionClause.SetValue(value, this);
				}
			}

			/// <summary>
			/// Works like the required clause's builder accessor, attaching a child builder to the
			/// optional member by reference.
			/// </summary>
			public TBuilder GetSubpartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraSubpartitionsOrSubpartitionTemplate where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraSubpartitionsOrSubpartitionTemplate, TNode, TBuilder>(factory, ref subpartitionClause);
			}

			public OraSubpartitionsOrSubpartitionTemplate.Builder GetSubpartitionClauseBuilder()
			{
				return GetSubpartitionClauseBuilder(OraSubpartitionsOrSubpartitionTemplate.Factory);
			}

			public void SetSubpartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraSubpartitionsOrSubpartitionTemplate
			{
				subpartitionClause.SetBuilder(builder, this);
			}

		    public MemberProxy<OraSubpartitionsOrSubpartitionTemplate> GetSubpartitionClauseSlot()
			{
				return CreateMemberProxy<Builder, OraSubpartitionsOrSubpartitionTemplate>(this, (Builder builder) => ref builder.subpartitionClause);
			}
			#endregion

			protected override OraSubpartitionByHash BuildImpl()
			{
				if (Origin != null)
				{
					// A child builder attached to the optional clause wins over its plain value;
					// wrapping the result with Option.New hands Copy a non-null Option, so Copy
					// never falls back to the origin's SubpartitionClause here.
					var result = Origin.Copy(subpartitioningClause.GetValue(), Option.New(((IBuilder<OraSubpartitionsOrSubpartitionTemplate>)subpartitionClause.Builder)?.Build() ?? subpartitionClause.Value), CopyTrackerToken);
					return result;
				}

				try
				{
        				// Without an origin the plain value is passed instead of an Option, and
        				// any ArgumentNullException from emission becomes the builder's
        				// missing-member exception.
        				return OraEmit.Instance.SubpartitionByHash(subpartitioningClause.GetValue(), ((IBuilder<OraSubpartitionsOrSubpartitionTemplate>)subpartitionClause.Builder)?.Build() ?? subpartitionClause.Value);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
