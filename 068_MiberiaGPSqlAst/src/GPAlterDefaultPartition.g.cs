namespace Miberia.GP.Sql.Ast {
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;

    public class GPAlterDefaultPartition : GPPartitionAction {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Alter;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Default;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Partition;

        /// <summary>The name of this <see cref="T:Zenletia.Common.AST.Node" />.</summary>
        public const string NodeName = "AlterDefaultPartition";

        #region Node Factory
        private static NodeFactory factory;
        /// <summary>The factory for the AST node.</summary>
        public static Factory<GPAlterDefaultPartition, GPAlterDefaultPartition.Builder> Factory {
            [ExcludeFromCodeCoverage]
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        private class NodeFactory : Factory<GPAlterDefaultPartition, GPAlterDefaultPartition.Builder> {
            [ExcludeFromCodeCoverage]
            protected override GPAlterDefaultPartition CreateErrorNode(ref LocationInfo location) {
                return new GPAlterDefaultPartition(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override GPAlterDefaultPartition CreateErrorNode(Sequence<PlainAtom> text) {
                return new GPAlterDefaultPartition(text);
            }

            /// <summary>Returns a builder for the given node.</summary>
            public override GPAlterDefaultPartition.Builder CreateBuilder(GPAlterDefaultPartition node) {
                return new Builder(node);
            }
        }
        #endregion

        private const long uniqueKey = 639276723827845518L;
        #region TypeId

        /// <summary>Unique identifier for this <see cref="T:Zenletia.Common.AST.Node" /> type.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return GPConstants.AlterDefaultPartition;
            }
        }
        #endregion

        #region Slots
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(Alter);
                case 1:
                    return slot.Fill(Default);
                case 2:
                    return slot.Fill(Partition);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 3;
            }
        }

        #endregion

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal GPAlterDefaultPartition(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword @default, Miberia.AnsiSql.AST.SqlKeyword partition): this(MemberValidation(alter, @default, partition) ? alter : default, @default, partition, 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword @default, Miberia.AnsiSql.AST.SqlKeyword partition) {
            var nullMember = (object)alter == null? "Alter" : (object)@default == null? "Default" : (object)partition == null? "Partition" : default;
            if(nullMember != default) throw new System.ArgumentNullException(nullMember, "GPAlterDefaultPartition must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected GPAlterDefaultPartition(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword @default, Miberia.AnsiSql.AST.SqlKeyword partition, int __filler): base(0) {
            this.Alter = alter;
            this.Default = @default;
            this.Partition = partition;
        }

        [ExcludeFromCodeCoverage]
        internal GPAlterDefaultPartition(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword @default, Miberia.AnsiSql.AST.SqlKeyword partition, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(alter, @default, partition) ? alter : default, @default, partition) {}

        [ExcludeFromCodeCoverage]
        protected GPAlterDefaultPartition(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword @default, Miberia.AnsiSql.AST.SqlKeyword partition): base(ref locationInfo, false) {
            this.Alter = alter;
            this.Default = @default;
            this.Partition = partition;
        }

        [ExcludeFromCodeCoverage]
        protected GPAlterDefaultPartition(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {}

        // Constructors for named error nodes.
        [ExcludeFromCodeCoverage]
        protected internal GPAlterDefaultPartition(Zenletia.Common.AST.Sequence<PlainAtom> text): base(text) {}
        [ExcludeFromCodeCoverage]
        protected internal GPAlterDefaultPartition(ref LocationInfo locationInfo): base(ref locationInfo, true) {}

        // Constructors for node types which derive from this one.
        [ExcludeFromCodeCoverage]
        protected GPAlterDefaultPartition(PlainAtom node) : base(node) {}

        #endregion

        #region Factory methods

        /// <summary>Copy constructor.</summary>
        [ExcludeFromCodeCoverage]
        public GPAlterDefaultPartition Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource=null) {
            var copy = GPEmit.Instance.CreateAlterDefaultPartition(this.Alter, this.Default, this.Partition);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
            return GPEmit.Instance.CreateAlterDefaultPartition(ctx.Apply(this.Alter), ctx.Apply(this.Default), ctx.Apply(this.Partition));
        }
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<GPAlterDefaultPartition> {
            public override long Key { 
                get {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(GPAlterDefaultPartition node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.Alter);
                ctx.Write(node.Default);
                ctx.Write(node.Partition);
            }

            protected override GPAlterDefaultPartition CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new GPAlterDefaultPartition((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0
                );
            }
        }
        #endregion

        #region Builder
        /// <summary>Builder for <see cref="GPAlterDefaultPartition" /> nodes.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPAlterDefaultPartition> {
            public Builder(GPAlterDefaultPartition origin = null) : base(origin) {
            }

            #region TypeId
            /// <summary>Builder node type identifier.</summary>
            public override int TypeId {
                get {
                    return GPConstants.AlterDefaultPartition;
                }
            }
            #endregion

            /// <summary>Builds a <see cref="GPAlterDefaultPartition" /> node.</summary>
            protected override GPAlterDefaultPartition BuildImpl() {
                if(this.Origin != null) {
                    return this.Origin.Copy(this.CopyTrackerToken);
                } else {
                    try {
                        return GPEmit.Instance.AlterDefaultPartition(this.Comments);
                    } catch(ArgumentNullException nullException) {
                        throw this.GetMissingMemberException(nullException);
                    }
                }
            }
        }
        #endregion
    }
}
