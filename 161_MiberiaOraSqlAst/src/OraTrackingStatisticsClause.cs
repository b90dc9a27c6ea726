/*
 * Defines an immutable syntax-tree node with six children: five required and one optional keyword
 * held in an Option. The internal constructors run MemberValidation over the five required members
 * and chain to protected constructors that assign fields, while the serializer uses the unchecked
 * filler overload. Copy takes optional overrides for TimeInterval, Keyw, No and Keyw2. The Builder
 * keeps its own copies of those four values, so BuildImpl can either copy an origin with overrides
 * or create a fresh node through OraEmit.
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
    /// Representation of the OraTrackingStatisticsClause AST node.
    /// </summary>
    public class OraTrackingStatisticsClause : OraCompound
    {
        /// <summary>
        /// Slot order is After 0, TimeInterval 1, Keyw 2, Of 3, No 4, Keyw2 5.
        /// </summary>
        public readonly SqlKeyword After;
        public readonly SqlLiteral TimeInterval;
        public readonly OraDaysMonthsYearsKeyword Keyw;
        public readonly SqlKeyword Of;
        /// <summary>
        /// The optional child is the only member MemberValidation does not check; Copy and the
        /// Builder represent it as a bool? flag.
        /// </summary>
        public readonly Option<SqlKeyword> No;
        public readonly OraAccessCreationModificationKeyword Keyw2;

        public const string NodeName = "TrackingStatisticsClause";

        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723779943314L;

        /// <summary>
        /// No is not passed to MemberValidation. The validation result only gates after, which
        /// otherwise passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTrackingStatisticsClause(SqlKeyword after, SqlLiteral timeInterval, OraDaysMonthsYearsKeyword keyw, SqlKeyword of, Option<SqlKeyword> no, OraAccessCreationModificationKeyword keyw2)
            : this(MemberValidation(after, timeInterval, keyw, of, keyw2) ? after : null, timeInterval, keyw, of, no, keyw2, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword after, SqlLiteral timeInterval, OraDaysMonthsYearsKeyword keyw, SqlKeyword of, OraAccessCreationModificationKeyword keyw2)
        {
            // Yields the name of the first null member in declaration order: with keyw and of both
            // null, the ArgumentNullException names Keyw.
            string k = after == null ? "After" : timeInterval == null ? "TimeInterval" : keyw == null ? "Keyw" : of == null ? "Of" : keyw2 == null ? "Keyw2" : null;
            if (k != null)
            {
                throw new ArgumentNullException(k, "OraTrackingStatisticsClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this unchecked overload, which is the one the
        /// serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTrackingStatisticsClause(SqlKeyword after, SqlLiteral timeInterval, OraDaysMonthsYearsKeyword keyw, SqlKeyword of, Option<SqlKeyword> no, OraAccessCreationModificationKeyword keyw2, int __filler)
            : base(0)
        {
            this.After = after;
            this.TimeInterval = timeInterval;
            this.Keyw = keyw;
            this.Of = of;
            this.No = no;
            this.Keyw2 = keyw2;
        }

        /// <summary>
        /// Validates as above, then chains to the location-carrying constructor, which passes
        /// isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTrackingStatisticsClause(SqlKeyword after, SqlLiteral timeInterval, OraDaysMonthsYearsKeyword keyw, SqlKeyword of, Option<SqlKeyword> no, OraAccessCreationModificationKeyword keyw2, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(after, timeInterval, keyw, of, keyw2) ? after : null, timeInterval, keyw, of, no, keyw2)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraTrackingStatisticsClause(ref LocationInfo locationInfo, SqlKeyword after, SqlLiteral timeInterval, OraDaysMonthsYearsKeyword keyw, SqlKeyword of, Option<SqlKeyword> no, OraAccessCreationModificationKeyword keyw2)
          : base(ref locationInfo, false)
        {
            this.After = after;
            this.TimeInterval = timeInterval;
            this.Keyw = keyw;
            this.Of = of;
            this.No = no;
            this.Keyw2 = keyw2;
        }

        [ExcludeFromCodeCoverage]
        protected OraTrackingStatisticsClause(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraTrackingStatisticsClause(
          Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node for NodeFactory: the base gets isError true and every member is left
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTrackingStatisticsClause(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraTrackingStatisticsClause(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.TrackingStatisticsClause;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The optional No fills the slot through its own Fill, passing slot by reference,
            // instead of slot.Fill.
            switch (index)
            {
                case 0:
                      return slot.Fill(this.After);
                case 1:
                      return slot.Fill(this.TimeInterval);
                case 2:
                      return slot.Fill(this.Keyw);
                case 3:
                      return slot.Fill(this.Of);
                case 4:
                      return this.No.Fill(ref slot);
                case 5:
                      return slot.Fill(this.Keyw2);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // The optional slot is counted too, so this is 6 whether or not No has a value.
                return 6;
            }
        }

        /// <summary>Gets the Factory instance used to create nodes.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraTrackingStatisticsClause, OraTrackingStatisticsClause.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        // Common copier, used on Copy method and Builder.BuildImpl* method when builder has Origin.
        [ExcludeFromCodeCoverage]
        public OraTrackingStatisticsClause Copy(SqlLiteral timeInterval = null, OraDaysMonthsYearsKeyword keyw = null, bool? no = default(bool?), OraAccessCreationModificationKeyword keyw2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's value, and After and Of are always reused. For no,
            // null keeps this.No, true puts the No keyword in the Option, and false clears it to
            // Option.Empty. For example, Copy(no: false) on a node whose No is set yields the same
            // other children with No empty.
            var r = OraEmit.Instance.CreateTrackingStatisticsClause(this.After, timeInterval == null ? this.TimeInterval : timeInterval, keyw == null ? this.Keyw : keyw, this.Of, no.HasValue ? (no.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.No : (Option<SqlKeyword>)Option.Empty) : this.No, keyw2 == null ? this.Keyw2 : keyw2);

            TrackCopy(r, trackerTokenSource);
            return r;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All six children, including the Option, pass through ctx.Apply before the new node
            // is built.
            return OraEmit.Instance.CreateTrackingStatisticsClause(ctx.Apply(After), ctx.Apply(TimeInterval), ctx.Apply(Keyw), ctx.Apply(Of), ctx.Apply(No), ctx.Apply(Keyw2));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTrackingStatisticsClause, OraTrackingStatisticsClause.Builder>
        {
            protected override OraTrackingStatisticsClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraTrackingStatisticsClause(ref location);
            }

            protected override OraTrackingStatisticsClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTrackingStatisticsClause(text);
            }

            public override OraTrackingStatisticsClause.Builder CreateBuilder(OraTrackingStatisticsClause node)
            {
                return new OraTrackingStatisticsClause.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraTrackingStatisticsClause>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraTrackingStatisticsClause node, SerializerContext ctx)
            {
                ctx.Write(node.After);
                ctx.Write(node.TimeInterval);
                ctx.Write(node.Keyw);
                ctx.Write(node.Of);
                // The Option writes itself, at the same position where CreateObject calls
                // Option<SqlKeyword>.Read.
                node.No.Serialize(ctx);
                ctx.Write(node.Keyw2);
            }

            protected override OraTrackingStatisticsClause CreateObject(SerializerContext ctx)
            {
                // Arguments evaluate left to right, so the reads follow the write order above. The
                // two orders must change together for stored nodes to read back correctly.
                return new OraTrackingStatisticsClause((SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), (OraDaysMonthsYearsKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (OraAccessCreationModificationKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTrackingStatisticsClause>
        {
            /// <summary>
            /// Builder-side values. When a builder has an origin, a null value here makes Copy keep
            /// the origin's child.
            /// </summary>
            private SqlLiteral timeInterval;

            private OraDaysMonthsYearsKeyword keyw;

            /// <summary>
            /// Three states: null leaves No unchanged when copying, true requests the keyword,
            /// false removes it.
            /// </summary>
            private bool? no;

            private OraAccessCreationModificationKeyword keyw2;

            public Builder(OraTrackingStatisticsClause origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    this.timeInterval = origin.TimeInterval;
                    this.keyw = origin.Keyw;
                    // Copies only presence. When the origin has a No, the flag becomes true;
                    // otherwise it stays null, so BuildImpl keeps the origin's empty No.
                    if (origin.No.HasValue)
                    {
                        this.no = new bool?(origin.No.HasValue);
                    }

                    this.keyw2 = origin.Keyw2;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.TrackingStatisticsClause;
                }
            }

            public SqlLiteral TimeInterval
            {
                get
                {
                    return this.timeInterval;
                }
                set
                {
                    // Null is refused only for a builder without an origin. With an origin it is
                    // allowed, and Copy then reuses the origin's TimeInterval.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "TimeInterval value can't be null.");
                    }
                    this.timeInterval = value;
                    SetModified();
                }
            }

            public OraDaysMonthsYearsKeyword Keyw
            {
                get
                {
                    return this.keyw;
                }
                set
                {
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyw value can't be null.");
                    }
                    this.keyw = value;
                    SetModified();
                }
            }

            public bool? No
            {
                get
                {
                    return this.no;
                }
                // There is no null check here, because null is one of the flag's three states.
                set
                {
                    this.no = value;
                    SetModified();
                }
            }

            public OraAccessCreationModificationKeyword Keyw2
            {
                get
                {
                    return this.keyw2;
                }
                set
                {
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyw2 value can't be null.");
                    }
                    this.keyw2 = value;
                    SetModified();
                }
            }

            protected override OraTrackingStatisticsClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    // The builder's four values are passed as overrides; any that are null keep
                    // the origin's children.
                    return this.Origin.Copy(this.timeInterval, this.keyw, this.no, this.keyw2, this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, After and Of are not passed; only the four settable
                    // values and Comments go to OraEmit. A null-argument failure there becomes the
                    // builder's missing-member exception.
                    return OraEmit.Instance.TrackingStatisticsClause(this.timeInterval, this.keyw, this.keyw2, this.no, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
