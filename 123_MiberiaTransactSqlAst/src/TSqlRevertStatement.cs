/*
 * Holds an immutable statement node made of a required keyword, an optional With keyword and an
 * optional keyword-equals expression. The public-facing internal constructors reject a null
 * keyword before chaining to the protected ones. The serializer calls the unchecked protected
 * overload directly. Copies and replacements go through TSqlEmit.Instance. The nested Builder
 * tracks With only as a nullable flag rather than as a keyword node, and keeps the expression as a
 * value or nested builder. Slot order, serializer write order and read order all list the members
 * as Revert, With, KeyowrdEqualsExpr.
 */
#nullable disable
#pragma warning disable CS8019

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using ArgumentNullException = System.ArgumentNullException;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast;

#region Node Definition
#line hidden
[NodeClass]
[Category("Statement")]
[GrammarElement("REVERT")]
public partial class TSqlRevertStatement : SqlTransactionControlLanguage, ITSqlAst
{
	#region Node members definition
	
	#line hidden 
	
	#line hidden 
    /// <summary>
    /// Required keyword, exposed as slot 0; both internal constructors check it for null.
    /// </summary>
    [SingleAstChild]
    public readonly TSqlKeyword Revert;
	/// <summary>
	/// MemberValidation either throws or returns true, so the conditional always passes revert
	/// through; this lets the check run before the chained constructor call.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TSqlRevertStatement(TSqlKeyword revert, Option<SqlKeyword> with, Option<TSqlKeywordEqualsExpr> keyowrdEqualsExpr) : this(MemberValidation(revert) ? revert : null, with, keyowrdEqualsExpr, 0)
	{
	}

#line hidden 
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(TSqlKeyword revert)
	{
		var paramWithNull = revert == null ? "Revert" : null;
		if (paramWithNull != null)
		{
			throw new System.ArgumentNullException(paramWithNull, "TSqlRevertStatement must not contain null members.");
		}
		return true;
	}

#line hidden 
	
	#line hidden 
    /// <summary>
    /// Present only when the optional With keyword appears; slot 1.
    /// </summary>
    [SingleAstChild]
    public readonly Option<SqlKeyword> With;
    
	#line hidden 
	
	#line hidden 
    [SingleAstChild]
    public readonly Option<TSqlKeywordEqualsExpr> KeyowrdEqualsExpr;
	#endregion
#region Constructors

#line hidden
	/// <summary>
	/// Performs no null check; the deserializer reaches the node through this overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TSqlRevertStatement(TSqlKeyword revert, Option<SqlKeyword> with, Option<TSqlKeywordEqualsExpr> keyowrdEqualsExpr, int __filler) : base(0)
	{
		_ = InitToken;
		Revert = revert;
		With = with;
		KeyowrdEqualsExpr = keyowrdEqualsExpr;
	}

#line hidden
	/// <summary>
	/// Validates revert first, then stores the members together with the location info.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TSqlRevertStatement(TSqlKeyword revert, Option<SqlKeyword> with, Option<TSqlKeywordEqualsExpr> keyowrdEqualsExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(revert) ? revert : null, with, keyowrdEqualsExpr)
	{
	}

#line hidden
	[ExcludeFromCodeCoverage]
	protected TSqlRevertStatement(ref LocationInfo locationInfo, TSqlKeyword revert, Option<SqlKeyword> with, Option<TSqlKeywordEqualsExpr> keyowrdEqualsExpr) : base(ref locationInfo, false)
	{
		_ = InitToken;
		Revert = revert;
		With = with;
		KeyowrdEqualsExpr = keyowrdEqualsExpr;
	}

#line hidden
	[ExcludeFromCodeCoverage]
	protected TSqlRevertStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
		_ = InitToken;
	}

#line hidden
	[ExcludeFromCodeCoverage]
	protected internal TSqlRevertStatement(Sequence<PlainAtom> text) : base(text)
	{
		_ = InitToken;
	}

#line hidden
	[ExcludeFromCodeCoverage]
	protected internal TSqlRevertStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
		_ = InitToken;
	}

#line hidden
	[ExcludeFromCodeCoverage]
	protected TSqlRevertStatement(PlainAtom node) : base(node)
	{
		_ = InitToken;
	}
	#endregion
#region Implementation of abstract methods

#line hidden
	[ExcludeFromCodeCoverage]
	protected override int AstType => TSqlConstants.RevertStatement;
	[ExcludeFromCodeCoverage]
	
	[SuppressMessage("Usage", "AST0004:The returned slot can''t be modified", Justification = "<Pending>")]
	protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Index 0 fills from the required keyword, and indexes 1 and 2 fill through the
				// Options; any other index throws ArgumentException.
				case 0: return slot.Fill(Revert);
				case 1: return With.Fill(ref slot);
				case 2: return KeyowrdEqualsExpr.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

	#endregion

	[ExcludeFromCodeCoverage]
	protected override int SlotCount
		{
			get { return 3; }
		}

	[ExcludeFromCodeCoverage]
public static Factory<TSqlRevertStatement, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlRevertStatement, Builder>
		{
			protected override TSqlRevertStatement CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlRevertStatement(ref location);
			}
			
			protected override TSqlRevertStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlRevertStatement(text);
			}

			public override Builder CreateBuilder(TSqlRevertStatement node)
			{
				return new Builder(node);
			}

		}

