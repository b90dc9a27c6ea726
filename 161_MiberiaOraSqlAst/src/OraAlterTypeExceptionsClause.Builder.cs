namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Miberia.AnsiSql.AST;
	using System.Diagnostics.CodeAnalysis;
	using System;
	
	[SuppressMessage("Microsoft.Style", "IDE0079", Justification = "CodeAnalysis do not like ordering directives.")]
	[SuppressMessage("Microsoft.Performance", "CA1822", Justification = "CodeAnalysis do not like AstType and SlotCount.")]
	public partial class OraAlterTypeExceptionsClause : SqlCompound
	{
		/// <summary>
		/// Ensures OraLanguageServices initializes before this node type is used.
		/// </summary>
		static OraAlterTypeExceptionsClause()
		{
			// Force Type Initialize
			InitToken = OraLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAlterTypeExceptionsClause>
		{
			/// <summary>
			/// Tri-state flag: null means leave unchanged when copying; true or false sets or
			/// clears the Force keyword.
			/// </summary>
			private bool? force;
			private Member<SqlName> tableName;

			[ExcludeFromCodeCoverage]
			public Builder(OraAlterTypeExceptionsClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Stores true only when Force is present; otherwise the flag stays null, and a
					// copy then keeps the origin's Force value.
					if (origin.Force.HasValue) { force = origin.Force.HasValue; }
					tableName.Value = origin.TableName;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.AlterTypeExceptionsClause;
				}
			}

			public bool? Force
			{
				get
				{
					return force;
				}
				set
				{
					force = value;
					// Marks the builder modified by hand, since a plain bool has no Member wrapper
					// to do it.
					SetModified();
				}
			}

			public SqlName TableName
			{
				get { return tableName.Value; }
				// Null is rejected at once because TableName is a required member.
				set { tableName.SetValue(value ?? throw new ArgumentNullException("value", "TableName value can't be null."), this); }
			}

			/// <summary>
			///  Get the builder for the 'TableName' member.
			///  If the builder doesn't exist yet it is created with the factory.
			/// </summary>
			/// <typeparam name="TNode">Type for the node of the AST member.</typeparam>
			/// <typeparam name="TBuilder">Type for the builder created.</typeparam>
			/// <param name="factory">Builder factory to create the builder if it doesn't exist.</param>
			/// <returns>The builder of the AST member.</returns>
			[ExcludeFromCodeCoverage]
			public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref tableName);
			}


			/// <summary>
			/// Set the builder for the 'TableName' member.
			/// The given builder becomes the builder for the member.
			/// </summary>
			/// <typeparam name="TNode">Type for the node of the AST clause.</typeparam>
			/// <param name="builder">The builder to set as the builder of the AST member.</param>
			[ExcludeFromCodeCoverage]
			public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				tableName.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}


			/// <summary>
			/// Cached ref accessor is shared by all builders of this type.
			/// </summary>
			static MemberAccessor<SqlName, Builder> memberAccess;
			/// <summary>
			/// Gets a member proxy for the 'TableName' member of this 'OraAlterTypeExceptionsClause' AST builder.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlName> GetTableNameSlot()
			{
				return CreateMemberProxy(this, memberAccess ?? (memberAccess = (builder) => ref builder.tableName));
			}


			/// <summary>
			/// Build the node and return it.
			/// </summary>
			/// <exception cref="MissingMemberException">OraAlterTypeExceptionsClause requires that 'TableName' member shouldn't be null.</exception>
			[ExcludeFromCodeCoverage]
			protected override OraAlterTypeExceptionsClause BuildImpl()
			{
				// If Origin is not null then this a copy builder, do the copy.
				if (Origin != null)
				{
					// The force flag is passed as is: null keeps the origin's keyword, true or
					// false sets it.
					return Origin.Copy(force,
									tableName.GetValue(), CopyTrackerToken);
				}

				// If Origin is null, then it is not a copy builder.
				try
				{
					// Emitter nulls are turned into MissingMemberException, so a missing TableName
					// surfaces as a builder error.
					return OraEmit.Instance.AlterTypeExceptionsClause(
									tableName.GetValue(), force, Comments);
				}
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
