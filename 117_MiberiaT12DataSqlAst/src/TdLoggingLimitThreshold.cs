/*
 * Defines the immutable syntax-tree node for a threshold condition in a query logging limit. It
 * combines an optional leading AND keyword inherited from the base class, a required threshold
 * keyword, an optional assign-number node and an optional I/O units keyword. Internal constructors
 * check that the threshold is not null before delegating to protected constructors, which only
 * assign fields. GetSlot and the serializer both use the order And, Threshold, AssignNumber,
 * Units. Copy reads each nullable argument as either keep or replace. The base-class copy hook,
 * Replace and the Builder all create new nodes through TdEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdLoggingLimitThreshold : TdQueryLoggingLimitCondition
    {
        public readonly TdKeyword Threshold;
        /// <summary>
        /// Both Option members may be empty. GetSlot and the serializer let each Option fill or
        /// serialize itself instead of handling the value directly.
        /// </summary>
        public readonly Option<TdAssignNumber> AssignNumber;
        public readonly Option<TdIOUnitsKeyword> Units;
        public new const string NodeName = "LoggingLimitThreshold";
        private static NodeFactory factory;
        /// <summary>
        /// Only the threshold is checked. The Option parameters are structs, as their use inside
        /// Nullable in Copy shows, so they cannot be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword threshold)
        {
            if (threshold is null)
            {
                throw new ArgumentNullException("Threshold", "TdLoggingLimitThreshold must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Validation runs inside the argument list of the chained call, so a null threshold throws
        /// before the base constructor runs. The ternary always forwards the original and, because
        /// validation returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLoggingLimitThreshold(Option<SqlKeyword> and, TdKeyword threshold, Option<TdAssignNumber> assignNumber, Option<TdIOUnitsKeyword> units) : this(MemberValidation(threshold) ? and : default, threshold, assignNumber, units, 0) { }

        /// <summary>
        /// Validates in the same way, then chains to the located protected constructor so the node
        /// keeps its source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLoggingLimitThreshold(Option<SqlKeyword> and, TdKeyword threshold, Option<TdAssignNumber> assignNumber, Option<TdIOUnitsKeyword> units, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(threshold) ? and : default, threshold, assignNumber, units) { }

        /// <summary>
        /// The unused int parameter separates this unvalidated, field-assigning constructor from
        /// the validating one. The serializer calls it directly, and it hands And to the base
        /// class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLoggingLimitThreshold(
            Option<SqlKeyword> and,
            TdKeyword threshold,
            Option<TdAssignNumber> assignNumber,
            Option<TdIOUnitsKeyword> units
            , int __filler) : base(and, 0)
        {
            Threshold = threshold;
            AssignNumber = assignNumber;
            Units = units;
        }


        /// <summary>
        /// Hands the location and And to the base class, which marks the node as not an error, then
        /// assigns the remaining members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLoggingLimitThreshold(
            ref LocationInfo locationInfo,
            Option<SqlKeyword> and,
            TdKeyword threshold,
            Option<TdAssignNumber> assignNumber,
            Option<TdIOUnitsKeyword> units) : base(
                ref locationInfo,
                and)
        {
            Threshold = threshold;
            AssignNumber = assignNumber;
            Units = units;
        }
        [ExcludeFromCodeCoverage]

        protected TdLoggingLimitThreshold(
            ref LocationInfo locationInfo,
            bool isError) : base(
                ref locationInfo,
                isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdLoggingLimitThreshold(Sequence<PlainAtom> text) : base(text)
        {
        }


        /// <summary>
        /// Location-only error constructor used by NodeFactory: it passes true to the base and
        /// leaves every member unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdLoggingLimitThreshold(
            ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }



        [ExcludeFromCodeCoverage]
        protected TdLoggingLimitThreshold(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.LoggingLimitThreshold;
            }
        }

        /// <summary>
        /// Optional children fill the slot themselves, so an empty Option can be represented, while
        /// Threshold is filled directly. The indexes run 0 to 3, matching SlotCount of 4, and any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.And.Fill(ref slot);
                case 1:
                    return slot.Fill(this.Threshold);
                case 2:
                    return this.AssignNumber.Fill(ref slot);
                case 3:
                    return this.Units.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        [ExcludeFromCodeCoverage]
        public new static Factory<TdLoggingLimitThreshold, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Implements the base class Copy, where only And can change. The null nullables passed for
        /// assign number and units tell Copy to keep this node's values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdQueryLoggingLimitCondition CopyQueryLoggingLimitCondition(bool? and, ICopyTrackerTokenSource trackerTokenSource)
        {
            var _and = and;
            var _trackerTokenSource = trackerTokenSource;
            return Copy(
                _and,
                default(System.Nullable<Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdAssignNumber>>),
                default(System.Nullable<Miberia.T12Data.Sql.Ast.IOUnitsKeyword>),
            _trackerTokenSource);
        }

        /// <summary>
        /// A null argument means keep the current value. For and, null keeps And, true inserts the
        /// AND keyword and false leaves it empty; for example, Copy(and: false) drops a leading AND
        /// but keeps the other three members. A non-null assignNumber replaces AssignNumber even
        /// when its Option is empty. A non-null units is cast to TdIOUnitsKeyword. Threshold is
        /// always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLoggingLimitThreshold Copy(bool? and = default, Option<TdAssignNumber>? assignNumber = default, IOUnitsKeyword? units = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var retVal = TdEmit.Instance.CreateLoggingLimitThreshold(and == null ? And : (and == true ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.And : Option.Empty), Threshold, assignNumber == null ? AssignNumber : assignNumber.Value, units == null ? Units : (Option<TdIOUnitsKeyword>)(TdIOUnitsKeyword)units.Value);
            this.TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }
        /// <summary>
        /// Runs all four children, options included, through the replacer context and builds a new
        /// node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateLoggingLimitThreshold(ctx.Apply(And), ctx.Apply(Threshold), ctx.Apply(AssignNumber), ctx.Apply(Units));
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdLoggingLimitThreshold, Builder>
        {
            protected override TdLoggingLimitThreshold CreateErrorNode(ref LocationInfo location)
            {
                return new TdLoggingLimitThreshold(ref location);
            }

            protected override TdLoggingLimitThreshold CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLoggingLimitThreshold(text);
            }

            public override Builder CreateBuilder(TdLoggingLimitThreshold node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. Options are written with their own
        /// Serialize and read back with Option.Read, and CreateObject must read the children in the
        /// same order this method writes them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdLoggingLimitThreshold>
        {
            public override Int64 Key => uniqueKey;

            protected override void WriteChildren(TdLoggingLimitThreshold node, SerializerContext ctx)
            {
                node.And.Serialize(ctx);
                ctx.Write(node.Threshold);
                node.AssignNumber.Serialize(ctx);
                node.Units.Serialize(ctx);
            }

            protected override TdLoggingLimitThreshold CreateObject(SerializerContext ctx)
            {
                return new TdLoggingLimitThreshold(
                    Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
                    (TdKeyword)ctx.Read(),
                    Option<Miberia.T12Data.Sql.Ast.TdAssignNumber>.Read(ctx),
                    Option<Miberia.T12Data.Sql.Ast.TdIOUnitsKeyword>.Read(ctx)
                , 0);
            }
        }
        private const Int64 uniqueKey = 639276723623752931L;

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdLoggingLimitThreshold>
        {
            /// <summary>
            /// Loads the origin's optional parts. A present And becomes true, while an absent one
            /// leaves and null, which means keep. The assign number is copied into its member, and
            /// units stores the keyword's Kind cast to IOUnitsKeyword. Threshold is never loaded,
            /// because Origin.Copy reuses it.
            /// </summary>
            public Builder(TdLoggingLimitThreshold origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.And.HasValue)
                    {
                        this.and = origin.And.HasValue;
                    }
                    if (origin.AssignNumber.HasValue)
                    {
                        this.assignNumber.Value = origin.AssignNumber.Value;
                    }
                    if (origin.Units.HasValue)
                    {
                        this.units = (IOUnitsKeyword)origin.Units.Value.Kind;
                    }
                }
            }

            public override int TypeId
            {
                get { return TdConstants.LoggingLimitThreshold; }
            }
            /// <summary>
            /// Null means not set, which with an origin keeps its And; true or false decides
            /// whether the AND keyword is present.
            /// </summary>
            bool? and;
            public bool? And
            {
                get
                {
                    return and;
                }
                set
                {
                    and = value; SetModified();
                }
            }
            Member<TdAssignNumber> assignNumber;
            public TdAssignNumber AssignNumber
            {
                get
                {
                    return assignNumber.Value;
                }
                set
                {
                    assignNumber.SetValue(value, this);
                }
            }
            public TBuilder GetAssignNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdAssignNumber where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref assignNumber);
            }
            public void SetAssignNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdAssignNumber
            {
                assignNumber.SetBuilder(builder, this);
            }
            public MemberProxy<TdAssignNumber> GetAssignNumberSlot()
            {
                return CreateMemberProxy<Builder, TdAssignNumber>(this, builder => ref builder.assignNumber);
            }
            /// <summary>
            /// Held as an IOUnitsKeyword value rather than a node, and Copy casts it back to a
            /// TdIOUnitsKeyword.
            /// </summary>
            IOUnitsKeyword? units;
            public IOUnitsKeyword? Units
            {
                get
                {
                    return units;
                }
                set
                {
                    units = value; SetModified();
                }
            }
            /// <summary>
            /// With an origin, the assign number is always wrapped in Option.New and passed, so it
            /// replaces the origin's value. A nested assign-number builder is built first and wins
            /// whenever its result is not null. Without an origin, TdEmit builds the node from And,
            /// the assign number, units and comments, and an ArgumentNullException becomes the
            /// builder's missing-member exception.
            /// </summary>
            protected override TdLoggingLimitThreshold BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        and: this.And,
                        assignNumber: Option.New(assignNumber.Builder?.Build() ?? assignNumber.Value),
                        units: this.units,
                        trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.LoggingLimitThreshold(
                        and: this.And,
                        assignNumber: assignNumber.Builder?.Build() ?? assignNumber.Value,
                        units: this.units,
                        comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
