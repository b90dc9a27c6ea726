/*
 * Models the two-keyword option that selects a standalone update operator type, holding the Update
 * and Standalone keywords as fixed children. The internal constructors check both keywords before
 * storing them. The filler constructor, used by deserialization, stores them without checking.
 * TdsEmit creates copies and replaced nodes, and the nested Serializer writes and reads the two
 * keywords in a fixed order. The nested Builder has no editable members, so it either copies its
 * origin or asks the emitter for a fresh node, passing only its comments.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Teradata TPT Operator Type Option : Standalone Update Operator (<see cref="NodeName"/>).
    /// </summary>
    public class TdsTptUpdateStandalone : TdsTptOperatorTypeOption
    {
        public readonly TdsKeyword Update;

        public readonly TdsKeyword Standalone;

        [ExcludeFromCodeCoverage]
        internal TdsTptUpdateStandalone(TdsKeyword update, TdsKeyword standalone)
            : this(MemberValidation(update, standalone) ? update : null, standalone, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword update, TdsKeyword standalone)
        {
            // Checks Update before Standalone, so when both are null the exception names Update;
            // if nothing is null it returns true.
            var identifier =
                update == null ? "Update" :
                standalone == null ? "Standalone" :
                default;
            if (identifier != null) throw new ArgumentNullException(identifier, "TdsTptUpdateStandalone must not contain null members.");
            return true;
        }

        /// <summary>
        /// No validation here; the int only selects this overload, and the serializer calls it with
        /// keywords read back from the stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptUpdateStandalone(TdsKeyword update, TdsKeyword standalone, int __filler)
            : base(0)
        {
            this.Update = update;
            this.Standalone = standalone;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptUpdateStandalone(TdsKeyword update, TdsKeyword standalone, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(update, standalone) ? update : null, standalone)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptUpdateStandalone(ref LocationInfo locationInfo, TdsKeyword update, TdsKeyword standalone)
            : base(ref locationInfo, false)
        {
            this.Update = update;
            this.Standalone = standalone;
        }

        /// <summary>
        /// The error constructors leave both keywords unset; the location-only form below passes
        /// isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptUpdateStandalone(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptUpdateStandalone(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptUpdateStandalone(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptUpdateStandalone(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TptUpdateStandalone;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Update and slot 1 is Standalone; any other index throws, since SlotCount
            // is 2.
            if (index == 0)
            {
                return slot.Fill(Update);
            }

            if (index == 1)
            {
                return slot.Fill(Standalone);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        public const string NodeName = "TptUpdateStandalone";

        private const long uniqueKey = 639276723739300478L;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public new static Factory<TdsTptUpdateStandalone, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Copies the current node instance with changes to its direct children nodes.
        /// </summary>
        /// <param name="trackerTokenSource">Optional copy tracker token source.</param>
        [ExcludeFromCodeCoverage]
        public TdsTptUpdateStandalone Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // No child can be swapped through this method, so the copy reuses both keyword nodes
            // as they are.
            var newNode = TdsEmit.Instance.CreateTptUpdateStandalone(Update, Standalone);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword is passed through the replacer separately, and the results are combined
            // in slot order.
            return TdsEmit.Instance.CreateTptUpdateStandalone
                (ctx.Apply(Update)
                , ctx.Apply(Standalone));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptUpdateStandalone, Builder>
        {
            protected override TdsTptUpdateStandalone CreateErrorNode(ref LocationInfo location) { return new TdsTptUpdateStandalone(ref location); }

            protected override TdsTptUpdateStandalone CreateErrorNode(Sequence<PlainAtom> text) { return new TdsTptUpdateStandalone(text); }

            public override Builder CreateBuilder(TdsTptUpdateStandalone node) { return new Builder(node); }
        }

        /// <summary>
        /// <see cref="TdsTptUpdateStandalone"/> Serializer (<see cref="TdsTptUpdateStandalone"/>).
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptUpdateStandalone>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdsTptUpdateStandalone node, SerializerContext ctx)
            {
                // This write order defines the read order in CreateObject; swapping these lines
                // would swap the two keywords on reload.
                ctx.Write(node.Update);
                ctx.Write(node.Standalone);
            }

            protected override TdsTptUpdateStandalone CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read supplies update and the
                // second supplies standalone, matching WriteChildren.
                return new TdsTptUpdateStandalone((TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// <see cref="TdsTptUpdateStandalone"/> Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptUpdateStandalone>
        {
            /// <summary>
            /// Keeps no fields of its own: neither keyword can be set through this builder.
            /// </summary>
            public Builder(TdsTptUpdateStandalone origin = null)
                : base(origin)
            {
            }

            public override int TypeId => TdsConstants.TptUpdateStandalone;

            protected override TdsTptUpdateStandalone BuildImpl()
            {
                // With an origin the result is a copy carrying the origin's keywords.
                if (this.Origin != null) return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    // Without an origin, only Comments is passed to the emitter; an
                    // ArgumentNullException it throws is rewrapped below.
                    return TdsEmit.Instance.TptUpdateStandalone(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
