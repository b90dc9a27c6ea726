/*
 * Defines a syntax tree node whose only content is one required AnsiSqlKeyword child, No.
 * Validating internal constructors throw on a null No before delegating to protected constructors
 * that just store the field. Error constructors, used by NodeFactory, leave the field unassigned.
 * The child is exposed as slot 0 for tree walkers. Copy, Builder and Replace produce fresh nodes
 * through TdEmit.Instance, and the exported Serializer round-trips the single child.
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
    public class TdTableJournalNoModifierOption : TdTableJournalModifierOption
    {
        public const string NodeName = "TableJournalNoModifierOption";
        
        /// <summary>
        /// Sole child in slot 0. Copy, Replace and Serializer all read it.
        /// </summary>
        public AnsiSqlKeyword No;
        
        [ExcludeFromCodeCoverage]
        internal TdTableJournalNoModifierOption(AnsiSqlKeyword no) : this(MemberValidation(no) ? no : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(AnsiSqlKeyword no) {
            {
                var nullErrorCase = no == null ? "No" : null;
                if (nullErrorCase != null){ 
                    throw new ArgumentNullException(nullErrorCase, $"{nameof(TdTableJournalNoModifierOption)} must not contain null members.");
                }
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected TdTableJournalNoModifierOption(AnsiSqlKeyword no, int __filler) : base(0) {
            No = no;
            
        }
        [ExcludeFromCodeCoverage]
        internal TdTableJournalNoModifierOption(AnsiSqlKeyword no, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(no) ? no : null) { }
        [ExcludeFromCodeCoverage]
        protected TdTableJournalNoModifierOption(ref LocationInfo locationInfo, AnsiSqlKeyword no) : base(ref locationInfo, false) {
            No = no;
            
        }
        
        [ExcludeFromCodeCoverage]
        protected TdTableJournalNoModifierOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it and No is not assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTableJournalNoModifierOption(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node built from a location by passing isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTableJournalNoModifierOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected TdTableJournalNoModifierOption(PlainAtom node) : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.TableJournalNoModifierOption; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(No);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdTableJournalNoModifierOption, Builder> Factory {
            // Lazily created on first access and reused for later calls.
            get { return factory ??= new NodeFactory(); }
        }
        private const long uniqueKey = 639276723624206742L;
        [ExcludeFromCodeCoverage]
        public TdTableJournalNoModifierOption Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            var rootCopy = TdEmit.Instance.CreateTableJournalNoModifierOption(No);
            TrackCopy(rootCopy, trackerTokenSource);
            return rootCopy;
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdTableJournalNoModifierOption> {
            public Builder(TdTableJournalNoModifierOption origin = null) : base(origin) { }

            public override int TypeId { get { return TdConstants.TableJournalNoModifierOption; } }

            /// <summary>
            /// With an origin, this returns the origin's copy. Otherwise the emitter builds the
            /// node from the comments, and a missing required member turns ArgumentNullException
            /// into the builder's missing-member exception.
            /// </summary>
            protected override TdTableJournalNoModifierOption BuildImpl() {
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try {
                    var comments = Comments;
                    return TdEmit.Instance.TableJournalNoModifierOption(comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        } 
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return TdEmit.Instance.CreateTableJournalNoModifierOption(ctx.Apply(No));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdTableJournalNoModifierOption, Builder> {
            protected override TdTableJournalNoModifierOption CreateErrorNode(ref LocationInfo location) { return new TdTableJournalNoModifierOption(ref location); }
            protected override TdTableJournalNoModifierOption CreateErrorNode(Sequence<PlainAtom> text) { return new TdTableJournalNoModifierOption(text); }
            public override Builder CreateBuilder(TdTableJournalNoModifierOption node) { return new Builder(node); }
        }
        
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdTableJournalNoModifierOption>
        { 
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the child in slot order, which CreateObject must mirror when reading.
            /// </summary>
            protected override void WriteChildren(TdTableJournalNoModifierOption node, SerializerContext ctx) {
            
                ctx.Write(node.No);
                
            }

            protected override TdTableJournalNoModifierOption CreateObject(SerializerContext ctx) {
                // Reads the child back and uses the unchecked constructor with filler 0.
                return new TdTableJournalNoModifierOption((AnsiSqlKeyword)ctx.Read(), 0);
            }
        }
    }
}
