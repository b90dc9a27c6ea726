/*
 * Defines an immutable syntax-tree node that holds a PostgreSQL after-or-before keyword and an SQL
 * expression. Public constructors check both members for null before storing them, while the
 * error-node constructors leave both unset. GetSlot exposes the two children by index in a fixed
 * order. Copy and Replace build new nodes through PgEmit. The nested Builder gathers the members
 * and either copies its origin node or emits a fresh one. The nested Serializer writes both
 * children and reads them back in that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Represent a PgAfterOrBeforeStatement
    /// </summary>
    public class PgAfterOrBeforeStatement : PgCompound
    {

        /// <summary>
        /// Both fields are assigned only by the member-taking constructors, so error nodes created
        /// from a location or from text keep them null.
        /// </summary>
        public readonly global::Miberia.Pg.Sql.Ast.PgAfterOrBeforeKeyword AfterOrBefore;
        public readonly global::Miberia.AnsiSql.AST.SqlExpr Expression;
        #region NodeName
        /// <summary>
        /// The xml element representation of this instance.
        /// </summary>
        public const string NodeName = "AfterOrBeforeStatement";
        #endregion


        /// <summary>
        /// The ternary calls MemberValidation inside the constructor initializer, so validation
        /// runs before the protected constructor runs. Because MemberValidation either throws or
        /// returns true, afterOrBefore is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAfterOrBeforeStatement(global::Miberia.Pg.Sql.Ast.PgAfterOrBeforeKeyword afterOrBefore, global::Miberia.AnsiSql.AST.SqlExpr expression)
            : this(MemberValidation(afterOrBefore, expression) ? afterOrBefore : null, expression, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.Pg.Sql.Ast.PgAfterOrBeforeKeyword afterOrBefore, global::Miberia.AnsiSql.AST.SqlExpr expression)
        {
            // AfterOrBefore is tested first, so when both arguments are null the exception names
            // AfterOrBefore.
            string missingMember =
                afterOrBefore is null ? "AfterOrBefore" :
                expression is null ? "Expression" :
                null;
            if (missingMember != null)
            {
                throw new System.ArgumentNullException(missingMember, $"PgAfterOrBeforeStatement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter exists only to give this overload a different signature from
        /// the validating one. It stores the members without checks, and the Serializer uses it for
        /// deserialized nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAfterOrBeforeStatement(global::Miberia.Pg.Sql.Ast.PgAfterOrBeforeKeyword afterOrBefore, global::Miberia.AnsiSql.AST.SqlExpr expression, int __filler)
            : base(0)
        {
			this.AfterOrBefore = afterOrBefore;
			this.Expression = expression;
        }

        /// <summary>
        /// This overload does the same null validation as the two-argument constructor and also
        /// records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAfterOrBeforeStatement(global::Miberia.Pg.Sql.Ast.PgAfterOrBeforeKeyword afterOrBefore, global::Miberia.AnsiSql.AST.SqlExpr expression, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(afterOrBefore, expression) ? afterOrBefore : null, expression)
        {
        }

        /// <summary>
        /// Passing false to the base constructor marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAfterOrBeforeStatement(ref LocationInfo locationInfo, global::Miberia.Pg.Sql.Ast.PgAfterOrBeforeKeyword afterOrBefore, global::Miberia.AnsiSql.AST.SqlExpr expression)
            : base(ref locationInfo, false)
        {
			this.AfterOrBefore = afterOrBefore;
			this.Expression = expression;
		}

        [ExcludeFromCodeCoverage]
        protected PgAfterOrBeforeStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAfterOrBeforeStatement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// This constructor builds an error node for a location: isError is true and both members
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAfterOrBeforeStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAfterOrBeforeStatement(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get => PgConstants.AfterOrBeforeStatement; }

        /// <summary>
        /// Index 0 maps to AfterOrBefore and index 1 to Expression. This order and SlotCount (2)
        /// must stay in step, and any other index throws an ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(AfterOrBefore);
                case 1: return slot.Fill(Expression);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 2; }

        /// <summary>
        /// The factory's error nodes come from the location and text constructors, and its builders
        /// wrap an existing node as their origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAfterOrBeforeStatement, Builder>
        {
            protected override PgAfterOrBeforeStatement CreateErrorNode(ref LocationInfo location)
            {
                 return new PgAfterOrBeforeStatement(ref location);
            }
            
            protected override PgAfterOrBeforeStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAfterOrBeforeStatement(text);
            }
        
            public override Builder CreateBuilder(PgAfterOrBeforeStatement node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The factory of PgAfterOrBeforeStatement
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgAfterOrBeforeStatement, Builder> Factory { get => factory ?? (factory = new NodeFactory()); }
        
        /// <summary>
        /// Copies the current instance replacing the Children specified with a non-null value
        /// </summary>
        /// <param name="afterOrBefore">Replacement for the AfterOrBefore member</param>
        /// <param name="expression">Replacement for the Expression member</param>
        /// <param name="trackerTokenSource">Replacement for the token</param>
        [ExcludeFromCodeCoverage]
        public PgAfterOrBeforeStatement Copy(global::Miberia.Pg.Sql.Ast.PgAfterOrBeforeKeyword afterOrBefore = null, global::Miberia.AnsiSql.AST.SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current member. For example, Copy(expression: e) keeps
            // this AfterOrBefore and swaps in e. TrackCopy then links the copy to this instance
            // using the optional token source.
            var copy =
                PgEmit.Instance.CreateAfterOrBeforeStatement(
                    afterOrBefore == null ? AfterOrBefore : afterOrBefore,
                    expression ?? Expression
                    );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
			// Each child is passed through the replacer context first, and the node is then
			// rebuilt from the results.
			return 
				PgEmit.Instance.CreateAfterOrBeforeStatement(
					ctx.Apply(AfterOrBefore), 
					ctx.Apply(Expression));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<global::Miberia.Pg.Sql.Ast.PgAfterOrBeforeStatement>
        {
            /// <summary>
            /// The keyword is held as a plain value. The expression is held in a Member wrapper,
            /// which can carry either a value or a nested builder.
            /// </summary>
            private global::Miberia.Pg.Sql.Ast.PgAfterOrBeforeKeyword afterOrBefore;

			private Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> expression;

            public Builder(global::Miberia.Pg.Sql.Ast.PgAfterOrBeforeStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.afterOrBefore = origin.AfterOrBefore;
					// The origin's members are loaded so that the getters return the current
					// values before anything is changed.
					this.expression.Value = origin.Expression;
                }
            }

            public override int TypeId => PgConstants.AfterOrBeforeStatement;

            public PgAfterOrBeforeKeyword AfterOrBefore
            {
                get
                {
                    return afterOrBefore;
                }
                set
                {
                    // Null is accepted only when there is an origin. In that case BuildImpl passes
                    // null to Copy, which falls back to the origin's AfterOrBefore.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "AfterOrBefore value can't be null.");
                    afterOrBefore = value;
                    SetModified();
                }
            }

            public global::Miberia.AnsiSql.AST.SqlExpr Expression
            {
                get
                {
                    return expression.Value;
                }
                set
                {
                    // Unlike AfterOrBefore, this setter rejects null even when the builder has an
                    // origin.
                    expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expression value can't be null."), this);
                }
            }

            /// <summary>
            /// This returns a nested builder for the expression slot, created through the given
            /// factory and stored in the expression member.
            /// </summary>
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expression);
            }

            public void SetExpressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlExpr
            {
                expression.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a reference to the expression field, so the proxy reads
            /// and writes the builder's own storage.
            /// </summary>
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetExpressionSlot()
            {
                return CreateMemberProxy(this, static b => ref b.expression);
            }

            /// <summary>
            /// With an origin, the build goes through Copy, so null members keep the origin's
            /// values and the copy is tracked. Without an origin, a new node is emitted, and any
            /// ArgumentNullException raised there is rethrown through GetMissingMemberException.
            /// </summary>
            protected override global::Miberia.Pg.Sql.Ast.PgAfterOrBeforeStatement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        afterOrBefore,
						expression.GetValue(),
                        CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PgEmit.Instance.AfterOrBeforeStatement(
                            afterOrBefore,
							expression.GetValue()
                            );
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }

        /// <summary>
        /// The Export attribute registers this serializer under the ISerializerDelegate contract
        /// for MEF composition.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PgAfterOrBeforeStatement>
        {
            public override long Key { get => uniqueKey; }
        
            /// <summary>
            /// Children are written in slot order, and CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(PgAfterOrBeforeStatement node, SerializerContext ctx)
            {
				ctx.Write(node.AfterOrBefore);
				ctx.Write(node.Expression);
            }
        
            protected override PgAfterOrBeforeStatement CreateObject(SerializerContext ctx)
            {
				// The two reads follow the write order (keyword, then expression) and use the
				// unvalidated constructor.
				return new PgAfterOrBeforeStatement((PgAfterOrBeforeKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// This value is what Serializer.Key returns for this node type.
        /// </summary>
        private const long uniqueKey = 639276723731513520L;
        static private NodeFactory factory = null;
    }
}
