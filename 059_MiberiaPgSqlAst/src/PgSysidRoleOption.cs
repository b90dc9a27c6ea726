/*
 * Models a PostgreSQL SYSID role option as an immutable AST node holding the SYSID keyword and an
 * expression, both required. The validating constructors reject null members before storing them.
 * The filler constructor used by the Serializer and the error-node constructors skip that check.
 * Slots, serialization, Copy and Replace all treat the members in the order Sysid then Expr. The
 * nested Builder edits only Expr, directly or through a nested builder, and builds by copying its
 * origin or by asking PgEmit for a new node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using System;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast
{
    public class PgSysidRoleOption : PgCompound, IPgRoleOption
    {
        public readonly PgKeyword Sysid;
        public readonly SqlExpr Expr;
        /// <summary>
        /// Runs MemberValidation before delegating; since it throws or returns true, sysid is
        /// always passed on as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgSysidRoleOption(PgKeyword sysid, SqlExpr expr) : this(MemberValidation(sysid, expr) ? sysid : null, expr, 0)
        {
        }
        /// <summary>
        /// Casting to object compares references, so any overloaded equality operator is bypassed.
        /// Sysid is checked before Expr, and the first null one is named in the
        /// ArgumentNullException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword sysid, SqlExpr expr)
        {
            string nullMember = (object)sysid == null ? "Sysid" : (object)expr == null ? "Expr" : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "PgSysidRoleOption must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only distinguishes this unchecked overload; the Serializer creates
        /// nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgSysidRoleOption(PgKeyword sysid, SqlExpr expr, int __filler) : base(0)
        {
            this.Sysid = sysid;
            this.Expr = expr;
        }
        [ExcludeFromCodeCoverage]
        internal PgSysidRoleOption(PgKeyword sysid, SqlExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(sysid, expr) ? sysid : null, expr)
        {
        }
        /// <summary>
        /// isError false marks a well-formed node that records its source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgSysidRoleOption(ref LocationInfo locationInfo, PgKeyword sysid, SqlExpr expr) : base(ref locationInfo, false)
        {
            this.Sysid = sysid;
            this.Expr = expr;
        }
        [ExcludeFromCodeCoverage]
        protected PgSysidRoleOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// These error-node constructors leave Sysid and Expr unset; NodeFactory uses them for a
        /// location or raw text that could not form this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgSysidRoleOption(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PgSysidRoleOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PgSysidRoleOption(PlainAtom node) : base(node)
        {
        }
        public const string NodeName = "SysidRoleOption";
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.SysidRoleOption;
            }
        }
        /// <summary>
        /// Index 0 yields Sysid and 1 yields Expr; anything else throws, matching the SlotCount of
        /// 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Sysid);
            }
            if (index == 1)
            {
                return slot.Fill(this.Expr);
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
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PgSysidRoleOption, PgSysidRoleOption.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgSysidRoleOption, PgSysidRoleOption.Builder>
        {
            protected override PgSysidRoleOption CreateErrorNode(ref LocationInfo location)
            {
                return new PgSysidRoleOption(ref location);
            }
            protected override PgSysidRoleOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgSysidRoleOption(text);
            }
            public override PgSysidRoleOption.Builder CreateBuilder(PgSysidRoleOption node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgSysidRoleOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Sysid is written before Expr, and CreateObject reads and casts them in that same
            /// order.
            /// </summary>
            protected override void WriteChildren(PgSysidRoleOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Sysid);
                ctx.Write(node.Expr);
            }
            protected override PgSysidRoleOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new PgSysidRoleOption((PgKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
        const long uniqueKey = 639276723732196272L;
        /// <summary>
        /// A null expr keeps the current Expr, and Sysid is always reused, so a copy can differ
        /// only in its expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgSysidRoleOption Copy(SqlExpr expr = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateSysidRoleOption(this.Sysid, expr ?? this.Expr);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Applies the context to both members and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateSysidRoleOption(ctx.Apply(this.Sysid), ctx.Apply(this.Expr));
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgSysidRoleOption>
        {
            /// <summary>
            /// Only Expr is seeded from the origin, since it is the one member this builder can
            /// change.
            /// </summary>
            public Builder(PgSysidRoleOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                }
            }
            public override int TypeId
            {
                get
                {
                    return PgConstants.SysidRoleOption;
                }
            }
            // Member Expr
            private BaseBuilder.Member<SqlExpr> expr;
            /// <summary>
            /// The setter uses a throw expression to reject null before SetValue records the value
            /// against this builder.
            /// </summary>
            public SqlExpr Expr
            {
                get
                {
                    return this.expr.Value;
                }
                set
                {
                    this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets a builder for Expr from the given factory, tied to the expr member by
            /// reference.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.expr);
            }
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }
            /// <summary>
            /// The accessor lambda returns a reference to the expr field, so the proxy reads and
            /// writes that member inside this builder.
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<SqlExpr, Builder>(m => ref m.expr));
            }
            /// <summary>
            /// With an origin, builds through Copy, which keeps Sysid. Without one, asks PgEmit for
            /// a node carrying the builder's comments and turns an ArgumentNullException into the
            /// builder's missing-member exception.
            /// </summary>
            protected override PgSysidRoleOption BuildImpl()
            {
                if ((object)this.Origin != null)
                {
                    return this.Origin.Copy(this.expr.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.SysidRoleOption(this.expr.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
