/*
 * Models an AST node made of one annotated type plus a sequence of argument-expression groups,
 * with the machinery to create, copy, rewrite, serialize and incrementally build it. The
 * validating constructors reject null members before any base constructor runs, while the filler
 * and location overloads store members as given. Children are exposed in a fixed order, type then
 * arguments, through the slot accessors, and the serializer writes and reads them in that same
 * order. The nested Builder edits members one at a time, then produces a node either by copying an
 * origin node or by emitting a fresh one through SclEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <remarks>
    /// Defines the type unique Id, and add a 'filler' parameter to the
    /// inherited class DSL constructor to receive the Id and use it without
    /// the need for override in a derived class.
    ///
    /// Declare as public to allow derived types defined in other packages.
    ///
    /// Factories are needed to overcome limitations in mixing CLR features
    /// (like the 'new' operator) and generics.
    /// </remarks>
    public class SclConstr : SclCompound
    {
        ///<summary>
        /// Fields
        ///</summary>
        /// <remarks>Declare as public to allow derived types defined in other packages.</remarks>
        public readonly SclAnnotType AnnotType;
        /// <summary>
        /// Holds the argument groups in source order; GetArgumentsNames reads only the first group.
        /// </summary>
        public readonly Sequence<SclArgumentExprs> ArgumentExprs;

        /// <summary>
        /// Node name
        /// </summary>
        public const string NodeName = "Constr";

        /// <summary>
        /// The name comes entirely from the annotated type, so two nodes with the same type report
        /// the same name whatever their arguments.
        /// </summary>
        public override string GetName()
        {
            return AnnotType.GetName();
        }
        /// <summary>
        /// Only the first argument group is consulted; names in any later group are not returned.
        /// </summary>
        public string[] GetArgumentsNames()
        {
            return ArgumentExprs.First.GetArgumentsNames();
        }

        /// <summary>
        /// Constructors
        /// </summary>
        /// <remarks>Declare as public to allow derived types defined in other packages.</remarks>
        [ExcludeFromCodeCoverage]
        internal SclConstr(SclAnnotType annotType, Sequence<SclArgumentExprs> argumentExprs)
            : this(MemberValidation(annotType, argumentExprs) ? annotType : null, argumentExprs, 0) { }

        /// <summary>
        /// Called inside the constructor chaining expression so the check runs before the chained
        /// and base constructors execute. It reports the first null member in declaration order;
        /// with both members null it names AnnotType. Because it either returns true or throws, the
        /// ternary always forwards annotType unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SclAnnotType annotType, Sequence<SclArgumentExprs> argumentExprs)
        {
            var paramName =
                annotType == null? nameof(AnnotType) :
                argumentExprs == null? nameof(ArgumentExprs) :
                null;

            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "SclConstr must not contain null members.");

            return true;
        }

        /// <summary>
        /// The trailing int only separates this overload from the validating one with the same
        /// member types, and its value is never read. It skips validation, so callers such as the
        /// serializer pass members without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclConstr(SclAnnotType annotType, Sequence<SclArgumentExprs> argumentExprs, int __filler) : base(0)
        {
            AnnotType = annotType;
            ArgumentExprs = argumentExprs;
        }

        [ExcludeFromCodeCoverage]
        internal SclConstr(SclAnnotType annotType, Sequence<SclArgumentExprs> argumentExprs, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(annotType, argumentExprs) ? annotType : null, argumentExprs) { }

        /// <summary>
        /// Passes false as the error flag, giving a regular node anchored at a source location,
        /// unlike the location-only overload below, which passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclConstr(ref LocationInfo locationInfo, SclAnnotType annotType, Sequence<SclArgumentExprs> argumentExprs) : base(ref locationInfo, false)
        {
            AnnotType = annotType;
            ArgumentExprs = argumentExprs;
        }

        /// <summary>
        /// Lets a derived type choose the error flag itself; members are left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclConstr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Used by the factory for error nodes built from raw text; AnnotType and ArgumentExprs
        /// stay null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclConstr(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SclConstr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SclConstr(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.Constr; } }

        /// <summary>
        /// Index 0 is the type and index 1 is the argument sequence, which fills the slot itself;
        /// any other index throws. This mapping has to agree with SlotCount and with the
        /// serializer's order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(AnnotType);
                case 1: return ArgumentExprs.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created on the first access of Factory and reused afterwards.
        /// </summary>
        static private Factory49 factory;
        /// <summary>
        /// Exposed only through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 637641093594331095L;
        [ExcludeFromCodeCoverage]
        public static Factory<SclConstr, Builder> Factory => factory ?? (factory = new Factory49());

        /// <summary>
        /// A null argument means keep the current value, so Copy cannot clear a member. The copy is
        /// emitted through SclEmit rather than a constructor, then linked to this node by TrackCopy
        /// using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclConstr Copy(
        SclAnnotType annotType = null,
        Sequence<SclArgumentExprs> argumentExprs = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SclEmit.Instance.CreateConstr(
                annotType ?? AnnotType,
                argumentExprs ?? ArgumentExprs);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes each child through the replacer context in slot order and emits a new node from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SclEmit.Instance.CreateConstr(
                ctx.Apply( AnnotType ),
                ctx.Apply( ArgumentExprs ));

        /// <summary>
        /// Builds error nodes through the unvalidated overloads and wraps an existing node in a
        /// Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory49 : Factory<SclConstr, Builder>
        {
            protected override SclConstr CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new SclConstr(ref location);
            }

            protected override SclConstr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclConstr(text);
            }

            public override Builder CreateBuilder(SclConstr node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclConstr>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match CreateObject's read order: type first, then the argument
            /// sequence.
            /// </summary>
            protected override void WriteChildren(SclConstr node, SerializerContext ctx)
            {
                ctx.Write(node.AnnotType);
                node.ArgumentExprs.Serialize(ctx);
            }

            /// <summary>
            /// Uses the filler overload, so deserialized members are not null-checked.
            /// </summary>
            protected override SclConstr CreateObject(SerializerContext ctx)
            {
                return new SclConstr(
                    (SclAnnotType)ctx.Read(), global::Zenletia.Common.AST.Sequence<SclArgumentExprs>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Builder
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclConstr>
        {
            /// <summary>
            /// Member wrapper that can hold either a finished type node or a nested builder for it.
            /// </summary>
            Member<SclAnnotType> annotType;
            Sequence<SclArgumentExprs> argumentExprs;

            /// <summary>
            /// With an origin, both members start from its values, so members left untouched carry
            /// over into the build.
            /// </summary>
            public Builder(SclConstr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.annotType.Value = origin.AnnotType;
                    this.argumentExprs = origin.ArgumentExprs;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SclConstants.Constr;
                }
            }

            /// <summary>
            /// Rejects null on set, so the type is missing only if it was never assigned.
            /// </summary>
            public SclAnnotType AnnotType
            {
                get
                {
                    return annotType.Value;
                }
                set
                {
                    annotType.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "AnnotType value can't be null."), this);
                }
            }
            public TBuilder GetAnnotTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclAnnotType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclAnnotType, TNode, TBuilder>(factory, ref annotType);
            }
            public SclAnnotType.Builder GetAnnotTypeBuilder()
            {
                return GetAnnotTypeBuilder<SclAnnotType, SclAnnotType.Builder>(SclAnnotType.Factory);
            }
            public void SetAnnotTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclAnnotType
            {
                annotType.SetBuilder(builder, this);
            }
            /// <summary>
            /// Returns a proxy over the annotType field by reference, so edits made through it
            /// change this builder's member.
            /// </summary>
            public MemberProxy<SclAnnotType> GetAnnotTypeSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.annotType);
            }
            SequenceBuilder<SclArgumentExprs> argumentExprsBuilder;
            /// <summary>
            /// Created lazily from the current sequence and cached until ArgumentExprs is
            /// reassigned.
            /// </summary>
            public SequenceBuilder<SclArgumentExprs> ArgumentExprsBuilder
            {
                get
                {
                    return argumentExprsBuilder ?? (argumentExprsBuilder = CreateSequenceBuilder<SclArgumentExprs>(this.argumentExprs));
                }
            }

            public Sequence<SclArgumentExprs> ArgumentExprs
            {
                get { return this.argumentExprs; }
                set
                {
                    this.argumentExprs = value;
                    SetModified();
                    // Dropping the cached sequence builder makes the next ArgumentExprsBuilder
                    // access start from the newly assigned sequence; otherwise BuildImpl would
                    // prefer the stale builder's contents.
                    argumentExprsBuilder = null;
                }
            }

            [ExcludeFromCodeCoverage]
            protected override SclConstr BuildImpl()
            {
                // With an origin, Copy is used so the result is tracked as a copy of it; a created
                // sequence builder takes precedence over the stored sequence.
                if (Origin != null)
                {
                    return Origin.Copy(
                        annotType.GetValue(),
                        argumentExprsBuilder?.Build() ?? argumentExprs,
                        CopyTrackerToken);
                }

                // Without an origin the node is emitted fresh; an ArgumentNullException raised
                // while emitting is rethrown through GetMissingMemberException.
                try
                {
                    return SclEmit.Instance.Constr(
                        annotType.GetValue(),
                        argumentExprsBuilder?.Build() ?? argumentExprs);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

}
