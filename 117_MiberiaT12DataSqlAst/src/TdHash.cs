/*
 * Defines a syntax tree node whose only child is the SqlKeyword in the Hash field, one of two
 * concrete subclasses of TdValuesHash in these files. Nodes come from the validating internal
 * constructors, from the error constructors that NodeFactory calls, or from Serializer, which
 * writes and reads the one child in slot order. Copy, Replace and Builder.BuildImpl build new
 * nodes through TdEmit.Instance rather than through constructors. AstType, Builder.TypeId, GetSlot
 * and SlotCount describe the single slot to the shared node framework.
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

    public class TdHash : TdValuesHash
    {
        /// <summary>
        /// This is the only child. Nodes from the validating constructors always have it set. The
        /// error constructors never assign it, so it stays null on error nodes.
        /// </summary>
        public readonly AnsiSql.SqlKeyword Hash;

        public const string NodeName = "Hash";

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, before any base constructor,
        /// so a null hash throws before the node exists. MemberValidation either returns true or
        /// throws, so the null branch of the conditional is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdHash(AnsiSql.SqlKeyword hash)
            : this(MemberValidation(hash) ? hash : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(AnsiSql.SqlKeyword hash)
        {
            var nullMember = hash == null ? NodeName : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "TdHash must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the one-argument validating
        /// constructor. Serializer.CreateObject calls it directly, so a deserialized child is
        /// stored without MemberValidation. Passing base(0) gives the node no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHash(AnsiSql.SqlKeyword hash, int __filler)
            : base(0)
        {
            this.Hash = hash;
        }

        [ExcludeFromCodeCoverage]
        internal TdHash(AnsiSql.SqlKeyword hash, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(hash) ? hash : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdHash(ref LocationInfo locationInfo, AnsiSql.SqlKeyword hash) : base(ref locationInfo, false)
        {
            this.Hash = hash;
        }

        [ExcludeFromCodeCoverage]
        protected TdHash(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal TdHash(Sequence<PlainAtom> text) : base(text)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal TdHash(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdHash(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.Hash; }
        }

        /// <summary>
        /// Maps a slot index to a child. Only index 0 is valid, matching SlotCount of 1, and any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Hash);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
    
        /// <summary>
        /// A factory for writing TdHash
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdHash, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
    
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdHash, Builder> 
        {
            protected override TdHash CreateErrorNode(ref LocationInfo location)
            {
                return new TdHash(ref location);
            }

            protected override TdHash CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdHash(text);
            }

            public override Builder CreateBuilder(TdHash node)
            {
                return new Builder(node);
            }
        }
    
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdHash>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdHash node, SerializerContext ctx)
            {
                ctx.Write(node.Hash);
            }

            protected override TdHash CreateObject(SerializerContext ctx)
            {
                // Reads back the single value that WriteChildren wrote and casts it to SqlKeyword.
                return new TdHash((AnsiSql.SqlKeyword)ctx.Read(), 0);
            }
        }
    
        private static Factory<TdHash, Builder> factory = null;
    
        private const long uniqueKey = 639276723624336721;
    
        /// <summary>
        /// Gets a duplicate of the given node with the value of 
        /// its children possibly replaced.
        /// </summary>
        /// <seealso cref="Builder"/>
        [ExcludeFromCodeCoverage]
        public TdHash Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdHash result;
            // Passes the same Hash reference to TdEmit instead of calling a constructor. TrackCopy
            // then links the result to this node through the optional token source.
            result = TdEmit.Instance.CreateHash(this.Hash);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateHash(ctx.Apply(this.Hash));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdHash>
        {
            public Builder(TdHash origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get { return TdConstants.Hash; }
            }
    
            protected override TdHash BuildImpl()
            {
                // With an origin, the build is a tracked copy of it, and this builder has no
                // member setters that could change the result. Without an origin,
                // TdEmit.Instance.Hash receives only the comments. Any ArgumentNullException it
                // throws is rethrown as the builder's missing-member exception.
                if (this.Origin != null) return this.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.Hash(this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
