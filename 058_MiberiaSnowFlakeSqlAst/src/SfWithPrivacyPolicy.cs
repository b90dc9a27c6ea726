using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <summary>
	/// SfWithPrivacyPolicy Description:
	/// Represents the with Privacy policy option on create primary clause.
	/// </summary>
	public class SfWithPrivacyPolicy : SfCompound, ISqlCreateTableOption, ISqlViewSpecification
	{
		#region Constants

		/// <summary>
		/// The name of the compound node, used for serialization.
		/// </summary>
		public const string NodeName = "WithPrivacyPolicy";

		#endregion Constants

		#region Members

		/// <summary>
		/// The 'WITH' keyword, also accept null.
		/// </summary>
		public readonly Option<SqlKeyword> With;

		/// <summary>
		/// The 'PRIVACY' keyword, can't be null.
		/// </summary>
		public readonly SfKeyword Privacy;

		/// <summary>
		/// The 'POLICY' keyword, can't be null.
		/// </summary>
		public readonly SqlKeyword Policy;

		/// <summary>
		/// The name of the privacy policy, can't be null.
		/// </summary>
		public readonly SqlName PolicyName;

		/// <summary>
		/// An optional entity key used by the privacy policy.
		/// </summary>
		public readonly Option<SfPrivacyPolicyEntityKey> EntityKey;

		#endregion Members

		#region Validation

#if TRACE
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SfKeyword privacy,
			SqlKeyword policy,
			SqlName policyName
		)
		{
			string missingMember =
				privacy == null ? "Privacy" :
				policy == null ? "Policy" :
				policyName == null ? "PolicyName" :
				null;

			if (missingMember != null)
				throw new ArgumentNullException(
					missingMember,
					$"{nameof(SfWithPrivacyPolicy)} must not contain null members."
				);

			return true;
		}
