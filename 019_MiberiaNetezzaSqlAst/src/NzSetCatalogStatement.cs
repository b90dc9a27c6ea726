using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Constants = Miberia.Netezza.Sql.Ast.NzConstants;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Netezza.Sql.Ast
{
	/// <summary>
	/// Represents SQL SET CATALOG statement
	/// <para>
	/// Inherited members from <see cref="SqlStat"/>:
	/// </para>
	/// <inheritdoc cref="SqlStat" path="/node()"/>
	/// </summary>
	[GrammarElement("SET CATALOG", true, false)]
	[Category("Statement")]
	public class NzSetCatalogStatement : SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement, ISqlUse
	{
		/// <summary>
		/// Represents SQL SET CATALOG statement
		/// </summary>
		public readonly SqlKeyword Set;

		/// <summary>
		/// Represents SQL SET CATALOG statement
		/// </summary>
		public readonly SqlKeyword Catalog;

		/// <summary>
		/// Represents SQL SET CATALOG statement
		/// </summary>
		public readonly SqlName Name;

		/// <summary>
		/// Name of this node kind.
		/// </summary>
		public const string NodeName = "SetCatalogStatement";

		/// <inheritdoc/>
		public string CodeUnitCategory
		{
			// Groups this statement with other session control statements in assessment reports.
			get { return "SESSION / BATCH CONTROL"; }
		}

		/// <inheritdoc/>
		public ISqlName GetContextName()
		{
			// The catalog name is reported as the context that this statement switches to.
			return Name;
		}
		/// <inheritdoc/>
		public ElementKind GetElementKind()
		{
			return ElementKind.SetCatalog;
		}

		#region Constructors

		/// <inheritdoc cref="NzSetCatalogStatement"/>
		/// <inheritdoc cref="NzSetCatalogStatement" path="//members[@name=&quot;Set&quot;]/param" />
		/// <inheritdoc cref="NzSetCatalogStatement" path="//members[@name=&quot;Catalog&quot;]/param" />
		/// <inheritdoc cref="NzSetCatalogStatement" path="//members[@name=&quot;Name&quot;]/param" />
		/// <exception cref="System.ArgumentNullException">
		/// Is thrown when one or more arguments are null. All Ast nodes must have non-null child nodes, use <see cref="NzEmit.Identifier(string,string,StatementCommentGroup)"/>
		/// instead.
		/// </exception>
		[ExcludeFromCodeCoverage]
		internal NzSetCatalogStatement(
			SqlKeyword @set, SqlKeyword catalog, SqlName name)
				: this(MemberValidation(@set, catalog, name) ? @set : null, catalog, name, 0)
		{
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword @set, SqlKeyword catalog, SqlName name)
		{
			// Checks Set, Catalog, then Name, and reports only the first null one.
			string argumentNullMember = @set == null
				? nameof(Set)
				: catalog == null
					? nameof(Catalog)
					: name == null
						? nameof(Name)
						: null;
			if (argumentNullMember != null)
				throw new ArgumentNullException(argumentNullMember,
				"NzSetCatalogStatement must not contain null members.");

			// Always true; lets validation run inside a constructor initializer before the filler
			// constructor assigns fields.
			return true;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected NzSetCatalogStatement(SqlKeyword @set, SqlKeyword catalog, SqlName name, int __filler)
			: base(0)
		{
			// Forces static initialization of the language services before the fields are set.
			Nil __test = InitToken;

			Set = @set;
			Catalog = catalog;
			Name = name;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		internal NzSetCatalogStatement(SqlKeyword @set, SqlKeyword catalog, SqlName name, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@set, catalog, name) ? @set : null, catalog, name)
		{
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected NzSetCatalogStatement(ref LocationInfo locationInfo, SqlKeyword @set, SqlKeyword catalog, SqlName name)
			: base(ref locationInfo, false)
		{
			Nil __test = InitToken;

			Set = @set;
			Catalog = catalog;
			Name = name;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected NzSetCatalogStatement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		    Nil __test = InitToken;
		}
		
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected internal NzSetCatalogStatement(Sequence<PlainAtom> text)
			: base(text)
		{
		    Nil __test = InitToken;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected internal NzSetCatalogStatement(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		    Nil __test = InitToken;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected NzSetCatalogStatement(PlainAtom node)
			: base(node)
		{
		    Nil __test = InitToken;
		}
#endregion

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Constants.SetCatalogStatement; } }

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order must match the serializer and constructor order: Set, Catalog, Name.
			switch (index)
			{
				case 0: return slot.Fill(Set);
				case 1: return slot.Fill(Catalog);
				case 2: return slot.Fill(Name);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		static readonly Nil InitToken;

		static NodeFactory factory;
		
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		public static Factory<NzSetCatalogStatement, Builder> Factory
		{
			get
			{
				// Lazily created without a lock; a duplicate factory from a race has no effect on
				// behaviour.
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		public NzSetCatalogStatement Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only the name can change in a copy; both keywords are carried over from this node.
			var copy = NzEmit.Instance.CreateSetCatalogStatement(Set, Catalog, name ?? Name);
			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return NzEmit.Instance.CreateSetCatalogStatement(ctx.Apply(Set), ctx.Apply(Catalog), ctx.Apply(Name));
		}

		static NzSetCatalogStatement()
		{
			InitToken = NzLanguageServices.InitToken;
		}

		private class NodeFactory : Factory<NzSetCatalogStatement, Builder>
		{
			[ExcludeFromCodeCoverage]
			protected override NzSetCatalogStatement CreateErrorNode(ref LocationInfo location)
			{
				return new NzSetCatalogStatement(ref location);
			}
			[ExcludeFromCodeCoverage]
			protected override NzSetCatalogStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new NzSetCatalogStatement(text);
			}
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(NzSetCatalogStatement node)
			{
				return new Builder(node);
			}
		}
		
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return NzLanguageServices.Instance; } }
		
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<NzSetCatalogStatement>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(NzSetCatalogStatement node, SerializerContext ctx)
			{
				// Write order must stay in step with the read order in CreateObject.
				ctx.Write(node.Set);
				ctx.Write(node.Catalog);
				ctx.Write(node.Name);
			}

			protected override NzSetCatalogStatement CreateObject(SerializerContext ctx)
			{
				// Reads children in written order and bypasses null validation through the filler
				// constructor.
				return new NzSetCatalogStatement((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}
		
		/// <summary>
		/// Key of this node kind in serialized data; it must stay stable and unique.
		/// </summary>
		const long uniqueKey = 639276723820762302L;
		
		/// <summary>
		/// Creates NzSetCatalogStatement instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<NzSetCatalogStatement>
		{
			/// <summary>
			/// The keywords have no builder members; the emitter supplies them when building a new
			/// statement.
			/// </summary>
			Member<SqlName> name;
			
			/// <summary>
			/// For internal use only.
			/// </summary>
			/// <param name="origin">For internal use only.</param>
			public Builder(NzSetCatalogStatement origin = null) : base(origin)
			{
				// A builder without an origin starts with no name, and Build reports it as
				// missing.
				if (origin == null) return;

				name.Value = origin.Name;
			}
			
			/// <internalonly/>
			public override int TypeId { get { return Constants.SetCatalogStatement; } }
			
			
			/// <inheritdoc cref="NzSetCatalogStatement" path="//members[@name=&quot;Name&quot;]/param" />
			/// <exception cref="ArgumentNullException">Thrown when assigning a null value.</exception>
			public SqlName Name
			{
				get { return name.Value; }
				set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
			}
			
			/// <summary>
			/// Gets the builder associated to the Name member
			/// </summary>
			/// <param name="factory">A builder factory used to create a new builder, in case the member has not yet one.</param>
			/// <exception cref="ArgumentNullException">Thrown when the specified factory is null.</exception>
			/// <exception cref="ArgumentException">Thrown when the AST associated to the builder's member has no builder.</exception>
			/// <exception cref="AstException">Thrown when the factory returns a null builder, or when the factory and the member result in a builder already being associated to this AST.</exception>
			/// <seealso cref="Name" />
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref name);
			}

			/// <summary>
			/// Sets the builder and its nested builders to be associated to the Name member.
			/// </summary>
			/// <exception cref="ArgumentNullException">Thrown when <paramref name="builder"/> is null.</exception>
			/// <exception cref="AstException">Thrown when the builder is already set to another AST.</exception>
			/// <seealso cref="Name" />
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
			{
				name.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// For internal use only.
			/// </summary>
			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, b => ref b.name);
			}

			/// <internalonly/>
			protected override NzSetCatalogStatement BuildImpl()
			{
				// With an origin, an unset name keeps the original's name rather than failing.
				if (Origin != null) return Origin.Copy(name.GetValue(), CopyTrackerToken);
				try
				{
					return NzEmit.Instance.SetCatalogStatement(name.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					// Converts the emitter's null-argument failure into a missing-member error for
					// the builder.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
