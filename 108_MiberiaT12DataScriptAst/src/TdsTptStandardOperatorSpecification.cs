/*
 * Defines a syntax tree node with two children: a TdsKeyword named Type and a
 * TdsTptOperatorTypeOption named OperatorType, such as TdsTptStandalone. The internal constructors
 * validate both members and then forward to protected constructors that store them. Slots,
 * serialization and Replace all use the order Type then OperatorType. Copy and the nested Builder
 * can change only OperatorType, and Type is always taken from the existing node. The Builder keeps
 * OperatorType in a Member that holds either a value or a child builder, which is resolved when
 * the node is built.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    /// <summary>
    /// Besides TdsCompound, it implements ITptAst.
    /// </summary>
    public class TdsTptStandardOperatorSpecification : TdsCompound, ITptAst
    {
        public readonly TdsKeyword Type;
        /// <summary>
        /// Both fields are null on nodes from the error and raw-text constructors.
        /// </summary>
        public readonly TdsTptOperatorTypeOption OperatorType;

        /// <summary>
        /// Validation runs in the constructor initializer, so null members throw before the base
        /// constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptStandardOperatorSpecification(TdsKeyword type, TdsTptOperatorTypeOption operatorType)
            : this(
                  MemberValidation(type, operatorType) ? type : null,
                  operatorType,
                  0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword type, TdsTptOperatorTypeOption operatorType)
        {
            string paramName = null;
            // The else-if reports only the first missing member. With both members null, the
            // exception names "Type".
            if (type == null) paramName = "Type";
            else if (operatorType == null) paramName = "OperatorType";
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "TdsTptStandardOperatorSpecification must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int only separates this overload from the validating one; Serializer.CreateObject
        /// uses it, so no null check is made on read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptStandardOperatorSpecification(TdsKeyword type, TdsTptOperatorTypeOption operatorType, int __filler)
            : base(0)
        {
            this.Type = type;
            this.OperatorType = operatorType;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptStandardOperatorSpecification(TdsKeyword type, TdsTptOperatorTypeOption operatorType, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(type, operatorType) ? type : null,
                  operatorType)
        {
        }

        /// <summary>
        /// Reversed parameter order keeps this signature distinct from the internal one; false
        /// marks a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptStandardOperatorSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo, TdsKeyword type, TdsTptOperatorTypeOption operatorType)
            : base(ref locationInfo, false)
        {
            this.Type = type;
            this.OperatorType = operatorType;
        }

        /// <summary>
        /// Neither member is assigned here, nor in the constructors that follow.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptStandardOperatorSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptStandardOperatorSpecification(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptStandardOperatorSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptStandardOperatorSpecification(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        public const string NodeName = "TptStandardOperatorSpecification";

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Must match Builder.TypeId so that a node and its builder report the same type.
            get { return TdsConstants.TptStandardOperatorSpecification; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // SlotCount is 2. Index 0 returns Type and index 1 returns OperatorType; any other
            // index throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(this.Type);
                case 1: return slot.Fill(this.OperatorType);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdsTptStandardOperatorSpecification, Builder>
        {
            protected override TdsTptStandardOperatorSpecification CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdsTptStandardOperatorSpecification(ref location);
            }

            protected override TdsTptStandardOperatorSpecification CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdsTptStandardOperatorSpecification(text);
            }

            public override Builder CreateBuilder(TdsTptStandardOperatorSpecification node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdsTptStandardOperatorSpecification, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Serves as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723739278646L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdsTptStandardOperatorSpecification>
        {
            public override long Key
            {
                get { return TdsTptStandardOperatorSpecification.uniqueKey; }
            }

            protected override void WriteChildren(TdsTptStandardOperatorSpecification node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Written in slot order; CreateObject must read in the same order, Type first and
                // then OperatorType.
                ctx.Write(node.Type);
                ctx.Write(node.OperatorType);
            }

            protected override TdsTptStandardOperatorSpecification CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Each cast throws InvalidCastException if the node read from the stream is not of
                // the expected type.
                return new TdsTptStandardOperatorSpecification(
                    (TdsKeyword)ctx.Read(),
                    (TdsTptOperatorTypeOption)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// The replacer context is applied to both children in slot order before a new node is
        /// created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTptStandardOperatorSpecification(
                ctx.Apply(this.Type),
                ctx.Apply(this.OperatorType));
        }

        /// <summary>
        /// Only OperatorType can be swapped, and null keeps the current one, so a copy always
        /// reuses this node's Type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptStandardOperatorSpecification Copy(TdsTptOperatorTypeOption operatorType = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var x = TdsEmit.Instance.CreateTptStandardOperatorSpecification(
                this.Type,
                operatorType ?? this.OperatorType);
            this.TrackCopy(x, trackerTokenSource);
            return x;
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTptStandardOperatorSpecification>
        {
            /// <summary>
            /// Holds either a ready value or a child builder for OperatorType; GetValue resolves
            /// whichever is present.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<TdsTptOperatorTypeOption> operatorType;

            /// <summary>
            /// Seeds OperatorType from the origin. Type has no builder member and comes only from
            /// the origin through Copy.
            /// </summary>
            public Builder(TdsTptStandardOperatorSpecification origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.operatorType.Value = origin.OperatorType;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.TptStandardOperatorSpecification; }
            }

            public TdsTptOperatorTypeOption OperatorType
            {
                get { return operatorType.Value; }
                // Null is rejected here, so a null OperatorType can reach BuildImpl only if the
                // member was never set.
                set { operatorType.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "OperatorType value can't be null."), this); }
            }

            /// <summary>
            /// Returns a child builder of the requested node kind for OperatorType, going through
            /// the IBaseBuilder GetBuilder helper with the member passed by ref.
            /// </summary>
            public TBuilder GetOperatorTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsTptOperatorTypeOption
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TdsTptOperatorTypeOption, TNode, TBuilder>(factory, ref operatorType);
            }

            public void SetOperatorTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsTptOperatorTypeOption
            {
                // Attaches an existing builder as OperatorType's source, so its output is used
                // when this builder builds.
                this.operatorType.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<TdsTptOperatorTypeOption> GetOperatorTypeSlot()
            {
                // The proxy reaches the member through a ref accessor, so changes made through it
                // land in this builder's field.
                return CreateMemberProxy<Builder, TdsTptOperatorTypeOption>(this, x => ref x.operatorType);
            }

            /// <summary>
            /// With an origin, the result is a tracked copy carrying the origin's Type; a null
            /// OperatorType value falls back to the origin's one. Without an origin, only
            /// OperatorType and Comments are passed to TdsEmit, and an ArgumentNullException from
            /// that call is rethrown through GetMissingMemberException.
            /// </summary>
            protected override TdsTptStandardOperatorSpecification BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.operatorType.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    return TdsEmit.Instance.TptStandardOperatorSpecification(this.operatorType.GetValue(), Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

    }

}
