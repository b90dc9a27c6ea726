/*
 * Represents a CLOSE cursor statement as an immutable node with a keyword and a value, tagged with
 * a cursor category and an element kind. Validating constructors reject null members, and the
 * filler constructor, used by the serializer, skips that check. Copy, Replace and
 * Builder.BuildImpl emit new nodes through SqlEmit. The children keep the order Close, Value in
 * GetSlot, WriteChildren and CreateObject.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	[CategoryAttribute("Statement - Cursors", true, false)]
	[GrammarElementAttribute("CLOSE", true, false)]
	public class SqlCloseStatement :
		SqlStat,
		ISqlTopLevelStatement,
		ISqlCursorUsage
	{
		public readonly SqlKeyword Close;
		public readonly SqlCloseStatementValue Value;

		public const string NodeName = "CloseStatement";

		private static SqlCloseStatement.NodeFactory factory;
		private const long uniqueKey = 639276723486226336L;

		/// <summary>
		/// Both values are fixed: every instance reports "CURSORS" and ElementKind.Close, whatever
		/// its members hold.
		/// </summary>
		public string CodeUnitCategory { get; } = "CURSORS"; public ElementKind GetElementKind() { return ElementKind.Close; }
		/// <summary>
		/// Validation happens inside the conditional because the initializer cannot contain
		/// statements. It returns true or throws, so close is always forwarded unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCloseStatement(SqlKeyword close, SqlCloseStatementValue value)
			: this((!SqlCloseStatement.MemberValidation(close, value)) ? null : close, value, 0)
		{
		}

		/// <summary>
		/// Checks Close before Value and names only the first null one. If both are null, the
		/// exception names Close.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword close, SqlCloseStatementValue value)
		{
			string text = (object)close == null ? "Close" : ((object)value == null ? "Value" : null);
			if (text != null)
			{
				throw new ArgumentNullException(text, "SqlCloseStatement must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Assigns both members without validation. The int parameter only selects this overload,
		/// and base(0) gives no location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCloseStatement(SqlKeyword close, SqlCloseStatementValue value, int __filler)
			: base(0)
		{
			this.Close = close;
			this.Value = value;
		}

		/// <summary>
		/// Validates the members, then records the location with isError set to false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCloseStatement(SqlKeyword close, SqlCloseStatementValue value, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, (!SqlCloseStatement.MemberValidation(close, value)) ? null : close, value)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlCloseStatement(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword close, SqlCloseStatementValue value)
			: base(ref locationInfo, false)
		{
			this.Close = close;
			this.Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected SqlCloseStatement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node from text atoms. Close and Value stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlCloseStatement(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a location. Neither member is assigned, so both read as null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlCloseStatement(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlCloseStatement(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}

			[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.CloseStatement;
			}
		}

			/// <summary>
			/// Index 0 yields Close and 1 yields Value. Any other index throws ArgumentException,
			/// consistent with a SlotCount of 2.
			/// </summary>
			[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
			case 0:
								return slot.Fill(this.Close);
			case 1:
								return slot.Fill(this.Value);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

			[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

			/// <summary>
			/// Creates the NodeFactory on first use and returns the same instance afterwards.
			/// </summary>
			[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SqlCloseStatement, SqlCloseStatement.Builder> Factory
		{
			get
			{
				return SqlCloseStatement.factory ?? (SqlCloseStatement.factory = new SqlCloseStatement.NodeFactory());
			}
		}

			/// <summary>
			/// Keeps the Close keyword and replaces Value only when a non-null value is passed.
			/// Copy() therefore duplicates the node, and Copy(v) swaps just the value. TrackCopy
			/// records the link to this node.
			/// </summary>
			[ExcludeFromCodeCoverage]
		public SqlCloseStatement Copy(SqlCloseStatementValue value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlCloseStatement sqlCloseStatement = Miberia.AnsiSql.AST.SqlEmit.Instance.CreateCloseStatement(this.Close, value ?? this.Value);
			base.TrackCopy(sqlCloseStatement, trackerTokenSource);
			return sqlCloseStatement;
		}

			/// <summary>
			/// Applies the replacer to Close, then to Value, and emits a new statement from the
			/// results.
			/// </summary>
			[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return Miberia.AnsiSql.AST.SqlEmit.Instance.CreateCloseStatement(ctx.Apply<SqlKeyword>(this.Close), ctx.Apply<SqlCloseStatementValue>(this.Value));
		}
		/// <summary>
		/// Provides Factory with error nodes, from a location or from text, and with builders
		/// seeded from a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private new class NodeFactory : Zenletia.Common.AST.Factory<SqlCloseStatement, SqlCloseStatement.Builder>
		{
			protected override SqlCloseStatement CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new SqlCloseStatement(ref location);
			}

			protected override SqlCloseStatement CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SqlCloseStatement(text);
			}

			public override SqlCloseStatement.Builder CreateBuilder(SqlCloseStatement node)
			{
				return new SqlCloseStatement.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal new class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlCloseStatement>
		{
			public override long Key
			{
				get
				{
					return 639276723486226336L;
				}
			}

			/// <summary>
			/// Writes Close then Value. CreateObject reads them in that same order through
			/// left-to-right argument evaluation.
			/// </summary>
			protected override void WriteChildren(SqlCloseStatement node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Close);
				ctx.Write<SqlCloseStatementValue>(node.Value);
			}

			/// <summary>
			/// Uses the filler constructor, so deserialized statements are not checked for null
			/// members.
			/// </summary>
			protected override SqlCloseStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SqlCloseStatement((SqlKeyword)((object)ctx.Read()), (SqlCloseStatementValue)((object)ctx.Read()), 0);
			}
		}
		/// <summary>
		/// Only Value is editable. The Close keyword is not a builder member.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCloseStatement>
		{
			private Zenletia.Common.AST.BaseBuilder.Member<SqlCloseStatementValue> value;

			public Builder(SqlCloseStatement origin = null)
				: base(origin)
			{
				// Copies Value from the origin. BuildImpl will then copy the origin rather than
				// emit a fresh node.
				if ((object)origin != null)
				{
					this.value.Value = origin.Value;
				}
			}

			public override int TypeId
			{
				get
				{
					return SqlConstants.CloseStatement;
				}
			}

			public SqlCloseStatementValue Value
			{
				get
				{
					return this.value.Value;
				}
				set
				{
					// A null value throws before the member changes.
					this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
				}
			}

			public TBuilder GetValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlCloseStatementValue
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Passes the value field by reference to the base GetBuilder, so the returned
				// builder is bound to that member.
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlCloseStatementValue, TNode, TBuilder>(factory, ref this.value);
			}

			public void SetValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlCloseStatementValue
			{
				this.value.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<SqlCloseStatementValue> GetValueSlot()
			{
				// The delegate returns a reference to the value field, letting the proxy update it
				// in place.
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlCloseStatement.Builder, SqlCloseStatementValue>(this, delegate(SqlCloseStatement.Builder builder)
				{
					return ref builder.value;
				});
			}

			/// <summary>
			/// With an origin, the result is Origin.Copy with the current value and the
			/// copy-tracker token. Otherwise SqlEmit.CloseStatement builds from the value and
			/// comments, and an ArgumentNullException is rethrown as the base builder's
			/// missing-member exception.
			/// </summary>
			protected override SqlCloseStatement BuildImpl()
			{
				if ((object)base.Origin != null)
				{
					return base.Origin.Copy(this.value.GetValue(), base.CopyTrackerToken);
				}
				try
				{
					return Miberia.AnsiSql.AST.SqlEmit.Instance.CloseStatement(this.value.GetValue(), base.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw base.GetMissingMemberException(ex);
				}
			}
		}
	}
}
