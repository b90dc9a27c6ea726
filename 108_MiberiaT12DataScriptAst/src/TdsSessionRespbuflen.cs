/*
 * Defines the syntax-tree node for a BTEQ SESSION RESPBUFLEN statement: required Session and
 * RespBufLen keywords and a required BufferLength that is either a keyword or a literal, on top of
 * the optional Point operator and Set keyword passed to TdsStatWithSet. The fields are readonly;
 * Copy and the nested Builder produce changed nodes through TdsEmit.Instance. GetSlot, Replace and
 * the Serializer all handle the five children in one order: Point, Set, Session, RespBufLen,
 * BufferLength. The Builder can edit BufferLength either whole or through a lazily made
 * ChoiceBuilder, whose result is written back into the builder at build time.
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
	[GrammarElementAttribute("SESSION RESPBUFLEN", true, false)]
	public class TdsSessionRespbuflen : TdsStatWithSet, IBteqAst
	{
		public readonly TdsKeyword Session;
		public readonly TdsKeyword RespBufLen;
		/// <summary>
		/// Holds either a keyword or a literal; MemberValidation requires its Value to be non-null.
		/// </summary>
		public readonly Choice<TdsKeyword, TdsLiteral> BufferLength;

		/// <summary>
		/// Checks Session, then RespBufLen, then BufferLength.Value, and throws
		/// ArgumentNullException naming the first null one; otherwise returns true for use in the
		/// chaining ternaries below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword session, TdsKeyword respBufLen, Choice<TdsKeyword, TdsLiteral> bufferLength)
		{
			if (session == null) {
				throw new System.ArgumentNullException("Session", "TdsSessionRespbuflen must not contain null members.");
			}
			if (respBufLen == null) {
				throw new System.ArgumentNullException("RespBufLen", "TdsSessionRespbuflen must not contain null members.");
			}
			if (bufferLength.Value == null) {
				throw new System.ArgumentNullException("BufferLength", "TdsSessionRespbuflen must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The ternary runs MemberValidation before chaining and always passes point on unchanged,
		/// since the method returns true or throws. The trailing 0 selects the unchecked overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsSessionRespbuflen(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword session, TdsKeyword respBufLen, Choice<TdsKeyword, TdsLiteral> bufferLength) : this(MemberValidation(session, respBufLen, bufferLength) ? point : default, set, session, respBufLen, bufferLength, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsSessionRespbuflen(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword session, TdsKeyword respBufLen, Choice<TdsKeyword, TdsLiteral> bufferLength, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(session, respBufLen, bufferLength) ? point : default, set, session, respBufLen, bufferLength) { }

		/// <summary>
		/// Stores the members with no null checks; __filler is ignored. Serializer.CreateObject
		/// uses this overload, so deserialized nodes skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsSessionRespbuflen(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword session, TdsKeyword respBufLen, Choice<TdsKeyword, TdsLiteral> bufferLength, int __filler) : base(point, set, 0)
		{
			Session = session;
			RespBufLen = respBufLen;
			BufferLength = bufferLength;
		}

		[ExcludeFromCodeCoverage]
		protected TdsSessionRespbuflen(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword session, TdsKeyword respBufLen, Choice<TdsKeyword, TdsLiteral> bufferLength) : base(ref locationInfo, point, set)
		{
			Session = session;
			RespBufLen = respBufLen;
			BufferLength = bufferLength;
		}

		[ExcludeFromCodeCoverage]
		protected TdsSessionRespbuflen(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsSessionRespbuflen(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node at a location, used by NodeFactory; the three fields keep their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsSessionRespbuflen(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsSessionRespbuflen(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.SessionRespbuflen;

		/// <summary>
		/// Valid indexes are 0 to 4, matching SlotCount; BufferLength fills its slot through the
		/// Choice. Any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
			case 0: return Point.Fill(ref slot);
			case 1: return Set.Fill(ref slot);
			case 2: return slot.Fill((Atom)Session);
			case 3: return slot.Fill((Atom)RespBufLen);
			case 4: return BufferLength.Fill(ref slot);
			default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		static NodeFactory factory;

		/// <summary>
		/// Created on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<TdsSessionRespbuflen, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Passes default(Choice&lt;TdsKeyword, TdsLiteral&gt;) as bufferLength, so Copy keeps the
		/// current BufferLength when that value's Kind is 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point, set, default(Choice<TdsKeyword, TdsLiteral>), trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point, null, default(Choice<TdsKeyword, TdsLiteral>), trackerTokenSource);
		}

		/// <summary>
		/// For point and set, null keeps the current child, true makes a new Point operator or Set
		/// keyword, and false clears it. A bufferLength whose Kind is 0 keeps this.BufferLength,
		/// and any other Kind replaces it. Session and RespBufLen are always reused, and the result
		/// is registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsSessionRespbuflen Copy(bool? point = null, bool? set = null, Choice<TdsKeyword, TdsLiteral> bufferLength = default(Choice<TdsKeyword, TdsLiteral>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsSessionRespbuflen result = TdsEmit.Instance.CreateSessionRespbuflen((point.HasValue ? point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty : this.Point), (set.HasValue ? set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : (Option<TdsKeyword>)Option.Empty : this.Set), this.Session, this.RespBufLen, (bufferLength.Kind == 0 ? this.BufferLength : bufferLength));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Rebuilds the node from each child after ctx.Apply; BufferLength goes through the
		/// two-type Apply so either kind of child can be replaced.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateSessionRespbuflen(ctx.Apply(Point), ctx.Apply<TdsKeyword>(Set), ctx.Apply(Session), ctx.Apply(RespBufLen), ctx.Apply<TdsKeyword, TdsLiteral>(BufferLength));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsSessionRespbuflen, Builder>
		{
			protected override TdsSessionRespbuflen CreateErrorNode(ref LocationInfo location)
			{
				return new TdsSessionRespbuflen(ref location);
			}

			protected override TdsSessionRespbuflen CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsSessionRespbuflen(text);
			}

			public override Builder CreateBuilder(TdsSessionRespbuflen node)
			{
				return new Builder(node);
			}
		}

		public const string NodeName = "SessionRespbuflen";

		/// <summary>
		/// Exported as an ISerializerDelegate so a MEF container can find it; Key returns
		/// uniqueKey.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsSessionRespbuflen>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order must match the read order in CreateObject, or values would land in
			/// the wrong members.
			/// </summary>
			protected override void WriteChildren(TdsSessionRespbuflen node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.Session);
				ctx.Write(node.RespBufLen);
				node.BufferLength.Serialize(ctx);
			}

			protected override TdsSessionRespbuflen CreateObject(SerializerContext ctx)
			{
				return new TdsSessionRespbuflen(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), Choice<TdsKeyword, TdsLiteral>.Read(ctx), 0);
			}
		}

		const long uniqueKey = 639276723738760190L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsSessionRespbuflen>
		{
			/// <summary>
			/// Point and Set become true only when the origin has them, and stay null otherwise, so
			/// Copy keeps the origin's child. BufferLength is always copied from the origin.
			/// </summary>
			public Builder(TdsSessionRespbuflen origin = null)
			: base(origin)
			{
				if (origin != null) {
					if (origin.Point.HasValue) {
						point = origin.Point.HasValue;
					}
					if (origin.Set.HasValue) {
						set = origin.Set.HasValue;
					}
					bufferLength = origin.BufferLength;
				}
			}

			public override int TypeId => TdsConstants.SessionRespbuflen;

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

			Choice<TdsKeyword, TdsLiteral> bufferLength;
			/// <summary>
			/// Made on first use from the current bufferLength; while it exists, BuildImpl takes
			/// its result instead of bufferLength.
			/// </summary>
			ChoiceBuilder<TdsKeyword, TdsLiteral> bufferLengthBuilder;
			public ChoiceBuilder<TdsKeyword, TdsLiteral> BufferLengthBuilder {
				get {
					if (bufferLengthBuilder == null) {
						bufferLengthBuilder = CreateChoiceBuilder(bufferLength);
					}
					return bufferLengthBuilder;
				}
			}
			/// <summary>
			/// The setter rejects a null choice value only when there is no origin. It also drops
			/// any ChoiceBuilder, so a later BufferLengthBuilder starts from the new value.
			/// </summary>
			public Choice<TdsKeyword, TdsLiteral> BufferLength {
				get { return bufferLength; }
				set {
					if (Origin == null && value.Value == null) {
						throw new System.ArgumentNullException("value", "BufferLength value can't be null.");
					}
					bufferLength = value;
					SetModified();
					bufferLengthBuilder = null;
				}
			}

			/// <summary>
			/// If a ChoiceBuilder exists, its result is built and stored back into bufferLength
			/// before use. With an origin the value goes to Copy, which keeps the origin's
			/// BufferLength when Kind is 0. Without an origin, an ArgumentNullException from
			/// TdsEmit is rethrown as the exception GetMissingMemberException returns.
			/// </summary>
			protected override TdsSessionRespbuflen BuildImpl()
			{
				if (Origin != null) {
					return Origin.Copy(point, set, bufferLengthBuilder != null ? bufferLength = bufferLengthBuilder.Build() : bufferLength, CopyTrackerToken);
				}
				else {
					try {
						return TdsEmit.Instance.SessionRespbuflen(bufferLengthBuilder != null ? bufferLength = bufferLengthBuilder.Build() : bufferLength, point, set, Comments);
					} catch (System.ArgumentNullException ex) {
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
