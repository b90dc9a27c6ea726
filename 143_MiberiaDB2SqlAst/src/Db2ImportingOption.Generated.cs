/*
 * Defines the syntax-tree node for a DB2 TIME_FORMAT importing option, holding a Db2Keyword and a
 * value expression. The validating constructors reject null members, while the serializer's
 * constructor overload skips that check. GetSlot exposes the two children in a fixed order,
 * keyword then value, and the serializer writes and reads them in that same order. Copy and
 * Replace rebuild the node through Db2Emit. The nested Builder edits only the value expression,
 * and when it starts from an existing node it builds a copy that keeps that node's keyword.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2TimeFormatOption : Db2ImportingOption
	{
		public readonly Db2Keyword TIME_FORMAT;

		public readonly SqlExpr Value;

		public const string NodeName = "TimeFormatOption";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723740493699L;

		[ExcludeFromCodeCoverage]
		internal Db2TimeFormatOption(Db2Keyword tIME_FORMAT, SqlExpr value)
			: this(MemberValidation(tIME_FORMAT, value) ? tIME_FORMAT : null, value, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword tIME_FORMAT, SqlExpr value)
		{
			// Only the first null member is reported: if both are null, the exception names
			// TIME_FORMAT, not Value.
			string paramName = tIME_FORMAT == null ? "TIME_FORMAT" : value == null ? "Value" : null;
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, "Db2TimeFormatOption must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected Db2TimeFormatOption(Db2Keyword tIME_FORMAT, SqlExpr value, int __filler)
			: base(0)
		{
			TIME_FORMAT = tIME_FORMAT;
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		internal Db2TimeFormatOption(Db2Keyword tIME_FORMAT, SqlExpr value, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(tIME_FORMAT, value) ? tIME_FORMAT : null, value)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2TimeFormatOption(ref LocationInfo locationInfo, Db2Keyword tIME_FORMAT, SqlExpr value)
			: base(ref locationInfo, isError: false)
		{
			TIME_FORMAT = tIME_FORMAT;
			Value = value;
		}

		/// <summary>
		/// The error-node constructors take no members, so TIME_FORMAT and Value stay null on nodes
		/// built through them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2TimeFormatOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2TimeFormatOption(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2TimeFormatOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2TimeFormatOption(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.TimeFormatOption;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indices must stay in step with SlotCount: 0 is the keyword, 1 is the value, and
			// any other index throws.
			if (index == 0)
			{
				return slot.Fill(TIME_FORMAT);
			}

			if (index == 1)
			{
				return slot.Fill(Value);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2TimeFormatOption, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public Db2TimeFormatOption Copy(SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current Value, so Copy cannot clear it. TIME_FORMAT is
			// always reused from this node.
			Db2TimeFormatOption db2TimeFormatOption = Db2Emit.Instance.CreateTimeFormatOption(TIME_FORMAT, value ?? Value);
			TrackCopy(db2TimeFormatOption, trackerTokenSource);
			return db2TimeFormatOption;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer context, and a new node is built from
			// whatever the context returns for each one.
			return Db2Emit.Instance.CreateTimeFormatOption(ctx.Apply(TIME_FORMAT), ctx.Apply(Value));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2TimeFormatOption, Builder>
		{
			protected override Db2TimeFormatOption CreateErrorNode(ref LocationInfo location)
			{
				return new Db2TimeFormatOption(ref location);
			}

			protected override Db2TimeFormatOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2TimeFormatOption(text);
			}

			public override Builder CreateBuilder(Db2TimeFormatOption node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2TimeFormatOption>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2TimeFormatOption node, SerializerContext ctx)
			{
				// Children are read back by position, so this write order must match the Read
				// order in CreateObject.
				ctx.Write(node.TIME_FORMAT);
				ctx.Write(node.Value);
			}

			protected override Db2TimeFormatOption CreateObject(SerializerContext ctx)
			{
				return new Db2TimeFormatOption((Db2Keyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2TimeFormatOption>
		{
			/// <summary>
			/// Holds either a direct SqlExpr or a nested builder for it. The builder has no member
			/// for TIME_FORMAT.
			/// </summary>
			private Member<SqlExpr> value;

			public override int TypeId => Db2Constants.TimeFormatOption;

			public SqlExpr Value
			{
				get
				{
					return value.Value;
				}
				set
				{
					// Here value is the setter argument, and the field is reached through
					// this.value.
					if (value == null)
					{
						throw new ArgumentNullException("value", "Value value can't be null.");
					}

					this.value.SetValue(value, this);
				}
			}

			public Builder(Db2TimeFormatOption origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					value.Value = origin.Value;
				}
			}

			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref value);
			}

			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				value.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetValueSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.value);
			}

			protected override Db2TimeFormatOption BuildImpl()
			{
				if (base.Origin != null)
				{
					// With an origin, the result is a copy that keeps the origin's TIME_FORMAT and
					// takes the builder's current value.
					return base.Origin.Copy(value.GetValue(), base.CopyTrackerToken);
				}

				try
				{
					return Db2Emit.Instance.TimeFormatOption(value.GetValue(), base.Comments);
				}
				catch (ArgumentNullException innerException)
				{
					// An ArgumentNullException from Db2Emit is rethrown as the builder's
					// missing-member exception, with the original kept as the inner exception.
					throw GetMissingMemberException(innerException);
				}
			}
		}
	}

}
