/*
 * Represents one entry of an UPDATE STATISTICS WITH option list as an immutable tree node: an
 * optional leading comma plus an optional TSqlAllColumnsIndexKeyword. Nodes come from the emitter,
 * the nested Builder or the lazily created factory. Every change produces a new node through Copy
 * or Replace; fields are never modified in place. The slot accessors, the serializer and the copy
 * methods all walk the same two children in the same order, comma first and keyword second, so
 * adding a child means updating each of them together.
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
    /// Definition for the with keyword option of the UPDATE STATISTICS command
    /// </summary>
    public class TSqlUpdateStatisticsWithKeyword : TSqlUpdateStatisticsWithOptions
    {
        /// <summary>
        /// Node name.
        /// </summary>
        public new const string NodeName = "UpdateStatisticsWithKeyword";

        /// <summary>
        /// Returned as Serializer.Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723842682118L;

        #region Factories

        /// <summary>
        /// Backing field for Factory; it stays null until the first access, and the same
        /// NodeFactory instance is returned after that.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Factory class to create instances of <see cref="TSqlUpdateStatisticsWithKeyword"> and the associated builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlUpdateStatisticsWithKeyword, TSqlUpdateStatisticsWithKeyword.Builder> Factory { get { if (factory == null) factory = new NodeFactory(); return factory; } }

        /// <summary>
        /// Supplies the node-specific parts the generic Factory needs: error nodes built from a
        /// location or from raw text, and a Builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlUpdateStatisticsWithKeyword, TSqlUpdateStatisticsWithKeyword.Builder>
        {
            /// <summary>
            /// Uses the location-only constructor, which passes isError true to the base and leaves
            /// Keyword unassigned.
            /// </summary>
            protected override TSqlUpdateStatisticsWithKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlUpdateStatisticsWithKeyword(ref location);
            }

            /// <summary>
            /// Wraps unparsed text in a node whose own members stay at their default values.
            /// </summary>
            protected override TSqlUpdateStatisticsWithKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlUpdateStatisticsWithKeyword(text);
            }

            /// <summary>
            /// The Builder copies the node's comma flag and keyword, so its BuildImpl produces an
            /// edited copy of this node.
            /// </summary>
            public override Builder CreateBuilder(TSqlUpdateStatisticsWithKeyword node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Member validation

        /// <summary>
        /// Takes no arguments because the node's only own member, Keyword, is optional; missing
        /// stays null, so the method returns true without throwing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation()
        {
            string missing = null;

            if (missing != null)
                throw new ArgumentNullException(missing, "TSqlUpdateStatisticsWithKeyword must not contain null members.");

            return true;
        }

        #endregion

        #region Member fields

        /// <summary>
        /// Optional child; an empty Option means the entry has no keyword. It is readonly, so edits
        /// go through Copy or the Builder.
        /// </summary>
        public readonly Option<TSqlAllColumnsIndexKeyword> Keyword;

        #endregion

        #region constructors

        /// <summary>
        /// Forwards with a 0 filler to select the protected overload that takes no location
        /// information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateStatisticsWithKeyword(Option<SqlPunctuator> comma, Option<TSqlAllColumnsIndexKeyword> keyword) : this(comma, keyword, 0) { }

        /// <summary>
        /// Reorders the arguments so the location comes first, matching the protected overload's
        /// signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateStatisticsWithKeyword(Option<SqlPunctuator> comma, Option<TSqlAllColumnsIndexKeyword> keyword, ref LocationInfo locationInfo) : this(ref locationInfo, comma, keyword) { }

        /// <summary>
        /// The int parameter only distinguishes this overload from the internal two-argument one;
        /// its value is not read, and 0 is passed to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithKeyword(Option<SqlPunctuator> comma, Option<TSqlAllColumnsIndexKeyword> keyword, int __filler) : base(comma, 0)
        {
            this.Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithKeyword(ref LocationInfo locationInfo, Option<SqlPunctuator> comma, Option<TSqlAllColumnsIndexKeyword> keyword) : base(ref locationInfo, comma)
        {
            this.Keyword = keyword;
        }

        /// <summary>
        /// Creates a node carrying the given error flag; Keyword is not assigned and keeps its
        /// default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithKeyword(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdateStatisticsWithKeyword(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true to the base constructor, so the node is always marked as an error;
        /// NodeFactory uses it for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdateStatisticsWithKeyword(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithKeyword(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Node implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.UpdateStatisticsWithKeyword;

        /// <summary>
        /// Exposes children by position: 0 is the inherited comma and 1 is Keyword. Both are
        /// Options written through Fill, so an empty child is handled the same way for either. Any
        /// other index, such as 2, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Comma.Fill(ref slot);
                case 1: return this.Keyword.Fill(ref slot);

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
        /// Lets code holding the base option type change only the comma; keyword is left null in
        /// the call, so the existing Keyword is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlUpdateStatisticsWithOptions CopyUpdateStatisticsWithOptions(bool? comma, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(comma: comma, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Builds a new version of <see cref="TSqlUpdateStatisticsWithKeyword"/> copying the state of this instance and replacing the provided members values
        /// </summary>
        /// <returns>Returns a new version of <see cref="TSqlUpdateStatisticsWithKeyword"/>.</returns>
        [ExcludeFromCodeCoverage]
        public TSqlUpdateStatisticsWithKeyword Copy(bool? comma = null, Option<TSqlAllColumnsIndexKeyword>? keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // comma is tri-state: null keeps the current comma, true inserts a comma punctuator,
            // and false yields an empty option. A null keyword keeps this.Keyword, while any
            // supplied value, even an empty option, replaces it. For example, Copy(comma: false)
            // returns the same keyword without a leading comma.
            TSqlUpdateStatisticsWithKeyword result =
                TSqlEmit.Instance.CreateUpdateStatisticsWithKeyword(
                    comma: comma == null ? this.Comma : comma == true ? (SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty,
                    keyword: keyword == null ? this.Keyword : keyword.Value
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
            return TSqlEmit.Instance.CreateUpdateStatisticsWithKeyword(
                    comma: ctx.Apply(this.Comma),
                    keyword: ctx.Apply(Keyword)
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
        internal class Serializer : CompoundSerializer<TSqlUpdateStatisticsWithKeyword>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes comma, then keyword. CreateObject reads them back in exactly this order, so
            /// the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TSqlUpdateStatisticsWithKeyword node, SerializerContext ctx)
            {
                node.Comma.Serialize(ctx);
                node.Keyword.Serialize(ctx);
            }

            /// <summary>
            /// Uses the filler overload, so deserialized nodes carry no location information.
            /// </summary>
            protected override TSqlUpdateStatisticsWithKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlUpdateStatisticsWithKeyword(Option<SqlPunctuator>.Read(ctx), Option<TSqlAllColumnsIndexKeyword>.Read(ctx), 0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Builder to create instances of <see cref="TSqlUpdateStatisticsWithKeyword"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlUpdateStatisticsWithKeyword>
        {
            /// <summary>
            /// Seeds builder state from origin. comma becomes true only if origin has a comma;
            /// otherwise it stays null rather than false. keyword is copied only when present.
            /// </summary>
            public Builder(TSqlUpdateStatisticsWithKeyword origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Comma.HasValue)
                        comma = origin.Comma.HasValue;
                    if (origin.Keyword.HasValue)
                        keyword = origin.Keyword.Value;
                }
            }

            /// <summary>
            /// Returns the AST type of the node built by this builder.
            /// </summary>
            public override int TypeId => TSqlConstants.UpdateStatisticsWithKeyword;

            /// <summary>
            /// Null lets BuildImpl keep the origin's comma, or leave the choice to the context when
            /// there is no origin.
            /// </summary>
            bool? comma;
            /// <summary>
            /// If true, a comma will be included in the unparsed result when generating <see cref="TSqlUpdateStatisticsWithKeyword"> nodes. Use false to avoid its inclusion. If Null, it will depend on the context (<see cref="AssessmentMode"/>, comments or formatting mode) to determine whether to use one or the other.
            /// </summary>
            public bool? Comma
            {
                get { return comma; }
                set { comma = value; SetModified(); }
            }
            /// <summary>
            /// Plain reference rather than an Option; null means no keyword was set.
            /// </summary>
            TSqlAllColumnsIndexKeyword keyword;
            public TSqlAllColumnsIndexKeyword Keyword
            {
                get { return keyword; }
                set { keyword = value; SetModified(); }
            }
            /// <summary>
            /// Builds an instance of <see cref="TSqlUpdateStatisticsWithKeyword"/> with the values provided to the setter properties of this builder.
            /// </summary>
            /// <returns>An instance of <see cref="TSqlUpdateStatisticsWithKeyword"/>.</returns>
            /// <exception cref="ArgumentNullException">Thrown when a non-optional property has not been assigned.</exception>
            protected override TSqlUpdateStatisticsWithKeyword BuildImpl()
            {
                // With an origin, the node is built by copying it, so unchanged members and the
                // tracker token carry over. Without one, the emitter creates a fresh node, and any
                // ArgumentNullException is turned into the builder's missing-member exception.
                if (Origin != null)
                {
                    return Origin.Copy(comma: comma, keyword: keyword, trackerTokenSource: CopyTrackerToken);
                }
                else try
                {
                    // Comments collected on the builder reach the emitter only on this path; the
                    // Copy path does not take them.
                    return TSqlEmit.Instance.UpdateStatisticsWithKeyword(comma, keyword, comments: Comments);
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
