/*
 * Represents a syntax-tree node made of two required keyword tokens, No and Limit, with no
 * optional members, together with its factory, serializer and builder. Unlike the two node types
 * before it, it derives from SqlCompound and reports TdLanguageServices.Instance as its services.
 * Validating constructors check both keywords and chain into constructors that only assign them,
 * while the error-node constructors leave them unset. Because the node has no editable member, its
 * Builder can only copy an origin or request a new node from TdEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdNoLimit : SqlCompound
	{
		public readonly SqlKeyword No;
		public readonly SqlKeyword Limit;

		public const string NodeName = "NoLimit";

		private static readonly Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723624144143L;

		/// <summary>
		/// Reading TdLanguageServices.InitToken here makes that type initialize before any
		/// TdNoLimit is constructed.
		/// </summary>
		static TdNoLimit()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		#region Constructors

		/// <summary>
		/// The null check runs before the base constructor. The conditional always forwards no,
		/// because MemberValidation returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdNoLimit(SqlKeyword no, SqlKeyword limit)
			: this(MemberValidation(no, limit) ? no : null, limit, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword no, SqlKeyword limit)
		{
			// No is checked before Limit, so when both are null the exception names No.
			string missing = no is null ? "No" : limit is null ? "Limit" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TdNoLimit must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Skips validation; the int only selects this overload, and CreateObject is what calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdNoLimit(SqlKeyword no, SqlKeyword limit, int __filler)
			: base(0)
		{
			_ = InitToken;
			No = no;
			Limit = limit;
		}

		[ExcludeFromCodeCoverage]
		internal TdNoLimit(SqlKeyword no, SqlKeyword limit, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(no, limit) ? no : null, limit)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdNoLimit(ref LocationInfo locationInfo, SqlKeyword no, SqlKeyword limit)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			No = no;
			Limit = limit;
		}

		[ExcludeFromCodeCoverage]
		protected TdNoLimit(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdNoLimit(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdNoLimit(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdNoLimit(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		#endregion Constructors

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.NoLimit; }
		}

		/// <summary>
		/// Index 0 is No and 1 is Limit, which matches the SlotCount of 2; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(No);
			}
			if (index == 1)
			{
				return slot.Fill(Limit);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdNoLimit, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Neither keyword can be overridden, so the copy always reuses both and only adds tracking
		/// through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdNoLimit Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdNoLimit copy = TdEmit.Instance.CreateNoLimit(No, Limit);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateNoLimit(ctx.Apply<SqlKeyword>(No), ctx.Apply<SqlKeyword>(Limit));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TdLanguageServices.Instance; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdNoLimit, Builder>
		{
			protected override TdNoLimit CreateErrorNode(ref LocationInfo location)
			{
				return new TdNoLimit(ref location);
			}

			protected override TdNoLimit CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdNoLimit(text);
			}

			public override Builder CreateBuilder(TdNoLimit node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdNoLimit>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TdNoLimit node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.No);
				ctx.Write<SqlKeyword>(node.Limit);
			}

			protected override TdNoLimit CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the reads return No and then Limit, in
				// the order WriteChildren wrote them.
				return new TdNoLimit((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdNoLimit>
		{
			public Builder(TdNoLimit origin = null)
				: base(origin)
			{
			}

			public override int TypeId
			{
				get { return TdConstants.NoLimit; }
			}

			/// <summary>
			/// With an origin, the result is a tracked copy. Otherwise TdEmit.Instance.NoLimit
			/// builds the node with the builder's comments, and a null-argument failure is rethrown
			/// as a missing-member error.
			/// </summary>
			protected override TdNoLimit BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.NoLimit(Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
