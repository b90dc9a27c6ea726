namespace Miberia.GP.Sql.Ast {
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;

    public class GPAddPartition : GPPartitionAction {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Add;
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Default;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Partition;
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> Name;
        public readonly Zenletia.Common.AST.Option<GPPartitionElement> PartitionElement;
        public readonly Zenletia.Common.AST.Option<GPSubpartitionElements> SubpartitionSpec;

        /// <summary>The name of this <see cref="T:Zenletia.Common.AST.Node" />.</summary>
        public const string NodeName = "AddPartition";

        #region Node Factory
        private static NodeFactory factory;
        /// <summary>The factory for the AST node.</summary>
        public static Factory<GPAddPartition, GPAddPartition.Builder> Factory {
            [ExcludeFromCodeCoverage]
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        private class NodeFactory : Factory<GPAddPartition, GPAddPartition.Builder> {
            [ExcludeFromCodeCoverage]
            protected override GPAddPartition CreateErrorNode(ref LocationInfo location) {
                return new GPAddPartition(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override GPAddPartition CreateErrorNode(Sequence<PlainAtom> text) {
                return new GPAddPartition(text);
            }

            /// <summary>Returns a builder for the given node.</summary>
            public override GPAddPartition.Builder CreateBuilder(GPAddPartition node) {
                return new Builder(node);
            }
        }
        #endregion

        private const long uniqueKey = 639276723827843531L;
        #region TypeId

        /// <summary>Unique identifier for this <see cref="T:Zenletia.Common.AST.Node" /> type.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return GPConstants.AddPartition;
            }
        }
        #endregion

        #region Slots
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(Add);
                case 1:
                    return Default.Fill(ref slot);
                case 2:
                    return slot.Fill(Partition);
                case 3:
                    return Name.Fill(ref slot);
                case 4:
                    return PartitionElement.Fill(ref slot);
                case 5:
                    return SubpartitionSpec.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 6;
            }
        }

        #endregion

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal GPAddPartition(Miberia.AnsiSql.AST.SqlKeyword add, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @default, Miberia.AnsiSql.AST.SqlKeyword partition, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> name, Zenletia.Common.AST.Option<GPPartitionElement> partitionElement, Zenletia.Common.AST.Option<GPSubpartitionElements> subpartitionSpec): this(MemberValidation(add, partition) ? add : default, @default, partition, name, partitionElement, subpartitionSpec, 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlKeyword partition) {
            var nullMember = (object)add == null? "Add" : (object)partition == null? "Partition" : default;
            if(nullMember != default) throw new System.ArgumentNullException(nullMember, "GPAddPartition must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected GPAddPartition(Miberia.AnsiSql.AST.SqlKeyword add, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @default, Miberia.AnsiSql.AST.SqlKeyword partition, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> name, Zenletia.Common.AST.Option<GPPartitionElement> partitionElement, Zenletia.Common.AST.Option<GPSubpartitionElements> subpartitionSpec, int __filler): base(0) {
            this.Add = add;
            this.Default = @default;
            this.Partition = partition;
            this.Name = name;
            this.PartitionElement = partitionElement;
            this.SubpartitionSpec = subpartitionSpec;
        }

        [ExcludeFromCodeCoverage]
        internal GPAddPartition(Miberia.AnsiSql.AST.SqlKeyword add, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @default, Miberia.AnsiSql.AST.SqlKeyword partition, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> name, Zenletia.Common.AST.Option<GPPartitionElement> partitionElement, Zenletia.Common.AST.Option<GPSubpartitionElements> subpartitionSpec, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(add, partition) ? add : default, @default, partition, name, partitionElement, subpartitionSpec) {}

        [ExcludeFromCodeCoverage]
        protected GPAddPartition(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword add, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @default, Miberia.AnsiSql.AST.SqlKeyword partition, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> name, Zenletia.Common.AST.Option<GPPartitionElement> partitionElement, Zenletia.Common.AST.Option<GPSubpartitionElements> subpartitionSpec): base(ref locationInfo, false) {
            this.Add = add;
            this.Default = @default;
            this.Partition = partition;
            this.Name = name;
            this.PartitionElement = partitionElement;
            this.SubpartitionSpec = subpartitionSpec;
        }

        [ExcludeFromCodeCoverage]
        protected GPAddPartition(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {}

        // Constructors for named error nodes.
        [ExcludeFromCodeCoverage]
        protected internal GPAddPartition(Zenletia.Common.AST.Sequence<PlainAtom> text): base(text) {}
        [ExcludeFromCodeCoverage]
        protected internal GPAddPartition(ref LocationInfo locationInfo): base(ref locationInfo, true) {}

        // Constructors for node types which derive from this one.
        [ExcludeFromCodeCoverage]
        protected GPAddPartition(PlainAtom node) : base(node) {}

        #endregion

        #region Factory methods

        /// <summary>Copy constructor.</summary>
        [ExcludeFromCodeCoverage]
        public GPAddPartition Copy(bool? @default=default, Option<Miberia.AnsiSql.AST.SqlName>? name=default, Option<GPPartitionElement>? partitionElement=default, Option<GPSubpartitionElements>? subpartitionSpec=default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource=null) {
            var copy = GPEmit.Instance.CreateAddPartition(this.Add, @default != null ? @default.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Default : Zenletia.Common.AST.Option.Empty : this.Default, this.Partition, name != null ? name.Value : this.Name, partitionElement != null ? partitionElement.Value : this.PartitionElement, subpartitionSpec != null ? subpartitionSpec.Value : this.SubpartitionSpec);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
            return GPEmit.Instance.CreateAddPartition(ctx.Apply(this.Add), ctx.Apply(this.Default), ctx.Apply(this.Partition), ctx.Apply(this.Name), ctx.Apply(this.PartitionElement), ctx.Apply(this.SubpartitionSpec));
        }
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<GPAddPartition> {
            public override long Key { 
                get {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(GPAddPartition node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.Add);
                node.Default.Serialize(ctx);
                ctx.Write(node.Partition);
                node.Name.Serialize(ctx);
                node.PartitionElement.Serialize(ctx);
                node.SubpartitionSpec.Serialize(ctx);
            }

            protected override GPAddPartition CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new GPAddPartition((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlName>.Read(ctx), Option<GPPartitionElement>.Read(ctx), Option<GPSubpartitionElements>.Read(ctx), 0
                );
            }
        }
        #endregion

        #region Builder
        /// <summary>Builder for <see cref="GPAddPartition" /> nodes.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPAddPartition> {
            public Builder(GPAddPartition origin = null) : base(origin) {
                if(origin != null) {
                        if(origin.Default.HasValue) {
                            this.@default = new bool?(origin.Default.HasValue);
                        }
                        if(origin.Name.HasValue) {
                            this.name.Value = origin.Name.Value;
                        }
                        if(origin.PartitionElement.HasValue) {
                            this.partitionElement.Value = origin.PartitionElement.Value;
                        }
                        if(origin.SubpartitionSpec.HasValue) {
                            this.subpartitionSpec.Value = origin.SubpartitionSpec.Value;
                        }
                }
            }

            private bool? @default;
            private Member<Miberia.AnsiSql.AST.SqlName> name;
            private Member<GPPartitionElement> partitionElement;
            private Member<GPSubpartitionElements> subpartitionSpec;

            #region TypeId
            /// <summary>Builder node type identifier.</summary>
            public override int TypeId {
                get {
                    return GPConstants.AddPartition;
                }
            }
            #endregion

            public bool? Default {
                get {
                    return this.@default;
                } set {
                    this.@default = value;
                    this.SetModified();
                }
            }

            public Miberia.AnsiSql.AST.SqlName Name {
                get {
                    return this.name.Value;
                } set {
                    this.name.SetValue(value, this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((IBaseBuilder)this).GetBuilder(factory, ref this.name);
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName =>
                this.name.SetBuilder(builder, this);
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot() =>
                (MemberProxy<Miberia.AnsiSql.AST.SqlName>)CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, (builder) => ref builder.name);

            public GPPartitionElement PartitionElement {
                get {
                    return this.partitionElement.Value;
                } set {
                    this.partitionElement.SetValue(value, this);
                }
            }

            public TBuilder GetPartitionElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPPartitionElement where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((IBaseBuilder)this).GetBuilder(factory, ref this.partitionElement);
            public GPPartitionElement.Builder GetPartitionElementBuilder() =>
                this.GetPartitionElementBuilder<GPPartitionElement, GPPartitionElement.Builder>(GPPartitionElement.Factory);
            public void SetPartitionElementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPPartitionElement =>
                this.partitionElement.SetBuilder(builder, this);
            public MemberProxy<GPPartitionElement> GetPartitionElementSlot() =>
                (MemberProxy<GPPartitionElement>)CreateMemberProxy<Builder, GPPartitionElement>(this, (builder) => ref builder.partitionElement);

            public GPSubpartitionElements SubpartitionSpec {
                get {
                    return this.subpartitionSpec.Value;
                } set {
                    this.subpartitionSpec.SetValue(value, this);
                }
            }

            public TBuilder GetSubpartitionSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPSubpartitionElements where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((IBaseBuilder)this).GetBuilder(factory, ref this.subpartitionSpec);
            public GPSubpartitionElements.Builder GetSubpartitionSpecBuilder() =>
                this.GetSubpartitionSpecBuilder<GPSubpartitionElements, GPSubpartitionElements.Builder>(GPSubpartitionElements.Factory);
            public void SetSubpartitionSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPSubpartitionElements =>
                this.subpartitionSpec.SetBuilder(builder, this);
            public MemberProxy<GPSubpartitionElements> GetSubpartitionSpecSlot() =>
                (MemberProxy<GPSubpartitionElements>)CreateMemberProxy<Builder, GPSubpartitionElements>(this, (builder) => ref builder.subpartitionSpec);

            /// <summary>Builds a <see cref="GPAddPartition" /> node.</summary>
            protected override GPAddPartition BuildImpl() {
                if(this.Origin != null) {
                    return this.Origin.Copy(this.@default, Option.New(this.name.Builder?.Build() ?? this.name.Value), Option.New(this.partitionElement.Builder?.Build() ?? this.partitionElement.Value), Option.New(this.subpartitionSpec.Builder?.Build() ?? this.subpartitionSpec.Value), this.CopyTrackerToken);
                } else {
                    try {
                        return GPEmit.Instance.AddPartition(this.@default, this.name.Builder?.Build() ?? this.name.Value, this.partitionElement.Builder?.Build() ?? this.partitionElement.Value, this.subpartitionSpec.Builder?.Build() ?? this.subpartitionSpec.Value, this.Comments);
                    } catch(ArgumentNullException nullException) {
                        throw this.GetMissingMemberException(nullException);
                    }
                }
            }
        }
        #endregion
    }
}
