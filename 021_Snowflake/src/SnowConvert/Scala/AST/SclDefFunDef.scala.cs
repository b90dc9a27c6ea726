/*
 * Models a Scala function definition node as a keyword token plus an inner SclFunDef. Single-name,
 * multi-name and type queries all delegate to the inner function definition. The internal
 * constructors null-check both children before storing them, while serialization restores children
 * through an unchecked filler constructor. Copy and Replace produce new nodes through SclEmit. The
 * nested builder edits only FunDef, so copies keep the original keyword token.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclDefFunDef : SclDef
    {
        /// <summary>
        /// Keyword child at slot 0. Copy reuses this token, and the builder has no member for it.
        /// </summary>
        public readonly SclKeyword Def;

        /// <summary>
        /// Function definition at slot 1. GetName, GetNames and GetTypeName all read from it.
        /// </summary>
        public readonly SclFunDef FunDef;

        public const string NodeName = "DefFunDef";

        public override string GetName()
        {
            return FunDef.GetName();
        }

        public override string[] GetNames()
        {
            return FunDef.GetNames();
        }

        public override string GetTypeName()
        {
            return FunDef.GetTypeName();
        }

        /// <summary>
        /// MemberValidation runs in the constructor initializer and either throws or returns true,
        /// so def always reaches the filler constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclDefFunDef(SclKeyword def, SclFunDef funDef) :
            this(MemberValidation(def, funDef) ? def : null, funDef, 0)
        { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclKeyword def, SclFunDef funDef)
        {
            // The null def case is reported under SclDef.NodeName, which holds "Def". FunDef is
            // checked only when def is present, so with both null only the first is named.
            var paramName = 
                def == null ? SclDef.NodeName :
                funDef == null ? nameof(FunDef) :
            null;
            if (paramName != null) { throw new ArgumentNullException(paramName, $"{nameof(SclDefFunDef)} must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Unchecked constructor. The int argument only disambiguates this overload; the serializer
        /// relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclDefFunDef(SclKeyword def, SclFunDef funDef, int __filler) : base(0)
        {
            this.Def = def;
            this.FunDef = funDef;
        }
        /// <summary>
        /// Location-preserving variant that validates first, then reorders arguments for the
        /// protected constructor, which passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclDefFunDef(SclKeyword def, SclFunDef funDef, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(def, funDef) ? def : null, funDef)
        { }

        [ExcludeFromCodeCoverage]
        protected SclDefFunDef(ref LocationInfo locationInfo, SclKeyword def, SclFunDef funDef) : base(ref locationInfo, false)
        {
            this.Def = def;
            this.FunDef = funDef;
        }

        /// <summary>
        /// Location plus explicit error flag; both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclDefFunDef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error-node constructors called by Factory35. The location form always sets isError true,
        /// and neither assigns the children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclDefFunDef(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SclDefFunDef(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SclDefFunDef(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.DefFunDef; } }

        /// <summary>
        /// Slot 0 returns Def and slot 1 returns FunDef, consistent with SlotCount of 2. Other
        /// indices throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) { return slot.Fill(this.Def); }
            if (index == 1) { return slot.Fill(this.FunDef); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Factory35 turns a location or raw text into an error node and wraps an existing node in
        /// a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory35 : Factory<SclDefFunDef, Builder>
        {
            protected override SclDefFunDef CreateErrorNode(ref LocationInfo location)
            {
                return new SclDefFunDef(ref location);
            }

            protected override SclDefFunDef CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclDefFunDef(text);
            }

            public override SclDefFunDef.Builder CreateBuilder(SclDefFunDef node)
            {
                return new Builder(node);
            }
        }

        private static Factory35 factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SclDefFunDef, Builder> Factory
        {
            // The factory is built on first access and then returned from the static field.
            get { return factory ?? (factory = new Factory35()); }
        }

        /// <summary>
        /// A null funDef keeps the current one, and Def always carries over. The result is passed
        /// to TrackCopy with the optional token source before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclDefFunDef Copy(SclFunDef funDef = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SclEmit.Instance.CreateDefFunDef(
                def: Def,
                funDef: funDef ?? FunDef);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        private const long uniqueKey = 637643591986459899;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclDefFunDef>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Child order is Def then FunDef, and CreateObject casts the reads back in that same
            /// order; changing one method without the other misaligns the casts.
            /// </summary>
            protected override void WriteChildren(SclDefFunDef node, SerializerContext ctx)
            {
                ctx.Write(node.Def);
                ctx.Write(node.FunDef);
            }
            /// <summary>
            /// Uses the filler constructor via the trailing 0, so no null validation is done on
            /// read.
            /// </summary>
            protected override SclDefFunDef CreateObject(SerializerContext ctx)
            {
                return new SclDefFunDef(
                def: (SclKeyword)ctx.Read(),
                funDef: (SclFunDef)ctx.Read(),
                0);
            }
        }

        /// <summary>
        /// Applies the replacer context to Def and FunDef in slot order and emits a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateDefFunDef(
                def: ctx.Apply(Def),
                funDef: ctx.Apply(FunDef));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclDefFunDef>
        {
            /// <summary>
            /// Copies the origin's FunDef into the member so the builder starts from it.
            /// </summary>
            public Builder(SclDefFunDef origin = null) : base(origin) { if (origin != null) { funDef.Value = origin.FunDef; } }
            public override int TypeId { get { return SclConstants.DefFunDef; } }
            Member<SclFunDef> funDef;
            /// <summary>
            /// Assigning null throws ArgumentNullException instead of clearing the member.
            /// </summary>
            public SclFunDef FunDef { get { return funDef.Value; } set { funDef.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(FunDef)} value can't be null."), this); } }
            /// <summary>
            /// GetFunDefBuilder obtains a child builder through the given factory, and
            /// SetFunDefBuilder attaches one directly. GetFunDefSlot exposes the member through a
            /// by-reference proxy.
            /// </summary>
            public TBuilder GetFunDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclFunDef where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref funDef); }
            public void SetFunDefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclFunDef { funDef.SetBuilder(builder, this); }
            public MemberProxy<SclFunDef> GetFunDefSlot() { return CreateMemberProxy<Builder, SclFunDef>(this, (Builder builder) => ref builder.funDef); }

            /// <summary>
            ///      Builds <see cref="SclDefFunDef"/>
            /// </summary>
            protected override SclDefFunDef BuildImpl()
            {
                // An origin turns building into Origin.Copy with the current FunDef and
                // CopyTrackerToken, so the original Def token survives.
                if (Origin != null) { return Origin.Copy(funDef.GetValue(), CopyTrackerToken); }
                try
                {
                    // A fresh node is emitted from FunDef and Comments. A missing member surfaces
                    // as ArgumentNullException, which is converted by GetMissingMemberException.
                    return SclEmit.Instance.DefFunDef(
                        funDef: funDef.GetValue(),
                        comments: Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

}
