/*
 * Defines a syntax node, derived from SqlNullClauseRoutine, that holds a single Strict keyword.
 * Internal constructors reject a null keyword before chaining, while protected ones skip the check
 * and serve the serializer and the validated paths. The keyword is the only child slot, and the
 * serializer writes and reads just that one. Copy, Replace and the Builder produce new nodes
 * through SqlEmit rather than altering the readonly field.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
	public class SqlNullStrictClause : SqlNullClauseRoutine
	{
		public readonly SqlKeyword Strict;

		public const string NodeName = "NullStrictClause";
		static NodeFactory factory;
		const long uniqueKey = 639276723486318657L;

		/// <summary>
		/// Validation runs in the chaining argument, so a null keyword throws with the member name
		/// "Strict" before the base constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlNullStrictClause(SqlKeyword strict)
			: this(MemberValidation(strict) ? strict : default, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword strict)
		{
			var failedMember =
				strict == default(SqlKeyword) ? "Strict":
				null;
			if (failedMember != default)
				throw new System.ArgumentNullException(failedMember, $"{nameof(SqlNullStrictClause)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// The filler int only separates this unchecked overload from the internal validated one;
		/// CreateObject passes 0, so deserialized nodes are not re-validated.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlNullStrictClause(
				SqlKeyword strict,
				int __filler)
			: base(0)
		{

			this.Strict = strict;
		}

		[ExcludeFromCodeCoverage]
		internal SqlNullStrictClause(SqlKeyword strict, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(strict) ? strict : default)
		{
		}

		/// <summary>
		/// A located, valid node passes false as the error flag to the base, whereas the
		/// single-argument located constructor below passes true and leaves Strict at its default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlNullStrictClause(ref LocationInfo locationInfo, SqlKeyword strict)
			: base(ref locationInfo, false)
		{
			Strict = strict;
		}

		[ExcludeFromCodeCoverage]
		protected SqlNullStrictClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlNullStrictClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlNullStrictClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlNullStrictClause(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.NullStrictClause;

		/// <summary>
		/// Only index 0 is valid, matching SlotCount 1; adding a member means extending GetSlot,
		/// SlotCount, WriteChildren and CreateObject together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Strict);
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		/// <summary>
		/// The factory is created on first access and then kept in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlNullStrictClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Copy is not virtual here; the token source, which may be left at default, is handed
		/// straight to TrackCopy along with the new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlNullStrictClause Copy(ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var node = SqlEmit.Instance.CreateNullStrictClause(Strict);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Builds a new node from the replacer's result for Strict instead of changing the readonly
		/// field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateNullStrictClause(ctx.Apply(Strict));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlNullStrictClause, Builder>
		{
			protected override SqlNullStrictClause CreateErrorNode(ref LocationInfo location)
			{
				return new SqlNullStrictClause(ref location);
			}

			protected override SqlNullStrictClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlNullStrictClause(text);
			}

			public override Builder CreateBuilder(SqlNullStrictClause node)
			{
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlNullStrictClause>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlNullStrictClause node, SerializerContext ctx)
			{
				ctx.Write(node.Strict);
			}

			protected override SqlNullStrictClause CreateObject(SerializerContext ctx)
			{
				return new SqlNullStrictClause((SqlKeyword)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlNullStrictClause>
		{
			public Builder(SqlNullStrictClause origin = default) : base(origin) { }

			public override int TypeId => SqlConstants.NullStrictClause;

			/// <summary>
			/// An origin set on the builder takes precedence; otherwise an ArgumentNullException
			/// from the emit call is translated via GetMissingMemberException.
			/// </summary>
			protected override SqlNullStrictClause BuildImpl()
			{
				if (Origin != default)
					return Origin.Copy(CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.NullStrictClause(Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
