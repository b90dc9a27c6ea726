/*
 * Represents a delimiter specification in an Oracle field definition, with three optional parts: a
 * terminated-by clause, an Optionally keyword flag and an enclosed-by clause. Nodes are not
 * changed in place; Copy, Replace and the nested Builder each create a new node through
 * OraEmit.Instance. GetSlot exposes the members by index in declaration order, and the Serializer
 * writes and reads them in that same order. The static Factory lazily creates a NodeFactory, which
 * supplies error nodes and builders.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    public class OraFieldDefinitionDelimSpec : OraFieldDefinitionsItem
    {
        public readonly Option<OraTerminatedBy> TerminatedBy;
        /// <summary>
        /// Copy and the Builder treat this member as an on/off flag: present means
        /// Keyword.Optionally, and empty means the keyword is absent.
        /// </summary>
        public readonly Option<OraKeyword> Optionally;
        public readonly Option<OraEnclosedBy> EnclosedBy;

        public const string NodeName = "FieldDefinitionDelimSpec";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to tag this node type's serialized records.
        /// </summary>
        private const long uniqueKey = 639276723778525921L;

        /// <summary>
        /// argNullExMsg is a null constant, so the throw is never reached and the method returns
        /// true. The constructors run it in a ternary so it executes before they chain.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            const string argNullExMsg = null;
            if (argNullExMsg != null) { throw new ArgumentNullException(argNullExMsg, "OraFieldDefinitionDelimSpec must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Creates a node without a location: it validates, then chains to the filler constructor,
        /// which calls base(0).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFieldDefinitionDelimSpec(Option<OraTerminatedBy> terminatedBy, Option<OraKeyword> optionally, Option<OraEnclosedBy> enclosedBy) : this(MemberValidation() ? terminatedBy : default, optionally, enclosedBy, 0) { }

        /// <summary>
        /// Same as the constructor above, but it keeps a source location and chains with isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFieldDefinitionDelimSpec(Option<OraTerminatedBy> terminatedBy, Option<OraKeyword> optionally, Option<OraEnclosedBy> enclosedBy, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? terminatedBy : default, optionally, enclosedBy) { }

        /// <summary>
        /// __filler only separates this overload's signature, and its value is ignored.
        /// Serializer.CreateObject calls this constructor directly with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionDelimSpec(Option<OraTerminatedBy> terminatedBy, Option<OraKeyword> optionally, Option<OraEnclosedBy> enclosedBy, int __filler)
            : base(0)
        {

            this.TerminatedBy = terminatedBy;
            this.Optionally = optionally;
            this.EnclosedBy = enclosedBy;
        }

        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionDelimSpec(ref LocationInfo locationInfo, Option<OraTerminatedBy> terminatedBy, Option<OraKeyword> optionally, Option<OraEnclosedBy> enclosedBy)
            : base(ref locationInfo, false)
        {

            this.TerminatedBy = terminatedBy;
            this.Optionally = optionally;
            this.EnclosedBy = enclosedBy;
        }

        /// <summary>
        /// Sets only location and error state, so the members keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionDelimSpec(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms, used by NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFieldDefinitionDelimSpec(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is always passed as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFieldDefinitionDelimSpec(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionDelimSpec(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.FieldDefinitionDelimSpec; } }

        /// <summary>
        /// Maps index to member in declaration order: 0 TerminatedBy, 1 Optionally, 2 EnclosedBy.
        /// Any other index throws, so callers must stay below SlotCount (3). The return value is
        /// what Fill reports for that Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.TerminatedBy.Fill(ref slot);
                case 1:
                    return this.Optionally.Fill(ref slot);
                case 2:
                    return this.EnclosedBy.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created on first access and cached in the factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraFieldDefinitionDelimSpec, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument keeps this node's member. For optionally, true inserts
        /// Keyword.Optionally and false clears it; for example, Copy(optionally: true) on a node
        /// without the keyword returns one that has it, with the clauses unchanged. terminatedBy
        /// and enclosedBy are whole Options, so passing an empty one clears that clause. The new
        /// node goes through TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFieldDefinitionDelimSpec Copy(Option<OraTerminatedBy>? terminatedBy = null, bool? optionally = null, Option<OraEnclosedBy>? enclosedBy = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = OraEmit.Instance.CreateFieldDefinitionDelimSpec((terminatedBy != null ? terminatedBy.Value : this.TerminatedBy), (optionally != null ? (optionally.Value ? (Option<OraKeyword>)Keyword.Optionally : Option.Empty) : this.Optionally), (enclosedBy != null ? enclosedBy.Value : this.EnclosedBy));
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Rebuilds the node from the three members after each is passed through ctx.Apply, in slot
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateFieldDefinitionDelimSpec(
                ctx.Apply<OraTerminatedBy>(this.TerminatedBy),
                ctx.Apply<OraKeyword>(this.Optionally),
                ctx.Apply<OraEnclosedBy>(this.EnclosedBy));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraFieldDefinitionDelimSpec, Builder>
        {
            protected override OraFieldDefinitionDelimSpec CreateErrorNode(ref LocationInfo location)
            {
                return new OraFieldDefinitionDelimSpec(ref location);
            }

            protected override OraFieldDefinitionDelimSpec CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraFieldDefinitionDelimSpec(text);
            }

            public override Builder CreateBuilder(OraFieldDefinitionDelimSpec node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraFieldDefinitionDelimSpec>
        {
            public override long Key { get { return OraFieldDefinitionDelimSpec.uniqueKey; } }

            /// <summary>
            /// Writes members in slot order. CreateObject reads them back in the same order, so the
            /// two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraFieldDefinitionDelimSpec node, SerializerContext ctx)
            {
            	node.TerminatedBy.Serialize(ctx);
            	node.Optionally.Serialize(ctx);
            	node.EnclosedBy.Serialize(ctx);
            }

            /// <summary>
            /// Goes through the filler constructor, so a deserialized node carries no location
            /// info.
            /// </summary>
            protected override OraFieldDefinitionDelimSpec CreateObject(SerializerContext ctx)
            {
            	return new OraFieldDefinitionDelimSpec(Option<OraTerminatedBy>.Read(ctx), Option<OraKeyword>.Read(ctx), Option<OraEnclosedBy>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFieldDefinitionDelimSpec>
        {
            private Member<OraTerminatedBy> terminatedBy;
            /// <summary>
            /// Held as bool?: null means not set by this builder, and true means include the
            /// keyword. The constructor only sets true, copying a present keyword from origin.
            /// </summary>
            private bool? optionally;
            private Member<OraEnclosedBy> enclosedBy;

            public Builder(OraFieldDefinitionDelimSpec origin = null)
                : base(origin)
            {
                // Copies only the members present on origin; absent ones stay unset.
                if (origin != null)
                {
                    if (origin.TerminatedBy.HasValue)
                    {
                        this.terminatedBy.Value = origin.TerminatedBy.Value;
                    }
                    if (origin.Optionally.HasValue)
                    {
                        this.optionally = origin.Optionally.HasValue;
                    }
                    if (origin.EnclosedBy.HasValue)
                    {
                        this.enclosedBy.Value = origin.EnclosedBy.Value;
                    }
                }
            }

            public override int TypeId { get { return OraConstants.FieldDefinitionDelimSpec; } }

            public OraTerminatedBy TerminatedBy { get { return this.terminatedBy.Value; } set { this.terminatedBy.SetValue(value, this); } }
            /// <summary>
            /// Creates a nested builder for TerminatedBy through factory and stores it in the
            /// terminatedBy member. BuildImpl then uses its Build result in place of the plain
            /// value.
            /// </summary>
            public TBuilder GetTerminatedByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraTerminatedBy where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.terminatedBy);
            }

            /// <summary>
			/// Gets a Builder instance for the <see cref="TerminatedBy"/> member using the factory method for the <see cref="OraTerminatedBy"/> node.
			/// </summary>
			/// <returns>A Builder instance for the member.</returns>
			public OraTerminatedBy.Builder GetTerminatedByBuilder()
			{
				return GetTerminatedByBuilder(OraTerminatedBy.Factory);
			}

            public void SetTerminatedByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTerminatedBy
            {
            	this.terminatedBy.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The proxy reaches the terminatedBy field by reference, so writes through it change
            /// this builder's own member.
            /// </summary>
            public MemberProxy<OraTerminatedBy> GetTerminatedBySlot()
            {
            	return CreateMemberProxy(this, (Builder builder) => ref builder.terminatedBy);
            }

            public bool? Optionally { get { return this.optionally; } set { this.optionally = value; SetModified(); } }

            public OraEnclosedBy EnclosedBy { get { return this.enclosedBy.Value; } set { this.enclosedBy.SetValue(value, this); } }
            /// <summary>
            /// Same pattern as the TerminatedBy builder, for the EnclosedBy clause.
            /// </summary>
            public TBuilder GetEnclosedByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraEnclosedBy where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.enclosedBy);
            }

            public void SetEnclosedByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraEnclosedBy
            {
            	this.enclosedBy.SetBuilder(builder, this);
            }
            
            public MemberProxy<OraEnclosedBy> GetEnclosedBySlot()
            {
            	return CreateMemberProxy(this, (Builder builder) => ref builder.enclosedBy);
            }

            /// <summary>
            /// For each clause, BuildImpl uses the nested builder's Build result if one is set,
            /// otherwise the stored value. With no origin, the emit call builds a fresh node that
            /// carries the builder's Comments, and an ArgumentNullException from it becomes a
            /// missing-member exception.
            /// </summary>
            protected override OraFieldDefinitionDelimSpec BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Both clauses are passed as non-null Options and so always replace the
                    // origin's, while a null optionally flag keeps the origin's keyword. For
                    // example, a builder made from a node with Optionally absent passes null, so
                    // the result also lacks it.
                    return this.Origin.Copy((Option<OraTerminatedBy>?)Option.New(this.terminatedBy.Builder?.Build() ?? this.terminatedBy.Value), optionally, (Option<OraEnclosedBy>?)Option.New(this.enclosedBy.Builder?.Build() ?? this.enclosedBy.Value), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.FieldDefinitionDelimSpec(this.terminatedBy.Builder?.Build() ?? this.terminatedBy.Value, optionally, this.enclosedBy.Builder?.Build() ?? this.enclosedBy.Value, Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
