/*
 * An immutable syntax-tree node pairing an IN keyword with one SQL expression, exposed as two
 * ordered child slots for traversal, serialization and replacement. The internal constructors
 * reject null members before storing them, while the error-node constructors leave both fields
 * null. The Serializer writes and reads the two children in the same order and rebuilds through
 * the unchecked protected constructor. The nested Builder edits only the expression, so a built
 * copy keeps the origin's keyword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{
    public class OraSingleColumnIn : OraCompound, IOraSingleColumnValue
    {
        public const string NodeName = "SingleColumnIn";

        public readonly Miberia.AnsiSql.AST.SqlKeyword In;

        public readonly Miberia.AnsiSql.AST.SqlExpr ExpressionValue;

        /// <summary>
        /// MemberValidation runs inside the argument list of the chained call, so a null member
        /// throws before the base constructor runs. The trailing 0 selects the protected overload
        /// that stores the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSingleColumnIn(Miberia.AnsiSql.AST.SqlKeyword @in, Miberia.AnsiSql.AST.SqlExpr expressionValue) : this(MemberValidation(@in, expressionValue) ? @in : default(Miberia.AnsiSql.AST.SqlKeyword), expressionValue, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @in, Miberia.AnsiSql.AST.SqlExpr expressionValue)
        {
            // In is checked first, so when both arguments are null the exception names "In".
            string paramName = @in is null ? "In" : expressionValue is null ? "ExpressionValue" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "OraSingleColumnIn must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only tells this overload apart from the validating one. It stores the
        /// members unchecked, which lets CreateObject rebuild a node straight from serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSingleColumnIn(Miberia.AnsiSql.AST.SqlKeyword @in, Miberia.AnsiSql.AST.SqlExpr expressionValue, int __filler) : base(0)
        {
            this.In = @in;
            this.ExpressionValue = expressionValue;
        }

        /// <summary>
        /// This overload uses the same validate-then-delegate pattern as the first one, but it also
        /// records a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSingleColumnIn(Miberia.AnsiSql.AST.SqlKeyword @in, Miberia.AnsiSql.AST.SqlExpr expressionValue, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@in, expressionValue) ? @in : default(Miberia.AnsiSql.AST.SqlKeyword), expressionValue)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraSingleColumnIn(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @in, Miberia.AnsiSql.AST.SqlExpr expressionValue) : base(ref locationInfo, false)
        {
            this.In = @in;
            this.ExpressionValue = expressionValue;
        }

        /// <summary>
        /// Only the base is set up here; In and ExpressionValue stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSingleColumnIn(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraSingleColumnIn(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location with both members left null;
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraSingleColumnIn(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraSingleColumnIn(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.SingleColumnIn;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Index 0 is In and index 1 is ExpressionValue, matching SlotCount of 2 and the
            // serializer's order; any other index throws.
            if (index == 0)
            {
                return slot.Fill(this.In);
            }
            if (index == 1)
            {
                return slot.Fill(this.ExpressionValue);
            }
            throw new ArgumentException("Index out of bounds");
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
        /// Returned by Serializer.Key to identify this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723780683550L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraSingleColumnIn, OraSingleColumnIn.Builder>
        {
            protected override OraSingleColumnIn CreateErrorNode(ref LocationInfo location)
            {
                return new OraSingleColumnIn(ref location);
            }

            protected override OraSingleColumnIn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSingleColumnIn(text);
            }

            public override OraSingleColumnIn.Builder CreateBuilder(OraSingleColumnIn node)
            {
                return new OraSingleColumnIn.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraSingleColumnIn>
        {
            public override long Key
            {
                get
                {
                    return OraSingleColumnIn.uniqueKey;
                }
            }

            protected override void WriteChildren(OraSingleColumnIn node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, or the two casts
                // there would receive the wrong children.
                ctx.Write(node.In);
                ctx.Write(node.ExpressionValue);
            }

            protected override OraSingleColumnIn CreateObject(SerializerContext ctx)
            {
                // Reads In and then ExpressionValue, and passes 0 to reach the constructor that
                // skips the null check.
                return new OraSingleColumnIn((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        ///Factory to create new nodes or copy an existing node replacing new children
        ///</summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraSingleColumnIn, OraSingleColumnIn.Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public OraSingleColumnIn Copy(Miberia.AnsiSql.AST.SqlExpr expressionValue = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword is always carried over from this node, and a null expressionValue keeps
            // the current one, so Copy() with no arguments rebuilds a node with the same two
            // children. TrackCopy then links the original to the new node, optionally through the
            // given token source.
            var newOwner = OraEmit.Instance.CreateSingleColumnIn(this.In, expressionValue ?? this.ExpressionValue);
            base.TrackCopy(newOwner, trackerTokenSource);
            return newOwner;
        }
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, both children here go through the replacer context, so the keyword can
            // change too.
            return OraEmit.Instance.CreateSingleColumnIn(ctx.Apply(this.In), ctx.Apply(this.ExpressionValue));
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraSingleColumnIn>
        {
            //Attributes
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> expressionValue = default(Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr>);
            //Constructor
            public Builder(OraSingleColumnIn origin = null) : base(origin)
            {
                // Seeding the member from the origin means a Builder whose expression is never set
                // still produces the origin's expression.
                if (origin is not null)
                {
                    this.expressionValue.Value = origin.ExpressionValue;
                }
            }

            //Specifies the type of node to be built.
            public override int TypeId
            {
                get
                {
                    return OraConstants.SingleColumnIn;
                }
            }

            //Getters and Setters
            //Expression Value Getters & Setters
            public Miberia.AnsiSql.AST.SqlExpr ExpressionValue
            {
                get
                {
                    return this.expressionValue.Value;
                }
                set
                {
                    // A null value is rejected at assignment, so a missing expression cannot be
                    // stored through this setter.
                    this.expressionValue.SetValue(value ?? throw new ArgumentNullException("value", "ExpressionValue value can't be null."), this);
                }
            }
            //Expression Value Builder Getters & Setters
            public TBuilder GetExpressionValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.expressionValue);
            }
            public void SetExpressionValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                this.expressionValue.SetBuilder(builder, this);
            }
            //Expression Value Member Slot Getter
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetExpressionValueSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own
                // expressionValue field rather than a copy of it.
                return CreateMemberProxy<OraSingleColumnIn.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, builder => ref builder.expressionValue);
            }
            //Implementation of the Build method.
            protected override OraSingleColumnIn BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's In keyword and
                // takes the builder's current expression.
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(expressionValue.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is created from the expression and the builder's
                    // comments. An ArgumentNullException raised for an unset member is turned into
                    // the builder's missing-member exception.
                    return OraEmit.Instance.SingleColumnIn(expressionValue.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
