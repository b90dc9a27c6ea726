/*
 * An immutable syntax-tree node for an Oracle CREATE INDEX statement that adds an optional ILM
 * clause, placed after the index name, to the generic SQL create-index node. The internal
 * constructors first check the required members with MemberValidation and then hand off to
 * protected constructors that store the values, while the location-only and text-based
 * constructors create error nodes. The eight children are exposed in one fixed order through
 * GetSlot, and the Serializer writes and reads them in that same order. Changes go through Copy,
 * Replace or the nested Builder, and each of them produces a new node through OraEmit.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Option = Zenletia.Common.AST.Option;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// This class is used to represent a <c>create index</c> statement, including the DDL script option from the Oracle DDL Create Index command.
	///	CREATE INDEX Statement
	/// </summary>
	[Category("DDL", true, false), GrammarElement("CREATE INDEX", true, false)]
	public class OraCreateIndexStatement : SqlCreateIndex
	{
		#region Members
		/// <summary>
		/// Ilm is an Option, so a statement without an ILM clause holds an empty value here instead
		/// of null.
		/// </summary>
		[After(nameof(IndexName))]
        public readonly Option<OraIlmClause> Ilm;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new node of this type.
        /// </summary>
        /// <exception cref="ArgumentNullException">if any of the passed values was null.</exception>		
		[ExcludeFromCodeCoverage]
		internal OraCreateIndexStatement(SqlKeyword create, Option<SqlCreateIndexProperties> properties, SqlKeyword index, Option<SqlName> indexName, Option<OraIlmClause> ilm, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption) 
            : this(MemberValidation(create, index, on, indexDefinition, indexOption) ? create : null, properties, index, indexName, ilm, on, indexDefinition, indexOption, 0)
		{
		}


		/// <summary>
		/// Returns true so it can sit inside a constructor initializer's conditional expression,
		/// where statements are not allowed; the null branch of that conditional is never taken
		/// because a failed check throws. The Option parameters are nullable value types elsewhere
		/// in this class, so they cannot be null and are not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, SqlKeyword index, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption)
		{
			// Reports only the first null member in the order Create, Index, On, IndexDefinition,
			// IndexOption; for example, with create set and index null, msg becomes "Index" and on
			// is never examined.
			var msg = create == null ? "Create"
				: index == null ? "Index"
				: on == null ? "On"
				: indexDefinition == null ? "IndexDefinition"
				: indexOption == null ? "IndexOption"
				: null;

			if (msg != null) { throw new ArgumentNullException(msg, $"{nameof (OraCreateIndexStatement)} must not contain null members."); }
			return true;
		}

		/// <summary>
		/// The unused int parameter gives this overload a signature distinct from the internal one
		/// with the same members; it performs no validation, and the Serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateIndexStatement(SqlKeyword create, Option<SqlCreateIndexProperties> properties, SqlKeyword index, Option<SqlName> indexName, Option<OraIlmClause> ilm, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption, int __filler)
			: base(create, properties, index, indexName, on, indexDefinition, indexOption, 0)
		{
            // Every constructor path reads InitToken, which ties node creation to the static
            // initializer that copies OraLanguageServices.InitToken.
            _ = InitToken;

			Ilm = ilm;
        }

        /// <summary>
        /// Creates a new node of this type.
        /// </summary>
        /// <exception cref="ArgumentNullException">if any of the passed values was null.</exception>		
		[ExcludeFromCodeCoverage]
		internal OraCreateIndexStatement(SqlKeyword create, Option<SqlCreateIndexProperties> properties, SqlKeyword index, Option<SqlName> indexName, Option<OraIlmClause> ilm, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, index, on, indexDefinition, indexOption) ? create : null, properties, index, indexName, ilm, on, indexDefinition, indexOption)
		{
		}

		/// <summary>
		/// Location-carrying counterpart of the validated internal constructor above; it stores
		/// members without checking them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateIndexStatement(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlCreateIndexProperties> properties, SqlKeyword index, Option<SqlName> indexName, Option<OraIlmClause> ilm, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption) : base(ref locationInfo, create, properties, index, indexName, on, indexDefinition, indexOption)
		{
            _ = InitToken;

			Ilm = ilm;
		}

		/// <summary>
		/// Builds a node that carries only location information, marked as an error when isError is
		/// true.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected OraCreateIndexStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateIndexStatement(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true for isError; NodeFactory uses it to create error nodes for a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateIndexStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateIndexStatement(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        #endregion

		#region GetSlot members

		/// <summary>
		/// Matches Builder.TypeId, so a builder and the node it produces report the same type
		/// constant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.CreateIndexStatement;  }
		}

		/// <summary>
		/// Slot positions follow the constructor parameter order, with Ilm at 4 between IndexName
		/// and On; Option and Sequence members fill the slot themselves, while keywords and the
		/// definition go through slot.Fill.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(Create);
			case 1: return Properties.Fill(ref slot);
			case 2: return slot.Fill(Index);
			case 3: return IndexName.Fill(ref slot);
			case 4: return Ilm.Fill(ref slot);
			case 5: return slot.Fill(On);
			case 6: return slot.Fill(IndexDefinition);
			case 7: return IndexOption.Fill(ref slot);
			// Any index outside 0 to 7 throws, which matches SlotCount.
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 8; }
		}

		#endregion

		#region Factory methods.

		/// <summary>
		/// Lets the shared Factory machinery create error nodes and builders for this type without
		/// reaching the protected constructors directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraCreateIndexStatement, OraCreateIndexStatement.Builder>
		{
			protected override OraCreateIndexStatement CreateErrorNode(ref LocationInfo location)
			{
				return new OraCreateIndexStatement(ref location);
			}

            protected override OraCreateIndexStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCreateIndexStatement(text);
            }

            public override Builder CreateBuilder(OraCreateIndexStatement node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraCreateIndexStatement, Builder> Factory
		{
			// The factory is created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
        #endregion

        /// <summary>
        /// The nullable Option parameters separate "not passed" (null keeps the current value) from
        /// "passed" (even an empty Option replaces it); indexDefinition and indexOption fall back
        /// through ??, so they cannot be cleared this way, and Create, Index and On always come
        /// from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateIndexStatement Copy(Option<SqlCreateIndexProperties>? properties = default(Option<SqlCreateIndexProperties>?), Option<SqlName>? indexName = default(Option<SqlName>?), Option<OraIlmClause>? ilm = default(Option<OraIlmClause>?), SqlIndexDefinition indexDefinition = null,  Sequence<ISqlCreateIndexOption> indexOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
            var result = OraEmit.Instance.CreateCreateIndexStatement(Create, properties.HasValue ? properties.Value : Properties, Index, indexName.HasValue ? indexName.Value : IndexName, ilm.HasValue ? ilm.Value : Ilm, On, indexDefinition ?? IndexDefinition, indexOption ?? IndexOption);
			// Records the new node as a copy of this one, using the given token source.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to every child in slot order and rebuilds the statement
			// through the emitter.
			return OraEmit.Instance.CreateCreateIndexStatement(ctx.Apply(Create),ctx.Apply(Properties),ctx.Apply(Index),ctx.Apply(IndexName),ctx.Apply(Ilm),ctx.Apply(On),ctx.Apply(IndexDefinition),ctx.Apply(IndexOption));
		}

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }

        /// <summary>
        /// Mutable counterpart of the node: each Member field holds either a plain value or a child
        /// builder, and BuildImpl prefers the builder's output when one is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraCreateIndexStatement>
        {
            #region Members

            private Member<SqlCreateIndexProperties> properties;

            private Member<SqlName> indexName;

            private Member<OraIlmClause> ilm;

            private Member<SqlIndexDefinition> indexDefinition;

            private Sequence<ISqlCreateIndexOption>                                 indexOption;

            private SequenceBuilder<ISqlCreateIndexOption>                          indexOptionBuilder;
            #endregion

            #region Constructors
            public Builder(OraCreateIndexStatement origin = null) : base(origin)
            {
                // Optional members are copied only when present, so an absent clause in the origin
                // leaves the builder member unset.
                if (origin != null)
                {
                    if(origin.Properties.HasValue)
                    {
                        properties.Value = origin.Properties.Value;
                    }
                    if(origin.IndexName.HasValue)
                    {
                        indexName.Value = origin.IndexName.Value;
                    }
                    if(origin.Ilm.HasValue)
                    {
                        ilm.Value = origin.Ilm.Value;
                    }

                    // IndexDefinition and IndexOption are required, so they are taken over without
                    // a presence check.
                    indexDefinition.Value = origin.IndexDefinition;
                    indexOption = origin.IndexOption;
                }
            }
            #endregion

            public override int TypeId
            {
                get { return OraConstants.CreateIndexStatement; }
            }

            #region Attributes

            public SqlCreateIndexProperties Properties
            {
                get { return properties.Value; }
                set { properties.SetValue(value, this); }
            }
            public TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCreateIndexProperties where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref properties);
            }
            public void SetPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCreateIndexProperties
            {
                properties.SetBuilder(builder, this);
            }
            public MemberProxy<SqlCreateIndexProperties> GetPropertiesSlot()
            {
                return CreateMemberProxy<Builder, SqlCreateIndexProperties>(this, (Builder builder) => ref builder.properties);
            }

            public SqlName IndexName
            {
                get { return indexName.Value; }
                set { indexName.SetValue(value, this); }
            }
            public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref indexName);
            }
            public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                indexName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetIndexNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.indexName);
            }

            public OraIlmClause Ilm
            {
                get { return ilm.Value; }
                set { ilm.SetValue(value, this); }
            }
            public TBuilder GetIlmBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraIlmClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref ilm);
            }
            /// <summary>
            /// Shortcut that creates or fetches the ILM child builder through OraIlmClause.Factory.
            /// </summary>
            public OraIlmClause.Builder GetIlmBuilder()
            {
                return GetIlmBuilder(OraIlmClause.Factory);
            }
            public void SetIlmBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraIlmClause
            {
                ilm.SetBuilder(builder, this);
            }
            public MemberProxy<OraIlmClause> GetIlmSlot()
            {
                return CreateMemberProxy<Builder, OraIlmClause>(this, (Builder builder) => ref builder.ilm);
            }

            public SqlIndexDefinition IndexDefinition
            {
                get { return indexDefinition.Value; }
                // IndexDefinition is required, so its setter rejects null, unlike the setters for
                // the optional members.
                set { indexDefinition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IndexDefinition value can't be null."), this); }
            }
            public TBuilder GetIndexDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIndexDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref indexDefinition);
            }
            public void SetIndexDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIndexDefinition
            {
                indexDefinition.SetBuilder(builder, this);
            }
            public MemberProxy<SqlIndexDefinition> GetIndexDefinitionSlot()
            {
                return CreateMemberProxy<Builder, SqlIndexDefinition>(this, (Builder builder) => ref builder.indexDefinition);
            }
            #endregion

            #region Children

            /// <summary>
            /// Created lazily from the current sequence; once it exists, BuildImpl uses its output
            /// instead of the indexOption field.
            /// </summary>
            public SequenceBuilder<ISqlCreateIndexOption> IndexOptionBuilder
            {
                get { return indexOptionBuilder ?? (indexOptionBuilder = CreateSequenceBuilder(indexOption));}
            }

            public Sequence<ISqlCreateIndexOption> IndexOption
            {
                get { return indexOption; }
                // Assigning a sequence marks the builder modified and drops any sequence builder,
                // so the new value is the one that gets built.
                set { 
                    indexOption = value;
                    SetModified();
                    indexOptionBuilder = null;
                }
            }

            #endregion

            /// <summary>
            /// With an origin, the node is rebuilt through Copy; Option.New wraps every optional
            /// member, so Copy treats each one as passed and takes the builder's state over the
            /// origin's. The origin's Create, Index and On keywords are kept.
            /// </summary>
            protected override OraCreateIndexStatement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(Option.New(properties.Builder?.Build() ?? properties.Value), Option.New(indexName.Builder?.Build()  ?? indexName.Value), Option.New(ilm.Builder?.Build()  ?? ilm.Value), indexDefinition.GetValue(), indexOptionBuilder?.Build()  ?? indexOption, CopyTrackerToken);
                }

                // Without an origin, the emitter builds a new statement from the members and
                // Comments; no keywords are passed on this path.
                try {
                    return OraEmit.Instance.CreateIndexStatement(indexDefinition.GetValue(),properties.Builder?.Build()  ?? properties.Value,indexName.Builder?.Build()  ?? indexName.Value,ilm.Builder?.Build()  ?? ilm.Value,indexOptionBuilder?.Build()  ?? indexOption,Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException, for example when IndexDefinition was never set, is
                    // turned into a missing-member exception; the Copy path above has no such
                    // translation.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #region Serializer

        [ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCreateIndexStatement>
		{
			/// <summary>
			/// Returns the uniqueKey constant, which identifies this serializer among the exported
			/// ISerializerDelegate implementations.
			/// </summary>
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// The write order must match the read order in CreateObject and follows the slot
			/// order.
			/// </summary>
			protected override void WriteChildren(OraCreateIndexStatement node, SerializerContext ctx)
			{
				ctx.Write(node.Create);
				node.Properties.Serialize(ctx);
				ctx.Write(node.Index);
				node.IndexName.Serialize(ctx);
				node.Ilm.Serialize(ctx);
				ctx.Write(node.On);
				ctx.Write(node.IndexDefinition);
				node.IndexOption.Serialize(ctx);
			}

			protected override OraCreateIndexStatement CreateObject(SerializerContext ctx)
			{
			    // Reads the children in the order they were written and uses the filler
			    // constructor, so deserialized nodes skip MemberValidation.
			    return new OraCreateIndexStatement((SqlKeyword)ctx.Read(), Option<SqlCreateIndexProperties>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), Option<OraIlmClause>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlIndexDefinition)ctx.Read(), Sequence<ISqlCreateIndexOption>.Read(ctx), 0);
			}
		}
		#endregion

		public const string NodeName = "CreateIndexStatement";

		/// <summary>
		/// Filled by the static constructor and read by every instance constructor.
		/// </summary>
		private static readonly Nil InitToken;

		private static NodeFactory factory;

        const long uniqueKey = 639276723779883662;

        #region Class constructor.

        /// <summary>
        /// Copies the language-services token, so the OraLanguageServices static state is touched
        /// before any node of this type exists.
        /// </summary>
        static OraCreateIndexStatement()
		{
			InitToken = OraLanguageServices.InitToken;
		}
		#endregion
	}
}
