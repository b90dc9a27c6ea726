/*
 * Holds one syntax node for a MAXERROR statement with four parts in source order: an optional
 * leading operator, an optional Set keyword, a required MaxError keyword and an optional literal
 * value, exposed as four numbered slots. The internal constructors validate the required keyword,
 * while the serializer writes and reads the children in slot order and rebuilds the node without
 * validation. Copy, Replace and the nested Builder each produce a new node through
 * TdsEmit.Instance. The operator and Set are chosen by nullable flags, whereas the value is passed
 * as a nullable Option that replaces the existing literal when present and keeps it when null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    [Category("BTEQ", true, false)]
    [GrammarElement("MAXERROR", true, false)]
    public class TdsMaxError : TdsStatWithSet, IBteqAst, ITdsScriptTopLevelStatement
    {
        public readonly TdsKeyword MaxError;
        public readonly Option<TdsLiteral> Value;

        public const string NodeName = "MaxError";
        private const long uniqueKey = 639276723738655464;

        /// <summary>
        /// Returns true so the check can run inside the constructor initializer's conditional,
        /// before the base constructor. A null MaxError keyword throws ArgumentNullException named
        /// after NodeName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword maxError)
        {
            if (maxError == null) throw new global::System.ArgumentNullException(NodeName, "TdsMaxError must not contain null members.");
            return true;
        }

        /// <summary>
        /// After validation, the trailing 0 routes to the overload that stores MaxError and Value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMaxError(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword maxError, Option<TdsLiteral> value) : this(MemberValidation(maxError) ? point : default, set, maxError, value, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsMaxError(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword maxError, Option<TdsLiteral> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(maxError) ? point : default, set, maxError, value) { }

        /// <summary>
        /// Used by the serializer and skips MemberValidation, so a null MaxError keyword read back
        /// from data is stored as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMaxError(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword maxError, Option<TdsLiteral> value, int __filler)
            : base(point, set, 0)
        {
            this.MaxError = maxError;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected TdsMaxError(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword maxError, Option<TdsLiteral> value)
            : base(ref locationInfo, point, set)
        {
            this.MaxError = maxError;
            this.Value = value;
        }

        /// <summary>
        /// The error and raw-text constructors leave MaxError and Value unassigned. The
        /// location-only overload passes true to mark the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMaxError(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMaxError(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMaxError(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMaxError(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.MaxError; } }

        /// <summary>
        /// The indexes follow source order and must agree with SlotCount and with the serializer's
        /// write order. An index outside 0 to 3 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Point.Fill(ref slot);
                case 1:
                    return this.Set.Fill(ref slot);
                case 2:
                    return slot.Fill(this.MaxError);
                case 3:
                    return this.Value.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Filled on the first read of Factory and reused afterwards.
        /// </summary>
        private static Factory<TdsMaxError, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsMaxError, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMaxError, Builder>
        {
            protected override TdsMaxError CreateErrorNode(ref LocationInfo location) { return new TdsMaxError(ref location); }
            protected override TdsMaxError CreateErrorNode(Sequence<PlainAtom> text) { return new TdsMaxError(text); }
            public override Builder CreateBuilder(TdsMaxError node) { return new Builder(node); }
        }

        /// <summary>
        /// Exported through MEF so a composition container can discover it. CreateObject must read
        /// operator, Set, keyword and value in the same order WriteChildren writes them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMaxError>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdsMaxError node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.MaxError);
                node.Value.Serialize(ctx);
            }

            protected override TdsMaxError CreateObject(SerializerContext ctx)
            {
                return new TdsMaxError(
                    Option<TdsOperator>.Read(ctx),
                    Option<TdsKeyword>.Read(ctx),
                    (TdsKeyword) ctx.Read(),
                    Option<TdsLiteral>.Read(ctx),
                    0
                );
            }
        }

        /// <summary>
        /// Copy requests made through the base types pass a null value Option, so Copy keeps this
        /// node's existing literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(point, set, default(Option<TdsLiteral>?), trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(point, default(bool?), default(Option<TdsLiteral>?), trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdsMaxError Copy(bool? point = default, bool? set = default, Option<TdsLiteral>? value = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null value argument falls back to this.Value through the ?? operator. An empty
            // Option, by contrast, is non-null and so is used, which lets a caller remove the
            // literal by passing an empty Option.
            var newNode = TdsEmit.Instance.CreateMaxError(
                point: point == true ? (Option<TdsOperator>)(TdsOperator)Operator.Point : point == false ? (Option<TdsOperator>)Option.Empty : this.Point,
                set: set == true ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : set == false ? (Option<TdsKeyword>)Option.Empty : this.Set,
                maxError: this.MaxError,
                value: value ?? this.Value
            );
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Every child, including the required keyword and the optional literal, goes through the
        /// replacer context before the node is rebuilt.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMaxError(
                point: ctx.Apply(this.Point),
                set: ctx.Apply(this.Set),
                maxError: ctx.Apply(this.MaxError),
                value: ctx.Apply(this.Value)
            );
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMaxError>
        {
            private bool? point;
            private bool? set;
            /// <summary>
            /// Holds the literal itself rather than an Option. The constructor seeds it from the
            /// origin when the origin has a value, so an untouched builder carries the existing
            /// literal forward.
            /// </summary>
            private TdsLiteral value;

            public Builder(TdsMaxError origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Point.HasValue) this.point = origin.Point.HasValue;
                    if (origin.Set.HasValue) this.set = origin.Set.HasValue;
                    if (origin.Value.HasValue) this.value = origin.Value.Value;
                }
            }

            public override int TypeId { get { return TdsConstants.MaxError; } }

            public bool? Point
            {
                get { return point; }
                set { point = value; SetModified(); }
            }

            public bool? Set
            {
                get { return set; }
                set { set = value; SetModified(); }
            }

            public TdsLiteral Value
            {
                get { return value; }
                set { this.value = value; SetModified(); }
            }

            protected override TdsMaxError BuildImpl()
            {
                // The value is cast to an Option before it reaches Copy, so Copy uses the
                // builder's literal in place of the origin's whenever that Option is non-null. The
                // operator and Set flags keep the origin's parts while they stay null.
                if (Origin != null)
                {
                    return Origin.Copy(
                        point: point,
                        set: set,
                        value: (Option<TdsLiteral>)value,
                        trackerTokenSource: CopyTrackerToken
                    );
                }
                // With no origin, the node is emitted from the flags, the literal and the
                // builder's comments. An ArgumentNullException from that call is rethrown through
                // GetMissingMemberException.
                try
                {
                    return TdsEmit.Instance.MaxError(
                        point: point,
                        set: set,
                        value: value,
                        comments: Comments
                    );
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
