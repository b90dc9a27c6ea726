/*
 * Defines a syntax tree node that stores its single TdKeyword child in the
 * TdValidOrTransactionTime base class and exposes it through the Systemtime alias. Validating
 * constructors reject a null keyword before the base runs, and error constructors build
 * keywordless nodes for NodeFactory. Serializer round-trips the keyword. Copy, the base-typed
 * CopyValidOrTransactionTime, Replace and Builder all create nodes through TdEmit.Instance.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using AnsiSql = Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using static TdConstants;

    public class TdSystemTime : TdValidOrTransactionTime
    {

        /// <summary>
        /// The keyword corresponding to <c>SYSTEM_TIME</c>
        /// </summary>
        public TdKeyword Systemtime {
            // Returns the Keyword held by the base class, so Systemtime and Keyword are the same
            // object.
            get {
                return this.Keyword;
            }
        }        public new const string NodeName = "SystemTime";

        /// <summary>
        /// Throws ArgumentNullException with the parameter name "Keyword" for a null keyword. This
        /// happens before the base constructor runs. Because MemberValidation returns true or
        /// throws, the null branch of the conditional is unreachable.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSystemTime(TdKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword keyword)
        {
            var nullMember = keyword == null ? "Keyword" : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "TdSystemTime must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The keyword is handed to the base as (keyword, 0) instead of being assigned here,
        /// because the base class stores it. Serializer.CreateObject uses this overload, so the
        /// null check is skipped for deserialized nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSystemTime(TdKeyword keyword, int __filler)
            : base(keyword, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        internal TdSystemTime(TdKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        {
        }

        /// <summary>
        /// Hands the location and the keyword to the base. The error constructors below instead
        /// pass true as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSystemTime(ref LocationInfo locationInfo, TdKeyword keyword) : base(ref locationInfo, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdSystemTime(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal TdSystemTime(Sequence<PlainAtom> text) : base(text)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal TdSystemTime(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdSystemTime(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Must match Builder.TypeId. Both return the SystemTime constant, which is reached
            // here through the static import of TdConstants.
            get { return SystemTime; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Slot 0 holds the base class's Keyword, the same object Systemtime returns.
                    // Any other index throws.
                    return slot.Fill(Keyword);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
    
        /// <summary>
        /// A factory for writing TdSystemTime
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdSystemTime, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
    
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdSystemTime, Builder> 
        {
            protected override TdSystemTime CreateErrorNode(ref LocationInfo location)
            {
                return new TdSystemTime(ref location);
            }

            protected override TdSystemTime CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdSystemTime(text);
            }

            public override Builder CreateBuilder(TdSystemTime node)
            {
                return new Builder(node);
            }
        }
    
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdSystemTime>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdSystemTime node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }

            protected override TdSystemTime CreateObject(SerializerContext ctx)
            {
                return new TdSystemTime((TdKeyword)ctx.Read(), 0);
            }
        }
    
        private static Factory<TdSystemTime, Builder> factory = null;
    
        private const long uniqueKey = 639276723624334691;
    
        /// <summary>
        /// Gets a duplicate of the given node with the value of 
        /// its children possibly replaced.
        /// </summary>
        /// <seealso cref="Builder"/>
        [ExcludeFromCodeCoverage]
        protected override TdValidOrTransactionTime CopyValidOrTransactionTime(ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(trackerTokenSource);
        }
    
        [ExcludeFromCodeCoverage]
        public TdSystemTime Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdSystemTime result;
            // Rebuilds the node through TdEmit with the same keyword reference, then registers the
            // copy with TrackCopy. A null token source is passed on as given.
            result = TdEmit.Instance.CreateSystemTime(this.Keyword);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context maps the keyword first, and a new node is built from the
            // result. This node itself is not modified.
            return TdEmit.Instance.CreateSystemTime(ctx.Apply(this.Keyword));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdSystemTime>
        {
            public Builder(TdSystemTime origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get { return TdConstants.SystemTime; }
            }
    
            protected override TdSystemTime BuildImpl()
            {
                // An origin turns the build into a tracked copy. Otherwise
                // TdEmit.Instance.SystemTime receives only Comments. Any ArgumentNullException it
                // throws is reported through GetMissingMemberException.
                if (this.Origin != null) return this.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.SystemTime(this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
