// Added: the first commit uses this node class (HvEmit.CreatePartitionedBy, HvConstants.PartitionedBy, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	/// <summary>
	/// PARTITIONED BY (column definitions) of CREATE TABLE.
	/// </summary>
	public class HvPartitionedBy : HvCompound, ISqlCreateTableOption, ISqlViewSpecification
	{
		/// <summary>
		/// Required keyword, checked by MemberValidation along with By, Lpar and Rpar. Copy and the
		/// Builder never change these four tokens.
		/// </summary>
		public readonly HvKeyword Partitioned;
		public readonly SqlKeyword By;
		public readonly SqlPunctuator Lpar;
		/// <summary>
		/// The column definitions between the parentheses. The only member not checked for null,
		/// and the only one Copy and the Builder can change.
		/// </summary>
		public readonly Sequence<SqlColumnDefinition, SqlComma> Columns;
		public readonly SqlPunctuator Rpar;

		public const string NodeName = "PartitionedBy";

		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, which ties serialized data for this node to this
		/// class.
		/// </summary>
		private const long uniqueKey = 639276723799000022L;

		/// <summary>
		/// Validation runs in the argument list before any field is set. It throws on the first
		/// null token or returns true, so the null branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvPartitionedBy(HvKeyword partitioned, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> columns, SqlPunctuator rpar)
			: this(MemberValidation(partitioned, by, lpar, rpar) ? partitioned : null, by, lpar, columns, rpar, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(HvKeyword partitioned, SqlKeyword by, SqlPunctuator lpar, SqlPunctuator rpar)
		{
			// For example, partitioned and by present but lpar null gives "Lpar", even when rpar
			// is null too.
			string missing =
				partitioned == null ? "Partitioned" :
				by == null ? "By" :
				lpar == null ? "Lpar" :
				rpar == null ? "Rpar" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "HvPartitionedBy must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The trailing int sets this overload apart and skips validation, as
		/// Serializer.CreateObject needs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvPartitionedBy(HvKeyword partitioned, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> columns, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			Partitioned = partitioned;
			By = by;
			Lpar = lpar;
			Columns = columns;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal HvPartitionedBy(HvKeyword partitioned, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> columns, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(partitioned, by, lpar, rpar) ? partitioned : null, by, lpar, columns, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvPartitionedBy(ref LocationInfo locationInfo, HvKeyword partitioned, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> columns, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Partitioned = partitioned;
			By = by;
			Lpar = lpar;
			Columns = columns;
			Rpar = rpar;
		}

		/// <summary>
		/// Sets no members, so the four tokens and Columns keep their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvPartitionedBy(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvPartitionedBy(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvPartitionedBy(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvPartitionedBy(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.PartitionedBy;

		/// <summary>
		/// Indexes follow the text order PARTITIONED BY ( columns ): 0 Partitioned, 1 By, 2 Lpar, 3
		/// Columns, 4 Rpar. Only the sequence fills the slot itself.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 5.
			switch (index)
			{
				case 0:
					return slot.Fill(Partitioned);
				case 1:
					return slot.Fill(By);
				case 2:
					return slot.Fill(Lpar);
				case 3:
					return Columns.Fill(ref slot);
				case 4:
					return slot.Fill(Rpar);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		[ExcludeFromCodeCoverage]
		public static Factory<HvPartitionedBy, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public HvPartitionedBy Copy(Sequence<SqlColumnDefinition, SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Partitioned, By, Lpar and Rpar are reused, and a null columns keeps the current
			// list. So Copy cannot clear Columns.
			var copy = HvEmit.Instance.CreatePartitionedBy(Partitioned, By, Lpar, columns ?? Columns, Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every member passes through the replacer, so the fixed tokens can change here.
			return HvEmit.Instance.CreatePartitionedBy(ctx.Apply(Partitioned), ctx.Apply(By), ctx.Apply(Lpar), ctx.Apply(Columns), ctx.Apply(Rpar));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvPartitionedBy, Builder>
		{
			protected override HvPartitionedBy CreateErrorNode(ref LocationInfo location)
			{
				return new HvPartitionedBy(ref location);
			}

			protected override HvPartitionedBy CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvPartitionedBy(text);
			}

			public override Builder CreateBuilder(HvPartitionedBy node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvPartitionedBy>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(HvPartitionedBy node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Partitioned);
				// The read order in CreateObject must follow this one; the sequence serializes
				// itself.
				ctx.Write(node.By);
				ctx.Write(node.Lpar);
				node.Columns.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// Reads back in WriteChildren order without validation.
			/// </summary>
			protected override HvPartitionedBy CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new HvPartitionedBy((HvKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlColumnDefinition, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvPartitionedBy>
		{
			/// <summary>
			/// The only builder field; the four tokens come from the origin or from HvEmit.
			/// </summary>
			private Sequence<SqlColumnDefinition, SqlComma> columns;

			public Builder(HvPartitionedBy origin = null) : base(origin)
			{
				if (origin != null)
				{
					columns = origin.Columns;
				}
			}

			public override int TypeId => HvConstants.PartitionedBy;

			public Sequence<SqlColumnDefinition, SqlComma> Columns
			{
				get => columns;
				set
				{
					// Accepts null without throwing. Built from an origin, null then keeps the
					// origin's columns through Copy.
					columns = value;
					SetModified();
				}
			}

			protected override HvPartitionedBy BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(columns, CopyTrackerToken);
				}
				try
				{
					// Only Columns and Comments are passed; the tokens are not.
					return HvEmit.Instance.PartitionedBy(columns, Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
