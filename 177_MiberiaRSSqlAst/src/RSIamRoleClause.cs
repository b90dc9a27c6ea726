/*
 * Represents an IAM role clause as an immutable tree node: an IamRole keyword followed by an
 * Expression holding one of a SQL keyword, literal or name. Nodes are made through the validating
 * constructors or the nested Builder. The Builder can edit Expression directly or through a lazily
 * created ChoiceBuilder. It then copies its origin or asks RSEmit for a new node. GetSlot exposes
 * the two children in slot order, and the Serializer writes and reads them in that same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

using System;

namespace Miberia.RS.Sql.Ast
{
 using ICopyTrackerTokenSource = Zenletia.Common.Tools.ICopyTrackerTokenSource;
 using ReplacerContext = Zenletia.Common.Tools.ReplacerContext;

 public class RSIamRoleClause : RSCompound, Miberia.Pg.Sql.Ast.IPgDatabaseAttribute, IRSCopyOption, Miberia.AnsiSql.AST.ISqlRoutineCharacteristic
 {
  /// <summary>
  /// Validation runs inside the first argument because an initializer cannot hold statements; the 0
  /// selects the protected overload that assigns without checks.
  /// </summary>
  internal RSIamRoleClause(RSKeyword iamRole, Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> expression):
  	this(MemberValidation(iamRole, expression) ? iamRole : null, expression, 0  /*fillter*/)
  {
  }

  /// <summary>
  /// IamRole is checked first. For the Choice, a null Value counts as missing, so a Choice whose
  /// Value is null fails here.
  /// </summary>
  private static bool MemberValidation(RSKeyword iamRole, Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> expression)
  {
   var name =
    iamRole == null? "IamRole" :
    expression.Value == null? "Expression" :

     null;

   if(name != null)
   {
    throw new System.ArgumentNullException(name, "RSIamRoleClause must not contain null members.");
   }

   return true;
  }

  /// <summary>
  /// Unchecked assignment; the int only tells this signature apart. The Serializer's CreateObject
  /// relies on it.
  /// </summary>
  protected RSIamRoleClause(RSKeyword iamRole, Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> expression, int __filler):base(0)
  {
   this.IamRole = iamRole;
   this.Expression = expression;
  }

		internal RSIamRoleClause(RSKeyword iamRole, Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> expression, ref LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(iamRole, expression) ? iamRole : null, expression)
		{
		}

		protected RSIamRoleClause(ref LocationInfo locationInfo, RSKeyword iamRole, Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> expression):
			base(ref locationInfo, false)
		{
		 this.IamRole = iamRole;
		 this.Expression = expression;
		}

		protected RSIamRoleClause(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{}

		protected internal RSIamRoleClause(Sequence<PlainAtom> text)
			: base(text)
		{}

		/// <summary>
		/// Error node: the true flag marks it, and IamRole and Expression keep their default
		/// values.
		/// </summary>
		protected internal RSIamRoleClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}

  protected RSIamRoleClause(PlainAtom node): base(node)
  {}

  protected override int AstType
  {
  	get
  	{
  		return RSConstants.IamRoleClause;
  	}
  }

		/// <summary>
		/// Slot 0 is IamRole. Slot 1 is filled by the Choice itself with whichever alternative it
		/// holds. An index of 2 or more, or a negative one, throws ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case	0:
					return slot.Fill(IamRole);
				case	1:
					return Expression.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

  public readonly RSKeyword IamRole;
  public readonly Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> Expression;

  public const string NodeName = "IamRoleClause";

  private static NodeFactory factory;

  public static Factory<RSIamRoleClause, Builder> Factory 
  {
   get 
   {
    return factory ?? (factory = new NodeFactory());   
   }  
  }

  /// <summary>
  /// A passed expression replaces the current one only when its Kind is not 0; otherwise Expression
  /// is kept. IamRole always carries over, and TrackCopy links the copy to this node.
  /// </summary>
  public RSIamRoleClause Copy(Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> expression = default(Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName>), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
  {
   var copy = RSEmit.Instance.CreateIamRoleClause(this.IamRole, (expression.Kind != 0)? expression : this.Expression);
   this.TrackCopy(copy, trackerTokenSource);
   return copy;
  }

  /// <summary>
  /// Applies the replacer to IamRole and to the Choice, then builds a fresh node from the results.
  /// </summary>
  protected override Compound Replace(ReplacerContext ctx)
  {
   return RSEmit.Instance.CreateIamRoleClause(ctx.Apply(this.IamRole), ctx.Apply(this.Expression));
  }

		

		

		

		#region NodeFactory

		private class NodeFactory: Factory<RSIamRoleClause, Builder>
		{
			protected override RSIamRoleClause CreateErrorNode(ref LocationInfo location)
			{
				return new RSIamRoleClause(ref location);
			}

			protected override RSIamRoleClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSIamRoleClause(text);
			}

			public override Builder CreateBuilder(RSIamRoleClause node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region NodeSerializer

		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<RSIamRoleClause>
		{
			public override long Key
			{
				get
				{
					return RSIamRoleClause.uniqueKey;
				}
			}

			/// <summary>
			/// The Choice writes itself after IamRole. CreateObject reads IamRole first and then
			/// calls Choice.Read, so the two orders must stay matched.
			/// </summary>
			protected override void WriteChildren(RSIamRoleClause node, SerializerContext ctx)
			{
				ctx.Write(node.IamRole);
				node.Expression.Serialize(ctx);
			}

			protected override RSIamRoleClause CreateObject(SerializerContext ctx)
			{
				return
					new RSIamRoleClause(
								(RSKeyword) ctx.Read(),
								Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName>.Read(ctx),
								0 /*filler*/
								);
			}
		}

		private const long uniqueKey = 639276723832921651L;
		#endregion

		#region NodeBuilder

  ///<summary>
  ///Builder for <see cref="RSIamRoleClause"> node
  ///</summary>
  public class Builder : CompoundBuilder<RSIamRoleClause>
  {
   private Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> expression;
   private Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> expressionBuilder;

   public Builder(RSIamRoleClause origin = null) : base(origin)
   {
    if(origin != null)
    {
     this.expression = origin.Expression;
    }
   }

   public override int TypeId 
   {
    get 
    {
     return RSConstants.IamRoleClause;
    }
   }

   /// <summary>
   /// Created on first read from the current expression and kept until Expression is set again.
   /// </summary>
   public ChoiceBuilder<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> ExpressionBuilder 
   {
    get 
    {
     return expressionBuilder ?? (expressionBuilder = CreateChoiceBuilder(this.expression));
    }
   }

   public Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> Expression 
   {
    get 
    {
     return expression;
    }

    // A null Value is refused only without an origin. Setting a value drops any ChoiceBuilder, so
    // edits made through the old ExpressionBuilder are lost and the next read starts from the new
    // value.
    set
    {
     if((this.Origin == null) && (value.Value == null))
     {
      throw new ArgumentNullException("value", "Expression value can't be null.");
     }

     this.expression = value;
     this.SetModified();
     this.expressionBuilder = null;
    }
   }
   
   /// <summary>
   /// Both branches first build the ChoiceBuilder when one exists and store the result back in
   /// expression, so later reads of Expression see what was built. With an origin, the result goes
   /// to Copy, where a Kind of 0 keeps the origin's expression. Without one, RSEmit creates the
   /// node with the builder's comments, and an ArgumentNullException becomes the builder's
   /// missing-member exception.
   /// </summary>
   protected override RSIamRoleClause BuildImpl()
   {
    if(this.Origin != null)
    {
     var origin = this.Origin;

     Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> newExpression;
     if(this.expressionBuilder != null)
     {
      newExpression = this.expression = this.expressionBuilder.Build();
     }
     else
     {
      newExpression = this.expression;
     }
     return origin.Copy(newExpression, this.CopyTrackerToken);
    }

    try
    {
    
      var kw = RSEmit.Instance;
      Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> newExpression;
      if(this.expressionBuilder != null)
      {
       newExpression = this.expression = this.expressionBuilder.Build();
      }
      else
      {
       newExpression = this.expression;
      }
      return kw.IamRoleClause(newExpression, this.Comments);
    }
    catch(ArgumentNullException ex)
    {
     throw this.GetMissingMemberException(ex);
    }

   }
  }
		#endregion
	}
}
