/*
 * Defines an immutable syntax-tree node with four keyword children, all required. The internal
 * constructors run MemberValidation, which throws ArgumentNullException naming the first null
 * member. They then chain to protected constructors that only assign fields; the serializer's read
 * path calls the filler overload directly and skips the check. GetSlot and SlotCount expose the
 * children by index in field order, which is also the order the serializer writes and reads them.
 * Copy, Replace and the Builder create new nodes through OraEmit.Instance rather than calling the
 * constructors here.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using MiberiaAst = Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;

    /// <summary>
    /// Representation of the OraTieringClause AST node.
    /// </summary>
    public class OraTieringClause : OraCompound
    {
        /// <summary>
        /// Slot order is Segment 0, Tier 1, To 2, Low_Cost_Tbs 3. Error nodes built from text or a
        /// location leave all four unassigned.
        /// </summary>
        public readonly OraKeyword Segment;
        public readonly OraKeyword Tier;
        public readonly SqlKeyword To;
        public readonly OraKeyword Low_Cost_Tbs;

        public const string NodeName = "TieringClause";

        /// <summary>
        /// Created on first access of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723779940223L;

        /// <summary>
        /// A constructor initializer cannot hold statements, so validation is folded into the first
        /// argument. MemberValidation either throws or returns true, and segment then passes
        /// unchanged to the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTieringClause(OraKeyword segment, OraKeyword tier, SqlKeyword to, OraKeyword low_Cost_Tbs)
            : this(MemberValidation(segment, tier, to, low_Cost_Tbs) ? segment : null, tier, to, low_Cost_Tbs, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword segment, OraKeyword tier, SqlKeyword to, OraKeyword low_Cost_Tbs)
        {
            // Checks members in declaration order and reports only the first null one: with tier
            // and low_Cost_Tbs both null, the exception names Tier.
            string k = segment == null ? "Segment" : tier == null ? "Tier" : to == null ? "To" : low_Cost_Tbs == null ? "Low_Cost_Tbs" : null;
            if (k != null)
            {
                throw new ArgumentNullException(k, "OraTieringClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one with the same
        /// member types. It assigns without checking, so nulls passed here are stored as they are.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTieringClause(OraKeyword segment, OraKeyword tier, SqlKeyword to, OraKeyword low_Cost_Tbs, int __filler)
            : base(0)
        {
            this.Segment = segment;
            this.Tier = tier;
            this.To = to;
            this.Low_Cost_Tbs = low_Cost_Tbs;
        }

        /// <summary>
        /// Uses the same validation trick as above, but chains to the constructor that records a
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTieringClause(OraKeyword segment, OraKeyword tier, SqlKeyword to, OraKeyword low_Cost_Tbs, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(segment, tier, to, low_Cost_Tbs) ? segment : null, tier, to, low_Cost_Tbs)
        {
        }

        /// <summary>
        /// Passes false for the base's isError argument, since all members are supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTieringClause(ref LocationInfo locationInfo, OraKeyword segment, OraKeyword tier, SqlKeyword to, OraKeyword low_Cost_Tbs)
          : base(ref locationInfo, false)
        {
            this.Segment = segment;
            this.Tier = tier;
            this.To = to;
            this.Low_Cost_Tbs = low_Cost_Tbs;
        }

        [ExcludeFromCodeCoverage]
        protected OraTieringClause(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraTieringClause(
          Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// NodeFactory uses this for error nodes: the base gets isError true and no member is
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTieringClause(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraTieringClause(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.TieringClause;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Cases follow the field order and must agree with SlotCount; any index outside 0 to 3
            // throws.
            switch (index)
            {
                case 0:
                      return slot.Fill(this.Segment);
                case 1:
                      return slot.Fill(this.Tier);
                case 2:
                      return slot.Fill(this.To);
                case 3:
                      return slot.Fill(this.Low_Cost_Tbs);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases GetSlot handles.
                return 4;
            }
        }

        /// <summary>Gets the Factory instance used to create nodes.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraTieringClause, OraTieringClause.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        // Common copier, used on Copy method and Builder.BuildImpl* method when builder has Origin.
        [ExcludeFromCodeCoverage]
        public OraTieringClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes this node's members unchanged to OraEmit. TrackCopy then receives the new
            // node and the optional token source, which may be null.
            var r = OraEmit.Instance.CreateTieringClause(this.Segment, this.Tier, this.To, this.Low_Cost_Tbs);

            TrackCopy(r, trackerTokenSource);
            return r;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply before a new node is created, so replacements
            // produce a new parent and leave this node, whose fields are readonly, as it was.
            return OraEmit.Instance.CreateTieringClause(ctx.Apply(Segment), ctx.Apply(Tier), ctx.Apply(To), ctx.Apply(Low_Cost_Tbs));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTieringClause, OraTieringClause.Builder>
        {
            protected override OraTieringClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraTieringClause(ref location);
            }

            protected override OraTieringClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTieringClause(text);
            }

            public override OraTieringClause.Builder CreateBuilder(OraTieringClause node)
            {
                return new OraTieringClause.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraTieringClause>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraTieringClause node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject.
                ctx.Write(node.Segment);
                ctx.Write(node.Tier);
                ctx.Write(node.To);
                ctx.Write(node.Low_Cost_Tbs);
            }

            protected override OraTieringClause CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the four Read calls return the children
                // in the order WriteChildren wrote them. The filler constructor skips the null
                // checks.
                return new OraTieringClause((OraKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTieringClause>
        {
            public Builder(OraTieringClause origin = null)
              : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.TieringClause;
                }
            }

            protected override OraTieringClause BuildImpl()
            {
                // A builder made from an existing node returns a copy of that node.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin only Comments is passed. An ArgumentNullException from
                    // OraEmit is turned into the builder's missing-member exception.
                    return OraEmit.Instance.TieringClause(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
