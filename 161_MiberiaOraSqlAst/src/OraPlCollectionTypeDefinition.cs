/*
 * Represents a PL/SQL collection type definition as a syntax tree node with five children: the
 * Type keyword, the type name, the IS keyword, an array-or-table definition and an optional INDEX
 * BY clause. The internal constructors run MemberValidation inside their constructor chain, so a
 * missing required member throws before any field is assigned, while the protected overloads skip
 * that check. GetSlot exposes the children by position in the same order that Serializer writes
 * them and CreateObject reads them back. Copy, Replace and Builder all produce new nodes through
 * OraEmit.Instance, and NodeFactory connects Builder and the error-node constructors to the static
 * Factory.
 */
#pragma warning disable 1591

namespace Miberia.Ora.Sql.Ast
{
	using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;

	[CategoryAttribute("Statement"), GrammarElementAttribute("COLLECTION TYPE DEFINITION")]
	public class OraPlCollectionTypeDefinition : OraPlTypeDefinition
	{
		/// <summary>
		/// Required member; the validating constructors reject null here, and it sits at slot 3.
		/// </summary>
		public readonly OraCreateTypeArrayOrTableDefinition DefinitionValue;
		/// <summary>
		/// Optional member held as an Option rather than null; it sits at slot 4 and is serialized
		/// last.
		/// </summary>
		public readonly Option<OraPlAssociateArrayIndexByClause> IndexByClause;

		public const string NodeName = "PlCollectionTypeDefinition";

		/// <summary>
		/// Returned as Serializer.Key, which ties serialized data to this node kind.
		/// </summary>
		private const long uniqueKey = 639276723780569210L;

		/// <summary>
		/// MemberValidation either returns true or throws, so calling it in the conditional lets
		/// the null check run before chaining to the unvalidated protected constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlCollectionTypeDefinition(OraKeyword type, SqlName typeName, SqlKeyword @is, OraCreateTypeArrayOrTableDefinition definitionValue, Option<OraPlAssociateArrayIndexByClause> indexByClause): this(MemberValidation(type, typeName, @is, definitionValue) ? type:(OraKeyword)null, typeName, @is, definitionValue, indexByClause, 0) { }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword type, SqlName typeName, SqlKeyword @is, OraCreateTypeArrayOrTableDefinition definitionValue)
		{
			// Members are checked in declaration order and only the first null is reported; for
			// example, if both type and @is are null, the exception names "Type".
			string badArgument = null == (Object)type ? "Type" : null == (Object)typeName ? "TypeName" : null == (Object)@is ? "Is" : null == (Object)definitionValue ? "DefinitionValue" : null;
			if (badArgument != null)
				throw new ArgumentNullException(badArgument, $"{nameof(OraPlCollectionTypeDefinition)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int parameter only separates this overload from the internal one, so this
		/// path assigns fields without null validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlCollectionTypeDefinition(OraKeyword type, SqlName typeName, SqlKeyword @is, OraCreateTypeArrayOrTableDefinition definitionValue, Option<OraPlAssociateArrayIndexByClause> indexByClause, int __filler) : base(type, typeName, @is, 0)
		{
			DefinitionValue = definitionValue;
			IndexByClause = indexByClause;
		}

		/// <summary>
		/// Same validation as the other internal constructor, but also carries source location into
		/// the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlCollectionTypeDefinition(OraKeyword type, SqlName typeName, SqlKeyword @is, OraCreateTypeArrayOrTableDefinition definitionValue, Option<OraPlAssociateArrayIndexByClause> indexByClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(type, typeName, @is, definitionValue) ? type : null, typeName, @is, definitionValue, indexByClause) { }

		[ExcludeFromCodeCoverage]
		protected OraPlCollectionTypeDefinition(ref LocationInfo locationInfo, OraKeyword type, SqlName typeName, SqlKeyword @is, OraCreateTypeArrayOrTableDefinition definitionValue, Option<OraPlAssociateArrayIndexByClause> indexByClause) : base(ref locationInfo, type, typeName, @is)
		{
			DefinitionValue = definitionValue;
			IndexByClause = indexByClause;
		}

		/// <summary>
		/// Builds an error node; no children are assigned, so DefinitionValue stays null and
		/// IndexByClause keeps its default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlCollectionTypeDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		/// <summary>
		/// Error node made from raw text; the children stay unassigned as in the other error
		/// constructors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPlCollectionTypeDefinition(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Forwards isError as true, so NodeFactory can create location-only error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPlCollectionTypeDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected OraPlCollectionTypeDefinition(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected sealed override int AstType { get { return OraConstants.PlCollectionTypeDefinition; } }

		/// <summary>
		/// Index order must stay aligned with SlotCount and with the serializer's write order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Type);
				case 1: return slot.Fill(TypeName);
				case 2: return slot.Fill(Is);
				case 3: return slot.Fill(DefinitionValue);
				// The Option fills the slot itself, so an absent INDEX BY clause is handled by
				// Option.Fill rather than here.
				case 4: return IndexByClause.Fill(ref slot);
				default:
					// Any index outside 0 to 4 lands here.
					throw new ArgumentException("Index out of bounds");
			}
		}
 
