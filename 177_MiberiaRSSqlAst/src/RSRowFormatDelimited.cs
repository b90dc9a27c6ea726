/*
 * Models a delimited row format clause as an immutable node with five children: the Delimited
 * keyword, a lines-or-fields keyword, the Terminated keyword, By, and a literal delimiter. The
 * internal constructors null-check every member before chaining to protected constructors that
 * only assign fields. The serializer's read path and the error-node constructors skip that check.
 * Tree walks read the children by index through GetSlot, and Copy and Replace build new nodes
 * through RSEmit instead of changing this one. The nested Builder edits only the lines-or-fields
 * keyword and the delimiter, then builds either a copy of its origin or a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.RS.Sql.Ast
{
	// RSRowFormatDelimited: RSCompound
	//	(0) (Mandatory) Delimited: RSKeyword
	//	(1) (Mandatory) LinesOrFields: RSLinesOrFieldsKeyword
	//	(2) (Mandatory) Terminated: RSKeyword
	//	(3) (Mandatory) By: SqlKeyword
	//	(4) (Mandatory) Delimiter: SqlLiteralExpr
	public class RSRowFormatDelimited
	: RSRowFormatOption
	{
		/// <summary>
		/// Hides the base NodeName, so the value read depends on the static type it is read
		/// through.
		/// </summary>
		public new const string NodeName = "RowFormatDelimited";

		/// <summary>
		/// Created on the first access to Factory and reused by every later access.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Used only as the Key of the nested Serializer.
		/// </summary>
		private const long uniqueKey = 639276723832818873;

		/// <summary>
		/// The children are readonly and fixed at construction, so changing one means going through
		/// Copy, Replace or a Builder.
		/// </summary>
		public readonly RSKeyword Delimited;
		public readonly RSLinesOrFieldsKeyword LinesOrFields;
		public readonly RSKeyword Terminated;
		public readonly Miberia.AnsiSql.AST.SqlKeyword By;
		public readonly Miberia.AnsiSql.AST.SqlLiteralExpr Delimiter;

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null member throws before
		/// any field is assigned. It returns true whenever it returns, so the ternary always passes
		/// delimited through and its null branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSRowFormatDelimited(RSKeyword delimited, RSLinesOrFieldsKeyword linesOrFields, RSKeyword terminated, Miberia.AnsiSql.AST.SqlKeyword by, Miberia.AnsiSql.AST.SqlLiteralExpr delimiter)
			: this(MemberValidation(delimited, linesOrFields, terminated, by, delimiter) ? delimited : null, linesOrFields, terminated, by, delimiter, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(RSKeyword delimited, RSLinesOrFieldsKeyword linesOrFields, RSKeyword terminated, Miberia.AnsiSql.AST.SqlKeyword by, Miberia.AnsiSql.AST.SqlLiteralExpr delimiter)
		{
			// The members are checked in slot order and only the first null one is reported; with
			// Terminated and Delimiter both null, for example, the exception names Terminated.
			string missingMember = delimited is null ? "Delimited"
				: linesOrFields is null ? "LinesOrFields"
				: terminated is null ? "Terminated"
				: by is null ? "By"
				: delimiter is null ? "Delimiter"
				: null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "RSRowFormatDelimited must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The trailing int is never read and only gives this constructor a different signature
		/// from the validating internal one with the same five members. This path assigns the
		/// fields without any null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSRowFormatDelimited(RSKeyword delimited, RSLinesOrFieldsKeyword linesOrFields, RSKeyword terminated, Miberia.AnsiSql.AST.SqlKeyword by, Miberia.AnsiSql.AST.SqlLiteralExpr delimiter, int __filler) : base(0)
		{
			Delimited = delimited;
			LinesOrFields = linesOrFields;
			Terminated = terminated;
			By = by;
			Delimiter = delimiter;
		}

		/// <summary>
		/// Runs the same validation as the first constructor, then records the source location
		/// through the location-aware protected constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSRowFormatDelimited(RSKeyword delimited, RSLinesOrFieldsKeyword linesOrFields, RSKeyword terminated, Miberia.AnsiSql.AST.SqlKeyword by, Miberia.AnsiSql.AST.SqlLiteralExpr delimiter, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(delimited, linesOrFields, terminated, by, delimiter) ? delimited : null, linesOrFields, terminated, by, delimiter)
		{
		}

		/// <summary>
		/// Passes isError false to the base, so the node is well formed and has a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSRowFormatDelimited(ref LocationInfo locationInfo, RSKeyword delimited, RSLinesOrFieldsKeyword linesOrFields, RSKeyword terminated, Miberia.AnsiSql.AST.SqlKeyword by, Miberia.AnsiSql.AST.SqlLiteralExpr delimiter) : base(ref locationInfo, false)
		{
			Delimited = delimited;
			LinesOrFields = linesOrFields;
			Terminated = terminated;
			By = by;
			Delimiter = delimiter;
		}

		[ExcludeFromCodeCoverage]
		protected RSRowFormatDelimited(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text for NodeFactory, and leaves every child field null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal RSRowFormatDelimited(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Builds an error node from a location for NodeFactory: isError is true and all five child
		/// fields stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal RSRowFormatDelimited(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected RSRowFormatDelimited(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => RSConstants.RowFormatDelimited;

		/// <summary>
		/// Maps indexes 0 to 4 to the children in the order listed above the class, and each cast
		/// picks a Slot.Fill overload, with only Delimiter filled as a compound. Any other index
		/// throws, so SlotCount must stay at 5 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill((Atom)Delimited);
				case 1:
					return slot.Fill((Atom)LinesOrFields);
				case 2:
					return slot.Fill((Atom)Terminated);
				case 3:
					return slot.Fill((Atom)By);
				case 4:
					return slot.Fill((ICompound)Delimiter);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		[ExcludeFromCodeCoverage]
		public static Factory<RSRowFormatDelimited, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Only LinesOrFields and Delimiter can be swapped, and a null argument keeps the current
		/// value, so neither can be cleared this way. The three keyword children are always reused
		/// unchanged, and the new node is registered through TrackCopy with the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSRowFormatDelimited Copy(RSLinesOrFieldsKeyword linesOrFields = null, Miberia.AnsiSql.AST.SqlLiteralExpr delimiter = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			RSRowFormatDelimited copy = RSEmit.Instance.CreateRowFormatDelimited(Delimited, linesOrFields is null ? LinesOrFields : linesOrFields, Terminated, By, delimiter ?? Delimiter);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer to each child in slot order and builds a new node from the results,
		/// leaving this node unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return RSEmit.Instance.CreateRowFormatDelimited(ctx.Apply<RSKeyword>(Delimited), ctx.Apply<RSLinesOrFieldsKeyword>(LinesOrFields), ctx.Apply<RSKeyword>(Terminated), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(By), ctx.Apply<Miberia.AnsiSql.AST.SqlLiteralExpr>(Delimiter));
		}

		/// <summary>
		/// Creates error nodes from a location or from raw text, and wraps an existing node in a
		/// Builder that takes it as origin.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSRowFormatDelimited, Builder>
		{
			protected override RSRowFormatDelimited CreateErrorNode(ref LocationInfo location)
			{
				return new RSRowFormatDelimited(ref location);
			}

			protected override RSRowFormatDelimited CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSRowFormatDelimited(text);
			}

			public override Builder CreateBuilder(RSRowFormatDelimited node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate so that composition through
		/// System.ComponentModel.Composition can find it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<RSRowFormatDelimited>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the children in slot order, and CreateObject reads them back in the same
			/// order. The two lists must change together, or the read values get cast to the wrong
			/// types.
			/// </summary>
			protected override void WriteChildren(RSRowFormatDelimited node, SerializerContext ctx)
			{
				ctx.Write<RSKeyword>(node.Delimited);
				ctx.Write<RSLinesOrFieldsKeyword>(node.LinesOrFields);
				ctx.Write<RSKeyword>(node.Terminated);
				ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.By);
				ctx.Write<Miberia.AnsiSql.AST.SqlLiteralExpr>(node.Delimiter);
			}

			/// <summary>
			/// Goes through the unvalidated constructor, so no null check is made on the values
			/// read.
			/// </summary>
			protected override RSRowFormatDelimited CreateObject(SerializerContext ctx)
			{
				return new RSRowFormatDelimited((RSKeyword)ctx.Read(), (RSLinesOrFieldsKeyword)ctx.Read(), (RSKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlLiteralExpr)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Exposes only the lines-or-fields keyword and the delimiter. The delimiter member can
		/// hold either a finished node or a nested builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSRowFormatDelimited>
		{
			private RSLinesOrFieldsKeyword linesOrFields;
			private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlLiteralExpr> delimiter;

			/// <summary>
			/// With an origin, both editable members start from the origin's values, so a builder
			/// left untouched reproduces that node.
			/// </summary>
			public Builder(RSRowFormatDelimited origin = null) : base(origin)
			{
				if (origin is not null)
				{
					linesOrFields = origin.LinesOrFields;
					delimiter.Value = origin.Delimiter;
				}
			}

			public override int TypeId => RSConstants.RowFormatDelimited;

			public RSLinesOrFieldsKeyword LinesOrFields
			{
				get { return linesOrFields; }
				set
				{
					// Null is refused only when the builder has no origin. With an origin, null is
					// accepted and the Copy in BuildImpl then keeps the origin's LinesOrFields.
					if (Origin is null && value is null)
					{
						throw new ArgumentNullException("value", "LinesOrFields value can't be null.");
					}
					linesOrFields = value;
					SetModified();
				}
			}

			public Miberia.AnsiSql.AST.SqlLiteralExpr Delimiter
			{
				get { return delimiter.Value; }
				// Null is refused whether or not the builder has an origin.
				set { delimiter.SetValue(value ?? throw new ArgumentNullException("value", "Delimiter value can't be null."), this); }
			}

			/// <summary>
			/// Gets a builder for the delimiter from the given factory, kept in the same member
			/// field that SetDelimiterBuilder and GetDelimiterSlot use.
			/// </summary>
			public TBuilder GetDelimiterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlLiteralExpr, TNode, TBuilder>(factory, ref delimiter);
			}

			public void SetDelimiterBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr
			{
				delimiter.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlLiteralExpr>)builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlLiteralExpr> GetDelimiterSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlLiteralExpr>(this, builder => ref builder.delimiter);
			}

			/// <summary>
			/// With an origin, the result is a Copy that takes the builder's two editable members.
			/// Without one, a fresh node is created from those two members plus the builder's
			/// Comments, and any ArgumentNullException from that step is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override RSRowFormatDelimited BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(linesOrFields, delimiter.GetValue(), CopyTrackerToken);
				}
				try
				{
					return RSEmit.Instance.RowFormatDelimited(linesOrFields, delimiter.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
