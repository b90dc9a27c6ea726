/*
 * Represents a RetLimitParameter node whose one child, N2, is a choice between a TdsOperator and a
 * TdsLiteral. The internal constructors reject a choice whose Value is null, then chain to
 * protected constructors that store it. The remaining constructors create error nodes and leave N2
 * at its default. N2 is the only slot and the only serialized child. The Builder accepts either a
 * finished choice or one assembled through a ChoiceBuilder, and BuildImpl makes the node through
 * Copy or TdsEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using 
  Zenletia.Common.AST;
using 
  Zenletia.Common.Serialization;
using 
  Zenletia.Common.Tools;
using 
  Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;



namespace  Miberia.T12Data.Script.Ast {
	using  T = TdsRetLimitParameter;
	using  I = IBteqAst;
	public class TdsRetLimitParameter : TdsCompound, I {
		public Zenletia.Common.AST.Choice<TdsOperator, TdsLiteral> N2;
		public const string NodeName = "RetLimitParameter";
		/// <summary>
		/// Throws ArgumentNullException named N2 when the choice holds no value. Otherwise it
		/// returns true, for use inside the constructor initializers.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Zenletia.Common.AST.Choice<TdsOperator, TdsLiteral> n2) {
			string _n = n2.Value is null ? "N2" : null;
			if (null != _n) {
				throw new ArgumentNullException(_n, "TdsRetLimitParameter must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The conditional always yields n2, since the check throws or returns true; it only makes
		/// validation run before the storing constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsRetLimitParameter(Zenletia.Common.AST.Choice<TdsOperator, TdsLiteral> n2) : this(MemberValidation(n2) ? n2 : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsRetLimitParameter(Zenletia.Common.AST.Choice<TdsOperator, TdsLiteral> n2, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(n2) ? n2 : default) { }

		/// <summary>
		/// The int parameter only selects this overload, which stores n2 without checking it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsRetLimitParameter(Zenletia.Common.AST.Choice<TdsOperator, TdsLiteral> n2, int __filler)
			 :
			base(0) {
			this.N2 = n2;
		}
		[ExcludeFromCodeCoverage]
		protected TdsRetLimitParameter(ref LocationInfo locationInfo, Zenletia.Common.AST.Choice<TdsOperator, TdsLiteral> n2) :
			base(ref locationInfo, false) {
			this.N2 = n2;
		}
		[ExcludeFromCodeCoverage]
		protected TdsRetLimitParameter(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError) {
		}
		[ExcludeFromCodeCoverage]
		protected internal TdsRetLimitParameter(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) :
			base(text) {
		}
		[ExcludeFromCodeCoverage]
		protected internal TdsRetLimitParameter(ref LocationInfo locationInfo) :
			base(ref locationInfo, true) {
		}
		[ExcludeFromCodeCoverage]
		protected TdsRetLimitParameter(Zenletia.Common.AST.PlainAtom node) :
			base(node) {
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return TdsConstants.RetLimitParameter; }
		}
		/// <summary>
		/// Index 0 is the only slot and fills from N2. Any other index throws ArgumentException,
		/// matching a SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0:return this.N2.Fill(ref slot);
				default:throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 1; }
		}
		[ExcludeFromCodeCoverage]
		new class NodeFactory : Factory<TdsRetLimitParameter, TdsRetLimitParameter.Builder> {
			protected override TdsRetLimitParameter CreateErrorNode(ref LocationInfo location)
			{
				return new TdsRetLimitParameter(ref location);
			}
			protected override TdsRetLimitParameter CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new TdsRetLimitParameter(text);
			}
			public override TdsRetLimitParameter.Builder CreateBuilder(TdsRetLimitParameter node)
			{
				return new TdsRetLimitParameter.Builder(node);
			}
		}
		static NodeFactory factory;
		const long uniqueKey = 639276723738732005L;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsRetLimitParameter, Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}
		[ExcludeFromCodeCoverage]
		[ExportAttribute(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<TdsRetLimitParameter> {
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsRetLimitParameter node, SerializerContext ctx)
			{
				node.N2.Serialize(ctx);
			}

			/// <summary>
			/// Reads the one choice written by WriteChildren and uses the filler constructor, which
			/// does not check it for null.
			/// </summary>
			protected override TdsRetLimitParameter CreateObject(SerializerContext ctx)
			{
				return new TdsRetLimitParameter(Choice<TdsOperator, TdsLiteral>.Read(ctx), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsRetLimitParameter> {
			/// <summary>
			/// n2 holds a complete choice. When n2Builder exists, its result takes precedence at
			/// build time and is written back into n2.
			/// </summary>
			Choice<TdsOperator, TdsLiteral> n2;
			ChoiceBuilder<TdsOperator, TdsLiteral> n2Builder;
			public Builder(TdsRetLimitParameter origin = null) 
				: base(origin)
			{
				if (null != origin) {
					this.n2 = origin.N2;
				}
			}
			public override int TypeId
			{
				get { return TdsConstants.RetLimitParameter; }
			}
			/// <summary>
			/// Created on first use from the current n2, so edits made through it start from that
			/// value.
			/// </summary>
			public ChoiceBuilder<TdsOperator, TdsLiteral> N2Builder
			{
				get { return n2Builder ?? (n2Builder = CreateChoiceBuilder(n2)); }
			}
			public Choice<TdsOperator, TdsLiteral> N2 {
				get { return n2; }
				// An empty choice is refused only when there is no origin. Setting N2 also
				// discards any ChoiceBuilder, so the value set here is what gets built.
				set {
					if (null == Origin && value.Value == null)
					{
						throw new ArgumentNullException(nameof(value), "N2 value can't be null.");
					}
					n2 = value;
					SetModified();
					n2Builder = null;
				}
			}

			protected override TdsRetLimitParameter BuildImpl()
			{
				if (null != Origin) {
					var _o = Origin;
					// Builds the pending ChoiceBuilder if there is one and stores its result in
					// n2, so a later read of N2 sees the built value.
					var __N2 = n2Builder is null ? n2 : n2 = n2Builder.Build();
					return _o.Copy(__N2, CopyTrackerToken);
				}
				// Without an origin, TdsEmit makes the node, and an ArgumentNullException from it
				// becomes the builder's missing-member exception.
				try {
					var __N2 = n2Builder is null ? n2 : n2 = n2Builder.Build();
					return TdsEmit.Instance.RetLimitParameter(__N2);
				}
				catch (ArgumentNullException argExp) {
					throw GetMissingMemberException(argExp);
				}
			}
		}
		/// <summary>
		/// When n2.Kind is 0, the current N2 is kept; any other choice replaces it. Callers that
		/// omit n2 pass default(Choice).
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsRetLimitParameter Copy(Zenletia.Common.AST.Choice<TdsOperator, TdsLiteral> n2 = default(Zenletia.Common.AST.Choice<TdsOperator, TdsLiteral>), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)) {
			var node = TdsEmit.Instance.CreateRetLimitParameter(n2.Kind == 0 ? N2 : n2);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		#region Replace
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// N2 goes through ctx.Apply for both alternatives before TdsEmit builds the
			// replacement.
			return TdsEmit.Instance.CreateRetLimitParameter(ctx.Apply<TdsOperator, TdsLiteral>(N2));
		}
		#endregion
	}
}
