/*
 * Defines an exit node in the ML AST with a required exit keyword, a required name identifier and
 * an optional text child, along with its factory, serializer and builder. The internal
 * constructors check the two required children before chaining; the optional text is carried as an
 * Option and is not checked. Generic traversal sees three slots, and Copy, Replace and the Builder
 * all create new nodes through TdsEmit.Instance. The builder keeps the two required children as
 * plain fields and the text as a Member, so only the text can come from a nested builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition; // This is used for exports.
using System.Diagnostics.CodeAnalysis;

#pragma warning disable CS1591
namespace Miberia.T12Data.Script.Ast
{
    [ExcludeFromCodeCoverage]
    public class TdsMLExit : TdsCompound, IMLoadAst
    {
        public readonly TdsExitKeyword ExitKeyword;
        public readonly TdsIdent Name;
        public readonly Option<TdsMLText> Text;
        /// <summary>
        /// The validation call runs first and either throws or returns true, so exitKeyword is
        /// passed on unchanged.
        /// </summary>
        internal TdsMLExit(TdsExitKeyword exitKeyword, TdsIdent name, Option<TdsMLText> text)
            : this(TdsMLExit.MemberValidation(exitKeyword, name) ? exitKeyword : null, name, text, 0)
        {
        }
        static bool MemberValidation(TdsExitKeyword exitKeyword, TdsIdent name)
        {
            // Text is not checked because it is optional. If both checked members are null, the
            // exception names ExitKeyword.
            string __parameterName = exitKeyword is null ? "ExitKeyword" : name is null ? "Name" : null;
            if (__parameterName is not null) throw new ArgumentNullException(__parameterName, "TdsMLExit must not contain null members.");
            return true;
        }
        /// <summary>
        /// This overload skips validation; the int only separates it from the validating overload
        /// with the same node parameters.
        /// </summary>
        protected TdsMLExit(TdsExitKeyword exitKeyword, TdsIdent name, Option<TdsMLText> text, int __filler)
            : base(0)
        {
            ExitKeyword = exitKeyword;
            Name = name;
            Text = text;
        }
        internal TdsMLExit(TdsExitKeyword exitKeyword, TdsIdent name, Option<TdsMLText> text, ref LocationInfo locationInfo)
            : this(
            ref locationInfo, TdsMLExit.MemberValidation(exitKeyword, name) ? exitKeyword : null, name, text)
        {
        }
        protected TdsMLExit(ref LocationInfo locationInfo, TdsExitKeyword exitKeyword, TdsIdent name, Option<TdsMLText> text)
            : base(ref locationInfo, false)
        {
            ExitKeyword = exitKeyword;
            Name = name;
            Text = text;
        }
        /// <summary>
        /// The error-node constructors set no children, so ExitKeyword and Name stay null and Text
        /// keeps its default value.
        /// </summary>
        protected TdsMLExit(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        protected internal TdsMLExit(Sequence<PlainAtom> text) : base(text)
        {
        }
        protected internal TdsMLExit(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        protected TdsMLExit(PlainAtom node)
            : base(node)
        {
        }
        protected override int AstType { get { return TdsConstants.MLExit; } }
        /// <summary>
        /// Slot 2 delegates to the Option, so Option.Fill handles an absent text instead of a null
        /// node being filled here.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ExitKeyword);
                case 1: return slot.Fill(Name);
                case 2: return Text.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        protected override int SlotCount { get { return 3; } }
        private class NodeFactory : Factory<TdsMLExit, Builder>
        {
            protected override TdsMLExit CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLExit(ref location);
            }
            protected override TdsMLExit CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLExit(text);
            }
            public override Builder CreateBuilder(TdsMLExit node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Created on the first access to Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        public static Factory<TdsMLExit, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// A null exitKeyword or name keeps this node's value. The text argument is used only when
        /// text.HasValue is true; otherwise this node's Text is kept.
        /// </summary>
        public TdsMLExit Copy(TdsExitKeyword exitKeyword = null, TdsIdent name = null, Option<TdsMLText>? text = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateMLExit(exitKeyword == null ? this.ExitKeyword : exitKeyword, name == null ? this.Name : name, text.HasValue ? text.Value : this.Text);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, the optional text included, goes through the replacer context before
            // the node is created again.
            return TdsEmit.Instance.CreateMLExit(ctx.Apply(this.ExitKeyword), ctx.Apply(this.Name), ctx.Apply(this.Text));
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLExit>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// The order ExitKeyword, Name, Text must match CreateObject. The Option serializes
            /// itself, so it controls how a missing text is written.
            /// </summary>
            protected override void WriteChildren(TdsMLExit node, SerializerContext ctx)
            {
                ctx.Write(node.ExitKeyword);
                ctx.Write(node.Name);
                node.Text.Serialize(ctx);
            }
            protected override TdsMLExit CreateObject(SerializerContext ctx)
            {
                // Reads in the same order as WriteChildren, then uses the filler overload, which
                // does no validation.
                return new TdsMLExit(
                 (TdsExitKeyword)ctx.Read(), (TdsIdent)ctx.Read(), Option<TdsMLText>.Read(ctx)
                , 0);
            }
        }
        public const string NodeName = "MLExit";
        static readonly long uniqueKey = 639276723739013100;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLExit>
        {
            /// <summary>
            /// Text is copied only when the origin has one; otherwise the member is left unset.
            /// </summary>
            public Builder(TdsMLExit origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    exitKeyword = origin.ExitKeyword;
                    name = origin.Name;
                    if (origin.Text.HasValue) text.Value = origin.Text.Value;
                }
            }
            public override int TypeId { get { return TdsConstants.MLExit; } }
            #region ExitKeyword Implementation
            private TdsExitKeyword exitKeyword;
            public TdsExitKeyword ExitKeyword
            {
                get { return exitKeyword; }
                set
                {
                    // Null is accepted only when the builder has an origin. In that case BuildImpl
                    // passes the null to Copy, which keeps the origin's ExitKeyword; without an
                    // origin there is nothing to fall back on.
                    if (Origin is null && (object)value is null)
                        throw new ArgumentNullException("value", "ExitKeyword value can't be null.");
                    exitKeyword = value;
                    // Marks the builder as changed, which this plain field does not do on its own.
                    SetModified();
                }
            }
            #endregion
            #region Name Implementation
            private TdsIdent name;
            public TdsIdent Name
            {
                get { return name; }
                set
                {
                    // Same rule as ExitKeyword: null is allowed only when Copy can fall back on
                    // the origin's Name.
                    if (Origin is null && (object)value is null)
                        throw new ArgumentNullException("value", "Name value can't be null.");
                    name = value;
                    SetModified();
                }
            }
            #endregion
            #region Text Implementation
            private Member<TdsMLText> text;
            public TdsMLText Text
            {
                get
                {
                    return this.text.Value;
                }
                set
                {
                    // Unlike the required members, null is accepted here because the text is
                    // optional.
                    text.SetValue(value, this);
                }
            }
            public TBuilder GetTextBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsMLText where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.text); }
            public void SetTextBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsMLText { text.SetBuilder(builder, this); }
            public MemberProxy<TdsMLText> GetTextSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.text);
            }
            #endregion
            protected override TdsMLExit BuildImpl()
            {
                // A nested text builder, if one is set, takes precedence over the stored value.
                // The result is wrapped with Option.New and passed to Copy, while a null keyword
                // or name keeps the origin's value.
                if (Origin is not null) return Origin.Copy(exitKeyword, name, Option.New((text.Builder?.Build() ?? text.Value)), CopyTrackerToken);
                try
                {
                   // Without an origin, the raw text, which may be null, goes to the emitter. Any
                   // ArgumentNullException thrown there becomes the builder's missing-member
                   // error.
                   return TdsEmit.Instance.MLExit(exitKeyword, name, text.Builder?.Build() ?? text.Value);
                }
                catch (ArgumentNullException exception) { throw GetMissingMemberException(exception); }
            }
        }
    }
}
