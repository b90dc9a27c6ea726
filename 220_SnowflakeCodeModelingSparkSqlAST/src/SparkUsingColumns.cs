/*
 * Represents a Spark SQL USING COLUMNS clause: the two keywords, a pair of parentheses and a
 * comma-separated sequence of column names. The internal constructors check all five members for
 * null before assigning them. The protected constructors assign directly, and the error-node
 * constructors leave the members unset. The five children are exposed as slots in source order,
 * with the name sequence filling its own slot, and the serializer writes and reads them in that
 * order. Copy, Replace and the Builder create nodes through SparkEmit, and only the column-name
 * list can be changed, while keywords and parentheses are carried over from an origin node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	public  partial class SparkUsingColumns: SparkCompound
	{
		public  readonly SqlKeyword Using;

		public  readonly SqlKeyword Columns;

		public  readonly SqlPunctuator Lpar;

		public  readonly Sequence<SqlName, SqlComma> ColumnNames;

		public  readonly SqlPunctuator Rpar;


		public const string NodeName = "UsingColumns";

		/// <summary>
		/// Validation runs in the chained call, so a null member throws before any field is set;
		/// the ternary always passes using_ on.
		/// </summary>
		internal	SparkUsingColumns(SqlKeyword using_, SqlKeyword columns, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnNames, SqlPunctuator rpar)
			: this(MemberValidation(using_, columns, lpar, columnNames, rpar) ? using_ : null, columns, lpar, columnNames, rpar, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword using_, SqlKeyword columns, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnNames, SqlPunctuator rpar)
		{
			// The check order decides which name is reported: if Lpar and Rpar are both null, the
			// exception names Lpar.
			var nullmember = (using_ == null) ? "Using" : (
								(columns == null) ? "Columns" : (
								(lpar == null) ? "Lpar" : (
								(columnNames == null) ? "ColumnNames" : (
								(rpar == null) ? "Rpar" : (
								null)))));
		
			if (nullmember != null) throw new ArgumentNullException (nullmember, "SparkUsingColumns must not contain null members.");
			
			
			return true;
		}

		/// <summary>
		/// Unchecked overload selected by the int parameter; the serializer calls it with 0 after
		/// reading the children back.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkUsingColumns(SqlKeyword using_, SqlKeyword columns, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnNames, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			 Using = using_;
			 Columns = columns;
			 Lpar = lpar;
			 ColumnNames = columnNames;
			 Rpar = rpar;
		}

		/// <summary>
		/// Same null checks as the plain internal constructor, but this one also records the source
		/// location with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal	SparkUsingColumns(SqlKeyword using_, SqlKeyword columns, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnNames, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(using_, columns, lpar, columnNames, rpar) ? using_ : null, columns, lpar, columnNames, rpar)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SparkUsingColumns(ref LocationInfo locationInfo, SqlKeyword using_, SqlKeyword columns, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnNames, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			 Using = using_;
			 Columns = columns;
			 Lpar = lpar;
			 ColumnNames = columnNames;
			 Rpar = rpar;
		}

		/// <summary>Build an error node.</summary>
		[ExcludeFromCodeCoverage]
		protected	SparkUsingColumns(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>Internal constructor, use Factory to build new nodes.</summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkUsingColumns(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>Build an error node.</summary>
		[ExcludeFromCodeCoverage]
		protected internal	SparkUsingColumns(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected	SparkUsingColumns(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get {return SparkConstants.UsingColumns; }}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0 : return slot.Fill(Using);
				case 1 : return slot.Fill(Columns);
				case 2 : return slot.Fill(Lpar);
				// The column list fills the slot itself instead of going through slot.Fill, since
				// it is a sequence of names and commas rather than a single child.
				case 3 : return ColumnNames.Fill(ref slot);
				case 4 : return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases handled in GetSlot, which covers indexes 0 through 4.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5;} }

		private static Factory<SparkUsingColumns, Builder> factory;
		[ExcludeFromCodeCoverage]
		public static	Factory<SparkUsingColumns, Builder> Factory {
			get { return factory ?? (factory = new Factory1166()); }
		}

		/// <summary>
		/// A null columnNames keeps the current list; both keywords and both parentheses are always
		/// reused from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkUsingColumns Copy(Sequence<SqlName, SqlComma> columnNames = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = SparkEmit.Instance.CreateUsingColumns(Using, Columns, Lpar, columnNames ?? ColumnNames, Rpar);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreateUsingColumns(ctx.Apply(Using), ctx.Apply(Columns), ctx.Apply(Lpar), ctx.Apply(ColumnNames), ctx.Apply(Rpar));
		}

		[ExcludeFromCodeCoverage]
		private class Factory1166 : Factory<SparkUsingColumns, Builder>
		{
			protected override SparkUsingColumns CreateErrorNode(ref LocationInfo location)
			{
				return new SparkUsingColumns(ref location);
			}
			protected override SparkUsingColumns CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkUsingColumns(text);
			}
			public override Builder CreateBuilder(SparkUsingColumns node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkUsingColumns>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The sequence serializes itself between the two punctuators, so CreateObject must
			/// read it with Sequence.Read at the same position.
			/// </summary>
			protected override void WriteChildren(SparkUsingColumns node, SerializerContext ctx)
			{
				ctx.Write(node.Using);
				ctx.Write(node.Columns);
				ctx.Write(node.Lpar);
				node.ColumnNames.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override SparkUsingColumns CreateObject(SerializerContext ctx)
			{
				// Reads in the order Using, Columns, Lpar, ColumnNames, Rpar to mirror
				// WriteChildren.
				return new SparkUsingColumns((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlPunctuator) ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), (SqlPunctuator) ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public  class Builder : CompoundBuilder<SparkUsingColumns>
		{
			/// <summary>
			/// Only the column list is preloaded from the origin; its sequence builder is created
			/// later, on demand.
			/// </summary>
			public Builder(SparkUsingColumns origin = null) : base(origin)
			{
				if (origin != null)
				{
					columnNames = origin.ColumnNames;
				}
			}

			public override int TypeId { get { return SparkConstants.UsingColumns; } }

			private Sequence<SqlName, SqlComma> columnNames;
			private SequenceBuilder<SqlName, SqlComma> columnNamesBuilder;
			public SequenceBuilder<SqlName, SqlComma> ColumnNamesBuilder {
				// The sequence builder is built lazily from the current columnNames; once it
				// exists, BuildImpl uses its result in preference to columnNames.
				get { return columnNamesBuilder ?? (columnNamesBuilder = CreateSequenceBuilder(columnNames)); }
			}

			//<summary> Accessor for builder member columnNames </summary>
			public Sequence<SqlName, SqlComma> ColumnNames {
				get { return this.columnNames; }
				// Unlike the data source in SparkUsing, null is accepted here: with an origin,
				// Copy then falls back to the origin's list.
				set {
					this.columnNames = value;
					SetModified();
					// Dropping the sequence builder makes the next ColumnNamesBuilder access start
					// from the new list, so edits made through the old builder are discarded.
					this.columnNamesBuilder = null;
				}
			}

			/// <summary>
			/// With an origin, the result is a copy that keeps the origin's tokens. Without one,
			/// SparkEmit builds a new node carrying the builder's comments. An
			/// ArgumentNullException, for example from an unset column list, is rethrown as a
			/// missing-member exception.
			/// </summary>
			protected override SparkUsingColumns BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						 columnNamesBuilder?.Build() ?? columnNames,
						CopyTrackerToken
					);
				}
				try
				{
					return SparkEmit.Instance.UsingColumns(
						 columnNamesBuilder?.Build() ?? columnNames,
						Comments
					);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		/// <summary>
		/// Returned as the serializer Key; data written under one value is tied to it.
		/// </summary>
		private const long uniqueKey = 638403941007354240L;
	}
}
