#nullable disable warnings
#pragma warning disable CS0169

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using PlainAtom = Zenletia.Common.AST.PlainAtom;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.Hv.Sql.Ast 
{
	[ExcludeFromCodeCoverage]
	public partial class HvInsertFromClause : SqlDataManipulationLanguage, IHvAst
	{

		#region Attributes
		public readonly SqlFromClause FromClause;
		public readonly Sequence<SqlInsertStatement> InsertStatements;
		#endregion

		public const string NodeName = "InsertFromClause";

		#region Constructors 

		[ExcludeFromCodeCoverage]
		internal HvInsertFromClause(SqlFromClause fromClause, Sequence<SqlInsertStatement> insertStatements)
			: this(
				  MemberValidation(fromClause, insertStatements) ? fromClause : null,
                  insertStatements,
                  0)
		{
		}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlFromClause fromClause, Sequence<SqlInsertStatement> insertStatements)
		{
			string paramName = 
				fromClause == null ? "FromClause" 
				: insertStatements == null ? "InsertStatements" 
				: null;

			if (paramName != null)
			{
				throw new System.ArgumentNullException(paramName, "HvInsertFromClause must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected HvInsertFromClause(SqlFromClause fromClause, Sequence<SqlInsertStatement> insertStatements, int __filler)
            : base(0 /* Not Used */)
        {
			_ = InitToken;
			this.FromClause = fromClause;
			this.InsertStatements = insertStatements;
		}

		[ExcludeFromCodeCoverage]
		internal HvInsertFromClause(SqlFromClause fromClause, Sequence<SqlInsertStatement> insertStatements, ref LocationInfo locationInfo)
			: this(
				ref locationInfo, 
				MemberValidation(fromClause, insertStatements) ? fromClause : null, 
				insertStatements
			  )
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvInsertFromClause(ref LocationInfo locationInfo, SqlFromClause fromClause, Sequence<SqlInsertStatement> insertStatements)
            : base(ref locationInfo, false)
        {
			_ = InitToken;
			this.FromClause = fromClause;
			this.InsertStatements = insertStatements;
		}

		[ExcludeFromCodeCoverage]
		protected HvInsertFromClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal HvInsertFromClause(Sequence<PlainAtom> text)
            : base(text)
        {
			_ = InitToken;
        }

		[ExcludeFromCodeCoverage]
		protected internal HvInsertFromClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
			_ = InitToken;
        }

		[ExcludeFromCodeCoverage]
		protected HvInsertFromClause(PlainAtom node)
            : base(node)
        {
			_ = InitToken;
        }



		#endregion

		#region AstType

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return HvConstants.InsertFromClause; }
		}

		#endregion
		#region Node methods

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(FromClause);
			}
			else if (index == 1)
			{
				return this.InsertStatements.Fill(ref slot);
			}
			else
			{
				throw new System.ArgumentException("Index out of bounds");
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

		#endregion

		#region Factory

		// A helper class for building and cloning type nodes.
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvInsertFromClause, Builder>
		{
			protected override HvInsertFromClause CreateErrorNode(ref LocationInfo location)
			{
				return new HvInsertFromClause(ref location);
			}

			protected override HvInsertFromClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvInsertFromClause(text);
			}
			
			public override Builder CreateBuilder(HvInsertFromClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<HvInsertFromClause, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		#endregion

		static HvInsertFromClause()
		{
			InitToken = HvLanguageServices.InitToken;
		}

		private static readonly Zenletia.Common.Nil InitToken;

		#region ICopyReplace members 

		[ExcludeFromCodeCoverage]
		public HvInsertFromClause Copy(SqlFromClause fromClause = null, Sequence<SqlInsertStatement> insertStatements = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = HvEmit.Instance.CreateInsertFromClause(fromClause ?? FromClause, insertStatements ?? InsertStatements);

            this.TrackCopy(result, trackerTokenSource);

            return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return HvEmit.Instance.CreateInsertFromClause(
				ctx.Apply(FromClause),
				ctx.Apply(InsertStatements));
		}

		#endregion

		#region Services

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return HvLanguageServices.Instance; }
		}

		#endregion

		private static NodeFactory factory;
		private const long uniqueKey = 639276723729558229L;

		#region Serialization 

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvInsertFromClause>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(HvInsertFromClause node, SerializerContext ctx)
			{ 
				ctx.Write((SqlFromClause) node.FromClause);
				node.InsertStatements.Serialize(ctx);
			}

			protected override HvInsertFromClause CreateObject(SerializerContext ctx)
			{
				return new HvInsertFromClause((SqlFromClause) ctx.Read(),
					Zenletia.Common.AST.Sequence<SqlInsertStatement>.Read(ctx),
					0 /* Not used */);
			}
		}

		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvInsertFromClause>
		{
			
			
			
			private Member<SqlFromClause> fromClause;
			private Sequence<SqlInsertStatement> insertStatements;
		
			private SequenceBuilder<SqlInsertStatement> insertStatementsBuilder;

			public Builder(HvInsertFromClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.fromClause.Value = origin.FromClause;
					this.insertStatements = origin.InsertStatements;
				}
			}


			#region TypeId support 

			public override int TypeId
			{
				get { return HvConstants.InsertFromClause; }
			}
			#endregion

			
			public SqlFromClause FromClause
			{
				get { return fromClause.Value; }
				set { fromClause.SetValue(value ?? throw new System.ArgumentNullException("value", "FromClause value can't be null."), this); }
			}
		
			public TBuilder GetFromClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlFromClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlFromClause, TNode, TBuilder>(factory, ref fromClause);
			}
			
			public SqlFromClause.Builder GetFromClauseBuilder()
			{
				return GetFromClauseBuilder(SqlFromClause.Factory);
			}
			
			public void SetFromClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFromClause
			{
				fromClause.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlFromClause> GetFromClauseSlot()
			{
				return CreateMemberProxy<Builder, SqlFromClause>(this, _ => ref _.fromClause);
			}			
			

			public SequenceBuilder<SqlInsertStatement> InsertStatementsBuilder
			{
				get
				{
					return insertStatementsBuilder ?? (insertStatementsBuilder = CreateSequenceBuilder(insertStatements));
				}
			}
			
			public Sequence<SqlInsertStatement> InsertStatements
			{
				get { return insertStatements; }
				set
				{
					insertStatements = value;
					SetModified();
					insertStatementsBuilder = null;
				}
			}
			
			

			protected override HvInsertFromClause BuildImpl()
			{
				
				if (this.Origin != null)
				{
					return this.Origin.Copy(

						fromClause.Builder?.Build() ?? fromClause.Value,
						this.insertStatementsBuilder?.Build() ?? this.insertStatements,
						this.CopyTrackerToken);
				}

				try
				{
					return HvEmit.Instance.InsertFromClause(
						fromClause.Builder?.Build() ?? fromClause.Value,
						this.insertStatementsBuilder?.Build() ?? this.insertStatements);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}

		#endregion
		
	}
}
