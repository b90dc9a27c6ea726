/*
 * An AST node for a JSON array step whose single child is an SQL literal expression, plus its
 * factory, serializer and builder. The internal constructors reject a null literal before chaining
 * to protected constructors that assign it, while the error-node constructors leave Integer unset.
 * Copy, Replace and the Builder create nodes through TdEmit.Instance. The Builder holds the
 * literal in a BaseBuilder.Member, which can carry either a value or a nested builder that
 * produces one.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdJsonArrayStepInteger : TdJsonArrayStepElement
    {
        public readonly SqlLiteralExpr Integer;

        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument, so a null literal throws
        /// ArgumentNullException before the base constructor runs. The null branch of the ternary
        /// is never taken.
        /// </summary>
        internal TdJsonArrayStepInteger(SqlLiteralExpr integer)
            : this(MemberValidation(integer) ? integer : null, 0)
        {
        }

        private static bool MemberValidation(SqlLiteralExpr integer)
        {
            if (integer is null)
            {
                throw new System.ArgumentNullException("Integer", "TdJsonArrayStepInteger must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only tells this overload apart from the checking one. It skips
        /// the null check and calls base(0).
        /// </summary>
        protected TdJsonArrayStepInteger(SqlLiteralExpr integer, int __filler) : base(0)
        {
            Integer = integer;
        }

        internal TdJsonArrayStepInteger(SqlLiteralExpr integer, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(integer) ? integer : null)
        {
        }

        /// <summary>
        /// Passes isError false to the base, marking a normal located node.
        /// </summary>
        protected TdJsonArrayStepInteger(ref LocationInfo locationInfo, SqlLiteralExpr integer) : base(ref locationInfo, false)
        {
            Integer = integer;
        }

        protected TdJsonArrayStepInteger(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructors pass text or a location to the base and never assign Integer.
        /// </summary>
        protected internal TdJsonArrayStepInteger(Sequence<PlainAtom> text) : base(text)
        {
        }

        protected internal TdJsonArrayStepInteger(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected TdJsonArrayStepInteger(PlainAtom node) : base(node)
        {
        }

        protected override int AstType => TdConstants.JsonArrayStepInteger;

        /// <summary>
        /// Slot 0 holds the literal, cast to ICompound so that the compound overload of Fill is
        /// chosen. Any other index throws, consistent with SlotCount of 1.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)Integer);
            }
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount => 1;

        public static Factory<TdJsonArrayStepInteger, TdJsonArrayStepInteger.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Passing null, which is the default, keeps the current literal, so Copy cannot clear
        /// Integer. The copy is registered through TrackCopy with the given token source.
        /// </summary>
        public TdJsonArrayStepInteger Copy(SqlLiteralExpr integer = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            TdJsonArrayStepInteger copy = TdEmit.Instance.CreateJsonArrayStepInteger(integer ?? this.Integer);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to the literal, and a fresh node is emitted from the result.
            return TdEmit.Instance.CreateJsonArrayStepInteger(ctx.Apply(Integer));
        }

        private class NodeFactory : Factory<TdJsonArrayStepInteger, TdJsonArrayStepInteger.Builder>
        {
            protected override TdJsonArrayStepInteger CreateErrorNode(ref LocationInfo location)
            {
                return new TdJsonArrayStepInteger(ref location);
            }

            protected override TdJsonArrayStepInteger CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdJsonArrayStepInteger(text);
            }

            public override TdJsonArrayStepInteger.Builder CreateBuilder(TdJsonArrayStepInteger node)
            {
                return new TdJsonArrayStepInteger.Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdJsonArrayStepInteger>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Only the literal is written, and CreateObject reads one object back and casts it to
            /// SqlLiteralExpr.
            /// </summary>
            protected override void WriteChildren(TdJsonArrayStepInteger node, SerializerContext ctx)
            {
                ctx.Write(node.Integer);
            }

            protected override TdJsonArrayStepInteger CreateObject(SerializerContext ctx)
            {
                SqlLiteralExpr integer = (SqlLiteralExpr)ctx.Read();
                // The filler constructor is used, so the deserialized value is not null-checked.
                return new TdJsonArrayStepInteger(integer, 0);
            }
        }

        public class Builder : CompoundBuilder<TdJsonArrayStepInteger>
        {
            /// <summary>
            /// The Member can hold a plain value or a nested builder set through SetIntegerBuilder
            /// or GetIntegerBuilder.
            /// </summary>
            private BaseBuilder.Member<SqlLiteralExpr> integer;

            public Builder(TdJsonArrayStepInteger origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    integer.Value = origin.Integer;
                }
            }

            public override int TypeId => TdConstants.JsonArrayStepInteger;

            public SqlLiteralExpr Integer
            {
                get
                {
                    return integer.Value;
                }
                set
                {
                    // The setter rejects null, so the literal can only be left unset by never
                    // assigning it.
                    integer.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Integer value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a typed builder for the literal, obtained through the base builder's
            /// GetBuilder with a reference to the integer member.
            /// </summary>
            public TBuilder GetIntegerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref integer);
            }

            /// <summary>
            /// The nested builder is cast to IAstBuilder&lt;SqlLiteralExpr&gt;, which the TNode
            /// constraint allows.
            /// </summary>
            public void SetIntegerBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlLiteralExpr
            {
                integer.SetBuilder((IAstBuilder<SqlLiteralExpr>)builder, this);
            }

            /// <summary>
            /// The proxy reaches the integer field by reference through the lambda, so changes made
            /// through it update this builder's member.
            /// </summary>
            public MemberProxy<SqlLiteralExpr> GetIntegerSlot()
            {
                return CreateMemberProxy<Builder, SqlLiteralExpr>(this, builder => ref builder.integer);
            }

            /// <summary>
            /// Takes its value from integer.GetValue(). With an Origin the result is a tracked
            /// Copy. Otherwise TdEmit builds the node, and an ArgumentNullException is rethrown
            /// through GetMissingMemberException.
            /// </summary>
            protected override TdJsonArrayStepInteger BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(integer.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.JsonArrayStepInteger(integer.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
