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


namespace Miberia.Transact.Sql.Ast
{
    public class TSqlExternalNameOption : SqlCompound, ITSqlAst
    {
        public const string NodeName = "ExternalNameOption";
        public readonly SqlKeyword External;
        public readonly SqlKeyword Name;
        public readonly SqlName FullyQualifiedName;

		private static readonly Nil InitToken = TSqlLanguageServices.InitToken;



		// Constructor for member assignment
		[ExcludeFromCodeCoverage]
		internal  TSqlExternalNameOption( SqlKeyword external, SqlKeyword name, SqlName fullyQualifiedName ) : this( MemberValidation(external, name, fullyQualifiedName ) ? external: default, name, fullyQualifiedName, 0) {}

		// Validates that no member is null
		[ExcludeFromCodeCoverage]
		private static bool  MemberValidation( SqlKeyword external, SqlKeyword name, SqlName fullyQualifiedName )
		{
			// Evaluated as an argument to this(...), so a null member throws before any field is
			// assigned. Only the first null is reported, checked in order External, Name,
			// FullyQualifiedName.
			string invalid =
                external == null ? "External" :
                name == null ? "Name" :
                fullyQualifiedName == null ? "FullyQualifiedName" :
				null;

			if (invalid != null)
			{
				throw new ArgumentNullException(invalid, "TSqlExternalNameOption must not contain null members.");
			}
			return true;
		}

		// Full constructor chain
		[ExcludeFromCodeCoverage]
		protected  TSqlExternalNameOption( SqlKeyword external, SqlKeyword name, SqlName fullyQualifiedName, int __filler) : base(0)
		{
			// Reads the static field so static initialization from TSqlLanguageServices.InitToken
			// has happened before the node is used.
			_ = InitToken;
			External = external;
			Name = name;
			FullyQualifiedName = fullyQualifiedName;

		}

		// Constructor for member assignment with LocationInfo as a ref parameter
		[ExcludeFromCodeCoverage]
		internal  TSqlExternalNameOption( SqlKeyword external, SqlKeyword name, SqlName fullyQualifiedName, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(external, name, fullyQualifiedName ) ? external: default, name, fullyQualifiedName) {}

		// Main constructor with LocationInfo
		[ExcludeFromCodeCoverage]
		protected  TSqlExternalNameOption(ref LocationInfo locationInfo, SqlKeyword external, SqlKeyword name, SqlName fullyQualifiedName) : base(ref locationInfo, false)
		{
			_ = InitToken;
			External = external;
			Name = name;
			FullyQualifiedName = fullyQualifiedName;

		}

		// Error node constructor with LocationInfo
		[ExcludeFromCodeCoverage]
		protected  TSqlExternalNameOption( ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError) { _= InitToken; }

		// General error node constructor
		[ExcludeFromCodeCoverage]
		internal protected  TSqlExternalNameOption( Sequence<PlainAtom> text ) : base(text) { _= InitToken; }

		// General error node constructor with ref LocationInfo
		[ExcludeFromCodeCoverage]
		internal protected  TSqlExternalNameOption( ref LocationInfo locationInfo ) : base(ref locationInfo, true) { _= InitToken; }


		// Constructor used for node promotion/wrapping
		[ExcludeFromCodeCoverage]
		protected TSqlExternalNameOption( PlainAtom node ) : base( node ){ _ = InitToken; }



		[ExcludeFromCodeCoverage]
		protected override int AstType => TSqlConstants.ExternalNameOption;




		/// <summary>
		/// Slot order External, Name, FullyQualifiedName must agree with SlotCount. Other indices
		/// throw.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) =>
			index switch
			{
				0 => slot.Fill(External),
				1 => slot.Fill(Name),
				2 => slot.Fill(FullyQualifiedName),
				_ => throw new ArgumentException("Index out of bounds"),
			};



		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;




		[ExcludeFromCodeCoverage]
		public static Factory<TSqlExternalNameOption, Builder> Factory =>
			factory ?? (factory = new NodeFactory());
		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlExternalNameOption, Builder>
		{

			protected override TSqlExternalNameOption CreateErrorNode(ref LocationInfo location) =>
				new TSqlExternalNameOption(ref location);

			protected override TSqlExternalNameOption CreateErrorNode(Sequence<PlainAtom> text) =>
				new TSqlExternalNameOption(text);

			public override Builder CreateBuilder(TSqlExternalNameOption node) =>
				new Builder(node);
		}