		[ExcludeFromCodeCoverage]
		protected sealed override int SlotCount { get { return 5; } }
        
        /// <summary>
        /// Created on the first read and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlCollectionTypeDefinition, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;
        
        /// <summary>
        /// Base-class hook that only changes the name; passing null for the other members makes
        /// Copy keep this node's definition and INDEX BY clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override OraPlTypeDefinition CopyPlTypeDefinition(SqlName typeName, ICopyTrackerTokenSource trackerTokenSource)
        {
			SqlName typeName1 = typeName;
			ICopyTrackerTokenSource trackerTokenSource1 = trackerTokenSource;
            return Copy(typeName1, null, null, trackerTokenSource1);
        
		}
        
        /// <summary>
        /// A null argument keeps the current value; indexByClause is a nullable Option, so null
        /// keeps the current clause, while any Option passed in is forwarded as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCollectionTypeDefinition Copy(SqlName typeName = null, OraCreateTypeArrayOrTableDefinition definitionValue = null, Option<OraPlAssociateArrayIndexByClause>? indexByClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Type and Is cannot be overridden here and are always taken from this node.
            OraPlCollectionTypeDefinition copy = OraEmit.Instance.CreatePlCollectionTypeDefinition(Type, typeName ?? TypeName, Is, definitionValue ?? DefinitionValue, indexByClause != null ? indexByClause.Value : IndexByClause);
            // Registers the copy with the tracker token source, so the original and its copy can
            // be linked.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the context's Apply before a new node is emitted, so
            // replacements anywhere in the subtree end up in the rebuilt node.
            return OraEmit.Instance.CreatePlCollectionTypeDefinition(ctx.Apply<OraKeyword>(Type), ctx.Apply<SqlName>(TypeName), ctx.Apply<SqlKeyword>(Is), ctx.Apply<OraCreateTypeArrayOrTableDefinition>(DefinitionValue), ctx.Apply<OraPlAssociateArrayIndexByClause>(IndexByClause));
        }
    
        /// <summary>
        /// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate
        /// during composition.
        /// </summary>
        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlCollectionTypeDefinition>
        {
            public override long Key { get { return uniqueKey; } }
        
            /// <summary>
            /// Write order is Type, TypeName, Is, DefinitionValue, then the INDEX BY Option;
            /// CreateObject must read in exactly this order.
            /// </summary>
            protected override void WriteChildren(OraPlCollectionTypeDefinition node, SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.Type);
                ctx.Write<SqlName>(node.TypeName);
                ctx.Write<SqlKeyword>(node.Is);
                ctx.Write<OraCreateTypeArrayOrTableDefinition>(node.DefinitionValue);
                node.IndexByClause.Serialize(ctx);
            
            }
        
            protected override OraPlCollectionTypeDefinition CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so deserialized members are assigned without
                // the null check.
                return new OraPlCollectionTypeDefinition((OraKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (OraCreateTypeArrayOrTableDefinition)ctx.Read(), Option<OraPlAssociateArrayIndexByClause>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OraPlCollectionTypeDefinition>
        {
            /// <summary>
            /// With an origin, the builder starts from its name, definition and INDEX BY clause;
            /// Type and Is have no builder members and come back only through Origin.Copy.
            /// </summary>
            public Builder(OraPlCollectionTypeDefinition origin = null) : base(origin)
            {
                if (origin != null)
                { 
					typeName.Value = origin.TypeName;
					definitionValue.Value = origin.DefinitionValue;
    				// An absent clause leaves the member unset instead of storing null.
    				if (origin.IndexByClause.HasValue) indexByClause.Value = origin.IndexByClause.Value;
                }
            }
            
            public override int TypeId { get { return OraConstants.PlCollectionTypeDefinition; } }

			private BaseBuilder.Member<SqlName> typeName;

			public SqlName TypeName
			{ 
				get
				{ 
					return typeName.Value; 
				}
				// Null is rejected because TypeName is a required member of the node.
				set
				{ 
					typeName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(TypeName)} value can't be null."), this); 
				} 
			}


			public TBuilder GetTypeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref typeName);
			}

