/*
 * Defines a syntax tree node with one required keyword child, Dual. It also carries the
 * construction, copying and serialization plumbing that its sibling node types share. Internal
 * constructors reject a null Dual before handing off to protected constructors that only assign
 * fields. The serializer and the error-node factory skip that check by calling the protected or
 * error constructors directly. GetSlot and SlotCount expose the child to generic tree walkers.
 * Copy, Builder and Replace all build new nodes through TdEmit.Instance.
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
    public class TdTableJournalDualModifierOption : TdTableJournalModifierOption
    {
        public const string NodeName = "TableJournalDualModifierOption";
        
        /// <summary>
        /// The sole child, held in slot 0. Serializer writes it, and Copy and Replace pass it to
        /// TdEmit.
        /// </summary>
        public TdKeyword Dual;
        
        [ExcludeFromCodeCoverage]
        internal TdTableJournalDualModifierOption(TdKeyword dual) : this(MemberValidation(dual) ? dual : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword dual) {
            {
                var nullErrorCase = dual == null ? "Dual" : null;
                if (nullErrorCase != null){ 
                    throw new ArgumentNullException(nullErrorCase, $"{nameof(TdTableJournalDualModifierOption)} must not contain null members.");
                }
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected TdTableJournalDualModifierOption(TdKeyword dual, int __filler) : base(0) {
            Dual = dual;
            
        }
        [ExcludeFromCodeCoverage]
        internal TdTableJournalDualModifierOption(TdKeyword dual, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dual) ? dual : null) { }
        [ExcludeFromCodeCoverage]
        protected TdTableJournalDualModifierOption(ref LocationInfo locationInfo, TdKeyword dual) : base(ref locationInfo, false) {
            Dual = dual;
            
        }
        
        [ExcludeFromCodeCoverage]
        protected TdTableJournalDualModifierOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text; Dual is never assigned here. NodeFactory uses this
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTableJournalDualModifierOption(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node from a location by passing isError true to the base; Dual stays
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTableJournalDualModifierOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected TdTableJournalDualModifierOption(PlainAtom node) : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.TableJournalDualModifierOption; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Dual);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdTableJournalDualModifierOption, Builder> Factory {
            // Creates the factory on first access and reuses it afterwards.
            get { return factory ??= new NodeFactory(); }
        }
        /// <summary>
        /// Serializer.Key returns this value; each of the three node types here uses a different
        /// one.
        /// </summary>
        private const long uniqueKey = 639276723624207635L;
        [ExcludeFromCodeCoverage]
        public TdTableJournalDualModifierOption Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            var rootCopy = TdEmit.Instance.CreateTableJournalDualModifierOption(Dual);
            TrackCopy(rootCopy, trackerTokenSource);
            return rootCopy;
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdTableJournalDualModifierOption> {
            public Builder(TdTableJournalDualModifierOption origin = null) : base(origin) { }

            public override int TypeId { get { return TdConstants.TableJournalDualModifierOption; } }

            /// <summary>
            /// With an origin, the builder simply copies it. Otherwise the emitter builds the node
            /// from the collected comments alone. A missing required member surfaces as
            /// ArgumentNullException and is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TdTableJournalDualModifierOption BuildImpl() {
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try {
                    var comments = Comments;
                    return TdEmit.Instance.TableJournalDualModifierOption(comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        } 
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return TdEmit.Instance.CreateTableJournalDualModifierOption(ctx.Apply(Dual));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdTableJournalDualModifierOption, Builder> {
            protected override TdTableJournalDualModifierOption CreateErrorNode(ref LocationInfo location) { return new TdTableJournalDualModifierOption(ref location); }
            protected override TdTableJournalDualModifierOption CreateErrorNode(Sequence<PlainAtom> text) { return new TdTableJournalDualModifierOption(text); }
            public override Builder CreateBuilder(TdTableJournalDualModifierOption node) { return new Builder(node); }
        }
        
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdTableJournalDualModifierOption>
        { 
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes children in slot order; CreateObject must read them back in this same order.
            /// </summary>
            protected override void WriteChildren(TdTableJournalDualModifierOption node, SerializerContext ctx) {
            
                ctx.Write(node.Dual);
                
            }

            protected override TdTableJournalDualModifierOption CreateObject(SerializerContext ctx) {
                // Uses the non-validating constructor with filler 0, so a null read back is not
                // rejected here.
                return new TdTableJournalDualModifierOption((TdKeyword)ctx.Read(), 0);
            }
        }
    }
}
