using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

#nullable enable

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Represents a node of type <c>WhenClause</c> in the AST for the Pg language.
    /// </summary>
    public class PgWhenClause : PgCompound
    {
        /// <summary>
        /// Node that represents the rule <c>"WHEN"</c> in the grammar file.
        /// </summary>
        public readonly SqlKeyword When;
        /// <summary>
        /// Node that represents the rule <c>BooleanExpression</c> in the grammar file.
        /// </summary>
        public readonly SqlExpr BooleanExpression;
        /// <summary>
        /// The name of this node as it appears in the right hand side of a non-terminal definition in the .mar file.
        /// </summary>
        public new const string NodeName = "WhenClause";
        /// <summary>
        /// Initializes a new instance of the <c>PgWhenClause</c> class.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Thrown when any of the parameters is <see langword="null"/>.
        /// </exception>
        [ExcludeFromCodeCoverage]
        internal PgWhenClause(SqlKeyword @when, SqlExpr booleanExpression) : this(MemberValidation(@when, booleanExpression) ? @when : null!, booleanExpression, 0) {}
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @when, SqlExpr booleanExpression)
        {
            // When is checked first, so if both members are null the exception names When.
            var nullArgument = @when is null ? nameof(When) : booleanExpression is null ? nameof(BooleanExpression) : null;
            if (nullArgument is not null)
            {
                throw new ArgumentNullException(nullArgument, "PgWhenClause must not contain null members.");
            }
            // Returning true lets the check run inside the constructor initializer before the
            // chained constructor assigns fields.
            return true;
        }
        /// <summary>
        /// Initializes a new instance of the <c>PgWhenClause</c> class.
        /// </summary>
        /// <param name="__filler">
        /// Unused parameter, added to prevent infinite recursion due to argument promotion on overload resolution.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PgWhenClause(SqlKeyword @when, SqlExpr booleanExpression, int __filler) : base(0)
        {
            When = @when;
            BooleanExpression = booleanExpression;
        }

        /// <summary>
        /// Initializes a new instance of the <c>PgWhenClause</c> class.
        /// </summary>
        /// <param name="locationInfo">
        /// The AST location for the spanning of this node.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal PgWhenClause(SqlKeyword @when, SqlExpr booleanExpression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@when, booleanExpression) ? @when : null!, booleanExpression) {}

        /// <summary>
        /// Initializes a new instance of the <c>PgWhenClause</c> class.
        /// </summary>
        /// <param name="locationInfo">
        /// The AST location for the spanning of this node.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PgWhenClause(ref LocationInfo locationInfo, SqlKeyword @when, SqlExpr booleanExpression) : base(ref locationInfo, isError: false)
        {
            When = @when;
            BooleanExpression = booleanExpression;
        }

        /// <summary>
        /// Initializes a new instance of the <c>PgWhenClause</c> class.
        /// </summary>
        /// <param name="locationInfo">
        /// The AST location for the spanning of this node.
        /// </param>
        /// <param name="isError">
        /// Unused parameter, added to prevent infinite recursion due to argument promotion on overload resolution.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PgWhenClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>WhenClause</c> class.
        /// </summary>
        /// <param name="text">
        /// The text represented by this node.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal PgWhenClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates an instance of the <c>WhenClause</c> class for a <c>WhenClause</c> 
        /// node with invalid input that was otherwise parsed successfully.
        /// </summary>
        /// <param name="locationInfo">
        /// The AST location for the spanning of this node.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal PgWhenClause(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>WhenClause</c> class.
        /// </summary>
        /// <param name="node">
        /// The node immediately preceding this one on the parse tree.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PgWhenClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType =>
            PgConstants.WhenClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is When then BooleanExpression; serialization and SlotCount rely on this
            // same order and count.
            if (index == 0)
            {
                return slot.Fill(When);
            }
            else if (index == 1)
            {
                return slot.Fill(BooleanExpression);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgWhenClause, Builder>
        {
            protected override PgWhenClause CreateErrorNode(ref LocationInfo location)
            {
                return new PgWhenClause(ref location);
            }
            protected override PgWhenClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgWhenClause(text);
            }
            public override Builder CreateBuilder(PgWhenClause node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory? factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PgWhenClause, Builder> Factory =>
            factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        public PgWhenClause Copy(SqlExpr? booleanExpression = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // A null argument means keep the current expression; the WHEN keyword is always reused
            // from this node.
            var duplicate = PgEmit.Instance.CreateWhenClause(When, booleanExpression ?? BooleanExpression);
            base.TrackCopy(duplicate, trackerTokenSource);
            return duplicate;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer, so either can be substituted while building a
            // new clause.
            return PgEmit.Instance.CreateWhenClause(
                ctx.Apply(When),
                ctx.Apply(BooleanExpression));
        }
        private const long uniqueKey = 639276723732155186L; // Hash code for ::Miberia.Pg.Sql.Ast.PgWhenClause::NodeName
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgWhenClause>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(PgWhenClause node, SerializerContext ctx)
            {
                // Write order When then BooleanExpression must match the two reads in
                // CreateObject.
                ctx.Write(node.When);
                ctx.Write(node.BooleanExpression);
            }
            protected override PgWhenClause CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first read gives the keyword and
                // the second the expression; the filler constructor skips null validation.
                return new PgWhenClause(
                    (SqlKeyword)ctx.Read()!,
                    (SqlExpr)ctx.Read()!,
                    0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgWhenClause>
        {
            /// <summary>
            /// Only the expression is editable through the builder; the keyword comes from the
            /// origin or from the emitter.
            /// </summary>
            BaseBuilder.Member<SqlExpr> booleanExpression;
            public override int TypeId => PgConstants.WhenClause;
            public SqlExpr BooleanExpression 
            {
                get => booleanExpression.Value;
                // Rejects null right away, so a missing expression shows up at assignment instead
                // of at build time.
                set => booleanExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "BooleanExpression value can't be null."), this);
            }
            public TBuilder GetBooleanExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref booleanExpression);
            }
            public void SetBooleanExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                booleanExpression.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetBooleanExpressionSlot()
            {
                // The static lambda returns the field by reference, so the proxy writes into this
                // builder's own member.
                return CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.booleanExpression);
            }
            protected override PgWhenClause BuildImpl()
            {
                if (Origin is not null)
                {
                    // Passes the builder's current expression so edits made after starting from an
                    // origin carry into the copy.
                    return Origin.Copy(booleanExpression.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // An unset expression reaches the emitter as null and is reported through
                    // GetMissingMemberException as a missing member.
                    return PgEmit.Instance.WhenClause(booleanExpression.GetValue(), Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
            public Builder(PgWhenClause? origin = default) : base(origin)
            {
                if (origin is not null)
                {
                    // Seeds the editable member from the origin so reading BooleanExpression
                    // before any change gives the original value.
                    booleanExpression.Value = origin.BooleanExpression;
                }
            }
        }
    }
}
