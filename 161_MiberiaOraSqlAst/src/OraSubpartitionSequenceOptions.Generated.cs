/*
 * Defines an immutable syntax-tree node for a parenthesized subpartition sequence: an opening
 * punctuator, an OraSubpartsSequence child and a closing punctuator. The internal constructors
 * check that all three children are non-null and then chain to protected constructors that only
 * store them. The error and raw-text constructors build placeholder nodes through the base class
 * instead. The nested NodeFactory produces error nodes and builders, and the Serializer writes and
 * reads the three children in slot order. The Builder edits only the inner sequence: it either
 * copies an existing node or asks OraEmit to create a new one.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

using SqlCompound = Miberia.AnsiSql.AST.SqlCompound;


namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents the AST portion of the <see cref="OraSubpartitionSequenceOptions"/> syntax node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OraSubpartitionSequenceOptions
        : OraCompound
    {
        /// <summary>
        /// Name string for this node kind; the numeric kind used by AstType and the builder's
        /// TypeId comes from OraConstants instead.
        /// </summary>
        public const string NodeName = "SubpartitionSequenceOptions";
        /// <summary>
        /// Cached factory instance, created on the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Required child; the validating constructors reject null here, and it is the only member
        /// the Builder lets callers replace.
        /// </summary>
        public readonly OraSubpartsSequence SubpartsSequence;
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// Runs MemberValidation inside the constructor initializer, so a null child throws before
        /// the base constructor runs. Because the check either throws or returns true, lpar is what
        /// gets passed on, and the trailing 0 selects the non-validating overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSubpartitionSequenceOptions(SqlPunctuator lpar, OraSubpartsSequence subpartsSequence, SqlPunctuator rpar)
            : this(
                MemberValidation(lpar, subpartsSequence, rpar) ? lpar : null, 
                subpartsSequence, 
                rpar, 
                0)
        { }
        /// <summary>
        /// Verifies that all a node's non optional members are present.
        /// Note that it also anticipates that the compiler takes this as a restriction so single "return true" finalizes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, OraSubpartsSequence subpartsSequence, SqlPunctuator rpar)
        {
            // Checks the members in declaration order and keeps only the first null name, so if
            // both lpar and rpar are null the exception names Lpar.
            string memberName = 
                lpar == null ? "Lpar" :
                subpartsSequence == null ? "SubpartsSequence" :
                rpar == null ? "Rpar" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraSubpartitionSequenceOptions must not contain null members.");
            }
            // Reached only when every member is present, which lets the constructors use the
            // result as the condition of a ternary.
            return true;
        }
        /// <summary>
        /// The __filler argument only separates this overload from the validating one with the same
        /// three children. It stores them as given without any null check, and this is the path the
        /// Serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSubpartitionSequenceOptions(
                SqlPunctuator lpar, OraSubpartsSequence subpartsSequence, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Lpar = lpar;
            SubpartsSequence = subpartsSequence;
            Rpar = rpar;
        }
        /// <summary>
        /// Applies the same validation as the first constructor, but the node also receives a
        /// source location from the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSubpartitionSequenceOptions(SqlPunctuator lpar, OraSubpartsSequence subpartsSequence, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(lpar, subpartsSequence, rpar) ? lpar : null, 
                subpartsSequence, 
                rpar)
        { }
        /// <summary>
        /// Passes false as the error flag, marking a well-formed node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSubpartitionSequenceOptions(
                ref LocationInfo locationInfo, SqlPunctuator lpar, OraSubpartsSequence subpartsSequence, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Lpar = lpar;
            SubpartsSequence = subpartsSequence;
            Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        protected OraSubpartitionSequenceOptions(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        /// <summary>
        /// Builds a node straight from a sequence of plain atoms; the factory uses this for error
        /// nodes created from raw text, and the three child fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraSubpartitionSequenceOptions(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Error-node constructor: the base receives true for the error flag and the children stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraSubpartitionSequenceOptions(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        [ExcludeFromCodeCoverage]
        protected OraSubpartitionSequenceOptions(PlainAtom node)
            : base(node)
        { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.SubpartitionSequenceOptions;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is Lpar, SubpartsSequence, Rpar and must match a SlotCount of 3; any
            // other index, including a negative one, throws.
            switch (index) 
            {
                case 0: return slot.Fill(Lpar);
                case 1: return slot.Fill(SubpartsSequence);
                case 2: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        [ExcludeFromCodeCoverage]
        public new static Factory<OraSubpartitionSequenceOptions, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        public OraSubpartitionSequenceOptions Copy(OraSubpartsSequence subpartsSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the inner sequence can be swapped: passing null keeps the current child, and
            // Lpar and Rpar are always reused from this node. The new node is then registered with
            // TrackCopy.
            var result = OraEmit.Instance.CreateSubpartitionSequenceOptions(Lpar, subpartsSequence ?? SubpartsSequence, Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node through OraEmit with the context applied to each child in slot
            // order.
            return OraEmit.Instance.CreateSubpartitionSequenceOptions(
                ctx.Apply(Lpar), 
                ctx.Apply(SubpartsSequence), 
                ctx.Apply(Rpar));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraSubpartitionSequenceOptions, Builder>
        {
            protected override OraSubpartitionSequenceOptions CreateErrorNode(ref LocationInfo location)
            {
                return new OraSubpartitionSequenceOptions(ref location);
            }
            protected override OraSubpartitionSequenceOptions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSubpartitionSequenceOptions(text);
            }
            public override Builder CreateBuilder(OraSubpartitionSequenceOptions node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it; its Key is the class's private uniqueKey constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraSubpartitionSequenceOptions>
        {
			public override long Key => OraSubpartitionSequenceOptions.uniqueKey;
            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in exactly this
            /// order, otherwise the casts would fail or the punctuators would swap.
            /// </summary>
            protected override void WriteChildren(OraSubpartitionSequenceOptions node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.SubpartsSequence);
                ctx.Write(node.Rpar);
            }

            protected override OraSubpartitionSequenceOptions CreateObject(SerializerContext ctx)
            {
                 // Uses the non-validating constructor, so a stream holding null children yields a
                 // node with null fields rather than an exception.
                 return new OraSubpartitionSequenceOptions(
                     lpar: (SqlPunctuator)ctx.Read(),
                     subpartsSequence: (OraSubpartsSequence)ctx.Read(),
                     rpar: (SqlPunctuator)ctx.Read(),
                    __filler: 0);
            }
        }
        private const long uniqueKey = 639276723778910187L;
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<OraSubpartitionSequenceOptions>
        {
            /// <summary>
            /// When editing an existing node, the builder starts from that node's sequence; the
            /// builder does not hold the punctuators at all.
            /// </summary>
            public Builder(OraSubpartitionSequenceOptions origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Assigns through the member's Value directly, bypassing the null check in the
                    // public setter.
                    subpartsSequence.Value = origin.SubpartsSequence;
                }
                    
            }
            public override int TypeId => OraConstants.SubpartitionSequenceOptions;

            public OraSubpartsSequence SubpartsSequence 
            { 
                get { return subpartsSequence.Value; } 
                set
                {
                    // Rejects null eagerly, so a missing sequence is caught at assignment rather
                    // than at build time.
                    subpartsSequence.SetValue(value ?? throw new ArgumentNullException("value", "SubpartsSequence value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a nested builder for the sequence, obtained through the given factory and
            /// bound to the subpartsSequence member by reference.
            /// </summary>
            public TBuilder GetSubpartsSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: OraSubpartsSequence
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, member: ref subpartsSequence);
            }
            public void SetSubpartsSequenceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: OraSubpartsSequence
            {
                subpartsSequence.SetBuilder(builder, this);
            }
            /// <summary>
            /// The ref-returning lambda lets the proxy reach this builder's member field itself
            /// instead of a copy of it.
            /// </summary>
            public MemberProxy<OraSubpartsSequence> GetSubpartsSequenceSlot()
            {
                return CreateMemberProxy<Builder, OraSubpartsSequence>(
                    this, 
                    thisBuilder => ref thisBuilder.subpartsSequence);
            }
            protected override OraSubpartitionSequenceOptions BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's punctuators and
                // takes the current sequence along with the copy tracker token.
                if (Origin != null)
                {
                    return Origin.Copy(
                        subpartsSequence: subpartsSequence.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                }
                // Without an origin, OraEmit receives only the sequence and the builder's
                // Comments. An ArgumentNullException from a missing sequence is rethrown through
                // GetMissingMemberException.
                try
                {
                    return OraEmit.Instance.SubpartitionSequenceOptions(
                        subpartsSequence: subpartsSequence.GetValue(),
                        comments: Comments);
                }
                catch (ArgumentNullException ex) 
                {
                    throw GetMissingMemberException(ex);
                }
            }
            /// <summary>
            /// Holds either a sequence value or a nested builder for it, which is why the get and
            /// set builder methods and the slot proxy all work on this same field.
            /// </summary>
            private Member<OraSubpartsSequence> subpartsSequence;
        }
    }
}
