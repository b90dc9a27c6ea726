/*
 * Represents a table value constructor as an immutable syntax-tree node with two children: a
 * keyword node and a sequence of parenthesized expressions typed with SqlComma separators. The
 * public constructors check both children for null before assigning them, and GetSlot hands the
 * two children out by index. Copy and Replace build new nodes through TSqlEmit.Instance rather
 * than changing this one. Serializer writes the two children in a fixed order and reads them back
 * in that order. Builder holds an editable expression list and, when built, either copies its
 * origin node or emits a new one.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlTableValueConstructor : TSqlCompound
	{
		/// <summary>
		/// MemberValidation runs inside the this(...) initializer because a chained constructor
		/// allows no statements before the call. It throws on a null member, so when it returns
		/// true, values passes through unchanged.
		/// </summary>
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		internal TSqlTableValueConstructor(SqlKeyword values, Sequence<SqlParenthesizedExpr, SqlComma> expressionList) : this(MemberValidation(values, expressionList) ? values : null, expressionList, 0)
		{
		}
		
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword values, Sequence<SqlParenthesizedExpr, SqlComma> expressionList)
		{
			// Each null check names the member that is missing, so Values is reported before
			// ExpressionList when both are null.
			if (values == null)
			{
				throw new System.ArgumentNullException("Values", "TSqlTableValueConstructor must not contain null members.");
			}
			if (expressionList == null)
			{
				throw new System.ArgumentNullException("ExpressionList", "TSqlTableValueConstructor must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// The unused Int32 parameter only sets this overload apart from the validating one. This
		/// path skips validation, so the deserializer at CreateObject reaches it directly.
		/// </summary>
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		protected TSqlTableValueConstructor(SqlKeyword values, Sequence<SqlParenthesizedExpr, SqlComma> expressionList, Int32 __filler) : base(0)
		{
			Values = values;
			ExpressionList = expressionList;
		}
		
		/// <summary>
		/// Validates the same way as the constructor above, but also records source location and
		/// passes isError false to the base.
		/// </summary>
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		internal TSqlTableValueConstructor(SqlKeyword values, Sequence<SqlParenthesizedExpr, SqlComma> expressionList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(values, expressionList) ? values : null, expressionList)
		{
		}
		
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		protected TSqlTableValueConstructor(ref LocationInfo locationInfo, SqlKeyword values, Sequence<SqlParenthesizedExpr, SqlComma> expressionList) : base(ref locationInfo, false)
		{
			Values = values;
			ExpressionList = expressionList;
		}
		
		/// <summary>
		/// Leaves both fields null, so nodes made this way carry only location and error state.
		/// </summary>
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		protected TSqlTableValueConstructor(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="TSqlTableValueConstructor"/> class.</summary>
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		protected internal TSqlTableValueConstructor(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="TSqlTableValueConstructor"/> class.</summary>
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		protected internal TSqlTableValueConstructor(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="TSqlTableValueConstructor"/> class.</summary>
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		protected TSqlTableValueConstructor(PlainAtom node) : base(node)
		{
		}

		public readonly SqlKeyword Values;
		public readonly Sequence<SqlParenthesizedExpr, SqlComma> ExpressionList;
		[ExcludeFromCodeCoverage]
		protected override Int32 AstType { get { return TSqlConstants.TableValueConstructor; } }

		/// <summary>
		/// Index 0 yields the keyword and index 1 lets the sequence fill the slot itself. Any other
		/// index throws, so SlotCount must stay at 2 to match the cases here.
		/// </summary>
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Values);
				case 1: return ExpressionList.Fill(ref slot);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount { get { return 2; } }

		/// <summary>
		/// Created on first read of Factory and reused for every later call.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlTableValueConstructor, TSqlTableValueConstructor.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Only the expression list can be replaced: Values is always taken from this node. Passing
		/// null, the default, keeps the current list, so Copy() with no arguments rebuilds an equal
		/// node and records the copy for tracking.
		/// </summary>
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		public TSqlTableValueConstructor Copy(Sequence<SqlParenthesizedExpr, SqlComma> expressionList = default(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlParenthesizedExpr, Miberia.AnsiSql.AST.SqlComma>), ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
		{
			var resultingNode = TSqlEmit.Instance.CreateTableValueConstructor(Values, expressionList ?? ExpressionList);
			TrackCopy(resultingNode, trackerTokenSource);
			return resultingNode;
		}

		/// <summary>
		/// Identifies this node type to the serializer through Serializer.Key. Changing it would
		/// make previously serialized data unreadable as this type.
		/// </summary>
		private const long uniqueKey = 639276723842600_601;
		public const String NodeName = "TableValueConstructor";
		/// <summary>
		/// Both children go through the replacer context first, so a replacement anywhere below
		/// this node produces a rebuilt parent.
		/// </summary>
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateTableValueConstructor(ctx.Apply(Values), ctx.Apply(ExpressionList));
		}

		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlTableValueConstructor, TSqlTableValueConstructor.Builder>
		{
			[DebuggerStepThrough]
			[ExcludeFromCodeCoverage]
			protected override TSqlTableValueConstructor CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlTableValueConstructor(ref location);
			}

			[DebuggerStepThrough]
			[ExcludeFromCodeCoverage]
			protected override TSqlTableValueConstructor CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlTableValueConstructor(text);
			}

			[DebuggerStepThrough]
			[ExcludeFromCodeCoverage]
			public override TSqlTableValueConstructor.Builder CreateBuilder(TSqlTableValueConstructor node)
			{
				return new TSqlTableValueConstructor.Builder(node);
			}
		}
		
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlTableValueConstructor>
		{
			[ExcludeFromCodeCoverage]
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order, keyword first and then the sequence, must match the read order in
			/// CreateObject.
			/// </summary>
			[DebuggerStepThrough]
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(TSqlTableValueConstructor node, SerializerContext ctx)
			{
				ctx.Write(node.Values);
				node.ExpressionList.Serialize(ctx);
			}

			[DebuggerStepThrough]
			[ExcludeFromCodeCoverage]
			protected override TSqlTableValueConstructor CreateObject(SerializerContext ctx)
			{
				// Reading goes through the non-validating constructor, so a null read back is
				// stored without a check.
				return new TSqlTableValueConstructor((SqlKeyword)ctx.Read(), Sequence<SqlParenthesizedExpr, SqlComma>.Read(ctx), 0);
			}
		}
		
		/// <summary>A builder to help with creation of TSqlTableValueConstructor nodes.</summary> 
		[DebuggerStepThrough]
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TSqlTableValueConstructor>
		{
			/// <summary>
			/// The plain list and the lazily made sequence builder are alternatives. BuildImpl
			/// prefers the builder's result when the builder exists.
			/// </summary>
			private Sequence<SqlParenthesizedExpr, SqlComma> expressionList;
			private SequenceBuilder<SqlParenthesizedExpr, SqlComma> expressionListBuilder;

			/// <summary>Initializes a new instance of <see cref="TSqlTableValueConstructor.Builder"/>.</summary>
			/// <param name="origin">The origin.</param>
			public Builder(TSqlTableValueConstructor origin = null) : base(origin)
			{
				// Without an origin the list stays null until it is set, and building then fails
				// with a missing-member error.
				if (origin == null)
				{
					return;
				}
				expressionList = origin.ExpressionList;
			}

			/// <inheritdoc/>
			public override int TypeId { get { return TSqlConstants.TableValueConstructor; } }

			/// <summary>Gets the builder instance for the ExpressionList value or node for this instance.</summary>
			/// <value>Builder instance.</value>
			public SequenceBuilder<SqlParenthesizedExpr, SqlComma> ExpressionListBuilder { get { return expressionListBuilder ?? (expressionListBuilder = CreateSequenceBuilder(expressionList)); } }

			/// <summary><para>Gets or sets the ExpressionList value or node for this instance.</para>
			/// <para>This will be invalid if not set. Setting it to null is not allowed.</para></summary>
			/// <value>ExpressionList value or node.</value>
			public Sequence<SqlParenthesizedExpr, SqlComma> ExpressionList
			{
				get
				{
					return expressionList;
				}

				// Dropping the sequence builder makes the newly assigned list win in BuildImpl.
				// Otherwise a builder made earlier from the old list would override it.
				set
				{
					this.expressionList = value;
					SetModified();
					expressionListBuilder = null;
				}
			}

			/// <inheritdoc/>
			protected override TSqlTableValueConstructor BuildImpl()
			{
				// With an origin, the built node keeps the origin's keyword and only the list can
				// change. Without one, TSqlEmit makes a fresh node that carries the builder's
				// comments.
				if (Origin != null)
				{
					return Origin.Copy(expressionListBuilder?.Build() ?? expressionList, base.CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.TableValueConstructor(expressionListBuilder?.Build() ?? expressionList, Comments);
				}
				catch (ArgumentNullException e)
				{
					// An ArgumentNullException from the emitter, for example when no list was ever
					// set, is turned into an error that names the missing member.
					throw GetMissingMemberException(e);
				}
			}
		}
	}

}
