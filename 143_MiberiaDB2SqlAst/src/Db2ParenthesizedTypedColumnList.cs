// Added: the first commit uses this node class (Db2Emit.CreateParenthesizedTypedColumnList, Db2Constants.ParenthesizedTypedColumnList, the delegate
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
	/// (column type, ...): the fields of a ROW data type.
	/// </summary>
	public class Db2ParenthesizedTypedColumnList : Db2Compound
	{
		public readonly SqlPunctuator Lpar;
		public readonly Sequence<Db2Column, SqlComma> Columns;
		public readonly SqlPunctuator Rpar;

		public const string NodeName = "ParenthesizedTypedColumnList";

		private static NodeFactory factory;
		private const long uniqueKey = 639276723799143021L;

		/// <summary>
		/// Validating entry point. MemberValidation runs inside the this(...) argument list, so it
		/// throws before any field is set. It either returns true or throws, so lpar is always
		/// passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ParenthesizedTypedColumnList(SqlPunctuator lpar, Sequence<Db2Column, SqlComma> columns, SqlPunctuator rpar)
			: this(MemberValidation(lpar, rpar) ? lpar : null, columns, rpar, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, SqlPunctuator rpar)
		{
			// For example, with lpar present and rpar null the ArgumentNullException names "Rpar".
			// With both null it names "Lpar". Columns is not part of this check and is passed on
			// as given.
			string missing =
				lpar == null ? "Lpar" :
				rpar == null ? "Rpar" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2ParenthesizedTypedColumnList must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int argument only separates this unchecked overload from the validating one.
		/// Serializer.CreateObject passes 0 here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ParenthesizedTypedColumnList(SqlPunctuator lpar, Sequence<Db2Column, SqlComma> columns, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			Lpar = lpar;
			Columns = columns;
			Rpar = rpar;
		}

		/// <summary>
		/// Runs the same null check as the plain validating constructor, then chains to the
		/// overload that records a source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ParenthesizedTypedColumnList(SqlPunctuator lpar, Sequence<Db2Column, SqlComma> columns, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : null, columns, rpar)
		{
		}

		/// <summary>
		/// Passes isError false to the base, so the result is a well-formed node that also carries
		/// its location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ParenthesizedTypedColumnList(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<Db2Column, SqlComma> columns, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Lpar = lpar;
			Columns = columns;
			Rpar = rpar;
		}

		/// <summary>
		/// Sets no members, so Lpar, Columns and Rpar stay null; the base records the given error
		/// flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ParenthesizedTypedColumnList(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2ParenthesizedTypedColumnList(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Used by NodeFactory for error nodes: the base gets isError true and all three members
		/// stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2ParenthesizedTypedColumnList(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2ParenthesizedTypedColumnList(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.ParenthesizedTypedColumnList;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 3.
			switch (index)
			{
				case 0:
					return slot.Fill(Lpar);
				case 1:
					// The sequence fills the slot itself, so the whole column list, commas
					// included, counts as slot 1.
					return Columns.Fill(ref slot);
				case 2:
					return slot.Fill(Rpar);
				default:
					// Any index outside 0 to 2 throws.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// Created lazily without a lock. Concurrent first calls may each create a factory, and the
		/// last assignment is kept.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2ParenthesizedTypedColumnList, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2ParenthesizedTypedColumnList Copy(Sequence<Db2Column, SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// columns ?? Columns means a null argument keeps the current list, so Copy cannot set
			// Columns to null. Lpar and Rpar always come from this node.
			var copy = Db2Emit.Instance.CreateParenthesizedTypedColumnList(Lpar, columns ?? Columns, Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, every child goes through the replacer, both parentheses included, so a
			// replacer can swap them too.
			return Db2Emit.Instance.CreateParenthesizedTypedColumnList(ctx.Apply(Lpar), ctx.Apply(Columns), ctx.Apply(Rpar));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2ParenthesizedTypedColumnList, Builder>
		{
			protected override Db2ParenthesizedTypedColumnList CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ParenthesizedTypedColumnList(ref location);
			}

			protected override Db2ParenthesizedTypedColumnList CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ParenthesizedTypedColumnList(text);
			}

			public override Builder CreateBuilder(Db2ParenthesizedTypedColumnList node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2ParenthesizedTypedColumnList>
		{
			/// <summary>
			/// This key identifies the node type in serialized data. It must stay distinct from the
			/// other exported serializers' keys and unchanged for stored trees to read back.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2ParenthesizedTypedColumnList node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Lpar);
				// Sequence serialization pairs with Sequence<Db2Column, SqlComma>.Read in
				// CreateObject, so the two must stay symmetric.
				node.Columns.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override Db2ParenthesizedTypedColumnList CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new Db2ParenthesizedTypedColumnList((SqlPunctuator)ctx.Read(), Sequence<Db2Column, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2ParenthesizedTypedColumnList>
		{
			/// <summary>
			/// The builder holds only the column list, never the parentheses.
			/// </summary>
			private Sequence<Db2Column, SqlComma> columns;

			public Builder(Db2ParenthesizedTypedColumnList origin = null) : base(origin)
			{
				if (origin != null)
				{
					columns = origin.Columns;
				}
			}

			public override int TypeId => Db2Constants.ParenthesizedTypedColumnList;

			public Sequence<Db2Column, SqlComma> Columns
			{
				get => columns;
				set
				{
					columns = value;
					SetModified();
				}
			}

			protected override Db2ParenthesizedTypedColumnList BuildImpl()
			{
				if (Origin != null)
				{
					// Rebuilding through the origin keeps its Lpar and Rpar and links the copy
					// through CopyTrackerToken. If columns is null here, Copy falls back to the
					// origin's Columns.
					return Origin.Copy(columns, CopyTrackerToken);
				}
				try
				{
					// Without an origin, only the columns and the builder's comments reach the
					// emitter.
					return Db2Emit.Instance.ParenthesizedTypedColumnList(columns, Comments);
				}
				catch (ArgumentNullException exception)
				{
					// Turns an ArgumentNullException raised while building into the builder's
					// missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
