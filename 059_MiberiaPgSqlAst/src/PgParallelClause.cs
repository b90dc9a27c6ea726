/*
 * Models the PARALLEL keyword with an optional parallel mode keyword as an immutable syntax tree
 * node among routine characteristics. The internal constructors reject a null PARALLEL keyword,
 * and the serializer reads members back through an unchecked constructor. Copy, the replacer
 * visitor and the Builder create nodes through PgEmit.Instance. PARALLEL sits in slot 0 and the
 * optional mode in slot 1, the same order the serializer writes and reads. The Builder holds only
 * the mode, so PARALLEL always comes from an origin node or from PgEmit.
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
	public class PgParallelClause : SqlCompound, ISqlRoutineCharacteristic, ISqlOrderSensitiveOption
	{
		public readonly SqlKeyword Parallel;
		/// <summary>
		/// Empty when no mode keyword follows PARALLEL; GetSlot, serialization and Copy all pass it
		/// on as an option.
		/// </summary>
		public readonly Option<PgParallelKeyword> ParallelMode;
		public const string NodeName = "ParallelClause";

		#region - node support -

		/// <summary>
		/// Each constructor reads this field, which makes this class's static initializer run and,
		/// through it, PgLanguageServices.InitToken.
		/// </summary>
		private static readonly Nil InitToken = Miberia.Pg.Sql.Ast.PgLanguageServices.InitToken;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgParallelClause(SqlKeyword parallel, Option<PgParallelKeyword> parallelMode)
			: this(MemberValidation(parallel) ? parallel : null, parallelMode, 0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword parallel)
		{
			if (parallel == null) throw new ArgumentNullException("Parallel", "PgParallelClause must not contain null members.");
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgParallelClause(SqlKeyword parallel, Option<PgParallelKeyword> parallelMode, int __filler)
			: base(0)
		{
			var unused = InitToken; // necesary for intialization
			this.Parallel = parallel;
			this.ParallelMode = parallelMode;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgParallelClause(SqlKeyword parallel, Option<PgParallelKeyword> parallelMode, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(parallel) ? parallel : null, parallelMode)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgParallelClause(ref LocationInfo locationInfo, SqlKeyword parallel, Option<PgParallelKeyword> parallelMode)
			: base(ref locationInfo, false)
		{
			var unused = InitToken; // necesary for intialization
			this.Parallel = parallel;
			this.ParallelMode = parallelMode;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgParallelClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var unused = InitToken; // necesary for intialization
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgParallelClause(Sequence<PlainAtom> text) : base(text)
		{
			var unused = InitToken; // necesary for intialization
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgParallelClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var unused = InitToken; // necesary for intialization
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		// clone constructor
		protected PgParallelClause(PlainAtom node)
			: base(node)
		{
			var unused = InitToken; // necesary for intialization
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => PgConstants.ParallelClause;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Parallel);
				case 1: return ParallelMode.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		#endregion

		#region - factory -
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgParallelClause, Builder>
		{
			protected override PgParallelClause CreateErrorNode(ref LocationInfo location)
			{
				return new PgParallelClause(ref location);
			}

			protected override PgParallelClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgParallelClause(text);
			}
			public override Builder CreateBuilder(PgParallelClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Created lazily by the Factory property on first access and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returns a factory instance specialized to create <see cref="Miberia.Pg.Sql.Ast.PgParallelClause"/> instances.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PgParallelClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		#endregion

		#region - serializer -

		[Export(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<PgParallelClause>
		{
			/// <summary>
			/// The fixed value this serializer reports through Key.
			/// </summary>
			const long uniqueKey = 639276723731687802L;

			public override long Key => uniqueKey;

			protected override void WriteChildren(PgParallelClause node, SerializerContext ctx)
			{
				ctx.Write(node.Parallel);
				node.ParallelMode.Serialize(ctx);
			}

			protected override PgParallelClause CreateObject(SerializerContext ctx)
			{
				// Uses the unchecked filler constructor, so the keyword read back is not
				// null-tested here.
				return new PgParallelClause(
					(SqlKeyword)ctx.Read(),
					Option<PgParallelKeyword>.Read(ctx),
					0);
			}
		}

		#endregion

		#region - copy -

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgParallelClause Copy(Option<PgParallelKeyword>? parallelMode = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PgParallelClause copy = PgEmit.Instance.CreateParallelClause(this.Parallel, parallelMode.HasValue ? parallelMode.Value : this.ParallelMode);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		#endregion

		#region - visitor -

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateParallelClause(
				ctx.Apply(this.Parallel),
				ctx.Apply(this.ParallelMode));
		}

		#endregion

		#region - services -
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services => PgLanguageServices.Instance;

		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgParallelClause>
		{
			/// <summary>
			/// Holds the mode copied from an origin or set through ParallelMode; the builder has no
			/// field for PARALLEL.
			/// </summary>
			PgParallelKeyword parallelMode;

			public Builder(PgParallelClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Copies the mode only when the origin has one; otherwise the field keeps its
					// default.
					if (origin.ParallelMode.HasValue) this.parallelMode = origin.ParallelMode.Value;
				}
			}

			public override int TypeId => PgConstants.ParallelClause;

			public PgParallelKeyword ParallelMode
			{
				get { return parallelMode; }
				set { parallelMode = value; this.SetModified(); }
			}

			protected override PgParallelClause BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						 parallelMode: (Option<PgParallelKeyword>)this.parallelMode,
						 trackerTokenSource: this.CopyTrackerToken);
				}
				try
				{
					return PgEmit.Instance.ParallelClause(
						parallelMode: this.parallelMode,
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
