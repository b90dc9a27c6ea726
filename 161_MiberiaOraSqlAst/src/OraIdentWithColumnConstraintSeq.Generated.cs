/*
 * Immutable syntax-tree node that pairs a SqlName with an OraColumnConstraintSequence, together
 * with its factory, serializer and mutable builder. The internal constructors run MemberValidation
 * so that neither member is null, then hand off to protected constructors that only assign fields.
 * The serializer calls the assigning constructor directly. Children are exposed in a fixed order,
 * with Attribute at slot 0 and InlineConstraintSequence at slot 1, and the serializer writes and
 * reads them in that same order. New nodes from Copy, Replace and the builder are made through
 * OraEmit.Instance rather than through these constructors.
 */
#pragma warning disable 1591,612,618

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
namespace Miberia.Ora.Sql.Ast
{
    public partial class OraIdentWithColumnConstraintSeq : OraCompound
    {
        /// <summary>
        /// Slot 0 child; it is non-null in any node made through the validating constructors.
        /// </summary>
        public readonly SqlName Attribute;
        public readonly OraColumnConstraintSequence InlineConstraintSequence;
        public new const string NodeName = @"IdentWithColumnConstraintSeq";
        /// <summary>
        /// Stays null until Factory is first read, then holds the cached NodeFactory.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723780155351;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// attribute unchanged, and the trailing 0 only selects the assigning overload instead of
        /// this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIdentWithColumnConstraintSeq(SqlName attribute, OraColumnConstraintSequence inlineConstraintSequence) : this(MemberValidation(attribute, inlineConstraintSequence) ? attribute : null, inlineConstraintSequence,  0)
        {
        }
        
