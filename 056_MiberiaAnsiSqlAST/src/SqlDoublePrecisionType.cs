/*
 * Models the SQL DOUBLE PRECISION data type as an AST node holding two keyword tokens, Double and
 * Precision. The validating constructors make sure neither keyword is null, while the error-node
 * constructors used by the nested NodeFactory create placeholder nodes with no keywords. GetSlot
 * and SlotCount expose the two keywords in order to the generic tree code, and the Serializer
 * writes and reads them in that same order. Copy and Replace rebuild the node through
 * SqlEmit.Instance, and the Builder either copies an origin node or asks SqlEmit for a new one
 * carrying only its comments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents a DoublePrecisionType element of the SqlLanguage domain.
    /// </summary>
    [CategoryAttribute("Data Type", true, false)]
    [GrammarElementAttribute("DOUBLE PRECISION", true, false)]
    public class SqlDoublePrecisionType : SqlDataType
    {
        /// <summary>
        /// First child, slot 0 in GetSlot and written first by the Serializer; it is non-null on
        /// nodes built through the validating constructors and null on error nodes.
        /// </summary>
        public readonly SqlKeyword Double;
        /// <summary>
        /// Second child, slot 1; the Serializer reads it right after Double, so the two must keep
        /// this order.
        /// </summary>
        public readonly SqlKeyword Precision;

        /// <summary>
        /// Represents the class name as string.
        /// </summary>
        public const string NodeName = "DoublePrecisionType";

        /// <summary>
        /// Indicates the element type represented by the AST node.
        /// </summary>
        public override SqlType Value
        {
            get
            {
                return SqlType.DoublePrecision;
            }
        }
        public override IEnumerable<string> Names
        {
            get
            {
                yield return string.Empty;
            }
        }

        /// <summary>
        /// Returns the same fixed keyword text for every format value.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return "DOUBLE PRECISION";
        }

#region Constructors
        /// <summary>
        /// The conditional in the initializer forces MemberValidation to run before chaining; it
        /// either returns true or throws, so the chained constructor always receives double_
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDoublePrecisionType(SqlKeyword double_, SqlKeyword precision)
            : this(MemberValidation(double_, precision) ? double_ : default(SqlKeyword), precision, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword double_, SqlKeyword precision)
        {
            // Double is tested first, so when both are null the exception names "Double"; only one
            // missing member is reported per call.
            var nullMember = double_ == null ? "Double" : precision == null ? "Precision" : null;
            if(nullMember != null) {
                throw new ArgumentNullException(nullMember, "SqlDoublePrecisionType must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor; the int parameter only makes the signature distinct from the
        /// internal two-argument one. The Serializer calls it directly, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDoublePrecisionType(SqlKeyword double_, SqlKeyword precision, int __filler) : base(0)
        {
            Double = double_;
            Precision = precision;
        }

        [ExcludeFromCodeCoverage]
        internal SqlDoublePrecisionType(SqlKeyword double_, SqlKeyword precision, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(double_, precision) ? double_ : default(SqlKeyword), precision) { }

        [ExcludeFromCodeCoverage]
        protected SqlDoublePrecisionType(ref LocationInfo locationInfo, SqlKeyword double_, SqlKeyword precision) : base(ref locationInfo, false)
        {
            Double = double_;
            Precision = precision;
        }

        /// <summary>
        /// Error-node constructors leave both keywords null, so code reading Double or Precision
        /// has to allow for that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDoublePrecisionType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDoublePrecisionType(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDoublePrecisionType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDoublePrecisionType(PlainAtom node) : base(node)
        {
        }
#endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.DoublePrecisionType;
            }
        }

        /// <summary>
        /// Slot 0 gives Double and slot 1 gives Precision; any other index throws, matching
        /// SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0) {
                return slot.Fill(Double);
            }
            if(index == 1) {
                return slot.Fill(Precision);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

#region Factory
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlDoublePrecisionType, Builder> Factory
        {
            get
            {
                // Created on first access and kept in the static field for later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }

        private const long uniqueKey = 639276723486537296L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDoublePrecisionType, Builder>
        {
            protected override SqlDoublePrecisionType CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDoublePrecisionType(ref location);
            }

            protected override SqlDoublePrecisionType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDoublePrecisionType(text);
            }

            public override Builder CreateBuilder(SqlDoublePrecisionType node)
            {
                return new Builder(node);
            }
        }
#endregion
#region Copy
        [ExcludeFromCodeCoverage]
        public SqlDoublePrecisionType Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The clone reuses the same keyword objects, and TrackCopy then records it against
            // trackerTokenSource.
            var clone_ = SqlEmit.Instance.CreateDoublePrecisionType(Double, Precision);
            TrackCopy(clone_, trackerTokenSource);
            return clone_;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword passes through the replacer context, so a replacement registered for
            // either token appears in the rebuilt node.
            return SqlEmit.Instance.CreateDoublePrecisionType(ctx.Apply(Double), ctx.Apply(Precision));
        }
#endregion Copy

#region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlDoublePrecisionType>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SqlDoublePrecisionType node, SerializerContext ctx)
            {
                // Writes Double, then Precision; CreateObject reads them back in that order
                // because C# evaluates constructor arguments left to right.
                ctx.Write((SqlKeyword)node.Double);
                ctx.Write((SqlKeyword)node.Precision);
            }

            protected override SqlDoublePrecisionType CreateObject(SerializerContext ctx)
            {
                return new SqlDoublePrecisionType((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
#endregion Serializer

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDoublePrecisionType>
        {
            public Builder(SqlDoublePrecisionType origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.DoublePrecisionType;
                }
            }

            protected override SqlDoublePrecisionType BuildImpl()
            {
                // A builder made from an existing node returns a tracked copy of that node.
                if(Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    // With no origin, SqlEmit builds the node from the builder's comments; an
                    // ArgumentNullException from it becomes a missing-member error.
                    return SqlEmit.Instance.DoublePrecisionType(Comments);
                } catch(ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
