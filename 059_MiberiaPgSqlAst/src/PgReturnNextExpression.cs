/*
 * Represents a RETURN NEXT statement as an immutable syntax node holding the NEXT keyword token
 * and the returned expression. Internal constructors reject null members, while protected ones for
 * deserialization and error nodes skip the checks. GetSlot, Replace and the Serializer all visit
 * Next first and Expr second. Copy and the nested Builder can change only Expr and create new
 * nodes through PgEmit, carrying Next over unchanged.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Pg.Sql.Ast
{
   /// <summary>
   /// RETURN NEXT expression;
   /// </summary>
   public class PgReturnNextExpression : PgCompound, ISqlReturnValue
   {
      /// <summary>
      /// Copy always reuses this token, so only Expr can change through Copy or the Builder.
      /// </summary>
      public readonly SqlKeyword Next;
      public readonly SqlExpr Expr;

      public const string NodeName = "ReturnNextExpression";

      static NodeFactory factory;
      /// <summary>
      /// Returned as the Serializer's Key to identify this node type in serialized data.
      /// </summary>
      private const long uniqueKey = 639276723732182302L;

      /// <summary>
      /// MemberValidation throws before the base constructor runs when a member is null. Otherwise
      /// it returns true and next passes through unchanged.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal PgReturnNextExpression(SqlKeyword next,
         SqlExpr expr)
         : this(MemberValidation(next, expr) ? next : default,
              expr,
              0)
      {
      }

      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(SqlKeyword next,
         SqlExpr expr)
      {
         // Next is checked before Expr, so if both are null the exception names Next.
         var memberName = next == null ? nameof(Next) :
            expr == null ? nameof(Expr) :
            null;

         if (memberName != null)
            throw new ArgumentNullException(memberName, $"{nameof(PgReturnNextExpression)} must not contain null members.");

         return true;
      }

      /// <summary>
      /// Skips validation. The int parameter only separates this overload, and the Serializer
      /// passes 0.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected PgReturnNextExpression(SqlKeyword next,
         SqlExpr expr,
         int __filler)
         : base(0)
      {
         Next = next;
         Expr = expr;
      }

      [ExcludeFromCodeCoverage]
      internal PgReturnNextExpression(SqlKeyword next,
         SqlExpr expr,
         ref LocationInfo locationInfo)
         : this(ref locationInfo,
              MemberValidation(next, expr) ? next : default,
              expr)
      {
      }

      [ExcludeFromCodeCoverage]
      protected PgReturnNextExpression(ref LocationInfo locationInfo, SqlKeyword next,
         SqlExpr expr)
         : base(ref locationInfo, false)
      {
         Next = next;
         Expr = expr;
      }

      [ExcludeFromCodeCoverage]
      protected PgReturnNextExpression(ref LocationInfo locationInfo, bool isError)
         : base(ref locationInfo, isError)
      {
      }

      [ExcludeFromCodeCoverage]
      protected internal PgReturnNextExpression(Sequence<PlainAtom> text)
         : base(text)
      {
      }

      /// <summary>
      /// Error-node constructor that passes isError as true; Next and Expr stay null.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal PgReturnNextExpression(ref LocationInfo locationInfo)
         : base(ref locationInfo, true)
      {
      }

      [ExcludeFromCodeCoverage]
      protected PgReturnNextExpression(PlainAtom node)
         : base(node)
      {
      }
      [ExcludeFromCodeCoverage]
      protected override int AstType => PgConstants.ReturnNextExpression;

      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
         switch (index)
         {
            // Slot 0 is Next and slot 1 is Expr, the same order the Serializer writes.
            case 0: return slot.Fill(Next);
            case 1: return slot.Fill(Expr);
         }

         // Reached for any index other than 0 or 1.
         throw new ArgumentException("Index out of bounds");
      }

      [ExcludeFromCodeCoverage]
      protected override int SlotCount => 2;


      /// <summary>
      /// gets the factory to create new PgReturnNextExpression.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public static Factory<PgReturnNextExpression, Builder> Factory => factory ?? (factory = new NodeFactory());

      /// <summary>
      /// A null expr keeps the current Expr. The result is a new node, and TrackCopy links it to
      /// this one through the optional tracker source.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public PgReturnNextExpression Copy(
          SqlExpr expr = default,
          ICopyTrackerTokenSource trackerTokenSource = default)
      {
         var result = PgEmit.Instance.CreateReturnNextExpression(this.Next, expr ?? this.Expr);
         this.TrackCopy(result, trackerTokenSource);
         return result;
      }

      [ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx)
      {
         // Applies the replacer to both children, including Next, and emits a fresh node.
         return
            PgEmit.Instance.CreateReturnNextExpression(
               ctx.Apply(this.Next),
               ctx.Apply(this.Expr)
            );
      }

      [ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<PgReturnNextExpression, PgReturnNextExpression.Builder>
      {
         protected override PgReturnNextExpression CreateErrorNode(ref LocationInfo location)
         {
            return new PgReturnNextExpression(ref location);
         }

         protected override PgReturnNextExpression CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new PgReturnNextExpression(text);
         }

         public override Builder CreateBuilder(PgReturnNextExpression node)
         {
            return new Builder(node);
         }
      }

      [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<PgReturnNextExpression>
      {
         public override long Key => PgReturnNextExpression.uniqueKey;

         protected override void WriteChildren(PgReturnNextExpression node, SerializerContext ctx)
         {
            // Read back in this exact order by CreateObject, so the two lines must stay in step.
            ctx.Write(node.Next);
            ctx.Write(node.Expr);
         }

         protected override PgReturnNextExpression CreateObject(SerializerContext ctx)
         {
            // Calls the unvalidated constructor, so null children read from the stream are not
            // rejected here.
            return new PgReturnNextExpression(
                 (SqlKeyword)ctx.Read(),
(SqlExpr)ctx.Read(),
0
            );
         }
      }


      /// <summary>
      /// This class allows overrride the node information in the <see cref="PgReturnNextExpression"/>
      /// </summary>
      [ExcludeFromCodeCoverage]
      public class Builder : CompoundBuilder<PgReturnNextExpression>
      {
         Member<SqlExpr> expr;

         public Builder(PgReturnNextExpression origin = default)
            : base(origin)
         {
            if (origin != null)
            {
               // Only Expr is editable, so only Expr is taken from origin.
               this.expr.Value = origin.Expr;
            }
         }

         public override int TypeId => PgConstants.ReturnNextExpression;

         /// <summary>
         /// Assigning null throws immediately instead of waiting until Build.
         /// </summary>
         public SqlExpr Expr { get => this.expr.Value; set => this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Expr)} value can't be null."), this); }


         public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
             where TNode : SqlExpr
             where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return this.GetBuilder(factory, ref this.expr);
         }
         public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
         {
            this.expr.SetBuilder(builder, this);
         }
         public MemberProxy<SqlExpr> GetExprSlot()
         {
            return CreateMemberProxy(this, static builder => ref builder.expr);
         }

         protected override PgReturnNextExpression BuildImpl()
         {
            // Builds by copying the origin when there is one, keeping its Next token.
            if (this.Origin != null)
            {
               return this.Origin.Copy(this.expr.GetValue(), this.CopyTrackerToken);
            }

            try
            {
               // Without an origin, PgEmit creates the node from Expr and the builder's comments.
               // A missing Expr surfaces as ArgumentNullException and is rethrown as the builder's
               // missing-member exception.
               return PgEmit.Instance.ReturnNextExpression(this.expr.GetValue(), this.Comments);
            }
            catch (ArgumentNullException exc)
            {
               throw this.GetMissingMemberException(exc);
            }
         }
      }
   }
}
