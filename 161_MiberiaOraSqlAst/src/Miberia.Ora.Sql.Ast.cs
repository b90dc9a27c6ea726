/*
 * Defines the Oracle-dialect syntax tree node for an out-of-line foreign key constraint, plus its
 * abstract base. The node holds an optional constraint name, a required referential definition and
 * an optional constraint state. Instances are created through OraEmit, through the nested Builder,
 * or by the Serializer when reading. Copy, Replace and Builder.BuildImpl all produce new nodes
 * instead of changing existing ones. The slot order, the serializer's write and read order, and
 * the constructor parameter order all follow the same sequence: name, referential definition,
 * state.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System;
	using System.Collections.Immutable;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;
	using System.ComponentModel.Composition;
	using Miberia.AnsiSql.AST;

	#region OraOutOfLineRefConstraint
	public abstract partial class OraOutOfLineRefConstraint: SqlTableElement, IOraAst
	{
		public const string NodeName = "OutOfLineRefConstraint";
		static readonly Nil InitToken = OraLanguageServices.InitToken;
		#region Constructors
	




		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraOutOfLineRefConstraint(int __filler)
		: base(0)
		{
			// Reading the static field makes sure this class's static initializer has run, and
			// that initializer reads OraLanguageServices.InitToken, so the language services are
			// initialized before any node exists. Each constructor below repeats this for the same
			// reason.
			_ = InitToken;
		}



		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraOutOfLineRefConstraint(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}



		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraOutOfLineRefConstraint(Sequence<PlainAtom> text)
		: base(text)
		{
			_ = InitToken;
		}



		/// <summary>
		/// Error-node constructor: it always passes isError as true to the base.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraOutOfLineRefConstraint(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
			_ = InitToken;
		}



		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraOutOfLineRefConstraint(PlainAtom node)
		: base(node)
		{
			_ = InitToken;
		}

		#endregion Constructors






		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
	}
	#endregion OraOutOfLineRefConstraint


	#region OraForeignKeyConstraint
	/// <summary>
	/// The referential definition is the only member that must not be null; the name and state are
	/// Option values that may be empty.
	/// </summary>
	public class OraForeignKeyConstraint: OraOutOfLineRefConstraint, ISqlWrappedTableConstraintElement
	{
		public readonly Option<SqlConstraintNameDefinition> ConstraintName;
		public readonly SqlReferentialConstraintDefinition ReferentialConstraint;
		public readonly Option<OraConstraintState> State;
		public const string NodeName = "ForeignKeyConstraint";
		static readonly Nil InitToken;
		static NodeFactory factory;

		/// <summary>
		/// Callers that handle wrapped table constraints get the plain referential definition,
		/// without the Oracle name or state.
		/// </summary>
		public SqlTableConstraint GetWrappedTableConstraint()
		{
			return this.ReferentialConstraint;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlReferentialConstraintDefinition referentialConstraint)
		{
			var __argumentName =
				referentialConstraint == null ? "ReferentialConstraint" : null;
			if (__argumentName != null)
			throw new ArgumentNullException(__argumentName, "OraForeignKeyConstraint must not contain null members.");

			return true;
		}
		#region Constructors
	


		/// <summary>
		/// Chains to the filler constructor after checking that the referential definition is not
		/// null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraForeignKeyConstraint(Option<SqlConstraintNameDefinition> constraintName, SqlReferentialConstraintDefinition referentialConstraint, Option<OraConstraintState> state) : this(MemberValidation(referentialConstraint) ? constraintName : default, referentialConstraint, state, 0) { }

		/// <summary>
		/// Chains to the location constructor, which passes isError as false, after the same null
		/// check.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraForeignKeyConstraint(Option<SqlConstraintNameDefinition> constraintName, SqlReferentialConstraintDefinition referentialConstraint, Option<OraConstraintState> state, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(referentialConstraint) ? constraintName : default, referentialConstraint, state) { }

		/// <summary>
		/// The unused int parameter only tells this overload apart from the others. This overload
		/// does no null check, so callers such as the Serializer must pass valid members
		/// themselves.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraForeignKeyConstraint(
			Option<SqlConstraintNameDefinition> constraintName,
			SqlReferentialConstraintDefinition referentialConstraint,
			Option<OraConstraintState> state,
			int __filler)
		: base(0)
		{
			this.ConstraintName = constraintName;
			this.ReferentialConstraint = referentialConstraint;
			this.State = state;
		}



		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraForeignKeyConstraint(ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> constraintName, SqlReferentialConstraintDefinition referentialConstraint, Option<OraConstraintState> state)
		: base(ref locationInfo, false)
		{
			this.ConstraintName = constraintName;
			this.ReferentialConstraint = referentialConstraint;
			this.State = state;
		}



		/// <summary>
		/// Error and text-based constructors leave ReferentialConstraint null and both Options at
		/// their defaults.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraForeignKeyConstraint(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}



		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraForeignKeyConstraint(Sequence<PlainAtom> text)
		: base(text)
		{
		}



		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraForeignKeyConstraint(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}



		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraForeignKeyConstraint(PlainAtom node)
		: base(node)
		{
		}

		#endregion Constructors






		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.ForeignKeyConstraint; } }



		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			case 0: return ConstraintName.Fill(ref slot);
			case 1: return slot.Fill(this.ReferentialConstraint);
			case 2: return State.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
			}
		}



		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }






		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<OraForeignKeyConstraint, Builder> Factory
		{
			// Created lazily on first access and then reused.
			get { return factory ?? (factory = new NodeFactory()); }
		}






		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraForeignKeyConstraint Copy(
			Option<SqlConstraintNameDefinition>? constraintName = null,
			SqlReferentialConstraintDefinition referentialConstraint = null,
			Option<OraConstraintState>? state = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var __result = OraEmit.Instance.CreateForeignKeyConstraint(
				constraintName ?? this.ConstraintName,
				referentialConstraint ?? this.ReferentialConstraint,
				state ?? this.State);

			// Records that the result was copied from this node, using the optional token source.
			base.TrackCopy(__result, trackerTokenSource);
			return __result;
		}



		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to each child in slot order and builds a new node from
			// the results.
			return OraEmit.Instance.CreateForeignKeyConstraint(
				ctx.Apply(this.ConstraintName),
				ctx.Apply(this.ReferentialConstraint),
				ctx.Apply(this.State));
		}



		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}

		/// <summary>
		/// An explicit static constructor means the type is initialized on first use of any of its
		/// static or instance members.
		/// </summary>
		static OraForeignKeyConstraint()
		{
			InitToken = OraLanguageServices.InitToken;
		}




		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraForeignKeyConstraint, Builder> 
		{

			protected override OraForeignKeyConstraint CreateErrorNode(ref LocationInfo location)
			{
				return new OraForeignKeyConstraint(ref location);
			}



			protected override OraForeignKeyConstraint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraForeignKeyConstraint(text);
			}



			public override Builder CreateBuilder(OraForeignKeyConstraint node)
			{
				return new Builder(node);
			}
		}
		#region Serialization
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraForeignKeyConstraint>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order here must match the read order in CreateObject: name, referential
			/// definition, state.
			/// </summary>
			protected override void WriteChildren(OraForeignKeyConstraint node, SerializerContext ctx)
			{
				node.ConstraintName.Serialize(ctx);
				ctx.Write(node.ReferentialConstraint); 
				node.State.Serialize(ctx);
			}



			protected override OraForeignKeyConstraint CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so a deserialized node does not go through
				// MemberValidation.
				return new OraForeignKeyConstraint(
				Option<SqlConstraintNameDefinition>.Read(ctx),
				(SqlReferentialConstraintDefinition)ctx.Read(),
				Option<OraConstraintState>.Read(ctx),
				0);
			}
		}
		#endregion

		const long uniqueKey = 639276723778336234L;
		#region Builder
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraForeignKeyConstraint>
		{
			#region Members
			Member<SqlConstraintNameDefinition> constraintName;
			Member<SqlReferentialConstraintDefinition> referentialConstraint;
			Member<OraConstraintState> state;
			#endregion
			public Builder(OraForeignKeyConstraint origin = null) : base(origin)
			{
				// Only Option values that are present are copied. The referential definition is
				// always copied.
				if(origin != null)
				{
					if(origin.ConstraintName.HasValue)
					{
						this.constraintName.Value = origin.ConstraintName.Value;
					}
					this.referentialConstraint.Value = origin.ReferentialConstraint;
					if(origin.State.HasValue)
					{
						this.state.Value = origin.State.Value;
					}
				}
			}
			#region Builder Members
			public override int TypeId
			{
				get { return OraConstants.ForeignKeyConstraint; }
			}
			#region ConstraintName Member
			public SqlConstraintNameDefinition ConstraintName
			{
				get
				{
					return this.constraintName.Value;
				}
				set
				{
					// Null is accepted here; unlike ReferentialConstraint, this setter does not
					// reject it.
					this.constraintName.SetValue(value, this);
				}
			}

			public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlConstraintNameDefinition
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return base.GetBuilder(factory, ref constraintName);
			}

			public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlConstraintNameDefinition
			{
				constraintName.SetBuilder(builder,this);
			}

			public MemberProxy<SqlConstraintNameDefinition> GetConstraintNameSlot()
			{
				return CreateMemberProxy(this, static builder=> ref builder.constraintName);
			}

			#endregion
			#region ReferentialConstraint Member
			public SqlReferentialConstraintDefinition ReferentialConstraint
			{
				get
				{
					return this.referentialConstraint.Value;
				}
				set
				{
					// Rejects null at once instead of waiting until Build.
					this.referentialConstraint.SetValue(
						value ?? throw new ArgumentNullException("value", "ReferentialConstraint value can't be null."), this);
				}
			}

			public TBuilder GetReferentialConstraintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlReferentialConstraintDefinition
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return base.GetBuilder(factory, ref referentialConstraint);
			}

			/// <summary>
			/// Shortcut that uses the referential definition's own factory.
			/// </summary>
			public SqlReferentialConstraintDefinition.Builder GetReferentialConstraintBuilder()
			{
				return this.GetReferentialConstraintBuilder(SqlReferentialConstraintDefinition.Factory);
			}

			public void SetReferentialConstraintBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlReferentialConstraintDefinition
			{
				referentialConstraint.SetBuilder(builder,this);
			}

			public MemberProxy<SqlReferentialConstraintDefinition> GetReferentialConstraintSlot()
			{
				return CreateMemberProxy(this, static builder=> ref builder.referentialConstraint);
			}

			#endregion
			#region State Member
			public OraConstraintState State
			{
				get
				{
					return this.state.Value;
				}
				set
				{
					this.state.SetValue(value, this);
				}
			}

			public TBuilder GetStateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraConstraintState
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return base.GetBuilder(factory, ref state);
			}

			/// <summary>
			/// Shortcut that uses OraConstraintState's own factory.
			/// </summary>
			public OraConstraintState.Builder GetStateBuilder()
			{
				return this.GetStateBuilder(OraConstraintState.Factory);
			}

			public void SetStateBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraConstraintState
			{
				state.SetBuilder(builder,this);
			}

			public MemberProxy<OraConstraintState> GetStateSlot()
			{
				return CreateMemberProxy(this, static builder=> ref builder.state);
			}

			#endregion
			/// <summary>
			/// For both the name and the state, a child builder set on the member takes precedence
			/// over its stored Value. For example, if a name builder is set and Value holds an
			/// older name, the built name is used.
			/// </summary>
			protected override OraForeignKeyConstraint BuildImpl()
			{
				// When the builder started from an existing node, the result is that node's Copy,
				// so the copy tracking token is passed along.
				if(this.Origin != null)
					return this.Origin.Copy(
						Option.New<SqlConstraintNameDefinition>((this.constraintName.Builder?.Build()) ?? this.constraintName.Value),referentialConstraint.GetValue(),
						Option.New<OraConstraintState>((this.state.Builder?.Build()) ?? this.state.Value),CopyTrackerToken);

				try
				{
					// This factory takes the referential definition first, unlike the
					// constructors, which take the name first.
					return OraEmit.Instance.ForeignKeyConstraint(
						referentialConstraint.GetValue(),
						(this.constraintName.Builder?.Build()) ?? this.constraintName.Value,
						(this.state.Builder?.Build()) ?? this.state.Value);
				}
				catch (ArgumentNullException exc)
				{
					// A missing required member reaches here as an ArgumentNullException and is
					// rethrown as the builder's missing-member exception.
					throw GetMissingMemberException(exc);
				}
			}
			#endregion
		}
		#endregion
	}
	#endregion OraForeignKeyConstraint
}
