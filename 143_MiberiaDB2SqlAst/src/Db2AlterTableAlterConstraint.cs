/*
 * Represents a DB2 ALTER TABLE alter action on a named constraint as an immutable tree node with
 * four children in a fixed order: Alter, Keyword, ConstraintName and ConstraintAlteration. The
 * internal constructors check that no child is null before assigning, the protected ones assign
 * directly, and the error constructors leave every child unset. GetSlot exposes the children by
 * index for traversal, and Copy and Replace rebuild the node through Db2Emit. The Serializer
 * writes and reads the children in that same order. The Builder gathers every child except Alter
 * before it emits a node or copies one.
 */
namespace Miberia.DB2.Sql.Ast
{
	using System;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;


	#line 56 "..\..\Common\Db2\ast\alter table\alter.xml"
	public class Db2AlterTableAlterConstraint : SqlAlterTableAction, IDb2Ast
	{
		#region Members

		public readonly SqlKeyword Alter;
		public readonly Db2AlterTableAlterKeyword Keyword;
		public readonly SqlName ConstraintName;
		public readonly ISqlConstraintCharacteristics ConstraintAlteration;
		public const string NodeName = "AlterTableAlterConstraint";

		/// <summary>
		/// Copied from Db2LanguageServices.InitToken by the static constructor; every instance
		/// constructor reads it and discards the value.
		/// </summary>
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key to identify the serializer for this node type.
		/// </summary>
		private const long uniqueKey = 639276723739981475L;

		/// <summary>
		/// Validates all four arguments before any assignment, then forwards them to the filler
		/// constructor through the always-true ternary.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2AlterTableAlterConstraint( SqlKeyword alter, Db2AlterTableAlterKeyword keyword, SqlName constraintName, ISqlConstraintCharacteristics constraintAlteration ) : 
				this( MemberValidation(alter, keyword, constraintName, constraintAlteration) ? alter : null,
				 keyword,  constraintName,  constraintAlteration,
				0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword alter, Db2AlterTableAlterKeyword keyword, SqlName constraintName, ISqlConstraintCharacteristics constraintAlteration)
		{
			string name = (alter == null) ? "Alter" : (keyword == null) ? "Keyword" : (constraintName == null) ? "ConstraintName" : (constraintAlteration == null) ? "ConstraintAlteration" : null;

			if( name != null )
				throw new ArgumentNullException(name, "Db2AlterTableAlterConstraint must not contain null members.");

			return true;
		}
	
		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterConstraint( SqlKeyword alter, Db2AlterTableAlterKeyword keyword, SqlName constraintName, ISqlConstraintCharacteristics constraintAlteration, int __filler ) : base(0)
		{
			{ var _ = InitToken; }
			this.Alter = alter;
			this.Keyword = keyword;
			this.ConstraintName = constraintName;
			this.ConstraintAlteration = constraintAlteration;
		}

