// Added: the first commit uses this node class (OraEmit's factories, the delegate provider, the AMG
// matchers, the parser and callers take it) but does not hold it; written from its callers, in the form of
// the other node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// CURRENT MEMBER, the start of an analytic-view window boundary.
	/// </summary>
	public class OraCurrentMember : OraCompound
	{
		/// <summary>
		/// Slot 0, the CURRENT keyword. A constructor sets it once, and GetSlot, Copy, Replace and
		/// the serializer read it.
		/// </summary>
		public readonly SqlKeyword Current;
		/// <summary>
		/// Slot 1, the MEMBER keyword. The serializer writes it right after Current and reads it
		/// back in that order.
		/// </summary>
		public readonly SqlKeyword Member;

		public new const string NodeName = "CurrentMember";
		private static NodeFactory factory;
		/// <summary>
		/// This constant is returned as the serializer's Key.
		/// </summary>
		private const long uniqueKey = 639322159881606066L;

		/// <summary>
		/// MemberValidation either throws or returns true, so the ternary always passes current
		/// through unchanged. The trailing 0 selects the unchecked overload below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCurrentMember(SqlKeyword current, SqlKeyword member) : this(MemberValidation(current, member) ? current : default(SqlKeyword), member, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword current, SqlKeyword member)
		{
			// Current is tested first, so when both keywords are null the exception names Current.
			string missingMember =
				current == null ? "Current" :
				member == null ? "Member" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraCurrentMember must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// This overload does no null check. The serializer's CreateObject calls it, so a
		/// deserialized node keeps whatever the stream held.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCurrentMember(SqlKeyword current, SqlKeyword member, int __filler) : base(0)
		{
			Current = current;
			Member = member;
		}

		/// <summary>
		/// Runs the same null check as the first constructor and also records the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCurrentMember(SqlKeyword current, SqlKeyword member, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(current, member) ? current : default(SqlKeyword), member)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraCurrentMember(ref LocationInfo locationInfo, SqlKeyword current, SqlKeyword member) : base(ref locationInfo, false)
		{
			Current = current;
			Member = member;
		}

		[ExcludeFromCodeCoverage]
		protected OraCurrentMember(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraCurrentMember(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Builds an error node from a location alone; the base receives true for the error flag.
		/// NodeFactory.CreateErrorNode(ref location) reaches this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraCurrentMember(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraCurrentMember(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.CurrentMember;

		/// <summary>
		/// Index 0 yields Current and index 1 yields Member, matching the SlotCount of 2. Any other
		/// index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Current);
				case 1: return slot.Fill(Member);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// The factory is created on first access and the same instance is returned afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraCurrentMember, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public OraCurrentMember Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The copy is built through OraEmit from the same keyword instances, then passed to
			// TrackCopy with the tracker source, which defaults to null.
			OraCurrentMember copy = OraEmit.Instance.CreateCurrentMember(Current, Member);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply in slot order before OraEmit builds the
			// replacement node.
			return OraEmit.Instance.CreateCurrentMember(ctx.Apply(Current), ctx.Apply(Member));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraCurrentMember, Builder>
		{
			protected override OraCurrentMember CreateErrorNode(ref LocationInfo location)
			{
				return new OraCurrentMember(ref location);
			}

			protected override OraCurrentMember CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCurrentMember(text);
			}

			public override Builder CreateBuilder(OraCurrentMember node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCurrentMember>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraCurrentMember node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Current);
				ctx.Write<SqlKeyword>(node.Member);
			}

			protected override OraCurrentMember CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read yields Current and the
				// second yields Member, matching the order in WriteChildren.
				return new OraCurrentMember((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCurrentMember>
		{
			private SqlKeyword current;
			private SqlKeyword member;

			public Builder(OraCurrentMember origin = null) : base(origin)
			{
				if (origin != null)
				{
					current = origin.Current;
					member = origin.Member;
				}
			}

			public override int TypeId => OraConstants.CurrentMember;

			public SqlKeyword Current
			{
				get => current;
				set
				{
					// Every setter checks read-only state before writing the field and marks the
					// builder modified afterwards.
					CheckReadOnly();
					current = value;
					SetModified();
				}
			}

			public SqlKeyword Member
			{
				get => member;
				set
				{
					CheckReadOnly();
					member = value;
					SetModified();
				}
			}

			protected override OraCurrentMember BuildImpl()
			{
				// When the builder started from an origin, the result is a copy of that origin
				// made with this builder's tracker token.
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					// Without an origin, OraEmit builds the node from the two fields. An
					// ArgumentNullException raised during that call is rethrown as the exception
					// GetMissingMemberException returns.
					return OraEmit.Instance.CreateCurrentMember(current, member);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
