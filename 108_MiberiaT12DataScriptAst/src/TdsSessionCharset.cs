/*
 * Defines the syntax-tree node for a BTEQ SESSION CHARSET statement: required Session and Charset
 * keywords and an optional literal Value, on top of the optional Point operator and Set keyword
 * passed to TdsStatWithSet. The fields are readonly, so changes go through Copy or the nested
 * Builder, and both create the new node through TdsEmit.Instance. GetSlot, Replace and the
 * Serializer each handle the five children in one order: Point, Set, Session, Charset, Value.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;

namespace Miberia.T12Data.Script.Ast
{
	[CategoryAttribute("BTEQ", true, false)]
	[GrammarElementAttribute("SESSION CHARSET", true, false)]
	public class TdsSessionCharset : TdsStatWithSet, IBteqAst
	{
		/// <summary>
		/// Required; the internal constructors reject null here through MemberValidation.
		/// </summary>
		public readonly TdsKeyword Session;
		public readonly TdsKeyword Charset;
		/// <summary>
		/// Optional literal; MemberValidation does not check it.
		/// </summary>
		public readonly Option<TdsLiteral> Value;

		/// <summary>
		/// Checks Session before Charset and throws ArgumentNullException naming the first null
		/// member; otherwise returns true, so it can sit inside a constructor-chaining expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword session, TdsKeyword charset)
		{
			if (session == null) {
				throw new System.ArgumentNullException("Session", "TdsSessionCharset must not contain null members.");
			}
			if (charset == null) {
				throw new System.ArgumentNullException("Charset", "TdsSessionCharset must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The ternary runs MemberValidation before chaining; it returns true or throws, so point
		/// is passed on unchanged. The trailing 0 selects the unchecked overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsSessionCharset(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword session, TdsKeyword charset, Option<TdsLiteral> value) : this(MemberValidation(session, charset) ? point : default, set, session, charset, value, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsSessionCharset(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword session, TdsKeyword charset, Option<TdsLiteral> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(session, charset) ? point : default, set, session, charset, value) { }

		/// <summary>
		/// Stores the members with no null checks; __filler only tells this overload apart and is
		/// ignored. Serializer.CreateObject calls it directly, so deserialized nodes skip
		/// MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsSessionCharset(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword session, TdsKeyword charset, Option<TdsLiteral> value, int __filler) : base(point, set, 0)
		{
			Session = session;
			Charset = charset;
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected TdsSessionCharset(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword session, TdsKeyword charset, Option<TdsLiteral> value) : base(ref locationInfo, point, set)
		{
			Session = session;
			Charset = charset;
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected TdsSessionCharset(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsSessionCharset(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node at a location, used by NodeFactory; Session, Charset and Value are left
		/// unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsSessionCharset(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsSessionCharset(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.SessionCharset;

		/// <summary>
		/// Valid indexes are 0 to 4, matching SlotCount; optional children fill the slot through
		/// their Option, and the required keywords are cast to Atom. Any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
			case 0: return Point.Fill(ref slot);
			case 1: return Set.Fill(ref slot);
			case 2: return slot.Fill((Atom)Session);
			case 3: return slot.Fill((Atom)Charset);
			case 4: return Value.Fill(ref slot);
			default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		static NodeFactory factory;

		/// <summary>
		/// The factory is created on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<TdsSessionCharset, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// default(Option&lt;TdsLiteral&gt;?) is null, which Copy reads as keeping the current
		/// Value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point, set, default(Option<TdsLiteral>?), trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point, null, default(Option<TdsLiteral>?), trackerTokenSource);
		}

		/// <summary>
		/// For point and set, null keeps the current child, true makes a new Point operator or Set
		/// keyword, and false clears it; for example Copy(set: false) gives the same statement
		/// without SET. Session and Charset are always reused, and value replaces Value only when
		/// it is non-null. The result is passed to TrackCopy with the tracker source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsSessionCharset Copy(bool? point = null, bool? set = null, Option<TdsLiteral>? value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsSessionCharset result = TdsEmit.Instance.CreateSessionCharset((point.HasValue ? point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty : this.Point), (set.HasValue ? set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : (Option<TdsKeyword>)Option.Empty : this.Set), this.Session, this.Charset, (value.HasValue ? value.Value : this.Value));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Rebuilds the node from each child after ctx.Apply, in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateSessionCharset(ctx.Apply(Point), ctx.Apply<TdsKeyword>(Set), ctx.Apply(Session), ctx.Apply(Charset), ctx.Apply(Value));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsSessionCharset, Builder>
		{
			protected override TdsSessionCharset CreateErrorNode(ref LocationInfo location)
			{
				return new TdsSessionCharset(ref location);
			}

			protected override TdsSessionCharset CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsSessionCharset(text);
			}

			public override Builder CreateBuilder(TdsSessionCharset node)
			{
				return new Builder(node);
			}
		}

		public const string NodeName = "SessionCharset";

		/// <summary>
		/// Exported as an ISerializerDelegate so a MEF container can find it; Key returns
		/// uniqueKey.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsSessionCharset>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order must match the read order in CreateObject, or values would land in
			/// the wrong members.
			/// </summary>
			protected override void WriteChildren(TdsSessionCharset node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.Session);
				ctx.Write(node.Charset);
				node.Value.Serialize(ctx);
			}

			protected override TdsSessionCharset CreateObject(SerializerContext ctx)
			{
				return new TdsSessionCharset(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), Option<TdsLiteral>.Read(ctx), 0);
			}
		}

		const long uniqueKey = 639276723738758073L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsSessionCharset>
		{
			/// <summary>
			/// Point and Set become true only when the origin has them; otherwise they stay null,
			/// which Copy treats as keeping the origin's child. Value is preloaded from the origin
			/// when present.
			/// </summary>
			public Builder(TdsSessionCharset origin = null)
			: base(origin)
			{
				if (origin != null) {
					if (origin.Point.HasValue) {
						point = origin.Point.HasValue;
					}
					if (origin.Set.HasValue) {
						set = origin.Set.HasValue;
					}
					if (origin.Value.HasValue) {
						value = origin.Value.Value;
					}
				}
			}

			public override int TypeId => TdsConstants.SessionCharset;

			bool? point;
			public bool? Point {
				get { return point; }
				set {
					point = value;
					SetModified();
				}
			}

			bool? set;
			public bool? Set {
				get { return set; }
				set {
					set = value;
					SetModified();
				}
			}

			TdsLiteral value;
			public TdsLiteral Value {
				get { return this.value; }
				set {
					this.value = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, value is cast to Option and then to a non-null nullable, so Copy
			/// always takes the builder's Value rather than the origin's. Without an origin, an
			/// ArgumentNullException from TdsEmit is rethrown as the exception
			/// GetMissingMemberException returns.
			/// </summary>
			protected override TdsSessionCharset BuildImpl()
			{
				if (Origin != null) {
					return Origin.Copy(point, set, (Option<TdsLiteral>)value, CopyTrackerToken);
				}
				else {
					try {
						return TdsEmit.Instance.SessionCharset(point, set, value, Comments);
					} catch (System.ArgumentNullException ex) {
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
