using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using MefCommon = System.ComponentModel.Composition.ExportAttribute;
using AstConstants = Miberia.Ora.Sql.Ast.OraConstants;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast
{
	[Category("DDL", true, false)]
	[GrammarElement("CREATE DATABASE LINK", true, false)]
	public class OraCreateDatabaseLink: SqlDataDefinitionLanguage, IOraAst
	{
		public string CodeUnitCategory { get { return "OUT OF SCOPE"; } }
		public ISqlName GetName() { return DbLink; }
		public  ElementKind GetElementKind() { return ElementKind.CreateDatabaseLink; }
		[SuppressMessage("Gendarme.Rules.Smells", "AvoidLongParameterListsRule", Justification="Long constructors help enforce validation rules")]
		[ExcludeFromCodeCoverage]
		internal OraCreateDatabaseLink(SqlKeyword create, Option<OraKeyword> shared, Option<SqlKeyword> @public, SqlKeyword database, OraKeyword link, SqlName dbLink, Sequence<OraDbLinkProperty> properties, Option<SqlUsing> usingClause) : this (MemberValidation(create, database, link, dbLink, properties) ? create : null, shared, @public, database, link, dbLink, properties, usingClause, 0) { }
		
		
		[SuppressMessage("Gendarme.Rules.Smells", "AvoidLongParameterListsRule", Justification="Long constructors help enforce validation rules")]
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, SqlKeyword database, OraKeyword link, SqlName dbLink, Sequence<OraDbLinkProperty> properties)
		{
			var memberName = create == null ? "Create" : 
			                 database == null ? "Database" : 
			                 link == null ? "Link" : 
			                 dbLink == null ? "DbLink" : 
			                 properties == null ? "Properties" : 
			                 null;
			
			if (memberName != null)
				throw new ArgumentNullException(memberName, "OraCreateDatabaseLink must not contain null members.");
			
			return true;
		}
		
		[SuppressMessage("Gendarme.Rules.Smells", "AvoidLongParameterListsRule", Justification="Long constructors help enforce validation rules")]
		[ExcludeFromCodeCoverage]
		protected OraCreateDatabaseLink(SqlKeyword create, Option<OraKeyword> shared, Option<SqlKeyword> @public, SqlKeyword database, OraKeyword link, SqlName dbLink, Sequence<OraDbLinkProperty> properties, Option<SqlUsing> usingClause, int __filler) : base(0)
		{
			_ = InitToken;
			Create = create;
			Shared = shared;
			Public = @public;
			Database = database;
			Link = link;
			DbLink = dbLink;
			Properties = properties;
			UsingClause = usingClause;
		}

        
		[ExcludeFromCodeCoverage]
		internal OraCreateDatabaseLink(SqlKeyword create, Option<OraKeyword> shared, Option<SqlKeyword> @public, SqlKeyword database, OraKeyword link, SqlName dbLink, Sequence<OraDbLinkProperty> properties, Option<SqlUsing> usingClause, ref LocationInfo locationInfo) : this (ref locationInfo, MemberValidation(create, database, link, dbLink, properties) ? create : null, shared, @public, database, link, dbLink, properties, usingClause) { }

        
		[SuppressMessage("Gendarme.Rules.Smells", "AvoidLongParameterListsRule", Justification="Long constructors help enforce validation rules")]
		[ExcludeFromCodeCoverage]
		protected OraCreateDatabaseLink(ref LocationInfo locationInfo, SqlKeyword create, Option<OraKeyword> shared, Option<SqlKeyword> @public, SqlKeyword database, OraKeyword link, SqlName dbLink, Sequence<OraDbLinkProperty> properties, Option<SqlUsing> usingClause) : base (ref locationInfo, false)
		{
			_ = InitToken;
			Create = create;
			Shared = shared;
			Public = @public;
			Database = database;
			Link = link;
			DbLink = dbLink;
			Properties = properties;
			UsingClause = usingClause;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraCreateDatabaseLink(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraCreateDatabaseLink(Sequence<PlainAtom> text) : base (text) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
		protected internal OraCreateDatabaseLink(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
		
		[ExcludeFromCodeCoverage]
		protected OraCreateDatabaseLink (PlainAtom node) : base (node) { _ = InitToken; }
			
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return AstConstants.CreateDatabaseLink; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case  0: return slot.Fill(Create);
                case  1: return Shared.Fill(ref slot);
                case  2: return Public.Fill(ref slot);
                case  3: return slot.Fill(Database);
                case  4: return slot.Fill(Link);
                case  5: return slot.Fill(DbLink);
                case  6: return Properties.Fill(ref slot);
                case  7: return UsingClause.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 8; } }
		
		public const string NodeName = "CreateDatabaseLink";

		[ExcludeFromCodeCoverage]
		public static Factory<OraCreateDatabaseLink, Builder> Factory
		
		{ 
			get { return factory ?? (factory = new NodeFactory()); } 
		}
		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public OraCreateDatabaseLink Copy(bool? shared = null, bool? @public = null, SqlName dbLink = null, Sequence<OraDbLinkProperty> properties = null, Option<SqlUsing>? usingClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateCreateDatabaseLink(
				Create,
				shared.HasValue ? (shared.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Shared : (Option<OraKeyword>)Option.Empty) : Shared,
				@public.HasValue ? (@public.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Public : (Option<SqlKeyword>)Option.Empty) : Public,
				Database,
				Link,
				dbLink ?? DbLink,
				properties ?? Properties,
				usingClause.HasValue ? usingClause.Value : UsingClause);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraCreateDatabaseLink, Builder>
		{
			protected override OraCreateDatabaseLink CreateErrorNode(ref LocationInfo location) { return new OraCreateDatabaseLink (ref location); }

			protected override OraCreateDatabaseLink CreateErrorNode(Sequence<PlainAtom> text) { return new OraCreateDatabaseLink (text); }
			
			public override Builder CreateBuilder(OraCreateDatabaseLink node) { return new Builder(node); }
		}
		
		[MefCommon(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraCreateDatabaseLink>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(OraCreateDatabaseLink node, SerializerContext ctx)
			{
				ctx.Write(node.Create);
                node.Shared.Serialize(ctx);
                node.Public.Serialize(ctx);
                ctx.Write(node.Database);
                ctx.Write(node.Link);
                ctx.Write(node.DbLink);
                node.Properties.Serialize(ctx);
                node.UsingClause.Serialize(ctx);
			}

			protected override OraCreateDatabaseLink CreateObject(SerializerContext ctx)
			{
				return new OraCreateDatabaseLink((SqlKeyword) ctx.Read(),Option<OraKeyword>.Read(ctx),Option<SqlKeyword>.Read(ctx),(SqlKeyword) ctx.Read(),(OraKeyword) ctx.Read(),(SqlName) ctx.Read(),Sequence<OraDbLinkProperty>.Read(ctx),Option<SqlUsing>.Read(ctx), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCreateDatabaseLink>
		{
			public Builder(OraCreateDatabaseLink origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Shared.HasValue) this.shared = origin.Shared.HasValue;
                    if (origin.Public.HasValue) this.@public = origin.Public.HasValue;
                    this.dbLink.Value = origin.DbLink;
                    this.properties = origin.Properties;
                    if (origin.UsingClause.HasValue) { this.usingClause.Value = origin.UsingClause.Value; }
                }
            }

			public override int TypeId { get { return AstConstants.CreateDatabaseLink; } }

            #region Properties

            private bool? shared;
            public bool? Shared
            {
                get
                {
                    return this.shared;
                }
                set
                {
                    this.shared = value;
                    SetModified();
                }
            }

            private bool? @public;
            public bool? Public
            {
                get
                {
                    return this.@public;
                }
                set
                {
                    this.@public = value;
                    SetModified();
                }
            }

            private BaseBuilder.Member<SqlName> dbLink;
            public SqlName DbLink
            {
                get
                {
                    return this.dbLink.Value;
                }
                set
                {
                    this.dbLink.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DbLink value can't be null."), this);
                }
            }

            public TBuilder GetDbLinkBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.dbLink);
            }

            public void SetDbLinkBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.dbLink.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetDbLinkSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static b => ref b.dbLink);
            }

            private SequenceBuilder<OraDbLinkProperty> propertiesBuilder = null;
            public SequenceBuilder<OraDbLinkProperty> PropertiesBuilder { get { return this.propertiesBuilder ?? (this.propertiesBuilder = base.CreateSequenceBuilder(this.properties)); } }

            private Sequence<OraDbLinkProperty> properties = null;
            public Sequence<OraDbLinkProperty> Properties
            {
                get
                {
                    return this.properties;
                }
                set
                {
                    this.properties = value;
                    SetModified();
                    propertiesBuilder = null;
                }
            }

            private BaseBuilder.Member<SqlUsing> usingClause;
            public SqlUsing UsingClause
            {
                get
                {
                    return this.usingClause.Value;
                }
                set
                {
                    this.usingClause.SetValue(value, this);
                }
            }

            public TBuilder GetUsingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUsing where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.usingClause);
            }

            public SqlUsing.Builder GetUsingClauseBuilder()
            {
                return this.GetUsingClauseBuilder(SqlUsing.Factory);
            }

            public void SetUsingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing
            {
                this.usingClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlUsing> GetUsingClauseSlot()
            {
                return CreateMemberProxy<Builder, SqlUsing>(this, static b => ref b.usingClause);
            }

            #endregion

            [SuppressMessage("Gendarme.Rules.Smells", "AvoidLongParameterListsRule", Justification="Long constructors help enforce validation rules")]
			protected override OraCreateDatabaseLink BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(shared, @public, dbLink.GetValue(), ((BaseBuilder<Sequence<OraDbLinkProperty>>)(propertiesBuilder))?.Build() ?? properties, Option.New(((IBuilder<SqlUsing>)(usingClause.Builder))?.Build() ?? usingClause.Value), CopyTrackerToken);
				}
				
				try
				{
					return OraEmit.Instance.CreateDatabaseLink(dbLink.GetValue(), shared, @public, ((BaseBuilder<Sequence<OraDbLinkProperty>>)(propertiesBuilder))?.Build() ?? properties, ((IBuilder<SqlUsing>)(usingClause.Builder))?.Build() ?? usingClause.Value, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
			
        }

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) 
		{ 
			return OraEmit.Instance.CreateCreateDatabaseLink(ctx.Apply(Create), ctx.Apply(Shared), ctx.Apply(Public), ctx.Apply(Database), ctx.Apply(Link), ctx.Apply(DbLink), ctx.Apply(Properties), ctx.Apply(UsingClause));
		} 
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
		
		private const long uniqueKey = 639276723779999870L;

		private static readonly Nil InitToken;
		
		static OraCreateDatabaseLink() 
		{
			InitToken = OraLanguageServices.InitToken;
		}
		
		public readonly SqlKeyword Create;
		public readonly Option<OraKeyword> Shared;
		public readonly Option<SqlKeyword> Public;
		public readonly SqlKeyword Database;
		public readonly OraKeyword Link;
		public readonly SqlName DbLink;
		public readonly Sequence<OraDbLinkProperty> Properties;
		public readonly Option<SqlUsing> UsingClause;
	}
}
