/*
 * Builds the DB2 routine option ALLOW PARALLEL or DISALLOW PARALLEL as an immutable syntax-tree
 * node. It has two children: an allow/disallow keyword and the PARALLEL keyword. The validating
 * constructors reject null for either child, while the filler and error constructors store members
 * unchecked or leave them unset. Slot access, serialization, copying and replacement keep the
 * order AllowDisallow, Parallel. A builder can swap only the allow/disallow keyword, and Parallel
 * is always carried over from the origin through Copy.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2ParallelClause : SqlCompound, IDb2Ast, ISqlRoutineCharacteristic, ISqlDdlOption
	{
		public readonly Db2AllowDisallowKeyword AllowDisallow;
		public readonly SqlKeyword Parallel;
		new public const string NodeName = "ParallelClause";
		static readonly Nil InitToken = Db2LanguageServices.InitToken;
		private const long uniqueKey = 639276723740726139L;

		/// <summary>
		/// MemberValidation runs inside the initializer and either throws or returns true, so
		/// allowDisallow always passes through. The filler argument then selects the unchecked
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ParallelClause(Db2AllowDisallowKeyword allowDisallow, SqlKeyword parallel)
			: this(MemberValidation(allowDisallow, parallel) ? allowDisallow : null, parallel, default(int))
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2AllowDisallowKeyword allowDisallow, SqlKeyword parallel)
		{
			string message = null;
			// AllowDisallow is checked first. If both are null, the exception names AllowDisallow.
			if (allowDisallow == null)
				message = nameof(AllowDisallow);
			else if (parallel == null)
				message = nameof(Parallel);
			if (message != null)
				throw new ArgumentNullException(message, "Db2ParallelClause must not contain null members.");

			return true;
		}

		/// <summary>
		/// Stores both members with no check. The int only distinguishes this overload, and
		/// CreateObject calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ParallelClause(Db2AllowDisallowKeyword allowDisallow, SqlKeyword parallel, int __filler)
			: base(default(int))
		{
			_ = InitToken;
			this.AllowDisallow = allowDisallow;
			this.Parallel = parallel;
		}

		[ExcludeFromCodeCoverage]
		internal Db2ParallelClause(Db2AllowDisallowKeyword allowDisallow, SqlKeyword parallel, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(allowDisallow, parallel) ? allowDisallow : null, parallel)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2ParallelClause(ref LocationInfo locationInfo, Db2AllowDisallowKeyword allowDisallow, SqlKeyword parallel)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.AllowDisallow = allowDisallow;
			this.Parallel = parallel;
		}

		/// <summary>
		/// This and the following constructors set neither member, so both fields stay null on
		/// nodes built this way.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ParallelClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2ParallelClause(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2ParallelClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2ParallelClause(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.ParallelClause;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is AllowDisallow and slot 1 is Parallel, which must agree with SlotCount of
			// 2; any other index throws.
			switch (index)
			{
				case 0:
					return slot.Fill(this.AllowDisallow);
				case 1:
					return slot.Fill(this.Parallel);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// The factory is created on first access and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2ParallelClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2ParallelClause, Builder>
		{
			protected override Db2ParallelClause CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ParallelClause(ref location);
			}

			protected override Db2ParallelClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ParallelClause(text);
			}

			public override Builder CreateBuilder(Db2ParallelClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2ParallelClause>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2ParallelClause node, SerializerContext ctx)
			{
				// CreateObject reads the children in this same order and casts them to the field
				// types, so the two methods must change together.
				ctx.Write(node.AllowDisallow);
				ctx.Write(node.Parallel);
			}

			protected override Db2ParallelClause CreateObject(SerializerContext ctx)
			{
				return new Db2ParallelClause(
					(Db2AllowDisallowKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					__filler: default(int)
				);
			}
		}

		[ExcludeFromCodeCoverage]
		public Db2ParallelClause Copy(Db2AllowDisallowKeyword allowDisallow = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current keyword. For example, Copy() duplicates the node,
			// while Copy(k) replaces only the allow/disallow keyword and reuses the same Parallel
			// instance.
			var newNode = Db2Emit.Instance.CreateParallelClause(allowDisallow ?? this.AllowDisallow, this.Parallel);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			Db2Emit.Instance.CreateParallelClause(ctx.Apply(this.AllowDisallow), ctx.Apply(this.Parallel));

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2ParallelClause>
		{
			/// <summary>
			/// Starts null for a builder without an origin. For a builder with an origin, it starts
			/// as the origin's keyword.
			/// </summary>
			Db2AllowDisallowKeyword allowDisallow;
			public Builder(Db2ParallelClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.allowDisallow = origin.AllowDisallow;
				}
			}

			public override int TypeId => Db2Constants.ParallelClause;

			public Db2AllowDisallowKeyword AllowDisallow
			{
				get { return allowDisallow; }
				set
				{
					// Null is rejected only when there is no origin. With an origin, null is
					// accepted and makes Copy fall back to the origin's keyword.
					if (Origin == null && value == null)
						throw new ArgumentNullException(nameof(value), $"{nameof(AllowDisallow)} value can't be null.");
					allowDisallow = value; SetModified();
				}
			}

			protected override Db2ParallelClause BuildImpl()
			{
				// Parallel always comes from the origin. Only the allow/disallow keyword can
				// differ in the result.
				if (Origin != null)
					return Origin.Copy(allowDisallow, CopyTrackerToken);

				try
				{
					// Without an origin, the emitter builds the node from the keyword set on the
					// builder and the comments. If the keyword was never set, it is passed as
					// null. Any ArgumentNullException is rethrown as the exception returned by
					// GetMissingMemberException.
					return Db2Emit.Instance.ParallelClause(
						allowDisallow,
						Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
