/*
 * Models a node with a single Cache keyword child, derived from SqlCacheIdentityOption and tied to
 * T-SQL language services. A static constructor captures TSqlLanguageServices.InitToken, and every
 * instance constructor reads that shared field. The internal constructors validate Cache before
 * the protected ones store it; the error-node constructors leave it at its default. Serialization,
 * Copy, Replace and the Builder all handle the one child and create new nodes through
 * TSqlEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlDefaultCache : Miberia.AnsiSql.AST.SqlCacheIdentityOption
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Cache;

        public const string NodeName = "DefaultCache";

        static readonly Zenletia.Common.Nil InitToken;

        static NodeFactory factory;

        const long uniqueKey = 639289926859452328L;

        /// <summary>
        /// Reading TSqlLanguageServices.InitToken here runs that class's static initialization
        /// before any TSqlDefaultCache instance is created.
        /// </summary>
        static TSqlDefaultCache()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation sits inside the chained call because C# allows no statements before it.
        /// It throws or returns true, so cache passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDefaultCache(Miberia.AnsiSql.AST.SqlKeyword cache) 
            : 
                this(MemberValidation(cache) ? cache : default, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Miberia.AnsiSql.AST.SqlKeyword cache)
        {
            // Only a Cache equal to the default SqlKeyword value is rejected, and it is reported
            // under the parameter name "Cache".
            var argName = cache == default(Miberia.AnsiSql.AST.SqlKeyword) ? "Cache" : null;
            if (argName != null)
                throw new ArgumentNullException(argName, "TSqlDefaultCache must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter separates this unchecked overload from the validating one.
        /// CreateObject in the Serializer calls it, so deserialized nodes are not validated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDefaultCache(
            Miberia.AnsiSql.AST.SqlKeyword cache, int __filler) : base(0)
        {
            // Every instance constructor reads InitToken, which the static constructor has set by
            // the time any of them runs.
            var initToken = InitToken;
            Cache = cache;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlDefaultCache(Miberia.AnsiSql.AST.SqlKeyword cache, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(cache) ? cache : default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDefaultCache(
            ref LocationInfo locationInfo, 
            Miberia.AnsiSql.AST.SqlKeyword cache) : base(ref locationInfo, false)
        {
            var initToken = InitToken;
            Cache = cache;
        }

        /// <summary>
        /// The caller decides isError; Cache stays at its default either way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDefaultCache(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlDefaultCache(Sequence<PlainAtom> text) : base(text)
        {
            var initToken = InitToken;
        }

        /// <summary>
        /// Builds an error node: isError is true and no Cache keyword is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDefaultCache(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDefaultCache(PlainAtom node) : base(node)
        {
            var initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.DefaultCache; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot and returns Cache; any other index throws, which
            // matches a SlotCount of 1.
            switch (index)
            {
                case 0: return slot.Fill(Cache);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// The factory is created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlDefaultCache, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        public TSqlDefaultCache 
            Copy(
                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The new node is built from the same Cache reference and then recorded for copy
            // tracking; trackerTokenSource may be null.
            var node = TSqlEmit.Instance.CreateDefaultCache(Cache);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Cache is passed through ctx.Apply, and the result becomes the child of a new node.
            return TSqlEmit.Instance.
                CreateDefaultCache(
                    ctx.Apply(Cache));
        }

        /// <summary>
        /// Returns the T-SQL services instance, although the base type comes from the AnsiSql
        /// namespace.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlDefaultCache, Builder>
        {
            /// <summary>
            /// Both error factories produce nodes with no Cache child: this one from a location,
            /// the next from raw text.
            /// </summary>
            protected override TSqlDefaultCache CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDefaultCache(ref location);
            }

            protected override TSqlDefaultCache CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDefaultCache(text);
            }

            public override Builder CreateBuilder(TSqlDefaultCache node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlDefaultCache>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the single child; CreateObject must read exactly one value to match.
            /// </summary>
            protected override void WriteChildren(TSqlDefaultCache node, SerializerContext ctx)
            {
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Cache);
            }

            protected override TSqlDefaultCache CreateObject(SerializerContext ctx)
            {
                return new TSqlDefaultCache((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDefaultCache>
        {
            public Builder(TSqlDefaultCache origin = default(TSqlDefaultCache)) : base(origin)
            {
            }

            public override int TypeId { get { return TSqlConstants.DefaultCache; } }

            /// <summary>
            /// When an Origin is set, it is copied using this builder's tracker token. Otherwise
            /// the node is built from Comments, and an ArgumentNullException for a missing member
            /// becomes the exception from GetMissingMemberException.
            /// </summary>
            protected override TSqlDefaultCache BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return TSqlEmit.Instance.DefaultCache(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