		[ExcludeFromCodeCoverage]
		internal Db2AlterTableAlterConstraint( SqlKeyword alter, Db2AlterTableAlterKeyword keyword, SqlName constraintName, ISqlConstraintCharacteristics constraintAlteration, ref LocationInfo locationInfo ) : 
				this(ref locationInfo,
					 MemberValidation(alter, keyword, constraintName, constraintAlteration) ? (alter) : null,
					 keyword, constraintName, constraintAlteration)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterConstraint( ref LocationInfo locationInfo, SqlKeyword alter, Db2AlterTableAlterKeyword keyword, SqlName constraintName, ISqlConstraintCharacteristics constraintAlteration ) : 
				base( ref locationInfo, false )
		{
			{ var _ = InitToken; }
			this.Alter = alter;
			this.Keyword = keyword;
			this.ConstraintName = constraintName;
			this.ConstraintAlteration = constraintAlteration;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterConstraint( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError )
		{
			{ var _ = InitToken; }
		}
		
		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableAlterConstraint( Sequence<PlainAtom> text ) : base(text)
		{
			{ var _ = InitToken; }
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableAlterConstraint( ref LocationInfo locationInfo ) : 
				base( ref locationInfo, true )
		{
			{ var _ = InitToken; }
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterConstraint( PlainAtom node ) : base(node)
		{
			{ var _ = InitToken; }
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.AlterTableAlterConstraint; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot )
		{
			switch( index )
			{
				case 0: return slot.Fill( this.Alter );
				case 1: return slot.Fill( this.Keyword );
				case 2: return slot.Fill( this.ConstraintName );
				case 3: return slot.Fill( this.ConstraintAlteration );
				default: throw new ArgumentException( "Index out of bounds" );
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}
		#endregion

		#region Factory

		[ExcludeFromCodeCoverage]
		public static Factory<Db2AlterTableAlterConstraint, Builder> Factory
		{
			get
			{
				// Creates the factory on first access and caches it in the static field.
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2AlterTableAlterConstraint, Builder>
		{
			protected override Db2AlterTableAlterConstraint CreateErrorNode( ref LocationInfo location )
			{
				return new Db2AlterTableAlterConstraint( ref location );
			}

			protected override Db2AlterTableAlterConstraint CreateErrorNode( Sequence<PlainAtom> text )
			{
				return new Db2AlterTableAlterConstraint(text);
			}

			public override Builder CreateBuilder( Db2AlterTableAlterConstraint node )
			{
				return new Db2AlterTableAlterConstraint.Builder(node);
			}
		}
		#endregion

		#region Copy

		[ExcludeFromCodeCoverage]
		public Db2AlterTableAlterConstraint Copy( Db2AlterTableAlterKeyword keyword = null, SqlName constraintName = null, ISqlConstraintCharacteristics constraintAlteration = null, ICopyTrackerTokenSource trackerTokenSource = null )
		{
			var newNode = Db2Emit.Instance.CreateAlterTableAlterConstraint( this.Alter, keyword ?? this.Keyword, constraintName ?? this.ConstraintName, constraintAlteration ?? this.ConstraintAlteration );
			
			base.TrackCopy(newNode, trackerTokenSource);
			
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateAlterTableAlterConstraint(ctx.Apply(this.Alter), ctx.Apply(this.Keyword), ctx.Apply(this.ConstraintName), ctx.Apply(this.ConstraintAlteration));
		}
		#endregion

		#region Language Services

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return Db2LanguageServices.Instance; }
		}
		#endregion

		/// <summary>
		/// Runs once before the type is first used and sets InitToken from Db2LanguageServices.
		/// </summary>
		static Db2AlterTableAlterConstraint()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		#region Serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2AlterTableAlterConstraint>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes the children in slot order; CreateObject reads them back by position, so the
			/// two lists must change together.
			/// </summary>
			protected override void WriteChildren(Db2AlterTableAlterConstraint node, SerializerContext ctx)
			{
				ctx.Write(node.Alter);
				ctx.Write(node.Keyword);
				ctx.Write(node.ConstraintName);
				ctx.Write(node.ConstraintAlteration);
			}

			/// <summary>
			/// Casts each value read to its field type and uses the filler constructor, so null
			/// values read back are not rejected.
			/// </summary>
			protected override Db2AlterTableAlterConstraint CreateObject(SerializerContext ctx)
			{
				return new Db2AlterTableAlterConstraint(
						(SqlKeyword)ctx.Read(), (Db2AlterTableAlterKeyword)ctx.Read(), (SqlName)ctx.Read(), (ISqlConstraintCharacteristics)ctx.Read(), 0
				);
			}
		}
		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2AlterTableAlterConstraint>
		{
			/// <summary>
			/// Holds the three children a builder can set; Alter has no member here and is not
			/// passed to the emit call.
			/// </summary>
			private Member<Db2AlterTableAlterKeyword> keyword;
			private Member<SqlName> constraintName;
			private Member<ISqlConstraintCharacteristics> constraintAlteration;

			/// <summary>
			/// Seeds the members from origin, so children left untouched carry over when building
			/// from an existing node.
			/// </summary>
			public Builder(Db2AlterTableAlterConstraint origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.keyword.Value = origin.Keyword;
					this.constraintName.Value = origin.ConstraintName;
					this.constraintAlteration.Value = origin.ConstraintAlteration;
				}
			}

			public override int TypeId
			{
				get { return Db2Constants.AlterTableAlterConstraint; }
			}

			public Db2AlterTableAlterKeyword Keyword
			{
				get { return this.keyword.Value; }
				// Setting null throws ArgumentNullException, so this property cannot clear the
				// member.
				set { this.keyword.SetValue(value ?? throw new ArgumentNullException("value", "Keyword value can't be null."), this); }
			}

			/// <summary>
			/// Gets a nested builder for Keyword from the given factory through GetBuilder, working
			/// on the member by reference.
			/// </summary>
			public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2AlterTableAlterKeyword where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.keyword);
			}

			public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2AlterTableAlterKeyword
			{
				this.keyword.SetBuilder(builder, this);
			}

			public MemberProxy<Db2AlterTableAlterKeyword> GetKeywordSlot()
			{
				// The ref-returning accessor makes the proxy act on this builder's own keyword
				// field.
				return CreateMemberProxy<Builder, Db2AlterTableAlterKeyword>(this, _ => ref _.keyword);
			}

			public SqlName ConstraintName
			{
				get { return this.constraintName.Value; }
				set { this.constraintName.SetValue(value ?? throw new ArgumentNullException("value", "ConstraintName value can't be null."), this); }
			}

			public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.constraintName);
			}

			public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.constraintName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetConstraintNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, _ => ref _.constraintName);
			}

			public ISqlConstraintCharacteristics ConstraintAlteration
			{
				get { return this.constraintAlteration.Value; }
				set { this.constraintAlteration.SetValue(value ?? throw new ArgumentNullException("value", "ConstraintAlteration value can't be null."), this); }
			}

			public TBuilder GetConstraintAlterationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlConstraintCharacteristics where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.constraintAlteration);
			}

			public void SetConstraintAlterationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlConstraintCharacteristics
			{
				this.constraintAlteration.SetBuilder(builder, this);
			}

			public MemberProxy<ISqlConstraintCharacteristics> GetConstraintAlterationSlot()
			{
				return CreateMemberProxy<Builder, ISqlConstraintCharacteristics>(this, _ => ref _.constraintAlteration);
			}

			/// <summary>
			/// With an origin, the current member values go to Copy, whose null-coalescing keeps
			/// the origin's child wherever a value is null. Without an origin, the three values and
			/// the comments go to Db2Emit, and an ArgumentNullException from that call is rethrown
			/// through GetMissingMemberException.
			/// </summary>
			protected override Db2AlterTableAlterConstraint BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(this.keyword.GetValue(), this.constraintName.GetValue(), this.constraintAlteration.GetValue(), this.CopyTrackerToken);
				try
				{
					return Db2Emit.Instance.AlterTableAlterConstraint(this.keyword.GetValue(), this.constraintName.GetValue(), this.constraintAlteration.GetValue(), this.Comments);
				}
				catch (ArgumentNullException exc)
				{
					throw this.GetMissingMemberException(exc);
				}
			}
    	}
		#endregion
	}
}
