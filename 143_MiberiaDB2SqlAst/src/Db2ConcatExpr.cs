/*
 * Represents an immutable syntax-tree node for a DB2 concatenation: a left expression, a CONCAT
 * keyword and a right expression, reported with additive precedence. The internal constructors
 * check all three members for null before chaining to protected constructors that only assign
 * fields, while the error-node constructors leave every member null. Tree walkers read the
 * children through slots 0 to 2, Copy and Replace rebuild the node through Db2Emit, and the nested
 * Serializer writes and reads the children in that same order. The Builder holds only the two
 * expressions as editable members and either copies an origin node or emits a new one.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{ 
    public class Db2ConcatExpr : SqlExpr, IDb2Ast
    {
        /// <summary>
        /// Child slot 0; CONCAT is slot 1 and Expr2 is slot 2, the order shared by GetSlot, the
        /// serializer and Replace.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlExpr Expr;
        public readonly Db2Keyword CONCAT;
        public readonly Miberia.AnsiSql.AST.SqlExpr Expr2;

        public const string NodeName = Db2Constants.ConcatExpr_NodeName;
        /// <summary>
        /// Assigned once by the static constructor from Db2LanguageServices.InitToken; every
        /// constructor reads it into a discard, so its value is never used by this class.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        protected override Precedence Precedence
        {
            get { return Miberia.AnsiSql.AST.Precedence.Additive; }
        }

        /// <summary>
        /// A constructor initializer cannot run statements, so validation is folded into the first
        /// argument: MemberValidation either throws or returns true, which lets expr pass through
        /// unchanged, and the trailing 0 picks the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ConcatExpr(Miberia.AnsiSql.AST.SqlExpr expr, Db2Keyword cONCAT, Miberia.AnsiSql.AST.SqlExpr expr2) : this(MemberValidation(expr, cONCAT, expr2) ? expr : null, cONCAT, expr2, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr expr, Db2Keyword cONCAT, Miberia.AnsiSql.AST.SqlExpr expr2)
        {
            // Members are checked in the order Expr, CONCAT, Expr2 and only the first null is
            // named; with both expr and expr2 null, the exception names Expr.
            string nullMemberName = expr == null ? nameof(Expr) : (cONCAT == null ? nameof(CONCAT) : (expr2 == null ? nameof(Expr2) : null));

            if (nullMemberName != null)
                throw new System.ArgumentNullException(nullMemberName, "Db2ConcatExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// The __filler parameter only separates this overload from the internal one with the same
        /// three operands; it does no null check, so callers such as the serializer get no
        /// validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ConcatExpr(Miberia.AnsiSql.AST.SqlExpr expr, Db2Keyword cONCAT, Miberia.AnsiSql.AST.SqlExpr expr2, int __filler) : base(0)
        {
            _ = InitToken;
            Expr = expr;
            CONCAT = cONCAT;
            Expr2 = expr2;
        }

        /// <summary>
        /// Validates like the plain constructor, then attaches the source location and marks the
        /// node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ConcatExpr(Miberia.AnsiSql.AST.SqlExpr expr, Db2Keyword cONCAT, Miberia.AnsiSql.AST.SqlExpr expr2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr, cONCAT, expr2) ? expr : null, cONCAT, expr2) { }

        [ExcludeFromCodeCoverage]
        protected Db2ConcatExpr(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr expr, Db2Keyword cONCAT, Miberia.AnsiSql.AST.SqlExpr expr2) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Expr = expr;
            CONCAT = cONCAT;
            Expr2 = expr2;
        }

        /// <summary>
        /// Error-node constructors leave Expr, CONCAT and Expr2 null; the overload taking only a
        /// location always passes isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ConcatExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal Db2ConcatExpr(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal Db2ConcatExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected Db2ConcatExpr(Zenletia.Common.AST.PlainAtom node) : base(node) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.ConcatExpr; }
        }

        /// <summary>
        /// Index 0 returns Expr, 1 CONCAT and 2 Expr2; any other index, negative ones included,
        /// throws ArgumentException, which keeps the valid range in line with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Expr);
                case 1: return slot.Fill(CONCAT);
                case 2: return slot.Fill(Expr2);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }
        private static NodeFactory factory;
        /// <summary>
        /// The factory is created on first access and then reused; it is the source of error nodes
        /// and builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2ConcatExpr, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current operand, so Copy cannot clear one, and the CONCAT
        /// keyword always comes from this node; TrackCopy then links the result to this node
        /// through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2ConcatExpr Copy(Miberia.AnsiSql.AST.SqlExpr expr = null, Miberia.AnsiSql.AST.SqlExpr expr2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateConcatExpr(expr ?? Expr, CONCAT, expr2 ?? Expr2);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, Replace passes all three children through the context, the keyword
        /// included.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateConcatExpr(ctx.Apply(Expr), ctx.Apply(CONCAT), ctx.Apply(Expr2));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return Db2LanguageServices.Instance; }
        }

        static Db2ConcatExpr()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2ConcatExpr, Db2ConcatExpr.Builder>
        {
            protected override Db2ConcatExpr CreateErrorNode(ref LocationInfo location)
            {
                return new Db2ConcatExpr(ref location);
            }

            protected override Db2ConcatExpr CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new Db2ConcatExpr(text);
            }

            public override Builder CreateBuilder(Db2ConcatExpr node)
            {
                return new Db2ConcatExpr.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : Compound.CompoundSerializer<Db2ConcatExpr>
        {
            public override long Key { get { return uniqueKey; } }
            private const long uniqueKey = 639276723740532822;

            /// <summary>
            /// The write order must match the read order in CreateObject; there, C# evaluates
            /// arguments left to right, so the reads return Expr, CONCAT and Expr2 in sequence.
            /// </summary>
            protected override void WriteChildren(Db2ConcatExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Expr);
                ctx.Write(node.CONCAT);
                ctx.Write(node.Expr2);
            }

            protected override Db2ConcatExpr CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so a deserialized node skips null validation.
                return new Db2ConcatExpr((Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), (Db2Keyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<Db2ConcatExpr>
        {
            /// <summary>
            /// Only the two expressions are editable; the keyword is never held by the builder.
            /// </summary>
            private Member<Miberia.AnsiSql.AST.SqlExpr> expr;
            private Member<Miberia.AnsiSql.AST.SqlExpr> expr2;

            public Builder(Db2ConcatExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Preloads the origin's operands so the getters return them before any edit.
                    expr.Value = origin.Expr;
                    expr2.Value = origin.Expr2;
                }
            }

            public override int TypeId
            {
                get { return Db2Constants.ConcatExpr; }
            }
            public Miberia.AnsiSql.AST.SqlExpr Expr
            {
                get { return this.expr.Value; }
                // The setter rejects null; the value goes through SetValue together with this
                // builder.
                set { this.expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for the left operand, created through the given factory and
            /// bound to the expr member.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetExprSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's own member rather than a copy of it.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, static builder => ref builder.expr);
            }
            public Miberia.AnsiSql.AST.SqlExpr Expr2
            {
                get { return this.expr2.Value; }
                set { this.expr2.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr2 value can't be null."), this); }
            }

            public TBuilder GetExpr2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder(factory, ref this.expr2);
            }

            public void SetExpr2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                this.expr2.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetExpr2Slot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, static builder => ref builder.expr2);
            }
            protected override Db2ConcatExpr BuildImpl()
            {
                // With an origin, the member values go to Copy, where a null keeps the origin's
                // operand and the copy is tracked with this builder's token.
                if (Origin != null)
                    return Origin.Copy(expr.GetValue(), expr2.GetValue(), CopyTrackerToken);

                try
                {
                    // A new node is emitted from the two expressions and the builder's comments.
                    return Db2Emit.Instance.ConcatExpr(expr.GetValue(), expr2.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // A null member surfaces as ArgumentNullException from the emit call and is
                    // rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
