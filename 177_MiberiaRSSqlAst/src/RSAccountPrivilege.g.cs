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
    public partial class RSAccountPrivilege : RSCompound, global::Miberia.AnsiSql.AST.ISqlDataControlRole
    {

        public readonly Option<global::Miberia.AnsiSql.AST.SqlKeyword> To;

        public readonly RSKeyword Account;

        public readonly global::Miberia.AnsiSql.AST.SqlLiteralExpr Expr;

        public readonly Option<RSViaCatalogOption> ViaCatalogOption;

        public const string NodeName = @"AccountPrivilege";
        static NodeFactory factory;

        const long uniqueKey = 639276723832843986L;

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(global::Miberia.RS.Sql.Ast.RSKeyword account, global::Miberia.AnsiSql.AST.SqlLiteralExpr expr)
        {
            string emptyMember = account is null ? "Account"
                : expr is null ? "Expr"
                : null;

            if (emptyMember != null)
                throw new System.ArgumentNullException(emptyMember, "RSAccountPrivilege must not contain null members.");

            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSAccountPrivilege(Option<global::Miberia.AnsiSql.AST.SqlKeyword> to, global::Miberia.RS.Sql.Ast.RSKeyword account, global::Miberia.AnsiSql.AST.SqlLiteralExpr expr, Option<global::Miberia.RS.Sql.Ast.RSViaCatalogOption> viaCatalogOption) : this(MemberValidation(account, expr) ? to : default, account, expr, viaCatalogOption, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSAccountPrivilege(Option<global::Miberia.AnsiSql.AST.SqlKeyword> to, global::Miberia.RS.Sql.Ast.RSKeyword account, global::Miberia.AnsiSql.AST.SqlLiteralExpr expr, Option<global::Miberia.RS.Sql.Ast.RSViaCatalogOption> viaCatalogOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(account, expr) ? to : default, account, expr, viaCatalogOption) { }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSAccountPrivilege(Option<global::Miberia.AnsiSql.AST.SqlKeyword> to, global::Miberia.RS.Sql.Ast.RSKeyword account, global::Miberia.AnsiSql.AST.SqlLiteralExpr expr, Option<global::Miberia.RS.Sql.Ast.RSViaCatalogOption> viaCatalogOption, int __filler) : base(0)
        {
            this.To = to;
            this.Account = account;
            this.Expr = expr;
            this.ViaCatalogOption = viaCatalogOption;
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSAccountPrivilege(ref LocationInfo locationInfo, Option<global::Miberia.AnsiSql.AST.SqlKeyword> to, global::Miberia.RS.Sql.Ast.RSKeyword account, global::Miberia.AnsiSql.AST.SqlLiteralExpr expr, Option<global::Miberia.RS.Sql.Ast.RSViaCatalogOption> viaCatalogOption) : base(ref locationInfo, false)
        {
            this.To = to;
            this.Account = account;
            this.Expr = expr;
            this.ViaCatalogOption = viaCatalogOption;
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSAccountPrivilege(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSAccountPrivilege(Sequence<PlainAtom> text) : base(text)
        {
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSAccountPrivilege(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSAccountPrivilege(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.AccountPrivilege; }
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.To.Fill(ref slot);
                case 1: return slot.Fill(this.Account);
                case 2: return slot.Fill(this.Expr);
                case 3: return this.ViaCatalogOption.Fill(ref slot);
                default: throw new System.ArgumentException(@"Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<RSAccountPrivilege, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>Create a deep copy of the node, but allow to modify a given node in the copy</summary>
        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSAccountPrivilege Copy(bool? to = null, global::Miberia.AnsiSql.AST.SqlLiteralExpr expr = null, Option<RSViaCatalogOption>? viaCatalogOption = null, ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            var node = RSEmit.Instance.CreateAccountPrivilege(to == null ? this.To : (bool)to ? (Option<global::Miberia.AnsiSql.AST.SqlKeyword>)(global::Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.To : Option.Empty, this.Account, expr == null ? this.Expr : expr, viaCatalogOption == null ? this.ViaCatalogOption : (Option<RSViaCatalogOption>)viaCatalogOption);

            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override _Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateAccountPrivilege(ctx.Apply(this.To), ctx.Apply(this.Account), ctx.Apply(this.Expr), ctx.Apply(this.ViaCatalogOption));
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<RSAccountPrivilege, Builder>
        {

            protected override RSAccountPrivilege CreateErrorNode(ref LocationInfo location)
            {
                return new RSAccountPrivilege(ref location);
            }

            protected override RSAccountPrivilege CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSAccountPrivilege(text);
            }

            public override Builder CreateBuilder(RSAccountPrivilege node)
            {
                return new Builder(node);
            }
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<global::Miberia.RS.Sql.Ast.RSAccountPrivilege>
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override SerializerKey Key { get { return uniqueKey; } }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override void WriteChildren(global::Miberia.RS.Sql.Ast.RSAccountPrivilege node, _Serializer ctx)
            {
                node.To.Serialize(ctx);
                ctx.Write(node.Account);
                ctx.Write(node.Expr);
                node.ViaCatalogOption.Serialize(ctx);
            }

            [DebuggerStepThrough]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override RSAccountPrivilege CreateObject(_Serializer ctx)
            {
                return new RSAccountPrivilege(Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), (global::Miberia.RS.Sql.Ast.RSKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlLiteralExpr)ctx.Read(), Option<global::Miberia.RS.Sql.Ast.RSViaCatalogOption>.Read(ctx), 0);
            }
        }

        [DebuggerStepThrough]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<RSAccountPrivilege>
        {

            bool? to;

            Member<global::Miberia.AnsiSql.AST.SqlLiteralExpr> expr;

            Member<RSViaCatalogOption> viaCatalogOption;

            public Builder(RSAccountPrivilege origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.To.HasValue) this.to = origin.To.HasValue;
                    this.expr.Value = origin.Expr;
                    if (origin.ViaCatalogOption.HasValue) this.viaCatalogOption.Value = origin.ViaCatalogOption.Value;
                }
            }

            public override int TypeId
            {
                get { return RSConstants.AccountPrivilege; }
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

    public global::Miberia.RS.Sql.Ast.RSViaCatalogOption ViaCatalogOption
    {
        get { return this.viaCatalogOption.Value; }
        set { this.viaCatalogOption.SetValue(value, this); }
    }

    public TBuilder GetViaCatalogOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
         where TNode : global::Miberia.RS.Sql.Ast.RSViaCatalogOption
         where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
    {
        return this.GetBuilder(factory, ref this.viaCatalogOption);
    }

    public void SetViaCatalogOptionBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : global::Miberia.RS.Sql.Ast.RSViaCatalogOption
    {
        this.viaCatalogOption.SetBuilder(builder, this);
    }

    public MemberProxy<global::Miberia.RS.Sql.Ast.RSViaCatalogOption> GetViaCatalogOptionSlot()
    {
        return CreateMemberProxy(this, static builder => ref builder.viaCatalogOption);
    }

            protected override RSAccountPrivilege BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                        this.to,
                        this.expr.GetValue(),
                        Option.New<RSViaCatalogOption>(((IBuilder<RSViaCatalogOption>)viaCatalogOption.Builder)?.Build() ?? viaCatalogOption.Value),
                        CopyTrackerToken
                    );

                try
                {
                    return RSEmit.Instance.AccountPrivilege(this.expr.GetValue(), this.to, ((IBuilder<RSViaCatalogOption>)viaCatalogOption.Builder)?.Build() ?? viaCatalogOption.Value, this.Comments);
                }
                catch (ArgumentNullException exc)
                {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}
