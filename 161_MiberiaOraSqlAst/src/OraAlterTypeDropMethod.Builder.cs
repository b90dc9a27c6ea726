namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Miberia.AnsiSql.AST;
	using System.Diagnostics.CodeAnalysis;
	using System;
	
	[SuppressMessage("Microsoft.Style", "IDE0079", Justification = "CodeAnalysis do not like ordering directives.")]
	[SuppressMessage("Microsoft.Performance", "CA1822", Justification = "CodeAnalysis do not like AstType and SlotCount.")]
	public partial class OraAlterTypeDropMethod : SqlCompound, ISqlAlterStatementAction
	{
		/// <summary>
		/// Runs before any instance member or InitToken use, making OraLanguageServices initialize
		/// before this node type.
		/// </summary>
		static OraAlterTypeDropMethod()
		{
			// Force Type Initialize
			InitToken = OraLanguageServices.InitToken;
		}

		/// <summary>
		/// Mutable builder: with an origin it copies that node; without one it emits a fresh node,
		/// and Drop is then supplied by the emitter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAlterTypeDropMethod>
		{
			private Member<OraCreateTypeElementSpecItem> methodSpec;
			private Member<OraAlterTypeDependentHandling> dependentHandling;

			[ExcludeFromCodeCoverage]
			public Builder(OraAlterTypeDropMethod origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Drop has no builder member; a copy always reuses the origin's keyword.
					methodSpec.Value = origin.MethodSpec;
					// An empty Option leaves the member unset, so a build emits no dependent
					// handling.
					if (origin.DependentHandling.HasValue) { dependentHandling.Value = origin.DependentHandling.Value; }
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.AlterTypeDropMethod;
				}
			}

			public OraCreateTypeElementSpecItem MethodSpec
			{
				get { return methodSpec.Value; }
				// Null is rejected at once; the optional member below accepts null instead.
				set { methodSpec.SetValue(value ?? throw new ArgumentNullException("value", "MethodSpec value can't be null."), this); }
			}

			/// <summary>
			///  Get the builder for the 'MethodSpec' member.
			///  If the builder doesn't exist yet it is created with the factory.
			/// </summary>
			/// <typeparam name="TNode">Type for the node of the AST member.</typeparam>
			/// <typeparam name="TBuilder">Type for the builder created.</typeparam>
			/// <param name="factory">Builder factory to create the builder if it doesn't exist.</param>
			/// <returns>The builder of the AST member.</returns>
			[ExcludeFromCodeCoverage]
			public TBuilder GetMethodSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraCreateTypeElementSpecItem where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref methodSpec);
			}

			/// <summary>
			/// Set the builder for the 'MethodSpec' member.
			/// The given builder becomes the builder for the member.
			/// </summary>
			/// <typeparam name="TNode">Type for the node of the AST clause.</typeparam>
			/// <param name="builder">The builder to set as the builder of the AST member.</param>
			[ExcludeFromCodeCoverage]
			public void SetMethodSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraCreateTypeElementSpecItem
			{
				methodSpec.SetBuilder((IAstBuilder<OraCreateTypeElementSpecItem>)builder, this);
			}

			static MemberAccessor<OraCreateTypeElementSpecItem, Builder> methodSpecAccess;
			/// <summary>
			/// Gets a member proxy for the 'MethodSpec' member of this 'OraAlterTypeDropMethod' AST builder.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public MemberProxy<OraCreateTypeElementSpecItem> GetMethodSpecSlot()
			{
				// The ref accessor is cached in a static field, so it is shared across all
				// builders of this type.
				return CreateMemberProxy(this, methodSpecAccess ?? (methodSpecAccess = (builder) => ref builder.methodSpec));
			}

			public OraAlterTypeDependentHandling DependentHandling
			{
				get { return dependentHandling.Value; }
				// Null is allowed here and means the clause is left out.
				set { dependentHandling.SetValue(value, this); }
			}

			/// <summary>
			///  Get the builder for the 'DependentHandling' member.
			///  If the builder doesn't exist yet it is created with the factory.
			/// </summary>
			/// <typeparam name="TNode">Type for the node of the AST member.</typeparam>
			/// <typeparam name="TBuilder">Type for the builder created.</typeparam>
			/// <param name="factory">Builder factory to create the builder if it doesn't exist.</param>
			/// <returns>The builder of the AST member.</returns>
			[ExcludeFromCodeCoverage]
			public TBuilder GetDependentHandlingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraAlterTypeDependentHandling where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref dependentHandling);
			}

			/// <summary>
			///  Get the builder for the 'DependentHandling' member using the default factory.
			/// </summary>
			/// <returns>The builder of the AST member.</returns>
			[ExcludeFromCodeCoverage]
			public OraAlterTypeDependentHandling.Builder GetDependentHandlingBuilder()
			{
				return GetDependentHandlingBuilder<OraAlterTypeDependentHandling, OraAlterTypeDependentHandling.Builder>(OraAlterTypeDependentHandling.Factory);
			}

			/// <summary>
			/// Set the builder for the 'DependentHandling' member.
			/// The given builder becomes the builder for the member.
			/// </summary>
			/// <typeparam name="TNode">Type for the node of the AST clause.</typeparam>
			/// <param name="builder">The builder to set as the builder of the AST member.</param>
			[ExcludeFromCodeCoverage]
			public void SetDependentHandlingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraAlterTypeDependentHandling
			{
				dependentHandling.SetBuilder((IAstBuilder<OraAlterTypeDependentHandling>)builder, this);
			}

			static MemberAccessor<OraAlterTypeDependentHandling, Builder> dependentHandlingAccess;
			/// <summary>
			/// Gets a member proxy for the 'DependentHandling' member of this 'OraAlterTypeDropMethod' AST builder.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public MemberProxy<OraAlterTypeDependentHandling> GetDependentHandlingSlot()
			{
				return CreateMemberProxy(this, dependentHandlingAccess ?? (dependentHandlingAccess = (builder) => ref builder.dependentHandling));
			}

			/// <summary>
			/// Build the node and return it.
			/// </summary>
			/// <exception cref="MissingMemberException">OraAlterTypeDropMethod requires that 'MethodSpec' member shouldn't be null.</exception>
			[ExcludeFromCodeCoverage]
			protected override OraAlterTypeDropMethod BuildImpl()
			{
				// If Origin is not null then this a copy builder, do the copy.
				if (Origin != null)
				{
					// A nested builder, if one is set, wins over a plain value. Option.New of null
					// is expected to give an empty Option, which then clears the member in the
					// copy.
					return Origin.Copy(methodSpec.GetValue(),
									Option.New(((IBuilder<OraAlterTypeDependentHandling>)dependentHandling.Builder)?.Build() ?? dependentHandling.Value),
									CopyTrackerToken);
				}

				// If Origin is null, then it is not a copy builder.
				try
				{
					// Emitter nulls are turned into MissingMemberException, so a missing
					// MethodSpec surfaces as a builder error.
					return OraEmit.Instance.AlterTypeDropMethod(
									methodSpec.GetValue(),
									((IBuilder<OraAlterTypeDependentHandling>)dependentHandling.Builder)?.Build() ?? dependentHandling.Value,
									Comments);
				}
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
