/*
 * Models the definition part of a CREATE TYPE statement as a syntax node with two required
 * children: the Aas keyword and a SqlCreateTypeDefinitionBody. The validating constructors reject
 * null for either child. Tree walks read the children through GetSlot, and the Serializer writes
 * and reads them in the same order, keyword then body. Copy and the nested Builder can change only
 * the body. The keyword is kept from the existing node, or left to SqlEmit when the Builder has no
 * origin.
 */
using System;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition.Hosting;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public class SqlCreateTypeDefinition : SqlCompound
    {
        public readonly SqlKeyword Aas;
        public readonly SqlCreateTypeDefinitionBody DefinitionBody;

        public const string NodeName = "CreateTypeDefinition";

        /// <summary>
        /// Validation runs inside the this(...) argument list because a constructor initializer
        /// cannot hold statements; once MemberValidation returns, the conditional always yields
        /// aas.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTypeDefinition(SqlKeyword aas, SqlCreateTypeDefinitionBody definitionBody)
            : this(MemberValidation(aas, definitionBody) ? aas : null, definitionBody, 0)
        {
        }

        /// <summary>
        /// Checks Aas before DefinitionBody and throws for the first null it meets, so a call with
        /// both null reports Aas; it returns true only so it can sit in a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword aas, SqlCreateTypeDefinitionBody definitionBody)
        {
            if (aas == null)
                throw new ArgumentNullException(nameof(Aas), "SqlCreateTypeDefinition must not contain null members.");
            if (definitionBody == null)
                throw new ArgumentNullException(nameof(DefinitionBody), "SqlCreateTypeDefinition must not contain null members.");

            return true;
        }

        /// <summary>
        /// Assigns both children with no null check; the Serializer builds nodes through this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeDefinition(SqlKeyword aas, SqlCreateTypeDefinitionBody definitionBody, int __filler)
            : base(0)
        {
            Aas = aas;
            DefinitionBody = definitionBody;
        }

        /// <summary>
        /// Validating overload that also records the source location, passing isError false to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTypeDefinition(SqlKeyword aas, SqlCreateTypeDefinitionBody definitionBody, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(aas, definitionBody) ? aas : null, definitionBody)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeDefinition(ref LocationInfo locationInfo, SqlKeyword aas, SqlCreateTypeDefinitionBody definitionBody)
            : base(ref locationInfo, false)
        {
            Aas = aas;
            DefinitionBody = definitionBody;
        }

        /// <summary>
        /// These error-node constructors leave Aas and DefinitionBody null; the overload taking
        /// only a location always sets isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTypeDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTypeDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeDefinition(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CreateTypeDefinition;


        /// <summary>
        /// Index 0 is the keyword and 1 is the body; any other index throws, and SlotCount must
        /// match the two handled here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Aas);
            if (index == 1) return slot.Fill(DefinitionBody);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;


        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlCreateTypeDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only the body can be replaced: a null argument keeps the current body, and Aas is always
        /// reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateTypeDefinition Copy(SqlCreateTypeDefinitionBody definitionBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateCreateTypeDefinition(Aas, definitionBody ?? DefinitionBody);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to both children, keyword first, and rebuilds through SqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => SqlEmit.Instance.CreateCreateTypeDefinition(ctx.Apply(Aas), ctx.Apply(DefinitionBody));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateTypeDefinition, Builder>
        {
            protected override SqlCreateTypeDefinition CreateErrorNode(ref LocationInfo location)
                => new SqlCreateTypeDefinition(ref location);

            protected override SqlCreateTypeDefinition CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlCreateTypeDefinition(text);

            public override Builder CreateBuilder(SqlCreateTypeDefinition node)
                => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCreateTypeDefinition>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Keyword first, then body. CreateObject reads them back in this order and casts each
            /// value, so a change to one side alone would hand the wrong object to a cast.
            /// </summary>
            protected override void WriteChildren(SqlCreateTypeDefinition node, SerializerContext ctx)
            {
                ctx.Write(node.Aas);
                ctx.Write(node.DefinitionBody);
            }

            protected override SqlCreateTypeDefinition CreateObject(SerializerContext ctx)
                => new SqlCreateTypeDefinition(
                    ((SqlKeyword)ctx.Read()),
                    ((SqlCreateTypeDefinitionBody)ctx.Read()),
                    0
                );
        }

        private const long uniqueKey = 639276723485430752;


        /// <summary>
        /// Holds only the body and has no member for the keyword, so Aas cannot be set through the
        /// builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlCreateTypeDefinition>
        {
            Member<SqlCreateTypeDefinitionBody> definitionBody;

            public Builder(SqlCreateTypeDefinition origin = null) : base(origin)
            {
                if (origin != null)
                {
                    definitionBody.Value = origin.DefinitionBody;
                }
            }

            public override int TypeId => SqlConstants.CreateTypeDefinition;

            /// <summary>
            /// Setting null throws at once instead of failing later in BuildImpl.
            /// </summary>
            public SqlCreateTypeDefinitionBody DefinitionBody { get => definitionBody.Value; set => definitionBody.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DefinitionBody value can't be null."), this); }
            public TBuilder GetDefinitionBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCreateTypeDefinitionBody where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<SqlCreateTypeDefinitionBody, TNode, TBuilder>(factory, ref definitionBody);
            public void SetDefinitionBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCreateTypeDefinitionBody => definitionBody.SetBuilder(builder, this);
            public MemberProxy<SqlCreateTypeDefinitionBody> GetDefinitionBodySlot() => CreateMemberProxy(this, static builder => ref builder.definitionBody);

            /// <summary>
            /// With an origin, the result is a Copy of it with the builder's body. Without one,
            /// SqlEmit creates the node from the body and the builder's Comments, and an
            /// ArgumentNullException from there is rethrown as GetMissingMemberException's result.
            /// </summary>
            protected override SqlCreateTypeDefinition BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        definitionBody.GetValue(),
                        CopyTrackerToken
                    );
                try
                {
                    return SqlEmit.Instance.CreateTypeDefinition((definitionBody.GetValue()), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
