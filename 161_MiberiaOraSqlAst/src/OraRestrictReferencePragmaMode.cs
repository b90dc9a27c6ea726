namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents the node of type <c>OraRestrictReferencePragmaMode</c>.
    /// </summary>
    public class OraRestrictReferencePragmaMode : OraCompound
    {
        /// <summary>
        /// Required member; only the error-node constructors leave it null.
        /// </summary>
        public readonly OraRestrictReferencePragmaKeyword Keyword;
        /// <summary>
        /// Optional member; an empty Option means no comma follows the keyword.
        /// </summary>
        public readonly Option<SqlPunctuator> Comma;

        #region Auxiliary

        public const string NodeName = "RestrictReferencePragmaMode";
        /// <summary>
        /// Returned as the Serializer's Key, so the serializer delegate for this node type reports
        /// this value.
        /// </summary>
        private const long uniqueKey = 639276723780640244;
        private static NodeFactory factory;

        #endregion
        

        #region Instance construction and initialization

        /// <summary>
        /// MemberValidation runs inside the constructor chain, so a null keyword throws
        /// ArgumentNullException before the base constructor runs. The conditional always yields
        /// keyword, because validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRestrictReferencePragmaMode(OraRestrictReferencePragmaKeyword keyword, Option<SqlPunctuator> comma)
            : this(MemberValidation(keyword) ? keyword : null, comma, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraRestrictReferencePragmaKeyword keyword)
        {
            if (Equals(keyword, null))
                throw new ArgumentNullException("Keyword", "OraRestrictReferencePragmaMode must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validating overload that also records the location, and passes isError false to base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRestrictReferencePragmaMode(OraRestrictReferencePragmaKeyword keyword, Option<SqlPunctuator> comma, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null, comma)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraRestrictReferencePragmaMode(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: base receives isError true, and both members keep their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRestrictReferencePragmaMode(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraRestrictReferencePragmaMode(ref LocationInfo locationInfo, OraRestrictReferencePragmaKeyword keyword, Option<SqlPunctuator> comma)
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            this.Comma = comma;
        }

        /// <summary>
        /// Non-validating constructor; the unused int only separates its signature from the
        /// validating two-argument one. The Serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRestrictReferencePragmaMode(OraRestrictReferencePragmaKeyword keyword, Option<SqlPunctuator> comma, int __filler)
            : base(0)
        {
            this.Keyword = keyword;
            this.Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        protected OraRestrictReferencePragmaMode(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraRestrictReferencePragmaMode(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #endregion

        #region Structural

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.RestrictReferencePragmaMode; } }

        /// <summary>
        /// Requests the <c>index</c>th slot of this node, reading it into <c>slot</c>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Keyword and slot 1 is Comma; these must match SlotCount and the
            // Serializer's order.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Keyword);
                case 1:
                    return Comma.Fill(ref slot);
            }

            // Any index other than 0 or 1 is rejected.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<OraRestrictReferencePragmaMode, Builder> Factory
        {
            // The NodeFactory is created on first access, then cached and reused.
            get { return OraRestrictReferencePragmaMode.factory ?? (OraRestrictReferencePragmaMode.factory = new NodeFactory()); }
        }

        #endregion

        #region Builder and Copy

        /// <summary>
        /// A null keyword keeps the current one. For comma, null keeps the current Comma, true
        /// inserts a comma punctuator, and false gives an empty Option. For example, Copy(comma:
        /// false) on a node with a comma returns a copy without it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRestrictReferencePragmaMode Copy(OraRestrictReferencePragmaKeyword keyword = null, bool? comma = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraRestrictReferencePragmaMode result
                = OraEmit.Instance.CreateRestrictReferencePragmaMode
                    ( keyword ?? this.Keyword
                    , comma.HasValue ? comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Comma : (Option<SqlPunctuator>)Option.Empty : this.Comma
                    );
            // Passes the new node and the caller's token source to TrackCopy before returning it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply, and the node is rebuilt from the results through
            // OraEmit.
            return OraEmit.Instance.CreateRestrictReferencePragmaMode
                ( ctx.Apply(this.Keyword)
                , ctx.Apply(Comma)
                );
        }

        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRestrictReferencePragmaMode, Builder>
        {
            #region Constructor

            /// <summary>
            /// Used by the factory for error nodes; both overloads leave Keyword null and Comma
            /// empty.
            /// </summary>
            protected override OraRestrictReferencePragmaMode CreateErrorNode(ref LocationInfo location)
            {
                return new OraRestrictReferencePragmaMode(ref location);
            }

            protected override OraRestrictReferencePragmaMode CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRestrictReferencePragmaMode(text);
            }

            #endregion

            public override Builder CreateBuilder(OraRestrictReferencePragmaMode node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRestrictReferencePragmaMode>
        {
            private OraRestrictReferencePragmaKeyword keyword;
            /// <summary>
            /// Three states: null means leave unchanged (or not given), true means add a comma, and
            /// false means remove it.
            /// </summary>
            private bool? comma;

            public Builder(OraRestrictReferencePragmaMode origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                    // Set to true only when the origin has a comma. Otherwise it stays null, so
                    // building from that origin keeps its empty Comma.
                    if (origin.Comma.HasValue)
                        this.comma = origin.Comma.HasValue;
                }
            }

            override public int TypeId { get { return OraConstants.RestrictReferencePragmaMode; } }

            public OraRestrictReferencePragmaKeyword Keyword
            {
                get { return this.keyword; }
                set 
                {
                    // Null is allowed when there is an origin, because Copy's keyword ??
                    // this.Keyword then keeps the origin's keyword. Without an origin, a null
                    // keyword is rejected here.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    this.keyword = value;
                    SetModified();
                }          
            }

            public bool? Comma
            {
                get { return this.comma; }
                set 
                {
                    this.comma = value;
                    SetModified();
                }          
            }

            protected override OraRestrictReferencePragmaMode BuildImpl()
            {
                // With an origin, the build goes through Copy, so null builder values leave the
                // origin's members in place.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.keyword, this.comma, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, OraEmit creates the node from the builder's values and
                    // Comments.
                    return OraEmit.Instance.RestrictReferencePragmaMode(this.keyword, this.comma, this.Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // A null member reported by OraEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exception);
                }            
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraRestrictReferencePragmaMode>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraRestrictReferencePragmaMode node, SerializerContext ctx)
            {
                // Write order: Keyword, then Comma. CreateObject reads them back in this order.
                ctx.Write(node.Keyword);
                node.Comma.Serialize(ctx);
            }

            protected override OraRestrictReferencePragmaMode CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so deserialized nodes skip
                // MemberValidation.
                return new OraRestrictReferencePragmaMode((OraRestrictReferencePragmaKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }
    }
}
