/*
 * Represents a T-SQL DROP TYPE statement as an immutable syntax node holding the DROP and TYPE
 * keywords, an optional IF EXISTS clause and the type name. The node exposes these members as four
 * ordered slots for generic traversal. An exported serializer writes and reads them in that same
 * order. New nodes come from the validating internal constructors, the error-node factory, Copy,
 * Replace, or the nested Builder, which either copies an origin node or builds a fresh one through
 * TSqlEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
	[Category("DDL", true, false)]
	[GrammarElement("DROP TYPE", true, false)]
	public class TSqlDropType : SqlDataDefinitionLanguage, ITSqlAst
	{
		public readonly SqlKeyword Drop;
		public readonly SqlKeyword Type;
		public readonly Option<SqlIfNotExists> IfExists;
		public readonly SqlName TypeName;

        /// <summary>
        /// The null check runs inside the constructor initializer, before delegation. The
        /// conditional always passes drop through, because MemberValidation either returns true or
        /// throws.
        /// </summary>
        internal TSqlDropType(SqlKeyword drop, SqlKeyword type, Option<SqlIfNotExists> ifExists, SqlName typeName)
            : this(MemberValidation(drop, type, typeName) ? drop : null, type, ifExists, typeName, 0)
        { }

        static bool MemberValidation(SqlKeyword drop, SqlKeyword type, SqlName typeName)
        {
            // Members are checked in the order Drop, Type, TypeName, so only the first null one is
            // named. If both drop and typeName are null, the exception reports Drop. IfExists is
            // an Option and is not checked.
            var nullArgumentMember = drop == null ? nameof(Drop)
                         : type == null ? nameof(Type)
                         : typeName == null ? nameof(TypeName)
                         : null;
            if (nullArgumentMember != null)
            {
                throw new System.ArgumentNullException(nullArgumentMember, $"{nameof(TSqlDropType)} must not contain null members.");
            }
            return true;
        }
  		
        /// <summary>
        /// The unused int only gives this overload a distinct signature. It does no null
        /// validation, and the serializer's CreateObject relies on it.
        /// </summary>
        protected TSqlDropType(SqlKeyword drop, SqlKeyword type, Option<SqlIfNotExists> ifExists, SqlName typeName, int __filler)
            : base(0)
        {
            // Reading the static field makes the type's static initializer, which copies
            // TSqlLanguageServices.InitToken, run before any instance is used.
            _ = InitToken;
            this.Drop = drop;
            this.Type = type;
            this.IfExists = ifExists;
            this.TypeName = typeName;
        }

        internal TSqlDropType(SqlKeyword drop, SqlKeyword type, Option<SqlIfNotExists> ifExists, SqlName typeName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, type, typeName) ? drop : null, type, ifExists, typeName)
        { }

        protected TSqlDropType(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword type, Option<SqlIfNotExists> ifExists, SqlName typeName) 
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Drop = drop;
            this.Type = type;
            this.IfExists = ifExists;
            this.TypeName = typeName;
        }

        /// <summary>
        /// Only the location and error flag reach the base, so every member field stays null.
        /// </summary>
        protected TSqlDropType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { _ = InitToken; }

        protected internal TSqlDropType(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        /// <summary>
        /// The base receives true as the error flag. NodeFactory uses this overload and the text
        /// overload to create error nodes.
        /// </summary>
        protected internal TSqlDropType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        protected TSqlDropType(PlainAtom node) : base(node) { _ = InitToken; }

		public const string NodeName = "DropType"; 

		static readonly Nil InitToken = TSqlLanguageServices.InitToken;

		protected override int AstType 
		{ 
			get 
			{
				return TSqlConstants.DropType; 
			}
		}

		/// <summary>
		/// Slot indexes 0 to 3 must stay in step with SlotCount and with the serializer's write
		/// order. Index 2 lets the Option fill the slot itself, so an absent IF EXISTS clause is
		/// handled there. Any other index throws ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index) 
			{ 
				case 0: return slot.Fill(this.Drop);
				case 1: return slot.Fill(this.Type);
				case 2: return this.IfExists.Fill(ref slot);
				case 3: return slot.Fill(this.TypeName);
			default:
				throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		protected override int SlotCount { get { return 4; } }

		static TSqlDropType.NodeFactory factory;
		
		public static Factory<TSqlDropType, Builder> Factory
		{
			get
			{
				// The factory is created on first access and reused afterwards.
				return factory ?? ( factory = new TSqlDropType.NodeFactory() );
			}
		}

		private class NodeFactory : Factory<TSqlDropType, Builder>
		{
			protected override TSqlDropType CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlDropType(ref location);
			}
			
			protected override TSqlDropType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlDropType(text);
			}
			
			public override Builder CreateBuilder(TSqlDropType node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Drop and Type always come from this node. A null ifExists argument keeps the current
		/// clause, while an Option with no value removes it. A null typeName keeps the current
		/// name. For example, Copy(typeName: n) keeps both keywords and IF EXISTS and swaps only
		/// the name.
		/// </summary>
		public TSqlDropType Copy(
            Option<SqlIfNotExists>? ifExists = default, 
            SqlName typeName = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
		{
            var copy = TSqlEmit.Instance.CreateDropType(
                this.Drop,
                this.Type,
                ifExists.GetValueOrDefault(this.IfExists),
                typeName ?? this.TypeName
                );
            // Registers the new node as a copy of this one, using the optional tracker token
            // source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
		}
		
		/// <summary>
		/// Each of the four members passes through the context before the node is rebuilt, so a
		/// replacement anywhere below this node produces a new DROP TYPE node.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateDropType(
				ctx.Apply(this.Drop), 
				ctx.Apply(this.Type), 
				ctx.Apply(this.IfExists), 
				ctx.Apply(this.TypeName)
			);
		}

        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlDropType>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlDropType node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
				// The write order Drop, Type, IfExists, TypeName must match the read order in
				// CreateObject, or deserialized members land in the wrong fields.
				ctx.Write(node.Drop);
				ctx.Write(node.Type);
				node.IfExists.Serialize(ctx);
				ctx.Write(node.TypeName);
            }

            protected override TSqlDropType CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // This goes through the filler constructor, so deserialized members skip the null
                // validation.
                return new TSqlDropType((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlName)ctx.Read(), 0);
            }
        }

		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
		
		/// <summary>
		/// The serializer returns this constant as its Key.
		/// </summary>
		private const System.Int64 uniqueKey = 639289912903454054L;

		public class Builder : CompoundBuilder<TSqlDropType>
		{
			/// <summary>
			/// Only IfExists, when present, and TypeName are copied from the origin. The keywords
			/// are not builder members; BuildImpl takes them from the origin through Copy.
			/// </summary>
			public Builder(TSqlDropType origin = null) : base(origin)
			{
                if (origin != null)
                {
                    if (origin.IfExists.HasValue)
                    {
                        this.ifExists.Value = origin.IfExists.Value;
                    }
                    this.typeName.Value = origin.TypeName;
                }
			}
		
			public override int TypeId { get { return TSqlConstants.DropType; } }
		
			Member<SqlIfNotExists> ifExists;
			public SqlIfNotExists IfExists { get { return this.ifExists.Value; } set { this.ifExists.SetValue(value, this); } }
#region IfExists slot related methods

			public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode: SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return GetBuilder(factory, ref this.ifExists); }

			public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) 
				where TNode: SqlIfNotExists
			{ this.ifExists.SetBuilder(builder, this); }

			public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
			{
				return CreateMemberProxy<Builder, SqlIfNotExists>(this, _ => ref _.ifExists);
			}
#endregion


			Member<SqlName> typeName;
			public SqlName TypeName 
			{ 
				get { return this.typeName.Value; } 
				// Unlike IfExists, TypeName rejects null as soon as it is set.
				set { this.typeName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(TypeName)} value can't be null."), this); } 
			}
#region TypeName slot related methods

			public TBuilder GetTypeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode: SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return GetBuilder(factory, ref this.typeName); }

			public void SetTypeNameBuilder<TNode>(IAstBuilder<TNode> builder) 
				where TNode: SqlName
			{ this.typeName.SetBuilder(builder, this); }

			public MemberProxy<SqlName> GetTypeNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, _ => ref _.typeName);
			}
#endregion




			/// <summary>
			/// With an origin, the result is a Copy that carries the copy tracker token. A nested
			/// IfExists builder's output takes precedence over the stored clause value.
			/// </summary>
			protected override TSqlDropType BuildImpl()
			{
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        Option.New(
                                ifExists.Builder?.Build() ?? ifExists.Value
                        ),
                        typeName.GetValue(),
                        this.CopyTrackerToken);
                }
				return	InternalBuildDynamic();
			}
			
			/// <summary>
			/// Without an origin, the node is built from the builder's type name, IF EXISTS clause
			/// and comments.
			/// </summary>
			TSqlDropType InternalBuildDynamic()
			{
				try
				{
                    return 
						TSqlEmit.Instance.DropType(
							typeName.GetValue(),
							ifExists.Builder?.Build() ?? ifExists.Value,
							this.Comments
							);
				}
				catch (System.ArgumentNullException ex)
				{
					// An ArgumentNullException thrown while building is converted into the
					// builder's missing-member exception.
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
