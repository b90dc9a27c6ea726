/*
 * Models a DEFAULT COLLATE clause in the BQ SQL syntax tree: a DEFAULT keyword followed by a
 * collate node. The type is usable as a create-table option, create-table property, DDL option and
 * create-schema option. The validating constructors reject null children, while the filler and
 * error constructors skip the check for deserialization and error recovery. GetSlot exposes the
 * children in the order Default, Collate, which matches the serializer. Copy, Replace and the
 * Builder all go through BQEmit; the Builder holds only the collate child and keeps the keyword
 * from its origin node through Copy.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.BQ.Sql.Ast
{
    [Category("DDL Content", true, false)]
    [GrammarElement("DEFAULT COLLATE", true, false)]
    public class BQDefaultCollate : BQCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, ISqlCreateSchemaOption
    {
        /// <summary>
        /// Required keyword child; only the validating constructors reject null here.
        /// </summary>
        public readonly SqlKeyword Default;
        /// <summary>
        /// Required collate child; it can be replaced through Copy or the Builder, while the
        /// keyword cannot.
        /// </summary>
        public readonly BQCollate Collate;

        public new const string NodeName = "DefaultCollate";
        private static BQDefaultCollate.NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type to the serialization context.
        /// </summary>
        private const long uniqueKey = 639276723729978585L;
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQDefaultCollate(SqlKeyword @default, BQCollate collate)
          : this(MemberValidation(@default, collate) ? @default : null, collate, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @default, BQCollate collate)
        {
            // Default is checked before Collate, so with both null the exception names "Default".
            string paramName = @default == null ? "Default" : collate == null ? "Collate" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "BQDefaultCollate must not contain null members.");
            return true;
        }
        /// <summary>
        /// Unvalidated path, called by Serializer.CreateObject; the int parameter only sets this
        /// overload apart from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQDefaultCollate(SqlKeyword @default, BQCollate collate, int __filler)
          : base(0)
        {
            this.Default = @default;
            this.Collate = collate;
        }
        [ExcludeFromCodeCoverage]
        internal BQDefaultCollate(
          SqlKeyword @default,
          BQCollate collate,
          ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(@default, collate) ? @default : null, collate)
        {
        }
        /// <summary>
        /// Location-aware variant; the base is told the node is not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQDefaultCollate(
          ref LocationInfo locationInfo,
          SqlKeyword @default,
          BQCollate collate)
          : base(ref locationInfo, false)
        {
            this.Default = @default;
            this.Collate = collate;
        }
        /// <summary>
        /// Error node with an explicit flag; neither child is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQDefaultCollate(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal BQDefaultCollate(Sequence<PlainAtom> text)
          : base(text)
        {
        }
        /// <summary>
        /// Always an error node; NodeFactory.CreateErrorNode(ref LocationInfo) calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQDefaultCollate(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected BQDefaultCollate(PlainAtom node)
          : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return BQConstants.DefaultCollate;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the keyword and index 1 the collate node; any other index throws,
            // consistent with SlotCount of 2.
            if (index == 0)
                return slot.Fill((Atom)this.Default);
            if (index == 1)
                return slot.Fill((ICompound)this.Collate);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        [ExcludeFromCodeCoverage]
        public new static Factory<BQDefaultCollate, BQDefaultCollate.Builder> Factory
        {
            get
            {
                // Created on first access and cached for later calls.
                return BQDefaultCollate.factory ?? (BQDefaultCollate.factory = new BQDefaultCollate.NodeFactory());
            }
        }
        /// <summary>
        /// A null collate keeps the current one; the Default keyword always comes from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQDefaultCollate Copy(
          BQCollate collate = null,
          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            BQDefaultCollate bqDefaultCollate = BQEmit.Instance.CreateDefaultCollate(this.Default, collate ?? this.Collate);
            // Links the copy to this node through the optional tracker source.
            this.TrackCopy(bqDefaultCollate, trackerTokenSource);
            return bqDefaultCollate;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context before the node is rebuilt.
            return BQEmit.Instance.CreateDefaultCollate(ctx.Apply<SqlKeyword>(this.Default), ctx.Apply<BQCollate>(this.Collate));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQDefaultCollate, BQDefaultCollate.Builder>
        {
            protected override BQDefaultCollate CreateErrorNode(ref LocationInfo location)
            {
                return new BQDefaultCollate(ref location);
            }
            protected override BQDefaultCollate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQDefaultCollate(text);
            }
            public override BQDefaultCollate.Builder CreateBuilder(BQDefaultCollate node)
            {
                return new BQDefaultCollate.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQDefaultCollate>
        {
            public override long Key
            {
                get
                {
                    return BQDefaultCollate.uniqueKey;
                }
            }
            protected override void WriteChildren(BQDefaultCollate node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: keyword first, then
                // collate.
                ctx.Write<SqlKeyword>(node.Default);
                ctx.Write<BQCollate>(node.Collate);
            }
            protected override BQDefaultCollate CreateObject(SerializerContext ctx)
            {
                // Casts assume the stream holds the children in write order; the filler
                // constructor applies no null checks.
                return new BQDefaultCollate((SqlKeyword)ctx.Read(), (BQCollate)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<BQDefaultCollate>
        {
            /// <summary>
            /// No builder member exists for the Default keyword.
            /// </summary>
            private BaseBuilder.Member<BQCollate> collate;
            /// <summary>
            /// An origin seeds the collate value and makes BuildImpl return a copy of the origin.
            /// </summary>
            public Builder(BQDefaultCollate origin = null)
              : base(origin)
            {
                if (origin == null)
                    return;
                this.collate.Value = origin.Collate == null ? null : origin.Collate;
            }
            public override int TypeId
            {
                get
                {
                    return BQConstants.DefaultCollate;
                }
            }
            public BQCollate Collate
            {
                get
                {
                    return this.collate.Value;
                }
                set
                {
                    // Null is rejected at once, because Collate is required in the built node.
                    this.collate.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Collate value can't be null."), this);
                }
            }
            public TBuilder GetCollateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : BQCollate where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<BQCollate, TNode, TBuilder>(factory, ref this.collate);
            }
            /// <summary>
            /// Convenience overload that uses BQCollate.Factory to get or create a sub-builder for
            /// the collate child.
            /// </summary>
            public BQCollate.Builder GetCollateBuilder()
            {
                return this.GetCollateBuilder<BQCollate, BQCollate.Builder>(BQCollate.Factory);
            }
            public void SetCollateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : BQCollate
            {
                this.collate.SetBuilder((IAstBuilder<BQCollate>)builder, this);
            }
            public MemberProxy<BQCollate> GetCollateSlot()
            {
                // The accessor is created on first use and cached statically for all builders.
                return BaseBuilder.CreateMemberProxy<BQDefaultCollate.Builder, BQCollate>(this, BQDefaultCollate.Builder.Accessors.Collate ?? (BQDefaultCollate.Builder.Accessors.Collate = new BaseBuilder.MemberAccessor<BQCollate, BQDefaultCollate.Builder>(BQDefaultCollate.Builder.Accessors.Instance.GetCollate)));
            }
            protected override BQDefaultCollate BuildImpl()
            {
                // A pending sub-builder's result takes precedence over the stored value. Example:
                // after GetCollateBuilder() is edited, its Build() output replaces the origin's
                // collate.
                if (this.Origin != null)
                    return this.Origin.Copy((this.collate.Builder)?.Build() ?? this.collate.Value, this.CopyTrackerToken);
                try
                {
                    // Without an origin, a missing collate surfaces as ArgumentNullException,
                    // which is turned into the builder's missing-member exception.
                    return BQEmit.Instance.DefaultCollate((this.collate.Builder)?.Build() ?? this.collate.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
            [Serializable]
            internal sealed class Accessors
            {
                public static BaseBuilder.MemberAccessor<BQCollate, BQDefaultCollate.Builder> Collate;
                public static readonly BQDefaultCollate.Builder.Accessors Instance = new BQDefaultCollate.Builder.Accessors();
                /// <summary>
                /// Returns the builder's field by reference, so the member proxy reads and writes
                /// the builder's own storage.
                /// </summary>
                internal ref BaseBuilder.Member<BQCollate> GetCollate(BQDefaultCollate.Builder builder)
                {
                    return ref builder.collate;
                }
            }
        }
    }
}
