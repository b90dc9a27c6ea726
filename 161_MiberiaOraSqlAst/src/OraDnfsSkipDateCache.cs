/*
 * Holds a keyword and an SQL literal value as a tree node whose two members are fixed at
 * construction. Nodes come from the validating constructors, from Copy and Replace through
 * OraEmit, from the Serializer reading members back in the order WriteChildren writes them, or
 * from the Builder. The Builder collects pending members and builds through Copy when it started
 * from an existing node, or through OraEmit otherwise. Tree walkers read the members through
 * GetSlot, Keyword at index 0 and Value at index 1.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraDnfsSkipDateCache : OraRecordSpecItem
    {
        public readonly OraDnfsSkipDateCacheKeyword Keyword;
        public readonly Miberia.AnsiSql.AST.SqlLiteral Value;
        public const string NodeName = "DnfsSkipDateCache";
        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723778487625L;

        #region Constructor methods

        /// <summary>
        /// MemberValidation runs inside the initializer's argument because a constructor
        /// initializer cannot run statements; it throws on a null member or yields true, which
        /// passes keyword through unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraDnfsSkipDateCache(OraDnfsSkipDateCacheKeyword keyword, Miberia.AnsiSql.AST.SqlLiteral value)
            : this(MemberValidation(keyword, value) ? keyword : null, value, 0)
        { }

        /// <summary>
        /// Keyword is checked before Value, so when both are null the exception names Keyword.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraDnfsSkipDateCacheKeyword keyword, Miberia.AnsiSql.AST.SqlLiteral value)
        {
            string param =
                keyword == null ? "Keyword" :
                value == null ? "Value" : null;
            if (param != null)
            {
                throw new global::System.ArgumentNullException(param, "OraDnfsSkipDateCache must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating internal one; the
        /// Serializer uses it, so deserialized nodes are not null-checked.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraDnfsSkipDateCache(OraDnfsSkipDateCacheKeyword keyword, Miberia.AnsiSql.AST.SqlLiteral value, int __filler)
            : base(0)
        {
            this.Keyword = keyword;
            Value= value;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraDnfsSkipDateCache(OraDnfsSkipDateCacheKeyword keyword, Miberia.AnsiSql.AST.SqlLiteral value, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, value) ? keyword : null, value)
        { }

        /// <summary>
        /// Reached only through the validating constructor above it; the base receives the location
        /// and is told the node is not an error.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraDnfsSkipDateCache(ref Zenletia.Common.AST.LocationInfo locationInfo, OraDnfsSkipDateCacheKeyword keyword, Miberia.AnsiSql.AST.SqlLiteral value)
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            Value= value;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraDnfsSkipDateCache(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        #endregion

        /// <summary>
        /// NodeFactory uses this for error nodes made from plain atom text; Keyword and Value stay
        /// null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraDnfsSkipDateCache (Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base (text)
        {}

        /// <summary>
        /// Error node built from a location alone, with isError passed as true and members left
        /// null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraDnfsSkipDateCache (ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base (ref locationInfo, true)
        {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraDnfsSkipDateCache (Zenletia.Common.AST.PlainAtom node)
            : base (node)
        {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.DnfsSkipDateCache; }
        }

        /// <summary>
        /// Any index other than 0 or 1 throws, so callers must stay below SlotCount.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Keyword);
            }
            if (index == 1)
            {
                return slot.Fill(Value);
            }
            throw new global::System.ArgumentException("Index out of bounds");
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        #region Factory

        private static NodeFactory factory;
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraDnfsSkipDateCache, OraDnfsSkipDateCache.Builder> Factory
        {
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Null arguments keep the current members, so Copy(value: lit) gives a node with this
        /// node's Keyword and lit; for the same reason a member cannot be cleared through Copy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraDnfsSkipDateCache Copy(OraDnfsSkipDateCacheKeyword keyword = null, Miberia.AnsiSql.AST.SqlLiteral value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = OraEmit.Instance.CreateDnfsSkipDateCache(
                keyword ?? this.Keyword,
                value ?? Value);
            // The new node goes through TrackCopy together with the token source, which may be
            // null.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Each member is passed through ctx.Apply, and the node is rebuilt from the results.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateDnfsSkipDateCache(
                ctx.Apply<OraDnfsSkipDateCacheKeyword>(this.Keyword),
                ctx.Apply<Miberia.AnsiSql.AST.SqlLiteral>(Value));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraDnfsSkipDateCache , OraDnfsSkipDateCache.Builder> {
            protected override OraDnfsSkipDateCache CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            { return new OraDnfsSkipDateCache(ref location); }

            protected override OraDnfsSkipDateCache CreateErrorNode (
                Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            { return new OraDnfsSkipDateCache (text); }

            public override OraDnfsSkipDateCache.Builder CreateBuilder(OraDnfsSkipDateCache node)
            { return new OraDnfsSkipDateCache.Builder (node); }
        }

        #endregion

        #region Serializer
        /// <summary>
        /// The MEF Export attribute makes this class discoverable as an ISerializerDelegate.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraDnfsSkipDateCache>
        {
            public override long Key
            {
                get { return OraDnfsSkipDateCache.uniqueKey; }
            }

            /// <summary>
            /// The write order, Keyword and then Value, must match the casts and read order in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(OraDnfsSkipDateCache node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<OraDnfsSkipDateCacheKeyword>(node.Keyword);
                ctx.Write<Miberia.AnsiSql.AST.SqlLiteral>(node.Value);
            }

            protected override OraDnfsSkipDateCache CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraDnfsSkipDateCache(
                    (OraDnfsSkipDateCacheKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlLiteral)ctx.Read(), 
                    0);
    
            }
        }
        #endregion 

        #region Builder
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraDnfsSkipDateCache>
        {
            /// <summary>
            /// Fields are filled directly rather than through the setters, so a fresh builder is
            /// not marked modified.
            /// </summary>
            public Builder(OraDnfsSkipDateCache origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                    value = origin.Value;
                }
            }

            public override int TypeId { get { return OraConstants.DnfsSkipDateCache; } }

            private OraDnfsSkipDateCacheKeyword keyword;
            public OraDnfsSkipDateCacheKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Null is accepted only when the builder has an origin, where it means keep
                    // the origin's keyword at build time.
                    if (Origin == null && value == null)
                    {
                        throw new global::System.ArgumentNullException("value", "Keyword value can't be null.");
                    }

                    keyword = value;
                    SetModified();
                }
            }
            private Miberia.AnsiSql.AST.SqlLiteral value;
            public Miberia.AnsiSql.AST.SqlLiteral Value
            {
                get { return value; }
                set
                {
                    // With an origin, a null value makes Copy keep the origin's Value.
                    if (Origin == null && value == null)
                    {
                        throw new global::System.ArgumentNullException("value", "Value value can't be null.");
                    }

                    this.value = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, building goes through Copy so unchanged members come from the
            /// origin; without one, a still-null member makes OraEmit throw ArgumentNullException.
            /// </summary>
            protected override OraDnfsSkipDateCache BuildImpl()
            {
                if (Origin != null)
                {
                    return
                        Origin.Copy(
                            keyword,
                            value,
                            CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.DnfsSkipDateCache(keyword, value); ;
                }
                catch (global::System.ArgumentNullException ex)
                {
                    // That ArgumentNullException is turned into the builder's own missing-member
                    // exception.
                    throw this.GetMissingMemberException(ex);
                }
            }

        }
        #endregion 
    }
}
