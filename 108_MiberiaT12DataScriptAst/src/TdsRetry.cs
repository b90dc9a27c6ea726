/*
 * Represents a RETRY statement as a syntax-tree node with four parts: an optional point operator,
 * an optional set keyword, the Retry keyword and an optional on-or-off keyword. The internal
 * constructors reject a null Retry keyword, then chain to protected constructors that store it and
 * hand the options to the base. The remaining constructors create error nodes. GetSlot and the
 * Serializer use the same four-child order. Builder collects three nullable flags, and BuildImpl
 * turns them into a node through Copy or TdsEmit. The CopyStats overrides route base-class copy
 * calls to that same Copy.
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
	using  T = TdsRetry;
	[GrammarElement("RETRY")]
	[Category("BTEQ")]
	public class TdsRetry : TdsStatWithOnOrOFF, ITdsScriptTopLevelStatement, ITdsScriptStatement, IScriptTopLevelElement, IScriptStat {
		[After("Set")]
		public readonly TdsKeyword Retry;
		public const string NodeName = "Retry";
		/// <summary>
		/// Throws ArgumentNullException named Retry when the keyword is null. Otherwise it returns
		/// true, so it can run inside a constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword retry) {
			string _n = retry == null ? "Retry" : null;
			if (null != _n) {
				throw new ArgumentNullException(_n, "TdsRetry must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The conditional always yields point, because the check throws or returns true; it only
		/// forces validation before the storing constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsRetry(Zenletia.Common.AST.Option<TdsOperator> point, Zenletia.Common.AST.Option<TdsKeyword> set, TdsKeyword retry, Zenletia.Common.AST.Option<TdsKeyword> onOrOff) : this(MemberValidation(retry) ? point : default, set, retry, onOrOff, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsRetry(Zenletia.Common.AST.Option<TdsOperator> point, Zenletia.Common.AST.Option<TdsKeyword> set, TdsKeyword retry, Zenletia.Common.AST.Option<TdsKeyword> onOrOff, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(retry) ? point : default, set, retry, onOrOff) { }

		/// <summary>
		/// The int parameter only picks this overload, which stores retry without any null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsRetry(Zenletia.Common.AST.Option<TdsOperator> point, Zenletia.Common.AST.Option<TdsKeyword> set, TdsKeyword retry, Zenletia.Common.AST.Option<TdsKeyword> onOrOff, int __filler)
			 :
			base(point, set, onOrOff, 0) {
			this.Retry = retry;
		}
		[ExcludeFromCodeCoverage]
		protected TdsRetry(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<TdsOperator> point, Zenletia.Common.AST.Option<TdsKeyword> set, TdsKeyword retry, Zenletia.Common.AST.Option<TdsKeyword> onOrOff) :
			base(ref locationInfo, point, set, onOrOff) {
			this.Retry = retry;
		}
		/// <summary>
		/// These four constructors leave Retry null. The location-only one passes true as isError,
		/// and NodeFactory uses it and the text overload for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsRetry(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError) {
		}
		[ExcludeFromCodeCoverage]
		protected internal TdsRetry(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) :
			base(text) {
		}
		[ExcludeFromCodeCoverage]
		protected internal TdsRetry(ref LocationInfo locationInfo) :
			base(ref locationInfo, true) {
		}
		[ExcludeFromCodeCoverage]
		protected TdsRetry(Zenletia.Common.AST.PlainAtom node) :
			base(node) {
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return TdsConstants.Retry; }
		}
		/// <summary>
		/// Slots 0 to 3 are Point, Set, Retry and OnOrOff. Any other index throws
		/// ArgumentException, matching a SlotCount of 4.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0:return this.Point.Fill(ref slot);
				case 1:return this.Set.Fill(ref slot);
				case 2:return slot.Fill(this.Retry);
				case 3:return this.OnOrOff.Fill(ref slot);
				default:throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 4; }
		}
		[ExcludeFromCodeCoverage]
		new class NodeFactory : Factory<TdsRetry, TdsRetry.Builder> {
			protected override TdsRetry CreateErrorNode(ref LocationInfo location)
			{
				return new TdsRetry(ref location);
			}
			protected override TdsRetry CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new TdsRetry(text);
			}
			public override TdsRetry.Builder CreateBuilder(TdsRetry node)
			{
				return new TdsRetry.Builder(node);
			}
		}
		static NodeFactory factory;
		const long uniqueKey = 639276723738742372L;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsRetry, Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}
		[ExcludeFromCodeCoverage]
		[ExportAttribute(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<TdsRetry> {
			public override long Key => uniqueKey;

			/// <summary>
			/// CreateObject reads these back in the same order, so the two methods must change
			/// together.
			/// </summary>
			protected override void WriteChildren(TdsRetry node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.Retry);
				node.OnOrOff.Serialize(ctx);
			}

			/// <summary>
			/// Uses the filler constructor, so the restored Retry keyword is not checked for null.
			/// </summary>
			protected override TdsRetry CreateObject(SerializerContext ctx)
			{
				return new TdsRetry(Zenletia.Common.AST.Option<TdsOperator>.Read(ctx), Zenletia.Common.AST.Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Zenletia.Common.AST.Option<TdsKeyword>.Read(ctx), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsRetry> {
			bool? point;
			bool? set;
			bool? onOrOff;
			public Builder(TdsRetry origin = null) 
				: base(origin)
			{
				// Each flag becomes true only when the origin has that option and is left null
				// otherwise, so Copy keeps the origin's options unless a flag is changed.
				if (null != origin) {
					if (origin.Point.HasValue) {
						this.point=origin.Point.HasValue;
					}
					if (origin.Set.HasValue) {
						this.set=origin.Set.HasValue;
					}
					if (origin.OnOrOff.HasValue) {
						this.onOrOff=origin.OnOrOff.HasValue;
					}
				}
			}
			public override int TypeId
			{
				get { return TdsConstants.Retry; }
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
			public bool? OnOrOff {
				get { return onOrOff; }
				set {
					onOrOff = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, Copy keeps every option whose flag is still null. Without one,
			/// TdsEmit builds the node from the flags and comments, and an ArgumentNullException
			/// from it becomes the builder's missing-member exception.
			/// </summary>
			protected override TdsRetry BuildImpl()
			{
				if (null != Origin) {
					return Origin.Copy(point, set, onOrOff, CopyTrackerToken);
				}
				try {
					return TdsEmit.Instance.Retry(point, set, onOrOff, Comments);
				}
				catch (ArgumentNullException argExp) {
					throw GetMissingMemberException(argExp);
				}
			}
		}
		#region CopyStats
		/// <summary>
		/// Each hook forwards to Copy and passes default for the members its base class doesn't
		/// know about, so those members stay as they are.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource) {
				return Copy(point, set, onOrOff, trackerTokenSource);
		}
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
		/// For each bool? argument, null keeps the current option, true puts in the Point operator,
		/// Set keyword or OnOrOff keyword, and false empties it. For example, Copy(set: true,
		/// onOrOff: false) keeps Point and Retry, adds Set and drops OnOrOff.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsRetry Copy(bool? point = default(bool?), bool? set = default(bool?), bool? onOrOff = default(bool?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)) {
			var node = TdsEmit.Instance.CreateRetry(point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty) : Point, set.HasValue ? (set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : (Option<TdsKeyword>)Option.Empty) : Set, Retry, onOrOff.HasValue ? (onOrOff.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.OnOrOff : (Option<TdsKeyword>)Option.Empty) : OnOrOff);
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
			return TdsEmit.Instance.CreateRetry(ctx.Apply<TdsOperator>(Point), ctx.Apply<TdsKeyword>(Set), ctx.Apply<TdsKeyword>(Retry), ctx.Apply<TdsKeyword>(OnOrOff));
		}
		#endregion
	}
}
