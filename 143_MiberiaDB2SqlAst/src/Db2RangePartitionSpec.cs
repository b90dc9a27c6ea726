// Added: the first commit uses this node class (Db2Emit.CreateRangePartitionSpec, Db2Constants.RangePartitionSpec, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// (partition expressions) (partition elements) of PARTITION BY RANGE.
	/// </summary>
	public class Db2RangePartitionSpec : Db2Compound
	{
		/// <summary>
		/// Lpar and Rpar enclose the partition expressions, and Lpar2 and Rpar2 enclose the
		/// partition elements. MemberValidation checks only these four punctuators; it does not
		/// check the two sequences.
		/// </summary>
		public readonly SqlPunctuator Lpar;
		public readonly Sequence<SqlOrderDirection, SqlComma> PartitionExpression;
		public readonly SqlPunctuator Rpar;
		public readonly SqlPunctuator Lpar2;
		public readonly Sequence<Db2PartitionElement, SqlComma> PartitionElement;
		public readonly SqlPunctuator Rpar2;

		public const string NodeName = "RangePartitionSpec";

		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key, which identifies the serializer delegate for this node type.
		/// </summary>
		private const long uniqueKey = 639276723799143020L;

		/// <summary>
		/// Checks the four punctuators and then chains to the filler constructor. The trailing 0
		/// only picks that overload; it carries no value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2RangePartitionSpec(SqlPunctuator lpar, Sequence<SqlOrderDirection, SqlComma> partitionExpression, SqlPunctuator rpar, SqlPunctuator lpar2, Sequence<Db2PartitionElement, SqlComma> partitionElement, SqlPunctuator rpar2)
			: this(MemberValidation(lpar, rpar, lpar2, rpar2) ? lpar : null, partitionExpression, rpar, lpar2, partitionElement, rpar2, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, SqlPunctuator rpar, SqlPunctuator lpar2, SqlPunctuator rpar2)
		{
			// The chain stops at the first null it meets. For example, if lpar is set and both
			// rpar and rpar2 are null, the result is "Rpar".
			string missing =
				lpar == null ? "Lpar" :
				rpar == null ? "Rpar" :
				lpar2 == null ? "Lpar2" :
				rpar2 == null ? "Rpar2" :
				null;
			if (missing != null)
			{
				// The member name becomes the exception's ParamName. Builder.BuildImpl catches
				// this exception type and passes it to GetMissingMemberException.
				throw new ArgumentNullException(missing, "Db2RangePartitionSpec must not contain null members.");
			}
			// Returning true lets the check sit inside the constructor chain's ternary, where lpar
			// is passed on unchanged. The null branch of that ternary is never taken, because a
			// failed check throws first.
			return true;
		}

		/// <summary>
		/// Assigns the members without any checks. The deserializer and the validating constructor
		/// above both reach the node through this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2RangePartitionSpec(SqlPunctuator lpar, Sequence<SqlOrderDirection, SqlComma> partitionExpression, SqlPunctuator rpar, SqlPunctuator lpar2, Sequence<Db2PartitionElement, SqlComma> partitionElement, SqlPunctuator rpar2, int __filler)
			: base(0)
		{
			Lpar = lpar;
			PartitionExpression = partitionExpression;
			Rpar = rpar;
			Lpar2 = lpar2;
			PartitionElement = partitionElement;
			Rpar2 = rpar2;
		}

		/// <summary>
		/// Works like the first constructor but also keeps the source location. Validation runs in
		/// the this(...) arguments, so it happens before any field is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2RangePartitionSpec(SqlPunctuator lpar, Sequence<SqlOrderDirection, SqlComma> partitionExpression, SqlPunctuator rpar, SqlPunctuator lpar2, Sequence<Db2PartitionElement, SqlComma> partitionElement, SqlPunctuator rpar2, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, rpar, lpar2, rpar2) ? lpar : null, partitionExpression, rpar, lpar2, partitionElement, rpar2)
		{
		}

		/// <summary>
		/// Passing false to base marks the node as valid rather than as an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2RangePartitionSpec(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlOrderDirection, SqlComma> partitionExpression, SqlPunctuator rpar, SqlPunctuator lpar2, Sequence<Db2PartitionElement, SqlComma> partitionElement, SqlPunctuator rpar2)
			: base(ref locationInfo, false)
		{
			Lpar = lpar;
			PartitionExpression = partitionExpression;
			Rpar = rpar;
			Lpar2 = lpar2;
			PartitionElement = partitionElement;
			Rpar2 = rpar2;
		}

		[ExcludeFromCodeCoverage]
		protected Db2RangePartitionSpec(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// NodeFactory uses this to build an error node from raw text atoms.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2RangePartitionSpec(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// NodeFactory uses this for a located error: isError is true and every member stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2RangePartitionSpec(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2RangePartitionSpec(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Must equal Builder.TypeId so that built and parsed nodes report the same type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.RangePartitionSpec;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 6.
			switch (index)
			{
				case 0:
					return slot.Fill(Lpar);
				case 1:
					// Sequence members fill the slot through their own Fill, not through
					// slot.Fill.
					return PartitionExpression.Fill(ref slot);
				case 2:
					return slot.Fill(Rpar);
				case 3:
					return slot.Fill(Lpar2);
				case 4:
					return PartitionElement.Fill(ref slot);
				case 5:
					return slot.Fill(Rpar2);
				default:
					// Valid indices are 0 through SlotCount - 1, that is 0 to 5.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2RangePartitionSpec, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2RangePartitionSpec Copy(Sequence<SqlOrderDirection, SqlComma> partitionExpression = null, Sequence<Db2PartitionElement, SqlComma> partitionElement = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Builds through Db2Emit, so calling Copy() with no arguments gives an equal but
			// separate node. An empty sequence is not null, so passing one replaces the member.
			var copy = Db2Emit.Instance.CreateRangePartitionSpec(Lpar, partitionExpression ?? PartitionExpression, Rpar, Lpar2, partitionElement ?? PartitionElement, Rpar2);
			// Links the copy to this node through the optional tracker token source.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, the punctuators included, goes through ctx.Apply in slot order, so a
			// replacer can swap tokens that Copy would keep.
			return Db2Emit.Instance.CreateRangePartitionSpec(ctx.Apply(Lpar), ctx.Apply(PartitionExpression), ctx.Apply(Rpar), ctx.Apply(Lpar2), ctx.Apply(PartitionElement), ctx.Apply(Rpar2));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2RangePartitionSpec, Builder>
		{
			/// <summary>
			/// Both CreateErrorNode overloads return nodes with no members set.
			/// </summary>
			protected override Db2RangePartitionSpec CreateErrorNode(ref LocationInfo location)
			{
				return new Db2RangePartitionSpec(ref location);
			}

			protected override Db2RangePartitionSpec CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2RangePartitionSpec(text);
			}

			public override Builder CreateBuilder(Db2RangePartitionSpec node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2RangePartitionSpec>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2RangePartitionSpec node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Lpar);
				// Each sequence writes itself, so CreateObject must read it back with the matching
				// Sequence.Read at the same position.
				node.PartitionExpression.Serialize(ctx);
				ctx.Write(node.Rpar);
				ctx.Write(node.Lpar2);
				node.PartitionElement.Serialize(ctx);
				ctx.Write(node.Rpar2);
			}

			protected override Db2RangePartitionSpec CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new Db2RangePartitionSpec((SqlPunctuator)ctx.Read(), Sequence<SqlOrderDirection, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<Db2PartitionElement, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2RangePartitionSpec>
		{
			private Sequence<SqlOrderDirection, SqlComma> partitionExpression;
			private Sequence<Db2PartitionElement, SqlComma> partitionElement;

			/// <summary>
			/// Without an origin, both sequences start as null and must be set before BuildImpl is
			/// called.
			/// </summary>
			public Builder(Db2RangePartitionSpec origin = null) : base(origin)
			{
				if (origin != null)
				{
					partitionExpression = origin.PartitionExpression;
					partitionElement = origin.PartitionElement;
				}
			}

			public override int TypeId => Db2Constants.RangePartitionSpec;

			public Sequence<SqlOrderDirection, SqlComma> PartitionExpression
			{
				get => partitionExpression;
				set
				{
					partitionExpression = value;
					// Marks the builder as changed on every assignment, even when the new value
					// equals the old one.
					SetModified();
				}
			}

			public Sequence<Db2PartitionElement, SqlComma> PartitionElement
			{
				get => partitionElement;
				set
				{
					partitionElement = value;
					SetModified();
				}
			}

			protected override Db2RangePartitionSpec BuildImpl()
			{
				// With an origin, the build goes through Copy, so a sequence set to null falls
				// back to the origin's value. For example, setting PartitionExpression = null
				// still builds with the origin's expressions.
				if (Origin != null)
				{
					return Origin.Copy(partitionExpression, partitionElement, CopyTrackerToken);
				}
				try
				{
					// Only the two sequences and Comments are passed. A null member raises
					// ArgumentNullException, which is rethrown as the missing-member exception.
					return Db2Emit.Instance.RangePartitionSpec(partitionExpression, partitionElement, Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
