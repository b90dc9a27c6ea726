using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using _Serializer = Zenletia.Common.Serialization.SerializerContext;
using SerializerKey = System.Int64;
using _Compound = Zenletia.Common.AST.Compound;
using static Zenletia.Common.AST.Compound;

namespace Miberia.RS.Sql.Ast
{
    [DebuggerStepThrough]
    public partial class RSNamespacePrivilege : RSCompound, global::Miberia.AnsiSql.AST.ISqlDataControlRole
    {

        public readonly Option<global::Miberia.AnsiSql.AST.SqlKeyword> To;

        public readonly RSKeyword Namespace;

        public readonly global::Miberia.AnsiSql.AST.SqlLiteralExpr Expr;

        public const string NodeName = @"NamespacePrivilege";
        static NodeFactory factory;

        const long uniqueKey = 639276723832846063L;

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(global::Miberia.RS.Sql.Ast.RSKeyword @namespace, global::Miberia.AnsiSql.AST.SqlLiteralExpr expr)
        {
            string emptyMember = @namespace is null ? "Namespace"
                : expr is null ? "Expr"
                : null;

            if (emptyMember != null)
                throw new System.ArgumentNullException(emptyMember, "RSNamespacePrivilege must not contain null members.");

            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSNamespacePrivilege(Option<global::Miberia.AnsiSql.AST.SqlKeyword> to, global::Miberia.RS.Sql.Ast.RSKeyword @namespace, global::Miberia.AnsiSql.AST.SqlLiteralExpr expr) : this(MemberValidation(@namespace, expr) ? to : default, @namespace, expr, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSNamespacePrivilege(Option<global::Miberia.AnsiSql.AST.SqlKeyword> to, global::Miberia.RS.Sql.Ast.RSKeyword @namespace, global::Miberia.AnsiSql.AST.SqlLiteralExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@namespace, expr) ? to : default, @namespace, expr) { }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSNamespacePrivilege(Option<global::Miberia.AnsiSql.AST.SqlKeyword> to, global::Miberia.RS.Sql.Ast.RSKeyword @namespace, global::Miberia.AnsiSql.AST.SqlLiteralExpr expr, int __filler) : base(0)
        {
            this.To = to;
            this.Namespace = @namespace;
            this.Expr = expr;
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSNamespacePrivilege(ref LocationInfo locationInfo, Option<global::Miberia.AnsiSql.AST.SqlKeyword> to, global::Miberia.RS.Sql.Ast.RSKeyword @namespace, global::Miberia.AnsiSql.AST.SqlLiteralExpr expr) : base(ref locationInfo, false)
        {
            this.To = to;
            this.Namespace = @namespace;
            this.Expr = expr;
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSNamespacePrivilege(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSNamespacePrivilege(Sequence<PlainAtom> text) : base(text)
        {
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSNamespacePrivilege(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSNamespacePrivilege(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.NamespacePrivilege; }
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.To.Fill(ref slot);
                case 1: return slot.Fill(this.Namespace);
                case 2: return slot.Fill(this.Expr);
                default: throw new System.ArgumentException(@"Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<RSNamespacePrivilege, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>Create a deep copy of the node, but allow to modify a given node in the copy</summary>
        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSNamespacePrivilege Copy(bool? to = null, global::Miberia.AnsiSql.AST.SqlLiteralExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            var node = RSEmit.Instance.CreateNamespacePrivilege(to == null ? this.To : (bool)to ? (Option<global::Miberia.AnsiSql.AST.SqlKeyword>)(global::Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.To : Option.Empty, this.Namespace, expr == null ? this.Expr : expr);

            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override _Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateNamespacePrivilege(ctx.Apply(this.To), ctx.Apply(this.Namespace), ctx.Apply(this.Expr));
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<RSNamespacePrivilege, Builder>
        {

            protected override RSNamespacePrivilege CreateErrorNode(ref LocationInfo location)
            {
                return new RSNamespacePrivilege(ref location);
            }

            protected override RSNamespacePrivilege CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSNamespacePrivilege(text);
            }

            public override Builder CreateBuilder(RSNamespacePrivilege node)
            {
                return new Builder(node);
            }
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<global::Miberia.RS.Sql.Ast.RSNamespacePrivilege>
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override SerializerKey Key { get { return uniqueKey; } }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override void WriteChildren(global::Miberia.RS.Sql.Ast.RSNamespacePrivilege node, _Serializer ctx)
            {
                node.To.Serialize(ctx);
                ctx.Write(node.Namespace);
                ctx.Write(node.Expr);
            }

            [DebuggerStepThrough]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override RSNamespacePrivilege CreateObject(_Serializer ctx)
            {
                return new RSNamespacePrivilege(Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), (global::Miberia.RS.Sql.Ast.RSKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlLiteralExpr)ctx.Read(), 0);
            }
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<RSNamespacePrivilege>
        {

            bool? to;

            Member<global::Miberia.AnsiSql.AST.SqlLiteralExpr> expr;

            public Builder(RSNamespacePrivilege origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.To.HasValue) this.to = origin.To.HasValue;
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get { return RSConstants.NamespacePrivilege; }
            }

    public bool? To
    {
        get { return this.to; }
        set
        {
            this.to = value;
            this.SetModified();
        }
    }

    public global::Miberia.AnsiSql.AST.SqlLiteralExpr Expr
    {
        get { return this.expr.Value; }
        set
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value), "Expr value can't be null.");

            this.expr.SetValue(value, this);
        }
    }

    public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
         where TNode : global::Miberia.AnsiSql.AST.SqlLiteralExpr
         where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
    {
        return this.GetBuilder(factory, ref this.expr);
    }

    public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : global::Miberia.AnsiSql.AST.SqlLiteralExpr
    {
        this.expr.SetBuilder(builder, this);
    }

    public MemberProxy<global::Miberia.AnsiSql.AST.SqlLiteralExpr> GetExprSlot()
    {
        return CreateMemberProxy(this, static builder => ref builder.expr);
    }

            protected override RSNamespacePrivilege BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                        this.to,
                        this.expr.GetValue(),
                        CopyTrackerToken
                    );

                try
                {
                    return RSEmit.Instance.NamespacePrivilege(this.expr.GetValue(), this.to, this.Comments);
                }
                catch (ArgumentNullException exc)
                {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}
