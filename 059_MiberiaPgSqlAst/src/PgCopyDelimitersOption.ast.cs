using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

using System;

namespace Miberia.Pg.Sql.Ast
{
    using TThis = PgCopyDelimitersOption;
    
    /// <summary>
    /// Represents a <c>PgCopyDelimitersOption</c> node.
    /// </summary>
    public class PgCopyDelimitersOption : PgCompound, IPgCopyOption
    {
        /// <summary>
        /// The optional <c>Using</c> keyword of the node.
        /// </summary>
        public readonly Option<SqlKeyword> Using;

        /// <summary>
        /// The <c>Delimiters</c> keyword of the node.
        /// </summary>
        public readonly PgKeyword Delimiters;

        /// <summary>
        /// The <c>Expr</c> member of the node.
        /// </summary>
        public readonly SqlExpr Expr;
        
        /// <summary>
        /// Represents the name of the node with value <c>CopyDelimitersOption</c>.
        /// </summary>
        public new const string NodeName = "CopyDelimitersOption";
        /// <summary>
        /// Created on first access to Factory and then reused; the lazy assignment is not locked,
        /// so two threads may each create one, which only costs a spare instance.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Same value the Serializer returns as its Key; the two must stay equal or nodes written
        /// under one key will not be matched when read back.
        /// </summary>
        private const long uniqueKey = 639276723731633494L;
        
        /// <summary>
        /// Validates the non-null members of the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword delimiters, SqlExpr expr)
        {
            // The first null member found names the exception, so with both missing only
            // "Delimiters" is reported. Using is not checked because an empty Option is a valid
            // value.
            string name =
                delimiters == null ? "Delimiters" :
                expr == null ? "Expr" :
                null;
            
            // Returns true instead of void so the check can sit inside a constructor-chaining
            // expression before the base constructor runs.
            if (name != null)
                throw new ArgumentNullException(name, string.Format("{0} must not contain null members.", "PgCopyDelimitersOption"));
            else
                return true;
        }
        
        // critical constructor:
        // the use of '__filler' is a hack to allow the pre-validation invocation of MemberValidation
        // before the invocation of the hidden constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgCopyDelimitersOption(Option<SqlKeyword> @using, PgKeyword delimiters, SqlExpr expr) : this(MemberValidation(delimiters, expr) ? @using : default, delimiters, expr, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgCopyDelimitersOption(Option<SqlKeyword> @using, PgKeyword delimiters, SqlExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(delimiters, expr) ? @using : default, delimiters, expr) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgCopyDelimitersOption(Option<SqlKeyword> @using, PgKeyword delimiters, SqlExpr expr, int __filler)
            : base(0)
        {
            // No validation here; the deserializer calls this overload directly and relies on the
            // stream holding members that were valid when written.
            this.Using = @using;
            this.Delimiters = delimiters;
            this.Expr = expr;
        }

        // factory/parsing constructor:
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgCopyDelimitersOption(ref LocationInfo locationInfo, Option<SqlKeyword> @using, PgKeyword delimiters, SqlExpr expr)
            : base(ref locationInfo, false)
        {
            // Callers are expected to have validated the members already; this overload stores
            // them as given.
            this.Using = @using;
            this.Delimiters = delimiters;
            this.Expr = expr;
        }

        // factory/parsing constructor (error nodes):
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgCopyDelimitersOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        // 'for missing token' constructor:
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgCopyDelimitersOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        // 'for missing token' constructor:
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgCopyDelimitersOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        // 'for missing token' constructor:
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgCopyDelimitersOption(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Type id shared with Builder.TypeId; both read the same PgConstants entry.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.CopyDelimitersOption; } }

