/*
 * Defines an AST node made of four children: a SqlKeyword, a SqlPunctuator, a comma-separated
 * SqlExpr sequence and a second SqlPunctuator. The internal constructors reject any null child
 * through MemberValidation before the protected constructors store all four, while the error, text
 * and atom constructors leave them null. Slots expose the children in declaration order, and the
 * sequence fills its own slot. Copy, Replace and the builder all create new nodes through
 * TdEmit.Instance, but Copy and the builder can change only the expression sequence. The
 * serializer writes the four children and reads them back in the same order.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using CONTEXT = Zenletia.Common.Serialization.SerializerContext;
using SERIALIZER_DELEGATE = Zenletia.Common.Serialization.ISerializerDelegate;

// This file is auto-generated.
namespace Miberia.T12Data.Sql.Ast
{
    public class TdTransform : TdOption
    {
        public const string NodeName = "Transform";
        /// <summary>
        /// Filled on the first read of Factory and then cached.
        /// </summary>
        private static NodeFactory factory;
        private const long uniqueKey = 639276723624446814;
        /// <summary>
        /// Validation runs inside the chained call, so nothing is stored when a child is null. When
        /// several children are null, the first one in the order Transform, Lpar, Expression, Rpar
        /// is reported.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdTransform(SqlKeyword transform, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expression, SqlPunctuator rpar)
        :
        this(MemberValidation(transform, lpar, expression, rpar) ? transform : null, lpar, expression, rpar, /*unused*/ 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword transform, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expression, SqlPunctuator rpar)
        {
            // The ?? chain stops at the first non-null name. For example, if lpar and rpar are
            // both null, the result is "Lpar" and rpar is never tested.
            string missingMemberName = null
                ?? (Object.ReferenceEquals(transform, null) ? "Transform" : null)
                ?? (Object.ReferenceEquals(lpar, null) ? "Lpar" : null)
                ?? (Object.ReferenceEquals(expression, null) ? "Expression" : null)
                ?? (Object.ReferenceEquals(rpar, null) ? "Rpar" : null);
            if (missingMemberName != null)
            {
                throw new System.ArgumentNullException(missingMemberName, "TdTransform must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores all four children with no null check. Both the validating constructor and
        /// Serializer.CreateObject reach this path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTransform(SqlKeyword transform, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expression, SqlPunctuator rpar, int /*unused*/ __filler)
        :
        base(/*unused*/ 0)
        {
            this.Transform = transform;
            this.Lpar = lpar;
            this.Expression = expression;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validates like the other internal constructor, but also passes the location to the
        /// non-error base constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdTransform(SqlKeyword transform, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expression, SqlPunctuator rpar, ref LocationInfo locationInfo)
        :
        this(ref locationInfo, MemberValidation(transform, lpar, expression, rpar) ? transform : null, lpar, expression, rpar)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTransform(ref LocationInfo locationInfo, SqlKeyword transform, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expression, SqlPunctuator rpar)
        :
        base(ref locationInfo, /* isError */ false)
        {
            this.Transform = transform;
            this.Lpar = lpar;
            this.Expression = expression;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Leaves all four children null. The caller decides the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTransform(ref LocationInfo locationInfo, bool isError)
        :
        base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// NodeFactory uses this raw-text form for error nodes. All children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdTransform(Sequence<PlainAtom> text)
        :
        base(text)
        {
        }

        /// <summary>
        /// Builds a location-only error node with isError true and no children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdTransform(ref LocationInfo locationInfo)
        :
        base(ref locationInfo, /* isError */ true)
        {
        }

        /// <summary>
        /// Wraps a single PlainAtom and leaves all four children null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTransform(PlainAtom node)
        :
        base(node)
        {
        }

        public readonly SqlKeyword Transform;
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Unlike the other three children, this sequence fills its slot, serializes and
        /// deserializes through its own methods.
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> Expression;
        public readonly SqlPunctuator Rpar;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.Transform;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices 0 to 3 follow the field order, matching SlotCount 4. Index 2 lets the
            // sequence fill the slot itself instead of going through slot.Fill.
            switch (index)
            {
                case /*Transform*/ 0:
                    return slot.Fill(this.Transform);
                case /*Lpar*/ 1:
                    return slot.Fill(this.Lpar);
                case /*Expression*/ 2:
                    return this.Expression.Fill(ref slot);
                case /*Rpar*/ 3:
                    return slot.Fill(this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdTransform, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdTransform Copy(Sequence<SqlExpr, SqlComma> expression = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the expression list can be replaced, and null keeps the current one. The
            // keyword and both punctuators are always taken from this node.
            var result = TdEmit.Instance.CreateTransform(this.Transform, this.Lpar, expression ?? this.Expression, this.Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies ctx to each of the four children in slot order before creating the
            // replacement node.
            return TdEmit.Instance.CreateTransform(ctx.Apply(this.Transform), ctx.Apply(this.Lpar), ctx.Apply(this.Expression), ctx.Apply(this.Rpar));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdTransform, Builder>
        {
            /// <summary>
            /// Creates error AST instance.
            /// </summary>
            protected override TdTransform CreateErrorNode(ref LocationInfo location)
            {
                return new TdTransform(ref location);
            }

            /// <summary>
            /// Creates AST instance with the given text.
            /// </summary>
            protected override TdTransform CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdTransform(text);
            }

            /// <summary>
            /// Creates builder.
            /// </summary>
            public override Builder CreateBuilder(TdTransform node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdTransform>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdTransform node, SerializerContext ctx)
            {
                ctx.Write(node.Transform);
                ctx.Write(node.Lpar);
                // The sequence is written with its own Serialize method. CreateObject reads it
                // back with Sequence.Read at the same position, so the write order and the read
                // order must stay aligned.
                node.Expression.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override TdTransform CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so each ctx.Read consumes the value
                // WriteChildren wrote in that position. The trailing 0 selects the unvalidated
                // storing constructor.
                return new TdTransform(
                (SqlKeyword)ctx.Read(), 
                (SqlPunctuator)ctx.Read(), 
                Sequence<SqlExpr, SqlComma>.Read(ctx), 
                (SqlPunctuator)ctx.Read(), 
                0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdTransform>
        {
            public Builder(TdTransform origin = default(TdTransform))
            :
            base(origin)
            {
                // Only the expression list is carried over, because the builder has no fields for
                // the keyword or the punctuators.
                if (origin != default(TdTransform))
                {
                    this.expression = origin.Expression;
                }
            }


            /// <summary>
            /// The plain list value. Once expressionBuilder exists, BuildImpl uses that builder's
            /// output in its place.
            /// </summary>
            private /* optional */ Sequence<SqlExpr, SqlComma> expression;
            private SequenceBuilder<SqlExpr, SqlComma> expressionBuilder;

            public override int TypeId
            {
                get
                {
                    return TdConstants.Transform;
                }
            }      

            /// <summary>
            /// Gets the expression builder.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> ExpressionBuilder
            {
                get
                {
                    // Created on first access, seeded from the current expression value. After
                    // that, BuildImpl builds the list from it rather than from the field.
                    return expressionBuilder ?? (expressionBuilder = CreateSequenceBuilder(expression));
                }
            }

            public Sequence<SqlExpr, SqlComma> Expression
            {
                get
                {
                    return expression;
                }
                set
                {
                    expression = value;
                    SetModified();
                    // Dropping the sequence builder lets the newly assigned list win at build
                    // time. Otherwise the earlier builder's output would override it.
                    this.expressionBuilder = null;
                }
            }          

            protected override TdTransform BuildImpl()
            {
                // Prefers the sequence builder's output, then the field. If both are null, Copy
                // keeps the origin's list.
                if (this.Origin != null)
                    return Origin.Copy(this.expressionBuilder?.Build() ?? (expression), this.CopyTrackerToken);
                try
                {
                    // Without an origin, only the expression list and Comments are passed to
                    // TdEmit.Instance.Transform, so the builder never supplies the keyword or the
                    // punctuators. An ArgumentNullException is replaced by the exception
                    // GetMissingMemberException returns.
                    return TdEmit.Instance.Transform(this.expressionBuilder?.Build() ?? (expression), Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
