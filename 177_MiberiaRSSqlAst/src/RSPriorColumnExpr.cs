namespace Miberia.RS.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	
	/// <summary>
	/// RSPriorColumnExpr class.
	/// RuleGrammar: PriorColumnExpr: Prior Name
	/// </summary>
	public class RSPriorColumnExpr : SqlExpr, IRSAst
	{
		#region Members
		/// <summary>
		/// Prior.
		/// </summary>
		public readonly SqlKeyword Prior;
		/// <summary>
		/// Name.
		/// </summary>
		public readonly SqlName Name;
		#endregion
		
		/// <summary>
		/// Name of <see cref="RSPriorColumnExpr"/> node type.
		/// </summary>
		public const string NodeName = "PriorColumnExpr";

		/// <summary>
		/// RSPriorColumnExpr constructor.
		/// </summary>
		/// <param name="prior"> Prior member.</param>
		/// <param name="name"> Name member.</param>
#pragma warning disable IDE1006
		[ExcludeFromCodeCoverage]
		internal RSPriorColumnExpr(SqlKeyword prior, SqlName name)
		: this(MemberValidation(prior, name)
		       ? prior : default, name, 0)
#pragma warning restore IDE1006
		{
		}

		/// <summary>
		/// Runs before any field is set. A null member throws and names the first missing field,
		/// Prior before Name. It returns true so it can sit in the constructor's ternary.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword prior, SqlName name)
		{
			string paramName =
				prior is null ? nameof(Prior) :
				name is null ? nameof(Name) : default;
			if (paramName is not null)
				throw new ArgumentNullException(paramName, $"{nameof(RSPriorColumnExpr)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// RSPriorColumnExpr constructor.
		/// </summary>
		/// <param name="prior"> Prior member.</param>
		/// <param name="name"> Name member.</param>
		/// <param name="__filler">Filler argument.</param>
		[ExcludeFromCodeCoverage]
		protected RSPriorColumnExpr(SqlKeyword prior, SqlName name, int __filler) : base(0)
		{
			// Touching InitToken forces the static constructor to run, which reads
			// RSLanguageServices.InitToken before any instance exists. Every constructor does
			// this.
			_ = InitToken;
			Prior = prior;
			Name = name;
		}

		/// <summary>
		/// Constructor for node with known location info.
		/// </summary>
		/// <param name="prior"> Prior member.</param>
		/// <param name="name"> Name member.</param>
		/// <param name="locationInfo"> Initial location info for this node.</param>
		[ExcludeFromCodeCoverage]
		internal RSPriorColumnExpr(SqlKeyword prior, SqlName name, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(prior, name) ? prior : default, name)
		{
		}

		/// <summary>
		/// Constructor for node with known location info.
		/// </summary>
		/// <param name="locationInfo"> Initial location info for this node.</param>
		/// <param name="prior"> Prior member.</param>
		/// <param name="name"> Name member.</param>
		[ExcludeFromCodeCoverage]
		protected RSPriorColumnExpr(ref LocationInfo locationInfo, SqlKeyword prior, SqlName name) : base(ref locationInfo)
		{
			// Reads InitToken for the same reason as the other constructors.
			_ = InitToken;
			Prior = prior;
			Name = name;
		}

		/// <summary>
		/// Error node constructor.
		/// </summary>
		/// <param name="locationInfo"> Initial location info for this node.</param>
		/// <param name="isError"> The tree containts errors.</param>
		[ExcludeFromCodeCoverage]
		protected RSPriorColumnExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node constructor.
		/// </summary>
		/// <param name="text"> Plain text with errors.</param>
		[ExcludeFromCodeCoverage]
		protected internal RSPriorColumnExpr(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node constructor.
		/// </summary>
		/// <param name="locationInfo"> Initial location info for this node.</param>
		[ExcludeFromCodeCoverage]
		protected internal RSPriorColumnExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error-node path from a single plain atom. Prior and Name stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSPriorColumnExpr(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		/// <inheritdoc />
		[ExcludeFromCodeCoverage]
		protected override int AstType => RSConstants.PriorColumnExpr;

		/// <inheritdoc />
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order must agree with SlotCount (2) and with the serializer's write order.
			switch (index)
			{
				case 0: return slot.Fill(Prior);
				case 1: return slot.Fill(Name);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <inheritdoc />
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		#region FACTORY

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSPriorColumnExpr, RSPriorColumnExpr.Builder>
		{
			protected override RSPriorColumnExpr CreateErrorNode(ref LocationInfo location)
			{
				return new RSPriorColumnExpr(ref location);
			}

			protected override RSPriorColumnExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSPriorColumnExpr(text);
			}

			public override RSPriorColumnExpr.Builder CreateBuilder(RSPriorColumnExpr node)
			{
				return new RSPriorColumnExpr.Builder(node);
			}
		}

		/// <summary>
		/// Lazily created without synchronization. Concurrent first calls may each create a
		/// factory, and the last write wins.
		/// </summary>
		private static NodeFactory factory = default;

		/// <summary>
		/// Get <see cref = "RSPriorColumnExpr"/> factory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<RSPriorColumnExpr, RSPriorColumnExpr.Builder> Factory => factory ?? (factory = new NodeFactory());
		#endregion

		#region RSEmit Forwarding Methods

		/// <summary>
		/// Copies node. Allows member substitution.
		/// </summary>
		/// <param name="name">Copy <see cref="Name"/> if not <c>null</c>, otherwise don't change mentioned member value.</param>
		/// <param name="trackerTokenSource">Copy tracker for this operation. (Can be <c>null</c> in which case tracker is not used.)</param>
		/// <returns>Node that is copy of the current.</returns>
		[ExcludeFromCodeCoverage]
		public RSPriorColumnExpr Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The Prior keyword is always reused, and only Name can be substituted. A null
			// argument keeps the current Name.
			var tmp = RSEmit.Instance.CreatePriorColumnExpr(this.Prior, name ?? this.Name);
			this.TrackCopy(tmp, trackerTokenSource);
			return tmp;
		}

		/// <inheritdoc />
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both slots, the keyword included, pass through the replacer.
			return RSEmit.Instance.CreatePriorColumnExpr(
				ctx.Apply(this.Prior),
				ctx.Apply(this.Name)
			);
		}
		#endregion
		/// <summary>
		/// Marks this expression as a prefix operator for precedence decisions.
		/// </summary>
		protected override Precedence Precedence => Precedence.Unary;

		#region Language Services

		/// <summary>
		/// Ties this node to the RS dialect's services rather than the base expression's services.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => RSLanguageServices.Instance;
		#endregion
		#region SERIALIZER

		/// <summary>
		/// Exported through MEF as a serializer delegate.
		/// </summary>
		[Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<RSPriorColumnExpr>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Prior is written before Name. CreateObject reads them in the same order.
			/// </summary>
			protected override void WriteChildren(RSPriorColumnExpr node, SerializerContext ctx)
			{
				ctx.Write(node.Prior);
				ctx.Write(node.Name);
			}

			protected override RSPriorColumnExpr CreateObject(SerializerContext ctx)
			{
				// The filler overload skips validation, so null children read from the stream are
				// accepted as they are.
				return new RSPriorColumnExpr((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}
#pragma warning disable IDE1006

		/// <summary>
		/// Type key for serialized data. It must stay stable so stored trees can still be read.
		/// </summary>
		private const long uniqueKey = 639276723832998667L;
		#endregion
		/// <summary>
		/// Set once in the static constructor. The instance constructors read it only so that the
		/// static constructor is sure to run.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;
		static RSPriorColumnExpr() {
			InitToken = RSLanguageServices.InitToken;
		}
		#region BUILDER

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSPriorColumnExpr>
		{
			private Member<SqlName> name;

			public Builder(RSPriorColumnExpr origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.name.Value = origin.Name;
				}
			}
			public override int TypeId => RSConstants.PriorColumnExpr;

			/// <inheritdoc cref="RSPriorColumnExpr.Name"/>
			public SqlName Name
			{
				get => this.name.Value;
				set => this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(this.Name)} value can't be null."), this);
			}
			/// <inheritdoc cref="RSPriorColumnExpr.Name"/>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
			}
			/// <inheritdoc cref="RSPriorColumnExpr.Name"/>
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}
			/// <summary>
			/// Helps to keep <see cref="RSPriorColumnExpr.Name"/> if parent's copy happen.
			/// </summary>
			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.name);
			}

			/// <summary>
			/// With an Origin, an unset Name falls back to the origin's Name. Without one, a
			/// missing Name surfaces as a missing-member error.
			/// </summary>
			protected override RSPriorColumnExpr BuildImpl()
			{
				if(this.Origin != null)
				{
					return this.Origin.Copy(
						this.name.GetValue(),
						this.CopyTrackerToken
					);
				}
				else
				{
					try
					{
						return RSEmit.Instance.PriorColumnExpr(
							this.name.GetValue(),
							this.Comments
						);
					}
					catch (ArgumentNullException e)
					{
						throw this.GetMissingMemberException(e);
					}
				}
			}
		}
		#endregion
	}
}
