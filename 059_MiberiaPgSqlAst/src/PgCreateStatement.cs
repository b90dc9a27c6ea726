/*
 * Defines the syntax tree nodes for an aggregate signature: an abstract base and two concrete
 * forms, one holding a single SqlName child and one holding a comma-separated sequence of
 * parameter declarations. Each concrete node checks its required child for null in its internal
 * constructors and exposes it as slot 0 for generic traversal. It can be copied, rewritten through
 * a replacer, serialized under a fixed key, or rebuilt through a nested Builder. A Builder that
 * starts from an origin node builds by calling that node's Copy with the edited child; a Builder
 * with no origin calls PgEmit and turns a null child into a missing-member exception.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    #region Aggregate Signature Node
    /// <summary>
    ///     This Node represents an aggregate signature.
    ///     Concrete nodes: PgAggregateSignatureAll, PgAggregateSignatureArgType.
    /// </summary>
    public abstract class PgAggregateSignature : PgCompound
    {
        /// <summary>
        /// The node name.
        /// </summary>
        public const string NodeName = "AggregateSignature";

        /// <summary>
        /// The int argument only picks this overload; the shown code never reads its value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAggregateSignature(int __filler) : base(0) { }

        /// <summary>
        /// The isError flag is passed to the base class unchanged, so subclasses decide whether the
        /// node is an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAggregateSignature(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds the node from raw atom text rather than from typed children; the concrete classes
        /// use this for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAggregateSignature(Sequence<PlainAtom> text) : base(text) { }

        // error node constructor
        [ExcludeFromCodeCoverage]
        protected PgAggregateSignature(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        // Visitable constructor
        [ExcludeFromCodeCoverage]
        protected PgAggregateSignature(PlainAtom node) : base(node) { }
    }
    #endregion

    #region Aggregate Signature All Node
    /// <summary>
    ///     Represents the '*' form of aggregate signature: name(*).
    /// </summary>
    public class PgAggregateSignatureAll : PgAggregateSignature
    {
        /// <summary>
        /// Gets the Name.
        /// </summary>
        public readonly SqlName Value;

        /// <summary>
        /// Declared with new so the concrete type reports its own name, hiding the base's
        /// AggregateSignature constant.
        /// </summary>
        public new const string NodeName = "AggregateSignatureAll";

        #region Node Constructors
        /// <summary>
        /// Runs the validation inside the constructor initializer, because C# allows only
        /// expressions before chaining to this(...); on success the value passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAggregateSignatureAll(SqlName value) : this(MemberValidation(value) ? value : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName value)
        {
            // Only null is rejected; the parameter name reported is "Value", matching the public
            // field rather than the constructor argument.
            string argument = value == null ? "Value" : null;
            if (argument != null)
                throw new ArgumentNullException(argument, "PgAggregateSignatureAll must not contain null members.");
            // Returns true, never false, so the ternary at each call site always picks the
            // validated value and never the null branch.
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgAggregateSignatureAll(SqlName value, int __filler) : base(0)
        {
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal PgAggregateSignatureAll(SqlName value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(value) ? value : null) { }

        /// <summary>
        /// Passes false for isError to the base class, so a node built here counts as well-formed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAggregateSignatureAll(ref LocationInfo locationInfo, SqlName value) : base(ref locationInfo, false)
        {
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected PgAggregateSignatureAll(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        // error node constructor
        [ExcludeFromCodeCoverage]
        protected internal PgAggregateSignatureAll(Sequence<PlainAtom> text) : base(text) { }

        // error node constructor
        [ExcludeFromCodeCoverage]
        protected internal PgAggregateSignatureAll(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        // Visitable constructor
        [ExcludeFromCodeCoverage]
        protected PgAggregateSignatureAll(PlainAtom node) : base(node) { }
        #endregion

        #region Properties
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.AggregateSignatureAll; } }

        /// <summary>
        /// Exposes the child for slot-based traversal; only index 0 is valid, which is consistent
        /// with SlotCount returning 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Value);
                // Any index other than 0 throws, so callers must stay below SlotCount.
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion

        #region Factory
        /// <summary>
        /// Filled on first access to Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        ///     Retrieves a factory instance that produces 'PgAggregateSignatureAll' nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgAggregateSignatureAll, Builder> Factory
        {
            get
            {
                // Creates the factory the first time it is read; every later read returns the same
                // instance.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgAggregateSignatureAll, Builder>
        {
            /// <summary>
            /// Error nodes are built through the protected-internal constructors, which have no
            /// Value child.
            /// </summary>
            protected override PgAggregateSignatureAll CreateErrorNode(ref LocationInfo location)
            {
                return new PgAggregateSignatureAll(ref location);
            }

            protected override PgAggregateSignatureAll CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAggregateSignatureAll(text);
            }

            public override Builder CreateBuilder(PgAggregateSignatureAll node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Copy
        /// <summary>
        ///     Creates a copy of this PgAggregateSignatureAll node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateSignatureAll Copy(SqlName value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current child", so Copy cannot clear Value. For
            // example, Copy() reuses this.Value, while Copy(other) swaps in other.
            PgAggregateSignatureAll result = PgEmit.Instance.CreateAggregateSignatureAll(value ?? this.Value);
            // Links the new node back to this one through the optional tracker token source before
            // it is returned.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a fresh node from whatever ctx.Apply returns for the child; this node itself
            // is not changed.
            return PgEmit.Instance.CreateAggregateSignatureAll(ctx.Apply(Value));
        }
        #endregion

        #region Serialization
        private const long uniqueKey = 639276723731553040L;

        /// <summary>
        /// The MEF Export attribute publishes this serializer as an ISerializerDelegate, so a
        /// composition container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAggregateSignatureAll>
        {
            public override long Key { get { return PgAggregateSignatureAll.uniqueKey; } }

            /// <summary>
            /// Writes the single child; CreateObject must read children back in this same order.
            /// </summary>
            protected override void WriteChildren(PgAggregateSignatureAll node, SerializerContext ctx)
            {
                ctx.Write(node.Value);
            }

            protected override PgAggregateSignatureAll CreateObject(SerializerContext ctx)
            {
                // Rebuilds through the unvalidated filler constructor, so the node carries no
                // source location.
                return new PgAggregateSignatureAll((SqlName)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAggregateSignatureAll>
        {
            /// <summary>
            /// Holds either a direct value or a nested builder for the child, through
            /// BaseBuilder.Member.
            /// </summary>
            private BaseBuilder.Member<SqlName> value;

            public Builder(PgAggregateSignatureAll origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the builder with the origin's child, so an untouched builder builds an
                    // equivalent copy.
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId { get { return PgConstants.AggregateSignatureAll; } }

            /// <summary>
            /// This member is required when building this node.
            /// </summary>
            public SqlName Value
            {
                get { return value.Value; }
                set
                {
                    // Null is rejected at once with an ArgumentNullException; setting a value also
                    // passes this builder to SetValue.
                    this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a builder for the child that is created through the given factory and stored
            /// in the value member.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.value);
            }

            /// <summary>
            /// This member is required when building this node.
            /// </summary>
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.value.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the value field by reference through the lambda, so changes made
            /// via the proxy land in this builder.
            /// </summary>
            public MemberProxy<SqlName> GetValueSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.value);
            }

            protected override PgAggregateSignatureAll BuildImpl()
            {
                // if we have an origin, use it's method.
                if (Origin != null)
                {
                    // With an origin, building goes through Copy. value.GetValue() resolves either
                    // the stored node or the nested builder's result.
                    return Origin.Copy(value.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a missing child reaches PgEmit as null, and the resulting
                    // ArgumentNullException is caught below.
                    return PgEmit.Instance.AggregateSignatureAll(value.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    // Turns the null-argument failure into the builder's missing-member exception,
                    // so callers see which required member was never set.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion

    }
    #endregion

    #region Aggregate Signature ArgType Node
    /// <summary>
    ///     Represents the ARGTYPE form of aggregate signature: name(arg_type, ...).
    /// </summary>
    public class PgAggregateSignatureArgType : PgAggregateSignature
    {
        /// <summary>
        /// Gets the ArgType.
        /// </summary>
        public readonly Sequence<SqlParameterDeclarationValue, SqlComma> ArgType;

        public new const string NodeName = "AggregateSignatureArgType";

        #region Node Constructors
        [ExcludeFromCodeCoverage]
        internal PgAggregateSignatureArgType(Sequence<SqlParameterDeclarationValue, SqlComma> argType) : this(MemberValidation(argType) ? argType : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlParameterDeclarationValue, SqlComma> argType)
        {
            string argument = argType == null ? "ArgType" : null;
            if (argument != null)
                throw new ArgumentNullException(argument, "PgAggregateSignatureArgType must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgAggregateSignatureArgType(Sequence<SqlParameterDeclarationValue, SqlComma> argType, int __filler) : base(0)
        {
            this.ArgType = argType;
        }

        [ExcludeFromCodeCoverage]
        internal PgAggregateSignatureArgType(Sequence<SqlParameterDeclarationValue, SqlComma> argType, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(argType) ? argType : null) { }

        [ExcludeFromCodeCoverage]
        protected PgAggregateSignatureArgType(ref LocationInfo locationInfo, Sequence<SqlParameterDeclarationValue, SqlComma> argType) : base(ref locationInfo, false)
        {
            this.ArgType = argType;
        }

        [ExcludeFromCodeCoverage]
        protected PgAggregateSignatureArgType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        // error node constructor
        [ExcludeFromCodeCoverage]
        protected internal PgAggregateSignatureArgType(Sequence<PlainAtom> text) : base(text) { }

        // error node constructor
        [ExcludeFromCodeCoverage]
        protected internal PgAggregateSignatureArgType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        // Visitable constructor
        [ExcludeFromCodeCoverage]
        protected PgAggregateSignatureArgType(PlainAtom node) : base(node) { }
        #endregion

        #region Properties
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.AggregateSignatureArgType; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Unlike the SqlName slot, the sequence fills the slot itself and returns the
                    // value used by the slot machinery.
                    return ArgType.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion

        #region Factory
        private static NodeFactory factory;

        /// <summary>
        ///     Retrieves a factory instance that produces 'PgAggregateSignatureArgType' nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgAggregateSignatureArgType, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgAggregateSignatureArgType, Builder>
        {
            protected override PgAggregateSignatureArgType CreateErrorNode(ref LocationInfo location)
            {
                return new PgAggregateSignatureArgType(ref location);
            }

            protected override PgAggregateSignatureArgType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAggregateSignatureArgType(text);
            }

            public override Builder CreateBuilder(PgAggregateSignatureArgType node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Copy
        /// <summary>
        ///     Creates a copy of this PgAggregateSignatureArgType node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateSignatureArgType Copy(Sequence<SqlParameterDeclarationValue, SqlComma> argType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgAggregateSignatureArgType result = PgEmit.Instance.CreateAggregateSignatureArgType(argType ?? this.ArgType);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The whole sequence goes through ctx.Apply, and a new node is created from the
            // result.
            return PgEmit.Instance.CreateAggregateSignatureArgType(ctx.Apply(ArgType));
        }
        #endregion

        #region Serialization
        private const long uniqueKey = 639276723731555246L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAggregateSignatureArgType>
        {
            public override long Key { get { return PgAggregateSignatureArgType.uniqueKey; } }

            protected override void WriteChildren(PgAggregateSignatureArgType node, SerializerContext ctx)
            {
                // The sequence writes itself; CreateObject reads it back with Sequence.Read in the
                // same order.
                node.ArgType.Serialize(ctx);
            }

            protected override PgAggregateSignatureArgType CreateObject(SerializerContext ctx)
            {
                // Reads the sequence and uses the unvalidated filler constructor, so no location
                // is restored.
                return new PgAggregateSignatureArgType(Sequence<SqlParameterDeclarationValue, SqlComma>.Read(ctx), 0);
            }
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAggregateSignatureArgType>
        {
            public Builder(PgAggregateSignatureArgType origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Copies only the sequence reference; no sequence builder exists until
                    // ArgTypeBuilder is first read.
                    this.argType = origin.ArgType;
                }
            }

            public override int TypeId { get { return PgConstants.AggregateSignatureArgType; } }

            private Sequence<SqlParameterDeclarationValue, SqlComma> argType;
            /// <summary>
            /// Created lazily from argType. Once it exists, its built result takes precedence over
            /// argType in BuildImpl.
            /// </summary>
            private SequenceBuilder<SqlParameterDeclarationValue, SqlComma> argTypeBuilder;
            public SequenceBuilder<SqlParameterDeclarationValue, SqlComma> ArgTypeBuilder
            {
                // The sequence builder starts from the argType value current at first access;
                // later reads return the same builder.
                get { return argTypeBuilder ?? (argTypeBuilder = CreateSequenceBuilder(this.argType)); }
            }
            public Sequence<SqlParameterDeclarationValue, SqlComma> ArgType
            {
                get { return argType; }
                set
                {
                    // Assigning a sequence marks the builder modified and drops any sequence
                    // builder, so edits queued on the old builder do not override this value.
                    argType = value;
                    SetModified();
                    argTypeBuilder = null;
                }
            }

            protected override PgAggregateSignatureArgType BuildImpl()
            {
                // if we have an origin, use it's method.
                if (Origin != null)
                {
                    // The built sequence wins when a sequence builder exists; otherwise the stored
                    // argType is used, and a null there makes Copy keep the origin's ArgType.
                    return Origin.Copy(argTypeBuilder?.Build() ?? argType, this.CopyTrackerToken);
                }
                try
                {
                    // A null argType with no sequence builder reaches PgEmit as null and ends in
                    // the missing-member exception below.
                    return PgEmit.Instance.AggregateSignatureArgType(argTypeBuilder?.Build() ?? argType);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion

    }
    #endregion
}
