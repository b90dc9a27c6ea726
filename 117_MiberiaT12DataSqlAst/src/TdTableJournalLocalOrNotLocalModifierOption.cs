/*
 * Defines a syntax tree node with an optional Not keyword followed by a required Local keyword.
 * Only Local is checked for null, because Not is an Option that may be empty. Copy and the Builder
 * express Not as a nullable bool: null keeps the existing value, true inserts the Not keyword and
 * false clears it. Both paths create the result through TdEmit.Instance. GetSlot exposes Not, then
 * Local, and the Serializer writes and reads them in that same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using AnsiSqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdTableJournalLocalOrNotLocalModifierOption : TdTableJournalModifierOption
    {
        public const string NodeName = "TableJournalLocalOrNotLocalModifierOption";
        
        /// <summary>
        /// Optional child in slot 0, ahead of Local. The field is readonly, so any change goes
        /// through Copy, the Builder or Replace, and each of these builds a new node.
        /// </summary>
        public readonly Option<AnsiSqlKeyword> Not;
        /// <summary>
        /// Required child in slot 1.
        /// </summary>
        public AnsiSqlKeyword Local;
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(AnsiSqlKeyword local) {
            {
                var nullErrorCase = local == null ? "Local" : null;
                if (nullErrorCase != null){ 
                    throw new ArgumentNullException(nullErrorCase, $"{nameof(TdTableJournalLocalOrNotLocalModifierOption)} must not contain null members.");
                }
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        internal TdTableJournalLocalOrNotLocalModifierOption(Option<AnsiSqlKeyword> not, AnsiSqlKeyword local) : this(MemberValidation(local) ? not : default, local, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdTableJournalLocalOrNotLocalModifierOption(Option<AnsiSqlKeyword> not, AnsiSqlKeyword local, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(local) ? not : default, local) { }

        [ExcludeFromCodeCoverage]
        protected TdTableJournalLocalOrNotLocalModifierOption(Option<AnsiSqlKeyword> not, AnsiSqlKeyword local, int __filler) : base(0) {
            Not = not;
            Local = local;
            
        }
        [ExcludeFromCodeCoverage]
        protected TdTableJournalLocalOrNotLocalModifierOption(ref LocationInfo locationInfo, Option<AnsiSqlKeyword> not, AnsiSqlKeyword local) : base(ref locationInfo, false) {
            Not = not;
            Local = local;
            
        }
        
        [ExcludeFromCodeCoverage]
        protected TdTableJournalLocalOrNotLocalModifierOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdTableJournalLocalOrNotLocalModifierOption(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal TdTableJournalLocalOrNotLocalModifierOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected TdTableJournalLocalOrNotLocalModifierOption(PlainAtom node) : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.TableJournalLocalOrNotLocalModifierOption; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                // Not fills slot 0 through its own Option.Fill rather than slot.Fill, and Local is
                // slot 1. Any other index throws, matching SlotCount of 2.
                case 0: return Not.Fill(ref slot);
                case 1: return slot.Fill(Local);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdTableJournalLocalOrNotLocalModifierOption, Builder> Factory {
            // Creates the factory on first access and reuses it afterwards.
            get { return factory ??= new NodeFactory(); }
        }
        /// <summary>
        /// Serializer.Key returns this value; each of the three node types here uses a different
        /// one.
        /// </summary>
        private const long uniqueKey = 639276723624208672L;
        [ExcludeFromCodeCoverage]
        public TdTableJournalLocalOrNotLocalModifierOption Copy(bool? not = default, ICopyTrackerTokenSource trackerTokenSource = null) {
            var rootCopy = TdEmit.Instance.CreateTableJournalLocalOrNotLocalModifierOption(not.HasValue ? not.Value ? (Option<AnsiSqlKeyword>)(AnsiSqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Not : (Option<AnsiSqlKeyword>)Option.Empty : Not, Local);
            TrackCopy(rootCopy, trackerTokenSource);
            return rootCopy;
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdTableJournalLocalOrNotLocalModifierOption> {
            /// <summary>
            /// When the origin holds Not, not starts as true, because HasValue is already known to
            /// be true at that point. Otherwise it stays null, which Copy treats as keeping the
            /// origin's value.
            /// </summary>
            public Builder(TdTableJournalLocalOrNotLocalModifierOption origin = null) : base(origin) { if (origin != null) { if (origin.Not.HasValue){ not = new bool?(origin.Not.HasValue); }}}

            public override int TypeId { get { return TdConstants.TableJournalLocalOrNotLocalModifierOption; } }
            private bool? not;
            /// <summary>
            /// The setter marks the builder as modified. Assigning null brings back the keep-as-is
            /// behaviour when building from an origin.
            /// </summary>
            public bool? Not { get { return not; } set { not = value; SetModified(); } }

            protected override TdTableJournalLocalOrNotLocalModifierOption BuildImpl() {
                // An origin is copied using the builder's not choice. Without an origin, the
                // emitter receives the nullable flag and the comments. A missing member's
                // ArgumentNullException is rethrown as the builder's missing-member exception.
                if (Origin != null) return Origin.Copy(not, CopyTrackerToken);
                try {
                    var comments = Comments;
                    return TdEmit.Instance.TableJournalLocalOrNotLocalModifierOption(not, comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        } 
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the replacer context to both children and builds a new node from the
            // results.
            return TdEmit.Instance.CreateTableJournalLocalOrNotLocalModifierOption(ctx.Apply(Not), ctx.Apply(Local));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdTableJournalLocalOrNotLocalModifierOption, Builder> {
            protected override TdTableJournalLocalOrNotLocalModifierOption CreateErrorNode(ref LocationInfo location) { return new TdTableJournalLocalOrNotLocalModifierOption(ref location); }
            protected override TdTableJournalLocalOrNotLocalModifierOption CreateErrorNode(Sequence<PlainAtom> text) { return new TdTableJournalLocalOrNotLocalModifierOption(text); }
            public override Builder CreateBuilder(TdTableJournalLocalOrNotLocalModifierOption node) { return new Builder(node); }
        }
        
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdTableJournalLocalOrNotLocalModifierOption>
        { 
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdTableJournalLocalOrNotLocalModifierOption node, SerializerContext ctx) {
            
                // Not goes through its own Serialize, then Local follows. CreateObject reads
                // Option<AnsiSqlKeyword>.Read and then ctx.Read in the same order, so the two
                // methods must change together.
                node.Not.Serialize(ctx);
                ctx.Write(node.Local);
                
            }

            protected override TdTableJournalLocalOrNotLocalModifierOption CreateObject(SerializerContext ctx) {
                // Uses the non-validating constructor, so the null check on Local is skipped for
                // deserialized nodes.
                return new TdTableJournalLocalOrNotLocalModifierOption(Option<AnsiSqlKeyword>.Read(ctx), (AnsiSqlKeyword)ctx.Read(), 0);
            }
        }
    }
}
