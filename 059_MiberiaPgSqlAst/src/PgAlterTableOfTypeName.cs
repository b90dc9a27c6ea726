/*
 * Defines the syntax tree node for the ALTER TABLE action made of the keyword OF followed by a
 * type name. The node holds the keyword and the name as two children. The internal constructors
 * reject null children, and the protected constructors either skip that check or build error
 * nodes. Only the type name can be changed: Copy takes an optional replacement, and the nested
 * Builder keeps the name in a member that can hold either a value or a child builder. BuildImpl
 * feeds that member into Copy or PgEmit. A serializer writes the children and reads them back as
 * the keyword followed by the name.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
namespace Miberia.Pg.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Serialization;

    public class PgAlterTableOfTypeName : SqlAlterTableAction, IPgAst
    {
        public const string NodeName = "AlterTableOfTypeName";
        /// <summary>
        /// Of and TypeName are both set by the member constructors and stay null on error-node
        /// paths.
        /// </summary>
        public readonly SqlKeyword Of;
        public readonly SqlName TypeName;

        [ExcludeFromCodeCoverage]
        internal PgAlterTableOfTypeName(SqlKeyword of, SqlName typeName) : this(MemberValidation(of, typeName) ? of : null, typeName, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword of, SqlName typeName)
        {
            // Of is checked first, so when both children are null the exception names Of.
            string paramName = of == null ? nameof(Of) : typeName == null ? nameof(TypeName) : null;
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "PgAlterTableOfTypeName must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableOfTypeName(SqlKeyword of, SqlName typeName, int __filler) : base(0)
        {
            _ = InitToken;
            this.Of = of;
            this.TypeName = typeName;
        }

        [ExcludeFromCodeCoverage]
        internal PgAlterTableOfTypeName(SqlKeyword of, SqlName typeName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(of, typeName) ? of : null, typeName) { }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableOfTypeName(ref LocationInfo locationInfo, SqlKeyword of, SqlName typeName) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Of = of;
            this.TypeName = typeName;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableOfTypeName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableOfTypeName(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableOfTypeName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableOfTypeName(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AlterTableOfTypeName;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Of);
                case 1:
                    return slot.Fill(this.TypeName);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        private static readonly Nil InitToken;
        [ExcludeFromCodeCoverage]
        public static Factory<PgAlterTableOfTypeName, PgAlterTableOfTypeName.Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        private const long uniqueKey = 639276723731467095L;

        static PgAlterTableOfTypeName()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAlterTableOfTypeName, PgAlterTableOfTypeName.Builder>
        {

            protected override PgAlterTableOfTypeName CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterTableOfTypeName(ref location);
            }

            protected override PgAlterTableOfTypeName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterTableOfTypeName(text);
            }

            public override Builder CreateBuilder(PgAlterTableOfTypeName node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public PgAlterTableOfTypeName Copy(SqlName typeName = default(SqlName), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // A null typeName falls back to the current one, so Copy() duplicates the node and
            // Copy(u) swaps only the name while keeping the same Of keyword.
            var ret = PgEmit.Instance.CreateAlterTableOfTypeName(this.Of, typeName ?? this.TypeName);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer context before a new node is emitted.
            return PgEmit.Instance.CreateAlterTableOfTypeName(ctx.Apply(this.Of), ctx.Apply(this.TypeName));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAlterTableOfTypeName>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgAlterTableOfTypeName node, SerializerContext ctx)
            {
                ctx.Write(node.Of);
                ctx.Write(node.TypeName);
            }

            protected override PgAlterTableOfTypeName CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first Read is cast to the keyword
                // and the second to the name, in the same order WriteChildren used.
                return new PgAlterTableOfTypeName((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAlterTableOfTypeName>
        {
            public Builder(PgAlterTableOfTypeName origin = default(PgAlterTableOfTypeName)) : base(origin)
            {
                // Seeds the member from the origin so that reading TypeName on a builder made from
                // an existing node returns that node's name until it is replaced.
                if (origin != null)
                {
                    this.typeName.Value = origin.TypeName;
                }
            }

            public override int TypeId => PgConstants.AlterTableOfTypeName;

            public SqlName TypeName
            {
                get
                {
                    return this.typeName.Value;
                }
                set
                {
                    // Null is rejected here; the member is cleared only by going through a child
                    // builder.
                    this .typeName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TypeName value can't be null."), this);
                }
            }

            public TBuilder GetTypeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Fetches the child builder kept in the typeName member, using the given factory,
                // so the name can be edited in place instead of set whole.
                return this.GetBuilder(factory, ref this.typeName);
            }

            public void SetTypeNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.typeName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetTypeNameSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's own member rather than a copy.
                return CreateMemberProxy(this , static builder => ref builder.typeName);
            }

            private Member<SqlName> typeName ;

            protected override PgAlterTableOfTypeName BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the current name (for example one set through TypeName) is
                    // passed to Copy; the keyword is always taken from the origin.
                    return this.Origin.Copy(this.typeName.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin only the name and the comments are supplied, and PgEmit
                    // provides the rest; an ArgumentNullException, for example from an unset name,
                    // becomes the builder's missing-member exception.
                    return PgEmit.Instance.AlterTableOfTypeName(this.typeName.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
