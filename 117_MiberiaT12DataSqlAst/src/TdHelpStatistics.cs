/*
 * Defines the syntax tree node for a Teradata HELP STATISTICS statement. It extends the shared
 * help-statistics base with one required child, CollectOnTemporary. Public constructors check the
 * three required members before storing anything. Protected and error constructors skip that
 * check. Five slots, in the order Help, Current, Statistics, On, CollectOnTemporary, drive child
 * enumeration (GetSlot), replacement (Replace) and serialization (Serializer). New nodes come from
 * TdEmit, reached through Copy, Replace or the Builder. The Builder stores the two optional
 * keywords as nullable flags and the temporary child as a builder-aware member. When it has an
 * origin node, it builds by copying that origin.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Represents Teradata HelpStatistics AST node.
    /// </summary>
    public class TdHelpStatistics : TdHelpStatisticsBase
    {
        /// <summary>
        /// Assigned only by the value constructors; the error and text constructors leave it null.
        /// </summary>
        public readonly TdTemporary CollectOnTemporary;

        public const string NodeName = "HelpStatistics";

        /// <summary>
        /// Runs MemberValidation inside the constructor-chaining expression so a null member throws
        /// before the base constructor stores anything. The trailing 0 selects the protected
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdHelpStatistics(TdKeyword help, Option<SqlKeyword> current, TdKeyword statistics, Option<SqlKeyword> on, TdTemporary collectOnTemporary)
            : this(MemberValidation(help, statistics, collectOnTemporary) ? help : null, current, statistics, on, collectOnTemporary, 0 /* Dummy */)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword help, TdKeyword statistics, TdTemporary collectOnTemporary)
        {
            // Checks the members in order Help, Statistics, CollectOnTemporary and reports only
            // the first null one. For example, if both help and statistics are null, the exception
            // names "Help".
            var paramName = help == null ? "Help" : statistics == null ? "Statistics" : collectOnTemporary == null ? "CollectOnTemporary" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, $"TdHelpStatistics must not contain null members.");
            }
            // Always returns true, so callers' "? help : null" expressions pass help through
            // unchanged.
            return true;
        }

        /// <summary>
        /// Stores the members without validation; Serializer.CreateObject and the public
        /// filler-free constructor both end up here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpStatistics(TdKeyword help, Option<SqlKeyword> current, TdKeyword statistics, Option<SqlKeyword> on, TdTemporary collectOnTemporary, int __filler) /* Dummy parameter necessary to avoid constructor signature collision*/
            : base(help, current, statistics, on, 0)
        {
            CollectOnTemporary = collectOnTemporary;
        }

        /// <summary>
        /// Located variant of the public constructor; it validates the same three members before
        /// chaining to the location-taking overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdHelpStatistics(TdKeyword help, Option<SqlKeyword> current, TdKeyword statistics, Option<SqlKeyword> on, TdTemporary collectOnTemporary, ref LocationInfo locationInfo) : this(ref locationInfo,
        MemberValidation(help, statistics, collectOnTemporary) ? help : null, current, statistics, on, collectOnTemporary)
        { }

        [ExcludeFromCodeCoverage]
        protected TdHelpStatistics(ref LocationInfo locationInfo, TdKeyword help, Option<SqlKeyword> current, TdKeyword statistics, Option<SqlKeyword> on, TdTemporary collectOnTemporary)
            : base(ref locationInfo, help, current, statistics, on)
        {
            CollectOnTemporary = collectOnTemporary;
        }

        /// <summary>
        /// Error-node constructor; no members are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpStatistics(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdHelpStatistics(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>   
        /// Do not use. For internal use only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdHelpStatistics(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Builds the node from a single atom; no members are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpStatistics(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.HelpStatistics; }
        }

        /// <summary>
        /// Do not use. For internal use only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The index order must stay aligned with SlotCount (5), Serializer.WriteChildren and
            // the argument order in Replace. Optional keywords fill the slot through their own
            // Option.Fill, while required children go through slot.Fill.
            switch (index)
            {
                case 0: return slot.Fill(Help);
                case 1: return Current.Fill(ref slot);
                case 2: return slot.Fill(Statistics);
                case 3: return On.Fill(ref slot);
                case 4: return slot.Fill(CollectOnTemporary);
                // Any index outside 0 to 4 is rejected.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Do not use. For internal use only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }

        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Key this node type's Serializer reports to identify itself.
        /// </summary>
        private const long uniqueKey = 639276723624283159L;

        [ExcludeFromCodeCoverage]
        public static Factory<TdHelpStatistics, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Passes null for collectOnTemporary, so a copy made through the base type keeps this
        /// node's CollectOnTemporary.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdHelpStatisticsBase CopyHelpStatisticsBase(bool? current, bool? on, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(current, on, null, trackerTokenSource);
        }

        /// <summary>
        /// For current and on, null keeps the existing keyword, true sets the keyword and false
        /// removes it. A null collectOnTemporary keeps the existing child. For example, Copy(on:
        /// false) on "HELP CURRENT STATISTICS ON" yields a node with Current kept and On empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdHelpStatistics Copy(bool? current = default(bool?), bool? on = default(bool?), TdTemporary collectOnTemporary = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateHelpStatistics(Help, (current.HasValue ? (current.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Current : Option.Empty) : Current),
            Statistics, (on.HasValue ? (on.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.On : Option.Empty) : On),
            (collectOnTemporary ?? CollectOnTemporary));
            // Hands the new node and the token source to TrackCopy before returning it.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to every child in slot order and rebuilds through
            // TdEmit, so the rebuilt node has the same shape.
            return TdEmit.Instance.CreateHelpStatistics(ctx.Apply(Help), ctx.Apply(Current), ctx.Apply(Statistics), ctx.Apply(On), ctx.Apply(CollectOnTemporary));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdHelpStatistics, Builder>
        {
            /// <summary>
            /// Error nodes produced by the factory carry a location or raw text but no members.
            /// </summary>
            protected override TdHelpStatistics CreateErrorNode(ref LocationInfo location)
            {
                return new TdHelpStatistics(ref location);
            }

            protected override TdHelpStatistics CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdHelpStatistics(text);
            }

            public override Builder CreateBuilder(TdHelpStatistics node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdHelpStatistics>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in exactly the
            /// same sequence.
            /// </summary>
            protected override void WriteChildren(TdHelpStatistics node, SerializerContext ctx)
            {
                ctx.Write(node.Help);
                node.Current.Serialize(ctx);
                ctx.Write(node.Statistics);
                node.On.Serialize(ctx);
                ctx.Write(node.CollectOnTemporary);
            }

            protected override TdHelpStatistics CreateObject(SerializerContext ctx)
            {
                // Reads through the protected filler constructor, so MemberValidation is not run
                // on deserialized values.
                return new TdHelpStatistics((TdKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (TdKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (TdTemporary)ctx.Read(), 0 /* Dummy */);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdHelpStatistics>
        {
            /// <summary>
            /// Copies state from an existing node. Each optional flag becomes true only when the
            /// origin has that keyword; otherwise it stays null, which Copy treats as "keep the
            /// origin's value".
            /// </summary>
            public Builder(TdHelpStatistics origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Current.HasValue)
                    {
                        current = origin.Current.HasValue;
                    }

                    if (origin.On.HasValue)
                    {
                        on = origin.On.HasValue;
                    }

                    collectOnTemporary.Value = origin.CollectOnTemporary;
                }
            }
            public override int TypeId
            {
                get { return TdConstants.HelpStatistics; }
            }
            bool? current;
            public bool? Current
            {
                get { return current; }
                set
                {
                    current = value;
                    SetModified();
                }
            }
            bool? on;
            public bool? On
            {
                get { return on; }
                set
                {
                    on = value;
                    SetModified();
                }
            }
            Member<TdTemporary> collectOnTemporary;
            public TdTemporary CollectOnTemporary
            {
                get { return collectOnTemporary.Value; }
                set
                {
                    // Null is rejected here, so an unset child is represented only by never
                    // assigning the member.
                    collectOnTemporary.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"CollectOnTemporary value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns the CollectOnTemporary child builder, of type TBuilder where TBuilder is a BaseBuilder implementing IAstBuilder&lt;TdTemporary&gt;. If the child value is null, a new builder is created using the factory and assigned to the slot.
            /// The factory object respective factory object should be provided for the requested child builder type. See <see cref="IBuilderFactory&lt;T,TBuilder&gt;"/>.
            /// </summary>
            public TBuilder GetCollectOnTemporaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdTemporary where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Creates a child builder through the factory and stores it in the slot when the
                // slot has no value yet, as the summary above describes.
                return GetBuilder<TdTemporary, TNode, TBuilder>(factory, ref collectOnTemporary);
            }

            /// <summary>
            /// Sets the value for CollectOnTemporary builder slot to be built from the specified builder.
            /// </summary>
            public void SetCollectOnTemporaryBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdTemporary
            {
                collectOnTemporary.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a Member proxy representing the CollectOnTemporary child slot. Once a MemberProxy object has been assigned to a given slot (by calling it's Set method), such proxy object can be reused to navigate (in a typed manner) selected child slots from the instantiated original node.
            /// </summary>
            public MemberProxy<TdTemporary> GetCollectOnTemporarySlot()
            {
                // The accessor returns the field by reference so the proxy reads and writes this
                // builder's own slot.
                return CreateMemberProxy(this, new MemberAccessor<TdTemporary, Builder>(builder => ref builder.collectOnTemporary));
            }

            protected override TdHelpStatistics BuildImpl()
            {
                // With an origin, building is a Copy. A null flag or a null child value keeps the
                // origin's part unchanged.
                if (Origin != null)
                {
                    return Origin.Copy(current, on, collectOnTemporary.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, TdEmit assembles a new node from the child and flags
                    // together with the builder's comments. A missing required member surfaces as
                    // ArgumentNullException and is rethrown as the builder's missing-member
                    // exception.
                    return TdEmit.Instance.HelpStatistics(
                        collectOnTemporary.GetValue(), current, on, Comments);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