		/// <summary>
		/// Creates a copy of this instance with some values replaced.
		/// If a parameter is not explicitly set (i.e. the parameter's value is `default`),
		/// then the value of the corresponding member of the new instance will be a copy of this instance's corresponding member.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlExternalNameOption Copy( SqlName fullyQualifiedName = default, ICopyTrackerTokenSource trackerTokenSource = default )
		{
			var newTree = TSqlEmit.Instance.CreateExternalNameOption( External, Name, fullyQualifiedName ?? FullyQualifiedName );
			TrackCopy( newTree, trackerTokenSource );
			return newTree;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace( ReplacerContext ctx ) =>
			TSqlEmit.Instance.CreateExternalNameOption( ctx.Apply( External ), ctx.Apply( Name ), ctx.Apply( FullyQualifiedName ) );





		// Export the serializer as a MEF component, part of the Serialization framework
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlExternalNameOption>
		{
			/// <summary>
			/// Must stay stable and distinct from every other serializer key, or stored data cannot
			/// be matched back to this type.
			/// </summary>
			public override long Key => uniqueKey;



		protected override void WriteChildren( TSqlExternalNameOption node, SerializerContext ctx )
			{
				// Must be written in the same order CreateObject reads: External, Name,
				// FullyQualifiedName.
				ctx.Write( node.External );
				ctx.Write( node.Name );
				ctx.Write( node.FullyQualifiedName );
			}

			protected override TSqlExternalNameOption CreateObject( SerializerContext ctx ) =>
				new TSqlExternalNameOption( (SqlKeyword) ctx.Read(),  (SqlKeyword) ctx.Read(),  (SqlName) ctx.Read(), 0 );
		}

		// This is used as the key for serializing this compound node
		private const long uniqueKey = 639276723842147966L;


		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TSqlLanguageServices.Instance;


		/// <summary>
		/// A mutable class used as a builder for <see cref="TSqlExternalNameOption"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlExternalNameOption>
		{
			/// <summary>
			/// The only editable member. Both keywords come from Origin or from TSqlEmit.
			/// </summary>
			private BaseBuilder.Member<SqlName> fullyQualifiedName;

			public Builder( TSqlExternalNameOption origin = null ) : base( origin )
			{
				if (!(origin is null))
				{
					fullyQualifiedName.Value = origin.FullyQualifiedName;
				}
			}

			public override int TypeId => TSqlConstants.ExternalNameOption;

			public SqlName FullyQualifiedName
			{
				get { return fullyQualifiedName.Value; }
				// Null is refused, so the value is null only when it was never assigned.
				set { fullyQualifiedName.SetValue(value ?? throw new ArgumentNullException("value", "FullyQualifiedName value can't be null." ), this); }
			}

			public TBuilder GetFullyQualifiedNameBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
				GetBuilder( factory, ref fullyQualifiedName );
			public void SetFullyQualifiedNameBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SqlName =>
				fullyQualifiedName.SetBuilder( builder, this );
			public MemberProxy<SqlName> GetFullyQualifiedNameSlot() =>
				CreateMemberProxy<Builder, SqlName>( this, builder => ref builder.fullyQualifiedName );

			protected override TSqlExternalNameOption BuildImpl()
			{
				if (!(Origin is null))
				{	// This builder was created from an existing node, and will be used to create a modified copy of the Origin.
					return Origin.Copy(
						fullyQualifiedName.GetValue(),
						CopyTrackerToken
					);
				}
				else
				{	// This builder was created with its default constructor, and will be used to create a new node.
					try
					{
						// Unlike the copy path, this passes the builder's Comments to the new
						// node.
						return TSqlEmit.Instance.ExternalNameOption(
							fullyQualifiedName.GetValue(),
							Comments
						);
					}
					catch (ArgumentNullException ex)
					{
						// An unset FullyQualifiedName surfaces as an ArgumentNullException and is
						// turned into a missing-member error.
						throw GetMissingMemberException( ex );
					}
				}
			}
		}

	}
}
