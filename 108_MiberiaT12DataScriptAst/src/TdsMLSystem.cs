/*
 * Represents the multi-load SYSTEM statement as a script syntax-tree node. It holds the `System`
 * keyword plus an optional point operator kept by the `TdsStatWithPoint` base. Only the keyword is
 * null-checked; the point may be empty. Children are exposed as slot 0 (point) and slot 1
 * (keyword), serialized in that order, and rebuilt through the shared `TdsEmit` emitter. The
 * nested `Builder` edits only whether a point is present, using a tri-state flag.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Attributes label the node for the multi-load category and for the SYSTEM grammar element.
    /// </summary>
    [Category("Multi Load", true, false)]
    [GrammarElement("SYSTEM", true, false)]
    public class TdsMLSystem : TdsStatWithPoint, IMLoadAst, IAst, IVisitable<IAst>, ILocatable, ITdsScriptTopLevelStatement, IScriptTopLevelElement, ICompound, ITdsScriptStatement, IScriptStat, IScriptCompound, IStatement, ITdsCompound
    {
        public readonly TdsKeyword System;
        public const string NodeName = "MLSystem";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723739057591L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword system)
        {
            // Only `System` is checked; an empty `point` option is allowed.
            string memberName = system is null ? "System" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "TdsMLSystem must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TdsMLSystem(Option<TdsOperator> point, TdsKeyword system) : this(MemberValidation(system) ? point : default, system, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsMLSystem(Option<TdsOperator> point, TdsKeyword system, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(system) ? point : default, system) { }

        /// <summary>
        /// Non-validating overload chosen by the int parameter; the serializer builds nodes through
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLSystem(Option<TdsOperator> point, TdsKeyword system, int __filler)
            : base(point, 0)
        {
            this.System = system;
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLSystem(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword system)
            : base(ref locationInfo, point)
        {
            this.System = system;
        }

        /// <summary>
        /// Error-node constructors leave `System` unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLSystem(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLSystem(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLSystem(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLSystem(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.MLSystem; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the possibly empty point option, which fills the slot itself. Slot 1 is
            // the keyword, and any other index throws.
            if (index == 0)
            {
                return Point.Fill(ref slot);
            }
            if (index == 1)
            {
                return slot.Fill((Atom)this.System);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLSystem, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Lets base-class callers copy with a point flag and still get a `TdsMLSystem`.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, trackerTokenSource);
        }

        /// <summary>
        /// `point` is tri-state: null keeps the current `Point`, true sets `Operator.Point`, and
        /// false makes it empty. The keyword is always kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMLSystem Copy(bool? point = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsMLSystem copy = TdsEmit.Instance.CreateMLSystem(point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty) : Point, this.System);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to both children, including an empty point option, and
        /// builds a fresh node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLSystem(ctx.Apply<TdsOperator>(Point), ctx.Apply<TdsKeyword>(this.System));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLSystem, Builder>
        {
            protected override TdsMLSystem CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLSystem(ref location);
            }

            protected override TdsMLSystem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLSystem(text);
            }

            public override Builder CreateBuilder(TdsMLSystem node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsMLSystem>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Point is written before the keyword, the same order `CreateObject` reads them in.
            /// </summary>
            protected override void WriteChildren(TdsMLSystem node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write<TdsKeyword>(node.System);
            }

            protected override TdsMLSystem CreateObject(SerializerContext ctx)
            {
                return new TdsMLSystem(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLSystem>
        {
            /// <summary>
            /// Null means unchanged when copying an origin. True or false forces the point on or
            /// off.
            /// </summary>
            private bool? point;

            public Builder(TdsMLSystem origin = null)
                : base(origin)
            {
                // The flag is set only when the origin has a point, so it becomes true. An origin
                // without a point leaves it null, which `Copy` treats as keep-current, giving the
                // same empty point.
                if (origin is not null && origin.Point.HasValue)
                {
                    point = origin.Point.HasValue;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.MLSystem; }
            }

            public bool? Point
            {
                get { return point; }
                set
                {
                    point = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the flag goes through `Copy`, keeping the origin's keyword. Without
            /// one, the flag and the builder's `Comments` go to the emitter, and a null-argument
            /// failure becomes the missing-member exception.
            /// </summary>
            protected override TdsMLSystem BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(point, CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.MLSystem(point, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
