/*
 * Represents an RTITLE statement as a syntax-tree node with four parts: an optional point
 * operator, an optional set keyword, the RTitle keyword and a literal holding its parameters. The
 * internal constructors reject a null keyword or literal, then chain to protected constructors
 * that store the readonly fields. The other constructors build error nodes from a location or raw
 * text. GetSlot and the Serializer walk the four children in the same order. A node is never
 * edited in place: Builder and Copy pass the values to TdsEmit for a new node and record it
 * through TrackCopy.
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
	using  T = TdsRTitle;
	using  I = IBteqAst;
	[GrammarElement("RTITLE")]
	[Category("BTEQ")]
	public class TdsRTitle : TdsStatWithSet, ITdsScriptTopLevelStatement, ITdsScriptStatement, IScriptTopLevelElement, IScriptStat, I {
		public readonly TdsKeyword RTitle;
		public readonly TdsLiteral RTitleParameters;
		public const string NodeName = "RTitle";
		/// <summary>
		/// Throws ArgumentNullException naming the first null member, checking RTitle before
		/// RTitleParameters. Otherwise it returns true, so it can be called inside a constructor
		/// initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword rTitle, TdsLiteral rTitleParameters) {
			string _n = rTitle == null ? "RTitle" : rTitleParameters == null ? "RTitleParameters" : null;
			if (null != _n) {
				throw new ArgumentNullException(_n, "TdsRTitle must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The conditional always yields point, because MemberValidation either throws or returns
		/// true; its only effect is that the null check runs before the storing constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsRTitle(Zenletia.Common.AST.Option<TdsOperator> point, Zenletia.Common.AST.Option<TdsKeyword> set, TdsKeyword rTitle, TdsLiteral rTitleParameters) : this(MemberValidation(rTitle, rTitleParameters) ? point : default, set, rTitle, rTitleParameters, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsRTitle(Zenletia.Common.AST.Option<TdsOperator> point, Zenletia.Common.AST.Option<TdsKeyword> set, TdsKeyword rTitle, TdsLiteral rTitleParameters, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(rTitle, rTitleParameters) ? point : default, set, rTitle, rTitleParameters) { }

		/// <summary>
		/// The unused int parameter only sets this overload apart. It stores the members without
		/// any null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsRTitle(Zenletia.Common.AST.Option<TdsOperator> point, Zenletia.Common.AST.Option<TdsKeyword> set, TdsKeyword rTitle, TdsLiteral rTitleParameters, int __filler)
			 :
			base(point, set, 0) {
			this.RTitle = rTitle;
			this.RTitleParameters = rTitleParameters;
		}
		[ExcludeFromCodeCoverage]
		protected TdsRTitle(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<TdsOperator> point, Zenletia.Common.AST.Option<TdsKeyword> set, TdsKeyword rTitle, TdsLiteral rTitleParameters) :
			base(ref locationInfo, point, set) {
			this.RTitle = rTitle;
			this.RTitleParameters = rTitleParameters;
		}
		/// <summary>
		/// The next four constructors store no members, so RTitle and RTitleParameters stay null.
		/// The location-only one passes true as isError, and NodeFactory uses it and the text
		/// overload for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsRTitle(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError) {
		}
		[ExcludeFromCodeCoverage]
		protected internal TdsRTitle(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) :
			base(text) {
		}
		[ExcludeFromCodeCoverage]
		protected internal TdsRTitle(ref LocationInfo locationInfo) :
			base(ref locationInfo, true) {
		}
		[ExcludeFromCodeCoverage]
		protected TdsRTitle(Zenletia.Common.AST.PlainAtom node) :
			base(node) {
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return TdsConstants.RTitle; }
		}
		/// <summary>
		/// Slot 0 is Point, 1 is Set, 2 is RTitle and 3 is RTitleParameters. Any index outside 0 to
		/// 3, matching SlotCount, throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0:return this.Point.Fill(ref slot);
				case 1:return this.Set.Fill(ref slot);
				case 2:return slot.Fill(this.RTitle);
				case 3:return slot.Fill(this.RTitleParameters);
				default:throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 4; }
		}
		[ExcludeFromCodeCoverage]
		new class NodeFactory : Factory<TdsRTitle, TdsRTitle.Builder> {
			protected override TdsRTitle CreateErrorNode(ref LocationInfo location)
			{
				return new TdsRTitle(ref location);
			}
			protected override TdsRTitle CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new TdsRTitle(text);
			}
			public override TdsRTitle.Builder CreateBuilder(TdsRTitle node)
			{
				return new TdsRTitle.Builder(node);
			}
		}
		static NodeFactory factory;
		const long uniqueKey = 639276723738751986L;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsRTitle, Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}
		[ExcludeFromCodeCoverage]
		[ExportAttribute(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<TdsRTitle> {
			public override long Key => uniqueKey;

			/// <summary>
			/// CreateObject must read the children back in exactly this slot order, so the two
			/// methods have to change together.
			/// </summary>
			protected override void WriteChildren(TdsRTitle node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.RTitle);
				ctx.Write(node.RTitleParameters);
			}

			/// <summary>
			/// Uses the filler constructor, so no null check runs on the restored keyword and
			/// literal.
			/// </summary>
			protected override TdsRTitle CreateObject(SerializerContext ctx)
			{
				return new TdsRTitle(Zenletia.Common.AST.Option<TdsOperator>.Read(ctx), Zenletia.Common.AST.Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsLiteral)ctx.Read(), 0);
			}
		}
		/// <summary>
		/// Holds only the point and set flags and the parameters literal. The RTitle keyword can't
		/// be set here and comes from the origin or from TdsEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsRTitle> {
			bool? point;
			bool? set;
			TdsLiteral rTitleParameters;
			/// <summary>
			/// A flag becomes true only when the origin has that option and stays null otherwise,
			/// so an untouched builder keeps the origin's options when it calls Copy.
			/// </summary>
			public Builder(TdsRTitle origin = null) 
				: base(origin)
			{
				if (null != origin) {
					if (origin.Point.HasValue) {
						this.point=origin.Point.HasValue;
					}
					if (origin.Set.HasValue) {
						this.set=origin.Set.HasValue;
					}
					this.rTitleParameters=origin.RTitleParameters;
				}
			}
			public override int TypeId
			{
				get { return TdsConstants.RTitle; }
			}
			public bool? Point {
				get { return point; }
				set {
					point = value;
					SetModified();
				}
			}
			public bool? Set {
				get { return set; }
				set {
					set = value;
					SetModified();
				}
			}
			public TdsLiteral RTitleParameters {
				get { return rTitleParameters; }
				set {
					// Null is refused only when there is no origin; with an origin, null makes
					// Copy keep the origin's literal.
					if (null == Origin && value == null)
					{
						throw new ArgumentNullException(nameof(value), "RTitleParameters value can't be null.");
					}
					rTitleParameters = value;
					SetModified();
				}
			}

			/// <summary>
			/// Without an origin, TdsEmit builds a fresh node with the collected comments, and any
			/// ArgumentNullException it raises becomes the builder's missing-member exception.
			/// </summary>
			protected override TdsRTitle BuildImpl()
			{
				if (null != Origin) {
					return Origin.Copy(point, set, rTitleParameters, CopyTrackerToken);
				}
				try {
					return TdsEmit.Instance.RTitle(rTitleParameters, point, set, Comments);
				}
				catch (ArgumentNullException argExp) {
					throw GetMissingMemberException(argExp);
				}
			}
		}
		#region CopyStats
		/// <summary>
		/// These base-class copy hooks pass default for the members they don't know about, and Copy
		/// treats that as keeping the current value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource) {
				return Copy(point, set, default, trackerTokenSource);
		}
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource) {
				return Copy(point, default, default, trackerTokenSource);
		}
		#endregion
		/// <summary>
		/// Each bool? argument works the same way: null keeps the current option, true puts in the
		/// Point operator or Set keyword, and false leaves the option empty. For example,
		/// Copy(point: false) gives this node without its point operator. A null rTitleParameters
		/// keeps the existing literal, and RTitle is always carried over.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsRTitle Copy(bool? point = default(bool?), bool? set = default(bool?), TdsLiteral rTitleParameters = default(TdsLiteral), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)) {
			var node = TdsEmit.Instance.CreateRTitle(point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty) : Point, set.HasValue ? (set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : (Option<TdsKeyword>)Option.Empty) : Set, RTitle, rTitleParameters is null ? RTitleParameters : rTitleParameters);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		#region Replace
		/// <summary>
		/// Each of the four children goes through ctx.Apply, in slot order, before TdsEmit builds
		/// the replacement.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return TdsEmit.Instance.CreateRTitle(ctx.Apply<TdsOperator>(Point), ctx.Apply<TdsKeyword>(Set), ctx.Apply<TdsKeyword>(RTitle), ctx.Apply<TdsLiteral>(RTitleParameters));
		}
		#endregion
	}
}
