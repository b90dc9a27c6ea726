using System.ComponentModel.Composition;
using System;
using Zenletia.Common;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace  Miberia.BQ.Sql.Ast
{
	/// <summary>
	/// Compound node CollateExpr
	///
	/// SqlExpr
	///     CollateExpr  Collate:BQCollate
	/// </summary>



	[Category("Functions & Expressions")]
	[GrammarElement("COLLATE")]
	[XmlCodegen(Name = BQCollateExpr.NodeName)]
	public class BQCollateExpr : SqlExpr
	{
		/// <summary>
		/// Required child; null is rejected by the public constructors and by the builder setter.
		/// </summary>
		public readonly BQCollate Collate;

		public const string NodeName = "CollateExpr";

		private static readonly Nil InitToken;

		/// <summary>
		/// Serialization type key; must stay unique and unchanged for stored data to load.
		/// </summary>
		private const long uniqueKey = 639276723730106757L;

		static BQCollateExpr()
		{
			InitToken = BQLanguageServices.InitToken;
		}

		//
		// Constructors
		//

		protected override Precedence Precedence { get { return Precedence.Atomic; } }

		/// <summary>
		/// Validation runs in the chained argument, so a null collate throws before base
		/// construction.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal BQCollateExpr(BQCollate collate)
			: this(MemberValidation(collate) ? collate : default, default(int))
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(BQCollate collate)
		{

			if (collate == null) throw new System.ArgumentNullException(@"Collate", @"BQCollateExpr must not contain null members.");

			return true;
		}


		/// <summary>
		/// The int parameter only tells this overload apart from the validating one; the serializer
		/// passes 0 to skip the check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQCollateExpr(BQCollate collate, int __filler)
			: base(default(int))
		{
			// Touching the static init token makes sure language services are initialized before
			// use.
			_ = InitToken;// Ensures initialization of this.services

			this.Collate = collate;


		}

		[ExcludeFromCodeCoverage]
		internal BQCollateExpr(BQCollate collate, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(collate) ? collate : default)
		{
		}

		[ExcludeFromCodeCoverage]
		protected BQCollateExpr(ref LocationInfo locationInfo, BQCollate collate)
			: base(ref locationInfo)
		{
			_ = InitToken;// Ensures initialization of this.services

			this.Collate = collate;


		}

		[ExcludeFromCodeCoverage]
		protected BQCollateExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;// Ensures initialization of this.services
		}

		[ExcludeFromCodeCoverage]
		protected internal BQCollateExpr(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;// Ensures initialization of this.services
		}

		/// <summary>
		/// Error node with the error flag set and Collate left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal BQCollateExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;// Ensures initialization of this.services
		}

		[ExcludeFromCodeCoverage]
		protected BQCollateExpr(PlainAtom node)
			: base(node)
		{
			_ = InitToken;// Ensures initialization of this.services
		}

		//
		// Node members
		//
		[ExcludeFromCodeCoverage]
		protected override int AstType => BQConstants.CollateExpr;


		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Single slot; index 0 must stay in sync with SlotCount and WriteChildren.
			switch (index)
			{
				case 0: return slot.Fill(Collate);
			}

			throw new System.ArgumentException("Index out of bounds");
		}

		//
		// Compound Members
		//

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;




		//
		// Factory
		//

		[ExcludeFromCodeCoverage]
		public static Factory<BQCollateExpr, BQCollateExpr.Builder> Factory
		{
			// Unsynchronized lazy init; a race can create more than one factory, which stays
			// harmless only while factories hold no state.
			get { return factory ?? (factory = new NodeFactory()); }
		}


		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		public BQCollateExpr Copy(bool? lpar = default, Sequence<SqlLiteralExpr, SqlComma> literal = null, bool? rpar = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Copy forwards the parameters to the child's Copy and wraps the result, so lpar,
			// literal and rpar change the inner collate rather than this node. Null or default
			// arguments keep the existing values.
			BQCollateExpr copy = BQEmit.Instance.CreateCollateExpr(Collate.Copy(lpar, literal, rpar, trackerTokenSource));
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer's result for the child is validated again by the emitter.
			return BQEmit.Instance.CreateCollateExpr(ctx.Apply<BQCollate>(Collate));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => BQLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQCollateExpr, BQCollateExpr.Builder>
		{
			protected override BQCollateExpr CreateErrorNode(ref LocationInfo location)
			{
				return new BQCollateExpr(ref location);
			}

			protected override BQCollateExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQCollateExpr(text);
			}

			public override BQCollateExpr.Builder CreateBuilder(BQCollateExpr node)
			{
				return new BQCollateExpr.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQCollateExpr>
		{
			public override long Key => BQCollateExpr.uniqueKey;

			protected override void WriteChildren(BQCollateExpr node, SerializerContext ctx)
			{
				// Exactly one child written; CreateObject must read the same count and order.
				ctx.Write(node.Collate);
			}

			protected override BQCollateExpr CreateObject(SerializerContext ctx)
			{
				// Bypasses null validation through the int-tagged constructor.
				return new BQCollateExpr((BQCollate)ctx.Read(), 0);
			}
		}

		//
		// Builder
		//

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<BQCollateExpr>
		{
			/// <summary>
			/// Holds either a finished node or a child builder; BuildImpl prefers the builder.
			/// </summary>
			private BaseBuilder.Member< BQCollate > collate;

			public Builder(BQCollateExpr origin = default(BQCollateExpr))
				: base(origin)
			{
				if (origin != default)
				{
					this.collate.Value = origin.Collate;
				}
			}
			public override sealed int TypeId => BQConstants.CollateExpr;

			public BQCollate Collate
			{
				get { return this.collate.Value; }
				// Null is always rejected here, unlike the literal builders, which allow null once
				// an origin exists.
				set { this.collate.SetValue(value ?? throw new System.ArgumentNullException("value", @"Collate value can't be null."), this); }
			}

			/// <summary>
			/// This method allows to create a builder for Collate child object
			/// </summary>
			/// <typeparam name="TNode">The child node type</typeparam>
			/// <typeparam name="TBuilder">The child builder type</typeparam>
			/// <param name="factory">The child factory</param>
			/// <returns>The child builder instance</returns>
			public TBuilder GetCollateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : BQCollate
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Creates or reuses a child builder stored in the collate slot, so later edits go
				// through that builder.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<BQCollate, TNode, TBuilder>(factory, ref this.collate);
			}

			/// <summary>
			/// This method allows to create a builder for Collate child object
			/// </summary>
			/// <returns>The child builder instance in form of BQCollate.Builder</returns>
			public BQCollate.Builder GetCollateBuilder()
			{
				return GetCollateBuilder(BQCollate.Factory);
			}

			/// <summary>
			/// This method allows to assign a IBuilder of Collate child object to the collate slot
            /// </summary>
			/// <typeparam name="TNode">This type of object that the builder produce</typeparam>
			/// <param name="builder">This IBuilder of Collate child object</param>
			public void SetCollateBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : BQCollate
			{
				// Replaces the slot's content with a builder that is built lazily in BuildImpl.
				this.collate.SetBuilder(builder, this);
			}

			/// <summary>
			/// This method allows to access to the node that belong to collate slot
            /// </summary>
			/// <returns>A proxy holding the node at this slot</returns>
			public MemberProxy<BQCollate> GetCollateSlot()
			{
				// The static lambda returns the field by ref so the proxy reads and writes the
				// builder's own slot, not a copy.
				return CreateMemberProxy<Builder, BQCollate>(this, static (Builder builder) => ref builder.collate);
			}

			protected override BQCollateExpr BuildImpl()
			{
				try 
				{
					// A pending child builder wins over a stored value; if neither was set, null
					// reaches the emitter and becomes a missing-member error.
					return BQEmit.Instance.CollateExpr(
						( this.collate.Builder as IBuilder<BQCollate> )?.Build() ?? this.collate.Value
					);
				}
				catch (ArgumentNullException error)
				{
					throw GetMissingMemberException(error);
				}
			}
		}

	}
}
