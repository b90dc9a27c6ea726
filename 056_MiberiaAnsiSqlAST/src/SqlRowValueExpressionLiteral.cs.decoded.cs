#pragma warning disable 109
using System.Collections.Immutable;
#pragma warning restore 109


namespace Miberia.AnsiSql.AST
{
	/// <summary>Represents an SQL Expression Literal</summary>
	public class SqlRowValueExpressionLiteral : SqlRowValueExpression
	{
		/// <summary>
		///  The Literal
		/// </summary>
		public readonly SqlLiteralExpr Literal;

		/// <summary>This node class name</summary>
		public const string NodeName = "RowValueExpressionLiteral";

		/// <summary>The singleton factory</summary>
		private static SqlRowValueExpressionLiteral.NodeFactory factory;

		/// <summary>Node-specific serialization key</summary>
		private const long uniqueKey = 639276723485789091L;

		/// <summary>
		/// Validates before delegating, so a null literal throws ArgumentNullException naming
		/// "Literal" rather than building a node with an empty child.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		///<summary>internal SqlRowValueExpressionLiteral constructor comment.</summary>
		///<param name="literal">a SqlLiteralExpr instance contained by the SqlRowValueExpressionLiteral</param>
		///<exception cref="System.ArgumentNullException">literal is null</exception>
		internal SqlRowValueExpressionLiteral(SqlLiteralExpr literal)
		 : this(MemberValidation(literal) ? literal : null, 0)
		{
		}

