/*
 * Holds an immutable syntax-tree node whose only child is a comma-separated sequence of
 * TdsTptDmlExpression items, exposed to generic tree walkers as slot 0. The internal constructors
 * validate the sequence and then chain to protected constructors that store it, while the error
 * constructors build nodes with no sequence from a location or raw text. Copy and Replace create
 * new nodes through TdsEmit.Instance rather than calling a constructor directly. The nested
 * Serializer writes and reads the sequence, and the Builder gathers it either as a whole value or
 * through a lazily created SequenceBuilder before BuildImpl produces a node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTptDmlExprSequence : TdsCompound
    {
        
        /// <summary>
        /// The Name of this node (TptDmlExprSequence)
        /// </summary>
        public const string NodeName = "TptDmlExprSequence";
        
        /// <summary>
        /// Returned by Serializer.Key to tag serialized data of this node type.
        /// </summary>
        private const long uniqueKey = 639276723739176625L;
        
        /// <summary>
        /// Set on the first read of Factory and reused after that.
        /// </summary>
        private static TdsTptDmlExprSequence.NodeFactory factory;

        /// <summary>
        /// The Configurable Factory associated with this node.<br/>
        /// Can be used to customise the node creation rules.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptDmlExprSequence, TdsTptDmlExprSequence.Builder> Factory 
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Supplies the node-specific creation steps that the generic factory needs: error nodes
        /// from a location or from raw text, and a Builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptDmlExprSequence, TdsTptDmlExprSequence.Builder>
        {
            protected override TdsTptDmlExprSequence CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptDmlExprSequence(ref location);
            }

            protected override TdsTptDmlExprSequence CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptDmlExprSequence(text);
            }

            public override Builder CreateBuilder(TdsTptDmlExprSequence node)
            {
                return new TdsTptDmlExprSequence.Builder(node);
            }
        }

        /// <summary>
        /// Returns true only so that it can sit inside the ternaries of the constructor
        /// initializers, which makes the check run before any base constructor. A null sequence
        /// throws ArgumentNullException with the parameter name "Expressions".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<TdsTptDmlExpression, TdsComma> expressions)
        {
            string memberName = (expressions == null) ? "Expressions" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "TdsTptDmlExprSequence must not contain null members.");
            }
            return true;
        }

        public readonly Sequence<TdsTptDmlExpression, TdsComma> Expressions;

        /// <summary>
        /// The ": null" branch is never reached, because MemberValidation either throws or returns
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptDmlExprSequence(Sequence<TdsTptDmlExpression, TdsComma> expressions)
            : this(TdsTptDmlExprSequence.MemberValidation(expressions) ? expressions : null, 0)
        {
        }

        /// <summary>
        /// The unused int only keeps this signature apart from the validating one. This path skips
        /// validation and is the one Serializer.CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptDmlExprSequence(Sequence<TdsTptDmlExpression, TdsComma> expressions, int __filler)
            : base(0)
        {
            this.Expressions = expressions;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptDmlExprSequence(Sequence<TdsTptDmlExpression, TdsComma> expressions, ref LocationInfo locationInfo)
            : this(ref locationInfo, TdsTptDmlExprSequence.MemberValidation(expressions) ? expressions : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptDmlExprSequence(ref LocationInfo locationInfo, Sequence<TdsTptDmlExpression, TdsComma> expressions)
            : base(ref locationInfo, false)
        {
            this.Expressions = expressions;
        }

        /// <summary>
        /// Expressions is not assigned here, so it stays null whatever isError is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptDmlExprSequence(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text, and Expressions stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptDmlExprSequence(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptDmlExprSequence(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptDmlExprSequence(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.TptDmlExprSequence; }
        }

        /// <summary>
        /// Only index 0 exists, which matches SlotCount returning 1. Any other index throws, so the
        /// two members must be changed together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return Expressions.Fill(ref slot);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount 
        {
            get { return 1; }
        }

        /// <summary>
        /// Copies this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptDmlExprSequence Copy(Sequence<TdsTptDmlExpression, TdsComma> expressions = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep this node's sequence", so Copy can replace the sequence
            // but cannot clear it.
            TdsTptDmlExprSequence result = TdsEmit.Instance.CreateTptDmlExprSequence(expressions ?? this.Expressions);
            // Links this node to its copy, using the optional token source, which may be null.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with the replacer applied to its sole child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTptDmlExprSequence(
                ctx.Apply(Expressions));
        }

        /// <summary>
        /// A class for serializating and deserializing TdsTptDmlExprSequence
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsTptDmlExprSequence>
        {
            [ExcludeFromCodeCoverage]
            public override long Key
            {
                get { return TdsTptDmlExprSequence.uniqueKey; }
            }

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TdsTptDmlExprSequence node, SerializerContext ctx)
            {
                // There is only one child, so CreateObject's single Read must consume exactly what
                // Serialize writes here.
                node.Expressions.Serialize(ctx);
            }

            [ExcludeFromCodeCoverage]
            protected override TdsTptDmlExprSequence CreateObject(SerializerContext ctx)
            {
                return new TdsTptDmlExprSequence(Sequence<TdsTptDmlExpression, TdsComma>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// The Builder for a TdsTptDmlExprSequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptDmlExprSequence>
        {
            /// <summary>
            /// Copies the origin's sequence but leaves expressionsBuilder null until
            /// ExpressionsBuilder is first read.
            /// </summary>
            public Builder(TdsTptDmlExprSequence origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    expressions = origin.Expressions;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.TptDmlExprSequence; }
            }

            private Sequence<TdsTptDmlExpression, TdsComma> expressions;

            private SequenceBuilder<TdsTptDmlExpression, TdsComma> expressionsBuilder;

            public SequenceBuilder<TdsTptDmlExpression, TdsComma> ExpressionsBuilder
            {
                get
                {
                    // Seeds the builder from the current expressions value, so edits made through
                    // it start from that sequence.
                    return this.expressionsBuilder ?? (this.expressionsBuilder = base.CreateSequenceBuilder(expressions));
                }
            }

            public Sequence<TdsTptDmlExpression, TdsComma> Expressions 
            {
                get { return this.expressions; }
                set 
                {
                    this.expressions = value;
                    this.SetModified();
                    // Drops any pending sequence builder so that BuildImpl uses the value just set
                    // instead of stale edits.
                    this.expressionsBuilder = null; 
                }
            }

            protected override TdsTptDmlExprSequence BuildImpl()
            {
                if (this.Origin != null)
                {
                    var origin = this.Origin;
                    // A requested ExpressionsBuilder takes priority. If it is null, or its Build
                    // returns null, the stored expressions are used, and if that is null too, Copy
                    // keeps the origin's sequence.
                    return origin.Copy(((BaseBuilder<Sequence<TdsTptDmlExpression, TdsComma>>)this.expressionsBuilder)?.Build() ?? this.expressions, CopyTrackerToken);
                }
                try
                {
                    TdsEmit emit = TdsEmit.Instance;
                    return emit.TptDmlExprSequence(((BaseBuilder<Sequence<TdsTptDmlExpression, TdsComma>>)this.expressionsBuilder)?.Build() ?? this.expressions);
                }
                catch(ArgumentNullException ex)
                {
                    // Converts a null-argument failure from node creation into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