#endif


		#endregion Validation

		#region Constructors

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfWithPrivacyPolicy(Option<SqlKeyword> with, SfKeyword privacy, SqlKeyword policy, SqlName policyName, Option<SfPrivacyPolicyEntityKey> entityKey) : this(MemberValidation(privacy, policy, policyName) ? with : default, privacy, policy, policyName, entityKey, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfWithPrivacyPolicy(Option<SqlKeyword> with, SfKeyword privacy, SqlKeyword policy, SqlName policyName, Option<SfPrivacyPolicyEntityKey> entityKey, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(privacy, policy, policyName) ? with : default, privacy, policy, policyName, entityKey) { }

		/// <summary>
		/// Constructor used by the factory.
		/// Also used when a node needs to be created manually.
		/// </summary>
		#if TRACE
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#endif
		protected SfWithPrivacyPolicy(
			Option<SqlKeyword> with,
			SfKeyword privacy,
			SqlKeyword policy,
			SqlName policyName,
			Option<SfPrivacyPolicyEntityKey> entityKey,
			int __filler
		)
		: base(0)
		{
			this.With = with;
			this.Privacy = privacy;
			this.Policy = policy;
			this.PolicyName = policyName;
			this.EntityKey = entityKey;
		}

		/// <summary>
		/// Constructor used when backtracking.
		/// </summary>
		#if TRACE
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#endif
		protected SfWithPrivacyPolicy(
			ref LocationInfo locationInfo,
			Option<SqlKeyword> with,
			SfKeyword privacy,
			SqlKeyword policy,
			SqlName policyName,
			Option<SfPrivacyPolicyEntityKey> entityKey
		)
		: base(ref locationInfo, false)
		{
			this.With = with;
			this.Privacy = privacy;
			this.Policy = policy;
			this.PolicyName = policyName;
			this.EntityKey = entityKey;
		}

		/// <summary>
		/// Constructor used to create an error node with location members.
		/// </summary>
		#if TRACE
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#endif
		protected SfWithPrivacyPolicy(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError)
		{ }

		/// <summary>
		/// Constructor used to create an error node.
		/// </summary>
		#if TRACE
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#endif
		protected internal SfWithPrivacyPolicy(Sequence<PlainAtom> text) :
			base(text)
		{ }

		/// <summary>
		/// Constructor used to create an error node with location members.
		/// </summary>
		#if TRACE
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#endif
		protected internal SfWithPrivacyPolicy(ref LocationInfo locationInfo) :
			base(ref locationInfo, true)
		{ }

		/// <summary>
		/// Copy constructor.
		/// </summary>
		#if TRACE
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#endif
		protected SfWithPrivacyPolicy(PlainAtom node) : base(node) { }

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Defines the node type for this compound.
		/// </summary>
		#if TRACE
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#endif
		protected override int AstType
		{
			get{ return SfConstants.WithPrivacyPolicy; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Accessor method for AST children.
		/// </summary>
		#if TRACE
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#endif
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return this.With.Fill(ref slot);
				case 1: return slot.Fill(this.Privacy);
				case 2: return slot.Fill(this.Policy);
				case 3: return slot.Fill(this.PolicyName);
				case 4: return this.EntityKey.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Defines the number for members for this node.
		/// Includes null members count.
		/// </summary>
		#if TRACE
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#endif
		protected override int SlotCount
		{
			get { return 5; }
		}

		#endregion Methods

		#region Factory

		private static NodeFactory factory;

		/// <summary>
		/// The node factory used to create this node.
		/// </summary>
		#if TRACE
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#endif
		public static Factory<SfWithPrivacyPolicy, SfWithPrivacyPolicy.Builder>
			Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Node factory implementation.
		/// </summary>
		#if TRACE
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#endif
		private class NodeFactory : Factory<SfWithPrivacyPolicy, Builder>
		{
			protected override SfWithPrivacyPolicy CreateErrorNode(
				ref LocationInfo location
			)
			{
				return new SfWithPrivacyPolicy(ref location);
			}

			protected override SfWithPrivacyPolicy CreateErrorNode(
				Sequence<PlainAtom> text
			)
			{
				return new SfWithPrivacyPolicy(text);
			}

			public override SfWithPrivacyPolicy.Builder CreateBuilder(
				SfWithPrivacyPolicy node
			)
			{
				return new SfWithPrivacyPolicy.Builder(node);
			}
		}

		/// <summary>
		/// A copy constructor with parameters.
		/// </summary>
		#if TRACE
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#endif
		public SfWithPrivacyPolicy Copy(
			bool? with = default,
			SqlName policyName = null,
			Option<SfPrivacyPolicyEntityKey>? entityKey = default,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var n = SfEmit.Instance.CreateWithPrivacyPolicy(
				with.HasValue ? (with.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.With : Option.Empty) : this.With,
				this.Privacy,
				this.Policy,
				policyName ?? this.PolicyName,
				entityKey.HasValue ? entityKey.Value : this.EntityKey
			);

			this.TrackCopy(n, trackerTokenSource);
			return n;
		}

		/// <summary>
		/// Replace the nodes accordingly to the replacer rules.
		/// </summary>
		#if TRACE
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#endif
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateWithPrivacyPolicy(
				ctx.Apply(this.With),
				ctx.Apply(this.Privacy),
				ctx.Apply(this.Policy),
				ctx.Apply(this.PolicyName),
				ctx.Apply(this.EntityKey)
			);
		}

		#endregion Factory

		#region Serialization

		/// <summary>
		/// Defines a unique key for this node type, it must not be reused on different node types.
		/// </summary>
		private const long uniqueKey = 639276724022760627;

		/// <summary>
		/// Serializer of the node. This code should not be modified by hand.
		/// </summary>
		#if TRACE
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#endif
		[System.ComponentModel.Composition.Export(
			typeof(Zenletia.Common.Serialization.ISerializerDelegate)
		)]
		internal class Serializer : CompoundSerializer<SfWithPrivacyPolicy>
		{

			public override long Key
			{
				get{ return SfWithPrivacyPolicy.uniqueKey; }
			}

			protected override void WriteChildren(
				SfWithPrivacyPolicy node,
				Zenletia.Common.Serialization.SerializerContext ctx
			)
			{
				node.With.Serialize(ctx);
				ctx.Write(node.Privacy);
				ctx.Write(node.Policy);
				ctx.Write(node.PolicyName);
				node.EntityKey.Serialize(ctx);
			}

			protected override SfWithPrivacyPolicy CreateObject(
				Zenletia.Common.Serialization.SerializerContext ctx
			)
			{
				return new SfWithPrivacyPolicy(
					Option<SqlKeyword>.Read(ctx),
					(SfKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					Option<SfPrivacyPolicyEntityKey>.Read(ctx),
					0
				);
			}
		}

		#endregion Serialization

		#region Builder

		/// <summary>
		/// A class used to build immutable nodes.
		/// </summary>
		#if TRACE
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#endif
		public class Builder : CompoundBuilder<SfWithPrivacyPolicy>
		{
			#region Members

			private bool? with;
			private Member<SqlName> policyName;
			private Member<SfPrivacyPolicyEntityKey> entityKey;

			#endregion Members

			#region Constructors

			/// <summary>
			/// The default constructor for the builder.
			/// </summary>
			public Builder(SfWithPrivacyPolicy origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.With.HasValue)
						this.with = origin.With.HasValue;

					this.policyName.Value = origin.PolicyName;

					if (origin.EntityKey.HasValue)
						this.entityKey.Value = origin.EntityKey.Value;
				}
			}

			#endregion Constructors

			#region Properties

			/// <summary>
			/// Gets the node type this builder is able to generate.
			/// </summary>
			#if TRACE
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			#endif
			public override int TypeId
			{
				get { return SfConstants.WithPrivacyPolicy; }
			}

			/// <summary>
			/// Gets or sets a nullable bool value.
			/// If a WithPrivacy policy exists, setting this value as true applies
			/// the "WITH" keyword on the build.
			/// </summary>
			public bool? With
			{
				get { return this.with; }
				set
				{
					this.with = value;
					SetModified();
				}
			}

			/// <summary>
			/// Gets or sets a node by value. A builder could be used as value.
			/// 
			/// <br/><br/>
			/// 
			/// - Error node:
			///   <list type="">
			///      <item>
			///         The value is an error node and null builder.
			///      </item>
			///   </list>
			///
			/// <br/><br/>
			///
			/// - Backtracked node:
			///   <list type="">
			///      <item>
			///         The value is null and a null builder, usually caused by using the <see cref="SafetyOff"/> value modifier.
			///      </item>
			///   </list>
			/// </summary>
			/// <remarks>
			/// PolicyName value can't be null.
			/// </remarks>
			public SqlName PolicyName
			{
				get { return this.policyName.Value; }
				set
				{
					this.policyName.SetValue(value ??
						throw new ArgumentNullException(nameof(value),
						"PolicyName value can't be null."),
						this
					);
				}
			}

			/// <summary>
			/// Gets or creates the default builder.
			/// </summary>
			#if TRACE
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			#endif
			public TBuilder GetPolicyNameBuilder<TNode, TBuilder>(
				IBuilderFactory<TNode, TBuilder> factory
			)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(
					factory,
					ref this.policyName
				);
			}

			/// <summary>
			/// Sets a builder for the PolicyName member.
			/// </summary>
			#if TRACE
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			#endif
			public void SetPolicyNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.policyName.SetBuilder(builder, this);
			}

			/// <summary>
			/// Obtains a member proxy used to change the member.
			/// </summary>
			#if TRACE
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			#endif
			public MemberProxy<SqlName> GetPolicyNameSlot()
			{
				return
					CreateMemberProxy<Builder, SqlName>(
						this,
						(Builder builder) => ref builder.policyName
					);
			}

			/// <summary>
			/// Gets or sets a node by value. A builder could be used as value.
			/// </summary>
			/// <remarks>
			/// The internal default behavior for nullability is respected.
			/// </remarks>
			public SfPrivacyPolicyEntityKey EntityKey
			{
				get { return this.entityKey.Value; }
				set { this.entityKey.SetValue(value, this); }
			}

			/// <summary>
			/// Gets or creates the default builder.
			/// </summary>
			#if TRACE
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			#endif
			public TBuilder GetEntityKeyBuilder<TNode, TBuilder>(
				IBuilderFactory<TNode, TBuilder> factory
			)
				where TNode : SfPrivacyPolicyEntityKey
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SfPrivacyPolicyEntityKey, TNode, TBuilder>(
					factory,
					ref this.entityKey
				);
			}

			/// <summary>
			/// Sets a builder for the EntityKey member.
			/// </summary>
			#if TRACE
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			#endif
			public void SetEntityKeyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SfPrivacyPolicyEntityKey
			{
				this.entityKey.SetBuilder(builder, this);
			}

			/// <summary>
			/// Obtains a member proxy used to change the member.
			/// </summary>
			#if TRACE
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			#endif
			public MemberProxy<SfPrivacyPolicyEntityKey> GetEntityKeySlot()
			{
				return
					CreateMemberProxy<Builder, SfPrivacyPolicyEntityKey>(
						this,
						(Builder builder) => ref builder.entityKey
					);
			}

			#endregion Properties

			#region Methods
			/// <summary>
			/// Builds the node from the values stored and previous unchanged values.
			/// </summary>
			protected override SfWithPrivacyPolicy BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						with,
						policyName.GetValue(),
						Option.New(entityKey.Builder?.Build() ?? entityKey.Value),
						CopyTrackerToken
					);
				}

				try
				{
					return SfEmit.Instance.WithPrivacyPolicy(
						policyName.GetValue(),
						with,
						entityKey.Builder?.Build() ?? entityKey.Value,
						Comments
					);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}

			#endregion Methods
		}

		#endregion Builder
	}
}
