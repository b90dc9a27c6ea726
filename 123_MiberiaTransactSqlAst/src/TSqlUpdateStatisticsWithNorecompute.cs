/*
 * Represents the NORECOMPUTE entry of an UPDATE STATISTICS WITH option list as an immutable tree
 * node with an optional leading comma and a required keyword node. Instances come from the
 * emitter, the nested Builder or the lazily created factory; edits go through Copy or Replace,
 * which return new nodes. GetSlot, the serializer, Copy and Replace all handle the same two
 * children in the same order, comma then Norecompute, so they have to be kept in step. The Builder
 * exposes only the comma, so a built node's keyword is never taken from builder state.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.BaseBuilder;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Definition for the norecompute option of the UPDATE STATISTICS command
    /// </summary>
    public class TSqlUpdateStatisticsWithNorecompute : TSqlUpdateStatisticsWithOptions
    {
        /// <summary>
        /// Node name.
        /// </summary>
        public new const string NodeName = "UpdateStatisticsWithNorecompute";

        /// <summary>
        /// Returned as Serializer.Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723842686152L;

        #region Factories

        /// <summary>
        /// Backing field for Factory; it stays null until the first access, and the same
        /// NodeFactory instance is returned after that.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Factory class to create instances of <see cref="TSqlUpdateStatisticsWithNorecompute"> and the associated builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlUpdateStatisticsWithNorecompute, TSqlUpdateStatisticsWithNorecompute.Builder> Factory { get { if (factory == null) factory = new NodeFactory(); return factory; } }

        /// <summary>
        /// Supplies the node-specific parts the generic Factory needs: error nodes built from a
        /// location or from raw text, and a Builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlUpdateStatisticsWithNorecompute, TSqlUpdateStatisticsWithNorecompute.Builder>
        {
            /// <summary>
            /// Uses the location-only constructor, which passes isError true to the base and leaves
            /// Norecompute null.
            /// </summary>
            protected override TSqlUpdateStatisticsWithNorecompute CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlUpdateStatisticsWithNorecompute(ref location);
            }

            /// <summary>
            /// Wraps unparsed text in a node whose Norecompute stays null.
            /// </summary>
            protected override TSqlUpdateStatisticsWithNorecompute CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlUpdateStatisticsWithNorecompute(text);
            }

            /// <summary>
            /// The Builder copies only the comma flag; BuildImpl then copies this node and so keeps
            /// its keyword.
            /// </summary>
            public override Builder CreateBuilder(TSqlUpdateStatisticsWithNorecompute node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Member validation

        /// <summary>
        /// Checks the single required member. A null keyword throws ArgumentNullException with
        /// parameter name Norecompute; otherwise the method returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlKeyword norecompute)
        {
            string missing = null;
            if (norecompute == null) missing = nameof(Norecompute);

            if (missing != null)
                throw new ArgumentNullException(missing, "TSqlUpdateStatisticsWithNorecompute must not contain null members.");

            return true;
        }

        #endregion

        #region Member fields

        /// <summary>
        /// Required keyword child; MemberValidation treats null as missing. It is readonly, and
        /// Copy always reuses it.
        /// </summary>
        public readonly TSqlKeyword Norecompute;

        #endregion

        #region constructors

        /// <summary>
        /// Forwards with a 0 filler to select the protected overload that takes no location
        /// information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateStatisticsWithNorecompute(Option<SqlPunctuator> comma, TSqlKeyword norecompute) : this(comma, norecompute, 0) { }

        /// <summary>
        /// Reorders the arguments so the location comes first, matching the protected overload's
        /// signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateStatisticsWithNorecompute(Option<SqlPunctuator> comma, TSqlKeyword norecompute, ref LocationInfo locationInfo) : this(ref locationInfo, comma, norecompute) { }

        /// <summary>
        /// The int parameter only distinguishes this overload from the internal two-argument one;
        /// its value is not read, and 0 is passed to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithNorecompute(Option<SqlPunctuator> comma, TSqlKeyword norecompute, int __filler) : base(comma, 0)
        {
            Norecompute = norecompute;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithNorecompute(ref LocationInfo locationInfo, Option<SqlPunctuator> comma, TSqlKeyword norecompute) : base(ref locationInfo, comma)
        {
            Norecompute = norecompute;
        }

        /// <summary>
        /// Creates a node carrying the given error flag; Norecompute is not assigned and stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithNorecompute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdateStatisticsWithNorecompute(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true to the base constructor, so the node is always marked as an error;
        /// NodeFactory uses it for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdateStatisticsWithNorecompute(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithNorecompute(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Node implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.UpdateStatisticsWithNorecompute;

        /// <summary>
        /// Exposes children by position: 0 is the inherited comma, filled through its Option, and 1
        /// is the Norecompute keyword, filled directly into slot. Any other index, such as 2,
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Comma.Fill(ref slot);
                case 1: return slot.Fill(Norecompute);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of indexes GetSlot accepts; a walker going from 0 to SlotCount-1
        /// would otherwise reach the exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Compound implementation

        /// <summary>
        /// Lets code holding the base option type change the comma; Copy takes nothing else, so the
        /// keyword is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlUpdateStatisticsWithOptions CopyUpdateStatisticsWithOptions(bool? comma, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(comma: comma, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Builds a new version of <see cref="TSqlUpdateStatisticsWithNorecompute"/> copying the state of this instance and replacing the provided members values
        /// </summary>
        /// <returns>Returns a new version of <see cref="TSqlUpdateStatisticsWithNorecompute"/>.</returns>
        [ExcludeFromCodeCoverage]
        public TSqlUpdateStatisticsWithNorecompute Copy(bool? comma = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the comma can change: null keeps this.Comma, true inserts a comma punctuator,
            // and false yields an empty option; Norecompute is always reused. For example,
            // Copy(comma: true) on a node without a comma returns a node whose slot 0 holds a
            // comma.
            TSqlUpdateStatisticsWithNorecompute result =
                TSqlEmit.Instance.CreateUpdateStatisticsWithNorecompute(
                    comma: comma == null ? this.Comma : comma == true ? (SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty,
                    norecompute: Norecompute
                    );
            // Records the copy against trackerTokenSource before returning it; the Builder passes
            // its CopyTrackerToken here.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region Replace Implementation
        /// <summary>
        /// Builds a new node from the replacer's result for each child, in the same
        /// comma-then-keyword order as GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateUpdateStatisticsWithNorecompute(
                    comma: ctx.Apply(this.Comma),
                    norecompute: ctx.Apply(Norecompute)
                    );
        }
        #endregion
        #region Serializer

        /// <summary>
        /// Exported under ISerializerDelegate through System.ComponentModel.Composition, so it is
        /// found through composition rather than referenced directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlUpdateStatisticsWithNorecompute>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the comma option, then the keyword node. CreateObject reads them back in
            /// exactly this order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TSqlUpdateStatisticsWithNorecompute node, SerializerContext ctx)
            {
                node.Comma.Serialize(ctx);
                ctx.Write(node.Norecompute);
            }

            /// <summary>
            /// Casts the second value read to TSqlKeyword and uses the filler overload, so
            /// deserialized nodes carry no location information.
            /// </summary>
            protected override TSqlUpdateStatisticsWithNorecompute CreateObject(SerializerContext ctx)
            {
                return new TSqlUpdateStatisticsWithNorecompute(Option<SqlPunctuator>.Read(ctx), (TSqlKeyword)ctx.Read(), 0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Builder to create instances of <see cref="TSqlUpdateStatisticsWithNorecompute"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlUpdateStatisticsWithNorecompute>
        {
            /// <summary>
            /// comma becomes true only if origin has a comma; otherwise it stays null rather than
            /// false, so BuildImpl keeps the origin's state.
            /// </summary>
            public Builder(TSqlUpdateStatisticsWithNorecompute origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Comma.HasValue)
                        comma = origin.Comma.HasValue;
                }
            }

            /// <summary>
            /// Returns the AST type of the node built by this builder.
            /// </summary>
            public override int TypeId => TSqlConstants.UpdateStatisticsWithNorecompute;

            /// <summary>
            /// Null lets BuildImpl keep the origin's comma, or leave the choice to the context when
            /// there is no origin.
            /// </summary>
            bool? comma;
            /// <summary>
            /// If true, a comma will be included in the unparsed result when generating <see cref="TSqlUpdateStatisticsWithNorecompute"> nodes. Use false to avoid its inclusion. If Null, it will depend on the context (<see cref="AssessmentMode"/>, comments or formatting mode) to determine whether to use one or the other.
            /// </summary>
            public bool? Comma
            {
                get { return comma; }
                set { comma = value; SetModified(); }
            }
            /// <summary>
            /// Builds an instance of <see cref="TSqlUpdateStatisticsWithNorecompute"/> with the values provided to the setter properties of this builder.
            /// </summary>
            /// <returns>An instance of <see cref="TSqlUpdateStatisticsWithNorecompute"/>.</returns>
            /// <exception cref="ArgumentNullException">Thrown when a non-optional property has not been assigned.</exception>
            protected override TSqlUpdateStatisticsWithNorecompute BuildImpl()
            {
                // With an origin, the node is built by copying it, so the keyword and the tracker
                // token carry over; the builder holds no keyword of its own.
                if (Origin != null)
                {
                    return Origin.Copy(comma: comma, trackerTokenSource: CopyTrackerToken);
                }
                else try
                {
                    // Without an origin, the emitter receives only the comma flag and the
                    // builder's comments; any ArgumentNullException it throws is turned into the
                    // builder's missing-member exception.
                    return TSqlEmit.Instance.UpdateStatisticsWithNorecompute(comma, comments: Comments);
                }
                catch (ArgumentNullException missing)
                {
                    throw GetMissingMemberException(missing);
                }
            }
        }
        #endregion
    }
}
