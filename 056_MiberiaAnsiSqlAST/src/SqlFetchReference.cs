/*
 * Models a fetch orientation made of a required SqlReference followed by an optional
 * SqlSimpleValueSpecification, as an immutable AST node. Only the reference is null-checked by the
 * internal constructors; the optional part is carried in an Option and stored as given. Tree walks
 * see two slots, reference then option, and the Serializer writes and reads them in that same
 * order. Copy can replace either child, and Replace maps both through a replacer context. The
 * Builder keeps each child either as a value or as a nested builder and resolves them when
 * BuildImpl runs.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.AnsiSql.AST
{
    /// <example>
    /// Generated from this EBNF rule definition:
    /// <code language="no-highlight">
    /// FetchReference::
    ///   Reference SimpleValueSpecification?
    /// </code>
    /// </example>
    public class SqlFetchReference : SqlFetchOrientation
    {
        /// <summary>
        /// Required child in slot 0; null only on error nodes.
        /// </summary>
        public readonly SqlReference Reference;//e0
        /// <summary>
        /// Optional child in slot 1; it is never validated, so an absent value is legal.
        /// </summary>
        public readonly Option<SqlSimpleValueSpecification> SimpleValueSpecification;//e1

        public const string NodeName = "FetchReference";
	
        /// <summary>
        /// Created on the first read of Factory, then reused.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned by Serializer.Key so serialized data can name this node type.
        /// </summary>
        private const long uniqueKey = 639276723485813556L;

        [ExcludeFromCodeCoverage]
        internal SqlFetchReference(SqlReference reference, Option<SqlSimpleValueSpecification> simpleValueSpecification) : this(MemberValidation(reference) ? reference : null, simpleValueSpecification, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlReference reference)
        {
            string failedMember = null;
            if (reference == null) failedMember = nameof(Reference);
            // Only Reference can fail here; the exception names that member.
            if (failedMember != null) throw new ArgumentNullException(failedMember, $"{nameof (SqlFetchReference)} must not contain null members.");
            return true;
        }


        [ExcludeFromCodeCoverage]
        protected SqlFetchReference(SqlReference reference, Option<SqlSimpleValueSpecification> simpleValueSpecification, int __filler) : base(0)  
        {
            Reference = reference;SimpleValueSpecification = simpleValueSpecification;
        }
        
        [ExcludeFromCodeCoverage]
        internal SqlFetchReference(SqlReference reference, Option<SqlSimpleValueSpecification> simpleValueSpecification, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(reference) ? reference : null, simpleValueSpecification) { }
        
        [ExcludeFromCodeCoverage]
        protected SqlFetchReference(ref LocationInfo locationInfo, SqlReference reference, Option<SqlSimpleValueSpecification> simpleValueSpecification) : base(ref locationInfo, false)
        {
            Reference = reference;SimpleValueSpecification = simpleValueSpecification;
            
        }

        [ExcludeFromCodeCoverage]
        protected SqlFetchReference(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)  
        { }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlFetchReference(Sequence<PlainAtom> text) : base(text)  
        { }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlFetchReference(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlFetchReference(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.FetchReference;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
          switch (index)
          {
              case 0: return slot.Fill(Reference);
              case 1: return SimpleValueSpecification.Fill(ref slot);
              default: throw new ArgumentException("Index out of bounds");
          }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlFetchReference, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlFetchReference, Builder>
        {
            protected override SqlFetchReference CreateErrorNode(ref LocationInfo location)
            {
                return new SqlFetchReference(ref location);
            }

            protected override SqlFetchReference CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlFetchReference(text);
            }

            public override Builder CreateBuilder(SqlFetchReference node)
            {
                return new Builder(node);
            }
        }
	
        /// <summary>
        /// Copies the node preserving token location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlFetchReference Copy(SqlReference reference = null, Option<SqlSimpleValueSpecification>? simpleValueSpecification = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each argument left at its default keeps the current child. For example,
            // Copy(reference: r) gives a node with r and the existing SimpleValueSpecification,
            // whereas passing an Option replaces the optional child with that Option.
            var node = SqlEmit.Instance.CreateFetchReference(reference ?? Reference, simpleValueSpecification.HasValue ? simpleValueSpecification.Value : SimpleValueSpecification);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer context, the optional one through its Option
            // overload, before a new node is emitted.
            return SqlEmit.Instance.CreateFetchReference(ctx.Apply<SqlReference>(Reference), ctx.Apply<SqlSimpleValueSpecification>(SimpleValueSpecification));
        }
	
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlFetchReference>
        {
            public override long Key => SqlFetchReference.uniqueKey;
            protected override void WriteChildren(SqlFetchReference node, SerializerContext ctx)
            {
                // Writes the reference first and then the Option; CreateObject must read them back
                // in exactly this order.
                ctx.Write(node.Reference);node.SimpleValueSpecification.Serialize(ctx); 
            }

            protected override SqlFetchReference CreateObject(SerializerContext ctx)
            {
                // Option.Read consumes what Option.Serialize wrote, after the reference has been
                // read and cast.
                return new SqlFetchReference((SqlReference)(ctx.Read()), Option<SqlSimpleValueSpecification>.Read(ctx),0);
            }
        }
	
        /// <summary>
        /// Represents a mutable object for node SqlFetchReference
        ///<para>Syntax:</para>
        /// <code language="no-highlight">
        /// FetchReference::
        ///   Reference SimpleValueSpecification?
        /// </code>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlFetchReference>
        {
            /// <summary>
            /// Holds either a reference value or a nested builder for it.
            /// </summary>
            private Member<SqlReference> reference;
            private Member<SqlSimpleValueSpecification> simpleValueSpecification;
            

            /// <summary>
            /// Seeds the members from the origin. The optional child is set only when the origin's
            /// Option has a value, so an absent child stays unset.
            /// </summary>
            public Builder(SqlFetchReference origin = null) : base(origin)
            {
                if (origin != null)
                {
                    reference.Value = origin.Reference;
                    if (origin.SimpleValueSpecification.HasValue) simpleValueSpecification.Value = origin.SimpleValueSpecification.Value;
                }
            }

            public override int TypeId => SqlConstants.FetchReference;
		
            public SqlReference Reference
            {
                set
                {
                    // Null is rejected immediately, because the reference is required.
                    reference.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Reference value can't be null."), this);
                }
                get => reference.Value;
            }
		
            public TBuilder GetReferenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)  where TNode : SqlReference where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref reference);
            public void SetReferenceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlReference => reference.SetBuilder(builder);
            /// <summary>
            /// The lambda returns the field by reference, so the proxy acts on this builder's own
            /// member storage rather than on a copy of it.
            /// </summary>
            public MemberProxy<SqlReference> GetReferenceSlot() => CreateMemberProxy<Builder, SqlReference>(this, (Builder builder) => ref builder.reference);
		
            public SqlSimpleValueSpecification SimpleValueSpecification
            {
                set
                {
                    // Unlike Reference, null is accepted here, because the child is optional.
                    simpleValueSpecification.SetValue(value, this);
                }
                get => simpleValueSpecification.Value;
            }
		
            public TBuilder GetSimpleValueSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)  where TNode : SqlSimpleValueSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref simpleValueSpecification);
            public void SetSimpleValueSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSimpleValueSpecification => simpleValueSpecification.SetBuilder(builder);
            public MemberProxy<SqlSimpleValueSpecification> GetSimpleValueSpecificationSlot() => CreateMemberProxy<Builder, SqlSimpleValueSpecification>(this, (Builder builder) => ref builder.simpleValueSpecification);
		

            protected override SqlFetchReference BuildImpl()
            {
                // Both children come from the builder, not the origin. A nested builder's Build
                // result wins over a stored value, and wrapping it in Option.New means Copy always
                // takes the builder's optional child instead of keeping the origin's. A null
                // reference.GetValue() falls back to the origin's Reference inside Copy.
                if (Origin != null)
                    return Origin.Copy(reference.GetValue(), Option.New(simpleValueSpecification.Builder?.Build() ?? simpleValueSpecification.Value), CopyTrackerToken);

                try
                {
                    // Without an origin the emitter receives the resolved children directly. A
                    // missing reference surfaces as an ArgumentNullException, which is rethrown
                    // below as the missing-member exception.
                    return SqlEmit.Instance.FetchReference(reference.GetValue(), simpleValueSpecification.Builder?.Build() ?? simpleValueSpecification.Value);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
          }
        }
	
    }
}
