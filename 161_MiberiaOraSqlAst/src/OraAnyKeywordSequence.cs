/*
 * Models a comma-separated list of ANY keyword nodes that can appear as an item of a pivot IN
 * list. The internal constructors reject a null sequence before chaining to the protected
 * constructors that store it; error-node constructors leave it null. The whole sequence,
 * separators included, fills one slot, is written as a single value by the Serializer, and is read
 * back the same way. The Builder keeps either a plain sequence or a lazily created sequence
 * builder. It builds by copying its origin or through OraEmit.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    ///<summary>
    ///Ast: OraAnyKeywordSequence
    ///Syntax: AnyKeywordSequence : Seq(AnyKeywordAst, SqlComma)
    ///Base Class: @OraCompound {@OraAnyKeywordSequence : @OraCompound, @SqlPivotInItem}
    ///Inherits: @OraAnyKeywordSequence
    ///Type ID: OraAnyKeywordSequence
    ///Node Name: AnyKeywordSequence
    /// </summary>
    public class OraAnyKeywordSequence : OraCompound, Miberia.AnsiSql.AST.ISqlPivotInItem
    {


        /// <summary>
        /// Each element is separated from the next by an SqlComma.
        /// </summary>
        public readonly Sequence<OraAnyKeywordAst, SqlComma> AnySequence;
        /// <summary>
        /// Reports to pivot handling that this item never carries an AS alias; the result is false
        /// for every instance.
        /// </summary>
        public bool ContainsAs()
        {
            return false;
        }

        // This constructor is used during tree copy and node building.
        [ExcludeFromCodeCoverage]
        internal OraAnyKeywordSequence(Sequence<OraAnyKeywordAst, SqlComma> anySequence) : this(MemberValidation(anySequence) ? anySequence : null, default(int)) { }
        /// <summary>
        /// Throws when the sequence is null and returns true otherwise, so it can guard the
        /// constructor ternary. An empty but non-null sequence passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<OraAnyKeywordAst, SqlComma> anySequence)
        {
            {
                string paramName;
                if (null != (paramName = (null == anySequence ? "AnySequence" : null)))
                    throw new ArgumentNullException(paramName, "OraAnyKeywordSequence must not contain null members.");
            }
            return true;

        }
        /// <summary>
        /// The int filler picks this unvalidated overload; the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAnyKeywordSequence(Sequence<OraAnyKeywordAst, SqlComma> anySequence, int __filler) : base(0)
        {
            AnySequence = anySequence;

        }

        /// <summary>
        /// Validates the sequence, then stores it with location info as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAnyKeywordSequence(Sequence<OraAnyKeywordAst, SqlComma> anySequence, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(anySequence) ? anySequence : null) { }
        [ExcludeFromCodeCoverage]
        protected OraAnyKeywordSequence(ref LocationInfo locationInfo, Sequence<OraAnyKeywordAst, SqlComma> anySequence) : base(ref locationInfo, isError: false)
        {
            AnySequence = anySequence;
        }


        [ExcludeFromCodeCoverage]
        protected OraAnyKeywordSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }


        [ExcludeFromCodeCoverage]
        protected internal OraAnyKeywordSequence(Sequence<PlainAtom> text) : base(text)
        {
        }


        /// <summary>
        /// Error node at a location; AnySequence stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAnyKeywordSequence(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAnyKeywordSequence(PlainAtom node) : base(node)
        {
        }

        public const string NodeName = "AnyKeywordSequence";


        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AnyKeywordSequence;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The entire sequence occupies slot 0; individual keywords are reached through the
            // sequence, not through extra slots.
            if (index == 0) return AnySequence.Fill(ref slot);

            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraAnyKeywordSequence, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Returned as the serializer Key to tie serialized data to this type.
        /// </summary>
        private const long uniqueKey = 639276723780782683L;



        /// <summary>
        /// Properties:
        /// AnySequence: anySequence
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAnyKeywordSequence Copy(Sequence<OraAnyKeywordAst, SqlComma> anySequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current sequence, so a list can be replaced but not
            // cleared through Copy.
            var clone = OraEmit.Instance.CreateAnyKeywordSequence(anySequence ?? AnySequence);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer may rewrite the sequence as a whole before a new node is emitted.
            return OraEmit.Instance.CreateAnyKeywordSequence(ctx.Apply(AnySequence));
        }


        // Serializer

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraAnyKeywordSequence>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraAnyKeywordSequence node, SerializerContext ctx)
            {
                // Writes one value; CreateObject must read exactly one sequence back.
                node.AnySequence.Serialize(ctx);
            }

            protected override OraAnyKeywordSequence CreateObject(SerializerContext ctx)
            {
                // The filler constructor skips the null check on the deserialized sequence.
                return new OraAnyKeywordSequence(
                    Sequence<OraAnyKeywordAst, SqlComma>.Read(ctx), default(int));
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAnyKeywordSequence>
        {
            public Builder(OraAnyKeywordSequence origin = null): base(origin)
            {
                if (null != origin)
                {
                    // Shares the origin's sequence reference until it is replaced or edited
                    // through the sequence builder.
                    anySequence = origin.AnySequence;
                }
            }

            public override int TypeId => OraConstants.AnyKeywordSequence;



            Sequence<OraAnyKeywordAst, SqlComma> anySequence;
            SequenceBuilder<OraAnyKeywordAst, SqlComma> anySequenceBuilder;
            public SequenceBuilder<OraAnyKeywordAst, SqlComma> AnySequenceBuilder
            {
                // Created from the current sequence on first access. Edits made through it take
                // priority at build time.
                get { return anySequenceBuilder ?? (anySequenceBuilder = CreateSequenceBuilder(anySequence)); }
            }
            public Sequence<OraAnyKeywordAst, SqlComma> AnySequence
            {
                get { return anySequence; }
                // No null check here. Setting a value discards the sequence builder so that the
                // set value is what gets built. With an Origin, a null value makes Copy keep the
                // origin's sequence.
                set { anySequence = value; SetModified(); anySequenceBuilder = null; }
            }

            protected override OraAnyKeywordSequence BuildImpl()
            {
                if (null != Origin)
                {
                    var origin = Origin;
                    // The sequence builder's result is preferred; otherwise the stored sequence is
                    // passed, or null, which keeps the origin's.
                    return origin.Copy(anySequenceBuilder?.Build() ?? anySequence, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the emitter creates the node from the built or stored
                    // sequence.
                    return OraEmit.Instance.AnyKeywordSequence(anySequenceBuilder?.Build() ?? anySequence);
                }
                catch (ArgumentNullException ane)
                {
                    // Turns an emitter null-member failure into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ane);
                }
            }
        }
        /// <summary>
        /// Creates location and text error nodes, and builders that use an existing node as their
        /// origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAnyKeywordSequence, Builder>
        {
            protected override OraAnyKeywordSequence CreateErrorNode(ref LocationInfo location)
            {
                return new OraAnyKeywordSequence(ref location);
            }
            protected override OraAnyKeywordSequence CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAnyKeywordSequence(text);
            }
            public override Builder CreateBuilder(OraAnyKeywordSequence node)
            {
                return new Builder(node);
            }
        }
    }
}
