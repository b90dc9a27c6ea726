/*
 * Models a row clause as an immutable syntax node of four members: a keyword, an opening
 * punctuator, a comma-separated expression sequence and a closing punctuator. The internal
 * constructors reject null members before handing over to protected constructors that only assign.
 * Further protected constructors make memberless error nodes for the factory. GetSlot exposes the
 * members to traversal in a fixed order, and the Serializer writes and reads them in that same
 * order. The Builder edits only the sequence and rebuilds either through Copy, which keeps the
 * other three members, or through PgEmit.
 */
namespace Miberia.Pg.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;

    public class PgUpdateRowClause : SqlExpr, IPgAst
    {
        public readonly SqlKeyword Row;
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// MemberValidation rejects only a null sequence; nothing here bounds how many expressions
        /// it holds.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> Expr;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = @"UpdateRowClause";

        /// <summary>
        /// Filled by the static constructor from PgLanguageServices.InitToken and read through a
        /// discard by each constructor.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        protected override Precedence Precedence => Precedence.Unary;

        /// <summary>
        /// The validation runs inside the chaining arguments, before the assigning constructor and
        /// the base run. It either throws or returns true, so row passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgUpdateRowClause(SqlKeyword row, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar) : this(MemberValidation(row, lpar, expr, rpar) ? row : null, lpar, expr, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword row, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar)
        {
            // Checks members in declaration order and names only the first null one: with both
            // lpar and rpar null, the exception's parameter name is Lpar.
            var error = row == null ? "Row" : lpar == null ? "Lpar" : expr == null ? "Expr" : rpar == null ? "Rpar" : null;
            if (error != null)
            {
                throw new System.ArgumentNullException(error, "PgUpdateRowClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without checking. The int parameter only tells this overload apart from the
        /// internal one, and the Serializer reaches it by passing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUpdateRowClause(SqlKeyword row, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar, int __filler) : base(0)
        {
            _ = InitToken;
            this.Row = row;
            this.Lpar = lpar;
            this.Expr = expr;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Same check as the other internal constructor, but the location goes to the base instead
        /// of the plain base(0) form.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgUpdateRowClause(SqlKeyword row, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(row, lpar, expr, rpar) ? row : null, lpar, expr, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgUpdateRowClause(ref LocationInfo locationInfo, SqlKeyword row, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Row = row;
            this.Lpar = lpar;
            this.Expr = expr;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Sets a location and the given error flag but no members, so Row, Lpar, Expr and Rpar
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUpdateRowClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgUpdateRowClause(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location; it passes true as the base's error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgUpdateRowClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgUpdateRowClause(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.UpdateRowClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 3 follow member order, and the sequence fills the slot itself. Any
            // other index throws, so SlotCount must stay 4.
            switch (index)
            {
                case 0: return slot.Fill(this.Row);
                case 1: return slot.Fill(this.Lpar);
                case 2: return this.Expr.Fill(ref slot);
                case 3: return slot.Fill(this.Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Creates the NodeFactory on first access and keeps it in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgUpdateRowClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgUpdateRowClause, Builder>
        {
            /// <summary>
            /// Error nodes carry no members; CreateBuilder starts a Builder seeded from an existing
            /// node.
            /// </summary>
            protected override PgUpdateRowClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PgUpdateRowClause(ref location);
            }
            protected override PgUpdateRowClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PgUpdateRowClause(text);
            }
            public override Builder CreateBuilder(PgUpdateRowClause node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgUpdateRowClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes members in the order CreateObject reads them; changing one without the other
            /// breaks reading of written nodes.
            /// </summary>
            protected override void WriteChildren(PgUpdateRowClause node, SerializerContext ctx)
            {
                ctx.Write(node.Row);
                ctx.Write(node.Lpar);
                node.Expr.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override PgUpdateRowClause CreateObject(SerializerContext ctx)
            {
                // Reads back in WriteChildren's order through the filler constructor, so no null
                // check runs on deserialized members.
                return new PgUpdateRowClause(
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723732247257L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgUpdateRowClause>
        {
            /// <summary>
            /// Starts with the origin's sequence, so an untouched builder rebuilds with the same
            /// expressions.
            /// </summary>
            public Builder(PgUpdateRowClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.expr = origin.Expr;
                }
            }
            public override int TypeId => PgConstants.UpdateRowClause;

        /// <summary>
        /// Created lazily from the current expr on the first read of ExprBuilder; while it is null,
        /// BuildImpl uses expr directly.
        /// </summary>
        private SequenceBuilder<SqlExpr, SqlComma> exprBuilder;
        public SequenceBuilder<SqlExpr, SqlComma> ExprBuilder
        {
            get { return this.exprBuilder ?? (this.exprBuilder = this.CreateSequenceBuilder(this.expr)); }
        }

        private Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> expr;
        public Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> Expr
        {
            get { return this.expr; }
            // Replacing the sequence drops any sequence builder, so edits made through an earlier
            // ExprBuilder are discarded and the new value wins.
            set
            {
                this.expr = value;
                this.SetModified();
                this.exprBuilder = null;
            }
        }


            protected override PgUpdateRowClause BuildImpl()
            {
                // With an origin only the sequence can change, because Copy keeps the origin's
                // keyword and punctuators. The built sequence is used when ExprBuilder was read;
                // otherwise the stored expr is used.
                if (Origin != null)
                {
                    return Origin.Copy(((BaseBuilder<Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>>)this.exprBuilder)?.Build() ?? this.expr, CopyTrackerToken);
                }
                try 
                { 
                    // Without an origin, only the sequence and the comments are passed; the
                    // keyword and punctuators do not come from this builder.
                    return PgEmit.Instance.UpdateRowClause(
                        
                        ((BaseBuilder<Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>>)this.exprBuilder)?.Build() ?? this.expr,
                        this.Comments  );
                }
                catch (System.ArgumentNullException by)
                {
                    // An ArgumentNullException from PgEmit is rethrown as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(by);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public PgUpdateRowClause Copy(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null expr keeps this node's sequence; the keyword and punctuators are reused from
            // this node in every case.
            var newNode = Miberia.Pg.Sql.Ast.PgEmit.Instance.CreateUpdateRowClause(
                this.Row,
                this.Lpar,
                expr ?? this.Expr,
                this.Rpar
                );
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) 
        {
            // The replacer context is applied to all four members, including the punctuators, not
            // only the sequence.
            return Miberia.Pg.Sql.Ast.PgEmit.Instance.CreateUpdateRowClause(
                ctx.Apply(this.Row), 
                ctx.Apply(this.Lpar), 
                ctx.Apply(this.Expr), 
                ctx.Apply(this.Rpar)
                );
         }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Copies the shared token from PgLanguageServices before any instance is created.
        /// </summary>
        static PgUpdateRowClause()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        private static PgUpdateRowClause.NodeFactory factory;
    }
}
