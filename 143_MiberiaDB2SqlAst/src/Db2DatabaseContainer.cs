/*
 * Defines the DB2 database container node: a USING keyword, a container clause and an optional ON
 * DBPARTITIONS clause. The Using and Container members are null-checked when the node is built,
 * while the optional clause is held in an Option and may be empty. GetSlot, Replace and the
 * serializer all walk the three children in the same fixed order. The Builder holds each
 * replaceable child in a Member slot that stores either a finished node or a nested builder. When
 * the Builder runs, any nested builders are built first, then the node is made through Copy if an
 * origin exists or through Db2Emit if it does not.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2DatabaseContainer : Db2Compound
    {
        public readonly SqlKeyword Using;
        public readonly Db2ContainerClause Container;
        public readonly Option<Db2OnDBPartitionsClause> OnDBPartitions;
        
        public const string NodeName = "DatabaseContainer";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723740769234L;
        
        [ExcludeFromCodeCoverage]
        internal Db2DatabaseContainer(SqlKeyword @using, Db2ContainerClause container, Option<Db2OnDBPartitionsClause> onDBPartitions)
            : this(MemberValidation(@using, container) ?  @using : null, container, onDBPartitions, 0)
        {
        }

        /// <summary>
        /// Returns true or throws, so the constructor initializer can run it before chaining.
        /// OnDBPartitions is optional and not checked. If both members are null, the exception
        /// names "Using", because that check runs first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @using, Db2ContainerClause container)
        {
            var isError = 
                @using == null? "Using" :
                container == null? "Container" :
                null;
            if(isError != null)
                throw new ArgumentNullException(isError, "Db2DatabaseContainer must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing int only separates this signature from the validating constructor; the
        /// serializer uses it to skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DatabaseContainer(SqlKeyword @using, Db2ContainerClause container, Option<Db2OnDBPartitionsClause> onDBPartitions, int __filler)
            : base(0)
        {
            Using = @using;
            Container = container;
            OnDBPartitions = onDBPartitions;
        }

        [ExcludeFromCodeCoverage]
        internal Db2DatabaseContainer(SqlKeyword @using, Db2ContainerClause container, Option<Db2OnDBPartitionsClause> onDBPartitions, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@using, container) ?  @using : null, container, onDBPartitions)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2DatabaseContainer(ref LocationInfo locationInfo, SqlKeyword @using, Db2ContainerClause container, Option<Db2OnDBPartitionsClause> onDBPartitions)
            : base(ref locationInfo, /*Not error*/ false)
        {
            Using = @using;
            Container = container;
            OnDBPartitions = onDBPartitions;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DatabaseContainer(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2DatabaseContainer(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2DatabaseContainer(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2DatabaseContainer(PlainAtom node)
            : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.DatabaseContainer; }
        }

        /// <summary>
        /// Slot 2 is filled through the Option, which handles the case where no ON DBPARTITIONS
        /// clause is present. Indices outside 0 to 2 throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Using);
                case 1:
                    return slot.Fill(Container);
                case 2:
                    return OnDBPartitions.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// The node factory is created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2DatabaseContainer, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DatabaseContainer, Builder>
        {
            protected override Db2DatabaseContainer CreateErrorNode(ref LocationInfo location)
            {
                return new Db2DatabaseContainer(ref location);
            }

            protected override Db2DatabaseContainer CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2DatabaseContainer(text);
            }

            public override Builder CreateBuilder(Db2DatabaseContainer node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Using is always kept. A null container keeps the current one. For onDBPartitions, the
        /// nullable wrapper separates "not given", which keeps the current Option, from an Option
        /// passed on purpose, which replaces it even if it is empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2DatabaseContainer Copy(
            Db2ContainerClause container = null,
            Option<Db2OnDBPartitionsClause>? onDBPartitions = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateDatabaseContainer(
                Using,
                container ?? this.Container,
                onDBPartitions.HasValue? onDBPartitions.Value : this.OnDBPartitions);
            TrackCopy(result, trackerTokenSource);
			return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child goes through the replacer context; the optional clause is applied as an
            // Option, so an absent clause stays absent unless the context supplies one.
            return Db2Emit.Instance.CreateDatabaseContainer(
                ctx.Apply<SqlKeyword>(Using),
                ctx.Apply<Db2ContainerClause>(Container),
                ctx.Apply<Db2OnDBPartitionsClause>(OnDBPartitions));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2DatabaseContainer>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Must write in the same order CreateObject reads: Using, Container, then the Option.
            /// </summary>
            protected override void WriteChildren(Db2DatabaseContainer node, SerializerContext ctx)
            {
                ctx.Write(node.Using);
                ctx.Write(node.Container);
                node.OnDBPartitions.Serialize(ctx);
            }

            protected override Db2DatabaseContainer CreateObject(SerializerContext ctx)
            {
                return new Db2DatabaseContainer(
                    (SqlKeyword)ctx.Read(),
                    (Db2ContainerClause)ctx.Read(),
                    Option<Db2OnDBPartitionsClause>.Read(ctx),
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2DatabaseContainer>
        {
            /// <summary>
            /// Each Member holds either a value or a nested builder for that child; BuildImpl
            /// prefers the builder when one is set.
            /// </summary>
            private Member<Db2ContainerClause> container;
            private Member<Db2OnDBPartitionsClause> onDBPartitions;

            public Builder(Db2DatabaseContainer origin = null)
                : base(origin)
            {
                if(origin != null)
                {
				    this.container.Value = origin.Container;
					// The optional slot is filled only when the origin has the clause, so it stays
					// empty otherwise.
					if(origin.OnDBPartitions.HasValue)
                        this.onDBPartitions.Value = origin.OnDBPartitions.Value;
                }
            }

            public override int TypeId
            {
                get { return Db2Constants.DatabaseContainer; }
            }
            
            public Db2ContainerClause Container
            {
                get { return this.container.Value; }
                set
                {
                    // Unlike the optional clause, the container may never be set to null, even
                    // when editing an existing node.
                    if(ReferenceEquals(null, value))
                        throw new ArgumentNullException("value", "Container value can't be null.");
                    this.container.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the container slot, made by the given factory; the slot
            /// then holds that builder in place of a plain value.
            /// </summary>
            public TBuilder GetContainerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2ContainerClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.container);
            }

            public Db2ContainerClause.Builder GetContainerBuilder() 
            {
                // Uses the container clause's own factory as the default.
                return this.GetContainerBuilder(Db2ContainerClause.Factory);
            }

            public void SetContainerBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Db2ContainerClause
            {
                this.container.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a reference to the builder's field, so the proxy reads and
            /// writes the slot directly without capturing state.
            /// </summary>
            public MemberProxy<Db2ContainerClause> GetContainerSlot() 
            {
                return BaseBuilder.CreateMemberProxy(this, static (Builder builder) => ref builder.container);
            }
            
            public Db2OnDBPartitionsClause OnDBPartitions
            {
                get { return this.onDBPartitions.Value; }
                // There is no null check here, because the clause is optional.
                set { this.onDBPartitions.SetValue(value, this); }
            }

            public TBuilder GetOnDBPartitionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2OnDBPartitionsClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.onDBPartitions);
            }

            public Db2OnDBPartitionsClause.Builder GetOnDBPartitionsBuilder() 
            {
                return this.GetOnDBPartitionsBuilder(Db2OnDBPartitionsClause.Factory);
            }

            public void SetOnDBPartitionsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Db2OnDBPartitionsClause
            {
                this.onDBPartitions.SetBuilder(builder, this);
            }

            public MemberProxy<Db2OnDBPartitionsClause> GetOnDBPartitionsSlot() 
            {
                return BaseBuilder.CreateMemberProxy(this, static (Builder builder) => ref builder.onDBPartitions);
            }
        
            protected override Db2DatabaseContainer BuildImpl()
            {
                if(this.Origin != null)
                    return this.Origin.Copy(
                        container: (this.container.Builder is null ? this.container.Value : this.container.Builder.Build()),
                        onDBPartitions: Zenletia.Common.AST.Option.New((this.onDBPartitions.Builder is null ? this.onDBPartitions.Value : this.onDBPartitions.Builder.Build())),
                        trackerTokenSource: this.CopyTrackerToken);

                try
                {
                    // Using is not passed here; only the container, the optional clause and the
                    // comments reach the emitter.
                    return Db2Emit.Instance.DatabaseContainer(
                        container: (this.container.Builder is null ? this.container.Value : this.container.Builder.Build()),
                        onDBPartitions: (this.onDBPartitions.Builder is null ? this.onDBPartitions.Value : this.onDBPartitions.Builder.Build()),
                        comments: this.Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    // A null required member, such as an unset Container, surfaces as the
                    // builder's missing-member exception instead of a bare ArgumentNullException.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
