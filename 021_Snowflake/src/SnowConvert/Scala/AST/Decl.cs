using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// This node holds the parent constructor of a class together with its following with-types.
    /// Both members are required.
    /// </summary>
    public class SclClassParents : SclCompound
    {
        /// <summary>
        /// The node name for <see cref="SclClassParents"/>
        /// </summary>
        public const string NodeName = "ClassParents";

        /// <summary>
        /// The serializer identifies this node type by this key, so it must stay unique among
        /// serializer delegates and unchanged for stored data to remain readable.
        /// </summary>
        private const long uniqueKey = 637641025842307429L;

        /// <summary>
        /// <see cref="Constr"/> member.
        /// </summary>
        public readonly SclConstr Constr;

        /// <summary>
        /// <see cref="WithAnnotTypes"/> member.
        /// </summary>
        public readonly Sequence<SclWithAnnotType> WithAnnotTypes;
        public string[] GetNames()
        {
            // The constructor's name always comes first, followed by the names of the with-types
            // in their original order. For example, parents A with B with C give ["A", "B", "C"].
            // Callers such as SclClassTemplate.GetName depend on index 0 being the constructor.
            var aux = this.WithAnnotTypes.Select(a => a.GetName()).ToList();
            aux.Insert(0, this.Constr.GetName());
            return aux.ToArray();
        }

        #region Constructors

        /// <summary>
        /// This constructor validates its members and rejects null for either one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclClassParents(SclConstr constr, Sequence<SclWithAnnotType> withAnnotTypes)
            : this(MemberValidation(constr, withAnnotTypes) ? constr : default, withAnnotTypes, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclConstr constr, Sequence<SclWithAnnotType> withAnnotTypes)
        {
            // Only the first null member is reported, and Constr is checked before WithAnnotTypes.
            string argumentNull = constr == null ? "Constr" : withAnnotTypes == null ? "WithAnnotTypes" : null;
            if (argumentNull != null)
            {
                throw new ArgumentNullException(argumentNull, "SclClassParents must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SclClassParents(SclConstr constr, Sequence<SclWithAnnotType> withAnnotTypes, int __filler) : base(0)
        {
            this.Constr = constr;
            this.WithAnnotTypes = withAnnotTypes;
        }

        /// <summary>
        /// This is the same validation as the location-free constructor, but the source location is
        /// kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclClassParents(SclConstr constr, Sequence<SclWithAnnotType> withAnnotTypes, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(constr, withAnnotTypes) ? constr : default, withAnnotTypes)
        { }

        [ExcludeFromCodeCoverage]
        protected SclClassParents(ref LocationInfo locationInfo, SclConstr constr, Sequence<SclWithAnnotType> withAnnotTypes)
            : base(ref locationInfo, false)
        {
            this.Constr = constr;
            this.WithAnnotTypes = withAnnotTypes;
        }

        [ExcludeFromCodeCoverage]
        protected SclClassParents(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// This builds an error node from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclClassParents(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// This builds an error node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclClassParents(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SclClassParents(PlainAtom node) : base(node)
        { }
        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.ClassParents; } }
        #endregion

        #region Methods

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow declaration order: 0 is Constr and 1 is WithAnnotTypes. This
            // must stay consistent with SlotCount.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Constr);
                case 1:
                    return this.WithAnnotTypes.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #endregion

        #region Factory
        private static Factory47 factory;

        /// <summary>
        /// <see cref="SclClassParents"/> factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclClassParents, SclClassParents.Builder> Factory { get { return factory ?? (factory = new Factory47()); } }

        /// <summary>
        /// Produces a copy of this <see cref="SclClassParents"/> by replacing its members with provided values, when applicable.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclClassParents Copy(SclConstr constr = null, Sequence<SclWithAnnotType> withAnnotTypes = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the existing member, so Copy cannot be used to set Constr or
            // WithAnnotTypes to null. The result is registered with the copy tracker before it is
            // returned.
            var process_b40deb294d65418286244a7e1bcc440fResult = SclEmit.Instance.CreateClassParents(constr: constr ?? this.Constr, withAnnotTypes: withAnnotTypes ?? this.WithAnnotTypes);
            TrackCopy(process_b40deb294d65418286244a7e1bcc440fResult, trackerTokenSource);
            return process_b40deb294d65418286244a7e1bcc440fResult;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member is passed through the replacer context and a new node is emitted. The
            // original node is not modified.
            return SclEmit.Instance.CreateClassParents(constr: ctx.Apply(this.Constr), withAnnotTypes: ctx.Apply(this.WithAnnotTypes));
        }

        [ExcludeFromCodeCoverage]
        private class Factory47 : Factory<SclClassParents, SclClassParents.Builder>
        {
            protected override SclClassParents CreateErrorNode(ref LocationInfo location)
            {
                return new SclClassParents(ref location);
            }

            protected override SclClassParents CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclClassParents(text);
            }

            public override SclClassParents.Builder CreateBuilder(SclClassParents node)
            {
                return new SclClassParents.Builder(node);
            }
        }
        #endregion

        #region Serializer

        /// <summary>
        /// <see cref="SclClassParents"/> serializer delegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclClassParents>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SclClassParents node, SerializerContext ctx)
            {
                // The write order is part of the stored format and is mirrored by CreateObject.
                ctx.Write(node.Constr);
                node.WithAnnotTypes.Serialize(ctx);
            }

            protected override SclClassParents CreateObject(SerializerContext ctx)
            {
                // The members must be read in exactly the order WriteChildren writes them: Constr
                // first, then the with-types sequence. Reordering one side without the other
                // corrupts every stored node of this type.
                return new SclClassParents((SclConstr)ctx.Read(), Sequence<SclWithAnnotType>.Read(ctx), 0);
            }
        }
        #endregion

        #region Builder

        /// <summary>
        /// <see cref="SclClassParents"/> builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclClassParents>
        {
            #region Fields

            #region Member Fields

            private BaseBuilder.Member<SclConstr> constr;
            private Sequence<SclWithAnnotType> withAnnotTypes;
            private SequenceBuilder<SclWithAnnotType> withAnnotTypesBuilder;
            #endregion
            #endregion

            #region Constructors

            /// <summary>
            /// <see cref="Builder" /> constructor from zero or one original <see cref="SclClassParents"/> AST node.
            /// </summary>
            public Builder(SclClassParents origin = null)
                : base(origin)
            {
                // Without an origin the builder starts empty, and Constr must be set before Build
                // succeeds.
                if (origin != null)
                {
                    this.constr.Value = origin.Constr;
                    this.withAnnotTypes = origin.WithAnnotTypes;
                }
            }
            #endregion

            #region Overrides

            #region Properties

            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return SclConstants.ClassParents; } }
            #endregion

            #region Children Properties

            #region Property constr
            /// <summary>
            /// <see cref="SclConstr"/> member of <see cref="SclClassParents"/> AST node.
            /// </summary>
            /// <remarks>
            /// Throws an exception if accessed within value setter and became null.
            /// </remarks>
            [ExcludeFromCodeCoverage]
            public SclConstr Constr
            {
                get { return this.constr.Value; }
                set
                {
                    // Constr is required, so null is rejected here instead of failing later at
                    // build time.
                    this.constr.SetValue(value ?? throw new ArgumentNullException("value", "Constr value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets builder of <see cref="Constr"/> member as an instance of <paramref name="factory"/> builder type.
            /// </summary>
            /// <remarks>
            /// Creates default constr node builder and attaches it to this node builder if member is null or has no builder.
            /// Throws an exception if member is explicitly set to null or builder is of invalid type.
            /// </remarks>
            /// <param name="factory">Factory to create default constr node builder if needed.</param>
            /// <typeparam name="TNode"><see cref="SclConstr"/> constr type parameter.</typeparam>
            /// <typeparam name="TBuilder"><see cref="SclConstr"/> constr builder type parameter.</typeparam>
            /// <returns>constr member builder.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetConstrBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclConstr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<SclConstr, TNode, TBuilder>(factory, ref this.constr);
            }

            /// <summary>
            /// Gets builder of <see cref="Constr"/> member as an instance of <see cref="SclConstr.Builder"/> builder type.
            /// </summary>
            /// <remarks>
            /// Creates default constr node builder and attaches it to this node builder if member is null or has no builder.
            /// </remarks>
            /// <returns>constr member builder.</returns>
            [ExcludeFromCodeCoverage]
            public SclConstr.Builder GetConstrBuilder()
            {
                return GetConstrBuilder(SclConstr.Factory);
            }

            /// <summary>
            /// Sets builder of <see cref="Constr"/> member as an instance of <paramref name="builder"/> type.
            /// </summary>
            /// <param name="builder">builder to be set to constr member.</param>
            [ExcludeFromCodeCoverage]
            public void SetConstrBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclConstr
            {
                this.constr.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SclConstr> GetConstrSlot()
            {
                // The proxy reads and writes the builder's member field through a reference, so
                // changes made through the slot act on this builder.
                return CreateMemberProxy<SclClassParents.Builder, SclConstr>(this, static builder => ref builder.constr);
            }
            #endregion

            #region Property withAnnotTypes
            [ExcludeFromCodeCoverage]
            public SequenceBuilder<SclWithAnnotType> WithAnnotTypesBuilder { get { return withAnnotTypesBuilder ?? (withAnnotTypesBuilder = CreateSequenceBuilder(withAnnotTypes)); } }
            [ExcludeFromCodeCoverage]
            public Sequence<SclWithAnnotType> WithAnnotTypes
            {
                get { return this.withAnnotTypes; }
                set 
                {
                    this.withAnnotTypes = value;
                    SetModified();
                    // The cached sequence builder is discarded so that it cannot override the
                    // newly assigned sequence at build time. The next access to
                    // WithAnnotTypesBuilder starts again from the new value.
                    withAnnotTypesBuilder = null;
                }
            }
            #endregion
            #endregion

            /// <summary>
            /// Produces <see cref="SclClassParents"/> instance.
            /// </summary>
            /// <remarks>
            /// Throws an exception if some required child is missing.
            /// </remarks>
            [ExcludeFromCodeCoverage]
            protected override SclClassParents BuildImpl()
            {
                if (Origin != null)
                {
                    // When the builder started from an existing node, the result is a tracked copy
                    // of that node rather than a fresh node. Members that were not changed
                    // therefore keep the origin's values.
                    var process_ff97acccb9db49c8a0132b3e3a34d40fResult = Origin.Copy(constr: constr.GetValue(), withAnnotTypes: withAnnotTypesBuilder?.Build() ?? withAnnotTypes, trackerTokenSource: CopyTrackerToken);
                    return process_ff97acccb9db49c8a0132b3e3a34d40fResult;
                }

                // A null required member surfaces from SclEmit as an ArgumentNullException. It is
                // rethrown as the builder's missing-member exception.
                try
                {
                    var process_ff97acccb9db49c8a0132b3e3a34d40fResult = SclEmit.Instance.ClassParents(constr.GetValue(), withAnnotTypesBuilder?.Build() ?? withAnnotTypes);
                    return process_ff97acccb9db49c8a0132b3e3a34d40fResult;
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
    }

    /// <summary>
    /// This node holds the class template: optional early definitions, the required parents, and an
    /// optional body.
    /// </summary>
    public class SclClassTemplate : SclCompound
    {
        /// <summary>
        /// The node name for <see cref="SclClassTemplate"/>
        /// </summary>
        public const string NodeName = "ClassTemplate";

        /// <summary>
        /// The serializer identifies this node type by this key, so it must stay unique and
        /// unchanged for stored data to remain readable.
        /// </summary>
        private const long uniqueKey = 637641007458342028L;

        /// <summary>
        /// <see cref="EarlyDefs"/> member.
        /// </summary>
        public readonly Option<SclEarlyDefs> EarlyDefs;

        /// <summary>
        /// <see cref="ClassParents"/> member.
        /// </summary>
        public readonly SclClassParents ClassParents;

        /// <summary>
        /// <see cref="TemplateBody"/> member.
        /// </summary>
        public readonly Option<SclTemplateBody> TemplateBody;
        public string[] GetNames()
        {
            // The template takes its names entirely from its parents.
            return this.ClassParents.GetNames();
        }
        /// <summary>
        /// This returns the name of the parent constructor, which is always first in GetNames.
        /// FirstOrDefault returns null only if that list is empty.
        /// </summary>
        public override string GetName()
        {
            return this.ClassParents.GetNames().FirstOrDefault();
        }

        #region Constructors

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclClassParents classParents)
        {
            // ClassParents is the only required member here. EarlyDefs and TemplateBody are
            // Options and may be empty.
            string argumentNull = classParents == null ? "ClassParents" : null;
            if (argumentNull != null)
            {
                throw new ArgumentNullException(argumentNull, "SclClassTemplate must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SclClassTemplate(Option<SclEarlyDefs> earlyDefs, SclClassParents classParents, Option<SclTemplateBody> templateBody, int __filler) : base(0)
        {
            this.EarlyDefs = earlyDefs;
            this.ClassParents = classParents;
            this.TemplateBody = templateBody;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclClassTemplate(Option<SclEarlyDefs> earlyDefs, SclClassParents classParents, Option<SclTemplateBody> templateBody)
            : this(earlyDefs, MemberValidation(classParents) ? classParents : default, templateBody, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclClassTemplate(Option<SclEarlyDefs> earlyDefs, SclClassParents classParents, Option<SclTemplateBody> templateBody, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, earlyDefs, MemberValidation(classParents) ? classParents : default, templateBody)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclClassTemplate(ref LocationInfo locationInfo, Option<SclEarlyDefs> earlyDefs, SclClassParents classParents, Option<SclTemplateBody> templateBody)
            : base(ref locationInfo, false)
        {
            this.EarlyDefs = earlyDefs;
            this.ClassParents = classParents;
            this.TemplateBody = templateBody;
        }

        [ExcludeFromCodeCoverage]
        protected SclClassTemplate(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SclClassTemplate(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SclClassTemplate(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SclClassTemplate(PlainAtom node) : base(node)
        { }
        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.ClassTemplate; } }
        #endregion

        #region Methods

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot order is EarlyDefs, ClassParents, TemplateBody. An empty Option still
                // occupies its index, so SlotCount stays 3.
                case 0:
                    return this.EarlyDefs.Fill(ref slot);
                case 1:
                    return slot.Fill(this.ClassParents);
                case 2:
                    return this.TemplateBody.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion

        #region Factory
        private static Factory48 factory;

        /// <summary>
        /// <see cref="SclClassTemplate"/> factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclClassTemplate, SclClassTemplate.Builder> Factory { get { return factory ?? (factory = new Factory48()); } }

        /// <summary>
        /// Produces a copy of this <see cref="SclClassTemplate"/> by replacing its members with provided values, when applicable.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclClassTemplate Copy(Option<SclEarlyDefs>? earlyDefs = default, SclClassParents classParents = null, Option<SclTemplateBody>? templateBody = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The Option parameters are nullable so that "not given" (null) can be told apart from
            // an explicitly empty Option. Passing an empty Option clears the member, while leaving
            // the argument out keeps the current one. classParents has no such distinction, so it
            // can only be replaced, never cleared.
            var process_e0cf08ceb5214c81be9a9d6fcfe81c87Result = SclEmit.Instance.CreateClassTemplate(earlyDefs: earlyDefs.HasValue ? earlyDefs.Value : this.EarlyDefs, classParents: classParents ?? this.ClassParents, templateBody: templateBody.HasValue ? templateBody.Value : this.TemplateBody);
            TrackCopy(process_e0cf08ceb5214c81be9a9d6fcfe81c87Result, trackerTokenSource);
            return process_e0cf08ceb5214c81be9a9d6fcfe81c87Result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The optional members go through the context as Options, so an empty member stays
            // empty in the replacement.
            return SclEmit.Instance.CreateClassTemplate(earlyDefs: ctx.Apply(this.EarlyDefs), classParents: ctx.Apply(this.ClassParents), templateBody: ctx.Apply(this.TemplateBody));
        }

        [ExcludeFromCodeCoverage]
        private class Factory48 : Factory<SclClassTemplate, SclClassTemplate.Builder>
        {
            protected override SclClassTemplate CreateErrorNode(ref LocationInfo location)
            {
                return new SclClassTemplate(ref location);
            }

            protected override SclClassTemplate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclClassTemplate(text);
            }

            public override SclClassTemplate.Builder CreateBuilder(SclClassTemplate node)
            {
                return new SclClassTemplate.Builder(node);
            }
        }
        #endregion

        #region Serializer

        /// <summary>
        /// <see cref="SclClassTemplate"/> serializer delegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclClassTemplate>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SclClassTemplate node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: early definitions,
                // parents, then body.
                node.EarlyDefs.Serialize(ctx);
                ctx.Write(node.ClassParents);
                node.TemplateBody.Serialize(ctx);
            }

            protected override SclClassTemplate CreateObject(SerializerContext ctx)
            {
                // Each value is read in the same order it was written. The filler constructor
                // stores the values without re-validating them.
                return new SclClassTemplate(Option<SclEarlyDefs>.Read(ctx), (SclClassParents)ctx.Read(), Option<SclTemplateBody>.Read(ctx), 0);
            }
        }
        #endregion

        #region Builder

        /// <summary>
        /// <see cref="SclClassTemplate"/> builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclClassTemplate>
        {
            #region Fields

            #region Member Fields

            private BaseBuilder.Member<SclEarlyDefs> earlyDefs;
            private BaseBuilder.Member<SclClassParents> classParents;
            private BaseBuilder.Member<SclTemplateBody> templateBody;
            #endregion
            #endregion

            #region Constructors

            /// <summary>
            /// <see cref="Builder" /> constructor from zero or one original <see cref="SclClassTemplate"/> AST node.
            /// </summary>
            public Builder(SclClassTemplate origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Members are copied only when present, so an absent member stays unset in the
                    // builder.
                    if (origin.EarlyDefs.HasValue)
                    {
                        this.earlyDefs.Value = origin.EarlyDefs.Value;
                    }

                    this.classParents.Value = origin.ClassParents;
                    if (origin.TemplateBody.HasValue)
                    {
                        this.templateBody.Value = origin.TemplateBody.Value;
                    }
                }
            }
            #endregion

            #region Overrides

            #region Properties

            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return SclConstants.ClassTemplate; } }
            #endregion

            #region Children Properties

            #region Property earlyDefs
            /// <summary>
            /// <see cref="SclEarlyDefs"/> member of <see cref="SclClassTemplate"/> AST node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public SclEarlyDefs EarlyDefs
            {
                get { return this.earlyDefs.Value; }
                set
                {
                    // EarlyDefs is optional, so null is accepted and leads to an empty Option when
                    // built.
                    this.earlyDefs.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets builder of <see cref="EarlyDefs"/> member as an instance of <paramref name="factory"/> builder type.
            /// </summary>
            /// <remarks>
            /// Creates default earlyDefs node builder and attaches it to this node builder if member is null or has no builder.
            /// </remarks>
            /// <param name="factory">Factory to create default earlyDefs node builder if needed.</param>
            /// <typeparam name="TNode"><see cref="SclEarlyDefs"/> earlyDefs type parameter.</typeparam>
            /// <typeparam name="TBuilder"><see cref="SclEarlyDefs"/> earlyDefs builder type parameter.</typeparam>
            /// <returns>earlyDefs member builder.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetEarlyDefsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclEarlyDefs
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<SclEarlyDefs, TNode, TBuilder>(factory, ref this.earlyDefs);
            }

            /// <summary>
            /// Gets builder of <see cref="EarlyDefs"/> member as an instance of <see cref="SclEarlyDefs.Builder"/> builder type.
            /// </summary>
            /// <remarks>
            /// Creates default earlyDefs node builder and attaches it to this node builder if member is null or has no builder.
            /// </remarks>
            /// <returns>earlyDefs member builder.</returns>
            [ExcludeFromCodeCoverage]
            public SclEarlyDefs.Builder GetEarlyDefsBuilder()
            {
                return GetEarlyDefsBuilder(SclEarlyDefs.Factory);
            }

            /// <summary>
            /// Sets builder of <see cref="EarlyDefs"/> member as an instance of <paramref name="builder"/> type.
            /// </summary>
            /// <param name="builder">builder to be set to earlyDefs member.</param>
            [ExcludeFromCodeCoverage]
            public void SetEarlyDefsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclEarlyDefs
            {
                this.earlyDefs.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SclEarlyDefs> GetEarlyDefsSlot()
            {
                return CreateMemberProxy<SclClassTemplate.Builder, SclEarlyDefs>(this, static builder => ref builder.earlyDefs);
            }
            #endregion

            #region Property classParents
            /// <summary>
            /// <see cref="SclClassParents"/> member of <see cref="SclClassTemplate"/> AST node.
            /// </summary>
            /// <remarks>
            /// Throws an exception if accessed within value setter and became null.
            /// </remarks>
            [ExcludeFromCodeCoverage]
            public SclClassParents ClassParents
            {
                get { return this.classParents.Value; }
                set
                {
                    // ClassParents is required, so null is rejected immediately.
                    this.classParents.SetValue(value ?? throw new ArgumentNullException("value", "ClassParents value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets builder of <see cref="ClassParents"/> member as an instance of <paramref name="factory"/> builder type.
            /// </summary>
            /// <remarks>
            /// Creates default classParents node builder and attaches it to this node builder if member is null or has no builder.
            /// Throws an exception if member is explicitly set to null or builder is of invalid type.
            /// </remarks>
            /// <param name="factory">Factory to create default classParents node builder if needed.</param>
            /// <typeparam name="TNode"><see cref="SclClassParents"/> classParents type parameter.</typeparam>
            /// <typeparam name="TBuilder"><see cref="SclClassParents"/> classParents builder type parameter.</typeparam>
            /// <returns>classParents member builder.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetClassParentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclClassParents
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<SclClassParents, TNode, TBuilder>(factory, ref this.classParents);
            }

            /// <summary>
            /// Gets builder of <see cref="ClassParents"/> member as an instance of <see cref="SclClassParents.Builder"/> builder type.
            /// </summary>
            /// <remarks>
            /// Creates default classParents node builder and attaches it to this node builder if member is null or has no builder.
            /// </remarks>
            /// <returns>classParents member builder.</returns>
            [ExcludeFromCodeCoverage]
            public SclClassParents.Builder GetClassParentsBuilder()
            {
                return GetClassParentsBuilder(SclClassParents.Factory);
            }

            /// <summary>
            /// Sets builder of <see cref="ClassParents"/> member as an instance of <paramref name="builder"/> type.
            /// </summary>
            /// <param name="builder">builder to be set to classParents member.</param>
            [ExcludeFromCodeCoverage]
            public void SetClassParentsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclClassParents
            {
                this.classParents.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SclClassParents> GetClassParentsSlot()
            {
                return CreateMemberProxy<SclClassTemplate.Builder, SclClassParents>(this, static builder => ref builder.classParents);
            }
            #endregion

            #region Property templateBody
            /// <summary>
            /// <see cref="SclTemplateBody"/> member of <see cref="SclClassTemplate"/> AST node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public SclTemplateBody TemplateBody
            {
                get { return this.templateBody.Value; }
                set
                {
                    // TemplateBody is optional, so null is accepted.
                    this.templateBody.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets builder of <see cref="TemplateBody"/> member as an instance of <paramref name="factory"/> builder type.
            /// </summary>
            /// <remarks>
            /// Creates default templateBody node builder and attaches it to this node builder if member is null or has no builder.
            /// </remarks>
            /// <param name="factory">Factory to create default templateBody node builder if needed.</param>
            /// <typeparam name="TNode"><see cref="SclTemplateBody"/> templateBody type parameter.</typeparam>
            /// <typeparam name="TBuilder"><see cref="SclTemplateBody"/> templateBody builder type parameter.</typeparam>
            /// <returns>templateBody member builder.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetTemplateBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclTemplateBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<SclTemplateBody, TNode, TBuilder>(factory, ref this.templateBody);
            }

            /// <summary>
            /// Gets builder of <see cref="TemplateBody"/> member as an instance of <see cref="SclTemplateBody.Builder"/> builder type.
            /// </summary>
            /// <remarks>
            /// Creates default templateBody node builder and attaches it to this node builder if member is null or has no builder.
            /// </remarks>
            /// <returns>templateBody member builder.</returns>
            [ExcludeFromCodeCoverage]
            public SclTemplateBody.Builder GetTemplateBodyBuilder()
            {
                return GetTemplateBodyBuilder(SclTemplateBody.Factory);
            }

            /// <summary>
            /// Sets builder of <see cref="TemplateBody"/> member as an instance of <paramref name="builder"/> type.
            /// </summary>
            /// <param name="builder">builder to be set to templateBody member.</param>
            [ExcludeFromCodeCoverage]
            public void SetTemplateBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclTemplateBody
            {
                this.templateBody.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SclTemplateBody> GetTemplateBodySlot()
            {
                return CreateMemberProxy<SclClassTemplate.Builder, SclTemplateBody>(this, static builder => ref builder.templateBody);
            }
            #endregion
            #endregion

            /// <summary>
            /// Produces <see cref="SclClassTemplate"/> instance.
            /// </summary>
            /// <remarks>
            /// Throws an exception if some required child is missing.
            /// </remarks>
            [ExcludeFromCodeCoverage]
            protected override SclClassTemplate BuildImpl()
            {
                if (Origin != null)
                {
                    // Casting to Option produces a non-null argument, so Copy always takes the
                    // builder's current state for these members, even when that state is empty. A
                    // builder, when present, wins over the plain value.
                    var process_200a443992684d74b866ea19add6d8ffResult = Origin.Copy(earlyDefs: (Option<SclEarlyDefs>)(((IBuilder<SclEarlyDefs>)earlyDefs.Builder)?.Build() ?? earlyDefs.Value), classParents: classParents.GetValue(), templateBody: (Option<SclTemplateBody>)(((IBuilder<SclTemplateBody>)templateBody.Builder)?.Build() ?? templateBody.Value), trackerTokenSource: CopyTrackerToken);
                    return process_200a443992684d74b866ea19add6d8ffResult;
                }

                try
                {
                    // classParents is passed positionally because it is required. The optional
                    // members are passed by name, with a member's builder output taking precedence
                    // over its stored value.
                    var process_200a443992684d74b866ea19add6d8ffResult = SclEmit.Instance.ClassTemplate(classParents.GetValue(), earlyDefs: ((IBuilder<SclEarlyDefs>)earlyDefs.Builder)?.Build() ?? earlyDefs.Value, templateBody: ((IBuilder<SclTemplateBody>)templateBody.Builder)?.Build() ?? templateBody.Value);
                    return process_200a443992684d74b866ea19add6d8ffResult;
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
    }
}
