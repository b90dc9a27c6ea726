using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;



namespace Miberia.Transact.Sql.Ast
{
    [CategoryAttribute("Common Clause",true, false)]
    [GrammarElementAttribute("EXECUTE AS CLAUSE",true, false)]
    public class TSqlExecuteOption : SqlCompound, ISqlRoutineCharacteristic, ITSqlAst, ISqlCodeUnit
    {
        public const string NodeName = "ExecuteOption";
        public readonly SqlExecuteExecKeyword Execute;
        public readonly SqlKeyword Aas;
        public readonly SqlExpr Clause;

		private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

		public string CodeUnitCategory => "DML";

		public ElementKind GetElementKind()
		{
			return ElementKind.Execute;
		}



		// Constructor for member assignment
		[ExcludeFromCodeCoverage]
		internal  TSqlExecuteOption( SqlExecuteExecKeyword execute, SqlKeyword aas, SqlExpr clause ) : this( MemberValidation(execute, aas, clause ) ? execute: default, aas, clause, 0) {}

		// Validates that no member is null
		[ExcludeFromCodeCoverage]
		private static bool  MemberValidation( SqlExecuteExecKeyword execute, SqlKeyword aas, SqlExpr clause )
		{
			// Evaluated as an argument to this(...), so a null member throws before the chained
			// constructor runs and before any field is assigned. The ternary always yields
			// execute, because this returns true or throws.
			string invalid =
                execute == null ? "Execute" :
                aas == null ? "Aas" :
                clause == null ? "Clause" :
				null;

			if (invalid != null)
			{
				throw new ArgumentNullException(invalid, "TSqlExecuteOption must not contain null members.");
			}
			return true;
		}

		// Full constructor chain
		[ExcludeFromCodeCoverage]
		protected  TSqlExecuteOption( SqlExecuteExecKeyword execute, SqlKeyword aas, SqlExpr clause, int __filler) : base(0)
		{
			// Reads the static field so this type's static initializer, which reads
			// TSqlLanguageServices.InitToken, has run before any node exists.
			_ = InitToken;
			Execute = execute;
			Aas = aas;
			Clause = clause;

		}

		// Constructor for member assignment with LocationInfo as a ref parameter
		[ExcludeFromCodeCoverage]
		internal  TSqlExecuteOption( SqlExecuteExecKeyword execute, SqlKeyword aas, SqlExpr clause, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(execute, aas, clause ) ? execute: default, aas, clause) {}

		// Main constructor with LocationInfo
		[ExcludeFromCodeCoverage]
		protected  TSqlExecuteOption(ref LocationInfo locationInfo, SqlExecuteExecKeyword execute, SqlKeyword aas, SqlExpr clause) : base(ref locationInfo, false)
		{
			_ = InitToken;
			Execute = execute;
			Aas = aas;
			Clause = clause;

		}

		// Error node constructor with LocationInfo
		[ExcludeFromCodeCoverage]
		protected  TSqlExecuteOption( ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError) { _= InitToken; }

		// General error node constructor
		[ExcludeFromCodeCoverage]
		internal protected  TSqlExecuteOption( Sequence<PlainAtom> text ) : base(text) { _= InitToken; }

		// General error node constructor with ref LocationInfo
		[ExcludeFromCodeCoverage]
		internal protected  TSqlExecuteOption( ref LocationInfo locationInfo ) : base(ref locationInfo, true) { _= InitToken; }


		// Constructor used for node promotion/wrapping
		[ExcludeFromCodeCoverage]
		protected TSqlExecuteOption( PlainAtom node ) : base( node ){ _ = InitToken; }



		[ExcludeFromCodeCoverage]
		protected override int AstType => TSqlConstants.ExecuteOption;




		/// <summary>
		/// Slot indices 0..2 follow the field order Execute, Aas, Clause and must stay in step with
		/// SlotCount. Any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) =>
			index switch
			{
				0 => slot.Fill(Execute),
				1 => slot.Fill(Aas),
				2 => slot.Fill(Clause),
				_ => throw new ArgumentException("Index out of bounds"),
			};



		/// <summary>
		/// Must equal the number of cases GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;




