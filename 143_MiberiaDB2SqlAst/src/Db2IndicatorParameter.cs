/*
 * Defines the DB2 indicator-parameter node: an optional INDICATOR keyword followed by a required
 * SqlHostParameterName, as attached to a Db2HostParameterName. Construction validates only the
 * host parameter name, since an empty keyword Option is legal. GetSlot, the Serializer, Copy and
 * Replace all handle the children in the order Indicator, HostParameterName. The Builder stores
 * the keyword as a tri-state bool? rather than as a node, and Copy maps that flag back to a
 * keyword Option.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2IndicatorParameter: Db2Compound
	{	
		#region Children

		/// <summary>
		/// Empty when the INDICATOR keyword is absent.
		/// </summary>
		public readonly Option<SqlKeyword> Indicator;
		/// <summary>
		/// Never null on nodes made through the validating constructors.
		/// </summary>
		public readonly SqlHostParameterName HostParameterName;

		#endregion
		#region Node type

		public const string NodeName = "IndicatorParameter";

		#endregion

		private static NodeFactory factory;
		private const long uniqueKey = 639276723740546908L;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlHostParameterName hostParameterName)
		{
			string argName = hostParameterName==null ? "HostParameterName" : null;
			if (argName != null)
			{
				throw new ArgumentNullException(
					argName,
					"Db2IndicatorParameter must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The indicator is passed through unchanged once MemberValidation returns true. The
		/// default branch is never taken because validation throws instead of returning false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2IndicatorParameter(Option<SqlKeyword> indicator, SqlHostParameterName hostParameterName) : this(MemberValidation(hostParameterName) ? indicator : default, hostParameterName, 0) { }

		[ExcludeFromCodeCoverage]
		internal Db2IndicatorParameter(Option<SqlKeyword> indicator, SqlHostParameterName hostParameterName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(hostParameterName) ? indicator : default, hostParameterName) { }

		/// <summary>
		/// Skips validation, and the Serializer uses this overload with the values it reads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2IndicatorParameter(Option<SqlKeyword> indicator, SqlHostParameterName hostParameterName, int __filler) 
        : base( 0 ) {


			Indicator = indicator;
			HostParameterName = hostParameterName;
		}

		[ExcludeFromCodeCoverage]
		protected Db2IndicatorParameter(ref LocationInfo locationInfo, Option<SqlKeyword> indicator, SqlHostParameterName hostParameterName) : base(ref locationInfo, false) {


			Indicator = indicator;
			HostParameterName = hostParameterName;
		}

		[ExcludeFromCodeCoverage]
		protected Db2IndicatorParameter(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal Db2IndicatorParameter(Sequence<PlainAtom> text)
		: base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal Db2IndicatorParameter(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected Db2IndicatorParameter(PlainAtom node) 
		: base(node) {
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.IndicatorParameter; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0:
					return Indicator.Fill(ref slot) ;
				case 1:
					return slot.Fill(HostParameterName);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2IndicatorParameter, Builder> Factory
		{
			get{ return Db2IndicatorParameter.factory ?? (Db2IndicatorParameter.factory = new NodeFactory());}
		}

		[ExcludeFromCodeCoverage]
		public Db2IndicatorParameter Copy(
					  bool? indicator = null,
			   SqlHostParameterName hostParameterName = null,
			   ICopyTrackerTokenSource trackerTokenSource = null)  
		{
			var copy = Db2Emit.Instance.CreateIndicatorParameter(
					indicator != null ? indicator.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Indicator : Option.Empty : this.Indicator,
				     hostParameterName ?? this.HostParameterName);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return Db2Emit.Instance.CreateIndicatorParameter(
					ctx.Apply(this.Indicator),
					ctx.Apply(this.HostParameterName));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2IndicatorParameter, Builder>
		{
			protected override Db2IndicatorParameter CreateErrorNode(ref LocationInfo location) {
				return new Db2IndicatorParameter(ref location);
			}
			protected override Db2IndicatorParameter CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2IndicatorParameter(text);
			}

			public override Builder CreateBuilder(Db2IndicatorParameter node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<Db2IndicatorParameter>
		{
			public override long Key 
			{
				get { return Db2IndicatorParameter.uniqueKey; }
			}

			/// <summary>
			/// Writes the keyword Option before the host parameter name, which is the order
			/// CreateObject reads them in.
			/// </summary>
			protected override void WriteChildren(Db2IndicatorParameter node, SerializerContext ctx) {


				node.Indicator.Serialize(ctx);
				ctx.Write(node.HostParameterName);
			}

			protected override Db2IndicatorParameter CreateObject(SerializerContext ctx) {
				return new Db2IndicatorParameter(Option<SqlKeyword>.Read(ctx),(SqlHostParameterName)ctx.Read(),0);
			}

		}

		[ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<Db2IndicatorParameter>
		{
			#region Members

			/// <summary>
			/// Null means the flag was never set, true means the keyword is present and false means
			/// it is absent.
			/// </summary>
			private bool? indicator;
			private Member<SqlHostParameterName> hostParameterName;

			#endregion

			/// <summary>
			/// The indicator is set to true only when the origin has the keyword. Otherwise it
			/// stays null, so an unchanged builder makes Copy keep the origin's empty keyword.
			/// </summary>
			public Builder(Db2IndicatorParameter origin = null): base(origin)
			{
				if(origin != null)
				{
					if (origin.Indicator.HasValue)
						this.indicator = origin.Indicator.HasValue;
					this.hostParameterName.Value = origin.HostParameterName;
				}
			}

			public override int TypeId => Db2Constants.IndicatorParameter;
			public bool? Indicator
			{
				get{ return this.indicator;}
				set
				{
					this.indicator = value;
					// This field is a plain bool? rather than a Member, so the change is reported
					// to the builder through SetModified directly.
					SetModified();
				}
			}
			public SqlHostParameterName HostParameterName
			{
				get{ return this.hostParameterName.Value;}
				set
				{
					// Rejects null because the node requires a host parameter name.
					this.hostParameterName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "HostParameterName value can't be null."), this);
				}
			}
			
			public TBuilder GetHostParameterNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlHostParameterName where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.hostParameterName);
			}
			
			public void SetHostParameterNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlHostParameterName
			{
				this.hostParameterName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlHostParameterName> GetHostParameterNameSlot()
			{
				return CreateMemberProxy(this, b => ref b.hostParameterName);
			}

			/// <summary>
			/// With an origin, the tri-state flag goes straight to Copy. Without one, the flag is
			/// handed to Db2Emit.IndicatorParameter, and a missing host parameter name surfaces as
			/// the builder's missing-member exception.
			/// </summary>
			protected override Db2IndicatorParameter BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(
						indicator: this.indicator,
						hostParameterName: this.hostParameterName.GetValue(),
						trackerTokenSource: this.CopyTrackerToken);

				try
				{
					return Db2Emit.Instance.IndicatorParameter(this.hostParameterName.GetValue(), this.indicator, this.Comments);
				} catch(ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
            }
		}
	}
}
