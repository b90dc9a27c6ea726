/*
 * Defines an immutable syntax-tree node made of an add keyword, a comma-separated list of column
 * names and a constraint keyword, plus the nested serializer, factory and builder for that node.
 * The internal constructors null-check all three members and then pass them to protected
 * constructors that only assign them. Error constructors leave every member null. GetSlot and
 * SlotCount expose the members as slots 0 to 2, and the serializer writes and reads them in that
 * same order. The builder can change only the column list: with an origin node it copies that node
 * and keeps its keywords, otherwise it calls the emitter.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Represents an <see cref="TdAlterOptionsAddColumnNameConstraint"/> Ast node from T12Data.Sql.AST.
	/// </summary>
	[ExcludeFromCodeCoverage]	
	public class TdAlterOptionsAddColumnNameConstraint:TdAlterTableAlterOptions
	{
		public const string NodeName = "AlterOptionsAddColumnNameConstraint";
		public readonly SqlKeyword Add;
		public readonly Sequence<SqlName,SqlComma> ColumnNames;
		public readonly SqlKeyword Constraint;

		private static NodeFactory factory;
		/// <summary>
		/// The validation call sits inside the chaining expression so the check runs before the
		/// assigning constructor. It only returns true or throws, so add passes through unchanged.
		/// </summary>
		internal TdAlterOptionsAddColumnNameConstraint(SqlKeyword add, Sequence<SqlName,SqlComma> columnNames, SqlKeyword constraint)
			: this(MemberValidation(add, columnNames, constraint)? add : null, columnNames, constraint, 0)
		{
		}

		private static bool MemberValidation(SqlKeyword add, Sequence<SqlName,SqlComma> columnNames, SqlKeyword constraint)
		{
			// Reports the first null member in declaration order. For example, with add and
			// columnNames both null, the exception names "Add".
			string nullName = add == null? "Add" : columnNames == null? "ColumnNames" : constraint == null? "Constraint" : null;
			if (nullName != null)
				throw new ArgumentNullException(nullName, "TdAlterOptionsAddColumnNameConstraint must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int parameter only separates this unchecked, assigning overload from the
		/// checking one, which has the same member types. The serializer calls this overload, so
		/// deserialized nodes skip the null check.
		/// </summary>
		protected TdAlterOptionsAddColumnNameConstraint(SqlKeyword add, Sequence<SqlName,SqlComma> columnNames, SqlKeyword constraint, int __filler)
			: base(0)
		{
			Add = add;
			ColumnNames = columnNames;
			Constraint = constraint;
		}

		/// <summary>
		/// Does the same null check as the plain constructor and also records the source location,
		/// passing false so the node is not marked as an error.
		/// </summary>
		internal TdAlterOptionsAddColumnNameConstraint(SqlKeyword add, Sequence<SqlName,SqlComma> columnNames, SqlKeyword constraint, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(add, columnNames, constraint)? add : null, columnNames, constraint)
		{
		}

		protected TdAlterOptionsAddColumnNameConstraint(ref LocationInfo locationInfo, SqlKeyword add, Sequence<SqlName,SqlComma> columnNames, SqlKeyword constraint)
			: base(ref locationInfo, false)
		{
			Add = add;
			ColumnNames = columnNames;
			Constraint = constraint;
		}

		protected TdAlterOptionsAddColumnNameConstraint(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text; none of its members are assigned, so all three stay
		/// null.
		/// </summary>
		protected internal TdAlterOptionsAddColumnNameConstraint(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds an error node from a location alone: it passes true as the error flag and leaves
		/// every member null.
		/// </summary>
		protected internal TdAlterOptionsAddColumnNameConstraint(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		protected TdAlterOptionsAddColumnNameConstraint(PlainAtom node)
			: base(node)
		{
		}

		protected override int AstType
		{
			get { return TdConstants.AlterOptionsAddColumnNameConstraint; }
		}

		/// <summary>
		/// Index 1 hands the slot to the sequence, which fills it itself. Any index outside 0 to 2
		/// throws, matching SlotCount.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
				return slot.Fill(Add);
			case 1:
				return ColumnNames.Fill(ref slot);
			case 2:
				return slot.Fill(Constraint);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get { return 3; }
		}

		/// <summary>
		/// Creates the factory on first access and caches it in the static field.
		/// </summary>
		public static Factory<TdAlterOptionsAddColumnNameConstraint, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Only the column list can be replaced, and passing null keeps the current list. Both
		/// keywords are always reused, and the copy is registered through TrackCopy.
		/// </summary>
		public TdAlterOptionsAddColumnNameConstraint Copy(Sequence<SqlName,SqlComma> columnNames = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var res = TdEmit.Instance.CreateAlterOptionsAddColumnNameConstraint(Add, columnNames ?? ColumnNames, Constraint);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		protected override Compound Replace(ReplacerContext ctx)
		{
			// Runs each member through the replacer context and emits a new node from the results.
			return TdEmit.Instance.CreateAlterOptionsAddColumnNameConstraint(ctx.Apply(Add), ctx.Apply(ColumnNames), ctx.Apply(Constraint));
		}

		private const long uniqueKey = 639276723623393874;

		[Export(typeof(ISerializerDelegate))]
		internal class Serializer:CompoundSerializer<TdAlterOptionsAddColumnNameConstraint>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order must match the read order in CreateObject: add, then columns, then
			/// constraint.
			/// </summary>
			protected override void WriteChildren(TdAlterOptionsAddColumnNameConstraint node, SerializerContext ctx)
			{
				ctx.Write(node.Add);
				node.ColumnNames.Serialize(ctx);
				ctx.Write(node.Constraint);
			}

			protected override TdAlterOptionsAddColumnNameConstraint CreateObject(SerializerContext ctx)
			{
				return new TdAlterOptionsAddColumnNameConstraint((SqlKeyword)ctx.Read(), Sequence<SqlName,SqlComma>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
			}
		}

		private class NodeFactory:Factory<TdAlterOptionsAddColumnNameConstraint, Builder>
		{
			protected override TdAlterOptionsAddColumnNameConstraint CreateErrorNode(ref LocationInfo location)
			{
				return new TdAlterOptionsAddColumnNameConstraint(ref location);
			}

			protected override TdAlterOptionsAddColumnNameConstraint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdAlterOptionsAddColumnNameConstraint(text);
			}

			public override Builder CreateBuilder(TdAlterOptionsAddColumnNameConstraint node)
			{
				return new Builder(node);
			}
		}

		public class Builder:CompoundBuilder<TdAlterOptionsAddColumnNameConstraint>
		{
			public override int TypeId
			{
				get { return TdConstants.AlterOptionsAddColumnNameConstraint; }
			}

			private Sequence<SqlName,SqlComma> columnNames;
			private SequenceBuilder<SqlName,SqlComma> columnNamesBuilder;

			public SequenceBuilder<SqlName,SqlComma> ColumnNamesBuilder
			{
				// Creates the sequence builder lazily from the current list. Once it exists,
				// BuildImpl uses its output in preference to the plain list.
				get { return columnNamesBuilder ?? (columnNamesBuilder = CreateSequenceBuilder(columnNames)); }
			}

			public Sequence<SqlName,SqlComma> ColumnNames
			{
				get { return columnNames; }
				// Discards any pending sequence builder so that older edits cannot override the
				// newly assigned list.
				set { columnNames = value; SetModified(); columnNamesBuilder = null; }
			}

			public Builder(TdAlterOptionsAddColumnNameConstraint origin = null):base(origin)
			{
				if (origin != null)
				{
					columnNames = origin.ColumnNames;
				}
			}

			protected override TdAlterOptionsAddColumnNameConstraint BuildImpl()
			{
				// With an origin, the node is built by copying it, so its keywords survive.
				// Without one, the emitter receives only the list and the comments.
				if (Origin != null)
					return Origin.Copy(columnNamesBuilder?.Build() ?? this.columnNames, CopyTrackerToken);
				try
				{
					return TdEmit.Instance.AlterOptionsAddColumnNameConstraint(columnNamesBuilder?.Build() ?? this.columnNames, Comments);
				}
				catch (ArgumentNullException e)
				{
					// Turns a null-member failure from the emitter into the builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
