/*
 * Defines the abstract base for Scala top-level statement nodes and a concrete variant whose only
 * child is a semicolon punctuator. The internal constructors reject a null child before storing
 * it. The serializer instead calls the unvalidated filler constructor and stores whatever it
 * reads. The node exposes its child as slot 0 for generic traversal, recreates itself through the
 * emitter singleton when copied or rewritten, and round-trips through a serializer that writes and
 * reads that one child under a fixed key. Error nodes carry a location or raw text and leave the
 * child unset.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Represents an AST node in the <see cref="https://www.scala-lang.org/docs/reference/grammar.html#:~:text=TopStat%20%20%20%3A%3A%3D%20%7B%20Annotation%20%7D%20%5BMod%5D%20TmplDef">TopStat</see> grammar rule.
    /// </summary>
    public abstract class SclTopStat : SclCompound
    {
        /// <summary>
        /// Node-name constant at the abstract level; each derived class declares its own NodeName,
        /// which hides this one when accessed through the derived type.
        /// </summary>
        public const string NodeName = "TopStat";
        /// <summary>
        /// Ignores its argument and passes 0 to the base; derived filler constructors chain here
        /// and then assign their child fields themselves.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStat(int __filler) : base(0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// The location-only form always forwards isError as true, so it produces an error node;
        /// the two-argument overload above lets the caller choose.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStat(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStat(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
    }

    /// <summary>
    /// Represents an AST node in the <see cref="https://www.scala-lang.org/docs/reference/grammar.html#:~:text=TopStat%20%20%20%3A%3A%3D%20%7B%20Annotation%20%7D%20%5BMod%5D%20TmplDef">TopStat</see> grammar rule.
    /// </summary>
    public class SclTopStatComment : SclTopStat
    {
        /// <summary>
        /// The single child, exposed as slot 0; the error-node constructors never assign it, so it
        /// stays null on those nodes.
        /// </summary>
        public readonly SclPunctuator Semicolon;
        public const string NodeName = "TopStatComment";
        /// <summary>
        /// Created by the Factory property on first access and cached here for later calls.
        /// </summary>
        private static Factory75 factory;
        /// <summary>
        /// Returned by the nested Serializer's Key property to tag this node type in serialized
        /// output.
        /// </summary>
        private const long uniqueKey = 637806294362900935L;
        /// <summary>
        /// Validation runs inside the this(...) argument, so a null semicolon throws before any
        /// constructor body runs; the ternary always yields semicolon because MemberValidation
        /// either returns true or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTopStatComment(SclPunctuator semicolon) : this(MemberValidation(semicolon) ? semicolon : null, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPunctuator semicolon)
        {
            string __missingArgument = null;
            if (semicolon == null) __missingArgument = "Semicolon";
            // The parameter name is set to the member name, "Semicolon", so the exception
            // identifies which child was missing.
            if (__missingArgument != null) throw new System.ArgumentNullException(__missingArgument, "SclTopStatComment must not contain null members.");
            return true;
        }
        /// <summary>
        /// Stores the child without validation; the Serializer reaches this constructor directly,
        /// so a deserialized value is stored as read.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStatComment(SclPunctuator semicolon, int __filler) : base(0)
        {
            Semicolon = semicolon;
        }
        /// <summary>
        /// Validating counterpart that also records source location; it chains to the protected
        /// location constructor below, which passes isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTopStatComment(SclPunctuator semicolon, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(semicolon) ? semicolon : null)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStatComment(ref Zenletia.Common.AST.LocationInfo locationInfo, SclPunctuator semicolon) : base(ref locationInfo, false)
        {
            Semicolon = semicolon;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStatComment(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal protected SclTopStatComment(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Error node from a location alone: Semicolon stays null and isError is true. Factory75's
        /// CreateErrorNode calls this.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal protected SclTopStatComment(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTopStatComment(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.TopStatComment;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Semicolon);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        /// <summary>
        /// Returns the cached Factory75, creating it on first access.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclTopStatComment, SclTopStatComment.Builder> Factory => factory ?? (factory = new Factory75());
        /// <summary>
        /// Builds a new node through the emitter around the same Semicolon reference, then records
        /// the copy against the optional tracker token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclTopStatComment Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreateTopStatComment(Semicolon);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Runs the replacer context over the single child and builds a fresh node from the result;
        /// this node's own field is readonly and left as it was.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateTopStatComment(ctx.Apply(Semicolon));
        }
        /// <summary>
        /// Supplies error nodes from either a location or raw text, and wraps an existing node in a
        /// Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory75 : Zenletia.Common.AST.Factory<SclTopStatComment, SclTopStatComment.Builder>
        {
            protected override SclTopStatComment CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SclTopStatComment(ref location);
            }
            protected override SclTopStatComment CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SclTopStatComment(text);
            }
            public override SclTopStatComment.Builder CreateBuilder(SclTopStatComment node)
            {
                return new SclTopStatComment.Builder(node);
            }
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization layer can discover
        /// it by composition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclTopStatComment>
        {
            public override long Key => SclTopStatComment.uniqueKey;
            protected override void WriteChildren(SclTopStatComment node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes exactly one child; CreateObject must read back the same count in the same
                // order.
                ctx.Write<SclPunctuator>(node.Semicolon);
            }
            protected override SclTopStatComment CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Casts the next read object to SclPunctuator and uses the non-validating filler
                // constructor; a different object type in the stream throws InvalidCastException.
                return new SclTopStatComment((SclPunctuator)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Builder for the semicolon variant; it keeps no child member of its own.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclTopStatComment>
        {
            public Builder(SclTopStatComment origin = null): base(origin)
            {
            }
            public override int TypeId => SclConstants.TopStatComment;
            protected override SclTopStatComment BuildImpl()
            {
                // With an origin, building returns a copy of that node through Copy, passing the
                // builder's tracker token.
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try
                {
                    // Without an origin, the builder passes its Comments to the emitter; an
                    // ArgumentNullException from that call is converted by
                    // GetMissingMemberException.
                    return SclEmit.Instance.TopStatComment(Comments);
                }
                catch (System.ArgumentNullException __ex)
                {
                    throw GetMissingMemberException(__ex);
                }
            }
        }
    }
}