		[ExcludeFromCodeCoverage]
		public static Factory<TSqlExecuteOption, Builder> Factory =>
			factory ?? (factory = new NodeFactory());
		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlExecuteOption, Builder>
		{

			protected override TSqlExecuteOption CreateErrorNode(ref LocationInfo location) =>
				new TSqlExecuteOption(ref location);

			protected override TSqlExecuteOption CreateErrorNode(Sequence<PlainAtom> text) =>
				new TSqlExecuteOption(text);

			public override Builder CreateBuilder(TSqlExecuteOption node) =>
				new Builder(node);
		}


		/// <summary>
		/// Creates a copy of this instance with some values replaced.
		/// If a parameter is not explicitly set (i.e. the parameter's value is `default`),
		/// then the value of the corresponding member of the new instance will be a copy of this instance's corresponding member.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlExecuteOption Copy( SqlExpr clause = default, ICopyTrackerTokenSource trackerTokenSource = default )
		{
			var newTree = TSqlEmit.Instance.CreateExecuteOption( Execute, Aas, clause ?? Clause );
			// Links the new tree to this node, using the given token source if there is one.
			TrackCopy( newTree, trackerTokenSource );
			return newTree;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace( ReplacerContext ctx ) =>
			TSqlEmit.Instance.CreateExecuteOption( ctx.Apply( Execute ), ctx.Apply( Aas ), ctx.Apply( Clause ) );





		// Export the serializer as a MEF component, part of the Serialization framework
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlExecuteOption>
		{
			/// <summary>
			/// The key is written with the data and must stay fixed and unique among serializers,
			/// or stored trees can no longer be matched to this type.
			/// </summary>
			public override long Key => uniqueKey;



		protected override void WriteChildren( TSqlExecuteOption node, SerializerContext ctx )
			{
				// The write order must match the read order in CreateObject: Execute, Aas, Clause.
				ctx.Write( node.Execute );
				ctx.Write( node.Aas );
				ctx.Write( node.Clause );
			}

			protected override TSqlExecuteOption CreateObject( SerializerContext ctx ) =>
				new TSqlExecuteOption( (SqlExecuteExecKeyword) ctx.Read(),  (SqlKeyword) ctx.Read(),  (SqlExpr) ctx.Read(), 0 );
		}

		// This is used as the key for serializing this compound node
		private const long uniqueKey = 639276723842146777L;


		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TSqlLanguageServices.Instance;


		/// <summary>
		/// A mutable class used as a builder for <see cref="TSqlExecuteOption"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlExecuteOption>
		{
			/// <summary>
			/// Only Clause is editable here. Execute and Aas come from Origin on a copy, or from
			/// TSqlEmit on a new node.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> clause;

			public Builder( TSqlExecuteOption origin = null ) : base( origin )
			{
				if (!(origin is null))
				{
					clause.Value = origin.Clause;
				}
			}

			public override int TypeId => TSqlConstants.ExecuteOption;

			public SqlExpr Clause
			{
				get { return clause.Value; }
				// Null is rejected here, so Clause is null only if it was never set.
				set { clause.SetValue(value ?? throw new ArgumentNullException("value", "Clause value can't be null." ), this); }
			}

			public TBuilder GetClauseBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
				GetBuilder( factory, ref clause );
			public void SetClauseBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SqlExpr =>
				clause.SetBuilder( builder, this );
			public MemberProxy<SqlExpr> GetClauseSlot() =>
				CreateMemberProxy<Builder, SqlExpr>( this, builder => ref builder.clause );

			protected override TSqlExecuteOption BuildImpl()
			{
				if (!(Origin is null))
				{	// This builder was created from an existing node, and will be used to create a modified copy of the Origin.
					return Origin.Copy(
						clause.GetValue(),
						CopyTrackerToken
					);
				}
				else
				{	// This builder was created with its default constructor, and will be used to create a new node.
					try
					{
						// Comments gathered on the builder are passed only when building a new
						// node. The copy path does not pass them.
						return TSqlEmit.Instance.ExecuteOption(
							clause.GetValue(),
							Comments
						);
					}
					catch (ArgumentNullException ex)
					{
						// A Clause that was never set shows up as an ArgumentNullException and is
						// rethrown as a missing-member error.
						throw GetMissingMemberException( ex );
					}
				}
			}
		}

	}
}
