/*
 * Models a returned EXECUTE statement as an immutable syntax node: keyword tokens for Query and
 * Execute, the Command literal, an optional USING keyword and a comma-separated Parameters
 * sequence. Internal constructors reject null members, while protected ones used by the serializer
 * and error paths assign fields without checks. GetSlot, Replace and the Serializer all visit the
 * five children in one fixed order. Copy and the nested Builder describe USING as a nullable bool,
 * where null keeps the current token, and rebuild through PgEmit while leaving the original node
 * unchanged.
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
   /// EXECUTE query_literal [USING expression [, ...]]
   /// </summary>
   public class PgReturnExecuteCommand : PgCompound, ISqlReturnValue
   {
      /// <summary>
      /// Copy always passes Query and Execute through from the current node, so neither the Builder
      /// nor Copy can change these two tokens.
      /// </summary>
      public readonly SqlKeyword Query;
      public readonly SqlKeyword Execute;
      public readonly SqlLiteralExpr Command;

      /// <summary>
      /// Has no value when the statement lacks a USING clause; MemberValidation does not check it.
      /// </summary>
      public readonly Option<SqlKeyword> Using;
      public readonly Sequence<SqlExpr, SqlComma> Parameters;

      public const string NodeName = "ReturnExecuteCommand";

      static NodeFactory factory;
      /// <summary>
      /// Returned as the Serializer's Key to identify this node type in serialized data.
      /// </summary>
      private const long uniqueKey = 639276723732180530L;

      /// <summary>
      /// Validation runs inside the constructor initializer, so a null member throws before the
      /// base constructor runs. The ternary always yields query, because MemberValidation either
      /// returns true or throws.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal PgReturnExecuteCommand(SqlKeyword query,
         SqlKeyword execute,
         SqlLiteralExpr command,
         Option<SqlKeyword> @using,
         Sequence<SqlExpr, SqlComma> parameters)
         : this(MemberValidation(query, execute, command, parameters) ? query : default,
              execute,
              command,
              @using,
              parameters,
              0)
      {
      }

      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(SqlKeyword query,
         SqlKeyword execute,
         SqlLiteralExpr command,
         Sequence<SqlExpr, SqlComma> parameters)
      {
         // Members are checked in declaration order and only the first null one is reported, e.g.
         // a null Execute and a null Command give ParamName "Execute".
         var memberName = query == null ? nameof(Query) :
            execute == null ? nameof(Execute) :
            command == null ? nameof(Command) :
            parameters == null ? nameof(Parameters) :
            null;

         if (memberName != null)
            throw new ArgumentNullException(memberName, $"{nameof(PgReturnExecuteCommand)} must not contain null members.");

         return true;
      }

      /// <summary>
      /// Assigns fields with no null checks. The trailing int only tells this overload apart from
      /// the validating one, and Serializer.CreateObject passes 0 here.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected PgReturnExecuteCommand(SqlKeyword query,
         SqlKeyword execute,
         SqlLiteralExpr command,
         Option<SqlKeyword> @using,
         Sequence<SqlExpr, SqlComma> parameters,
         int __filler)
         : base(0)
      {
         Query = query;
         Execute = execute;
         Command = command;
         Using = @using;
         Parameters = parameters;
      }

      /// <summary>
      /// Validates like the first constructor, then also records the source location.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal PgReturnExecuteCommand(SqlKeyword query,
         SqlKeyword execute,
         SqlLiteralExpr command,
         Option<SqlKeyword> @using,
         Sequence<SqlExpr, SqlComma> parameters,
         ref LocationInfo locationInfo)
         : this(ref locationInfo,
              MemberValidation(query, execute, command, parameters) ? query : default,
              execute,
              command,
              @using,
              parameters)
      {
      }



      [ExcludeFromCodeCoverage]
      protected PgReturnExecuteCommand(ref LocationInfo locationInfo, SqlKeyword query,
         SqlKeyword execute,
         SqlLiteralExpr command,
         Option<SqlKeyword> @using,
         Sequence<SqlExpr, SqlComma> parameters)
         : base(ref locationInfo, false)
      {
         Query = query;
         Execute = execute;
         Command = command;
         Using = @using;
         Parameters = parameters;
      }

      /// <summary>
      /// Fields stay null on this path, so callers must not assume the members are set.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected PgReturnExecuteCommand(ref LocationInfo locationInfo, bool isError)
         : base(ref locationInfo, isError)
      {
      }

      [ExcludeFromCodeCoverage]
      protected internal PgReturnExecuteCommand(Sequence<PlainAtom> text)
         : base(text)
      {
      }

      /// <summary>
      /// Builds an error node at a location by passing isError as true; NodeFactory uses it.
      /// Members are left null.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal PgReturnExecuteCommand(ref LocationInfo locationInfo)
         : base(ref locationInfo, true)
      {
      }

      [ExcludeFromCodeCoverage]
      protected PgReturnExecuteCommand(PlainAtom node)
         : base(node)
      {
      }
      [ExcludeFromCodeCoverage]
      protected override int AstType => PgConstants.ReturnExecuteCommand;

      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
         // Slot indices follow field order: 0 Query, 1 Execute, 2 Command, 3 Using, 4 Parameters.
         // Optional and sequence members fill the slot themselves.
         switch (index)
         {
            case 0: return slot.Fill(Query);
            case 1: return slot.Fill(Execute);
            case 2: return slot.Fill(Command);
            case 3: return this.Using.Fill(ref slot);
            case 4: return this.Parameters.Fill(ref slot);
         }

         // Any index outside 0..4 ends up here, e.g. index 5 with SlotCount 5.
         throw new ArgumentException("Index out of bounds");
      }

      [ExcludeFromCodeCoverage]
      protected override int SlotCount => 5;


      /// <summary>
      /// gets the factory to create new PgReturnExecuteCommand.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public static Factory<PgReturnExecuteCommand, Builder> Factory => factory ?? (factory = new NodeFactory());

      [ExcludeFromCodeCoverage]
      public PgReturnExecuteCommand Copy(
          SqlLiteralExpr command = default,
          bool? @using = default,
          Sequence<SqlExpr, SqlComma> parameters = default,
          ICopyTrackerTokenSource trackerTokenSource = default)
      {
         var result = PgEmit.Instance.CreateReturnExecuteCommand(this.Query, this.Execute, command ?? this.Command, @using.HasValue ? @using.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Using : Option.Empty : this.Using, parameters ?? this.Parameters);
         this.TrackCopy(result, trackerTokenSource);
         return result;
      }

      [ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx)
      {
         // Passes every child, including Query and Execute, through the replacer context and emits
         // a new node from the results.
         return
            PgEmit.Instance.CreateReturnExecuteCommand(
               ctx.Apply(this.Query),
               ctx.Apply(this.Execute),
               ctx.Apply(this.Command),
               ctx.Apply(this.Using),
               ctx.Apply(this.Parameters)
            );
      }

      [ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<PgReturnExecuteCommand, PgReturnExecuteCommand.Builder>
      {
         /// <summary>
         /// Error nodes come from either a source location or raw text, and their members stay
         /// unset.
         /// </summary>
         protected override PgReturnExecuteCommand CreateErrorNode(ref LocationInfo location)
         {
            return new PgReturnExecuteCommand(ref location);
         }

         protected override PgReturnExecuteCommand CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new PgReturnExecuteCommand(text);
         }

         public override Builder CreateBuilder(PgReturnExecuteCommand node)
         {
            return new Builder(node);
         }
      }

      [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<PgReturnExecuteCommand>
      {
         public override long Key => PgReturnExecuteCommand.uniqueKey;

         /// <summary>
         /// The write order must match the read order in CreateObject, or the children would be
         /// cast to the wrong types.
         /// </summary>
         protected override void WriteChildren(PgReturnExecuteCommand node, SerializerContext ctx)
         {
            ctx.Write(node.Query);
            ctx.Write(node.Execute);
            ctx.Write(node.Command);
            node.Using.Serialize(ctx);
            node.Parameters.Serialize(ctx);
         }

         protected override PgReturnExecuteCommand CreateObject(SerializerContext ctx)
         {
            // Uses the unvalidated constructor, so the deserialized children are not checked for
            // null.
            return new PgReturnExecuteCommand(
                 (SqlKeyword)ctx.Read(),
(SqlKeyword)ctx.Read(),
(SqlLiteralExpr)ctx.Read(),
Option<SqlKeyword>.Read(ctx),
Sequence<SqlExpr, SqlComma>.Read(ctx),
0
            );
         }
      }


      /// <summary>
      /// This class allows overrride the node information in the <see cref="PgReturnExecuteCommand"/>
      /// </summary>
      [ExcludeFromCodeCoverage]
      public class Builder : CompoundBuilder<PgReturnExecuteCommand>
      {
         Member<SqlLiteralExpr> command;
         bool? @using;
         Sequence<SqlExpr, SqlComma> parameters;
         SequenceBuilder<SqlExpr, SqlComma> parametersBuilder;

         /// <summary>
         /// Copies the editable members from origin. Query and Execute are not held here because
         /// Copy keeps the origin's tokens.
         /// </summary>
         public Builder(PgReturnExecuteCommand origin = default)
            : base(origin)
         {
            if (origin != null)
            {
               this.command.Value = origin.Command;
               // The flag is set to true only when origin has USING. Otherwise it stays null,
               // which Copy also reads as "keep the origin's empty USING".
               if (origin.Using.HasValue)
                  this.@using = new Nullable<bool>(origin.Using.HasValue);
               this.parameters = origin.Parameters;
            }
         }

         public override int TypeId => PgConstants.ReturnExecuteCommand;

         public SqlLiteralExpr Command { get => this.command.Value; set => this.command.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Command)} value can't be null."), this); }


         public TBuilder GetCommandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
             where TNode : SqlLiteralExpr
             where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return this.GetBuilder(factory, ref this.command);
         }
         public void SetCommandBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlLiteralExpr
         {
            this.command.SetBuilder(builder, this);
         }
         public MemberProxy<SqlLiteralExpr> GetCommandSlot()
         {
            return CreateMemberProxy(this, static builder => ref builder.command);
         }

         /// <summary>
         /// Null means "leave as is" when building from an origin, not "remove USING"; assigning
         /// false removes it.
         /// </summary>
         public bool? Using { get => this.@using; set { this.@using = value; this.SetModified(); } }

         public SequenceBuilder<SqlExpr, SqlComma> ParametersBuilder => this.parametersBuilder ?? (this.parametersBuilder = this.CreateSequenceBuilder(this.parameters));
         /// <summary>
         /// Clears parametersBuilder so that BuildImpl uses the newly assigned sequence instead of
         /// an older builder's edits.
         /// </summary>
         public Sequence<SqlExpr, SqlComma> Parameters { get => parameters; set { parameters = value; this.SetModified(); this.parametersBuilder = null; } }

         protected override PgReturnExecuteCommand BuildImpl()
         {
            if (this.Origin != null)
            {
               // When an origin exists, the result is a Copy of it. A pending ParametersBuilder
               // takes precedence over the stored sequence.
               return this.Origin.Copy(this.command.GetValue(), this.@using, this.parametersBuilder?.Build() ?? this.parameters, this.CopyTrackerToken);
            }

            try
            {
               return PgEmit.Instance.ReturnExecuteCommand(this.command.GetValue(), this.@using, this.parametersBuilder?.Build() ?? this.parameters, this.Comments);
            }
            catch (ArgumentNullException exc)
            {
               // Turns a null-member failure from PgEmit into the builder's missing-member
               // exception.
               throw this.GetMissingMemberException(exc);
            }
         }
      }
   }
}
