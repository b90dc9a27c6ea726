/*
 * Models a DB2 error-state condition: the ANSI error-state node with a parenthesized expression
 * after the state code. A node is never changed once created. The internal constructors check that
 * StateCode and Expr are not null, then hand off to protected constructors that store the fields.
 * Error constructors build placeholder nodes from a location or from raw text. GetSlot exposes the
 * four children as SqlState, Value, StateCode, Expr, and the Serializer writes and reads them in
 * that same order. Copy, Replace and Builder each make a new node through Db2Emit rather than
 * editing this one.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2ErrorStateWithParenthesizedCondition : SqlErrorStateCondition
    {
        /// <summary>
        /// The attribute marks Expr as placed after the inherited StateCode member. Only
        /// constructors assign Expr, and the error-placeholder constructors leave it null.
        /// </summary>
        [Zenletia.Common.AST.Compound.After(nameof(StateCode))]
        public readonly Miberia.AnsiSql.AST.SqlParenthesizedExpr Expr;
        public const string NodeName = "ErrorStateWithParenthesizedCondition";
        /// <summary>
        /// Set from Db2LanguageServices.InitToken in the static constructor. Every instance
        /// constructor reads it, so the DB2 language services have supplied their token before any
        /// node exists.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key. It is the number the serializer delegate reports for this
        /// node type.
        /// </summary>
        private const long uniqueKey = 639276723740652656L;

        /// <summary>
        /// Joins the keyword texts, the state code and the expression with single spaces. For
        /// example, four parts A, B, C and D become "A B C D". An empty option is left out
        /// together with its separating space.
        /// </summary>
        public virtual string GetConditionValue()
        {
            string prefix = "";
            if (SqlState.HasValue) prefix += SqlState.Value.Text + " ";
            if (Value.HasValue) prefix += Value.Value.Text + " ";
            // StateCode and Expr are appended without a presence check, unlike the two optional
            // keywords above.
            return prefix +
                StateCode.GetValue() + " " +
                Expr.GetValue();
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr stateCode, Miberia.AnsiSql.AST.SqlParenthesizedExpr expr)
        {
            string memberName = null;
            if (stateCode == null) memberName = nameof(StateCode);
            else if (expr == null) memberName = nameof(Expr);
            if (memberName != null) throw new System.ArgumentNullException(memberName, "Db2ErrorStateWithParenthesizedCondition must not contain null members.");
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ErrorStateWithParenthesizedCondition(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> sqlState, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlErrorStateOptionsKeyword> value, Miberia.AnsiSql.AST.SqlExpr stateCode, Miberia.AnsiSql.AST.SqlParenthesizedExpr expr) : this(MemberValidation(stateCode, expr) ? sqlState : default, value, stateCode, expr, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ErrorStateWithParenthesizedCondition(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> sqlState, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlErrorStateOptionsKeyword> value, Miberia.AnsiSql.AST.SqlExpr stateCode, Miberia.AnsiSql.AST.SqlParenthesizedExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stateCode, expr) ? sqlState : default, value, stateCode, expr) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected Db2ErrorStateWithParenthesizedCondition(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> sqlState, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlErrorStateOptionsKeyword> value, Miberia.AnsiSql.AST.SqlExpr stateCode, Miberia.AnsiSql.AST.SqlParenthesizedExpr expr, int __filler)
            : base(sqlState, value, stateCode, 0)
        {
            _ = InitToken;
            this.Expr = expr;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected Db2ErrorStateWithParenthesizedCondition(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> sqlState, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlErrorStateOptionsKeyword> value, Miberia.AnsiSql.AST.SqlExpr stateCode, Miberia.AnsiSql.AST.SqlParenthesizedExpr expr)
            : base(ref locationInfo, sqlState, value, stateCode)
        {
            _ = InitToken;
            this.Expr = expr;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected Db2ErrorStateWithParenthesizedCondition(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal Db2ErrorStateWithParenthesizedCondition(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal Db2ErrorStateWithParenthesizedCondition(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected Db2ErrorStateWithParenthesizedCondition(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return Miberia.DB2.Sql.Ast.Db2Constants.ErrorStateWithParenthesizedCondition; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return (SqlState).Fill(ref slot);
                case 1: return (Value).Fill(ref slot);
                case 2: return slot.Fill(StateCode);
                case 3: return slot.Fill(Expr);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            // Must equal the number of cases GetSlot handles.
            get { return 4; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<Db2ErrorStateWithParenthesizedCondition, Db2ErrorStateWithParenthesizedCondition.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public Db2ErrorStateWithParenthesizedCondition Copy(bool? sqlState = null, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlErrorStateOptionsKeyword>? value = null, Miberia.AnsiSql.AST.SqlExpr stateCode = null, Miberia.AnsiSql.AST.SqlParenthesizedExpr expr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2ErrorStateWithParenthesizedCondition copyResult = Db2Emit.Instance.CreateErrorStateWithParenthesizedCondition(sqlState.HasValue ? (sqlState.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.SqlState : Zenletia.Common.AST.Option.Empty) : SqlState, value.HasValue ? value.Value : Value, stateCode ?? StateCode, expr ?? Expr);
            // Links the new node to this one through the tracker token source before returning it.
            TrackCopy(copyResult, trackerTokenSource);
            return copyResult;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs the replacer context over each child in slot order and rebuilds through
            // Db2Emit, so a replacement always yields a new node.
            return Db2Emit.Instance.CreateErrorStateWithParenthesizedCondition(ctx.Apply((SqlState)), ctx.Apply((Value)), ctx.Apply((StateCode)), ctx.Apply((Expr)));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return Db2LanguageServices.Instance; }
        }

        static Db2ErrorStateWithParenthesizedCondition()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<Db2ErrorStateWithParenthesizedCondition, Db2ErrorStateWithParenthesizedCondition.Builder>
        {
            protected override Db2ErrorStateWithParenthesizedCondition CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new Db2ErrorStateWithParenthesizedCondition(ref location);
            }

            protected override Db2ErrorStateWithParenthesizedCondition CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new Db2ErrorStateWithParenthesizedCondition(text);
            }

            public override Db2ErrorStateWithParenthesizedCondition.Builder CreateBuilder(Db2ErrorStateWithParenthesizedCondition node)
            {
                return new Db2ErrorStateWithParenthesizedCondition.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2ErrorStateWithParenthesizedCondition>
        {
            public override long Key
            {
                get { return Db2ErrorStateWithParenthesizedCondition.uniqueKey; }
            }

            protected override void WriteChildren(Db2ErrorStateWithParenthesizedCondition node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.SqlState.Serialize(ctx);
                node.Value.Serialize(ctx);
                ctx.Write(node.StateCode);
                ctx.Write(node.Expr);
            }

            protected override Db2ErrorStateWithParenthesizedCondition CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the filler constructor, so the null checks of the internal
                // constructors are not applied to data read back.
                return new Db2ErrorStateWithParenthesizedCondition(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlErrorStateOptionsKeyword>.Read(ctx), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), (Miberia.AnsiSql.AST.SqlParenthesizedExpr)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2ErrorStateWithParenthesizedCondition>
        {
            private bool? sqlState;
            private Miberia.AnsiSql.AST.SqlErrorStateOptionsKeyword value;
            private Member<Miberia.AnsiSql.AST.SqlExpr> stateCode;
            private Member<SqlParenthesizedExpr> expr;

            public Builder(Db2ErrorStateWithParenthesizedCondition origin = null)
                : base(origin)
            {
                if (origin == null) return;
                // A present SqlState sets the flag to true. An absent one leaves it null, which
                // Copy treats as keeping the origin's SqlState.
                if (origin.SqlState.HasValue) this.sqlState = origin.SqlState.HasValue;
                // An absent Value leaves the field at its default.
                if (origin.Value.HasValue) this.value = origin.Value.Value;
                this.stateCode.Value = origin.StateCode;
                this.expr.Value = origin.Expr;
            }

            public override int TypeId => Miberia.DB2.Sql.Ast.Db2Constants.ErrorStateWithParenthesizedCondition;

            public bool? SqlState
            {
                get
                {
                    return this.sqlState;
                }
                set
                {
                    this.sqlState = value;
                    this.SetModified();
                }
            }

            public Miberia.AnsiSql.AST.SqlErrorStateOptionsKeyword Value
            {
                get
                {
                    return this.value;
                }
                set
                {
                    this.value = value;
                    this.SetModified();
                }
            }

            public Miberia.AnsiSql.AST.SqlExpr StateCode
            {
                get { return stateCode.Value; }
                // Rejects null at once, unlike the SqlState and Value properties, which accept any
                // value.
                set { stateCode.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(StateCode)} value can't be null."), this); }
            }

            public TBuilder GetStateCodeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Returns a nested builder for StateCode, created through the given factory and
                // held in the stateCode member.
                return GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref stateCode);
            }

            public void SetStateCodeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                stateCode.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetStateCodeSlot()
            {
                // The proxy reaches the stateCode member by reference, so edits made through it
                // change this builder.
                return CreateMemberProxy(this, static (builder) => ref builder.stateCode);
            }

            public Miberia.AnsiSql.AST.SqlParenthesizedExpr Expr
            {
                get { return expr.Value; }
                set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Expr)} value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlParenthesizedExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder<Miberia.AnsiSql.AST.SqlParenthesizedExpr, TNode, TBuilder>(factory, ref expr);
            }

            public Miberia.AnsiSql.AST.SqlParenthesizedExpr.Builder GetExprBuilder()
            {
                // Uses SqlParenthesizedExpr.Factory as the default builder factory for Expr.
                return GetExprBuilder(Miberia.AnsiSql.AST.SqlParenthesizedExpr.Factory);
            }

            public void SetExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlParenthesizedExpr
            {
                expr.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlParenthesizedExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.expr);
            }

            protected override Db2ErrorStateWithParenthesizedCondition BuildImpl()
            {
                // With an origin, the staged values go through Copy, and a null sqlState flag
                // keeps the origin's SqlState. For Expr, a nested builder's result wins over a
                // stored node.
                if (Origin != null) return Origin.Copy(sqlState, value, this.stateCode.GetValue(), this.expr.Builder?.Build() ?? this.expr.Value, CopyTrackerToken);
                // Without an origin, Db2Emit checks the members. Its ArgumentNullException is
                // turned into the builder's missing-member exception.
                try
                {
                    return Db2Emit.Instance.ErrorStateWithParenthesizedCondition(this.stateCode.GetValue(), this.sqlState, this.value, this.expr.Builder?.Build() ?? this.expr.Value, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
