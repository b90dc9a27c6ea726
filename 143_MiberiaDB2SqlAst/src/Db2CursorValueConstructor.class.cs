/*
 * Models one DB2 cursor value constructor as an immutable syntax node: optional parentheses, an
 * optional sensitivity clause, the CURSOR keyword, an optional parameter container, an optional
 * holdability clause, the FOR keyword and a query-or-name target. Generic tree code walks the
 * children through numbered slots. Changes are made through Copy, Replace or the nested Builder,
 * and each of these creates a new node through Db2Emit. The nested Serializer writes the children
 * in a fixed order and reads them back in that same order. The lazily created NodeFactory supplies
 * error nodes and builders to generic callers.
 */
namespace Miberia.DB2.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    /// <summary>
    /// Cursor, For and ForValue are required and are checked for null by the internal constructors.
    /// The other five children are wrapped in Option and may be empty.
    /// </summary>
    public class Db2CursorValueConstructor : Db2Compound, ISqlVariableValue
    {
        /// <summary>
        /// Lpar and Rpar are separate options and are set independently. Copy and the Builder can
        /// therefore add or remove one parenthesis without the other.
        /// </summary>
        public readonly Option<SqlPunctuator> Lpar;
        public readonly Option<SqlCursorSensitivity> Sensitivity;
        public readonly SqlKeyword Cursor;
        public readonly Option<Db2CursorParameterContainer> ParameterContainer;
        public readonly Option<SqlCursorHoldability> Holdability;
        public readonly SqlKeyword For;
        public readonly SqlCursorSetQueryOrName ForValue;
        public readonly Option<SqlPunctuator> Rpar;
        /// <summary>
        /// This is the node name as a constant. It is not read anywhere in this class.
        /// </summary>
        public const string NodeName = "CursorValueConstructor";
        /// <summary>
        /// This holds the shared NodeFactory. The Factory property creates it on first read and
        /// returns the cached instance after that.
        /// </summary>
        private static Db2CursorValueConstructor.NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to mark this node type in serialized data. Changing it
        /// would break the link between this node type and data written with the old key.
        /// </summary>
        private const long uniqueKey = 639276723740857778;
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword cursor, SqlKeyword @for, SqlCursorSetQueryOrName forValue)
        {
            // The conditional chain reports only the first null member, checked in the order
            // Cursor, For, ForValue. If both Cursor and ForValue are null, the exception names
            // "Cursor".
            string memberName =
                cursor == null ? "Cursor" :
                @for == null ? "For" :
                forValue == null ? "ForValue" :
                null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "Db2CursorValueConstructor must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// A chained constructor cannot run statements before calling this(...), so the validation
        /// runs inside the argument list. MemberValidation either throws or returns true, which
        /// means the conditional always passes lpar through. The trailing 0 selects the filler
        /// overload, which does no checking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CursorValueConstructor(Option<SqlPunctuator> lpar, Option<SqlCursorSensitivity> sensitivity, SqlKeyword cursor, Option<Db2CursorParameterContainer> parameterContainer, Option<SqlCursorHoldability> holdability, SqlKeyword @for, SqlCursorSetQueryOrName forValue, Option<SqlPunctuator> rpar) : this(MemberValidation(cursor, @for, forValue) ? lpar : default, sensitivity, cursor, parameterContainer, holdability, @for, forValue, rpar, 0) { }

        /// <summary>
        /// This is the same validated path as the constructor above, but it forwards the caller's
        /// location to the location-aware protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CursorValueConstructor(Option<SqlPunctuator> lpar, Option<SqlCursorSensitivity> sensitivity, SqlKeyword cursor, Option<Db2CursorParameterContainer> parameterContainer, Option<SqlCursorHoldability> holdability, SqlKeyword @for, SqlCursorSetQueryOrName forValue, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cursor, @for, forValue) ? lpar : default, sensitivity, cursor, parameterContainer, holdability, @for, forValue, rpar) { }

        /// <summary>
        /// The unused __filler parameter only gives this overload a different signature from the
        /// validating internal constructor. Callers that reach the node through it, such as
        /// Serializer.CreateObject, skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CursorValueConstructor(Option<SqlPunctuator> lpar, Option<SqlCursorSensitivity> sensitivity, SqlKeyword cursor, Option<Db2CursorParameterContainer> parameterContainer, Option<SqlCursorHoldability> holdability, SqlKeyword @for, SqlCursorSetQueryOrName forValue, Option<SqlPunctuator> rpar, int __filler)
            : base(0)
        {
            this.Lpar = lpar;
            this.Sensitivity = sensitivity;
            this.Cursor = cursor;
            this.ParameterContainer = parameterContainer;
            this.Holdability = holdability;
            this.For = @for;
            this.ForValue = forValue;
            this.Rpar = rpar;
        }

        /// <summary>
        /// This passes isError false to the base, so the node is treated as a well-formed node at
        /// the given location rather than an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CursorValueConstructor(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, Option<SqlCursorSensitivity> sensitivity, SqlKeyword cursor, Option<Db2CursorParameterContainer> parameterContainer, Option<SqlCursorHoldability> holdability, SqlKeyword @for, SqlCursorSetQueryOrName forValue, Option<SqlPunctuator> rpar)
            : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Sensitivity = sensitivity;
            this.Cursor = cursor;
            this.ParameterContainer = parameterContainer;
            this.Holdability = holdability;
            this.For = @for;
            this.ForValue = forValue;
            this.Rpar = rpar;
        }

        /// <summary>
        /// This creates a node with no children assigned, marked as an error or not according to
        /// isError. All the readonly fields keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CursorValueConstructor(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// This builds an error node from raw text. NodeFactory.CreateErrorNode uses it for
        /// text-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2CursorValueConstructor(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// This always passes isError true. NodeFactory.CreateErrorNode uses it when only a
        /// location is known.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2CursorValueConstructor(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2CursorValueConstructor(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Db2Constants.CursorValueConstructor;
            }
        }
        /// <summary>
        /// Slot indexes follow source order: 0 Lpar, 1 Sensitivity, 2 Cursor, 3 ParameterContainer,
        /// 4 Holdability, 5 For, 6 ForValue, 7 Rpar. Optional children fill the slot through their
        /// Option, and required ones through slot.Fill. Any index outside 0 to 7 throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Lpar.Fill(ref slot);
                case 1:
                    return this.Sensitivity.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Cursor);
                case 3:
                    return this.ParameterContainer.Fill(ref slot);
                case 4:
                    return this.Holdability.Fill(ref slot);
                case 5:
                    return slot.Fill(this.For);
                case 6:
                    return slot.Fill(this.ForValue);
                case 7:
                    return this.Rpar.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// This count must match the number of cases handled in GetSlot. If a child is added to one
        /// without the other, generic traversal will either miss the new child or hit the
        /// exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// The generic factory exposed to callers that work with any node type. On first access it
        /// creates the NodeFactory and stores it in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2CursorValueConstructor, Db2CursorValueConstructor.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// An argument left null keeps the current child. For Lpar and Rpar, true inserts the
        /// standard punctuator and false removes it. For the Option arguments, passing an empty
        /// Option clears the child. Cursor and For cannot be replaced through this method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2CursorValueConstructor Copy(bool? lpar = default, Option<SqlCursorSensitivity>? sensitivity = default, Option<Db2CursorParameterContainer>? parameterContainer = default, Option<SqlCursorHoldability>? holdability = default, SqlCursorSetQueryOrName forValue = default, bool? rpar = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // For example, Copy(lpar: false) keeps Sensitivity, ParameterContainer, Holdability,
            // ForValue and Rpar as they are, but passes Option.Empty for Lpar, so the new node has
            // no opening parenthesis.
            var ret = Db2Emit.Instance.CreateCursorValueConstructor(
                lpar == null ? Lpar : lpar.Value ? (Option<SqlPunctuator>)Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty, 
                sensitivity == null ? Sensitivity : sensitivity.Value, 
                Cursor, 
                parameterContainer == null ? ParameterContainer : parameterContainer.Value, 
                holdability == null ? Holdability : holdability.Value, 
                For, 
                forValue ?? ForValue, 
                rpar == null ? Rpar : rpar.Value ? (Option<SqlPunctuator>)Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty
                );
            // This records the new node as a copy of this one, using the optional token source,
            // before the copy is returned to the caller.
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// This passes every child, including Cursor and For, through ctx.Apply in slot order, then
        /// emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateCursorValueConstructor(
                ctx.Apply(this.Lpar), 
                ctx.Apply(this.Sensitivity), 
                ctx.Apply(this.Cursor), 
                ctx.Apply(this.ParameterContainer), 
                ctx.Apply(this.Holdability), 
                ctx.Apply(this.For), 
                ctx.Apply(this.ForValue), 
                ctx.Apply(this.Rpar)
                );
        }

        #region Factory
        /// <summary>
        /// The generic factory calls these overrides to make error nodes from a location or from
        /// text, and to open a Builder over an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2CursorValueConstructor, Db2CursorValueConstructor.Builder>
        {
            protected override Db2CursorValueConstructor CreateErrorNode(ref LocationInfo location)
            {
                return new Db2CursorValueConstructor(ref location);
            }

            protected override Db2CursorValueConstructor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2CursorValueConstructor(text);
            }

            public override Db2CursorValueConstructor.Builder CreateBuilder(Db2CursorValueConstructor node)
            {
                return new Db2CursorValueConstructor.Builder(node);
            }
        }
        #endregion

        #region Serializer
        /// <summary>
        /// The Export attribute publishes this class as an ISerializerDelegate for MEF composition,
        /// so it is found through composition rather than registered by hand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer :Compound.CompoundSerializer<Db2CursorValueConstructor> 
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order here is the contract with CreateObject. Reordering either method
            /// without the other would make CreateObject read children into the wrong fields.
            /// </summary>
            protected override void WriteChildren(Db2CursorValueConstructor node, SerializerContext ctx)
            {
                node.Lpar.Serialize(ctx);
                node.Sensitivity.Serialize(ctx);
                ctx.Write(node.Cursor);
                node.ParameterContainer.Serialize(ctx);
                node.Holdability.Serialize(ctx);
                ctx.Write(node.For);
                ctx.Write(node.ForValue);
                node.Rpar.Serialize(ctx);
            }

            /// <summary>
            /// This reads the eight children in the order WriteChildren wrote them. It uses the
            /// filler constructor, so required members read back as null are not rejected here.
            /// </summary>
            protected override Db2CursorValueConstructor CreateObject(SerializerContext ctx)
            {
                return new Db2CursorValueConstructor(
                    Option<SqlPunctuator>.Read(ctx), 
                    Option<SqlCursorSensitivity>.Read(ctx), 
                    (SqlKeyword)ctx.Read(), 
                    Option<Db2CursorParameterContainer>.Read(ctx), 
                    Option<SqlCursorHoldability>.Read(ctx), 
                    (SqlKeyword)ctx.Read(), 
                    (SqlCursorSetQueryOrName)ctx.Read(), 
                    Option<SqlPunctuator>.Read(ctx), 
                    0);
            }
        }
        #endregion

        #region Builder
        /// <summary>
        /// Holds pending changes for a node. Optional children and ForValue can each be held as a
        /// plain value or as a nested child builder. Cursor and For are not held here, so when
        /// Origin is set, Copy keeps them from the origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2CursorValueConstructor>
        {
            /// <summary>
            /// Lpar and Rpar are tri-state. Null leaves the parenthesis unchanged or absent, true
            /// adds it, and false removes it, matching the bool? parameters of Copy.
            /// </summary>
            private bool? lpar;
            private BaseBuilder.Member<SqlCursorSensitivity> sensitivity;
            private BaseBuilder.Member<Db2CursorParameterContainer> parameterContainer;
            private BaseBuilder.Member<SqlCursorHoldability> holdability;
            private BaseBuilder.Member<SqlCursorSetQueryOrName> forValue;
            private bool? rpar;

            /// <summary>
            /// When an origin is given, the builder is seeded from its children. An empty optional
            /// child leaves its builder member unset.
            /// </summary>
            public Builder(Db2CursorValueConstructor origin = default)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Lpar.HasValue)
                    {
                        // This stores true whenever the origin has an opening parenthesis. If the
                        // origin has none, the field stays null, and Copy then keeps the origin's
                        // empty Lpar.
                        lpar = origin.Lpar.HasValue;
                    }
                    if (origin.Sensitivity.HasValue)
                    {
                        sensitivity.Value = origin.Sensitivity.Value;
                    }
                    if (origin.ParameterContainer.HasValue)
                    {
                        parameterContainer.Value = origin.ParameterContainer.Value;
                    }
                    if (origin.Holdability.HasValue)
                    {
                        holdability.Value = origin.Holdability.Value;
                    }
                    // ForValue is required on the node, so it is copied from the origin without a
                    // presence check.
                    forValue.Value = origin.ForValue;
                    if (origin.Rpar.HasValue)
                    {
                        rpar = origin.Rpar.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return Db2Constants.CursorValueConstructor;
                }
            }
        
            /// <summary>
            /// Unlike the Member-backed properties, setting this bool? field does not mark the
            /// builder modified by itself, so the setter calls SetModified explicitly.
            /// </summary>
            public bool? Lpar
            {
                get
                {
                    return lpar;
                }
                set
                {
                    lpar = value;
                    SetModified();
                }
            }

            /// <summary>
            /// The setter passes this builder to SetValue so the member can notify the owning
            /// builder of the change.
            /// </summary>
            public SqlCursorSensitivity Sensitivity
            {
                get
                {
                    return this.sensitivity.Value;
                }
                set
                {
                    this.sensitivity.SetValue(value, this);
                }
            }

            /// <summary>
            /// This returns a child builder for the sensitivity clause, created with the given
            /// factory. Any child builder held here takes precedence over the plain value when
            /// BuildImpl runs.
            /// </summary>
            public TBuilder GetSensitivityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCursorSensitivity
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref sensitivity);
            }

            public void SetSensitivityBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlCursorSensitivity
            {
                this.sensitivity.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reads and writes the sensitivity member through a ref-returning lambda.
            /// Changes made through it act on this builder's field directly, not on a copy.
            /// </summary>
            public MemberProxy<SqlCursorSensitivity> GetSensitivitySlot()
            {
                return CreateMemberProxy(this, m => ref m.sensitivity);
            }

            public Db2CursorParameterContainer ParameterContainer
            {
                get
                {
                    return this.parameterContainer.Value;
                }
                set
                {
                    this.parameterContainer.SetValue(value, this);
                }
            }

            public TBuilder GetParameterContainerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2CursorParameterContainer
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref parameterContainer);
            }

            /// <summary>
            /// This overload uses the parameter container's default Factory, so callers do not need
            /// to supply one.
            /// </summary>
            public Db2CursorParameterContainer.Builder GetParameterContainerBuilder()
            {
                return GetParameterContainerBuilder(Db2CursorParameterContainer.Factory);
            }

            public void SetParameterContainerBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Db2CursorParameterContainer
            {
                this.parameterContainer.SetBuilder(builder, this);
            }

            public MemberProxy<Db2CursorParameterContainer> GetParameterContainerSlot()
            {
                return CreateMemberProxy(this, m => ref m.parameterContainer);
            }

            public SqlCursorHoldability Holdability
            {
                get
                {
                    return this.holdability.Value;
                }
                set
                {
                    this.holdability.SetValue(value, this);
                }
            }

            public TBuilder GetHoldabilityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCursorHoldability
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref holdability);
            }

            public void SetHoldabilityBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlCursorHoldability
            {
                this.holdability.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCursorHoldability> GetHoldabilitySlot()
            {
                return CreateMemberProxy(this, m => ref m.holdability);
            }

            /// <summary>
            /// ForValue is required, so null is rejected here. The error is reported at assignment
            /// time instead of when the node is built.
            /// </summary>
            public SqlCursorSetQueryOrName ForValue
            {
                get
                {
                    return this.forValue.Value;
                }
                set
                {
                    if (value == null)
                        throw new ArgumentNullException(nameof(value), "ForValue value can't be null.");
                    this.forValue.SetValue(value, this);
                }
            }

            public TBuilder GetForValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCursorSetQueryOrName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref forValue);
            }

            /// <summary>
            /// This overload uses SqlCursorSetQueryOrName.Factory as the default factory.
            /// </summary>
            public SqlCursorSetQueryOrName.Builder GetForValueBuilder()
            {
                return GetForValueBuilder(SqlCursorSetQueryOrName.Factory);
            }

            public void SetForValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlCursorSetQueryOrName
            {
                this.forValue.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCursorSetQueryOrName> GetForValueSlot()
            {
                return CreateMemberProxy(this, m => ref m.forValue);
            }

            public bool? Rpar
            {
                get
                {
                    return rpar;
                }
                set
                {
                    rpar = value;
                    SetModified();
                }
            }

            /// <summary>
            /// There are two paths. With an Origin, the builder's values are applied through Copy,
            /// so unchanged children and Cursor and For come from the origin. Without one, a new
            /// node is emitted from the builder's values alone. For each optional child, a pending
            /// child builder is built and used in preference to the plain value.
            /// </summary>
            protected override Db2CursorValueConstructor BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Option.New wraps each resolved child before it is passed to Copy. Because
                    // the wrapped value is never null, Copy treats these children as explicitly
                    // given rather than as unchanged.
                    return this.Origin.Copy(
                    this.lpar,
                    Option.New(this.sensitivity.Builder?.Build() ?? this.sensitivity.Value),
                    Option.New(this.parameterContainer.Builder?.Build() ?? this.parameterContainer.Value),
                    Option.New(this.holdability.Builder?.Build() ?? this.holdability.Value),
                    this.forValue.GetValue(),
                    this.rpar,
                    this.CopyTrackerToken);
                }
                // The emit call receives ForValue first and the builder's Comments last. Any
                // ArgumentNullException it raises for a required member that was never set is
                // caught below.
                try
                {
                    return Db2Emit.Instance.CursorValueConstructor(
                        this.forValue.GetValue(),
                        this.lpar,
                        this.sensitivity.Builder?.Build() ?? this.sensitivity.Value,
                        this.parameterContainer.Builder?.Build() ?? this.parameterContainer.Value,
                        this.holdability.Builder?.Build() ?? this.holdability.Value,
                        this.rpar,
                    this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // This turns the null-argument failure into the builder's missing-member
                    // exception, so callers get a builder-level error instead of the emit call's
                    // argument error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