		/// <summary>
		/// Returns true only so it can sit inside a constructor-chain expression; on null it throws
		/// instead of returning false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		private static bool MemberValidation(SqlLiteralExpr literal)
		{
			string message = ((object)literal == null ? "Literal" : null);
			if (message != null)
			{
				throw new System.ArgumentNullException(message, "SqlRowValueExpressionLiteral must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Skips validation, so the serializer and derived types can assign the child directly;
		/// callers must guarantee a non-null literal themselves.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		///<summary>For internal use only.</summary>
		protected SqlRowValueExpressionLiteral(SqlLiteralExpr literal, int __filler)
		 : base (0)
		{
			this.Literal = literal;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		///<summary>Initializes internal field only.</summary>
		internal SqlRowValueExpressionLiteral(SqlLiteralExpr literal, ref Zenletia.Common.AST.LocationInfo locationInfo)
		 : this(ref locationInfo, MemberValidation(literal) ? literal : null)
		{
		}

		/// <summary>
		/// Passes false for isError to the base, marking this as a well-formed node with a
		/// location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		///<summary>Initializes internal field and children fields.</summary>
		protected SqlRowValueExpressionLiteral(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlLiteralExpr literal)
		 : base (ref locationInfo, false)
		{
			this.Literal = literal;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected SqlRowValueExpressionLiteral(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		 : base (ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected internal SqlRowValueExpressionLiteral(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		 : base (text)
		{
		}

		/// <summary>
		/// Error-node constructor: passes true for isError and leaves Literal null, so code reading
		/// Literal must allow for null on error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		///<summary>Internal use only.</summary>
		protected internal SqlRowValueExpressionLiteral(ref Zenletia.Common.AST.LocationInfo locationInfo)
		 : base (ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected SqlRowValueExpressionLiteral(Zenletia.Common.AST.PlainAtom node)
		 : base (node)
		{
		}

		protected override int AstType
		{
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			get { return SqlConstants.RowValueExpressionLiteral; }
		}

		/// <summary>
		/// Index 0 is the only valid slot; any other index throws, matching SlotCount of 1.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			if ((index == 0))
				return slot.Fill(this.Literal);
			throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount
		{
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			get { return 1; }
		}

		/// <summary>Node factory</summary>
		public static Zenletia.Common.AST.Factory<SqlRowValueExpressionLiteral, SqlRowValueExpressionLiteral.Builder> Factory
		{
			// Lazy creation without locking; two threads may each build a factory and one is
			// discarded, which is harmless only while the factory keeps no per-instance state.
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			get { return factory ?? (factory = new SqlRowValueExpressionLiteral.NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		/// <summary>
		/// Creates a new instance of SqlRowValueExpressionLiteral with the given field values plus the values of all non-specified fields taken from this instance.
		/// </summary>
		/// <remarks>
		/// If any of the field values is null the field's value in this instance is used instead.
		/// </remarks>
		public SqlRowValueExpressionLiteral Copy(SqlLiteralExpr literal = default(SqlLiteralExpr), Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource?))
		{
			// A null argument means "keep the current literal", so Copy cannot be used to clear
			// the child.
			SqlRowValueExpressionLiteral __result = SqlEmit.Instance.CreateRowValueExpressionLiteral(literal ?? this.Literal);
			// Tracking happens after the new node exists so the tracker links the fresh instance
			// to this one.
			TrackCopy(__result, trackerTokenSource);
			return __result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		/// <summary>
		/// Creates a new instance of SqlRowValueExpressionLiteral with the given member replacements plus all the specified child replacements.
		/// </summary>
		/// <remarks>
		/// If any of the child replacements has the same key as one of this node's children, the replacement is applied and the replacement instance is used instead
		/// </remarks>
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each child goes through the context, which returns the replacement when one is
			// registered for it and otherwise the original.
			return SqlEmit.Instance.CreateRowValueExpressionLiteral(ctx.Apply<SqlLiteralExpr>(this.Literal));
		}

		private class NodeFactory : Zenletia.Common.AST.Factory<SqlRowValueExpressionLiteral, SqlRowValueExpressionLiteral.Builder>
		{
			protected override SqlRowValueExpressionLiteral CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new SqlRowValueExpressionLiteral(ref location);
			}

			protected override SqlRowValueExpressionLiteral CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SqlRowValueExpressionLiteral(text);
			}

			/// <summary>
			/// Creates the builder user by this node factory to create new tree instances.
			/// </summary>
			/// <param name="node">the builder origin</param>
			public override SqlRowValueExpressionLiteral.Builder CreateBuilder(SqlRowValueExpressionLiteral node)
			{
				return new SqlRowValueExpressionLiteral.Builder(node);
			}
		}

		/// <summary> Serialization delegate </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlRowValueExpressionLiteral>
		{
			/// <summary>
			/// This key identifies the node type in the serialized stream; changing it makes
			/// previously written data unreadable.
			/// </summary>
			public override long Key
			{
				get { return SqlRowValueExpressionLiteral.uniqueKey; }
			}

			/// <summary>
			/// Writes exactly one child; CreateObject must read the same count in the same order.
			/// </summary>
			protected override void WriteChildren(SqlRowValueExpressionLiteral node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<SqlLiteralExpr>(node.Literal);
			}

			protected override SqlRowValueExpressionLiteral CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Uses the unvalidated constructor, so whatever the stream holds is taken as the
				// literal without a null check.
				return new SqlRowValueExpressionLiteral((SqlLiteralExpr)ctx.Read(), 0);
			}
		}

		/// <summary>A building class for SqlRowValueExpressionLiteral nodes.</summary>
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlRowValueExpressionLiteral>
		{
			private Zenletia.Common.AST.BaseBuilder.Member<SqlLiteralExpr> literal;

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			///<summary>Initializes a builder instance with the given origin.</summary>
			///<param name="origin">the node to copy during building.</param>
			public Builder(SqlRowValueExpressionLiteral origin = default(SqlRowValueExpressionLiteral))
			 : base(origin)
			{
				// A builder with no origin starts with an unset literal, which BuildImpl reports
				// as a missing member.
				if ((origin != null))
				{
					this.literal.Value = origin.Literal;
				}
			}

			public override int TypeId
			{
				[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
				get { return SqlConstants.RowValueExpressionLiteral; }
			}

			/// <summary>Literal contained by the new expression</summary>
			/// <remarks>Can't be null.</remarks>
			/// <exception cref="System.ArgumentNullException">assigned value was null</exception>
			public SqlLiteralExpr Literal
			{
				[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
				get { return this.literal.Value; }
				// Rejects null on assignment, so an explicit value can never be cleared back to
				// null through this setter.
				[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
				set { this.literal.SetValue(value ?? throw new System.ArgumentNullException("value", "Literal value can't be null."), this);  }
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			///<summary>Gets the builder that's set for Literal
			///Returns null if no builder is set.</summary>
			public TBuilder GetLiteralBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
			where TNode: SqlLiteralExpr
			where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
					return this.GetBuilder(factory, ref this.literal);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			///<summary>Sets a builder to delay Literal building.</summary>
			///<param name="builder">Any builder of a SqlLiteralExpr</param>
			public void SetLiteralBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
			where TNode: SqlLiteralExpr
			{
					this.literal.SetBuilder(builder, this);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			public Zenletia.Common.AST.MemberProxy<SqlLiteralExpr> GetLiteralSlot()
			{
				// The ref-returning lambda lets the proxy read and write the builder's own member
				// field rather than a copy.
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlRowValueExpressionLiteral.Builder, SqlLiteralExpr>(this, (builder) => ref builder.literal);
			}

			protected override SqlRowValueExpressionLiteral BuildImpl()
			{
				// With an origin, builds by copying, so an unset literal falls back to the
				// origin's value through Copy's null rule.
				if ((this.Origin != null))
				{
					return this.Origin.Copy(this.literal.GetValue(), this.CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.RowValueExpressionLiteral(this.literal.GetValue());
				}
				catch (System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