			public void SetTypeNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				typeName.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetTypeNameSlot()
				{ return CreateMemberProxy(this, member => ref member.typeName); }

			private BaseBuilder.Member<OraCreateTypeArrayOrTableDefinition> definitionValue;

			public OraCreateTypeArrayOrTableDefinition DefinitionValue
			{ 
				get
				{ 
					return definitionValue.Value; 
				}
				// Null is rejected for the same reason as TypeName.
				set
				{ 
					definitionValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(DefinitionValue)} value can't be null."), this); 
				} 
			}


			public TBuilder GetDefinitionValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraCreateTypeArrayOrTableDefinition
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref definitionValue);
			}

			/// <summary>
			/// Convenience overload that uses the definition type's own Factory.
			/// </summary>
			public OraCreateTypeArrayOrTableDefinition.Builder GetDefinitionValueBuilder()
			{
				return GetDefinitionValueBuilder<OraCreateTypeArrayOrTableDefinition, OraCreateTypeArrayOrTableDefinition.Builder> (OraCreateTypeArrayOrTableDefinition.Factory);
			}

			public void SetDefinitionValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraCreateTypeArrayOrTableDefinition
			{
				definitionValue.SetBuilder(builder, this);
			}
			public MemberProxy<OraCreateTypeArrayOrTableDefinition> GetDefinitionValueSlot()
				{ return CreateMemberProxy(this, member => ref member.definitionValue); }

			private BaseBuilder.Member<OraPlAssociateArrayIndexByClause> indexByClause;

			public OraPlAssociateArrayIndexByClause IndexByClause
			{ 
				get
				{ 
					return indexByClause.Value; 
				}
				// Null is accepted because the INDEX BY clause is optional.
				set
				{ 
					indexByClause.SetValue(value, this); 
				} 
			}


			public TBuilder GetIndexByClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraPlAssociateArrayIndexByClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref indexByClause);
			}

			public void SetIndexByClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraPlAssociateArrayIndexByClause
			{
				indexByClause.SetBuilder(builder, this);
			}
			public MemberProxy<OraPlAssociateArrayIndexByClause> GetIndexByClauseSlot()
				{ return CreateMemberProxy(this, member => ref member.indexByClause); }
        
            /// <summary>
            /// A nested builder for the INDEX BY clause takes priority over a stored value, through
            /// Builder?.Build() ?? Value.
            /// </summary>
            protected override OraPlCollectionTypeDefinition BuildImpl()
            {
                // With an origin, the result is a tracked copy that keeps the origin's Type and Is
                // keywords.
                if (Origin != null)
                    return Origin.Copy(typeName.GetValue(), definitionValue.GetValue(), Option.New<OraPlAssociateArrayIndexByClause>(indexByClause.Builder?.Build() ?? indexByClause.Value), CopyTrackerToken);
     
                // Without an origin, a required member that was never set surfaces as an
                // ArgumentNullException from the emitter.
                try
                {
                    return OraEmit.Instance.PlCollectionTypeDefinition(typeName.GetValue(), definitionValue.GetValue(), indexByClause.Builder?.Build() ?? indexByClause.Value, Comments);
                }
                catch (ArgumentNullException ex)
                { 
                    // The null-argument error is turned into whatever GetMissingMemberException
                    // builds for this builder.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Supplies the two error-node forms and builder creation that the static Factory relies
        /// on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlCollectionTypeDefinition, Builder>
        {
            protected override OraPlCollectionTypeDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlCollectionTypeDefinition(ref location);
            }

            protected override OraPlCollectionTypeDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlCollectionTypeDefinition(text);
            }

            public override Builder CreateBuilder(OraPlCollectionTypeDefinition node)
            {
                return new Builder(node);
            }
        }
	}
}
#pragma warning restore 1591
