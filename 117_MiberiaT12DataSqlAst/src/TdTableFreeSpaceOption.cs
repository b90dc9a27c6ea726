/*
 * Represents a table option made of a FreeSpace keyword, an assignment operator, an integer
 * literal and an optional Percent keyword as an immutable syntax node. Nodes come from three
 * sources: the validating constructors, the serializer's unchecked constructor, and the error-node
 * constructors used by NodeFactory. TdEmit also builds nodes when Copy, Replace or the Builder is
 * used. GetSlot and SlotCount expose the four children in a fixed order, and WriteChildren and
 * CreateObject repeat that order. The Builder lets callers edit only the integer and the percent
 * flag.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdTableFreeSpaceOption : TdTableOption
	{
		#region Members
		public readonly TdKeyword FreeSpace;
		public readonly SqlOperator Assign;
		public readonly SqlLiteralExpr Integer;
		public readonly Option<SqlKeyword> Percent;

		#endregion
		#region Non-Node Members
		public const string NodeName = "TableFreeSpaceOption";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723624203959L;

		/// <summary>
		/// MemberValidation runs inside the chained call, so a null member throws before any field
		/// is set. It either throws or returns true, so freeSpace is always passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdTableFreeSpaceOption(TdKeyword freeSpace, SqlOperator assign, SqlLiteralExpr integer, Option<SqlKeyword> percent)
			: this(MemberValidation(freeSpace, assign, integer) ? freeSpace : null, assign, integer, percent, 0)
		{

		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdKeyword freeSpace, SqlOperator assign, SqlLiteralExpr integer)
		{
			// Members are checked in declaration order and only the first null is reported. With
			// FreeSpace and Integer both null, the exception names FreeSpace. Percent is an Option
			// and is not checked.
			var exceptionString = freeSpace == null ? "FreeSpace" : assign == null ? "Assign" : integer == null ? "Integer" : null;
			if (exceptionString != null)
			{
				throw new ArgumentNullException(exceptionString, $"{nameof(TdTableFreeSpaceOption)} must not contain null members.");
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// The unused int parameter only separates this unchecked overload from the validating
		/// internal one. CreateObject calls it, so stored nodes are rebuilt without validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTableFreeSpaceOption(TdKeyword freeSpace, SqlOperator assign, SqlLiteralExpr integer, Option<SqlKeyword> percent, int __filler)
		: base(0)
		{

			FreeSpace = freeSpace;
			Assign = assign;
			Integer = integer;
			Percent = percent;
		}


		[ExcludeFromCodeCoverage]
		internal TdTableFreeSpaceOption(TdKeyword freeSpace, SqlOperator assign, SqlLiteralExpr integer, Option<SqlKeyword> percent, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(freeSpace, assign, integer) ? freeSpace : null, assign, integer, percent)
		{

		}

		[ExcludeFromCodeCoverage]
		protected TdTableFreeSpaceOption(ref LocationInfo locationInfo, TdKeyword freeSpace, SqlOperator assign, SqlLiteralExpr integer, Option<SqlKeyword> percent)
			: base(ref locationInfo, false)
		{

			FreeSpace = freeSpace;
			Assign = assign;
			Integer = integer;
			Percent = percent;
		}

		[ExcludeFromCodeCoverage]
		protected TdTableFreeSpaceOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{

		}

		[ExcludeFromCodeCoverage]
		protected internal TdTableFreeSpaceOption(Sequence<PlainAtom> text)
			: base(text)
		{

		}
		/// <summary>
		/// NodeFactory uses this error-node constructor. It passes true as the error flag and sets
		/// no members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdTableFreeSpaceOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{

		}

		[ExcludeFromCodeCoverage]
		protected TdTableFreeSpaceOption(PlainAtom node)
			: base(node)
		{

		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.TableFreeSpaceOption; }
		}

		/// <summary>
		/// Indexes 0 to 3 follow the member order and must agree with SlotCount. The optional
		/// Percent fills the slot through its Option, and any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(FreeSpace);
				case 1:
					return slot.Fill(Assign);
				case 2:
					return slot.Fill(Integer);
				case 3:
					return Percent.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdTableFreeSpaceOption>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Children are written in the same order CreateObject reads them back, so changing the
			/// order on one side alone breaks reading stored nodes.
			/// </summary>
			protected override void WriteChildren(TdTableFreeSpaceOption node, SerializerContext ctx)
			{
				ctx.Write<TdKeyword>(node.FreeSpace);
				ctx.Write<SqlOperator>(node.Assign);
				ctx.Write<SqlLiteralExpr>(node.Integer);
				node.Percent.Serialize(ctx);
			}

			protected override TdTableFreeSpaceOption CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the four reads happen in the order
				// WriteChildren wrote them.
				return new TdTableFreeSpaceOption((TdKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlLiteralExpr)ctx.Read(), Option<SqlKeyword>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdTableFreeSpaceOption, Builder> Factory
		{
			// The factory is created on first access and cached in the static field, with no
			// locking.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Only Integer and Percent can be changed; FreeSpace and Assign are reused. A null integer
		/// keeps the current one. For percent, null keeps Percent, true puts in the Percent keyword
		/// and false passes an empty Option. For example, Copy(percent: false) drops an existing
		/// Percent. The copy is registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdTableFreeSpaceOption Copy(SqlLiteralExpr integer = null, bool? percent = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateTableFreeSpaceOption(
				FreeSpace,
				Assign,
				integer ?? Integer,
				percent.HasValue ? (percent.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Percent : (Option<SqlKeyword>)Option.Empty) : Percent);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child, including the optional Percent, passes through the replacer context
			// before TdEmit rebuilds the node.
			return TdEmit.Instance.CreateTableFreeSpaceOption(ctx.Apply<TdKeyword>(FreeSpace), ctx.Apply<SqlOperator>(Assign), ctx.Apply<SqlLiteralExpr>(Integer), ctx.Apply<SqlKeyword>(Percent));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdTableFreeSpaceOption, Builder>
		{
			protected override TdTableFreeSpaceOption CreateErrorNode(ref LocationInfo location)
			{
				return new TdTableFreeSpaceOption(ref location);
			}

			protected override TdTableFreeSpaceOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdTableFreeSpaceOption(text);
			}

			public override Builder CreateBuilder(TdTableFreeSpaceOption node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdTableFreeSpaceOption>
		{
			#region Members
			private BaseBuilder.Member<SqlLiteralExpr> integer;
			private bool? percent;

			#endregion
			#region Constructors

			/// <summary>
			/// Seeds the builder from an existing node. Integer is copied, and percent becomes true
			/// only when the origin has a Percent keyword; otherwise it stays null.
			/// </summary>
			public Builder(TdTableFreeSpaceOption origin = null): base(origin)
			{
				if (origin != null)
				{
					integer.Value = origin.Integer;
					if (origin.Percent.HasValue)
					{
						percent = origin.Percent.HasValue;
					}
				}
			}

			#endregion
			#region Properties

			public override int TypeId
			{
				get { return TdConstants.TableFreeSpaceOption; }
			}

			public SqlLiteralExpr Integer
			{
				get { return integer.Value; }
				// Null is rejected here because Integer is a required member.
				set { this.integer.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Integer value can't be null."), this); }
			}

			public TBuilder GetIntegerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref integer);
			}

			public void SetIntegerBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
			{
				this.integer.SetBuilder(builder, this);
			}

			public MemberProxy<SqlLiteralExpr> GetIntegerSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.integer);
			}
			public bool? Percent
			{
				get { return percent; }
				set { this.percent = value; this.SetModified(); }
			}

			#endregion
			#region Builder Methods

			/// <summary>
			/// With an origin, the node is copied, so a null percent keeps the origin's Percent.
			/// Without one, TdEmit builds a new node with the collected comments. Any
			/// ArgumentNullException from that call becomes the builder's missing-member exception.
			/// </summary>
			protected override TdTableFreeSpaceOption BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(integer.GetValue(), percent, CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdEmit.Instance.TableFreeSpaceOption(integer.GetValue(), percent, Comments);
					}
					catch (ArgumentNullException e)
					{
						throw this.GetMissingMemberException(e);
					}
				}
			}
			#endregion
		}

		#endregion
	}
}
