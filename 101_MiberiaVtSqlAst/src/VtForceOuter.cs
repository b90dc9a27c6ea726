/*
 * Represents an ALTER TABLE action made of two keywords and an integer expression, as an immutable
 * tree node with three children. Internal constructors reject null children before storing them,
 * while protected constructors create unvalidated, error or raw-text nodes. GetSlot exposes the
 * children by index, Replace and Copy rebuild the node through VtEmit, and the Serializer writes
 * and reads the children in a fixed order. Copy and the Builder can change only the integer
 * expression; the two keywords are carried over from the existing node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
    public class VtForceOuter : SqlAlterTableAction, IVtAst
    {
        public readonly SqlKeyword Force;
        public readonly SqlKeyword Outer;
        public readonly SqlExpr Integer;
        public const string NodeName = "ForceOuter";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to identify this node type among the exported
        /// serializer delegates.
        /// </summary>
        private const long uniqueKey = 639276723730524033L;

        /// <summary>
        /// MemberValidation either throws or returns true, so force always flows through to the
        /// storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtForceOuter(SqlKeyword force, SqlKeyword outer, SqlExpr integer)
            : this(MemberValidation(force, outer, integer) ? force : default, outer, integer, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword force, SqlKeyword outer, SqlExpr integer)
        {
            // Children are checked in order Force, Outer, Integer, and only the first null is
            // named. With Outer and Integer both null, the message names "Outer".
            var paramName = force == null ? "Force" :
                outer == null ? "Outer" :
                integer == null ? "Integer" :
                default;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "VtForceOuter must not contain null members.");
            return true;
        }

        /// <summary>
        /// Performs no null checks; the deserializer relies on it to rebuild nodes exactly as they
        /// were read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtForceOuter(SqlKeyword force, SqlKeyword outer, SqlExpr integer, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Force = force;
            this.Outer = outer;
            this.Integer = integer;
        }

        [ExcludeFromCodeCoverage]
        internal VtForceOuter(SqlKeyword force, SqlKeyword outer, SqlExpr integer, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(force, outer, integer)
                  ? force : default, outer, integer)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtForceOuter(ref LocationInfo locationInfo, SqlKeyword force, SqlKeyword outer, SqlExpr integer)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Force = force;
            this.Outer = outer;
            this.Integer = integer;
        }

        /// <summary>
        /// Error and text nodes leave Force, Outer and Integer null, so code reading these fields
        /// must allow for that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtForceOuter(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal VtForceOuter(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal VtForceOuter(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtForceOuter(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        static VtForceOuter()
        {
            InitToken = VtLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.ForceOuter;

        /// <summary>
        /// Slots follow field order: 0 Force, 1 Outer, 2 Integer. SlotCount returns 3 to match, and
        /// any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index == 0 ? slot.Fill(Force) :
            index == 1 ? slot.Fill(Outer) :
            index == 2 ? slot.Fill(Integer) :
            throw new ArgumentException("Index out of bounds");

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<VtForceOuter, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only the integer can be replaced; Force and Outer always come from this node. A null
        /// integer keeps the current one, so Copy() with no arguments reproduces all three children
        /// and registers the copy with the tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtForceOuter Copy(
            SqlExpr integer = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copy = VtEmit.Instance.CreateForceOuter(Force, Outer, integer ?? Integer);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All three children, keywords included, go through the replacer, unlike Copy, which
            // leaves the keywords untouched.
            return VtEmit.Instance.CreateForceOuter(ctx.Apply(Force), ctx.Apply(Outer), ctx.Apply(Integer));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => VtLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtForceOuter, Builder>
        {
            protected override VtForceOuter CreateErrorNode(ref LocationInfo location) => new VtForceOuter(ref location);
            protected override VtForceOuter CreateErrorNode(Sequence<PlainAtom> text) => new VtForceOuter(text);
            public override Builder CreateBuilder(VtForceOuter node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtForceOuter>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(VtForceOuter node, SerializerContext ctx)
            {
                // The write order Force, Outer, Integer must match the read order in CreateObject,
                // which casts each value by position.
                ctx.Write(node.Force);
                ctx.Write(node.Outer);
                ctx.Write(node.Integer);
            }

            protected override VtForceOuter CreateObject(SerializerContext ctx)
            {
                // The four-argument constructor bypasses MemberValidation, so a null child read
                // from the stream does not throw here.
                return new VtForceOuter(force: (SqlKeyword)ctx.Read(), outer: (SqlKeyword)ctx.Read(), integer: (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtForceOuter>
        {
            /// <summary>
            /// Only the integer expression is held; the builder has no members for the keywords.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> integer;

            public Builder(VtForceOuter origin = default)
                : base(origin)
            {
                // Seeding from the origin means an unmodified builder rebuilds the origin's
                // integer.
                if (origin != null)
                {
                    integer.Value = origin.Integer;
                }
            }

            public override int TypeId => VtConstants.ForceOuter;

            public SqlExpr Integer
            {
                get => integer.Value;
                // Null is rejected at assignment, so an unset member can only come from never
                // assigning one.
                set => integer.SetValue(value ?? throw new ArgumentNullException(paramName: "value",
                    message: "Integer value can't be null."), this);
            }

            public TBuilder GetIntegerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.integer);

            public void SetIntegerBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
                => this.integer.SetBuilder((IAstBuilder<SqlExpr>)builder, this);

            public MemberProxy<SqlExpr> GetIntegerSlot()
                => BaseBuilder.CreateMemberProxy(this, (Builder b) => ref b.integer);

            /// <summary>
            /// With an origin, the node is copied, keeping the origin's keywords; an unset integer
            /// falls back to the origin's through Copy's null handling.
            /// </summary>
            protected override VtForceOuter BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(integer.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, only the integer and the builder's Comments are passed
                    // on. An ArgumentNullException from a missing integer is then turned into the
                    // builder's missing-member exception.
                    return VtEmit.Instance.ForceOuter(integer.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