        /// <summary>
        /// Attribute is checked first, so when both members are null the exception names Attribute.
        /// The method returns true only so that it can sit inside a constructor-chaining
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName attribute, OraColumnConstraintSequence inlineConstraintSequence)
        {
            var name = attribute == null ? "Attribute" : inlineConstraintSequence == null ? "InlineConstraintSequence" : null;
            if (name != null) 
                throw new ArgumentNullException(name, "OraIdentWithColumnConstraintSeq must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the members without any null check; the validating constructor and
        /// deserialization both come through here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIdentWithColumnConstraintSeq(SqlName attribute, OraColumnConstraintSequence inlineConstraintSequence, int __filler) : base( 0)
        {
            this.Attribute = attribute;
            this.InlineConstraintSequence = inlineConstraintSequence;
        }

        /// <summary>
        /// Runs the same validation as the two-argument constructor, but also records the source
        /// location through the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIdentWithColumnConstraintSeq(SqlName attribute, OraColumnConstraintSequence inlineConstraintSequence, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(attribute, inlineConstraintSequence) ? attribute : null, inlineConstraintSequence)
        {
        }

        /// <summary>
        /// Passes false as the error flag to the base, which marks a well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIdentWithColumnConstraintSeq(ref LocationInfo locationInfo, SqlName attribute, OraColumnConstraintSequence inlineConstraintSequence) : base(ref locationInfo, false)
        {
            this.Attribute = attribute;
            this.InlineConstraintSequence = inlineConstraintSequence;
        }

        /// <summary>
        /// Lets a subclass choose the error flag itself; neither member is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIdentWithColumnConstraintSeq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
          /// <summary>
          /// Error node built from raw text; both members stay null.
          /// </summary>
          [ExcludeFromCodeCoverage]
        protected internal OraIdentWithColumnConstraintSeq(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: the base receives isError true and both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraIdentWithColumnConstraintSeq(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraIdentWithColumnConstraintSeq(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.IdentWithColumnConstraintSeq;
            }
        }

        /// <summary>
        /// Maps an index to a child for generic traversal. Only 0 and 1 are valid, which matches
        /// SlotCount; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Attribute);
                case 1:
                    return slot.Fill(this.InlineConstraintSequence);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// The factory is created on the first read and reused on every later read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraIdentWithColumnConstraintSeq, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// A null argument keeps this node's value, so Copy can replace either member but can never
        /// clear one. For example, Copy(newName) swaps only Attribute and keeps
        /// InlineConstraintSequence. The result is linked to this node through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraIdentWithColumnConstraintSeq Copy(SqlName attribute = null, OraColumnConstraintSequence inlineConstraintSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateIdentWithColumnConstraintSeq(attribute ?? this.Attribute, inlineConstraintSequence ?? this.InlineConstraintSequence);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }       

        /// <summary>
        /// Rebuilds the node with each child passed through the replacer context, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateIdentWithColumnConstraintSeq(ctx.Apply(this.Attribute), ctx.Apply(this.InlineConstraintSequence));
        }

        /// <summary>
        /// Its error nodes come from the location and text constructors, so both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraIdentWithColumnConstraintSeq, Builder>
        {
            protected override OraIdentWithColumnConstraintSeq CreateErrorNode(ref LocationInfo location)
            {
                return new OraIdentWithColumnConstraintSeq(ref location);
            }

            protected override OraIdentWithColumnConstraintSeq CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraIdentWithColumnConstraintSeq(text);
            }
            public override Builder CreateBuilder(OraIdentWithColumnConstraintSeq node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can find it
        /// by that contract.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraIdentWithColumnConstraintSeq>
        {
            public override long Key
            {
                get { return OraIdentWithColumnConstraintSeq.uniqueKey; }
            }
            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(OraIdentWithColumnConstraintSeq node, SerializerContext ctx)
            {
                ctx.Write(node.Attribute);
                ctx.Write(node.InlineConstraintSequence);
            }
            /// <summary>
            /// Uses the non-validating constructor, so the children are stored exactly as read,
            /// with no null check.
            /// </summary>
            protected override OraIdentWithColumnConstraintSeq CreateObject(SerializerContext ctx)
            {
                return new OraIdentWithColumnConstraintSeq((SqlName) ctx.Read(), (OraColumnConstraintSequence) ctx.Read(),  0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraIdentWithColumnConstraintSeq>
        {
            /// <summary>
            /// When an existing node is edited, the builder starts from that node's member values,
            /// so members that are not set again carry over.
            /// </summary>
            public Builder(OraIdentWithColumnConstraintSeq origin = null) : base(origin)
            {
                if (origin != null)
                {
                    attribute.Value = origin.Attribute;
                    inlineConstraintSequence.Value = origin.InlineConstraintSequence;
                }
            }
            private Member<SqlName> attribute;
            public override int TypeId
            {
                get
                {
                    return OraConstants.IdentWithColumnConstraintSeq;
                }
            }
            /// <summary>
            /// The setter rejects null with ArgumentNullException before the value reaches the
            /// member.
            /// </summary>
            public SqlName Attribute
            {
                get { return this.attribute.Value; }
                set
                {
                    attribute.SetValue(value ?? throw new ArgumentNullException("value", "Attribute value can't be null."), this);
                }
            }

            public TBuilder GetAttributeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref attribute);
            }

            public void SetAttributeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                attribute.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The proxy reads and writes the attribute field in place through the ref-returning
            /// lambda.
            /// </summary>
            public MemberProxy<SqlName> GetAttributeSlot()
            {
                return CreateMemberProxy(this, acc => ref acc.attribute);
            }
            private Member<OraColumnConstraintSequence> inlineConstraintSequence;
            public OraColumnConstraintSequence InlineConstraintSequence
            {
                get { return this.inlineConstraintSequence.Value; }
                set
                {
                    inlineConstraintSequence.SetValue(value ?? throw new ArgumentNullException("value", "InlineConstraintSequence value can't be null."), this);
                }
            }

            public TBuilder GetInlineConstraintSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraColumnConstraintSequence where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref inlineConstraintSequence);
            }
            
            /// <summary>
            /// Shortcut that uses OraColumnConstraintSequence's own Factory.
            /// </summary>
            public OraColumnConstraintSequence.Builder GetInlineConstraintSequenceBuilder()
            {
                return GetInlineConstraintSequenceBuilder(OraColumnConstraintSequence.Factory);
            }

            public void SetInlineConstraintSequenceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraColumnConstraintSequence
            {
                inlineConstraintSequence.SetBuilder(builder, this);
            }
            
            public MemberProxy<OraColumnConstraintSequence> GetInlineConstraintSequenceSlot()
            {
                return CreateMemberProxy(this, acc => ref acc.inlineConstraintSequence);
            }

            /// <summary>
            /// With an origin, the node is built through Copy, so a member that resolves to null
            /// keeps the origin's value. Without an origin, it goes through OraEmit, and an
            /// ArgumentNullException is turned into the base's missing-member exception. For
            /// InlineConstraintSequence, a nested builder's result, if one is set, is used instead
            /// of the stored value; Attribute is resolved by its Member's GetValue.
            /// </summary>
            protected override OraIdentWithColumnConstraintSeq BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(attribute.GetValue(), inlineConstraintSequence.Builder?.Build() ?? inlineConstraintSequence.Value, CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.IdentWithColumnConstraintSeq(attribute.GetValue(), inlineConstraintSequence.Builder?.Build() ?? inlineConstraintSequence.Value);
                }
                catch (System.ArgumentNullException x) { throw GetMissingMemberException(x); }
            }
        }
    }
}
#pragma warning restore 1591,612,618
