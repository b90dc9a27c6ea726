/*
 * Defines the LbT node, a one-child syntax node that holds a punctuator in the SqlLbOrLbT base and
 * exposes it as LbracketTri. Public creation goes through SqlEmit into constructors that reject a
 * null punctuator. Deserialization uses the filler overload without that check. Copying, replacing
 * and building each produce new nodes through SqlEmit.Instance rather than by mutation.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
	public class SqlLbT : SqlLbOrLbT
	{
		public const string NodeName = "LbT";

		private static SqlLbT.NodeFactory factory;

		private const long uniqueKey = 639276723486303136L;

		public SqlPunctuator LbracketTri
		{
			get
			{
				return Punctuator;
			}
		}

		/// <summary>
		/// The ternary lets MemberValidation run before the chained constructor executes; on null
		/// it throws an ArgumentNullException naming Punctuator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlLbT(SqlPunctuator punctuator)
		: this(MemberValidation(punctuator) ? punctuator : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator punctuator)
		{
			ArgumentNullException exception = punctuator == null ? new ArgumentNullException("Punctuator", "SqlLbT must not contain null members.") : null;
			if (exception != null)
				throw exception;
			return true;
		}

		/// <summary>
		/// The int parameter carries no data. It only gives this unchecked constructor a signature
		/// distinct from the validating one, and the serializer relies on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlLbT(SqlPunctuator punctuator, int __filler)
			: base(punctuator, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		internal SqlLbT(SqlPunctuator punctuator, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(punctuator) ? punctuator : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlLbT(ref LocationInfo locationInfo, SqlPunctuator punctuator)
			: base(ref locationInfo, punctuator)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlLbT(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal SqlLbT(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Error-node constructor; isError is fixed to true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlLbT(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected SqlLbT(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.LbT;
			}
		}

		/// <summary>
		/// The punctuator is the sole child at index 0, so SlotCount returns 1 and other indexes
		/// throw.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Punctuator);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SqlLbT, SqlLbT.Builder> Factory
		{
			get
			{
				// The factory is built lazily on first access and cached in the static field.
				return factory ?? (factory = new SqlLbT.NodeFactory());
			}
		}

		private class NodeFactory : Factory<SqlLbT, SqlLbT.Builder>
		{
			[ExcludeFromCodeCoverage]
			protected override SqlLbT CreateErrorNode(ref LocationInfo location) { return new SqlLbT(ref location); }

			[ExcludeFromCodeCoverage]
			protected override SqlLbT CreateErrorNode(Sequence<PlainAtom> text) { return new SqlLbT(text); }

			[ExcludeFromCodeCoverage]
			public override SqlLbT.Builder CreateBuilder(SqlLbT node) { return new SqlLbT.Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		protected override SqlLbOrLbT CopyLbOrLbT(ICopyTrackerTokenSource trackerTokenSource) { return Copy(trackerTokenSource); }

		/// <summary>
		/// The copy shares the punctuator, and TrackCopy links the new node using the token source,
		/// which may be null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlLbT Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var n = SqlEmit.Instance.CreateLbT
			(this.Punctuator
			);
			TrackCopy(n, trackerTokenSource);
			return n;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateLbT
			( ctx.Apply(this.Punctuator)
			);
		}

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<SqlLbT>
		{
			public override long Key
			{
				get
				{
					return SqlLbT.uniqueKey;
				}
			}

			protected override void WriteChildren(SqlLbT node, SerializerContext ctx)
			{
				ctx.Write(node.Punctuator);
			}

			/// <summary>
			/// The punctuator is read back in the single position WriteChildren wrote it.
			/// </summary>
			protected override SqlLbT CreateObject(SerializerContext ctx)
			{
				return new SqlLbT((SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlLbT>
		{
			public Builder(SqlLbT origin = null) : base(origin) { }

			public override int TypeId
			{
				get
				{
					return SqlConstants.LbT;
				}
			}

			/// <summary>
			/// An origin short-circuits to a tracked copy. Without one, SqlEmit builds the node
			/// with the builder's comments, and a missing member surfaces through
			/// GetMissingMemberException.
			/// </summary>
			protected override SqlLbT BuildImpl()
			{
				if (Origin != null) return Origin.Copy(CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.LbT(Comments);
				}
				catch (ArgumentNullException exc)
				{
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
