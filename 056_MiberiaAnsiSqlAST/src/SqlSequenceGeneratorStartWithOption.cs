/*
 * Models a sequence generator START option as an immutable syntax-tree node: the START keyword, an
 * optional WITH keyword and a required start value. Nodes are made by the validating internal
 * constructors, by the nested Serializer, or by the Builder, which copies an existing node or asks
 * SqlEmit for a new one. Slots and serialization both use the order start keyword, WITH, value.
 * The Builder tracks WITH as a nullable flag rather than as a keyword, and Copy turns that flag
 * back into a keyword or an empty option.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
namespace Miberia.AnsiSql.AST
{
    public class SqlSequenceGeneratorStartWithOption : SqlCompound, ISqlCommonSequenceGeneratorOption
    {
        /// <summary>
        /// Required, like GeneratorValue; only With may be empty.
        /// </summary>
        public readonly SqlKeyword Startt;
        public readonly Option<SqlKeyword> With;
        public readonly SqlSequenceGeneratorStartValue GeneratorValue;

        public const string NodeName = "SequenceGeneratorStartWithOption";

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the nested Serializer's Key, which pairs stored data with this serializer.
        /// </summary>
        private const long uniqueKey = 639276723485263324l;

        // Constructor For Node With All Children
        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorStartWithOption(SqlKeyword startt, Option<SqlKeyword> with, SqlSequenceGeneratorStartValue generatorValue) : this((MemberValidation(startt, generatorValue) ? startt : null), with, generatorValue, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword startt, SqlSequenceGeneratorStartValue generatorValue)
        {
            var name = startt == null ?"Startt" :  generatorValue == null ?"GeneratorValue" : null;
            if (name != null)
            {
                throw new ArgumentNullException(name, "SqlSequenceGeneratorStartWithOption must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorStartWithOption(SqlKeyword startt, Option<SqlKeyword> with, SqlSequenceGeneratorStartValue generatorValue, int __filler) : base(0)
        {
            this.Startt = startt;
            this.With = with;
            this.GeneratorValue = generatorValue;
        }

        // Constructor For Error Nodes
        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorStartWithOption(SqlKeyword startt, Option<SqlKeyword> with, SqlSequenceGeneratorStartValue generatorValue, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(startt, generatorValue) ? startt : null), with, generatorValue)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorStartWithOption(ref LocationInfo locationInfo, SqlKeyword startt, Option<SqlKeyword> with, SqlSequenceGeneratorStartValue generatorValue) : base(ref locationInfo, false)
        {
            this.Startt = startt;
            this.With = with;
            this.GeneratorValue = generatorValue;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorStartWithOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorStartWithOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorStartWithOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorStartWithOption(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.SequenceGeneratorStartWithOption;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(this.Startt);
            case 1:
                return this.With.Fill(ref slot);
            case 2:
                return slot.Fill(this.GeneratorValue);
            default:
                throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlSequenceGeneratorStartWithOption, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorStartWithOption Copy(bool? with = default, SqlSequenceGeneratorStartValue generatorValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateSequenceGeneratorStartWithOption(
                this.Startt,
                with == null ? this.With : (with.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.With : Zenletia.Common.AST.Option.Empty),
                generatorValue==null?this.GeneratorValue:generatorValue);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateSequenceGeneratorStartWithOption(
                ctx.Apply(this.Startt),
                ctx.Apply(this.With),
                ctx.Apply(this.GeneratorValue));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlSequenceGeneratorStartWithOption, Builder>
        {
            protected override SqlSequenceGeneratorStartWithOption CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSequenceGeneratorStartWithOption(ref location);
            }

            protected override SqlSequenceGeneratorStartWithOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSequenceGeneratorStartWithOption(text);
            }

            public override Builder CreateBuilder(SqlSequenceGeneratorStartWithOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlSequenceGeneratorStartWithOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SqlSequenceGeneratorStartWithOption node, SerializerContext ctx)
            {
                ctx.Write(node.Startt);
                node.With.Serialize(ctx);
                ctx.Write(node.GeneratorValue);
            }

            protected override SqlSequenceGeneratorStartWithOption CreateObject(SerializerContext ctx)
            {
                return new SqlSequenceGeneratorStartWithOption((SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), (SqlSequenceGeneratorStartValue)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlSequenceGeneratorStartWithOption>
        {
            /// <summary>
            /// Null means unspecified. The constructor sets it to true only when the origin has
            /// WITH and never sets it to false.
            /// </summary>
            private bool? with;

            private Member<SqlSequenceGeneratorStartValue> generatorValue;

            public Builder(SqlSequenceGeneratorStartWithOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.With.HasValue)
                    {
                        this.with = true;
                    }
                    // Copied unconditionally, unlike with, because it is a plain reference rather
                    // than an Option.
                    this.generatorValue.Value = origin.GeneratorValue;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.SequenceGeneratorStartWithOption;
                }
            }

            public bool? With
            {
                get
                {
                    return with;
                }
                set
                {
                    // Unlike the GeneratorValue setter, this assignment does not go through a
                    // Member, so SetModified is called explicitly.
                    with = value;
                    this.SetModified();
                }
            }

            public SqlSequenceGeneratorStartValue GeneratorValue
            {
                get
                {
                    return generatorValue.Value;
                }
                set
                {
                    // Null is rejected here, so the value cannot be cleared through this property.
                    generatorValue.SetValue(value ?? throw new System.ArgumentNullException("value", "GeneratorValue value can't be null."), this);
                }
            }

            public TBuilder GetGeneratorValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSequenceGeneratorStartValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.generatorValue);
            }

            public void SetGeneratorValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSequenceGeneratorStartValue
            {
                this.generatorValue.SetBuilder(builder, this);
            }

            public MemberProxy<SqlSequenceGeneratorStartValue> GetGeneratorValueSlot()
            {
                return CreateMemberProxy(this, obj => ref obj.generatorValue);
            }

            protected override SqlSequenceGeneratorStartWithOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(with, generatorValue.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, an ArgumentNullException thrown while creating the node
                    // is rethrown as the builder's missing-member exception.
                    return SqlEmit.Instance.SequenceGeneratorStartWithOption(generatorValue.GetValue(), with, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
