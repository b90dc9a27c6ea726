/*
 * Defines an immutable syntax-tree node for a boundary specification with an optional starting
 * clause, optional starting options, a required ending clause and required ending options. Nodes
 * are built in one of four ways: by the validating constructors, by the builder, by Copy or
 * Replace through Db2Emit, or by the serializer. GetSlot, WriteChildren and CreateObject all use
 * one member order: starting clause, starting options, ending clause, ending options. Only the two
 * ending members are null-checked; error nodes leave all four fields at their defaults.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class Db2BoundarySpec : Db2Compound
	{
		public readonly Option<Db2StartingClause> StartingClause;
		public readonly Option<Db2StartingEndingOptions> StartingOptions;
		public readonly Db2EndingClause EndingClause;
		public readonly Db2StartingEndingOptions EndingOptions;
		
		public const string NodeName = "BoundarySpec";
		private static Db2BoundarySpec.NodeFactory factory;
		private const long uniqueKey = 639276723740131373L;
		
		/// <summary>
		/// Checks EndingClause before EndingOptions, so when both are null the exception names
		/// EndingClause. It returns true only so that it can run inside a constructor initializer,
		/// before the chained constructor stores anything.
		/// </summary>
		private static bool MemberValidation(Db2EndingClause endingClause, Db2StartingEndingOptions endingOptions)
		{
			string arg = (endingClause == null) ? "EndingClause" : ((endingOptions == null) ? "EndingOptions" : null);
			if (arg != null) {
				throw new ArgumentNullException(arg, "Db2BoundarySpec must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// The conditional always takes the startingClause branch, because MemberValidation either
		/// returns true or throws; default is never used.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2BoundarySpec(Option<Db2StartingClause> startingClause, Option<Db2StartingEndingOptions> startingOptions, Db2EndingClause endingClause, Db2StartingEndingOptions endingOptions) : this(MemberValidation(endingClause, endingOptions) ? startingClause : default, startingOptions, endingClause, endingOptions, 0) { }

		[ExcludeFromCodeCoverage]
		internal Db2BoundarySpec(Option<Db2StartingClause> startingClause, Option<Db2StartingEndingOptions> startingOptions, Db2EndingClause endingClause, Db2StartingEndingOptions endingOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(endingClause, endingOptions) ? startingClause : default, startingOptions, endingClause, endingOptions) { }

		/// <summary>
		/// The unused int only sets this overload apart from the others. The serializer calls it
		/// directly, so deserialized nodes skip MemberValidation.
		/// </summary>
		protected Db2BoundarySpec(Option<Db2StartingClause> startingClause, Option<Db2StartingEndingOptions> startingOptions, Db2EndingClause endingClause, Db2StartingEndingOptions endingOptions, int __filler) : base(0)
		{
			this.StartingClause = startingClause;
			this.StartingOptions = startingOptions;
			this.EndingClause = endingClause;
			this.EndingOptions = endingOptions;
		}
		
		protected Db2BoundarySpec(ref LocationInfo locationInfo, Option<Db2StartingClause> startingClause, Option<Db2StartingEndingOptions> startingOptions, Db2EndingClause endingClause, Db2StartingEndingOptions endingOptions) : base(ref locationInfo, false)
		{
			this.StartingClause = startingClause;
			this.StartingOptions = startingOptions;
			this.EndingClause = endingClause;
			this.EndingOptions = endingOptions;
		}
		
		/// <summary>
		/// Error-node constructors leave the members unset, so EndingClause and EndingOptions can
		/// be null on such nodes even though the validating constructors forbid it.
		/// </summary>
		protected Db2BoundarySpec(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		protected internal Db2BoundarySpec(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Passes true as isError, so a node built from a location alone is always marked as an
		/// error.
		/// </summary>
		protected internal Db2BoundarySpec(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		protected Db2BoundarySpec(PlainAtom node) : base(node)
		{
		}
		
		protected override int AstType
		{
			get
			{
				return Db2Constants.BoundarySpec;
			}
		}
		
		/// <summary>
		/// Slots 0 and 1 are optional and go through Option.Fill, while slots 2 and 3 are required
		/// and fill the slot directly. This order must match SlotCount and the serializer's write
		/// order, and any other index throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
				case 0:
					return this.StartingClause.Fill(ref slot);
				case 1:
					return this.StartingOptions.Fill(ref slot);
				case 2:
					return slot.Fill(this.EndingClause);
				case 3:
					return slot.Fill(this.EndingOptions);
			}
			throw new ArgumentException("Index out of bounds");
		}
		
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}
		
		/// <summary>
		/// The factory is created on first access and then kept in the static field for later
		/// calls.
		/// </summary>
		public static Factory<Db2BoundarySpec, Db2BoundarySpec.Builder> Factory
		{
			get
			{
				if (Db2BoundarySpec.factory == null) {
					Db2BoundarySpec.factory = new Db2BoundarySpec.NodeFactory();
				}
				return Db2BoundarySpec.factory;
			}
		}
		
		/// <summary>
		/// Each null argument keeps this node's current value. The Option parameters are nullable
		/// structs, so passing an empty Option clears an optional member while passing null leaves
		/// it unchanged. A null ending member cannot be requested this way. TrackCopy then links
		/// the new node back to this one through the optional token source.
		/// </summary>
		public Db2BoundarySpec Copy(Option<Db2StartingClause>? startingClause = null, Option<Db2StartingEndingOptions>? startingOptions = null, Db2EndingClause endingClause = null, Db2StartingEndingOptions endingOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2BoundarySpec db2BoundarySpec = Db2Emit.Instance.CreateBoundarySpec(startingClause ?? this.StartingClause, startingOptions ?? this.StartingOptions, endingClause ?? this.EndingClause, endingOptions ?? this.EndingOptions);
			base.TrackCopy(db2BoundarySpec, trackerTokenSource);
			return db2BoundarySpec;
		}
		
		/// <summary>
		/// Runs each of the four members through the replacer context and builds a new node from
		/// the results, keeping the usual member order.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateBoundarySpec(ctx.Apply<Db2StartingClause>(this.StartingClause), ctx.Apply<Db2StartingEndingOptions>(this.StartingOptions), ctx.Apply<Db2EndingClause>(this.EndingClause), ctx.Apply<Db2StartingEndingOptions>(this.EndingOptions));
		}
		
		private class NodeFactory : Factory<Db2BoundarySpec, Db2BoundarySpec.Builder>
		{
			protected override Db2BoundarySpec CreateErrorNode(ref LocationInfo location)
			{
				return new Db2BoundarySpec(ref location);
			}

			protected override Db2BoundarySpec CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2BoundarySpec(text);
			}

			public override Db2BoundarySpec.Builder CreateBuilder(Db2BoundarySpec node)
			{
				return new Db2BoundarySpec.Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2BoundarySpec>
		{
			/// <summary>
			/// Must equal the class's uniqueKey constant, since it identifies this node type in the
			/// serialized stream.
			/// </summary>
			public override long Key
			{
				get
				{
					return 639276723740131373L;
				}
			}
			
			/// <summary>
			/// Reading in CreateObject relies on this exact write order; swapping the two ending
			/// writes would hand each value to the wrong field when it is read back.
			/// </summary>
			protected override void WriteChildren(Db2BoundarySpec node, SerializerContext ctx)
			{
				node.StartingClause.Serialize(ctx);
				node.StartingOptions.Serialize(ctx);
				ctx.Write<Db2EndingClause>(node.EndingClause);
				ctx.Write<Db2StartingEndingOptions>(node.EndingOptions);
			}
			
			protected override Db2BoundarySpec CreateObject(SerializerContext ctx)
			{
				return new Db2BoundarySpec(Option<Db2StartingClause>.Read(ctx), Option<Db2StartingEndingOptions>.Read(ctx), (Db2EndingClause)ctx.Read(), (Db2StartingEndingOptions)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2BoundarySpec>
		{
			/// <summary>
			/// Optional members are copied only when present, which leaves the builder's member
			/// empty for an absent Option; the two required members are always copied from the
			/// origin.
			/// </summary>
			public Builder(Db2BoundarySpec origin = null) : base(origin)
			{
				if (origin != null) {
					if (origin.StartingClause.HasValue) {
						this.startingClause.Value = origin.StartingClause.Value;
					}
					if (origin.StartingOptions.HasValue) {
						this.startingOptions.Value = origin.StartingOptions.Value;
					}
					this.endingClause.Value = origin.EndingClause;
					this.endingOptions.Value = origin.EndingOptions;
				}
			}
			
			public override int TypeId
			{
				get
				{
					return Db2Constants.BoundarySpec;
				}
			}
			
			public Db2StartingClause StartingClause
			{
				get
				{
					return this.startingClause.Value;
				}
				// Unlike the setters for the required members, this accepts null, since the
				// starting clause is optional.
				set
				{
					this.startingClause.SetValue(value, this);
				}
			}
			
			/// <summary>
			/// Passes the member by ref to the base GetBuilder, so the child builder it returns
			/// belongs to this builder's startingClause slot.
			/// </summary>
			public TBuilder GetStartingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2StartingClause where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Db2StartingClause, TNode, TBuilder>(factory, ref this.startingClause);
			}
			
			public void SetStartingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2StartingClause
			{
				this.startingClause.SetBuilder((IAstBuilder<Db2StartingClause>)builder, this);
			}
			
			public MemberProxy<Db2StartingClause> GetStartingClauseSlot()
			{
				// The delegate returns a ref to the field, so the proxy reads and writes this
				// builder's own member.
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Db2BoundarySpec.Builder, Db2StartingClause>(this, delegate(Db2BoundarySpec.Builder builder)
				{
					return ref builder.startingClause;
				});
			}
			
			public Db2StartingEndingOptions StartingOptions
			{
				get
				{
					return this.startingOptions.Value;
				}
				set
				{
					this.startingOptions.SetValue(value, this);
				}
			}
			
			public TBuilder GetStartingOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2StartingEndingOptions where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Db2StartingEndingOptions, TNode, TBuilder>(factory, ref this.startingOptions);
			}
			
			/// <summary>
			/// Shorthand that uses Db2StartingEndingOptions.Factory to create the child builder.
			/// </summary>
			public Db2StartingEndingOptions.Builder GetStartingOptionsBuilder()
			{
				return this.GetStartingOptionsBuilder<Db2StartingEndingOptions, Db2StartingEndingOptions.Builder>(Db2StartingEndingOptions.Factory);
			}
			
			public void SetStartingOptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2StartingEndingOptions
			{
				this.startingOptions.SetBuilder((IAstBuilder<Db2StartingEndingOptions>)builder, this);
			}
			
			public MemberProxy<Db2StartingEndingOptions> GetStartingOptionsSlot()
			{
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Db2BoundarySpec.Builder, Db2StartingEndingOptions>(this, delegate(Db2BoundarySpec.Builder builder)
				{
					return ref builder.startingOptions;
				});
			}
			
			public Db2EndingClause EndingClause
			{
				get
				{
					return this.endingClause.Value;
				}
				// Rejects null at once, so a missing ending clause shows up here rather than at
				// Build.
				set
				{
					this.endingClause.SetValue(value ?? throw new ArgumentNullException("value", "EndingClause value can't be null."), this);
				}
			}
			
			public TBuilder GetEndingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2EndingClause where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Db2EndingClause, TNode, TBuilder>(factory, ref this.endingClause);
			}
			
			public void SetEndingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2EndingClause
			{
				this.endingClause.SetBuilder((IAstBuilder<Db2EndingClause>)builder, this);
			}
			
			public MemberProxy<Db2EndingClause> GetEndingClauseSlot()
			{
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Db2BoundarySpec.Builder, Db2EndingClause>(this, delegate(Db2BoundarySpec.Builder builder)
				{
					return ref builder.endingClause;
				});
			}
			
			public Db2StartingEndingOptions EndingOptions
			{
				get
				{
					return this.endingOptions.Value;
				}
				set
				{
					this.endingOptions.SetValue(value ?? throw new ArgumentNullException("value", "EndingOptions value can't be null."), this);
				}
			}
			
			public TBuilder GetEndingOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2StartingEndingOptions where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Db2StartingEndingOptions, TNode, TBuilder>(factory, ref this.endingOptions);
			}
			
			public Db2StartingEndingOptions.Builder GetEndingOptionsBuilder()
			{
				return this.GetEndingOptionsBuilder<Db2StartingEndingOptions, Db2StartingEndingOptions.Builder>(Db2StartingEndingOptions.Factory);
			}
			
			public void SetEndingOptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2StartingEndingOptions
			{
				this.endingOptions.SetBuilder((IAstBuilder<Db2StartingEndingOptions>)builder, this);
			}
			
			public MemberProxy<Db2StartingEndingOptions> GetEndingOptionsSlot()
			{
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Db2BoundarySpec.Builder, Db2StartingEndingOptions>(this, delegate(Db2BoundarySpec.Builder builder)
				{
					return ref builder.endingOptions;
				});
			}
			
			/// <summary>
			/// For each member, a built child builder takes precedence over a stored value. With an
			/// origin, the result is a Copy of it, so copy tracking uses the builder's token.
			/// Without one, Db2Emit.BoundarySpec takes the ending clause first, and any
			/// ArgumentNullException from a missing required member is rethrown as the base class's
			/// missing-member exception.
			/// </summary>
			protected override Db2BoundarySpec BuildImpl()
			{
				if (base.Origin != null) {
					return base.Origin.Copy(new Option<Db2StartingClause>?(Option.New<Db2StartingClause>(this.startingClause.Builder?.Build() ?? this.startingClause.Value)), new Option<Db2StartingEndingOptions>?(Option.New<Db2StartingEndingOptions>(this.startingOptions.Builder?.Build() ?? this.startingOptions.Value)), this.endingClause.GetValue(), this.endingOptions.Builder?.Build() ?? this.endingOptions.Value, base.CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.BoundarySpec(this.endingClause.GetValue(), this.startingClause.Builder?.Build() ?? this.startingClause.Value, this.startingOptions.Builder?.Build() ?? this.startingOptions.Value, this.endingOptions.Builder?.Build() ?? this.endingOptions.Value);
				}
				catch (ArgumentNullException inner)
				{
					throw base.GetMissingMemberException(inner);
				}
			}
			
			/// <summary>
			/// Each field holds either a plain value or a child builder for one node member, and
			/// BuildImpl resolves it.
			/// </summary>
			private BaseBuilder.Member<Db2StartingClause> startingClause;
			private BaseBuilder.Member<Db2StartingEndingOptions> startingOptions;
			private BaseBuilder.Member<Db2EndingClause> endingClause;
			private BaseBuilder.Member<Db2StartingEndingOptions> endingOptions;
		}
	}
}
