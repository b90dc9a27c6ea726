/*
 * Models an ON partition clause as an immutable syntax node. The node holds an ON keyword, a
 * partition keyword, and a parenthesised, comma-separated sequence of Db2FromNToM ranges. Internal
 * constructors reject any null member before chaining to protected constructors that only assign
 * fields, and other constructors create error nodes from a location or raw text. GetSlot exposes
 * the five children in source order, and the serializer writes and reads them in that order. Copy
 * and the Builder can change only the partition keyword and the range list, and new nodes are
 * always produced through Db2Emit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2OnDBPartitionsClause : Db2Compound
	{
		public readonly Miberia.AnsiSql.AST.SqlKeyword On;
		public readonly Db2PartitionNumKeyword Keyword;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		/// <summary>
		/// Ranges interleaved with comma separators; this member must be non-null, and no length
		/// check is made here.
		/// </summary>
		public readonly Zenletia.Common.AST.Sequence<Db2FromNToM, Miberia.AnsiSql.AST.SqlComma> Partitions;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

		public const string NodeName = "OnDBPartitionsClause";

		/// <summary>
		/// MemberValidation runs within the chained argument list, so every member is checked
		/// before any field is assigned. The ternary always passes on through, because validation
		/// either returns true or throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2OnDBPartitionsClause(
			Miberia.AnsiSql.AST.SqlKeyword on,
			Db2PartitionNumKeyword keyword,
			Miberia.AnsiSql.AST.SqlPunctuator lpar,
			Zenletia.Common.AST.Sequence<Db2FromNToM, Miberia.AnsiSql.AST.SqlComma> partitions,
			Miberia.AnsiSql.AST.SqlPunctuator rpar)
		: this(
			MemberValidation(on, keyword, lpar, partitions, rpar) ? on : null,
			keyword,
			lpar,
			partitions,
			rpar,
			0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			Miberia.AnsiSql.AST.SqlKeyword on,
			Db2PartitionNumKeyword keyword,
			Miberia.AnsiSql.AST.SqlPunctuator lpar,
			Zenletia.Common.AST.Sequence<Db2FromNToM, Miberia.AnsiSql.AST.SqlComma> partitions,
			Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			// Members are checked in source order, so the exception names only the first null one.
			// For example, a null keyword together with a null Rpar reports Keyword.
			var memberWithError =
				(on == null) ? "On" :
				(keyword == null) ? "Keyword" :
				(lpar == null) ? "Lpar" :
				(partitions == null) ? "Partitions" :
				(rpar == null) ? "Rpar" :
				null;
			if (memberWithError != null)
				throw new System.ArgumentNullException(memberWithError, "Db2OnDBPartitionsClause must not contain null members.");

			return true;
		}

		/// <summary>
		/// Unchecked overload, told apart from the validating one by the unused int; the serializer
		/// calls it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2OnDBPartitionsClause(
			Miberia.AnsiSql.AST.SqlKeyword on,
			Db2PartitionNumKeyword keyword,
			Miberia.AnsiSql.AST.SqlPunctuator lpar,
			Zenletia.Common.AST.Sequence<Db2FromNToM, Miberia.AnsiSql.AST.SqlComma> partitions,
			Miberia.AnsiSql.AST.SqlPunctuator rpar,
			int __filler)
		: base(0)
		{
			On = on;
			Keyword = keyword;
			Lpar = lpar;
			Partitions = partitions;
			Rpar = rpar;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2OnDBPartitionsClause(
			Miberia.AnsiSql.AST.SqlKeyword on,
			Db2PartitionNumKeyword keyword,
			Miberia.AnsiSql.AST.SqlPunctuator lpar,
			Zenletia.Common.AST.Sequence<Db2FromNToM, Miberia.AnsiSql.AST.SqlComma> partitions,
			Miberia.AnsiSql.AST.SqlPunctuator rpar,
			ref Zenletia.Common.AST.LocationInfo locationInfo)
		: this(
			ref locationInfo,
			MemberValidation(on, keyword, lpar, partitions, rpar) ? on : null,
			keyword,
			lpar,
			partitions,
			rpar)
		{
		}
		/// <summary>
		/// isError false: a valid node with its location attached.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2OnDBPartitionsClause(
			ref Zenletia.Common.AST.LocationInfo locationInfo,
			Miberia.AnsiSql.AST.SqlKeyword on,
			Db2PartitionNumKeyword keyword,
			Miberia.AnsiSql.AST.SqlPunctuator lpar,
			Zenletia.Common.AST.Sequence<Db2FromNToM, Miberia.AnsiSql.AST.SqlComma> partitions,
			Miberia.AnsiSql.AST.SqlPunctuator rpar)
		: base(ref locationInfo, false)
		{
			On = on;
			Keyword = keyword;
			Lpar = lpar;
			Partitions = partitions;
			Rpar = rpar;
		}

		/// <summary>
		/// Lets derived types choose isError; the error constructor below passes true and assigns
		/// no members.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2OnDBPartitionsClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2OnDBPartitionsClause(Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2OnDBPartitionsClause(ref Zenletia.Common.AST.LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2OnDBPartitionsClause(Zenletia.Common.AST.PlainAtom node)
		: base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.OnDBPartitionsClause; } }

		/// <summary>
		/// Slots 0 to 4 follow source order (On, Keyword, Lpar, Partitions, Rpar), agreeing with
		/// SlotCount of 5. Partitions fills its slot through its own Fill.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.On);
				case 1: return slot.Fill(this.Keyword);
				case 2: return slot.Fill(this.Lpar);
				case 3: return this.Partitions.Fill(ref slot);
				case 4: return slot.Fill(this.Rpar);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		private static NodeFactory factory = null;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<Db2OnDBPartitionsClause, Builder>
		{
			protected override Db2OnDBPartitionsClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new Db2OnDBPartitionsClause(ref location);
			}

			protected override Db2OnDBPartitionsClause CreateErrorNode(
				Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new Db2OnDBPartitionsClause(text);
			}

			public override Builder CreateBuilder(Db2OnDBPartitionsClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Creates the shared factory on first access and reuses it afterwards.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<Db2OnDBPartitionsClause, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#region Copy

		/// <summary>
		/// A null argument keeps the current value, so Copy() with no arguments rebuilds the node
		/// from the same members. On, Lpar and Rpar are always reused.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2OnDBPartitionsClause Copy(
			Db2PartitionNumKeyword keyword = null,
			Zenletia.Common.AST.Sequence<Db2FromNToM, Miberia.AnsiSql.AST.SqlComma> partitions = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreateOnDBPartitionsClause(
				On,
				keyword ?? Keyword,
				Lpar,
				partitions ?? Partitions,
				Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2OnDBPartitionsClause>
		{
			public override long Key { get { return uniqueKey; } }
			private const long uniqueKey = 639276723740800634L;

			/// <summary>
			/// The write order must mirror CreateObject's reads exactly, since the reads are
			/// positional.
			/// </summary>
			protected override void WriteChildren(Db2OnDBPartitionsClause node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.On);
				ctx.Write<Db2PartitionNumKeyword>(node.Keyword);
				ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Lpar);
				node.Partitions.Serialize(ctx);
				ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Rpar);
			}

			/// <summary>
			/// The filler constructor skips null validation of deserialized members.
			/// </summary>
			protected override Db2OnDBPartitionsClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new Db2OnDBPartitionsClause(
					(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
					(Db2PartitionNumKeyword)ctx.Read(),
					(Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
					Zenletia.Common.AST.Sequence<Db2FromNToM, Miberia.AnsiSql.AST.SqlComma>.Read(ctx),
					(Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
					0);
			}
		}
		/// <summary>
		/// Each child passes through the replacer context and a fresh node is emitted; this
		/// instance is not modified.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateOnDBPartitionsClause(
				ctx.Apply(On),
				ctx.Apply(Keyword),
				ctx.Apply(Lpar),
				ctx.Apply(Partitions),
				ctx.Apply(Rpar));
		}

		/// <summary>
		/// Only Keyword and Partitions are editable here; when copying, the other tokens come from
		/// the origin.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2OnDBPartitionsClause>
		{
			private Db2PartitionNumKeyword keyword;
			private Zenletia.Common.AST.Sequence<Db2FromNToM, Miberia.AnsiSql.AST.SqlComma> partitions;
			/// <summary>
			/// Created on demand; when it exists, its Build result takes priority over partitions
			/// in BuildImpl.
			/// </summary>
			private Zenletia.Common.AST.SequenceBuilder<Db2FromNToM, Miberia.AnsiSql.AST.SqlComma> partitionsBuilder;

			public Builder(Db2OnDBPartitionsClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					keyword = origin.Keyword;
					partitions = origin.Partitions;
				}
			}

			public override int TypeId
			{
				get { return Db2Constants.OnDBPartitionsClause; }
			}

			public Db2PartitionNumKeyword Keyword
			{
				get { return keyword; }
				set
				{
					// Null is refused only for a builder without an origin. With an origin, a null
					// keyword makes Copy keep the original one.
					if (Origin == null && value == null) throw new System.ArgumentNullException("value", "Keyword value can't be null.");
					keyword = value;
					SetModified();
				}
			}

			public Zenletia.Common.AST.SequenceBuilder<Db2FromNToM, Miberia.AnsiSql.AST.SqlComma> PartitionsBuilder
			{
				get
				{
					// Seeded from the current partitions when first requested.
					return partitionsBuilder ?? (partitionsBuilder = CreateSequenceBuilder<Db2FromNToM, Miberia.AnsiSql.AST.SqlComma>(partitions));
				}
			}

			public Zenletia.Common.AST.Sequence<Db2FromNToM, Miberia.AnsiSql.AST.SqlComma> Partitions
			{
				get { return partitions; }
				// No null check here, unlike Keyword. Discarding the builder stops it from
				// overriding the assigned list.
				set { partitions = value; SetModified(); partitionsBuilder = null; }
			}

			/// <summary>
			/// If partitionsBuilder exists, its result is used, falling back to partitions when
			/// Build returns null. With an origin the value goes to Copy, where null again keeps
			/// the original list. Without an origin, Db2Emit builds the node with the builder's
			/// comments, and an ArgumentNullException is converted by GetMissingMemberException.
			/// The built sequence is not stored back into the field.
			/// </summary>
			protected override Db2OnDBPartitionsClause BuildImpl()
			{
				if (Origin != null) return Origin.Copy(
					keyword,
					partitionsBuilder?.Build() ?? partitions,
					CopyTrackerToken);

				try
				{
					var kw = Db2Emit.Instance;
					return
						kw.OnDBPartitionsClause(
							keyword,
							partitionsBuilder?.Build() ?? partitions,
							Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
#pragma warning restore 1591
