/*
 * Models a DB2 column option made of two keywords, held as Inline and Length, followed by a
 * literal expression held as Integer, as an immutable syntax-tree node. Validating constructors
 * reject null children, while the serializer and the error-node paths use constructors that skip
 * the check. Slots, Replace and the serializer share the order Inline, Length, Integer. Only the
 * literal can be changed after construction: Copy takes a substitute, and the nested Builder holds
 * it in a builder member. That member can carry either a finished value or a nested builder.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2ColumnOptionInlineLength : Db2Compound, ISqlColumnDefinitionOption
    {
        [ExcludeFromCodeCoverage]
        internal Db2ColumnOptionInlineLength(SqlKeyword inline, SqlKeyword length, SqlLiteralExpr integer)
        : this(MemberValidation(inline, length, integer) ? inline : null, length, integer, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword inline, SqlKeyword length, SqlLiteralExpr integer)
        {
            string nullArg = inline == null ? "Inline" :
                               length == null ? "Length" :
                               integer == null ? "Integer" :
                               null;
            if (nullArg != null)
            {
                throw new ArgumentNullException(nullArg, $"{nameof(Db2ColumnOptionInlineLength)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Skips validation; the trailing int exists only to give this overload a separate
        /// signature and is never read. CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnOptionInlineLength(SqlKeyword Inline, SqlKeyword Length, SqlLiteralExpr Integer, int __filler)
            : base(0)
        {
            this.Inline = Inline;
            this.Length = Length;
            this.Integer = Integer;
        }

        /// <summary>
        /// Same check as the plain validating constructor, plus a source location; false is passed
        /// as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ColumnOptionInlineLength(SqlKeyword inline, SqlKeyword length, SqlLiteralExpr integer, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(inline, length, integer) ? inline : null, length, integer) { }
        [ExcludeFromCodeCoverage]
        protected Db2ColumnOptionInlineLength(
          ref LocationInfo locationInfo, SqlKeyword inline, SqlKeyword length, SqlLiteralExpr integer) : base(ref locationInfo, false)
        {
            this.Inline = inline;
            this.Length = length;
            this.Integer = integer;
        }

        [ExcludeFromCodeCoverage]
        protected Db2ColumnOptionInlineLength(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// These two constructors make error nodes from unparsed text or from a location with the
        /// error flag set, leaving all three children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ColumnOptionInlineLength(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal Db2ColumnOptionInlineLength(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected Db2ColumnOptionInlineLength(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.ColumnOptionInlineLength;
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount => 3;
        /// <summary>
        /// The slot order must agree with WriteChildren and CreateObject; any index outside 0 to 2
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Inline);
                case 1: return slot.Fill(this.Length);
                case 2: return slot.Fill(this.Integer);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<Db2ColumnOptionInlineLength, Builder> Factory => factory ?? (factory = new NodeFactory());

        public const string NodeName = "ColumnOptionInlineLength";

        // Memebers
        public readonly SqlKeyword Inline;
        public readonly SqlKeyword Length;
        public readonly SqlLiteralExpr Integer;
        /// <summary>
        /// Passing null, or nothing, keeps the existing literal through ?? while the two keywords
        /// are always reused. The copy goes to TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2ColumnOptionInlineLength Copy(SqlLiteralExpr integer = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateColumnOptionInlineLength(Inline, Length, integer ?? Integer);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context on its own, and a new node is
            // created from the three results.
            return Db2Emit.Instance.CreateColumnOptionInlineLength(ctx.Apply(Inline), ctx.Apply(Length), ctx.Apply(Integer));
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2ColumnOptionInlineLength, Builder>
        {
            protected override Db2ColumnOptionInlineLength CreateErrorNode(ref LocationInfo location)
            {
                return new Db2ColumnOptionInlineLength(ref location);
            }

            protected override Db2ColumnOptionInlineLength CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2ColumnOptionInlineLength(text);
            }

            public override Builder CreateBuilder(Db2ColumnOptionInlineLength node)
            {
                return new Builder(node);
            }
        }
        private const Int64 uniqueKey = 639276723740088720L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2ColumnOptionInlineLength>
        {
            public override Int64 Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(Db2ColumnOptionInlineLength node, SerializerContext ctx)
            {
                ctx.Write(node.Inline);
                ctx.Write(node.Length);
                ctx.Write(node.Integer);
            }

            protected override Db2ColumnOptionInlineLength CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads consume the children in the
                // order WriteChildren produced them. The casts must match that order too.
                return new Db2ColumnOptionInlineLength((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2ColumnOptionInlineLength>
        {
            [ExcludeFromCodeCoverage]
            public Builder(Db2ColumnOptionInlineLength origin = null)
                : base(origin)
            {
                // Copies the origin's literal into the member so that an unchanged builder
                // rebuilds the same literal.
                if (origin != null)
                {
                    integer.Value = origin.Integer;
                }
            }

            public override int TypeId
            {
                [ExcludeFromCodeCoverage]
                get { return Db2Constants.ColumnOptionInlineLength; }
            }

            private BaseBuilder.Member<SqlLiteralExpr> integer;
            public SqlLiteralExpr Integer
            {
                [ExcludeFromCodeCoverage]
                get { return integer.Value; }
                // Unlike the keyword builder in the hidden-column option, this setter refuses null
                // even when an origin exists. Clearing the literal is therefore never possible
                // through this property.
                set
                {
                    integer.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Integer value can't be null."), this);
                }
            }

            /// <summary>
            /// These three methods give alternative access to the same integer member: obtain or
            /// attach a nested builder for the literal, or a proxy that refers to the member by
            /// reference.
            /// </summary>
            public TBuilder GetIntegerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref integer); }
            public void SetIntegerBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlLiteralExpr { integer.SetBuilder(builder, this); }
            public MemberProxy<SqlLiteralExpr> GetIntegerSlot() { return CreateMemberProxy(this, r => ref r.integer); }

            /// <summary>
            /// With an origin, the value resolved from the member goes into Copy, and a null result
            /// falls back to the origin's literal. Without an origin, Db2Emit builds the node from
            /// that value and the comments. An ArgumentNullException, for example when no literal
            /// was ever supplied, is turned into the builder's missing-member exception.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override Db2ColumnOptionInlineLength BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(integer.GetValue(), CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.ColumnOptionInlineLength(integer.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
