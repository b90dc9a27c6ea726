/*
 * Holds an immutable syntax-tree node whose only child is a Choice between a TdsKeyword, a
 * TdsTptDmlGroup and a TdsTptCaseDmlExpr, exposed as slot 0. Choice is a value type: Copy's
 * default parameter is its parameterless value, and Copy treats a Kind of 0 as "no replacement
 * given". The constructors store the choice or build error nodes, while Copy and Replace create
 * new nodes through TdsEmit.Instance. The Serializer writes and reads the single choice, and the
 * Builder holds either a whole Choice or a lazily created ChoiceBuilder whose result BuildImpl
 * stores back before it creates the node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTptDmlExpression : TdsExpr, ITptAst
    {
        
        /// <summary>
        /// The Name of this node (TptDmlExpression)
        /// </summary>
        public const string NodeName = "TptDmlExpression";
        
        /// <summary>
        /// Returned by Serializer.Key to tag serialized data of this node type.
        /// </summary>
        private const long uniqueKey = 639276723739175014L;
        
        /// <summary>
        /// Set on the first read of Factory and reused after that.
        /// </summary>
        private static TdsTptDmlExpression.NodeFactory factory;

        /// <summary>
        /// The Configurable Factory associated with this node.<br/>
        /// Can be used to customise the node creation rules.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptDmlExpression, TdsTptDmlExpression.Builder> Factory 
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Supplies the node-specific creation steps: error nodes from a location or from raw text,
        /// and a Builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptDmlExpression, TdsTptDmlExpression.Builder>
        {
            protected override TdsTptDmlExpression CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptDmlExpression(ref location);
            }

            protected override TdsTptDmlExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptDmlExpression(text);
            }

            public override Builder CreateBuilder(TdsTptDmlExpression node)
            {
                return new TdsTptDmlExpression.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<TdsKeyword,TdsTptDmlGroup,TdsTptCaseDmlExpr> dmlExpression)
        {
            string memberName = dmlExpression.Value == null ? "DmlExpression" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "TdsTptDmlExpression must not contain null members.");
            }
            return true;
        }

        public readonly Choice<TdsKeyword,TdsTptDmlGroup,TdsTptCaseDmlExpr> DmlExpression;

        /// <summary>
        /// Chains to the protected constructor through the unused int, which only keeps the two
        /// signatures apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptDmlExpression(Choice<TdsKeyword,TdsTptDmlGroup,TdsTptCaseDmlExpr> dmlExpression) : this(dmlExpression, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsTptDmlExpression(Choice<TdsKeyword,TdsTptDmlGroup,TdsTptCaseDmlExpr> dmlExpression, ref LocationInfo locationInfo) : this(ref locationInfo, dmlExpression) { }

        [ExcludeFromCodeCoverage]
        protected TdsTptDmlExpression(Choice<TdsKeyword,TdsTptDmlGroup,TdsTptCaseDmlExpr> dmlExpression, int __filler)
            : base(0)
        {
            this.DmlExpression = dmlExpression;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptDmlExpression(ref LocationInfo locationInfo, Choice<TdsKeyword,TdsTptDmlGroup,TdsTptCaseDmlExpr> dmlExpression)
            : base(ref locationInfo, false)
        {
            this.DmlExpression = dmlExpression;
        }

        /// <summary>
        /// DmlExpression is not assigned here, so it keeps the default Choice value whatever
        /// isError is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptDmlExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text, leaving DmlExpression at its default Choice value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptDmlExpression(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptDmlExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptDmlExpression(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.TptDmlExpression; }
        }

        /// <summary>
        /// Only index 0 exists, which matches SlotCount returning 1. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return DmlExpression.Fill(ref slot);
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
        public TdsTptDmlExpression Copy(Choice<TdsKeyword,TdsTptDmlGroup,TdsTptCaseDmlExpr> dmlExpression = new Choice<TdsKeyword,TdsTptDmlGroup,TdsTptCaseDmlExpr>(),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing nothing gives the default Choice, whose Kind is 0, so this node's own choice
            // is reused. Any choice with a nonzero Kind replaces it.
            TdsTptDmlExpression result = TdsEmit.Instance.CreateTptDmlExpression(dmlExpression.Kind == 0 ? this.DmlExpression : dmlExpression);
            // Links this node to its copy, using the optional token source, which may be null.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with the replacer applied to the single choice.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTptDmlExpression(
                ctx.Apply(DmlExpression));
        }

        /// <summary>
        /// A class for serializating and deserializing TdsTptDmlExpression
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsTptDmlExpression>
        {
            [ExcludeFromCodeCoverage]
            public override long Key
            {
                get { return TdsTptDmlExpression.uniqueKey; }
            }

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TdsTptDmlExpression node, SerializerContext ctx)
            {
                // There is only one child, so CreateObject's single Read must consume exactly what
                // Serialize writes here.
                node.DmlExpression.Serialize(ctx);
            }

            [ExcludeFromCodeCoverage]
            protected override TdsTptDmlExpression CreateObject(SerializerContext ctx)
            {
                // Uses the constructor with the unused int, the same path as the internal
                // one-argument constructor.
                return new TdsTptDmlExpression(Choice<TdsKeyword,TdsTptDmlGroup,TdsTptCaseDmlExpr>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// The Builder for a TdsTptDmlExpression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptDmlExpression>
        {
            /// <summary>
            /// Copies the origin's choice but leaves dmlExpressionBuilder null until
            /// DmlExpressionBuilder is first read.
            /// </summary>
            public Builder(TdsTptDmlExpression origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    dmlExpression = origin.DmlExpression;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.TptDmlExpression; }
            }

            private Choice<TdsKeyword,TdsTptDmlGroup,TdsTptCaseDmlExpr> dmlExpression;

            private ChoiceBuilder<TdsKeyword,TdsTptDmlGroup,TdsTptCaseDmlExpr> dmlExpressionBuilder;

            public ChoiceBuilder<TdsKeyword,TdsTptDmlGroup,TdsTptCaseDmlExpr> DmlExpressionBuilder
            {
                get
                {
                    // Seeds the builder from the current choice, so edits made through it start
                    // from that value.
                    return this.dmlExpressionBuilder ?? (this.dmlExpressionBuilder = base.CreateChoiceBuilder(dmlExpression));
                }
            }

            public Choice<TdsKeyword,TdsTptDmlGroup,TdsTptCaseDmlExpr> DmlExpression 
            {
                get { return this.dmlExpression; }
                set 
                { 
                    // A choice with a null Value is refused only for a builder without an origin.
                    // With an origin it is accepted, and at build time Copy decides by Kind
                    // whether it replaces the origin's choice.
                    if (this.Origin == null && value.Value == null)
                        throw new ArgumentNullException("value", "DmlExpression value can't be null.");
                    this.dmlExpression = value;
                    this.SetModified();
                    // Drops any pending choice builder so that BuildImpl uses the value just set.
                    this.dmlExpressionBuilder = null; 
                }
            }

            protected override TdsTptDmlExpression BuildImpl()
            {
                if (this.Origin != null)
                {
                    var origin = this.Origin;
                    // When a ChoiceBuilder exists, its Build result is also written back into
                    // dmlExpression, so the DmlExpression getter reflects it afterwards. The
                    // builder itself is kept, so a later BuildImpl builds from it again.
                    return origin.Copy(this.dmlExpressionBuilder != null ? this.dmlExpression = ((BaseBuilder<Choice<TdsKeyword,TdsTptDmlGroup,TdsTptCaseDmlExpr>>)this.dmlExpressionBuilder).Build() : this.dmlExpression, CopyTrackerToken);
                }
                try
                {
                    TdsEmit emit = TdsEmit.Instance;
                    return emit.TptDmlExpression(this.dmlExpressionBuilder != null ? this.dmlExpression = ((BaseBuilder<Choice<TdsKeyword,TdsTptDmlGroup,TdsTptCaseDmlExpr>>)this.dmlExpressionBuilder).Build() : this.dmlExpression);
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
