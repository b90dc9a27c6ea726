/*
 * Models a submultiset expression as a five-part node: Left, an optional Not, the Operator, an Of
 * keyword and Right. Left, Operator and Right live in the base calculation operation, while Not
 * and Of are fields of this class. The internal constructors reject null parts except Not. GetSlot
 * and the serializer both use the order Left, Not, Operator, Of, Right. Copy, Replace and the
 * nested Builder all create new nodes through SqlEmit.Instance. The Builder holds only Left, Not
 * and Right, and with an origin node it builds by calling Copy on that origin.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
   /// <summary>
   /// The base constructors receive only left, operator and right, so Not and Of must be set by
   /// each constructor of this class.
   /// </summary>
   public class SqlSubmultisetExpression : SqlCalculationOperation
   {
      #region Class AST Members Definition

      /// <summary>
      /// Stays null until the Factory getter first runs; that getter then creates it and reuses it
      /// afterwards.
      /// </summary>
      private static NodeFactory factory;

      public const string NodeName = "SubmultisetExpression";

      [AfterAttribute("Left")]
      public readonly Option<SqlNotKeywordBase> Not;

      /// <summary>
      /// Submultiset is another name for the base Operator and returns the same object.
      /// </summary>
      [AfterAttribute("Not")]
      public SqlOperator Submultiset => Operator;

      /// <summary>
      /// Of is required: MemberValidation throws when it is null, although the unvalidated
      /// protected constructors do not check it.
      /// </summary>
      [AfterAttribute("Operator")]
      public readonly SqlKeyword Of;

      // Other Classes Common Definition
      protected internal override Miberia.AnsiSql.AST.Precedence Precedence
      {
         get
         {
            return Miberia.AnsiSql.AST.Precedence.Assignment;
         }
      }

      [ExcludeFromCodeCoverage]
      protected override int AstType
      {
         get
         {
            return SqlConstants.SubmultisetExpression;
         }
      }

      [ExcludeFromCodeCoverage]
      protected override int SlotCount
      {
         get
         {
            // Five slots, matching GetSlot indexes 0 to 4.
            return 5;
         }
      }

      [ExcludeFromCodeCoverage]
      public static Zenletia.Common.AST.Factory<SqlSubmultisetExpression, Builder> Factory
      {
         get
         {
            // The factory is created on the first call and returned on every later call.
            return factory ?? (factory = new NodeFactory());
         }
      }

      #endregion Class AST Members Definition

      #region Constructor

      /// <summary>
      /// Validation runs inside the initializer, before the protected constructor stores anything.
      /// Not is left out of the check because an Option can stand for an absent keyword.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal SqlSubmultisetExpression(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlKeyword of, SqlExpr right)
          : this(MemberValidation(left, @operator, of, right) ? left : null, not, @operator, of, right, 0)
      {
      }

      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlKeyword of, SqlExpr right)
      {
         // Parts are checked in the order Left, Operator, Of, Right. For example, with operator
         // and right both null, the exception names "Operator".
         string nullArgument =
             left == null
                 ? "Left"
                 : @operator == null
                 ? "Operator"
                 : of == null
                 ? "Of"
                 : right == null
                 ? "Right"
                 : null;

         if (nullArgument != null)
         {
            throw new System.ArgumentNullException(nullArgument, "SqlSubmultisetExpression must not contain null members.");
         }
         return true;
      }

      /// <summary>
      /// The extra int only sets this overload apart from the internal five-argument constructor.
      /// This overload skips MemberValidation, and the serializer calls it with 0.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SqlSubmultisetExpression(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlKeyword of, SqlExpr right, int __filler)
         : base(left, @operator, right, 0)
      {
         Not = not;
         Of = of;
      }

      [ExcludeFromCodeCoverage]
      internal SqlSubmultisetExpression(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlKeyword of, SqlExpr right, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(left, @operator, of, right) ? left : null, not, @operator, of, right)
      {
      }

      /// <summary>
      /// Unvalidated form that keeps a location; the internal constructor taking a location calls
      /// it after validating.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SqlSubmultisetExpression(ref LocationInfo locationInfo, SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlKeyword of, SqlExpr right)
         : base(ref locationInfo, left, @operator, right)
      {
         Not = not;
         Of = of;
      }

      /// <summary>
      /// Passes the caller's error flag straight to the base constructor and leaves Not and Of
      /// unset.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SqlSubmultisetExpression(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
      {
      }

      /// <summary>
      /// Used by NodeFactory to build an error node from raw text.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal SqlSubmultisetExpression(Sequence<PlainAtom> text)
          : base(text)
      {
      }

      /// <summary>
      /// Always marks the node as an error; NodeFactory uses it for error nodes that have only a
      /// location.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal SqlSubmultisetExpression(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
      {
      }

      [ExcludeFromCodeCoverage]
      protected SqlSubmultisetExpression(PlainAtom node)
          : base(node)
      {
      }

      #endregion Constructor

      #region Factory

      /// <summary>
      /// Implementation for creating nodes.
      /// </summary>
      [ExcludeFromCodeCoverage]
      private class NodeFactory : Zenletia.Common.AST.Factory<SqlSubmultisetExpression, Builder>
      {
         #region Methods

         protected override SqlSubmultisetExpression CreateErrorNode(ref LocationInfo location)
         {
            return new SqlSubmultisetExpression(ref location);
         }

         protected override SqlSubmultisetExpression CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SqlSubmultisetExpression(text);
         }

         public override Builder CreateBuilder(SqlSubmultisetExpression node)
         {
            return new Builder(node);
         }

         #endregion Methods
      }

      #endregion Factory

      #region Serialization

      [Export(typeof(ISerializerDelegate))]
      [ExcludeFromCodeCoverage]
      internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlSubmultisetExpression>
      {
         #region Serialization

         private const long uniqueKey = 639276723486147957L;
         public override long Key { get { return uniqueKey; } }

         /// <summary>
         /// Writes must follow the exact order that CreateObject reads. Not goes through
         /// Option.Serialize and is read back with Option.Read, so an absent Not still round-trips.
         /// </summary>
         protected override void WriteChildren(SqlSubmultisetExpression node, SerializerContext ctx)
         {
            ctx.Write(node.Left);
            node.Not.Serialize(ctx);
            ctx.Write(node.Operator);
            ctx.Write(node.Of);
            ctx.Write(node.Right);
         }

         protected override SqlSubmultisetExpression CreateObject(SerializerContext ctx)
         {
            // Calls the unvalidated constructor, so no null check runs while reading.
            return new SqlSubmultisetExpression(ctx.Read<SqlExpr>(), Option<SqlNotKeywordBase>.Read(ctx), ctx.Read<SqlOperator>(), ctx.Read<SqlKeyword>(), ctx.Read<SqlExpr>(), 0);
         }
         #endregion
      }

      #endregion Serialization

      #region Methods

      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
         // Indexes follow the written order: 0 Left, 1 Not, 2 Operator, 3 Of, 4 Right.
         switch (index)
         {
            case 0:
               return slot.Fill(Left);
            case 1:
               // Not fills the slot through its Option, which covers the case of a missing
               // keyword.
               return Not.Fill(ref slot);
            case 2:
               return slot.Fill(Operator);
            case 3:
               return slot.Fill(Of);
            case 4:
               return slot.Fill(Right);
            default:
               // Any index outside 0 to 4, including a negative one, throws.
               throw new System.ArgumentException("Index out of bounds");
         }
      }

      protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
      {
         // The base hook supplies only the operands. Not is passed as null, which means keep, so
         // Not, Operator and Of all come from this node.
         return Copy(left, right: right, trackerTokenSource: trackerTokenSource);
      }

      protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
      {
         return Copy(left, right: right, trackerTokenSource: trackerTokenSource);
      }

      /// <summary>
      /// A null not keeps the current Not, while a supplied Option replaces it even when that
      /// Option is empty. Operator and Of cannot be changed here: they are always taken from this
      /// node.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public SqlSubmultisetExpression Copy(
            SqlExpr left = null,
            Option<SqlNotKeywordBase>? not = null,
            SqlExpr right = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
      {
         var newNode = SqlEmit.Instance.CreateSubmultisetExpression(
            left ?? Left,
            not.HasValue ? not.Value : Not,
            this.Operator,
            Of,
            right ?? Right);

         // Records the copy against the tracker token source before the new node is returned.
         TrackCopy(newNode, trackerTokenSource);

         return newNode;
      }

      protected override Compound Replace(ReplacerContext ctx)
      {
         // Applies the context to all five children, including Not and Of, so unlike Copy a
         // replacement can change the operator and the Of keyword.
         return SqlEmit.Instance.CreateSubmultisetExpression(
             left: ctx.Apply<SqlExpr>(Left),
             not: ctx.Apply<SqlNotKeywordBase>(Not),
             submultiset: ctx.Apply<SqlOperator>(Submultiset),
             of: ctx.Apply<SqlKeyword>(Of),
             right: ctx.Apply<SqlExpr>(Right));
      }

      #endregion Methods

      #region Builder

      /// <summary>
      /// Operator and Of have no builder members. With an origin they come from it through Copy,
      /// and without one SqlEmit supplies them.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public class Builder : CompoundBuilder<SqlSubmultisetExpression>
      {
         private BaseBuilder.Member<SqlExpr> left;
         private BaseBuilder.Member<SqlNotKeywordBase> not;
         private BaseBuilder.Member<SqlExpr> right;

         public Builder(SqlSubmultisetExpression origin = null)
            : base(origin)
         {
            // Not is loaded only when the origin has one, so the not member stays unset otherwise.
            if (origin != null)
            {
               left.Value = origin.Left;
               if (origin.Not.HasValue)
               {
                  not.Value = origin.Not.Value;
               }
               right.Value = origin.Right;
            }
         }

         public override int TypeId
         {
            get
            {
               return SqlConstants.SubmultisetExpression;
            }
         }

         public SqlExpr Left
         {
            get
            {
               return left.Value;
            }
            set
            {
               // Left and Right reject null right away, while the Not setter below accepts any
               // value.
               left.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Left value can't be null."), this);
            }
         }

         public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref left);
         }

         public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
         {
            left.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
         }

         public MemberProxy<SqlExpr> GetLeftSlot()
         {
            // The lambda returns the field by reference, so the proxy works on this builder's own
            // left member.
            return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.left);
         }

         public SqlNotKeywordBase Not
         {
            get
            {
               return not.Value;
            }
            set
            {
               // Unlike Left and Right, this setter does no null check.
               not.SetValue(value, this);
            }
         }

         public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlNotKeywordBase
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlNotKeywordBase, TNode, TBuilder>(factory, ref not);
         }

         public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlNotKeywordBase
         {
            not.SetBuilder((IAstBuilder<SqlNotKeywordBase>)builder, this);
         }

         public MemberProxy<SqlNotKeywordBase> GetNotSlot()
         {
            // This lambda returns the not field by reference, in the same way as GetLeftSlot.
            return BaseBuilder.CreateMemberProxy<Builder, SqlNotKeywordBase>(this, builder => ref builder.not);
         }

         public SqlExpr Right
         {
            get
            {
               return right.Value;
            }
            set
            {
               right.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Right value can't be null."), this);
            }
         }

         public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref right);
         }

         public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
         {
            right.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
         }

         public MemberProxy<SqlExpr> GetRightSlot()
         {
            return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.right);
         }

         protected override SqlSubmultisetExpression BuildImpl()
         {
            // With an origin, Not comes from its nested builder if one was set, otherwise from the
            // stored value. It is always wrapped by Option.New, so Copy takes it instead of
            // keeping the origin's Not.
            if (Origin != null)
            {
               return Origin.Copy(
                  left.GetValue(),
                  Option.New(((IBuilder<SqlNotKeywordBase>)not.Builder)?.Build() ?? not.Value),
                  right.GetValue(),
                  CopyTrackerToken);
            }

            try
            {
               // Without an origin, the node is built from the builder's members plus its
               // Comments.
               return SqlEmit.Instance.SubmultisetExpression(
                  left.GetValue(),
                  right.GetValue(),
                  ((IBuilder<SqlNotKeywordBase>)not.Builder)?.Build() ?? not.Value,
                  Comments);
            }
            catch (System.ArgumentNullException exception)
            {
               // An ArgumentNullException from a missing required member is turned into the
               // builder's missing-member exception.
               throw GetMissingMemberException(exception);
            }
         }
      }

      #endregion Builder
   }
}
