/*
 * Defines the syntax-tree node for a DB2 host parameter: a colon punctuator, an identifier
 * expression and an optional trailing Db2IndicatorParameter. Nodes are immutable. A change goes
 * through Copy, through Replace (which rebuilds the node with a ReplacerContext applied to every
 * child), or through the nested Builder, which produces a new node via Copy or Db2Emit. GetSlot
 * and SlotCount expose the three children in the fixed order colon, identifier, indicator. The
 * Serializer writes and reads the children in that same order, and error nodes come from the
 * private NodeFactory.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2HostParameterName: SqlHostParameterName, IDb2Ast
	{	
		#region Children

		/// <summary>
		/// Optional child, where an empty Option means no indicator follows the identifier. The
		/// attribute names Identifier, which precedes this child in GetSlot's order.
		/// </summary>
		[AfterAttribute("Identifier")]
		public readonly Option<Db2IndicatorParameter> IndicatorParameter;

		#endregion
		#region Node type

		public new const string NodeName = "HostParameterName";

		#endregion

		/// <summary>
		/// Set once by the static constructor and only read with a discard by the instance
		/// constructors.
		/// </summary>
		private static readonly Nil InitToken;
		/// <summary>
		/// Created on first read of the Factory property and then reused.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to tie serialized data to this node type;
		/// Db2IndicatorParameter uses a different constant.
		/// </summary>
		private const long uniqueKey = 639276723740544720L;

		/// <summary>
		/// MemberValidation runs inside the this(...) argument list so that a null colon or
		/// identifier throws before any base constructor runs. It either throws or returns true, so
		/// the ternary always passes the colon through. The trailing 0 selects the protected
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2HostParameterName(SqlPunctuator colon, SqlExpr identifier, Option<Db2IndicatorParameter> indicatorParameter)
		: this(
				MemberValidation(colon, identifier)
				? colon
				: null,
				identifier, indicatorParameter,
				0 /* for different signature */)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator colon, SqlExpr identifier)
		{
			// The colon is checked first, so when both are null the exception names Colon. The
			// indicator is not checked because an empty Option is allowed.
			string argName = colon == null ? "Colon"
					  : identifier == null ? "Identifier"
						: null;
			if (argName != null)
			{
				throw new ArgumentNullException(
					argName,
					"Db2HostParameterName must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Skips MemberValidation, and the Serializer calls this overload directly with whatever it
		/// reads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2HostParameterName(SqlPunctuator colon, SqlExpr identifier, Option<Db2IndicatorParameter> indicatorParameter, int __filler) 
        : base(colon, identifier, 0 ) {

			_ = InitToken;
			IndicatorParameter = indicatorParameter;
		}

		/// <summary>
		/// Same validation as the first internal constructor, but it also carries a source location
		/// to the base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2HostParameterName(SqlPunctuator colon, SqlExpr identifier, Option<Db2IndicatorParameter> indicatorParameter, ref LocationInfo locationInfo)
		: this(ref locationInfo,
				MemberValidation(colon, identifier)
				? colon
				: null,
				identifier, indicatorParameter)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2HostParameterName(ref LocationInfo locationInfo, SqlPunctuator colon, SqlExpr identifier, Option<Db2IndicatorParameter> indicatorParameter) : base(ref locationInfo, colon, identifier) {

			_ = InitToken;
			IndicatorParameter = indicatorParameter;
		}

		/// <summary>
		/// Error-node constructors take only a location or text and leave IndicatorParameter at its
		/// default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2HostParameterName(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal Db2HostParameterName(Sequence<PlainAtom> text)
		: base(text)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Passes isError as true, and NodeFactory.CreateErrorNode uses this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2HostParameterName(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected Db2HostParameterName(PlainAtom node) 
		: base(node) {
			_ = InitToken;
		}

		/// <summary>
		/// Reading Db2LanguageServices.InitToken here runs that type's static initialization before
		/// the first node of this type is created.
		/// </summary>
		static Db2HostParameterName()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.HostParameterName; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0:
					return slot.Fill(Colon);
				case 1:
					return slot.Fill(Identifier);
				case 2:
					return IndicatorParameter.Fill(ref slot) ;
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2HostParameterName, Builder> Factory
		{
			// The ??= pattern builds the NodeFactory on the first call and returns the stored one
			// afterwards.
			get{ return Db2HostParameterName.factory ?? (Db2HostParameterName.factory = new NodeFactory());}
		}

		[ExcludeFromCodeCoverage]
		public Db2HostParameterName Copy(
					  SqlExpr identifier = null,
			   Option<Db2IndicatorParameter>? indicatorParameter = null,
			   ICopyTrackerTokenSource trackerTokenSource = null)  
		{
			var copy = Db2Emit.Instance.CreateHostParameterName(
					this.Colon,
				     identifier ?? this.Identifier,
					indicatorParameter ?? this.IndicatorParameter);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return Db2Emit.Instance.CreateHostParameterName(
					ctx.Apply(this.Colon),
					ctx.Apply(this.Identifier),
					ctx.Apply(this.IndicatorParameter));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return Db2LanguageServices.Instance;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2HostParameterName, Builder>
		{
			protected override Db2HostParameterName CreateErrorNode(ref LocationInfo location) {
				return new Db2HostParameterName(ref location);
			}
			protected override Db2HostParameterName CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2HostParameterName(text);
			}

			public override Builder CreateBuilder(Db2HostParameterName node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<Db2HostParameterName>
		{
			public override long Key 
			{
				get { return Db2HostParameterName.uniqueKey; }
			}

			/// <summary>
			/// Children are written as Colon, Identifier, then the indicator Option, and
			/// CreateObject must read them back in exactly this order.
			/// </summary>
			protected override void WriteChildren(Db2HostParameterName node, SerializerContext ctx) {


				ctx.Write(node.Colon);
				ctx.Write(node.Identifier);
				node.IndicatorParameter.Serialize(ctx);
			}

			protected override Db2HostParameterName CreateObject(SerializerContext ctx) {
				return new Db2HostParameterName((SqlPunctuator)ctx.Read(),(SqlExpr)ctx.Read(), Option<Db2IndicatorParameter>.Read(ctx),0);
			}

		}

		/// <summary>
		/// Holds no colon member. A build from an origin reuses the origin's colon, while a fresh
		/// build passes only identifier, indicator and comments to Db2Emit.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<Db2HostParameterName>
		{
			#region Members

			private Member<SqlExpr> identifier;
			private Member<Db2IndicatorParameter> indicatorParameter;

			#endregion

			/// <summary>
			/// Copies the identifier from the origin, and copies the indicator only when the origin
			/// has one, leaving that member unset otherwise.
			/// </summary>
			public Builder(Db2HostParameterName origin = null): base(origin)
			{
				if (origin != null)
				{
					this.identifier.Value = origin.Identifier;
					if (origin.IndicatorParameter.HasValue)
						this.indicatorParameter.Value = origin.IndicatorParameter.Value;
				}
			}

			public override int TypeId => Db2Constants.HostParameterName;
			public SqlExpr Identifier
			{
				get{ return this.identifier.Value;}
				set
				{
					// Rejects null with ArgumentNullException, unlike the IndicatorParameter
					// setter, which accepts null because the child is optional.
					this.identifier.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Identifier value can't be null."), this);
				}
			}
			
			public TBuilder GetIdentifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.identifier);
			}
			
			public void SetIdentifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
			{
				this.identifier.SetBuilder(builder, this);
			}

			#region Slots
			
			public MemberProxy<SqlExpr> GetIdentifierSlot()
			{
				return CreateMemberProxy(this, b => ref b.identifier);
			}
			
			#endregion		

			public Db2IndicatorParameter IndicatorParameter
			{
				get{ return this.indicatorParameter.Value;}
				set
				{
					this.indicatorParameter.SetValue(value, this);
				}
			}
			
			public TBuilder GetIndicatorParameterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: Db2IndicatorParameter where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.indicatorParameter);
			}
			
			public void SetIndicatorParameterBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Db2IndicatorParameter
			{
				this.indicatorParameter.SetBuilder(builder, this);
			}

			public MemberProxy<Db2IndicatorParameter> GetIndicatorParameterSlot()
			{
				return CreateMemberProxy(this, b => ref b.indicatorParameter);
			}

			/// <summary>
			/// For the indicator, a nested builder's result takes priority over a directly set
			/// value.
			/// </summary>
			protected override Db2HostParameterName BuildImpl()
			{
				// With an origin, the result comes from Copy, so unchanged members keep the
				// origin's children and copy tracking applies.
				if (this.Origin != null)
					return this.Origin.Copy(
						identifier: this.identifier.GetValue(),
						indicatorParameter: this.indicatorParameter.Builder?.Build() ?? this.indicatorParameter.Value ,
						trackerTokenSource: this.CopyTrackerToken);

				// An ArgumentNullException from Db2Emit, such as one for a missing identifier, is
				// turned into the builder's missing-member exception.
				try
				{
					return Db2Emit.Instance.HostParameterName(this.identifier.GetValue(), this.indicatorParameter.Builder?.Build() ?? this.indicatorParameter.Value , this.Comments);
				} catch(ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
            }
		}
	}
}
