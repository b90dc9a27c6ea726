/*
 * Defines three immutable Python syntax-tree nodes, each pairing one child node with a trailing
 * punctuator token: a del statement followed by a colon, a del statement followed by a semicolon,
 * and a primary expression followed by a dot. Each node validates its two children in its
 * public-facing constructors and exposes them through an indexed slot interface in a fixed order.
 * Nodes are never mutated; Copy, Replace and the nested Builder produce new nodes through the
 * shared PyEmit instance. Each type also holds a lazily created factory for error nodes and
 * builders, and a serializer that writes and reads the two children in the same order under a
 * per-type key.
 */
#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// <para>python compound node.</para>
    /// <para>PyTestDelStatNewLine : delStat Colon</para>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PyTestDelStatNewLine : PyCompound
    {
        /// <summary>
        /// First child, slot 0. The field is readonly, so a changed node is obtained through Copy,
        /// Replace or Builder rather than by assignment.
        /// </summary>
        public readonly PyDelStat DelStat;
        /// <summary>
        /// Trailing punctuator, slot 1. The Builder has no member for it, so Copy and BuildImpl
        /// with an origin carry the existing token over unchanged.
        /// </summary>
        public readonly PyPunctuator Colon;
        public const string NodeName = "TestDelStatNewLine";

        /// <summary>
        /// This node reports no name; callers get null.
        /// </summary>
        public override string GetName() => null;

        /// <summary>
        /// Filled by the Factory property on first access, then reused for later calls.
        /// </summary>
        static Factory527 factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type when serializing; each of the three
        /// node types here uses a different value.
        /// </summary>
        const long uniqueKey = 638309936253401500L;

        /// <summary>
        /// Validation runs inside the chained call, before the filler constructor assigns fields,
        /// so a null child throws ArgumentNullException and no node is built. The ternary always
        /// yields delStat, because MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTestDelStatNewLine(PyDelStat delStat, PyPunctuator colon) : this(MemberValidation(delStat, colon) ? delStat : null, colon, 0)
        {
        }

        /// <summary>
        /// Reports only the first null member, checking delStat before colon; if both are null, the
        /// exception names "DelStat". A successful check always returns true, which lets it sit
        /// inside a constructor-chain expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyDelStat delStat, PyPunctuator colon)
        {
            string nullMember = null;
            if ((delStat == null))
                nullMember = "DelStat";
            else if ((colon == null))
                nullMember = "Colon";
            if ((nullMember != null))
                throw new ArgumentNullException(nullMember, string.Format("{0} must not contain null members.", "PyTestDelStatNewLine"));
            return true;
        }

        /// <summary>
        /// The int parameter only makes this signature differ from the two-argument constructor. It
        /// assigns both fields without validation and is what the serializer's CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTestDelStatNewLine(PyDelStat delStat, PyPunctuator colon, int __filler) : base(0)
        {
            this.DelStat = delStat;
            this.Colon = colon;
        }

        /// <summary>
        /// Applies the same null checks as the two-argument constructor but keeps the supplied
        /// location; the chained constructor marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTestDelStatNewLine(PyDelStat delStat, PyPunctuator colon, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(delStat, colon) ? delStat : null, colon) {}

        /// <summary>
        /// Passes false as the error flag and assigns the fields without checks; reached only after
        /// MemberValidation in the constructor above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTestDelStatNewLine(ref Zenletia.Common.AST.LocationInfo locationInfo, PyDelStat delStat, PyPunctuator colon) : base(ref locationInfo, false)
        {
            this.DelStat = delStat;
            this.Colon = colon;
        }

        /// <summary>
        /// Children stay null; the caller chooses whether the node is marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTestDelStatNewLine(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds a node from raw text with both children null; Factory527 uses it for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTestDelStatNewLine(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag and leaves both children null; Factory527 uses it for
        /// error nodes at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTestDelStatNewLine(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single atom; both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTestDelStatNewLine(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// The Builder's TypeId returns the same constant, so a node and its builder report one
        /// type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.TestDelStatNewLine;

        /// <summary>
        /// Slot order matches SlotCount and the serializer's write order: index 0 is DelStat, index
        /// 1 is Colon. Any other index, including a negative one, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if ((index == 0))
                return slot.Fill(this.DelStat);
            if ((index == 1))
                return slot.Fill(this.Colon);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static new Factory<PyTestDelStatNewLine, PyTestDelStatNewLine.Builder> Factory => factory ?? (factory = new Factory527());

        /// <summary>
        /// A non-null delStat replaces the child and null keeps the current one, so Copy() with no
        /// arguments yields a node with the same children. Colon is always kept. TrackCopy then
        /// links this node to the result, using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTestDelStatNewLine Copy(PyDelStat delStat = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = PyEmit.Instance.CreateTestDelStatNewLine(delStat ?? this.DelStat, this.Colon);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over both children, the punctuator included, and rebuilds the node
            // through the emitter. Unlike Copy, it does not call TrackCopy.
            return PyEmit.Instance.CreateTestDelStatNewLine(ctx.Apply(this.DelStat), ctx.Apply(this.Colon));
        }

        /// <summary>
        /// Supplies error nodes, built from a location or from text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class Factory527 : Factory<PyTestDelStatNewLine, PyTestDelStatNewLine.Builder>
        {
            protected override PyTestDelStatNewLine CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyTestDelStatNewLine(ref location);
            }

            protected override PyTestDelStatNewLine CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTestDelStatNewLine(text);
            }

            public override PyTestDelStatNewLine.Builder CreateBuilder(PyTestDelStatNewLine node)
            {
                return new PyTestDelStatNewLine.Builder(node);
            }
        }

        /// <summary>
        ///  AST Serializer
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyTestDelStatNewLine>
        {

            public override long Key => uniqueKey;

            /// <summary>
            /// DelStat is written before Colon; CreateObject must read them back in this same
            /// order.
            /// </summary>
            protected override void WriteChildren(PyTestDelStatNewLine node, SerializerContext ctx)
            {
                ctx.Write(node.DelStat);
                ctx.Write(node.Colon);
            }

            protected override PyTestDelStatNewLine CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read gives DelStat and the
                // second Colon. The filler constructor skips the null checks.
                return new PyTestDelStatNewLine((PyDelStat)(object)ctx.Read(), (PyPunctuator)(object)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable version of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTestDelStatNewLine>
        {
            /// <summary>
            /// Holds either a direct child value or a nested builder for the child; BuildImpl
            /// prefers the builder.
            /// </summary>
            Member<PyDelStat> delStat;

            /// <summary>
            /// Seeds the child from the origin node. Without an origin the child starts unset, and
            /// BuildImpl turns the resulting ArgumentNullException into a missing-member exception.
            /// </summary>
            public Builder(PyTestDelStatNewLine origin = null) : base(origin)
            {
                if ((origin != null))
                {
                    delStat.Value = origin.DelStat;
                }
            }

            public override int TypeId => PyConstants.TestDelStatNewLine;

            /// <summary>
            /// <para> Builder property for DelStat.</para>
            /// </summary>
            public PyDelStat DelStat
            {
                get => this.delStat.Value;
                // A null assignment throws here rather than being deferred to build time.
                set => this.delStat.SetValue(value ?? throw new System.ArgumentNullException("value", string.Format("{0} value can't be null.", "DelStat")), this);
            }

            /// <summary>
            /// <para> Builder method for DelStat.</para>
            /// </summary>
            public TBuilder GetDelStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDelStat where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the field by ref so the base helper can create or reuse a nested builder
                // and store it in delStat.
                return GetBuilder<PyDelStat, TNode, TBuilder>(factory, ref this.delStat);
            }

            /// <summary>
            /// <para> Builder method for DelStat.</para>
            /// </summary>
            public PyDelStat.Builder GetDelStatBuilder()
            {
                // Uses the default PyDelStat factory, so the nested builder produces a plain
                // PyDelStat.
                return GetDelStatBuilder<PyDelStat, PyDelStat.Builder>(PyDelStat.Factory);
            }

            /// <summary>
            /// <para> Builder method for DelStat.</para>
            /// </summary>
            public void SetDelStatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDelStat
            {
                // Attaches an outside builder; BuildImpl builds it and uses the result in place of
                // any stored value.
                this.delStat.SetBuilder(builder, this);
            }

            public MemberProxy<PyDelStat> GetDelStatSlot()
            {
                // The lambda parameter named delStat is the builder itself; the proxy reads and
                // writes its delStat field by reference.
                return CreateMemberProxy(this, delStat => ref delStat.delStat);
            }

            /// <summary>
            /// Build method
            /// </summary>
            protected override PyTestDelStatNewLine BuildImpl()
            {
                // With an origin, the child comes from the nested builder's Build result if one is
                // set, otherwise from the stored value. If both are absent, null reaches Copy,
                // which then keeps the origin's DelStat. Copying the origin keeps its Colon and
                // records tracking with CopyTrackerToken.
                if ((Origin != null))
                {
                    return Origin.Copy((delStat.Builder as IBuilder<PyDelStat>)?.Build() ?? delStat.Value, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a new node is emitted with the builder's comments. A
                    // missing child surfaces as ArgumentNullException and is rethrown as a
                    // missing-member exception that names the gap.
                    return PyEmit.Instance.TestDelStatNewLine((delStat.Builder as IBuilder<PyDelStat>)?.Build() ?? delStat.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// <para>python compound node.</para>
    /// <para>PyTestDelStatSemiColon : delStat SemiColon</para>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PyTestDelStatSemiColon : PyCompound
    {
        /// <summary>
        /// First child, slot 0; the Builder edits it, and Copy can replace it.
        /// </summary>
        public readonly PyDelStat DelStat;
        /// <summary>
        /// Trailing punctuator, slot 1; Copy and the origin path of BuildImpl keep it as is.
        /// </summary>
        public readonly PyPunctuator SemiColon;
        public const string NodeName = "TestDelStatSemiColon";

        public override string GetName() => null;

        static Factory528 factory;
        /// <summary>
        /// Serializer key for this type, distinct from the colon and dot variants in this file.
        /// </summary>
        const long uniqueKey = 638309936253402420L;

        /// <summary>
        /// Runs the null checks first; on success it delegates to the filler constructor, which
        /// assigns the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTestDelStatSemiColon(PyDelStat delStat, PyPunctuator semiColon) : this(MemberValidation(delStat, semiColon) ? delStat : null, semiColon, 0)
        {
        }

        /// <summary>
        /// DelStat is checked before SemiColon, so the exception names the first missing member
        /// only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyDelStat delStat, PyPunctuator semiColon)
        {
            string nullMember = null;
            if ((delStat == null))
                nullMember = "DelStat";
            else if ((semiColon == null))
                nullMember = "SemiColon";
            if ((nullMember != null))
                throw new ArgumentNullException(nullMember, string.Format("{0} must not contain null members.", "PyTestDelStatSemiColon"));
            return true;
        }

        /// <summary>
        /// The filler int only separates this signature from the validating one; the serializer
        /// uses this constructor to skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTestDelStatSemiColon(PyDelStat delStat, PyPunctuator semiColon, int __filler) : base(0)
        {
            this.DelStat = delStat;
            this.SemiColon = semiColon;
        }

        /// <summary>
        /// Validating constructor that keeps the given location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTestDelStatSemiColon(PyDelStat delStat, PyPunctuator semiColon, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(delStat, semiColon) ? delStat : null, semiColon) {}

        [ExcludeFromCodeCoverage]
        protected PyTestDelStatSemiColon(ref Zenletia.Common.AST.LocationInfo locationInfo, PyDelStat delStat, PyPunctuator semiColon) : base(ref locationInfo, false)
        {
            this.DelStat = delStat;
            this.SemiColon = semiColon;
        }

        [ExcludeFromCodeCoverage]
        protected PyTestDelStatSemiColon(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text, children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTestDelStatSemiColon(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: the error flag is true and the children are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTestDelStatSemiColon(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTestDelStatSemiColon(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.TestDelStatSemiColon;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Index 0 is DelStat and index 1 is SemiColon, matching SlotCount and the serializer
            // order; any other index throws ArgumentException.
            if ((index == 0))
                return slot.Fill(this.DelStat);
            if ((index == 1))
                return slot.Fill(this.SemiColon);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static new Factory<PyTestDelStatSemiColon, PyTestDelStatSemiColon.Builder> Factory => factory ?? (factory = new Factory528());

        /// <summary>
        /// Null delStat keeps the current child; SemiColon is always reused, and TrackCopy links
        /// the original to the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTestDelStatSemiColon Copy(PyDelStat delStat = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = PyEmit.Instance.CreateTestDelStatSemiColon(delStat ?? this.DelStat, this.SemiColon);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer context before the node is re-emitted; no copy
            // tracking is done here.
            return PyEmit.Instance.CreateTestDelStatSemiColon(ctx.Apply(this.DelStat), ctx.Apply(this.SemiColon));
        }

        [ExcludeFromCodeCoverage]
        class Factory528 : Factory<PyTestDelStatSemiColon, PyTestDelStatSemiColon.Builder>
        {
            protected override PyTestDelStatSemiColon CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyTestDelStatSemiColon(ref location);
            }

            protected override PyTestDelStatSemiColon CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTestDelStatSemiColon(text);
            }

            public override PyTestDelStatSemiColon.Builder CreateBuilder(PyTestDelStatSemiColon node)
            {
                return new PyTestDelStatSemiColon.Builder(node);
            }
        }

        /// <summary>
        ///  AST Serializer
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyTestDelStatSemiColon>
        {

            public override long Key => uniqueKey;

            /// <summary>
            /// The write order, DelStat then SemiColon, is the order CreateObject reads back.
            /// </summary>
            protected override void WriteChildren(PyTestDelStatSemiColon node, SerializerContext ctx)
            {
                ctx.Write(node.DelStat);
                ctx.Write(node.SemiColon);
            }

            protected override PyTestDelStatSemiColon CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation maps the first Read to DelStat and the second
                // to SemiColon, with no null validation.
                return new PyTestDelStatSemiColon((PyDelStat)(object)ctx.Read(), (PyPunctuator)(object)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable version of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTestDelStatSemiColon>
        {
            Member<PyDelStat> delStat;

            public Builder(PyTestDelStatSemiColon origin = null) : base(origin)
            {
                if ((origin != null))
                {
                    // Only DelStat is seeded from the origin; the punctuator comes back through
                    // Origin.Copy at build time.
                    delStat.Value = origin.DelStat;
                }
            }

            public override int TypeId => PyConstants.TestDelStatSemiColon;

            /// <summary>
            /// <para> Builder property for DelStat.</para>
            /// </summary>
            public PyDelStat DelStat
            {
                get => this.delStat.Value;
                // Rejects null at assignment time with the member name in the message.
                set => this.delStat.SetValue(value ?? throw new System.ArgumentNullException("value", string.Format("{0} value can't be null.", "DelStat")), this);
            }

            /// <summary>
            /// <para> Builder method for DelStat.</para>
            /// </summary>
            public TBuilder GetDelStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDelStat where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PyDelStat, TNode, TBuilder>(factory, ref this.delStat);
            }

            /// <summary>
            /// <para> Builder method for DelStat.</para>
            /// </summary>
            public PyDelStat.Builder GetDelStatBuilder()
            {
                return GetDelStatBuilder<PyDelStat, PyDelStat.Builder>(PyDelStat.Factory);
            }

            /// <summary>
            /// <para> Builder method for DelStat.</para>
            /// </summary>
            public void SetDelStatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDelStat
            {
                this.delStat.SetBuilder(builder, this);
            }

            public MemberProxy<PyDelStat> GetDelStatSlot()
            {
                // The proxy gives by-reference access to the builder's delStat field; the lambda
                // parameter is the builder.
                return CreateMemberProxy(this, delStat => ref delStat.delStat);
            }

            /// <summary>
            /// Build method
            /// </summary>
            protected override PyTestDelStatSemiColon BuildImpl()
            {
                if ((Origin != null))
                {
                    // The nested builder's result wins over the stored value; if both are null,
                    // Copy keeps the origin's DelStat and SemiColon.
                    return Origin.Copy((delStat.Builder as IBuilder<PyDelStat>)?.Build() ?? delStat.Value, CopyTrackerToken);
                }
                try
                {
                    // A missing child makes the emitter call throw ArgumentNullException, which is
                    // converted below into a missing-member exception.
                    return PyEmit.Instance.TestDelStatSemiColon((delStat.Builder as IBuilder<PyDelStat>)?.Build() ?? delStat.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// <para>python compound node.</para>
    /// <para>PyTestTPrimaryDot : tPrimary Dot</para>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PyTestTPrimaryDot : PyCompound
    {
        public readonly PyTPrimary TPrimary;
        public readonly PyPunctuator Dot;
        public const string NodeName = "TestTPrimaryDot";

        /// <summary>
        /// The name is taken from the TPrimary child, so a dotted prefix reports whatever name its
        /// primary gives.
        /// </summary>
        public override string GetName() => (TPrimary.GetName());

        static Factory529 factory;
        /// <summary>
        /// Serializer key for this type, distinct from the two del-statement variants above.
        /// </summary>
        const long uniqueKey = 638309936253403390L;

        /// <summary>
        /// Checks both children before the filler constructor stores them; a null child throws
        /// ArgumentNullException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTestTPrimaryDot(PyTPrimary tPrimary, PyPunctuator dot) : this(MemberValidation(tPrimary, dot) ? tPrimary : null, dot, 0)
        {
        }

        /// <summary>
        /// TPrimary is checked before Dot; only the first null member is named in the exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyTPrimary tPrimary, PyPunctuator dot)
        {
            string nullMember = null;
            if ((tPrimary == null))
                nullMember = "TPrimary";
            else if ((dot == null))
                nullMember = "Dot";
            if ((nullMember != null))
                throw new ArgumentNullException(nullMember, string.Format("{0} must not contain null members.", "PyTestTPrimaryDot"));
            return true;
        }

        /// <summary>
        /// Assigns without validation; the int only separates the signature, and the serializer
        /// uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTestTPrimaryDot(PyTPrimary tPrimary, PyPunctuator dot, int __filler) : base(0)
        {
            this.TPrimary = tPrimary;
            this.Dot = dot;
        }

        /// <summary>
        /// Validating constructor that keeps the supplied location; the node is not marked as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTestTPrimaryDot(PyTPrimary tPrimary, PyPunctuator dot, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tPrimary, dot) ? tPrimary : null, dot) {}

        [ExcludeFromCodeCoverage]
        protected PyTestTPrimaryDot(ref Zenletia.Common.AST.LocationInfo locationInfo, PyTPrimary tPrimary, PyPunctuator dot) : base(ref locationInfo, false)
        {
            this.TPrimary = tPrimary;
            this.Dot = dot;
        }

        [ExcludeFromCodeCoverage]
        protected PyTestTPrimaryDot(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyTestTPrimaryDot(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location with both children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTestTPrimaryDot(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTestTPrimaryDot(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.TestTPrimaryDot;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Index 0 is TPrimary and index 1 is Dot; any other index throws ArgumentException.
            if ((index == 0))
                return slot.Fill(this.TPrimary);
            if ((index == 1))
                return slot.Fill(this.Dot);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static new Factory<PyTestTPrimaryDot, PyTestTPrimaryDot.Builder> Factory => factory ?? (factory = new Factory529());

        /// <summary>
        /// A null tPrimary keeps the current child; Dot is always reused and TrackCopy links the
        /// two nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTestTPrimaryDot Copy(PyTPrimary tPrimary = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = PyEmit.Instance.CreateTestTPrimaryDot(tPrimary ?? this.TPrimary, this.Dot);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to TPrimary and Dot, then re-emits without copy tracking.
            return PyEmit.Instance.CreateTestTPrimaryDot(ctx.Apply(this.TPrimary), ctx.Apply(this.Dot));
        }

        [ExcludeFromCodeCoverage]
        class Factory529 : Factory<PyTestTPrimaryDot, PyTestTPrimaryDot.Builder>
        {
            protected override PyTestTPrimaryDot CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyTestTPrimaryDot(ref location);
            }

            protected override PyTestTPrimaryDot CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTestTPrimaryDot(text);
            }

            public override PyTestTPrimaryDot.Builder CreateBuilder(PyTestTPrimaryDot node)
            {
                return new PyTestTPrimaryDot.Builder(node);
            }
        }

        /// <summary>
        ///  AST Serializer
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyTestTPrimaryDot>
        {

            public override long Key => uniqueKey;

            protected override void WriteChildren(PyTestTPrimaryDot node, SerializerContext ctx)
            {
                // TPrimary is written before Dot, matching the read order in CreateObject.
                ctx.Write(node.TPrimary);
                ctx.Write(node.Dot);
            }

            protected override PyTestTPrimaryDot CreateObject(SerializerContext ctx)
            {
                // The first Read yields TPrimary and the second Dot, because arguments are
                // evaluated left to right.
                return new PyTestTPrimaryDot((PyTPrimary)(object)ctx.Read(), (PyPunctuator)(object)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable version of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTestTPrimaryDot>
        {
            Member<PyTPrimary> tPrimary;

            public Builder(PyTestTPrimaryDot origin = null) : base(origin)
            {
                if ((origin != null))
                {
                    // Seeds only TPrimary from the origin; Dot is carried over by Origin.Copy when
                    // the node is built.
                    tPrimary.Value = origin.TPrimary;
                }
            }

            public override int TypeId => PyConstants.TestTPrimaryDot;

            /// <summary>
            /// <para> Builder property for TPrimary.</para>
            /// </summary>
            public PyTPrimary TPrimary
            {
                get => this.tPrimary.Value;
                // A null value throws at once, naming TPrimary.
                set => this.tPrimary.SetValue(value ?? throw new System.ArgumentNullException("value", string.Format("{0} value can't be null.", "TPrimary")), this);
            }

            /// <summary>
            /// <para> Builder method for TPrimary.</para>
            /// </summary>
            public TBuilder GetTPrimaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTPrimary where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PyTPrimary, TNode, TBuilder>(factory, ref this.tPrimary);
            }

            /// <summary>
            /// <para> Builder method for TPrimary.</para>
            /// </summary>
            public PyTPrimary.Builder GetTPrimaryBuilder()
            {
                // Uses PyTPrimary's default factory to create or reuse a nested builder for the
                // child.
                return GetTPrimaryBuilder<PyTPrimary, PyTPrimary.Builder>(PyTPrimary.Factory);
            }

            /// <summary>
            /// <para> Builder method for TPrimary.</para>
            /// </summary>
            public void SetTPrimaryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTPrimary
            {
                this.tPrimary.SetBuilder(builder, this);
            }

            public MemberProxy<PyTPrimary> GetTPrimarySlot()
            {
                // The lambda parameter is the builder; the proxy works on its tPrimary field by
                // reference.
                return CreateMemberProxy(this, tPrimary => ref tPrimary.tPrimary);
            }

            /// <summary>
            /// Build method
            /// </summary>
            protected override PyTestTPrimaryDot BuildImpl()
            {
                if ((Origin != null))
                {
                    // Reads the child through Member.GetValue, not through the explicit
                    // builder-or-value choice used in the del-statement builders, then copies the
                    // origin so Dot and tracking carry over.
                    return Origin.Copy(this.tPrimary.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, emits a new node with the builder's comments; an
                    // ArgumentNullException for a missing child is rethrown as a missing-member
                    // exception.
                    return PyEmit.Instance.TestTPrimaryDot(this.tPrimary.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