        /// <summary>
        /// Slot order is Using, Delimiters, Expr, matching the order WriteChildren writes and
        /// CreateObject reads.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Using goes through Option.Fill so an absent keyword fills the slot its own way
            // instead of passing a null node.
            switch (index)
            {
                case 0: return Using.Fill(ref slot);
                case 1: return slot.Fill(Delimiters);
                case 2: return slot.Fill(Expr);
            }
            // Any index outside 0..2 throws, which keeps it in line with SlotCount returning 3.
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Has to match the number of cases in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<TThis, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current value. For Using, true builds a fresh Using keyword
        /// and false removes it, so any trivia on the old keyword is lost once a value is given.
        /// Delimiters is always carried over and cannot be changed here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TThis Copy(bool? @using = default, SqlExpr expr = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The explicit cast to Option<SqlKeyword> lets both branches of the inner conditional
            // share one type with Option.Empty.
            var res = PgEmit.Instance.CreateCopyDelimitersOption(@using.HasValue ? (@using.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Using : Zenletia.Common.AST.Option.Empty) : this.Using, this.Delimiters, expr ?? this.Expr);
            // Records res as a copy of this node so tracking by trackerTokenSource can follow it.
            this.TrackCopy(res, trackerTokenSource);
            return res;
        }
        
        /// <summary>
        /// Every member, Delimiters included, goes through the replacer context, unlike Copy, which
        /// never changes Delimiters.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateCopyDelimitersOption(ctx.Apply(this.Using), ctx.Apply(this.Delimiters), ctx.Apply(this.Expr));
        }

        /// <summary>
        /// Error nodes come from the 'for missing token' constructors, which leave all members null
        /// and Delimiters and Expr unvalidated.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TThis, Builder>
        {
            protected override TThis CreateErrorNode(ref LocationInfo location)
            {
                return new TThis(ref location);
            }
            protected override TThis CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TThis(text);
            }
            public override Builder CreateBuilder(TThis node) { return new Builder(node); }
        }
        
        /// <summary>
        /// Node serializer for class <see cref="PgCopyDelimitersOption"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgCopyDelimitersOption>
        {
            /// <summary>
            /// Must equal uniqueKey above; it identifies this node type in serialized data.
            /// </summary>
            public override long Key { get { return 639276723731633494L; } }
            protected override void WriteChildren(PgCopyDelimitersOption node, SerializerContext ctx)
            {
                // Write order is Using, Delimiters, Expr; CreateObject reads back in the same
                // order, so the two methods must change together.
                node.Using.Serialize(ctx);
                ctx.Write(node.Delimiters);
                ctx.Write(node.Expr);
            }

            protected override PgCopyDelimitersOption CreateObject(SerializerContext ctx)
            {
                // Calls the unvalidated overload; 0 is only the filler argument that selects it.
                return new PgCopyDelimitersOption(Option<SqlKeyword>.Read(ctx), (PgKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
        
        /// <summary>
        /// Contains the params for the construction of a <see cref="PgCopyDelimitersOption"/> node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TThis>
        {
            /// <summary>
            /// Null means "leave as in origin" when copying; for a new node it is passed straight
            /// to the emitter.
            /// </summary>
            private bool? @using;
            
            private BaseBuilder.Member<SqlExpr> expr;

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> helper class.
            /// </summary>
            /// <param name="origin">The origin node to modify, or <see langword="null" /> when creating a new node.</param>
            public Builder(TThis origin = null) : base(origin)
            {
                // Only a Using that is present is recorded, as true; if it is absent the field
                // stays null, which Copy reads as "keep", so the absence carries over.
                if (origin != null)
                {
                    if (origin.Using.HasValue)
                        this.@using = origin.Using.HasValue;
                    // Delimiters is not stored; an edited origin keeps its own keyword through
                    // Copy.
                    this.expr.Value = origin.Expr;
                }
            }
            public override int TypeId { get { return PgConstants.CopyDelimitersOption; } }

            /// <summary>
            /// Gets or sets the <c>Using</c> member of the target <see cref="PgCopyDelimitersOption"/> node.
            /// </summary>
            public bool? Using { get { return this.@using; } set { this.@using = value; SetModified(); } }

            /// <summary>
            /// Gets or sets the <c>Expr</c> member of the target <see cref="PgCopyDelimitersOption"/> node.
            /// </summary>
            public SqlExpr Expr { get { return this.expr.Value; } set { this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), string.Format("{0} value can't be null.", "Expr")), this); } }

            /// <summary>
            /// Gets or creates a builder for member <c>Expr</c> with the specified factory.
            /// </summary>
            /// <remarks>
            /// The getter takes the token <paramref name="factory" /> and returns its associated builder.
            ///
            /// If there's no builder associated with the token, the method creates one using the token
            /// co-creator and returns it.
            /// </remarks>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.expr); }

            /// <summary>
            /// Sets the token builder for member <c>Expr</c>.
            /// </summary>
            /// <remarks>
            /// It's assumed that the supllied token <paramref name="builder" /> was
            /// created by the token co-creator associated with the token.
            /// </remarks>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { this.expr.SetBuilder(builder, this); }

            /// <summary>
            /// Returns a proxy that reads and writes the expr field by reference, so edits made
            /// through it change this builder.
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot() { return CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.expr); }

            /// <summary>
            /// Builds a <see cref="PgCopyDelimitersOption"/> node.
            /// </summary>
            protected override TThis BuildImpl()
            {
                // With an origin the node is copied, so Delimiters and any unchanged members come
                // from that origin.
                if (this.Origin != null)
                    return this.Origin.Copy(@using, this.expr.GetValue(), this.CopyTrackerToken);

                // A null argument from the emitter is rethrown as a missing-member error for this
                // builder, so the caller sees which member was left unset.
                try { return PgEmit.Instance.CopyDelimitersOption(this.expr.GetValue(), this.@using, Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
