/*
 * Defines the AST node that pairs a required sequence of SfWhenIntoStatement children with an
 * optional SfElseIntoStatement. Nodes come from the validating internal constructors, from the
 * serializer, or from the nested Builder. The Builder either copies an existing node through Copy
 * or asks SfEmit for a new one. Generic traversal sees the two children through GetSlot in a fixed
 * order, and the serializer writes and reads them in that same order. Replace rebuilds the node
 * from children rewritten by a ReplacerContext.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// A AST node that represents a ConditionalMultiTableInsertValues.
    /// </summary>
    public partial class SfConditionalMultiTableInsertValues : SfMultiTableInsertValues
    {
        #region Members
        /// <summary>
        /// Required. MemberValidation rejects null, but an empty sequence passes.
        /// </summary>
        public readonly Sequence<SfWhenIntoStatement> ConditionsStatement;

        /// <summary>
        /// Optional; an empty Option means there is no else branch.
        /// </summary>
        public readonly Option<SfElseIntoStatement> ElseStatement;

        public const string NodeName = "ConditionalMultiTableInsertValues";
        /// <summary>
        /// Cached factory instance, created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer Key, so it identifies this node type to the serialization
        /// layer.
        /// </summary>
        private const long uniqueKey = 639276724022877338L;
        #endregion

        #region Factory
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// conditionsStatement through. Its role is to run the null check inside the constructor
        /// initializer, before any field is assigned.
        /// </summary>
        internal SfConditionalMultiTableInsertValues(Sequence<SfWhenIntoStatement> conditionsStatement, Option<SfElseIntoStatement> elseStatement)
            : this(MemberValidation(conditionsStatement) ? conditionsStatement : null, elseStatement, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SfWhenIntoStatement> conditionsStatement)
        {
            // Only the sequence is checked, because the else branch is an Option. A null sequence
            // throws ArgumentNullException with ConditionsStatement as the parameter name.
            string nullMember = conditionsStatement == null ? "ConditionsStatement" : null;

            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "SfConditionalMultiTableInsertValues must not contain null members.");

            return true;
        }

		/// <summary>
		/// Assigns the fields without validation. The __filler argument is ignored and only
		/// separates this overload from the validating one; the serializer calls this overload
		/// directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected SfConditionalMultiTableInsertValues(Sequence<SfWhenIntoStatement> conditionsStatement, Option<SfElseIntoStatement> elseStatement, int __filler)
            : base(0)
        {
            ConditionsStatement = conditionsStatement;
            ElseStatement = elseStatement;
        }
		
        #endregion
        #region Factory with location
        /// <summary>
        /// Same null check as the plain validating constructor, but also records the source
        /// location, which is passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfConditionalMultiTableInsertValues(Sequence<SfWhenIntoStatement> conditionsStatement, Option<SfElseIntoStatement> elseStatement, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(conditionsStatement) ? conditionsStatement : null, elseStatement)
        { }

		/// <summary>
		/// Passes false as the error flag, so the base class records a well-formed node with a
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected SfConditionalMultiTableInsertValues(ref LocationInfo locationInfo, Sequence<SfWhenIntoStatement> conditionsStatement, Option<SfElseIntoStatement> elseStatement)
            : base(ref locationInfo, false)
        {
            ConditionsStatement = conditionsStatement;
            ElseStatement = elseStatement;
        }
		
        #endregion
        #region Factory for errors
		/// <summary>
		/// Lets the caller choose the error flag. Both children stay unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected SfConditionalMultiTableInsertValues(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

		/// <summary>
		/// Builds an error node from raw text atoms, leaving both children unassigned. The
		/// attribute above the region end still applies to this constructor, because region
		/// directives do not separate attributes from members.
		/// </summary>
		[ExcludeFromCodeCoverage]
        #endregion
        protected internal SfConditionalMultiTableInsertValues(Sequence<PlainAtom> text)
            : base(text)
        { }

        #region Factory for errors with location
		/// <summary>
		/// Error node that carries only a location. It passes true as the error flag and leaves
		/// both children unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal SfConditionalMultiTableInsertValues(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        #endregion

		/// <summary>
		/// Wraps a single atom through the base class; the children stay unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected SfConditionalMultiTableInsertValues(PlainAtom node)
            : base(node)
        { }

        #region Attributes
		[ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.ConditionalMultiTableInsertValues; }
        }

		/// <summary>
		/// Maps positions to children: index 0 is the condition sequence and index 1 is the
		/// optional else branch. Any other index throws ArgumentException, so SlotCount must stay
		/// equal to the number of cases here. For example, a walker asking for index 2 fails.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return ConditionsStatement.Fill(ref slot);
                case 1: return ElseStatement.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

		[ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        #endregion

        #region Metadata
        #region MetadataFactory
		/// <summary>
		/// Created lazily on first access. It hides the base class Factory through new, so callers
		/// get a factory typed for this node and its Builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public static new Factory<SfConditionalMultiTableInsertValues, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        } 

        /// <summary>
        /// An argument left null keeps this node's current value. elseStatement is a nullable
        /// Option: null keeps the current branch, and a present but empty Option removes the else
        /// branch. The new node is created through SfEmit and then registered with the copy
        /// tracker.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfConditionalMultiTableInsertValues Copy(Sequence<SfWhenIntoStatement> conditionsStatement = null, Option<SfElseIntoStatement>? elseStatement = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SfEmit.Instance.CreateConditionalMultiTableInsertValues(conditionsStatement ?? ConditionsStatement, elseStatement.HasValue ? elseStatement.Value : ElseStatement);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

		/// <summary>
		/// Both children are passed through ctx first, and the node is rebuilt from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateConditionalMultiTableInsertValues(ctx.Apply(ConditionsStatement), ctx.Apply(ElseStatement));
        }
        #endregion

        #region MetadataNodeFactory
        /// <summary>
        /// Supplies error nodes and builders to the generic Factory machinery for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfConditionalMultiTableInsertValues, Builder>
        {
			[ExcludeFromCodeCoverage]
            protected override SfConditionalMultiTableInsertValues CreateErrorNode(ref LocationInfo location)
            {
                return new SfConditionalMultiTableInsertValues(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override SfConditionalMultiTableInsertValues CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfConditionalMultiTableInsertValues(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SfConditionalMultiTableInsertValues node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region MetadataSerializer
		/// <summary>
		/// Exported as an ISerializerDelegate through MEF composition, so the serialization layer
		/// can find it.
		/// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfConditionalMultiTableInsertValues>
        {
            #region ISerializerDelegate

			[ExcludeFromCodeCoverage]
            public override long Key
            {
                get { return uniqueKey; }
            }

			/// <summary>
			/// The order matters. CreateObject reads the sequence first and the option second, so
			/// the two methods must keep the same order.
			/// </summary>
			[ExcludeFromCodeCoverage]
            protected override void WriteChildren(SfConditionalMultiTableInsertValues node, SerializerContext ctx)
            {
                node.ConditionsStatement.Serialize(ctx);
                node.ElseStatement.Serialize(ctx);
            }

			[ExcludeFromCodeCoverage]
            protected override SfConditionalMultiTableInsertValues CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating __filler constructor and reads the children in the order
                // WriteChildren wrote them.
                return new SfConditionalMultiTableInsertValues(Sequence<SfWhenIntoStatement>.Read(ctx), Option<SfElseIntoStatement>.Read(ctx), 0);
            }
            #endregion
        }
        #endregion

        #region MetadataBuilder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfConditionalMultiTableInsertValues>
        {
            /// <summary>
            /// Seeds the builder from origin. The sequence is copied as-is, and the else branch is
            /// copied only when present, so an origin without an else branch leaves elseStatement
            /// unset.
            /// </summary>
            public Builder(SfConditionalMultiTableInsertValues origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.conditionsStatement = origin.ConditionsStatement;
                    if (origin.ElseStatement.HasValue)
                    {
                        this.elseStatement.Value = origin.ElseStatement.Value;
                    }
                }
            }
            public override int TypeId
            {
                get { return SfConstants.ConditionalMultiTableInsertValues; }
            }

            #region Members
            /// <summary>
            /// Plain sequence value. Once ConditionsStatementBuilder has been requested, BuildImpl
            /// builds from that builder instead of this field.
            /// </summary>
            Sequence<SfWhenIntoStatement> conditionsStatement;

            SequenceBuilder<SfWhenIntoStatement> conditionsStatementBuilder;
            public SequenceBuilder<SfWhenIntoStatement> ConditionsStatementBuilder
            {
                get
                {
                    // Creates the sequence builder on first access, seeded with the current
                    // sequence, and reuses it after that.
                    return conditionsStatementBuilder ?? (conditionsStatementBuilder = CreateSequenceBuilder(conditionsStatement));
                }
            }

            [ExcludeFromCodeCoverage]
            public Sequence<SfWhenIntoStatement> ConditionsStatement
            {
                get
                {
                    return conditionsStatement;
                }
                // Assigning a sequence drops any existing sequence builder, so BuildImpl uses the
                // assigned value. Edits made through a builder obtained earlier are discarded.
                set
                {
                    conditionsStatement = value;
                    SetModified();
                    conditionsStatementBuilder = null;
                }
            }


            /// <summary>
            /// Holds either a finished node or a child builder for the else branch. BuildImpl
            /// prefers the builder's output when one is set.
            /// </summary>
            BaseBuilder.Member<SfElseIntoStatement> elseStatement;

            [ExcludeFromCodeCoverage]
            public SfElseIntoStatement ElseStatement
            {
                get
                {
                    return elseStatement.Value;
                }
                set
                {
                    elseStatement.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a child builder for the else branch through the given factory, using the
            /// base GetBuilder on the elseStatement member.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetElseStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfElseIntoStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref elseStatement);
            }
            
            [ExcludeFromCodeCoverage]
            public SfElseIntoStatement.Builder GetElseStatementBuilder()
            {
                // Convenience overload that uses the standard SfElseIntoStatement factory.
                return GetElseStatementBuilder(SfElseIntoStatement.Factory);
            }

            [ExcludeFromCodeCoverage]
            public void SetElseStatementBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SfElseIntoStatement
            {
                elseStatement.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SfElseIntoStatement> GetElseStatementSlot()
            {
                // Gives generic code by-reference access to the elseStatement field, so it can
                // read or replace the branch in place.
                return CreateMemberProxy<Builder, SfElseIntoStatement>(this, (Builder builder) => ref builder.elseStatement);
            }
            #endregion

            #region MetadataBuild members

            [ExcludeFromCodeCoverage]
			protected override SfConditionalMultiTableInsertValues BuildImpl()
            {
                // With an origin, the node is copied so copy tracking is kept. The else branch is
                // always passed as an Option, so Copy takes the builder's branch instead of
                // keeping the origin's.
                if (Origin != null)
                {
                    return Origin.Copy(conditionsStatementBuilder?.Build() ?? conditionsStatement, Option.New(elseStatement.Builder?.Build() ?? elseStatement.Value), CopyTrackerToken);
                }
                
                // Without an origin, the node is created through SfEmit. An ArgumentNullException
                // raised there is rethrown as the builder's missing-member exception.
                try
                {
				    return SfEmit.Instance.ConditionalMultiTableInsertValues(conditionsStatementBuilder?.Build() ?? conditionsStatement, elseStatement.Builder?.Build() ?? elseStatement.Value);
                }
                catch (ArgumentNullException nullValue)
                {
                    throw GetMissingMemberException(nullValue);
                }
            }
            #endregion
        }
        #endregion
        #endregion
    }
}