#line hidden
	/// <summary>
	/// The with flag is tri-state: null keeps the current With, true sets the standard With keyword
	/// and false clears it. For example, Copy(with: false) returns the same statement without With.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TSqlRevertStatement Copy(bool? with = null, Option<TSqlKeywordEqualsExpr>? keyowrdEqualsExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TSqlRevertStatement copy = TSqlEmit.Instance.CreateRevertStatement(
Revert,
with.HasValue ? with.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.With : Option.Empty : With,
keyowrdEqualsExpr.HasValue ? keyowrdEqualsExpr.Value : KeyowrdEqualsExpr);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}


#line hidden
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Every child goes through ctx.Apply in slot order before the node is re-created.
			return TSqlEmit.Instance.CreateRevertStatement(
				ctx.Apply(this.Revert),
				ctx.Apply(this.With),
				ctx.Apply(this.KeyowrdEqualsExpr));
		}
#region Overrides

#line hidden
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services
		{
			get { return TSqlLanguageServices.Instance; }
		}
	static private readonly Zenletia.Common.Nil InitToken = TSqlLanguageServices.InitToken;
	
	public new const string NodeName = "RevertStatement";
	/// <summary>
	/// Serializer.Key for this node type; it must differ from every other serializer's key.
	/// </summary>
	private const long uniqueKey = 639276723842555761L;
	private static NodeFactory factory;
	#endregion
#region Serializer


	[ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<TSqlRevertStatement>
	{
		public override long Key
		{
			get { return uniqueKey; }
		}

		protected override void WriteChildren(TSqlRevertStatement node, SerializerContext ctx)
		{
			// This write order must match the read order in CreateObject.
			ctx.Write(node.Revert);
			node.With.Serialize(ctx);
			node.KeyowrdEqualsExpr.Serialize(ctx);
		}

		protected override TSqlRevertStatement CreateObject(SerializerContext ctx)
		{
			// Calls the int-filler constructor, which skips MemberValidation.
			return new TSqlRevertStatement(
			(TSqlKeyword)ctx.Read(), 
			Option<SqlKeyword>.Read(ctx), 
			Option<TSqlKeywordEqualsExpr>.Read(ctx), 0);
		}
	}
	#endregion
#region Transformation members


#line hidden
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TSqlRevertStatement>
	{
		/// <summary>
		/// Only the presence of With is recorded, not the keyword node itself.
		/// </summary>
		private bool? @with;
		private BaseBuilder.Member<TSqlKeywordEqualsExpr> keyowrdEqualsExpr;

		public Builder(TSqlRevertStatement origin = null) : base(origin)
		{
			if (origin != null)
			{
				if (origin.With.HasValue)
				{
					// Stores true when the origin has With; otherwise the flag stays null, so a
					// later Copy keeps the origin's With as is.
					this.with = origin.With.HasValue;	
				}
				if (origin.KeyowrdEqualsExpr.HasValue)
				{
					this.keyowrdEqualsExpr.Value = origin.KeyowrdEqualsExpr.Value;	
				}
			}
		}
		public override int TypeId { get { return TSqlConstants.RevertStatement; } }

		public bool? With 
			{
				get { return this.with; } 
				set
				{
					this.with = value;
					// The flag is not a Member field, so the builder must be marked modified
					// explicitly.
					SetModified();
				}
			} 
		
		public TSqlKeywordEqualsExpr KeyowrdEqualsExpr 
			{
				get { return this.keyowrdEqualsExpr.Value; } 
				set { this.keyowrdEqualsExpr.SetValue(value, this); }
			} 
		
		public TBuilder GetKeyowrdEqualsExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : TSqlKeywordEqualsExpr
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return this.GetBuilder(factory, ref this.keyowrdEqualsExpr);
		}

		public void SetKeyowrdEqualsExprBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : TSqlKeywordEqualsExpr
		{
			this.keyowrdEqualsExpr.SetBuilder(builder, this);
		}
		
		public MemberProxy<TSqlKeywordEqualsExpr> GetKeyowrdEqualsExprSlot()
		{
			return CreateMemberProxy(this, b => ref b.keyowrdEqualsExpr);
		}

		protected override TSqlRevertStatement BuildImpl()
		{
			if(this.Origin != null)
			{
				// Passing the flag straight through means null leaves the origin's With unchanged.
				return this.Origin.Copy(
					with: this.With,
					keyowrdEqualsExpr: Option.New<TSqlKeywordEqualsExpr>(((IBuilder<TSqlKeywordEqualsExpr>)this.keyowrdEqualsExpr.Builder)?.Build() ?? this.keyowrdEqualsExpr.Value),
					trackerTokenSource: this.CopyTrackerToken);
			}
			try
			{
				// This path passes no keyword nodes, only the With flag and the expression, so the
				// emitter supplies Revert.
				return TSqlEmit.Instance.RevertStatement(this.with,
					((IBuilder<TSqlKeywordEqualsExpr>)this.keyowrdEqualsExpr.Builder)?.Build() ?? this.keyowrdEqualsExpr.Value,
					Comments);
			}
			catch (System.ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
	}
	#endregion
}
#endregion
#pragma warning restore CS8019
