/*
 * Models the PARALLEL unload option as an immutable syntax node whose children are an
 * unload-option keyword and an ON/OFF/TRUE/FALSE keyword. Validating constructors reject null
 * children, while an unvalidated constructor serves the MEF-exported Serializer. The Serializer
 * writes Keyword and then the on/off keyword and reads them back in the same order. Copy, Replace
 * and the Builder all produce new nodes through RSEmit and never change an existing one. GetSlot
 * exposes the two children as slots 0 and 1, and a lazily created NodeFactory supplies error nodes
 * and builders.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Represents RedShift Unload Parallel Option node.
    /// </summary>
    public class RSParallelOption : RSUnloadOptionWithKeyword
    {
        /// <summary>
        ///<code>
        /// Example:ON OR OFF OR TRUE OR FALSE
        /// </code>
        /// </summary>
        [Last]
        public readonly RSOnOffOrTrueFalseKeyword OnOffOrTrueFalseKeyword;
        /// <summary>
        /// Hides the base class's NodeName with this node's own name.
        /// </summary>
        public new const string NodeName = "ParallelOption";

        /// <summary>
        /// Filled by the Factory property on first access and reused afterwards.
        /// </summary>
        private static Factory<RSParallelOption, Builder> factory;

        /// <summary>
        /// Returned as this node's Serializer Key.
        /// </summary>
        const long uniqueKey = 639276723833024948;
        #region Compound Specifics
        #region Ctors

        /// <summary>
        /// MemberValidation runs in the chained-constructor arguments so both null checks precede
        /// the base constructor; since it throws or returns true, keyword always passes through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSParallelOption(
            RSUnloadOptionKeyword keyword, RSOnOffOrTrueFalseKeyword onOffOrTrueFalseKeyword)
            : this(
                  MemberValidation( keyword,  onOffOrTrueFalseKeyword) ? keyword : default,  onOffOrTrueFalseKeyword, default)
        {
        }
        /// <summary>
        /// Keyword is checked first, so when both children are null the exception names Keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            RSUnloadOptionKeyword keyword, RSOnOffOrTrueFalseKeyword onOffOrTrueFalseKeyword)
        {
            if (keyword == null)
                throw new ArgumentNullException("Keyword", $"{nameof(RSParallelOption)} must not contain null members.");
            if (onOffOrTrueFalseKeyword == null)
                throw new ArgumentNullException("OnOffOrTrueFalseKeyword", $"{nameof(RSParallelOption)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter separates this unvalidated constructor from the two-argument
        /// one; the Serializer relies on it, so deserialized children are not null-checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSParallelOption(
            RSUnloadOptionKeyword keyword,  RSOnOffOrTrueFalseKeyword onOffOrTrueFalseKeyword, int __filler)
            : base (keyword, default)
        { 
            OnOffOrTrueFalseKeyword = onOffOrTrueFalseKeyword;
        }

        /// <summary>
        /// Same validation step as the two-argument constructor, with the source location forwarded
        /// to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSParallelOption(
            RSUnloadOptionKeyword keyword, RSOnOffOrTrueFalseKeyword onOffOrTrueFalseKeyword, ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation( keyword,  onOffOrTrueFalseKeyword) ? keyword : default,  onOffOrTrueFalseKeyword)
        {
        }
          
        [ExcludeFromCodeCoverage]
        protected RSParallelOption(
            ref LocationInfo locationInfo,
            RSUnloadOptionKeyword keyword, RSOnOffOrTrueFalseKeyword onOffOrTrueFalseKeyword)
            : base(ref locationInfo, keyword)
        {
            OnOffOrTrueFalseKeyword = onOffOrTrueFalseKeyword;
        }
        #endregion

        /// <summary>
        /// Passes the caller's isError flag straight to the base, unlike the location-only
        /// constructor below, which always passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSParallelOption(
            ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSParallelOption(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal RSParallelOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected RSParallelOption(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ParallelOption; } }

        /// <summary>
        /// Slot 0 is Keyword and slot 1 is the on/off keyword; other indexes throw, so SlotCount
        /// must match the indexes handled here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Keyword);
            if (index == 1) return slot.Fill(OnOffOrTrueFalseKeyword);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<RSParallelOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Passes null for the on/off keyword so Copy keeps the existing one while the keyword is
        /// swapped.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override RSUnloadOptionWithKeyword CopyUnloadOptionWithKeyword(
            RSUnloadOptionKeyword keyword, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(keyword, null, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public RSParallelOption Copy(
            RSUnloadOptionKeyword keyword = default,
            RSOnOffOrTrueFalseKeyword onOffOrTrueFalseKeyword = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Casting to object forces a reference null check that ignores any == overload on the
            // keyword types; each null argument keeps the current child, so Copy(newKeyword)
            // replaces only the keyword.
            RSParallelOption copy = RSEmit.Instance.CreateParallelOption(
                (object)keyword == null ? Keyword : keyword, 
                 (object)onOffOrTrueFalseKeyword == null ? OnOffOrTrueFalseKeyword : onOffOrTrueFalseKeyword);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the context and the node is rebuilt from the results, so a
            // context that changes nothing still yields a new node.
            return RSEmit.Instance.CreateParallelOption(
                ctx.Apply<RSUnloadOptionKeyword>(this.Keyword),  ctx.Apply<RSOnOffOrTrueFalseKeyword>(OnOffOrTrueFalseKeyword));
        }


        /// <summary>
        /// Its error nodes come from constructors that bypass MemberValidation, so they can exist
        /// without children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSParallelOption, Builder>
        {
            protected override RSParallelOption CreateErrorNode(ref LocationInfo location)
            {
                return new RSParallelOption(ref location);
            }

            protected override RSParallelOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSParallelOption(text);
            }

            public override Builder CreateBuilder(RSParallelOption  node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; the write order in WriteChildren must
        /// equal the read order in CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSParallelOption>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(RSParallelOption node, SerializerContext ctx)
            {
                ctx.Write<RSUnloadOptionKeyword>(node.Keyword);
                ctx.Write<RSOnOffOrTrueFalseKeyword>(node.OnOffOrTrueFalseKeyword);
            }

            protected override RSParallelOption CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first read yields Keyword and the
                // second the on/off keyword; default fills the unused int parameter.
                return new RSParallelOption(
                    (RSUnloadOptionKeyword)ctx.Read(), (RSOnOffOrTrueFalseKeyword)ctx.Read(), default);                 
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<RSParallelOption>
        {
            RSUnloadOptionKeyword keyword;
            RSOnOffOrTrueFalseKeyword onOffOrTrueFalseKeyword;
            /// <summary>
            /// With an origin, both fields start from it, so an unchanged builder reproduces the
            /// origin's children.
            /// </summary>
            public Builder(RSParallelOption  origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                    onOffOrTrueFalseKeyword = origin.OnOffOrTrueFalseKeyword;
                }
            }

            public override int TypeId
            {
                get { return RSConstants.ParallelOption; }
            }
            public RSUnloadOptionKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Null is refused only for a fresh builder; with an origin, null is accepted
                    // and means keep the origin's keyword when Copy runs.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    keyword = value;
                    SetModified();
                }
            }
            public RSOnOffOrTrueFalseKeyword OnOffOrTrueFalseKeyword
            {
                get { return onOffOrTrueFalseKeyword; }
                set
                {
                    // Same rule as Keyword: a null on/off keyword is allowed only when an origin
                    // can supply it.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "OnOffOrTrueFalseKeyword value can't be null.");
                    onOffOrTrueFalseKeyword = value;
                    SetModified();
                }
            }

            protected override RSParallelOption BuildImpl()
            {
                // Any field still null falls back to the origin's value inside Copy; for example,
                // setting only Keyword yields the new keyword with the origin's on/off keyword,
                // tracked with this builder's token.
                if (Origin != null)
                    return Origin.Copy(keyword, onOffOrTrueFalseKeyword, this.CopyTrackerToken);
                try
                {
                    // Without an origin both fields should be set; an ArgumentNullException from
                    // ParallelOption is rethrown as the exception GetMissingMemberException
                    // builds.
                    return RSEmit.Instance.ParallelOption(keyword, onOffOrTrueFalseKeyword);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
        #endregion Compound Specifics
    }
}
