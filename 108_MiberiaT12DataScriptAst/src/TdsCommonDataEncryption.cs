/*
 * Immutable syntax node for a common data encryption setting: a required keyword followed by an
 * on/off keyword node. Public constructors check both members for null; the serializer uses a
 * constructor that takes a filler argument and skips that check. Tree walkers reach the two
 * children through GetSlot and SlotCount. Changes go through Copy, Replace or the nested Builder,
 * which rebuild nodes through TdsEmit rather than mutating them. The lazily created NodeFactory
 * supplies error nodes and builders, and the exported Serializer writes and reads the children in
 * slot order.
 */
#pragma warning disable 1591
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    using Miberia.T12Data.Sql.Ast;
    using Miberia.Assessment.AssessmentMode.Attributes;


    using static Miberia.T12Data.Script.Ast.TdsConstants;

    using AST = Zenletia.Common.AST;

    public class TdsCommonDataEncryption : TdsCompound
    {
        /// <summary>
        /// Slot 0; always set on nodes made by the validating constructors, and reused unchanged by
        /// Copy.
        /// </summary>
        public readonly TdsKeyword DataEncryption;
        /// <summary>
        /// Slot 1; the only member Copy and the Builder let a caller change.
        /// </summary>
        public readonly TdsOnOffKeywords OnOffKeyword;

        public const string NodeName = "CommonDataEncryption";

        /// <summary>
        /// Created on first read of the Factory property and cached here.
        /// </summary>
        static Factory<TdsCommonDataEncryption, TdsCommonDataEncryption.Builder> factory;

        /// <summary>
        /// Validating constructor: MemberValidation runs inside the constructor initializer, so
        /// null members throw before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonDataEncryption(TdsKeyword dataEncryption, TdsOnOffKeywords onOffKeyword)
            : this(MemberValidation(dataEncryption, onOffKeyword) ? dataEncryption : null, onOffKeyword, 0) { }

        /// <summary>
        /// Returns true or throws; it never returns false, so the ternary at each call site always
        /// passes dataEncryption through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword dataEncryption, TdsOnOffKeywords onOffKeyword)
        {
            string missing;
            // Checks members in declaration order, so when both are null the exception names
            // DataEncryption.
            if (dataEncryption == null)
                missing = nameof(DataEncryption);
            else if (onOffKeyword == null)
                missing = nameof(OnOffKeyword);
            else
                return true;
            throw new ArgumentNullException(missing, $"{nameof(TdsCommonDataEncryption)} must not contain null members.");
        }

        // Initializing constructor
        [ExcludeFromCodeCoverage]
        protected TdsCommonDataEncryption(
            TdsKeyword dataEncryption, TdsOnOffKeywords onOffKeyword, int __filler)
            : base(0)
        {
            // Assigns without checks; this overload is reached from the validating constructor and
            // directly from the serializer.
            this.DataEncryption = dataEncryption;
            this.OnOffKeyword = onOffKeyword;
        }

        // Initializing constructor
        [ExcludeFromCodeCoverage]
        internal TdsCommonDataEncryption(
            TdsKeyword dataEncryption, TdsOnOffKeywords onOffKeyword, ref AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dataEncryption, onOffKeyword) ? dataEncryption : null, onOffKeyword) { }

        // Initializing constructor
        [ExcludeFromCodeCoverage]
        protected TdsCommonDataEncryption(
            ref AST.LocationInfo locationInfo, TdsKeyword dataEncryption, TdsOnOffKeywords onOffKeyword)
            : base(ref locationInfo, false)
        {
            this.DataEncryption = dataEncryption;
            this.OnOffKeyword = onOffKeyword;
        }

        // Error node constructor
        [ExcludeFromCodeCoverage]
        protected TdsCommonDataEncryption(ref AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        // Error node constructor
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonDataEncryption(Sequence<PlainAtom> text)
            : base(text) { }

        // Error node constructor
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonDataEncryption(ref AST.LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        // Reconstructor
        [ExcludeFromCodeCoverage]
        protected TdsCommonDataEncryption(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.CommonDataEncryption; } }

        /// <summary>
        /// Maps slot indexes to children in declaration order; the cases must agree with SlotCount,
        /// and any index outside 0..1 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.DataEncryption);
                case 1: return slot.Fill(this.OnOffKeyword);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsCommonDataEncryption, TdsCommonDataEncryption.Builder> Factory
        {
            // The ?? assignment creates the NodeFactory on first access and returns the cached one
            // afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null onOffKeyword keeps the existing keyword node; a value builds a fresh
        /// OnOffKeywords node of that kind with empty comments. DataEncryption is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsCommonDataEncryption Copy(
            OnOffKeywords? onOffKeyword = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateCommonDataEncryption(this.DataEncryption, onOffKeyword == null ? this.OnOffKeyword : TdsEmit.Instance.OnOffKeywords(kind: onOffKeyword.Value, comments: default(Comments)));
            // Records the link from this node to its copy, using the given token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child and builds a new node from the results.
            return TdsEmit.Instance.CreateCommonDataEncryption(ctx.Apply(this.DataEncryption), ctx.Apply(this.OnOffKeyword));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsCommonDataEncryption, TdsCommonDataEncryption.Builder>
        {
            protected override TdsCommonDataEncryption CreateErrorNode(ref AST.LocationInfo location)
            {
                return new TdsCommonDataEncryption(ref location);
            }

            protected override TdsCommonDataEncryption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsCommonDataEncryption(text);
            }

            public override TdsCommonDataEncryption.Builder CreateBuilder(TdsCommonDataEncryption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported so MEF composition discovers it; Key must stay unique and unchanged for stored
        /// data to map back to this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsCommonDataEncryption>
        {
            const long uniqueKey = 639276723738829116;
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Children are written in slot order; CreateObject reads them back in the same order,
            /// so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdsCommonDataEncryption node, SerializerContext ctx)
            {
                ctx.Write(node.DataEncryption);
                ctx.Write(node.OnOffKeyword);
            }

            /// <summary>
            /// Uses the filler constructor, so a deserialized node is not checked for null members.
            /// </summary>
            protected override TdsCommonDataEncryption CreateObject(SerializerContext ctx)
            {
                // Fields are initialized in declaration order, except read-only fields
                // whose initializations have been lifted up to constructor.
                return new TdsCommonDataEncryption(
                    // dataEncryption
                    (TdsKeyword)ctx.Read(),
                    // onOffKeyword
                    (TdsOnOffKeywords)ctx.Read(),
                    // filler
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsCommonDataEncryption>
        {
            /// <summary>
            /// When editing an existing node, the builder starts from the origin's keyword kind;
            /// otherwise it starts from the enum's default value.
            /// </summary>
            public Builder(TdsCommonDataEncryption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.onOffKeyword = (OnOffKeywords)origin.OnOffKeyword.Kind;
                }
            }

            public override int TypeId { get { return TdsConstants.CommonDataEncryption; } }

            OnOffKeywords onOffKeyword = default(OnOffKeywords);
            public OnOffKeywords OnOffKeyword
            {
                get { return this.onOffKeyword; }
                set
                {
                    // The local copy of Origin is never used after it is read.
                    var origin = Origin;    // For debugging purposes
                    this.onOffKeyword = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the result is a Copy. Because onOffKeyword is never null here, Copy
            /// always builds a fresh keyword node, and the origin's keyword comments are not
            /// carried over. Without an origin, the node is emitted from scratch with the builder's
            /// comments.
            /// </summary>
            protected override TdsCommonDataEncryption BuildImpl()
            {
                if (this.Origin != null)
                    {
                    return this.Origin.Copy(onOffKeyword: this.onOffKeyword, trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdsEmit.Instance.CommonDataEncryption(this.onOffKeyword, comments: this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // Turns a null-member failure from the emitter into the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
