/*
 * Defines the syntax-tree node for a multi-load LOGDATA statement, with two children: an optional
 * point operator and the LOGDATA keyword. Validating constructors reject a null keyword and then
 * chain to constructors that store it. The point itself is handled by the TdsStatWithPoint base.
 * GetSlot and SlotCount expose the children by index. Copy, Replace and the Builder create new
 * nodes through TdsEmit.Instance. The Builder's only settable member is the point; the keyword
 * comes from the origin on copy, or from the emitter on a fresh build.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.T12Data.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Script.Ast
{
    [GrammarElement("LOGDATA", true, false)]
    [Category("Multi Load", true, false)]
    public class TdsMLLogData : TdsStatWithPoint, IMLoadAst
    {
        public const string NodeName = "MLLogData";
        /// <summary>
        /// The keyword child is readonly after construction; error-node constructors leave it null.
        /// </summary>
        public readonly TdsKeyword Logdata;
        private static TdsMLLogData.NodeFactory factory;
        private const long uniqueKey = 639276723739024448L;

        /// <summary>
        /// Convenience form without a point; it passes an empty Option and still validates the
        /// keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLLogData(TdsKeyword logdata)
            : this(Option<TdsOperator>.Empty, logdata)
        {
        }

        /// <summary>
        /// The keyword check runs inside the constructor-chaining arguments, before the base
        /// constructor; the trailing 0 then selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLLogData(Option<TdsOperator> point, TdsKeyword logdata)
            : this(point, MemberValidation(logdata) ? logdata : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword logdata)
        {
            // The keyword is the only required member, so the exception always names "Logdata".
            string paramName = logdata == null ? "Logdata" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "TdsMLLogData must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked overload: the point goes to the base class and the keyword is stored as given;
        /// the serializer uses this directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLLogData(Option<TdsOperator> point, TdsKeyword logdata, int __filler)
            : base(point, 0)
        {
            Logdata = logdata;
        }

        /// <summary>
        /// Location-aware variant; it hands the point and location to the base and stores the
        /// keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLLogData(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword logdata)
            : base(ref locationInfo, point)
        {
            Logdata = logdata;
        }

        /// <summary>
        /// Error-node constructors here and below leave Logdata unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLLogData(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLLogData(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLLogData(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLLogData(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.MLLogData; }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Point fills slot 0 through its Option, and the keyword fills slot 1; this order
            // matches the serializer.
            return index switch
            {
                0 => Point.Fill(ref slot),
                1 => slot.Fill(Logdata),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Equals the two GetSlot cases; any index of 2 or more throws.
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static new Factory<TdsMLLogData, Builder> Factory
        {
            // The factory is created on first access and then reused; it hides the base class's
            // factory with a typed one.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLLogData, Builder>
        {
            /// <summary>
            /// The factory's error nodes come from the location and raw-text constructors.
            /// </summary>
            protected override TdsMLLogData CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLLogData(ref location);
            }
            protected override TdsMLLogData CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLLogData(text);
            }
            public override Builder CreateBuilder(TdsMLLogData node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Base-class point copies are routed to the typed Copy, so the result stays a
        /// TdsMLLogData.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        public TdsMLLogData Copy(bool? point = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Point is three-state: null keeps it, true sets Operator.Point, and false removes it.
            // The keyword node is always reused.
            TdsMLLogData copy = TdsEmit.Instance.CreateMLLogData((point == null) ? Point : (point.Value ? Operator.Point : Option.Empty), Logdata);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context, and the node is emitted again from
            // the results.
            return TdsEmit.Instance.CreateMLLogData(ctx.Apply(Point), ctx.Apply(Logdata));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLLogData>
        {
            public override long Key
            {
                get { return TdsMLLogData.uniqueKey; }
            }

            protected override void WriteChildren(TdsMLLogData node, SerializerContext ctx)
            {
                // The point is written before the keyword, the same order CreateObject reads them
                // in.
                node.Point.Serialize(ctx);
                ctx.Write(node.Logdata);
            }

            protected override TdsMLLogData CreateObject(SerializerContext ctx)
            {
                // The filler overload skips the null check on the keyword read from the stream.
                return new TdsMLLogData(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), 0);
            }
        }

        #region AstBuilder
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdsMLLogData>
        {
            /// <summary>
            /// Null leaves the point unspecified, so a build from an origin keeps the origin's
            /// operator.
            /// </summary>
            private bool? point;

            public Builder(TdsMLLogData origin = null)
                :
                base(origin)
            {
                if (origin != null)
                {
                    // Recorded as true only when the origin has a point; otherwise it stays null
                    // and Copy keeps the absence.
                    if (origin.Point.HasValue) point = origin.Point.HasValue;
                }
            }

            public override int TypeId
            {
                get { return global::Miberia.T12Data.Script.Ast.TdsConstants.MLLogData; }
            }

            public bool? Point
            {
                get { return this.point; }
                set { this.point = value; this.SetModified(); }
            }

            protected override TdsMLLogData BuildImpl()
            {
                if (Origin != null)
                {
                    // Only the point can differ from the origin; Copy reuses the origin's keyword.
                    return Origin.Copy(
                        this.Point,
                        trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // A fresh build passes just the point and comments, so the emitter supplies
                    // the keyword.
                    return TdsEmit.Instance.MLLogData(
                        this.Point,
                        this.Comments);
                }
                catch (ArgumentNullException missingMember)
                {
                    // Converts an ArgumentNullException from the emitter into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(missingMember);
                }
            }
        }
        #endregion
    }
}
