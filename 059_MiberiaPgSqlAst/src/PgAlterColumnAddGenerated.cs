/*
 * Represents a PostgreSQL ALTER COLUMN action made of an ADD keyword and a generated-column
 * clause, as an immutable syntax node with two child slots. Public constructors run
 * MemberValidation inside the constructor chain, so null children are rejected before any field is
 * set. Protected constructors skip that check and build deserialized or error nodes. A nested
 * factory, serializer and builder create, persist and edit the node. Copy, Replace and the builder
 * produce new instances through PgEmit rather than changing this one.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public class PgAlterColumnAddGenerated : SqlAlterColumnAction, IPgAst
    {
        /// <summary>
        /// Slot 0, fixed at construction. Copy and the builder always carry it over from an
        /// existing node.
        /// </summary>
        public readonly SqlKeyword Add;

        /// <summary>
        /// Slot 1, and the only child that Copy and the builder can replace.
        /// </summary>
        public readonly SqlGeneratedClause Generated;

        /// <summary>
        /// Calls MemberValidation inside the this(...) argument, so the check runs before the
        /// chained constructor assigns any field. The trailing 0 only picks the unvalidated
        /// overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgAlterColumnAddGenerated(SqlKeyword add, SqlGeneratedClause generated)
            : this(MemberValidation(add, generated) ? add : null, generated, 0)
        {
        }

        /// <summary>
        /// Returns true or throws and never returns false. Add is checked first, so when both
        /// arguments are null the exception names "Add", not "Generated".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword add, SqlGeneratedClause generated)
        {
            var memeberName = (
                add == null ? "Add" :
                generated == null ? "Generated" :
                null
            );
            if (memeberName != null)
                throw new System.ArgumentNullException(memeberName, typeof(PgAlterColumnAddGenerated).Name + " must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one. The serializer
        /// calls this constructor directly, so children read from a stream are not null-checked
        /// here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgAlterColumnAddGenerated(SqlKeyword add, SqlGeneratedClause generated, int __filler)
            : base(0)
        {
            // Reads the static InitToken, which the static constructor copies from
            // PgLanguageServices.InitToken.
            System.GC.KeepAlive(InitToken);
            this.Add = add;
            this.Generated = generated;
            return;
        }

        /// <summary>
        /// Validating variant that also records a source location. As in the first constructor, the
        /// null check runs before the chained constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgAlterColumnAddGenerated(SqlKeyword add, SqlGeneratedClause generated, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                  MemberValidation(add, generated) ? add : null, generated) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgAlterColumnAddGenerated(ref LocationInfo locationInfo, SqlKeyword add, SqlGeneratedClause generated)
            : base(ref locationInfo, false)
        {
            System.GC.KeepAlive(InitToken);
            this.Add = add;
            this.Generated = generated;
        }

        /// <summary>
        /// Lets a derived type pick the base error flag itself. The children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgAlterColumnAddGenerated(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            System.GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// Builds a node from plain text only. The node factory uses it for error nodes created
        /// from a token sequence.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgAlterColumnAddGenerated(Sequence<PlainAtom> text) : base(text)
        {
            System.GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// Error node with a location only: it passes isError as true, and Add and Generated stay
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgAlterColumnAddGenerated(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            System.GC.KeepAlive(InitToken);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgAlterColumnAddGenerated(PlainAtom node)
            : base(node)
        {
            System.GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// Type id shared with Builder.TypeId, so nodes and builders of this kind report the same
        /// constant.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return global::Miberia.Pg.Sql.Ast.PgConstants.AlterColumnAddGenerated;
            }
        }

        /// <summary>
        /// Maps slot index to child: 0 gives Add, 1 gives Generated. Any other index, such as 2 or
        /// -1, throws. This must match SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Add);
                case 1:
                    return slot.Fill(this.Generated);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PgAlterColumnAddGenerated, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        private static NodeFactory factory;
        public const string NodeName = "AlterColumnAddGenerated";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<PgAlterColumnAddGenerated, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads delegate to the error constructors, so the nodes they
            /// return have null children.
            /// </summary>
            protected override PgAlterColumnAddGenerated CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PgAlterColumnAddGenerated(ref location);
            }

            protected override PgAlterColumnAddGenerated CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PgAlterColumnAddGenerated(text);
            }

            public override Builder CreateBuilder(PgAlterColumnAddGenerated node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. Key returns the fixed uniqueKey
        /// constant.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgAlterColumnAddGenerated>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes Add then Generated. CreateObject must read them back in this same order.
            /// </summary>
            protected override void WriteChildren(Ast.PgAlterColumnAddGenerated node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Add);
                ctx.Write(node.Generated);
                return;
            }

            /// <summary>
            /// The casts follow the write order, first SqlKeyword and then SqlGeneratedClause. It
            /// uses the filler constructor, so MemberValidation is not run on the values read.
            /// </summary>
            protected override PgAlterColumnAddGenerated CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Ast.PgAlterColumnAddGenerated((SqlKeyword)ctx.Read(), (SqlGeneratedClause)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723731428897L;
        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// The static constructor runs before the first instance is made, so InitToken is set
        /// before any constructor reads it.
        /// </summary>
        static PgAlterColumnAddGenerated() => InitToken = PgLanguageServices.InitToken;

        /// <summary>
        /// A null generated means "keep the current one". For example, Copy() reuses both children,
        /// while Copy(g) keeps Add and uses g. The copy is then reported to TrackCopy with the
        /// optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgAlterColumnAddGenerated Copy(SqlGeneratedClause generated = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateAlterColumnAddGenerated(this.Add, generated ?? this.Generated);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Applies the replacer to both children and emits a new node. The original node is left
        /// unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAlterColumnAddGenerated(ctx.Apply(this.Add), ctx.Apply(this.Generated));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services { get { return PgLanguageServices.Instance; } }

        /// <summary>
        /// Holds only the Generated member. Add is never stored in the builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PgAlterColumnAddGenerated>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<SqlGeneratedClause> generated;
            /// <summary>
            /// When editing an existing node, it seeds the member from origin.Generated, and
            /// BuildImpl later copies from that origin.
            /// </summary>
            public Builder(PgAlterColumnAddGenerated origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.generated.Value = origin.Generated;
                }
            }
            public override int TypeId { get { return global::Miberia.Pg.Sql.Ast.PgConstants.AlterColumnAddGenerated; } }
            /// <summary>
            /// The setter rejects null at once, with an ArgumentNullException on the value
            /// parameter.
            /// </summary>
            public SqlGeneratedClause Generated { get { return this.generated.Value; } set { this.generated.SetValue(value ?? throw new ArgumentNullException(nameof(value), @"Generated value can't be null."), this); } }

            /// <summary>
            /// Gets or creates a child builder of the requested type through the factory, and binds
            /// it to the generated member by reference.
            /// </summary>
            public TBuilder GetGeneratedBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlGeneratedClause
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this)
                    .GetBuilder<SqlGeneratedClause, TNode, TBuilder>(factory, ref this.generated);
            }

            public void SetGeneratedBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlGeneratedClause
            {
                this.generated.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the builder's generated field through a ref-returning lambda, so
            /// writes go to the live member and not to a copy.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlGeneratedClause> GetGeneratedSlot() => Zenletia.Common.AST.BaseBuilder
                .CreateMemberProxy<PgAlterColumnAddGenerated.Builder, SqlGeneratedClause>(
                    this,
                    (builder) => { return ref builder.generated; }
                );
            /// <summary>
            /// With an origin, it returns Origin.Copy, which keeps the origin's Add. Without one,
            /// it passes only the generated value and Comments to PgEmit.AlterColumnAddGenerated.
            /// </summary>
            protected override PgAlterColumnAddGenerated BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.generated.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    return PgEmit.Instance.AlterColumnAddGenerated(
                        this.generated.GetValue(),
                        Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
