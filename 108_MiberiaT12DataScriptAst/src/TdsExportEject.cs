/*
 * Models an EXPORTEJECT statement as a syntax-tree node with four children in fixed order: an
 * optional point operator, an optional Set keyword, the required ExportEject keyword and an
 * optional on/off keyword. The internal constructors reject a null keyword and then chain to
 * protected constructors that hand the optional parts to the base class. The remaining
 * constructors build error nodes from a location or raw text. GetSlot, the Serializer and Replace
 * all walk the children in the same 0–3 order. Copy, Replace and Builder each produce a new node
 * through TdsEmit.Instance instead of changing this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast;

[Category("BTEQ", true, false)]
[GrammarElement(@"EXPORTEJECT", true, false)]
public class TdsExportEject : TdsStatWithOnOrOFF, ITdsScriptTopLevelStatement
{
    [AfterAttribute("Set")]
    public readonly TdsKeyword ExportEject;

    public const string NodeName = "ExportEject";

    private static NodeFactory factory;

    /// <summary>
    /// Returned by Serializer.Key so the serializer for this node type can be identified.
    /// </summary>
    private const long uniqueKey = 639276723738556502L;

    [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword exportEject)
        {
            // Returns true or throws; the parameter name reported on failure is NodeName,
            // "ExportEject".
            var argumentNullException = (exportEject == null) ? NodeName : null;
            if (argumentNullException != null)
            {
                throw new ArgumentNullException(argumentNullException, "TdsExportEject must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TdsExportEject(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword exportEject, Option<TdsKeyword> onOrOff) : this(MemberValidation(exportEject) ? point : default, set, exportEject, onOrOff, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsExportEject(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword exportEject, Option<TdsKeyword> onOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(exportEject) ? point : default, set, exportEject, onOrOff) { }

        [ExcludeFromCodeCoverage]
        protected TdsExportEject(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword exportEject, Option<TdsKeyword> onOrOff, int __filler)
            : base(point, set, onOrOff, 0)
        {
            ExportEject = exportEject;
        }

        [ExcludeFromCodeCoverage]
        protected TdsExportEject(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword exportEject, Option<TdsKeyword> onOrOff)
            : base(ref locationInfo, point, set, onOrOff)
        {
            ExportEject = exportEject;
        }

        [ExcludeFromCodeCoverage]
        protected TdsExportEject(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsExportEject(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsExportEject(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsExportEject(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType =>
            TdsConstants.ExportEject;

        /// <summary>
        /// Index 0 is point, 1 is set, 2 is the keyword and 3 is on/off. Optional children fill the
        /// slot through their Option, the required one directly. Any index outside 0–3 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index switch
            {
                0 => Point.Fill(ref slot),
                1 => Set.Fill(ref slot),
                2 => slot.Fill(ExportEject),
                3 => OnOrOff.Fill(ref slot),
                _ => throw new ArgumentException("Index out of bounds"),
            };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount =>
            4;

        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsExportEject, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource) =>
            Copy(point, set, onOrOff, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource) =>
            Copy(point, set, null, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource) =>
            Copy(point, null, null, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public TdsExportEject Copy(bool? point  = null, bool? set  = null, bool? onOrOff  = null, ICopyTrackerTokenSource trackerTokenSource  = null) 
        {
            // Each bool? is tri-state. null keeps the current child, true inserts a fresh
            // Point/Set/OnOrOff token, and false yields Option.Empty. Example: Copy(set: false)
            // keeps Point and OnOrOff, drops Set and reuses ExportEject.
            var copy = TdsEmit.Instance.CreateExportEject(point.HasValue ? point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty : Point, set.HasValue ? set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : Option.Empty : Set, ExportEject, onOrOff.HasValue ? onOrOff.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.OnOrOff : Option.Empty : OnOrOff);
            // Records that copy derives from this node, through trackerTokenSource when one is
            // given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TdsEmit.Instance.CreateExportEject(ctx.Apply(Point), ctx.Apply(Set), ctx.Apply(ExportEject), ctx.Apply(OnOrOff));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsExportEject, Builder>
        {
            protected override TdsExportEject CreateErrorNode(ref LocationInfo location) =>
                new TdsExportEject(ref location);

            protected override TdsExportEject CreateErrorNode(Sequence<PlainAtom> text) =>
                new TdsExportEject(text);

            public override Builder CreateBuilder(TdsExportEject node) =>
                new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsExportEject>
        {
            public override long Key =>
                uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject, or deserialized children
            /// land in the wrong members.
            /// </summary>
            protected override void WriteChildren(TdsExportEject node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.ExportEject);
                node.OnOrOff.Serialize(ctx);
            }

            /// <summary>
            /// Uses the filler constructor, so a deserialized null keyword is not rejected here.
            /// </summary>
            protected override TdsExportEject CreateObject(SerializerContext ctx) =>
                new TdsExportEject(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsExportEject>
        {
            /// <summary>
            /// Tri-state flags with the same meaning as Copy's arguments: null keep, true present,
            /// false absent.
            /// </summary>
            private bool? point;
            private bool? set;
            private bool? onOrOff;

            /// <summary>
            /// Flags are set only for children the origin has, so absent ones stay null. When
            /// BuildImpl copies the origin, those children therefore remain empty.
            /// </summary>
            public Builder(TdsExportEject origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Point.HasValue)
                    {
                        point = origin.Point.HasValue;
                    }
                    if (origin.Set.HasValue)
                    {
                        set = origin.Set.HasValue;
                    }
                    if (origin.OnOrOff.HasValue)
                    {
                        onOrOff = origin.OnOrOff.HasValue;
                    }
                }
            }

            public override int TypeId =>
                TdsConstants.ExportEject;

            public bool? Point
            {
                get => point;
                set
                {
                    point = value;
                    SetModified();
                }
            }

            public bool? Set
            {
                get => @set;
                set
                {
                    @set = value;
                    SetModified();
                }
            }

            public bool? OnOrOff
            {
                get => onOrOff;
                set
                {
                    onOrOff = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the flags are applied as a copy of it. Without one, a new node is
            /// emitted from the flags and comments; a null-argument failure is rethrown as the
            /// builder's missing-member exception.
            /// </summary>
            protected override TdsExportEject BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(point, set, onOrOff, CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.ExportEject(point, set, onOrOff, base.Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
}
