/*
 * Represents a node with one required SqlKeyword child, Not, deriving from SqlNotKeywordBase.
 * Internal constructors null-check Not before chaining, and protected ones store it. Copy, Replace
 * and the Builder create instances through SqlEmit.Instance. The Builder keeps no keyword of its
 * own, so it either copies its origin or emits a node from its Comments.
 */
#pragma warning disable 1591
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System;
    using System.Collections.Immutable;
    

    /// <summary>
    /// Provides support for NotKeyword nodes
    /// </summary>
    public partial class SqlNotKeyword : SqlNotKeywordBase
    {
        /// <summary>
        /// Non-null on nodes from the validating constructors; error nodes leave it unset.
        /// </summary>
        public readonly SqlKeyword Not;
        public new const string NodeName = "NotKeyword";
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723486312542L;

        /// <summary>
        /// The ternary always yields not, as MemberValidation either throws or returns true. It
        /// runs the check before the chained constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlNotKeyword(Miberia.AnsiSql.AST.SqlKeyword not)
            : this(MemberValidation(not) ? not : null, 0) 
        { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword not)
        {
            {
                // A null keyword throws ArgumentNullException naming "Not".
                if (not == null) { throw new ArgumentNullException("Not", "SqlNotKeyword must not contain null members."); }
            }
            return true;
        }

        /// <summary>
        /// The int only separates this signature from the validating one and reaches the base
        /// filler constructor. Not is stored unchecked, and Serializer.CreateObject calls this
        /// form.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNotKeyword(Miberia.AnsiSql.AST.SqlKeyword not, int __filler)
            : base(0) 
        {
            this.Not = not;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlNotKeyword(Miberia.AnsiSql.AST.SqlKeyword not, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(not) ? not : null) 
        { }
        /// <summary>
        /// Passes false as isError, marking a valid node at the given location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNotKeyword(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword not)
            : base(ref locationInfo, false) 
        {
            this.Not = not;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNotKeyword(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) 
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlNotKeyword(global::Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location: passes true as isError and leaves Not unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlNotKeyword(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) 
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNotKeyword(PlainAtom node)
            : base(node) 
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.NotKeyword; } }

        /// <summary>
        /// Index 0 fills the slot with Not. Any other index throws ArgumentException, in line with
        /// SlotCount of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Not);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public static Factory<SqlNotKeyword, SqlNotKeyword.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Takes no member overrides, so the copy always reuses this node's Not keyword. TrackCopy
        /// records the copy against the token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlNotKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = global::Miberia.AnsiSql.AST.SqlEmit.Instance.CreateNotKeyword(this.Not);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Lets the context replace the keyword and emits a new node from the result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return global::Miberia.AnsiSql.AST.SqlEmit.Instance.CreateNotKeyword(ctx.Apply(this.Not));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlNotKeyword, SqlNotKeyword.Builder>
        {
            protected override SqlNotKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new SqlNotKeyword(ref location);
            }

            protected override SqlNotKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlNotKeyword(text);
            }

            public override SqlNotKeyword.Builder CreateBuilder(SqlNotKeyword node)
            {
                return new SqlNotKeyword.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlNotKeyword>
        {
            public override long Key { get { return SqlNotKeyword.uniqueKey; } }

            /// <summary>
            /// Writes only the keyword. CreateObject reads it back from that one position and casts
            /// it to SqlKeyword.
            /// </summary>
            protected override void WriteChildren(SqlNotKeyword node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Not);
            }

            protected override SqlNotKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so the keyword that was read is not null-checked.
                return new SqlNotKeyword((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder : global::Zenletia.Common.AST.CompoundBuilder<SqlNotKeyword>
        {

            public Builder(SqlNotKeyword origin = null)
                : base(origin)
            { }

            public override int TypeId
            {
                get { return SqlConstants.NotKeyword; }
            }

            /// <summary>
            /// With an origin, the builder returns a copy of it with the tracker token, since the
            /// builder exposes no member to change. Otherwise it emits through
            /// SqlEmit.Instance.NotKeyword with the builder's Comments. An ArgumentNullException is
            /// converted through GetMissingMemberException.
            /// </summary>
            protected override SqlNotKeyword BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(base.CopyTrackerToken);
                }
                try
                {
                    return global::Miberia.AnsiSql.AST.SqlEmit.Instance.NotKeyword(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

        }
    }
}

#pragma warning restore 1591
