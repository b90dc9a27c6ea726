/*
 * Holds one immutable syntax node for an ALTER TABLE clause of the form INSERT [INTO] table, made
 * of the INSERT keyword, an optional INTO keyword and the save-table name. The internal
 * constructors check that the keyword and name are not null, then hand off to protected
 * constructors that only assign fields. The other constructors build error nodes from a location
 * or raw text. Generic traversal sees the children through slots 0 to 2, in the same order the
 * nested Serializer writes and reads them. Changes never mutate a node: Copy, Replace and the
 * Builder all return a new node made through TdEmit.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>AlterTableWithInsert</summary>
public class TdAlterTableWithInsert : TdAlterTableToCurrentWithValue
{
    /// <summary>
    /// The check runs inside the chained argument, so it happens before any field is set. It either
    /// throws or returns true, so insert passes through unchanged. For example, a null
    /// saveTableName throws ArgumentNullException naming SaveTableName.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAlterTableWithInsert(SqlKeyword insert, Option<SqlKeyword> into, SqlName saveTableName)
      : this(MemberValidation(insert, saveTableName) ? insert : null, into, saveTableName, 0)
    {
    }

    /// <summary>
    /// Into is not checked, because its absence is carried by the Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword insert, SqlName saveTableName)
    {
      // Insert is tested before SaveTableName, so when both are null the exception names only
      // Insert.
      var memberThatFailsValidation = 
           insert is null ? nameof(Insert)
        :  saveTableName is null ? nameof(SaveTableName)
        : null;
      return 
        memberThatFailsValidation != null 
          ? throw new ArgumentNullException(memberThatFailsValidation, "TdAlterTableWithInsert must not contain null members.") 
          : true;
    }

    /// <summary>
    /// The int parameter only tells this overload apart from the validating one with the same
    /// leading parameters. It does no null checks, and the serializer calls it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdAlterTableWithInsert(SqlKeyword insert, Option<SqlKeyword> into, SqlName saveTableName, int __filler)
      : base(0)
    {
      this.Insert = insert;
      this.Into = into;
      this.SaveTableName = saveTableName;
    }

    /// <summary>
    /// Runs the same validation as the first constructor but keeps the given source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAlterTableWithInsert(SqlKeyword insert, Option<SqlKeyword> into, SqlName saveTableName, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(insert, saveTableName) ? insert : null, into, saveTableName)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdAlterTableWithInsert(ref LocationInfo locationInfo, SqlKeyword insert, Option<SqlKeyword> into, SqlName saveTableName) 
      : base(ref locationInfo, isError: false)
    {
      this.Insert = insert;
      this.Into = into;
      this.SaveTableName = saveTableName;
    }

    [ExcludeFromCodeCoverage]
    protected TdAlterTableWithInsert(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
        
    [ExcludeFromCodeCoverage]
    protected internal TdAlterTableWithInsert(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Makes an error node with no members set, so Insert and SaveTableName stay null. NodeFactory
    /// uses this constructor for location-based errors.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdAlterTableWithInsert(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected TdAlterTableWithInsert(PlainAtom node)
      : base(node)
    {
    }

    /// <summary>AlterTableWithInsert</summary>
    public const string NodeName = "AlterTableWithInsert";

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.AlterTableWithInsert;

    /// <summary>
    /// Slots run 0 Insert, 1 Into, 2 SaveTableName, which must stay in step with SlotCount 3. Into
    /// fills the slot through its Option, and any index from 3 up throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      return index switch
      {
        0 => slot.Fill(this.Insert),
        1 => this.Into.Fill(ref slot),
        2 => slot.Fill(this.SaveTableName),
        _ => throw new ArgumentException("Index out of bounds"),
      };
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>AlterTableWithInsert</summary>
    public readonly SqlKeyword Insert;

    /// <summary>AlterTableWithInsert</summary>
    public readonly Option<SqlKeyword> Into;

    /// <summary>AlterTableWithInsert</summary>
    public readonly SqlName SaveTableName;

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory? factory;

    /// <summary>AlterTableWithInsert</summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdAlterTableWithInsert, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>AlterTableWithInsert</summary>
    [ExcludeFromCodeCoverage]
    public TdAlterTableWithInsert Copy(
        bool? into = default,
        SqlName? saveTableName = default,
        ICopyTrackerTokenSource? trackerTokenSource = default)
    {
      // Insert is always reused. A null into keeps the current Into, true forces the INTO keyword
      // and false gives an empty Option. For example, Copy(into: false) on INSERT INTO t yields
      // INSERT t. A null saveTableName keeps the current name.
      var result = TdEmit.Instance.CreateAlterTableWithInsert(
          this.Insert,
          into.HasValue ? (into.Value ? global::Miberia.AnsiSql.AST.Keyword.Into : Option.Empty) : this.Into, saveTableName ?? this.SaveTableName);

      // Links the new node to this one through the optional tracker token source.
      this.TrackCopy(result, trackerTokenSource);

      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) 
    {
      // Passes every child, including the Option, through the context so that replacements reach
      // nested nodes.
      return TdEmit.Instance.CreateAlterTableWithInsert(
          ctx.Apply(this.Insert),
          ctx.Apply(this.Into),
          ctx.Apply(this.SaveTableName));
    }

    /// <summary>
    /// Returned by Serializer.Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723623928606L;

    /// <summary>
    /// The Export attribute lets MEF composition find this serializer as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdAlterTableWithInsert>
    {
      public override long Key => TdAlterTableWithInsert.uniqueKey;

      protected override void WriteChildren(TdAlterTableWithInsert node, SerializerContext ctx)
      {
              ctx.Write(node.Insert);
      node.Into.Serialize(ctx);
      ctx.Write(node.SaveTableName);
      }

      protected override TdAlterTableWithInsert CreateObject(SerializerContext ctx)
      {
              // Reads children in exactly the order WriteChildren wrote them. It uses the filler
              // overload, so no null validation happens on read.
              return new((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdAlterTableWithInsert, Builder>
    {
      protected override TdAlterTableWithInsert CreateErrorNode(ref LocationInfo location)
      {
        return new TdAlterTableWithInsert(ref location);
      }

      protected override TdAlterTableWithInsert CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdAlterTableWithInsert(text);
      }

      public override Builder CreateBuilder(TdAlterTableWithInsert node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdAlterTableWithInsert>
    {
      /// <summary>
      /// The builder exposes no Insert member. BuildImpl either reuses the origin's Insert through
      /// Copy or lets TdEmit supply it.
      /// </summary>
      public Builder(TdAlterTableWithInsert? origin = default)
          : base(origin)
      {
              if(origin != null){
              if (origin.Into.HasValue){
                  // This sets into to true only when INTO is present. Without INTO the field stays
                  // null, which Copy treats as keeping the origin's empty Into.
                  this.into = origin.Into.HasValue;
              }
              this.saveTableName.Value = origin.SaveTableName;
              }
          }

      public override int TypeId => TdConstants.AlterTableWithInsert;

      /// <summary>
      /// Null leaves INTO unchanged on a copy, true requests INTO and false omits it.
      /// </summary>
      private bool? into;
      public bool? Into
      {
        get => this.into;
        set { this.into = value; this.SetModified(); }
      }

      private Member<SqlName> saveTableName;
      public SqlName SaveTableName
      {
        get => this.saveTableName.Value;
        set
        {
          // Null is rejected here, but the member can still be unset if it is never assigned;
          // BuildImpl reports that case.
          if (value is null)
            throw new ArgumentNullException(nameof(value), "SaveTableName value can't be null.");

          this.saveTableName.SetValue(value, this);
        }
      }

      public TBuilder GetSaveTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.GetBuilder(factory, ref this.saveTableName);
      }

      public void SetSaveTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlName
      {
        this.saveTableName.SetBuilder(builder, this);
      }

      public MemberProxy<SqlName> GetSaveTableNameSlot()
      {
        // The static lambda returns the field by reference, so edits through the proxy land on
        // this builder's member.
        return CreateMemberProxy(this, static (Builder builder) => ref builder.saveTableName);
      }

      protected override TdAlterTableWithInsert BuildImpl()
      {
        // With an origin, the node is rebuilt through Copy, so members never touched keep the
        // origin's values. Without one, a fresh node is made through TdEmit together with the
        // builder's comments.
        if (this.Origin is not null)
        {
          return this.Origin.Copy(
            this.into,
            this.saveTableName.GetValue(),
            this.CopyTrackerToken);
        }
        else
        {
          try
          {
            return TdEmit.Instance.AlterTableWithInsert(
                this.saveTableName.GetValue(),
                this.into,
                this.Comments);
          }
          catch (ArgumentNullException e)
          {
            // A missing save-table name shows up as ArgumentNullException from TdEmit and is
            // turned into the builder's missing-member exception.
            throw this.GetMissingMemberException(e);
          }
        }
      }
    }
  }
