/*
 * Defines syntax-tree nodes for Python assignment targets. There is an abstract
 * subscript/attribute target base with one dotted-name form, and an abstract single-target base
 * with a plain-name form and a parenthesized form. Each concrete node keeps its children in
 * readonly fields, rejects null children in its internal constructors, exposes children by index
 * through GetSlot and SlotCount, and rebuilds itself through PyEmit when copied or replaced. A
 * lazily cached Factory makes error nodes and Builders, and Builders gather members and produce a
 * node in BuildImpl. A MEF-exported Serializer per node writes children in slot order and reads
 * them back in that order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    ///<summary>
    /// This node represents the  SingleSubscriptAttributeTarget [SingleSubscriptAttributeTarget]:
    ///</summary>
    public abstract class PySingleSubscriptAttributeTarget : PyCompound
    {
        /// <summary>
        /// Grammar name of this abstract category; each concrete subclass declares its own NodeName
        /// constant, which hides this one.
        /// </summary>
        public const string NodeName = "SingleSubscriptAttributeTarget";

        /// <summary>
        /// The Int32 argument only selects this overload; it forwards to the base filler
        /// constructor so derived nodes can set their fields without a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySingleSubscriptAttributeTarget(Int32 __filler) : base(0)
        {
        }

        /// <summary>
        /// Passes location and error flag straight through; derived nodes use it both for
        /// well-formed nodes (isError false) and for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySingleSubscriptAttributeTarget(ref LocationInfo locationInfo, Boolean isError) : base(ref
            locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySingleSubscriptAttributeTarget(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Shorthand that always marks the node as an error node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySingleSubscriptAttributeTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySingleSubscriptAttributeTarget(PlainAtom node) : base(node)
        {
        }
    }

    ///<summary>
    /// This node represents the SingleSubsAttribTargetDot production:
    /// ```
    /// SingleSubsAttribTargetDot: T_PRIMARYDOTNAME (Single_SUBS_TRAILER)*
    /// ```
    ///</summary>
    public class PySingleSubsAttribTargetDot : PySingleSubscriptAttributeTarget
    {
        /// <summary>
        /// The only child, assigned once in a constructor; a different target needs a new node
        /// through Copy, Replace or the Builder.
        /// </summary>
        public readonly PyTPrimaryDotName TPrimaryDotName;
        public const string NodeName = "SingleSubsAttribTargetDot";

        /// <summary>
        /// Delegates to the dotted-name child, so this target reports that child's name.
        /// </summary>
        public override string GetName()
        {
            return TPrimaryDotName.GetName();
        }

        /// <summary>
        /// MemberValidation runs while the arguments of the chained call are evaluated, so a null
        /// child throws before any field is set. Because validation returns true or throws, the
        /// conditional never passes null on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySingleSubsAttribTargetDot(PyTPrimaryDotName tPrimaryDotName) : this(
            MemberValidation(tPrimaryDotName) ? tPrimaryDotName : null, 0)
        {
        }

        /// <summary>
        /// The ??= chain lets the first null member, in declaration order, name the
        /// ArgumentNullException parameter; with no null member context stays null and the method
        /// returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(PyTPrimaryDotName tPrimaryDotName)
        {
            string context = null;
            context ??= tPrimaryDotName == null ? "TPrimaryDotName" : null;
            if (context != null) { throw new ArgumentNullException(context, "PySingleSubsAttribTargetDot must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Constructor with no validation, selected by the unused filler; the serializer's
        /// CreateObject uses it, so the child read from the stream is stored without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySingleSubsAttribTargetDot(PyTPrimaryDotName tPrimaryDotName, Int32 __filler) : base(0)
        {
            TPrimaryDotName = tPrimaryDotName;
        }

        /// <summary>
        /// Same validation as the location-free constructor, then records the source location
        /// through the protected overload, which passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySingleSubsAttribTargetDot(PyTPrimaryDotName tPrimaryDotName, ref LocationInfo locationInfo) : this(
            ref locationInfo, MemberValidation(tPrimaryDotName) ? tPrimaryDotName : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySingleSubsAttribTargetDot(ref LocationInfo locationInfo, PyTPrimaryDotName tPrimaryDotName) : base(
            ref locationInfo, false)
        {
            TPrimaryDotName = tPrimaryDotName;
        }

        /// <summary>
        /// Lets derived classes choose the error flag; the child field is left unset here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySingleSubsAttribTargetDot(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo,
            isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms with no child set; Factory288 uses it for
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PySingleSubsAttribTargetDot(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location with isError fixed to true; Factory288 uses it for
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PySingleSubsAttribTargetDot(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySingleSubsAttribTargetDot(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// The Builder reports the same PyConstants value as its TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 AstType => PyConstants.SingleSubsAttribTargetDot;

        /// <summary>
        /// Maps slot indexes to children. Index 0 is the only valid one, matching SlotCount of 1,
        /// and any other index throws ArgumentException; adding a child means extending this
        /// switch, SlotCount and the serializer together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(TPrimaryDotName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount => 1;

        /// <summary>
        /// Created on first access and cached in the static field below, so later reads return the
        /// same Factory288 instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static public Factory<PySingleSubsAttribTargetDot, PySingleSubsAttribTargetDot.Builder> Factory =>
            factory ??= new Factory288();

        static Factory<PySingleSubsAttribTargetDot, PySingleSubsAttribTargetDot.Builder> factory;


        /// <summary>
        /// Passes the optional tPrimary and dotName overrides, plus the tracker source, to the
        /// child's own Copy. It wraps the result in a new node and records the copy with TrackCopy.
        /// Unlike the sibling nodes, the child is always copied here rather than reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySingleSubsAttribTargetDot Copy(
            PyTPrimary tPrimary = null,
            PyDotName dotName = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PySingleSubsAttribTargetDot tree = PyEmit.Instance.CreateSingleSubsAttribTargetDot(
                (TPrimaryDotName.Copy(
                    tPrimary, dotName, trackerTokenSource)));

            TrackCopy(tree, trackerTokenSource);

            return tree;
        }

        /// <summary>
        /// Applies the replacer context to the child and emits a new node from the result; this
        /// node itself is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateSingleSubsAttribTargetDot(
                (ctx.Apply(TPrimaryDotName)));
        }

        /// <summary>
        /// Supplies error nodes from a location or from raw text, and a Builder seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory288 : Factory<PySingleSubsAttribTargetDot, PySingleSubsAttribTargetDot.Builder>
        {
            protected override PySingleSubsAttribTargetDot CreateErrorNode(ref LocationInfo location) => new
                PySingleSubsAttribTargetDot(ref location);

            protected override PySingleSubsAttribTargetDot CreateErrorNode(Sequence<PlainAtom> text) => new
                PySingleSubsAttribTargetDot(text);

            public override PySingleSubsAttribTargetDot.Builder CreateBuilder(PySingleSubsAttribTargetDot node) =>
                new Builder(node);
        }

        /// <summary>
        /// The Export attribute registers this serializer as an ISerializerDelegate for MEF
        /// composition, so it can be discovered without an explicit registration call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PySingleSubsAttribTargetDot>
        {
            /// <summary>
            /// Identifies this node type in serialized data; each node type in this document
            /// returns its own constant.
            /// </summary>
            public override Int64 Key => uniqueKey;

            /// <summary>
            /// Writes the single child; CreateObject reads it back from the same position.
            /// </summary>
            protected override void WriteChildren(PySingleSubsAttribTargetDot node, SerializerContext ctx)
            {
                ctx.Write(node.TPrimaryDotName);
            }

            /// <summary>
            /// Uses the filler constructor, so reading applies no null validation and no location.
            /// </summary>
            protected override PySingleSubsAttribTargetDot CreateObject(SerializerContext ctx) => new
                PySingleSubsAttribTargetDot((PyTPrimaryDotName)ctx.Read(), 0);
        }

        private const Int64 uniqueKey = 638309936253144880L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PySingleSubsAttribTargetDot>
        {
            /// <summary>
            /// When seeded from a node, the member starts with that node's child, so building
            /// without changes reproduces it.
            /// </summary>
            public Builder(PySingleSubsAttribTargetDot origin = null) : base(origin)
            {
                if (origin != null)
                {
                    tPrimaryDotName.Value = origin.TPrimaryDotName;
                }
            }

            public override Int32 TypeId => PyConstants.SingleSubsAttribTargetDot;

            public PyTPrimaryDotName TPrimaryDotName
            {
                get => tPrimaryDotName.Value;
                // Null is rejected with ArgumentNullException; SetValue also receives this builder
                // along with the new value.
                set => tPrimaryDotName.SetValue(value ?? throw new ArgumentNullException("value", "TPrimaryDotName value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder for the child, created through the given factory and held
            /// in the same member slot.
            /// </summary>
            public TBuilder GetTPrimaryDotNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyTPrimaryDotName
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((IBaseBuilder)this).GetBuilder(factory, ref tPrimaryDotName);

            /// <summary>
            /// Convenience overload that uses the default PyTPrimaryDotName factory.
            /// </summary>
            public PyTPrimaryDotName.Builder GetTPrimaryDotNameBuilder() =>
                GetTPrimaryDotNameBuilder(PyTPrimaryDotName.Factory);

            public void SetTPrimaryDotNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyTPrimaryDotName => SetBuilder(builder, ref tPrimaryDotName);

            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes this
            /// builder's own member rather than a copy of it.
            /// </summary>
            public MemberProxy<PyTPrimaryDotName> GetTPrimaryDotNameSlot() => CreateMemberProxy<Builder, PyTPrimaryDotName>(this,
                member => ref member.tPrimaryDotName);

            private Member<PyTPrimaryDotName> tPrimaryDotName;

            /// <summary>
            /// Always emits a fresh node from the member's current value, whether or not the
            /// builder was seeded. An ArgumentNullException raised on the way is rethrown as the
            /// exception from GetMissingMemberException.
            /// </summary>
            protected override PySingleSubsAttribTargetDot BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.SingleSubsAttribTargetDot((tPrimaryDotName.GetValue()));
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    ///<summary>
    /// This node represents the  SingleTarget [SingleTarget]:
    ///</summary>
    public abstract class PySingleTarget : PyCompound
    {
        public const string NodeName = "SingleTarget";

        [ExcludeFromCodeCoverage]
        protected PySingleTarget(Int32 __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySingleTarget(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySingleTarget(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySingleTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySingleTarget(PlainAtom node) : base(node)
        {
        }
    }

    ///<summary>
    /// This node represents the SingleTargetName production:
    /// ```
    /// SingleTargetName: NAME
    /// ```
    ///</summary>
    public class PySingleTargetName : PySingleTarget
    {
        /// <summary>
        /// Sole child; GetName reports its name.
        /// </summary>
        public readonly PyName Name;
        public const string NodeName = "SingleTargetName";

        public override string GetName()
        {
            return Name.GetName();
        }

        /// <summary>
        /// Same validate-then-chain pattern: a null name throws before the field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySingleTargetName(PyName name) : this(MemberValidation(name) ? name : null, 0)
        {
        }

        /// <summary>
        /// Only one member to check, so a null name always reports the parameter as "Name".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(PyName name)
        {
            string context = null;
            context ??= name == null ? "Name" : null;
            if (context != null) { throw new ArgumentNullException(context, "PySingleTargetName must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Constructor with no validation; the serializer's CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySingleTargetName(PyName name, Int32 __filler) : base(0)
        {
            Name = name;
        }

        /// <summary>
        /// Validates, then records the location through the protected overload with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySingleTargetName(PyName name, ref LocationInfo locationInfo) : this(ref locationInfo,
            MemberValidation(name) ? name : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySingleTargetName(ref LocationInfo locationInfo, PyName name) : base(ref locationInfo, false)
        {
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected PySingleTargetName(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySingleTargetName(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySingleTargetName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySingleTargetName(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType => PyConstants.SingleTargetName;

        /// <summary>
        /// Index 0 yields Name; any other index throws ArgumentException, consistent with SlotCount
        /// of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount => 1;

        /// <summary>
        /// Lazily created and cached, like the other node factories in this document.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static public Factory<PySingleTargetName, PySingleTargetName.Builder> Factory =>
            factory ??= new Factory289();

        static Factory<PySingleTargetName, PySingleTargetName.Builder> factory;


        /// <summary>
        /// Casting to object makes this a reference comparison, bypassing any == operator PyName
        /// might define. A null argument keeps the current Name: Copy() gives a new node sharing
        /// the same Name instance, and Copy(other) swaps only the name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySingleTargetName Copy(
            PyName name = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PySingleTargetName tree = PyEmit.Instance.CreateSingleTargetName(
                ((object)name == null ? Name : name));

            TrackCopy(tree, trackerTokenSource);

            return tree;
        }

        /// <summary>
        /// Applies the replacer context to Name and emits a new node; the original node is
        /// untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateSingleTargetName(
                (ctx.Apply(Name)));
        }

        /// <summary>
        /// Supplies error nodes and a seeded Builder, like Factory288.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory289 : Factory<PySingleTargetName, PySingleTargetName.Builder>
        {
            protected override PySingleTargetName CreateErrorNode(ref LocationInfo location) => new
                PySingleTargetName(ref location);

            protected override PySingleTargetName CreateErrorNode(Sequence<PlainAtom> text) => new
                PySingleTargetName(text);

            public override PySingleTargetName.Builder CreateBuilder(PySingleTargetName node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PySingleTargetName>
        {
            public override Int64 Key => uniqueKey;

            /// <summary>
            /// The single child is written; CreateObject reads it back into the filler constructor.
            /// </summary>
            protected override void WriteChildren(PySingleTargetName node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
            }

            protected override PySingleTargetName CreateObject(SerializerContext ctx) => new
                PySingleTargetName((PyName)ctx.Read(), 0);
        }

        /// <summary>
        /// Returned as this serializer's Key; it differs from the keys of the other two concrete
        /// nodes in this document.
        /// </summary>
        private const Int64 uniqueKey = 638309936253146280L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PySingleTargetName>
        {
            /// <summary>
            /// This builder keeps Name in a plain field rather than a Member wrapper, so no
            /// nested-builder accessors exist for it.
            /// </summary>
            public Builder(PySingleTargetName origin = null) : base(origin)
            {
                if (origin != null)
                {
                    name = origin.Name;
                }
            }

            public override Int32 TypeId => PyConstants.SingleTargetName;

            public PyName Name
            {
                get => name;
                // Null is accepted only when the builder has an Origin, because BuildImpl then
                // passes it to Copy, which keeps the original Name. With no Origin there would be
                // nothing to fall back on, so the setter throws. Each accepted assignment marks
                // the builder modified.
                set
                {
                    // Enforcing the creation of nodes only through a builder (see CreateBuilder in factory object) 
                    // and protect the node from null values (or empty tokens).
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Name value can't be null.");
                    }
                    name = value;
                    SetModified();
                }
            }

            private PyName name;

            /// <summary>
            /// A seeded builder copies its origin, so an unset or null name keeps the original. For
            /// example, a builder from a node named x with Name set to y yields a new node named y,
            /// tracked with CopyTrackerToken. An unseeded builder emits directly, and a missing
            /// name becomes a missing-member exception.
            /// </summary>
            protected override PySingleTargetName BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(name, CopyTrackerToken);
                }

                try
                {
                    return PyEmit.Instance.SingleTargetName(name);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    ///<summary>
    /// This node represents the SingleTargetPSingle production:
    /// ```
    /// SingleTargetPSingle: LPAR SingleTarget RPAR
    /// ```
    ///</summary>
    public class PySingleTargetPSingle : PySingleTarget
    {
        /// <summary>
        /// Opening parenthesis token, kept so the parenthesized form keeps its punctuation.
        /// </summary>
        public readonly PyPunctuator Lpar;
        /// <summary>
        /// The inner target is itself a PySingleTarget, so it may be another parenthesized target,
        /// as in ((x)).
        /// </summary>
        public readonly PySingleTarget SingleTarget;
        public readonly PyPunctuator Rpar;
        public const string NodeName = "SingleTargetPSingle";

        /// <summary>
        /// Delegates to the inner target, so ((x)) reports x through every level of parentheses.
        /// </summary>
        public override string GetName()
        {
            return SingleTarget.GetName();
        }

        /// <summary>
        /// Only lpar sits behind the conditional, but MemberValidation checks all three arguments
        /// before the chained constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySingleTargetPSingle(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar) : this(
            MemberValidation(lpar, singleTarget, rpar) ? lpar : null, singleTarget, rpar, 0)
        {
        }

        /// <summary>
        /// Order matters: if both Lpar and Rpar are null, the exception names Lpar, because ??=
        /// keeps the first non-null context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar)
        {
            string context = null;
            context ??= lpar == null ? "Lpar" : null;
            context ??= singleTarget == null ? "SingleTarget" : null;
            context ??= rpar == null ? "Rpar" : null;
            if (context != null) { throw new ArgumentNullException(context, "PySingleTargetPSingle must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Constructor with no validation; the serializer passes the three values it read straight
        /// into it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySingleTargetPSingle(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar,
            Int32 __filler) : base(0)
        {
            Lpar = lpar;
            SingleTarget = singleTarget;
            Rpar = rpar;
        }

        /// <summary>
        /// Validates all three members, then records the location through the protected overload
        /// with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySingleTargetPSingle(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar,
            ref LocationInfo locationInfo) : this(ref locationInfo,
            MemberValidation(lpar, singleTarget, rpar) ? lpar : null, singleTarget, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySingleTargetPSingle(ref LocationInfo locationInfo, PyPunctuator lpar, PySingleTarget singleTarget,
            PyPunctuator rpar) : base(ref locationInfo, false)
        {
            Lpar = lpar;
            SingleTarget = singleTarget;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected PySingleTargetPSingle(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo,
            isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySingleTargetPSingle(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySingleTargetPSingle(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySingleTargetPSingle(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType => PyConstants.SingleTargetPSingle;

        /// <summary>
        /// Slot order follows source order: 0 is Lpar, 1 is SingleTarget and 2 is Rpar, matching
        /// SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Lpar);
                case 1:
                    return slot.Fill(SingleTarget);
                case 2:
                    return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount => 3;

        /// <summary>
        /// Lazily created and cached, like the other node factories in this document.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static public Factory<PySingleTargetPSingle, PySingleTargetPSingle.Builder> Factory =>
            factory ??= new Factory290();

        static Factory<PySingleTargetPSingle, PySingleTargetPSingle.Builder> factory;


        /// <summary>
        /// Only the inner target can be overridden; the same Lpar and Rpar instances are reused in
        /// the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySingleTargetPSingle Copy(
            PySingleTarget singleTarget = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PySingleTargetPSingle tree = PyEmit.Instance.CreateSingleTargetPSingle(
                Lpar,
                (singleTarget ?? SingleTarget),
                Rpar);

            TrackCopy(tree, trackerTokenSource);

            return tree;
        }

        /// <summary>
        /// All three children pass through the replacer context, so the parentheses can change here
        /// even though Copy cannot change them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateSingleTargetPSingle(
                (ctx.Apply(Lpar)),
                (ctx.Apply(SingleTarget)),
                (ctx.Apply(Rpar)));
        }

        [ExcludeFromCodeCoverage]
        private class Factory290 : Factory<PySingleTargetPSingle, PySingleTargetPSingle.Builder>
        {
            protected override PySingleTargetPSingle CreateErrorNode(ref LocationInfo location) => new
                PySingleTargetPSingle(ref location);

            protected override PySingleTargetPSingle CreateErrorNode(Sequence<PlainAtom> text) => new
                PySingleTargetPSingle(text);

            public override PySingleTargetPSingle.Builder CreateBuilder(PySingleTargetPSingle node) =>
                new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PySingleTargetPSingle>
        {
            public override Int64 Key => uniqueKey;

            /// <summary>
            /// Writes in slot order: Lpar, SingleTarget, Rpar.
            /// </summary>
            protected override void WriteChildren(PySingleTargetPSingle node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.SingleTarget);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the three Read calls consume values in the
            /// order WriteChildren wrote them.
            /// </summary>
            protected override PySingleTargetPSingle CreateObject(SerializerContext ctx) => new
                PySingleTargetPSingle((PyPunctuator)ctx.Read(), (PySingleTarget)ctx.Read(), (PyPunctuator)ctx.Read(),
                    0);
        }

        private const Int64 uniqueKey = 638309936253147340L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PySingleTargetPSingle>
        {
            /// <summary>
            /// Only the inner target is carried over from the origin; this builder has no members
            /// for the parentheses.
            /// </summary>
            public Builder(PySingleTargetPSingle origin = null) : base(origin)
            {
                if (origin != null)
                {
                    singleTarget.Value = origin.SingleTarget;
                }
            }

            public override Int32 TypeId => PyConstants.SingleTargetPSingle;

            public PySingleTarget SingleTarget
            {
                get => singleTarget.Value;
                // Null is rejected with ArgumentNullException even for seeded builders, unlike the
                // Name setter of PySingleTargetName.
                set => singleTarget.SetValue(value ?? throw new ArgumentNullException("value", "SingleTarget value can't be null."), this);
            }

            public TBuilder GetSingleTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PySingleTarget
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref singleTarget);

            public void SetSingleTargetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PySingleTarget => SetBuilder(builder, ref singleTarget);

            public MemberProxy<PySingleTarget> GetSingleTargetSlot() => CreateMemberProxy<Builder, PySingleTarget>(this,
                member => ref member.singleTarget);

            private Member<PySingleTarget> singleTarget;

            /// <summary>
            /// With an origin, the builder delegates to Copy, which keeps the origin's parentheses
            /// and swaps in the current inner target. Without an origin, PyEmit receives only the
            /// inner target and this builder's Comments, and a missing target is rethrown as a
            /// missing-member exception.
            /// </summary>
            protected override PySingleTargetPSingle BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(singleTarget.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return PyEmit.Instance.SingleTargetPSingle(singleTarget.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
