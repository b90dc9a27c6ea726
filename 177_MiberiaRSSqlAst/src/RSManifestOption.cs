/*
 * Models the MANIFEST [VERBOSE] unload option as an immutable syntax node with two children: an
 * unload-option keyword and a Verbose keyword. Nodes come from constructors that reject null
 * children, from RSEmit when copying or replacing, from the nested Builder, or from the
 * MEF-exported Serializer. The Serializer writes Keyword then Verbose and reads them back in that
 * order. GetSlot exposes the two children as slots 0 and 1, and a lazily created NodeFactory
 * supplies error nodes and builders.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Represents RedShift Unload Manifest Option node.
    /// <code>
    /// Example:
    /// CustomOption: 
    ///     MANIFEST [VERBOSE]
    /// </code>
    /// </summary>
    public class RSManifestOption : RSUnloadOptionWithKeyword
    {
        /// <summary>
        /// Second child, set once in a constructor; the validating constructors reject null for it,
        /// but the unvalidated one does not.
        /// </summary>
        [Last]
        public readonly PgKeyword Verbose;
        public new const string NodeName = "ManifestOption";

        /// <summary>
        /// Filled by the Factory property on first access and reused afterwards.
        /// </summary>
        private static Factory<RSManifestOption, Builder> factory;

        /// <summary>
        /// Returned as this node's Serializer Key.
        /// </summary>
        const long uniqueKey = 639276723833022901;
        #region Compound Specifics
        #region Ctors
        /// <summary>
        /// MemberValidation runs inside the chained-constructor arguments, so the null checks
        /// happen before any base constructor runs; it either throws or returns true, so keyword is
        /// always passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSManifestOption(
            RSUnloadOptionKeyword keyword, PgKeyword verbose)
            : this(
                  MemberValidation( keyword,  verbose) ? keyword : default,  verbose, default)
        {
        }
        /// <summary>
        /// Checks Keyword before Verbose and throws ArgumentNullException naming the first null
        /// child; it returns a bool only so it can sit in a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            RSUnloadOptionKeyword keyword, PgKeyword verbose)
        {
            if (keyword == null)
                throw new ArgumentNullException("Keyword", $"{nameof(RSManifestOption)} must not contain null members.");
            if (verbose == null)
                throw new ArgumentNullException("Verbose", $"{nameof(RSManifestOption)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter is unused and only gives this unvalidated constructor a signature
        /// distinct from the two-argument one; the Serializer calls it, so children read from a
        /// stream skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSManifestOption(
            RSUnloadOptionKeyword keyword,  PgKeyword verbose, int __filler)
            : base (keyword, default)
        { 
            Verbose = verbose;
        }

        /// <summary>
        /// Same validation step as the two-argument constructor, but the source location is
        /// forwarded to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSManifestOption(
            RSUnloadOptionKeyword keyword, PgKeyword verbose, ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation( keyword,  verbose) ? keyword : default,  verbose)
        {
        }
          
        [ExcludeFromCodeCoverage]
        protected RSManifestOption(
            ref LocationInfo locationInfo,
            RSUnloadOptionKeyword keyword, PgKeyword verbose)
            : base(ref locationInfo, keyword)
        {
            Verbose = verbose;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected RSManifestOption(
            ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSManifestOption(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// NodeFactory uses this for error nodes at a location; it passes true as the base's
        /// isError flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSManifestOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected RSManifestOption(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ManifestOption; } }

        /// <summary>
        /// Slot 0 is Keyword and slot 1 is Verbose; any other index throws, so SlotCount must match
        /// the number of indexes handled here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Keyword);
            if (index == 1) return slot.Fill(Verbose);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<RSManifestOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Base-class hook for swapping only the keyword; it forwards to Copy, which keeps Verbose.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override RSUnloadOptionWithKeyword CopyUnloadOptionWithKeyword(
            RSUnloadOptionKeyword keyword, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(keyword, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public RSManifestOption Copy(
            RSUnloadOptionKeyword keyword = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null keyword argument keeps the current Keyword, so Copy() with no arguments
            // duplicates the node; Verbose always comes from this node.
            RSManifestOption copy = RSEmit.Instance.CreateManifestOption(
                keyword == null ? Keyword : keyword, 
                 Verbose);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the context and the node is rebuilt from whatever the
            // context returns.
            return RSEmit.Instance.CreateManifestOption(
                ctx.Apply<RSUnloadOptionKeyword>(this.Keyword),  ctx.Apply<PgKeyword>(Verbose));
        }


        /// <summary>
        /// Its error nodes use the constructors that bypass MemberValidation, so they can exist
        /// without children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSManifestOption, Builder>
        {
            protected override RSManifestOption CreateErrorNode(ref LocationInfo location)
            {
                return new RSManifestOption(ref location);
            }

            protected override RSManifestOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSManifestOption(text);
            }

            public override Builder CreateBuilder(RSManifestOption  node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; WriteChildren and CreateObject must keep
        /// the same child order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSManifestOption>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(RSManifestOption node, SerializerContext ctx)
            {
                ctx.Write<RSUnloadOptionKeyword>(node.Keyword);
                ctx.Write<PgKeyword>(node.Verbose);
            }

            protected override RSManifestOption CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads match the write order of
                // Keyword then Verbose; default fills the unused int parameter.
                return new RSManifestOption(
                    (RSUnloadOptionKeyword)ctx.Read(), (PgKeyword)ctx.Read(), default);                 
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<RSManifestOption>
        {
            RSUnloadOptionKeyword keyword;
            /// <summary>
            /// With an origin, the keyword starts from the origin, so building without changes
            /// keeps it.
            /// </summary>
            public Builder(RSManifestOption  origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                }
            }

            public override int TypeId
            {
                get { return RSConstants.ManifestOption; }
            }
            public RSUnloadOptionKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Null is refused only for a fresh builder; with an origin it is allowed
                    // because Copy treats a null keyword as keeping the origin's.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    keyword = value;
                    SetModified();
                }
            }

            protected override RSManifestOption BuildImpl()
            {
                // With an origin the result is a copy carrying the builder's keyword and
                // copy-tracker token; otherwise a new node is emitted, and an
                // ArgumentNullException from it is rethrown as the exception
                // GetMissingMemberException builds.
                if (Origin != null)
                    return Origin.Copy(keyword, this.CopyTrackerToken);
                try
                {
                    return RSEmit.Instance.ManifestOption(keyword, Comments);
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
