/*
 * Models a dotted SQL name as a node holding a left name, the dot operator and a right name, so a
 * chain such as a.b.c nests as ((a . b) . c). Name text and the Names list are built by recursing
 * into Left and then taking Right. Constructors, slots and the serializer all keep the same Left,
 * Dot, Right order. A Builder edits only the two names: with an origin node it copies that node
 * and keeps its dot, and without one it asks SqlEmit for a new node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST
{
	public class SqlDotName : SqlName, ISqlQualifiedName, IQualifiedNameOperand
	{
		public readonly SqlName Left;
		public readonly SqlOperator Dot;
		public readonly SqlName Right;

		public const string NodeName = "DotName";
		private static NodeFactory factory;
		const long uniqueKey = 639276723486058915;

		/// <summary>
		/// Without the Simple flag only the right part is named, and Qualified turns Simple on for
		/// that call. With Simple|Qualified on ((a . b) . c), the left part recurses to "a.b" and
		/// the result is "a.b.c". Simple alone returns just "c".
		/// </summary>
		public override string GetName(NameFormat format)
		{
			if ((format & NameFormat.Simple) == 0)
				return Right.GetName((format & NameFormat.Qualified) != 0 ? format | NameFormat.Simple : format);

			string dotText = (format & NameFormat.OverrideSeparator) != 0 ? "." : Dot.Text;

			// If it's qualified format we concatenate the left name with the new Dot and the right name..
			if ((format & NameFormat.Qualified) != 0)
				return Left.GetName(format) + dotText + Right.GetName(format);

			// Return just the Right name..
			return Right.GetName(format);
		}

		/// <summary>
		/// Yields the left part's names first, then the right part in simple form, so for ((a . b)
		/// . c) the output is in source order, ending with "c".
		/// </summary>
		public override IEnumerable<string> Names
		{
			get
			{
				foreach (var item in Left.Names)
					yield return item;

				yield return Right.GetName(NameFormat.Simple);
			}
		}

		public ISqlName GetLeftPart() => Left;

		public ISqlName GetRightPart() => Right;

		public override SqlExprName ToNameExpr()
		{
			return SqlEmit.Instance.QualifiedNameExpr(Left.ToNameExpr(), Right.ToNameExpr());
		}

		/// <summary>
		/// Validation runs inside the chained call because it must happen before the base
		/// constructor. MemberValidation either throws or returns true, so left is passed through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlDotName(SqlName left, SqlOperator dot, SqlName right)
			: this(MemberValidation(left, dot, right) ? left : null, dot, right, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlName left, SqlOperator dot, SqlName right)
		{
			// Reports the first null member found, checking in the order Left, Dot, Right.
			var failedArgument = left == null ? "Left" : dot == null ? "Dot" : right == null ? "Right" : null;
			if (failedArgument != null)
				throw new ArgumentNullException(failedArgument, "SqlDotName must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only sets this overload apart so that it can skip validation. The
		/// serializer uses it to rebuild a node from stored children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlDotName(SqlName left, SqlOperator dot, SqlName right, int __filler)
			: base(0)
		{
			this.Left = left;
			this.Dot = dot;
			this.Right = right;
		}

		[ExcludeFromCodeCoverage]
		internal SqlDotName(SqlName left, SqlOperator dot, SqlName right, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(left, dot, right) ? left : null, dot, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlDotName(ref LocationInfo locationInfo, SqlName left, SqlOperator dot, SqlName right)
			: base(ref locationInfo, false)
		{
			this.Left = left;
			this.Dot = dot;
			this.Right = right;
		}

		/// <summary>
		/// These error-node constructors leave Left, Dot and Right unset, so code that reads names
		/// must not assume they are present.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlDotName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlDotName(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlDotName(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlDotName(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.DotName; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Left);
				case 1: return slot.Fill(Dot);
				case 2: return slot.Fill(Right);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SqlDotName, Builder> Factory
		{
			// The factory is created on first access and then reused from the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public SqlDotName Copy(SqlName left = null, SqlName right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current part, and the Dot operator is always carried over
			// from this node.
			var result = SqlEmit.Instance.CreateDotName(left ?? Left, Dot, right ?? Right);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Builds a new node from the replacer's result for each child, in slot order.
			return SqlEmit.Instance.CreateDotName(ctx.Apply(Left), ctx.Apply(Dot), ctx.Apply(Right));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlDotName, Builder>
		{
			protected override SqlDotName CreateErrorNode(ref LocationInfo location)
			{
				return new SqlDotName(ref location);
			}
			protected override SqlDotName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlDotName(text);
			}
			public override Builder CreateBuilder(SqlDotName node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlDotName>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(SqlDotName node, SerializerContext ctx)
			{
				// CreateObject reads the children back in this exact order, so the two methods
				// must be changed together.
				ctx.Write(node.Left);
				ctx.Write(node.Dot);
				ctx.Write(node.Right);
			}

			protected override SqlDotName CreateObject(SerializerContext ctx)
			{
				return new SqlDotName((SqlName)ctx.Read(), (SqlOperator)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SqlDotName>
		{
			BaseBuilder.Member<SqlName> left;
			BaseBuilder.Member<SqlName> right;

			/// <summary>
			/// Seeding from the origin lets BuildImpl pass unchanged parts straight through to
			/// Copy.
			/// </summary>
			public Builder(SqlDotName origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					this.left.Value = origin.Left;
					this.right.Value = origin.Right;
				}
			}

			public override int TypeId
			{
				get { return SqlConstants.DotName; }
			}

			public SqlName Left
			{
				get { return left.Value; }
				set
				{
					// Null is rejected here because MemberValidation would also reject it at build
					// time.
					if(value == null)
						throw new ArgumentNullException("value", "Left value can't be null.");
					left.SetValue(value, this);
				}
			}

			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref left);
			}

			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				left.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetLeftSlot()
			{
				// The static lambda returns the field by reference, so the proxy reads and writes
				// the builder's own member.
				return CreateMemberProxy(this, static builder => ref builder.left);
			}

			public SqlName Right
			{
				get { return right.Value; }
				set
				{
					if(value == null)
						throw new ArgumentNullException("value", "Right value can't be null.");
					right.SetValue(value, this);
				}
			}

			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref right);
			}

			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				right.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetRightSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.right);
			}

			protected override SqlDotName BuildImpl()
			{
				// With an origin, the node is copied so its dot and tracking are kept. Without
				// one, SqlEmit creates a new node and attaches the builder's comments.
				if(Origin != null)
					return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);

				try
				{
					return SqlEmit.Instance.DotName(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
