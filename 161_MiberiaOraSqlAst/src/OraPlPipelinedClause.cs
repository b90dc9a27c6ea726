/*
 * Represents a pipelined clause as an immutable syntax node made of a required keyword and two
 * optional parts. The optional parts are a polymorphic row table and a using-schema
 * implementation. Construction null-checks only the keyword, and the optional parts sit in Option
 * wrappers that may be empty. GetSlot exposes the three children by position; the serializer
 * writes the keyword directly, lets each Option serialize itself, and reads them back in that
 * order. Copy, Replace and the nested Builder rebuild the node through OraEmit, and the Builder
 * can edit both optional parts but not the keyword.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Parser Grammar
	/// :
	/// PlPipelinedClause_0 → ε | OraPlRowTablePolymorphic
	/// PlPipelinedClause_1 → ε | OraPlUsingSchemaImplementation
	/// OraPlPipelinedClause → Pipelined PlPipelinedClause_0 PlPipelinedClause_1
	/// </summary>
	public class OraPlPipelinedClause : OraPlPropertyClause
	{
		public readonly OraKeyword Pipelined;
		/// <summary>
		/// Holds the optional PlPipelinedClause_0 part of the grammar; the next field holds
		/// PlPipelinedClause_1.
		/// </summary>
		public readonly Option<OraPlRowTablePolymorphic> RowTablePolymorphic;
		public readonly Option<OraPlUsingSchemaImplementation> UsingSchemaImplementation;
		public const string NodeName = "PlPipelinedClause";
		/// <summary>
		/// Returned as the serializer's Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723780554022L;

		#region AST Factory
		/// <summary>
		/// Created lazily by the Factory property and reused after the first access.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlPipelinedClause, Builder>
		{
			protected override OraPlPipelinedClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraPlPipelinedClause(ref location);
			}
			
			protected override OraPlPipelinedClause CreateErrorNode(Sequence<PlainAtom> list)
			{
				return new OraPlPipelinedClause(list);
			}
			
			public override Builder CreateBuilder(OraPlPipelinedClause value)
			{
				return new Builder(value);
			}
		}



		/// <summary>
		/// Return a reference to the true AST node factory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraPlPipelinedClause, Builder> Factory
		{
			get
			{
				if (factory == null)
				{
					factory = new NodeFactory();
				}
				return factory;
			}
		}
		#endregion

		/// <summary>
		/// MemberValidation throws or returns true, so the conditional always forwards pipelined,
		/// and the Option arguments pass through without checks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlPipelinedClause
(OraKeyword pipelined, Option<OraPlRowTablePolymorphic> rowTablePolymorphic, Option<OraPlUsingSchemaImplementation> usingSchemaImplementation) : this(MemberValidation(pipelined) ? pipelined : null, rowTablePolymorphic, usingSchemaImplementation, 0)
		{
		}

		/// <summary>
		/// Requires only the keyword and does not inspect the two optional members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OraKeyword pipelined)
		{
			if (pipelined == null)
				throw new ArgumentNullException(nameof(Pipelined), $"{nameof(OraPlPipelinedClause)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Serves as the unvalidated path for the serializer's CreateObject. The int parameter only
		/// separates this signature from the validating internal one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Needed for controlled construction")]
		protected OraPlPipelinedClause(OraKeyword pipelined, Option<OraPlRowTablePolymorphic> rowTablePolymorphic, Option<OraPlUsingSchemaImplementation> usingSchemaImplementation, int __filler) // Non public discriminator
			:
			base(0)
		{
			this.Pipelined = pipelined;
			this.RowTablePolymorphic = rowTablePolymorphic;
			this.UsingSchemaImplementation = usingSchemaImplementation;
		}
		
		/// <summary>
		/// Validates the keyword, then records the source location and marks the node as not an
		/// error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlPipelinedClause(OraKeyword pipelined, Option<OraPlRowTablePolymorphic> rowTablePolymorphic, Option<OraPlUsingSchemaImplementation> usingSchemaImplementation, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(pipelined) ? pipelined : null, rowTablePolymorphic, usingSchemaImplementation)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraPlPipelinedClause(ref LocationInfo locationInfo, OraKeyword pipelined, Option<OraPlRowTablePolymorphic> rowTablePolymorphic, Option<OraPlUsingSchemaImplementation> usingSchemaImplementation)
			: base(ref locationInfo, false)
		{
			this.Pipelined = pipelined;
			this.RowTablePolymorphic = rowTablePolymorphic;
			this.UsingSchemaImplementation = usingSchemaImplementation;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraPlPipelinedClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// NodeFactory uses this error-node constructor and the one below it; both leave the
		/// keyword null and both options at their default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPlPipelinedClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraPlPipelinedClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlPipelinedClause(PlainAtom node) : base(node)
		{
		}

		/// <summary>
		/// Returns the type of the AST Node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.PlPipelinedClause;
			}
		}

		/// <summary>
		/// Slot 0 is the keyword, and each Option fills slots 1 and 2 itself, so Option.Fill
		/// decides how an absent part appears. Indexes above 2 throw, and SlotCount must match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
				return slot.Fill(this.Pipelined);
				case 1:
				return this.RowTablePolymorphic.Fill(ref slot);
				case 2:
				return this.UsingSchemaImplementation.Fill(ref slot);
				default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

		/// <summary>
		/// Creates a copy of this node, replacing the given members.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public OraPlPipelinedClause Copy(Option<OraPlRowTablePolymorphic>? rowTablePolymorphic = default, Option<OraPlUsingSchemaImplementation>? usingSchemaImplementation = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
			// A null argument keeps the current member, while any supplied Option, including one
			// without a value, replaces it. The keyword always comes from this node. For example,
			// passing only rowTablePolymorphic keeps this node's UsingSchemaImplementation.
			var clone = OraEmit.Instance.CreatePlPipelinedClause(this.Pipelined, rowTablePolymorphic ?? this.RowTablePolymorphic, usingSchemaImplementation ?? this.UsingSchemaImplementation);
            this.TrackCopy(clone, trackerTokenSource);
            return clone;
        }
	
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to the keyword and both Option members in slot order.
			return OraEmit.Instance.CreatePlPipelinedClause(ctx.Apply(this.Pipelined), ctx.Apply(this.RowTablePolymorphic), ctx.Apply(this.UsingSchemaImplementation));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlPipelinedClause>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The keyword is written as a plain child and each Option serializes itself.
			/// CreateObject must read them back in exactly this order.
			/// </summary>
			protected override void WriteChildren(OraPlPipelinedClause node, SerializerContext ctx)
			{
				ctx.Write(node.Pipelined);
				node.RowTablePolymorphic.Serialize(ctx);
				node.UsingSchemaImplementation.Serialize(ctx);
			}

			protected override OraPlPipelinedClause CreateObject(SerializerContext ctx)
			{
				return new OraPlPipelinedClause((OraKeyword)ctx.Read(), Option<OraPlRowTablePolymorphic>.Read(ctx), Option<OraPlUsingSchemaImplementation>.Read(ctx), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPlPipelinedClause>
		{
			/// <summary>
			/// Copies each optional part from the origin only when it has a value, so an absent
			/// part leaves the builder member unset.
			/// </summary>
			public Builder(OraPlPipelinedClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.RowTablePolymorphic.HasValue)
					{
						this.rowTablePolymorphic.Value = origin.RowTablePolymorphic.Value;
					}
					if (origin.UsingSchemaImplementation.HasValue)
					{
						this.usingSchemaImplementation.Value = origin.UsingSchemaImplementation.Value;
					}
				}
			}

			public override int TypeId => OraConstants.PlPipelinedClause;

			#region Builder members
			private BaseBuilder.Member<OraPlRowTablePolymorphic> rowTablePolymorphic;
			public OraPlRowTablePolymorphic RowTablePolymorphic
			{
				get
				{
					return this.rowTablePolymorphic.Value;
				}
				// Has no null check, unlike the required column in a builder, since the grammar
				// lets this part be absent.
				set
				{
					this.rowTablePolymorphic.SetValue(value, this);
				}
			}
			public TBuilder GetRowTablePolymorphicBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraPlRowTablePolymorphic
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.rowTablePolymorphic);
			}
			public void SetRowTablePolymorphicBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraPlRowTablePolymorphic
			{
				this.rowTablePolymorphic.SetBuilder(builder, this);
			}
			public MemberProxy<OraPlRowTablePolymorphic> GetRowTablePolymorphicSlot()
			{
				// The ref-returning lambda gives the proxy direct access to the private member
				// field, so reads and writes through the proxy reach this builder's own slot.
				return CreateMemberProxy<OraPlPipelinedClause.Builder, OraPlRowTablePolymorphic>(this, (Builder builder) => ref builder.rowTablePolymorphic);
			}
			private BaseBuilder.Member<OraPlUsingSchemaImplementation> usingSchemaImplementation;
			public OraPlUsingSchemaImplementation UsingSchemaImplementation
			{
				get
				{
					return this.usingSchemaImplementation.Value;
				}
				set
				{
					this.usingSchemaImplementation.SetValue(value, this);
				}
			}
			public TBuilder GetUsingSchemaImplementationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraPlUsingSchemaImplementation
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.usingSchemaImplementation);
			}
			public void SetUsingSchemaImplementationBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraPlUsingSchemaImplementation
			{
				this.usingSchemaImplementation.SetBuilder(builder, this);
			}
			public MemberProxy<OraPlUsingSchemaImplementation> GetUsingSchemaImplementationSlot()
			{
				return CreateMemberProxy<OraPlPipelinedClause.Builder, OraPlUsingSchemaImplementation>(this, (Builder builder) => ref builder.usingSchemaImplementation);
			}
			#endregion

			protected override OraPlPipelinedClause BuildImpl()
			{
				if (Origin != null)
				{
					// A nested builder for a member takes precedence over its directly set value.
					// When one was attached through the Get or Set builder methods, its built node
					// is used. Both results are wrapped with Option.New before copying the origin,
					// and the origin's keyword is kept.
					return Origin.Copy(Option.New(this.rowTablePolymorphic.Builder?.Build() ?? this.RowTablePolymorphic), Option.New(this.usingSchemaImplementation.Builder?.Build() ?? this.UsingSchemaImplementation), this.CopyTrackerToken);
				}
				try
				{
					// Without an origin the same precedence applies, and the resolved parts plus
					// the collected comments go to OraEmit. The keyword is not passed. An
					// ArgumentNullException is rethrown as the builder's missing-member exception.
					return OraEmit.Instance.PlPipelinedClause(this.rowTablePolymorphic.Builder?.Build() ?? this.RowTablePolymorphic, this.usingSchemaImplementation.Builder?.Build() ?? this.UsingSchemaImplementation, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
