using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
	public partial class SfTrim
	{
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfTrim>
		{
			#region Members
			private Member<SqlTrimOperands> operands;

			private bool? comma;

			private Member<SqlLiteralExpr> character;
			#endregion

			#region Constructors
			/// <summary>
			/// Copies the origin's members so that an unchanged build returns an equivalent copy.
			/// </summary>
			public Builder(SfTrim origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					operands.Value = origin.Operands;
					if (origin.Comma.HasValue)
					{
						// Stays null when the origin has no comma. Copy reads null as "keep the
						// origin's comma", which is also empty, so the result is the same.
						comma = origin.Comma.HasValue;
					}
					if (origin.Character.HasValue)
					{
						character.Value = origin.Character.Value;
					}
				}
			}
			#endregion

			#region Derivation
			public override int TypeId
				=> SfConstants.Trim;
			#endregion

			#region Property Operands
			public SqlTrimOperands Operands
			{
				get { return operands.Value; }
				// Operands is required, so null is rejected here instead of failing later at build
				// time.
				set { operands.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Operands value can't be null."), this); }
			}

			/// <summary>
			/// 	Gets or creates a builder for the node Operands.
			/// </summary>
			/// <remarks>
			/// 	If a builder already exists for the node, it's returned.
			/// 	Otherwise, and new builder is created using the specified factory,
			/// 	and removes the value in the <see cref="Operands"/> property.
			/// </remarks>
			public TBuilder GetOperandsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlTrimOperands
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref operands);

			/// <summary>
			/// 	Replaces the value of <see cref="Operands"/> property with
			/// 	the values stored in the builder.
			/// </summary>
			public void SetOperandsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlTrimOperands
				=> operands.SetBuilder(builder, this);

			/// <summary>
			/// 	Gets a proxy object that allows to inspect and modify the
			/// 	stored builder for the node <see cref="Operands"/>.
			/// </summary>
			public MemberProxy<SqlTrimOperands> GetOperandsSlot()
				=> CreateMemberProxy(this, static builder => ref builder.operands);
			#endregion

			#region Property Comma
			/// <summary>
			/// A tri-state flag rather than a node: true adds a comma, false removes it, null keeps
			/// whatever the origin had.
			/// </summary>
			public bool? Comma
			{
				get { return comma; }
				set
				{ comma = value; SetModified(); }
			}
			#endregion

			#region Property Character
			public SqlLiteralExpr Character
			{
				get { return character.Value; }
				set
				{ character.SetValue(value, this); }
			}

			/// <summary>
			/// 	Gets or creates a builder for the node Character.
			/// </summary>
			/// <remarks>
			/// 	If a builder already exists for the node, it's returned.
			/// 	Otherwise, and new builder is created using the specified factory,
			/// 	and removes the value in the <see cref="Character"/> property.
			/// </remarks>
			public TBuilder GetCharacterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref character);

			/// <summary>
			/// 	Replaces the value of <see cref="Character"/> property with
			/// 	the values stored in the builder.
			/// </summary>
			public void SetCharacterBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlLiteralExpr
				=> character.SetBuilder(builder, this);

			/// <summary>
			/// 	Gets a proxy object that allows to inspect and modify the
			/// 	stored builder for the node <see cref="Character"/>.
			/// </summary>
			public MemberProxy<SqlLiteralExpr> GetCharacterSlot()
				=> CreateMemberProxy(this, static builder => ref builder.character);
			#endregion

			#region Build method
			protected override SfTrim BuildImpl()
			{
				if (Origin != null)
				{
					// An empty character always becomes an empty Option that is not null, so Copy
					// clears Character instead of keeping the origin's.
					return Origin.Copy(operands.GetValue(), comma, Option.New(character.Builder?.Build() ?? character.Value), CopyTrackerToken);
				}
				try
				{
					// A missing required member shows up as ArgumentNullException from emission.
					// It is turned into a missing-member error below.
					return SfEmit.Instance.Trim(operands.GetValue(), comma, character.Builder?.Build() ?? character.Value, Comments);
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
			#endregion
		}
		#endregion
	}
}
