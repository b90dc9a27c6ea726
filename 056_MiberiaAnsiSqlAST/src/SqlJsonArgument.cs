using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    // AUTO-GENERATED.
    // DO NOT EDIT THIS CODE DIRECTLY.
    // Use the T4 compiler to regenerate this file.

    [SuppressMessage("SonarLint", "S1144:Unused private types or members should be removed", Justification = "Warning is not justified on auto-generated code.")]
    [SuppressMessage("SonarLint", "S2223:Non-constant static fields should not be visible", Justification = "Warning is not justified on auto-generated code.")]
    [ExcludeFromCodeCoverage]
    public class SqlJsonArgument : SqlCompound
    {
        #region Node members

        public readonly SqlJsonValueExpression ValueExpression;

        public readonly SqlKeyword Aas;

        public readonly SqlName Identifier;

        public const string NodeName = "JsonArgument";

        #endregion

        #region mirror constructor

        internal SqlJsonArgument(SqlJsonValueExpression valueExpression, SqlKeyword aas, SqlName identifier) : this(MemberValidation(valueExpression, aas, identifier) ? valueExpression : null, aas, identifier, 0) { }

        private static bool MemberValidation(SqlJsonValueExpression valueExpression, SqlKeyword aas, SqlName identifier)
        {
            var arg = valueExpression == null ? "ValueExpression" : aas == null ? "Aas" : identifier == null ? "Identifier" : null;
            if (arg != null) throw new ArgumentNullException(arg, "SqlJsonArgument must not contain null members.");
            return true;
        }

        protected SqlJsonArgument(SqlJsonValueExpression valueExpression, SqlKeyword aas, SqlName identifier, int __filler) : base(0)
        {
            ValueExpression = valueExpression;

            Aas = aas;

            Identifier = identifier;
        }

        internal SqlJsonArgument(SqlJsonValueExpression valueExpression, SqlKeyword aas, SqlName identifier, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(valueExpression, aas, identifier) ? valueExpression : null, aas, identifier) { }

        protected SqlJsonArgument(ref LocationInfo locationInfo, SqlJsonValueExpression valueExpression, SqlKeyword aas, SqlName identifier) : base(ref locationInfo, false)
        {
            ValueExpression = valueExpression;

            Aas = aas;

            Identifier = identifier;
        }

        #endregion

        #region error constructors

        protected SqlJsonArgument(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        protected internal SqlJsonArgument(Sequence<PlainAtom> text) : base(text)
        { }

        #endregion

        #region PlainNode constructors

        protected internal SqlJsonArgument(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        protected SqlJsonArgument(PlainAtom node) : base(node) { }

        #endregion

        protected override int AstType => SqlConstants.JsonArgument;

        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ValueExpression);

                case 1: return slot.Fill(Aas);

                case 2: return slot.Fill(Identifier);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 3;

        #region Properties

        private static Factory<SqlJsonArgument, Builder> factory;
        public static new Factory<SqlJsonArgument, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copying

        public SqlJsonArgument Copy(SqlJsonValueExpression valueExpression = null, SqlName identifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateJsonArgument(valueExpression ?? ValueExpression, Aas, identifier ?? Identifier);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        protected override Compound Replace(ReplacerContext ctx)
            => SqlEmit.Instance.CreateJsonArgument(ctx.Apply(ValueExpression), ctx.Apply(Aas), ctx.Apply(Identifier));

        #endregion

        #region node NodeFactory class

        private class NodeFactory : Factory<SqlJsonArgument, Builder>
        {
            protected override SqlJsonArgument CreateErrorNode(ref LocationInfo location) => new SqlJsonArgument(ref location);
            protected override SqlJsonArgument CreateErrorNode(Sequence<PlainAtom> text) => new SqlJsonArgument(text);
            public override Builder CreateBuilder(SqlJsonArgument node) => new Builder(node);
        }

        #endregion

        #region Serialization

        private const long uniqueKey = 639276723485975625L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlJsonArgument>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlJsonArgument node, SerializerContext ctx)
            {
                ctx.Write(node.ValueExpression);

                ctx.Write(node.Aas);

                ctx.Write(node.Identifier);
            }

            protected override SqlJsonArgument CreateObject(SerializerContext ctx)
            {
                return new SqlJsonArgument((SqlJsonValueExpression)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlJsonArgument>
        {
            private Member<SqlJsonValueExpression> valueExpression;

            private Member<SqlName> identifier;

            public Builder(SqlJsonArgument origin = null) : base(origin)
            {
                if (origin != null)
                {
                    valueExpression.Value = origin.ValueExpression;

                    identifier.Value = origin.Identifier;
                }
            }

            public override int TypeId => SqlConstants.JsonArgument;

            #region Properties

            public SqlJsonValueExpression ValueExpression
            {
                get => valueExpression.Value;
                set => valueExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ValueExpression value can't be null."), this);
            }

            public TBuilder GetValueExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlJsonValueExpression
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref valueExpression);

            public void SetValueExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlJsonValueExpression
                => valueExpression.SetBuilder(builder, this);

            [SuppressMessage("SonarLint", "S3243:The constructors of Builder subclasses should only take exactly the same parameters", Justification = "Warning is not justified on auto-generated constructor.")]
            public MemberProxy<SqlJsonValueExpression> GetValueExpressionSlot() => CreateMemberProxy(this, v => ref v.valueExpression);

            public SqlName Identifier
            {
                get => identifier.Value;
                set => identifier.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Identifier value can't be null."), this);
            }

            public TBuilder GetIdentifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref identifier);

            public void SetIdentifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
                => identifier.SetBuilder(builder, this);

            [SuppressMessage("SonarLint", "S3243:The constructors of Builder subclasses should only take exactly the same parameters", Justification = "Warning is not justified on auto-generated constructor.")]
            public MemberProxy<SqlName> GetIdentifierSlot() => CreateMemberProxy(this, v => ref v.identifier);

            #endregion

            #region Build method
            protected override SqlJsonArgument BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(valueExpression.GetValue(), identifier.GetValue(), CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.JsonArgument(valueExpression.GetValue(), identifier.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }

        #endregion
    }
}
