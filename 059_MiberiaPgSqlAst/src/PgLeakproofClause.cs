/*
 * Represents an optional NOT followed by a LEAKPROOF keyword as an immutable syntax tree node
 * among a routine's characteristics. Nodes come from the internal constructors, which reject a
 * null LEAKPROOF keyword, or from the serializer, Copy, the replacer visitor and the nested
 * Builder; the last three create nodes through PgEmit.Instance. Children are exposed in two slots
 * with NOT first, and the serializer writes and reads them in the same order. The Builder tracks
 * only whether NOT is present, then either copies an origin node or asks PgEmit for a new one.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.Pg.Sql.Ast
{
	public class PgLeakproofClause : SqlCompound, ISqlRoutineCharacteristic, ISqlOrderSensitiveOption
	{
		/// <summary>
		/// Empty for plain LEAKPROOF and filled for NOT LEAKPROOF; Copy fills it with Keyword.Not
		/// or leaves it empty.
		/// </summary>
		public readonly Option<SqlKeyword> Not;
		public readonly PgKeyword Leakproof;
		public const string NodeName = "LeakproofClause";

		#region - node support -

		/// <summary>
		/// Each constructor reads this field. That read makes the class's static initializer run,
		/// and the initializer in turn reads PgLanguageServices.InitToken, before any instance is
		/// used.
		/// </summary>
		private static readonly Nil InitToken = Miberia.Pg.Sql.Ast.PgLanguageServices.InitToken;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(PgKeyword leakproof)
		{
			if (leakproof == null) throw new ArgumentNullException("Leakproof", "PgLeakproofClause must not contain null members.");
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgLeakproofClause(Option<SqlKeyword> not, PgKeyword leakproof) : this(MemberValidation(leakproof) ? not : default, leakproof, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgLeakproofClause(Option<SqlKeyword> not, PgKeyword leakproof, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(leakproof) ? not : default, leakproof) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgLeakproofClause(Option<SqlKeyword> not, PgKeyword leakproof, int __filler)
			: base(0)
		{
			var unused = InitToken; // necesary for intialization
			this.Not = not;
			this.Leakproof = leakproof;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgLeakproofClause(ref LocationInfo locationInfo, Option<SqlKeyword> not, PgKeyword leakproof)
			: base(ref locationInfo, false)
		{
			var unused = InitToken; // necesary for intialization
			this.Not = not;
			this.Leakproof = leakproof;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgLeakproofClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var unused = InitToken; // necesary for intialization
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgLeakproofClause(Sequence<PlainAtom> text) : base(text)
		{
			var unused = InitToken; // necesary for intialization
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgLeakproofClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var unused = InitToken; // necesary for intialization
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		// clone constructor
		protected PgLeakproofClause(PlainAtom node)
			: base(node)
		{
			var unused = InitToken; // necesary for intialization
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => PgConstants.LeakproofClause;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return Not.Fill(ref slot);
				case 1: return slot.Fill(Leakproof);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		#endregion

		#region - factory -
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgLeakproofClause, Builder>
		{
			protected override PgLeakproofClause CreateErrorNode(ref LocationInfo location)
			{
				return new PgLeakproofClause(ref location);
			}

			protected override PgLeakproofClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgLeakproofClause(text);
			}
			public override Builder CreateBuilder(PgLeakproofClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Created on first access through Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returns a factory instance specialized to create <see cref="Miberia.Pg.Sql.Ast.PgLeakproofClause"/> instances.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PgLeakproofClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		#endregion

		#region - serializer -

		[Export(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<PgLeakproofClause>
		{
			/// <summary>
			/// The fixed value this serializer reports through Key.
			/// </summary>
			const long uniqueKey = 639276723731685575L;

			public override long Key => uniqueKey;

			protected override void WriteChildren(PgLeakproofClause node, SerializerContext ctx)
			{
				// The order must match CreateObject: the NOT option is written first, then the
				// keyword.
				node.Not.Serialize(ctx);
				ctx.Write(node.Leakproof);
			}

			protected override PgLeakproofClause CreateObject(SerializerContext ctx)
			{
				// Uses the unchecked constructor, so a keyword read back is not null-tested here.
				return new PgLeakproofClause(
					Option<SqlKeyword>.Read(ctx),
					(PgKeyword)ctx.Read(),
					0);
			}
		}

		#endregion

		#region - copy -

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgLeakproofClause Copy(bool? not = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PgLeakproofClause copy = PgEmit.Instance.CreateLeakproofClause(not.HasValue ? (not.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Not : (Option<SqlKeyword>)Option.Empty) : this.Not, this.Leakproof);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		#endregion

		#region - visitor -

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to each child and rebuilds the node through PgEmit, so
			// replacements made below this node reach the new instance.
			return PgEmit.Instance.CreateLeakproofClause(
				ctx.Apply(this.Not),
				ctx.Apply(this.Leakproof));
		}

		#endregion

		#region - services -
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services => PgLanguageServices.Instance;

		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgLeakproofClause>
		{
			/// <summary>
			/// Null means the value was never set, so an origin's NOT is kept. True or false forces
			/// NOT on or off.
			/// </summary>
			bool? not;

			public Builder(PgLeakproofClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Only presence matters: an origin with NOT sets the flag to true, and one
					// without NOT leaves it null.
					if (origin.Not.HasValue) this.not = origin.Not.HasValue;
				}
			}

			public override int TypeId => PgConstants.LeakproofClause;

			public bool? Not
			{
				get { return not; }
				set { not = value; this.SetModified(); }
			}

			protected override PgLeakproofClause BuildImpl()
			{
				// An origin is rebuilt through Copy. Otherwise PgEmit builds a new clause from the
				// flag and comments, and a null-argument failure is reported as a missing member.
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						 not: this.not,
						 trackerTokenSource: this.CopyTrackerToken);
				}
				try
				{
					return PgEmit.Instance.LeakproofClause(
						not: this.not,
						comments: this.Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
