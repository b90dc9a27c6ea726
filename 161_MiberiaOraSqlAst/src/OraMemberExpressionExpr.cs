using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;

    #region MemberExpressionExpr

    /// <summary>
    /// AST node for a member expression written as a level reference followed by a bracketed
    /// literal. All four parts are read-only once set, so any change goes through Copy, the Builder
    /// or Replace, each of which produces a new node.
    /// </summary>
    public class OraMemberExpressionExpr : OraMemberExpression
    {
		/// <summary>LevelRef member</summary>
		public readonly SqlName LevelRef;

		/// <summary>Lbracket member</summary>
		public readonly SqlPunctuator Lbracket;

		/// <summary>Expr member</summary>
		public readonly SqlLiteralExpr Expr;

		/// <summary>Rbracket member</summary>
		public readonly SqlPunctuator Rbracket;

		/// <summary>Name of AST node type</summary>
		public const string NodeName = @"MemberExpressionExpr";
		/// <summary>
		/// Created lazily on first access to Factory. The ??= is not synchronized, so two threads
		/// racing here may each create a factory, and the one stored last wins.
		/// </summary>
		private static NodeFactory factory = null;

		/// <summary>
		/// Unique key for serialization
		/// </summary>
		private const long uniqueKey = 639276723780115177L;

		/// <summary>
		/// Validation runs inside the constructor chaining call because it must happen before the
		/// protected constructor assigns anything. Any null part throws ArgumentNullException, so
		/// this path never yields a partly filled node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraMemberExpressionExpr(SqlName levelRef, SqlPunctuator lbracket, SqlLiteralExpr expr, SqlPunctuator rbracket)
		: this((MemberValidation(levelRef, lbracket, expr, rbracket) ? levelRef : null), lbracket, expr, rbracket, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName levelRef, SqlPunctuator lbracket, SqlLiteralExpr expr, SqlPunctuator rbracket)
		{
			// Reports only the first null part, checked in declaration order. If both LevelRef and
			// Expr are null, the exception names LevelRef.
			string nullMemberName = ((levelRef == null) ? "LevelRef" : ((lbracket == null) ? "Lbracket" : ((expr == null) ? "Expr" : ((rbracket == null) ? "Rbracket" : null))));
			if (nullMemberName != null)
			{
				// The parameter name passed here is the member name, such as "Expr", not the
				// constructor argument name.
				throw new ArgumentNullException(nullMemberName, "OraMemberExpressionExpr must not contain null members.");
			}
			// Always true when reached. The bool return exists only so the check can sit inside
			// the ternary of the chaining call.
			return true;
		}

		///<summary>Production OraMemberExpressionExpr constructor</summary>
		[ExcludeFromCodeCoverage]
		protected OraMemberExpressionExpr(SqlName levelRef, SqlPunctuator lbracket, SqlLiteralExpr expr, SqlPunctuator rbracket, int __filler)
		: base(0)
		{
			// This constructor does no null check. The serializer reaches it directly, so a stream
			// holding null children produces a node with null members.
			LevelRef = levelRef;
			Lbracket = lbracket;
			Expr = expr;
			Rbracket = rbracket;
		}

		/// <summary>
		/// Same null check as the plain internal constructor, but also records source location for
		/// the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraMemberExpressionExpr(SqlName levelRef, SqlPunctuator lbracket, SqlLiteralExpr expr, SqlPunctuator rbracket, ref LocationInfo locationInfo)
		: this(ref locationInfo, (MemberValidation(levelRef, lbracket, expr, rbracket) ? levelRef : null), lbracket, expr, rbracket)
		{
		}

		///<summary>Error message OraMemberExpressionExpr constructor</summary>
		[ExcludeFromCodeCoverage]
		protected OraMemberExpressionExpr(ref LocationInfo locationInfo, SqlName levelRef, SqlPunctuator lbracket, SqlLiteralExpr expr, SqlPunctuator rbracket)
		: base(ref locationInfo, false)
		{
			LevelRef = levelRef;
			Lbracket = lbracket;
			Expr = expr;
			Rbracket = rbracket;
		}

		///<summary>Error message OraMemberExpressionExpr constructor</summary>
		[ExcludeFromCodeCoverage]
		protected OraMemberExpressionExpr(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}

		///<summary>Internal OraMemberExpressionExpr constructor</summary>
		[ExcludeFromCodeCoverage]
		protected internal OraMemberExpressionExpr(Sequence<PlainAtom> text)
		: base(text)
		{
		}

		///<summary>Internal OraMemberExpressionExpr constructor</summary>
		[ExcludeFromCodeCoverage]
		protected internal OraMemberExpressionExpr(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

		///<summary>Internal OraMemberExpressionExpr constructor</summary>
		[ExcludeFromCodeCoverage]
		protected OraMemberExpressionExpr(PlainAtom node)
		: base(node)
		{
		}

		/// <summary>Type of current node</summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// Must return the same id as Builder.TypeId, or nodes and their builders will not
			// match by type.
			get
			{
				return OraConstants.MemberExpressionExpr;
			}
		}

		/// <summary>Used to fill slot for OraMemberExpressionExpr member at index</summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		=> index switch
			{
				0 => slot.Fill(LevelRef),
				1 => slot.Fill(Lbracket),
				2 => slot.Fill(Expr),
				3 => slot.Fill(Rbracket),
				_ => throw new ArgumentException("Index out of bounds"),
			};

		/// <summary>Count of OraMemberExpressionExpr members</summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				// Must equal the number of cases in GetSlot. Walkers ask for indexes 0 to
				// SlotCount - 1, and any other index throws.
				return 4;
			}
		}

		/// <summary>Returns the node factory for OraMemberExpressionExpr</summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraMemberExpressionExpr, Builder> Factory
		{
			get
			{
				// Error and text nodes are created only through this factory. They have no members
				// set, so their parts are null.
				return factory ??= new NodeFactory();
			}
		}

		/// <summary>OraMemberExpressionExpr node factory</summary>
		/// <remarks>Instances of this type are created through the OraMemberExpressionExpr.Factory get-only property.</remarks>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraMemberExpressionExpr, Builder>
		{
			/// <summary>Creates an error message OraMemberExpressionExpr</summary>
			[ExcludeFromCodeCoverage]
			protected override OraMemberExpressionExpr CreateErrorNode(ref LocationInfo location)
			{
				return new OraMemberExpressionExpr(ref location);
			}
			/// <summary>Creates a text AST node</summary>
			[ExcludeFromCodeCoverage]
			protected override OraMemberExpressionExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraMemberExpressionExpr(text);
			}
			/// <summary>Creates a builder from given node</summary>
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(OraMemberExpressionExpr node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// OraMemberExpressionExpr serializer class
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<OraMemberExpressionExpr>
		{
			/// <summary>
			/// Returns the unique global type ID of the node
			/// </summary>
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order must match the read order in CreateObject: LevelRef, Lbracket, Expr,
			/// Rbracket. Changing either order without the other breaks loading of saved trees.
			/// </summary>
			protected override void WriteChildren(OraMemberExpressionExpr node, SerializerContext ctx)
			{
				ctx.Write(node.LevelRef);
				ctx.Write(node.Lbracket);
				ctx.Write(node.Expr);
				ctx.Write(node.Rbracket);
			}

			protected override OraMemberExpressionExpr CreateObject(SerializerContext ctx)
			{
				// The casts throw InvalidCastException if the stream holds a different node type
				// at that position. The trailing 0 selects the constructor that skips the null
				// check.
				return new OraMemberExpressionExpr((SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlLiteralExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}

        /// <summary>OraMemberExpressionExpr node builder</summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OraMemberExpressionExpr>
        {
            /// <summary>
            /// Shared by all builders and created lazily on first use of a slot, without locking.
            /// </summary>
            private static MemberAccessor<SqlName, Builder> levelRefAccessor;
            private static MemberAccessor<SqlLiteralExpr, Builder> exprAccessor;

            /// <summary>
            /// Only LevelRef and Expr can be edited through the builder. The brackets come from
            /// Origin when copying, and are left to OraEmit when building from scratch.
            /// </summary>
            private Member<SqlName> levelRef;
            private Member<SqlLiteralExpr> expr;

            [ExcludeFromCodeCoverage]
            public Builder(OraMemberExpressionExpr origin = null): base(origin)
            {
                if (origin != null)
                {
                    // Seeds the builder with the origin's parts, so building without edits gives
                    // back an equivalent copy.
                    levelRef.Value = origin.LevelRef;
                    expr.Value = origin.Expr;
                }
            }

            /// <summary>Type of current node</summary>
            public override int TypeId
            {
                get
                {
                    return OraConstants.MemberExpressionExpr;
                }
            }

            /// <summary>Property LevelRef's value</summary>
            public SqlName LevelRef
            {
            	get
            	{
            		return levelRef.Value;
            	}
            	set
            	{
            		// Null is rejected here. This means Copy's rule that null keeps the existing
            		// value never applies to values set through this property.
            		levelRef.SetValue(value ?? throw new ArgumentNullException("value", "LevelRef value can't be null."), this);
            	}
            }

            /// <summary>Gets or creates a builder for the property LevelRef</summary>
            /// <param name="factory">Factory of the new builder</param>
            /// <typeparam name="TNode">Type of property's node</typeparam>
            /// <typeparam name="TBuilder">Type of the new builder</typeparam>
            /// <returns>Value of the property cast to the child type, or the new builder if the child didn't exist</returns>
            public TBuilder GetLevelRefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref levelRef);
            }

            /// <summary>Sets the builder as the LevelRef's value</summary>
            /// <param name="builder">Builder of the new property's value</param>
            /// <typeparam name="TNode">Type of the property's node</typeparam>
            public void SetLevelRefBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
            {
                levelRef.SetBuilder(builder, this);
            }

            /// <summary>Gets a slot for the property LevelRef</summary>
            public MemberProxy<SqlName> GetLevelRefSlot()
            {
                return CreateMemberProxy(this, levelRefAccessor ??= new MemberAccessor<SqlName, Builder>(static builder => ref builder.levelRef));
            }

            /// <summary>Property Expr's value</summary>
            public SqlLiteralExpr Expr
            {
            	get
            	{
            		return expr.Value;
            	}
            	set
            	{
            		expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
            	}
            }

            /// <summary>Gets or creates a builder for the property Expr</summary>
            /// <param name="factory">Factory of the new builder</param>
            /// <typeparam name="TNode">Type of property's node</typeparam>
            /// <typeparam name="TBuilder">Type of the new builder</typeparam>
            /// <returns>Value of the property cast to the child type, or the new builder if the child didn't exist</returns>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlLiteralExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expr);
            }

            /// <summary>Sets the builder as the Expr's value</summary>
            /// <param name="builder">Builder of the new property's value</param>
            /// <typeparam name="TNode">Type of the property's node</typeparam>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlLiteralExpr
            {
                expr.SetBuilder(builder, this);
            }

            /// <summary>Gets a slot for the property Expr</summary>
            public MemberProxy<SqlLiteralExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, exprAccessor ??= new MemberAccessor<SqlLiteralExpr, Builder>(static builder => ref builder.expr));
            }

            /// <summary>Creates a new instance of the current node type</summary>
            protected override OraMemberExpressionExpr BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Origin.Copy keeps the origin's brackets and, if a member still reads as
                    // null, its original value. CopyTrackerToken links the new node back to the
                    // original.
                    return Origin.Copy(levelRef.GetValue(), expr.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // A fresh builder has no brackets to pass. Any part still unset reaches
                        // OraEmit as null.
                        return OraEmit.Instance.MemberExpressionExpr(levelRef.GetValue(), expr.GetValue(), this.Comments);
                    }
                    catch(ArgumentNullException ex)
                    {
                        // Turns the ArgumentNullException from missing parts into the builder's
                        // missing member error.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }

		/// <summary>
		/// Copies the node
		/// </summary>
		/// <param name="levelRef">Value for new LevelRef member. If null, the existing value will be used.</param>
		/// <param name="expr">Value for new Expr member. If null, the existing value will be used.</param>
		/// <param name="trackerTokenSource">Options to track this node through the copy operation.
		/// This value is optional, use it only if you need to track the original node or its copy.
		/// Note that TrackCopy doesn't allows unsetting the token afterwards. Use <see cref="CopyTracker.CreateSource(bool)">CreateSource(false)</see> if you want to disable tracking.</param>
		[ExcludeFromCodeCoverage]
		public OraMemberExpressionExpr Copy(SqlName levelRef=null, SqlLiteralExpr expr=null, ICopyTrackerTokenSource trackerTokenSource=null)
		{
			// A null argument means "keep the current value", so this method cannot clear a
			// member. Brackets are always carried over unchanged.
			OraMemberExpressionExpr _copy = OraEmit.Instance.CreateMemberExpressionExpr(levelRef ?? this.LevelRef, this.Lbracket, expr ?? this.Expr, this.Rbracket);
			TrackCopy(_copy, trackerTokenSource);
			return _copy;
		}

		/// <summary>Replaces the node's children, generating a new instance</summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every slot goes through ctx.Apply, including the brackets, and always yields a new
			// instance.
			return OraEmit.Instance.CreateMemberExpressionExpr(ctx.Apply(LevelRef), ctx.Apply(Lbracket), ctx.Apply(Expr), ctx.Apply(Rbracket));
		}
    }
    #endregion

}
