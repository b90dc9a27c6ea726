/*
 * Represents an ADD clause inside an ALTER TABLE option list as an immutable syntax-tree node. It
 * holds an ADD keyword, an optional keyword, optional parentheses around a comma-separated list of
 * table elements, and an optional trailing node. Constructors assign the read-only fields, and
 * GetSlot exposes them as six positional children. Copy and Replace build new nodes through TdEmit
 * rather than changing this one. The nested Serializer writes the children in slot order and reads
 * them back in that same order. The nested Builder collects mutable member state, and BuildImpl
 * either copies from its origin node or emits a fresh node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Text;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
   [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
   public class TdAlterOptionsAddColumnName : TdAlterTableAlterOptions
   {
      /// <summary>
      /// The internal constructors reject a null value here through MemberValidation, but the
      /// protected constructors assign it without any check.
      /// </summary>
      public readonly Miberia.AnsiSql.AST.SqlKeyword @Add;
      public readonly Zenletia.Common.AST.Option<TdColumnRowSystemKeyword> Keyword;
      public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> Lpar;
      /// <summary>
      /// This is the only member besides Add that MemberValidation checks for null.
      /// </summary>
      public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlTableElement, Miberia.AnsiSql.AST.SqlComma> ColumnValue;
      public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> Rpar;
      public readonly Zenletia.Common.AST.Option<TdIntoOrAutoCompress> NodeValue;
      public const string NodeName = "AlterOptionsAddColumnName";
      /// <summary>
      /// This is created on the first read of the Factory property and reused after that.
      /// </summary>
      static NodeFactory factory;
      /// <summary>
      /// Serializer.Key returns this value for this node type.
      /// </summary>
      const long uniqueKey = 639276723623392673L;

      [ExcludeFromCodeCoverage]
      internal TdAlterOptionsAddColumnName(Miberia.AnsiSql.AST.SqlKeyword @add, Zenletia.Common.AST.Option<TdColumnRowSystemKeyword> keyword, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlTableElement, Miberia.AnsiSql.AST.SqlComma> columnValue, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Zenletia.Common.AST.Option<TdIntoOrAutoCompress> nodeValue) : this(MemberValidation(@add, columnValue) ? @add : null, keyword, lpar, columnValue, rpar, nodeValue, 0)
      {
      }

      /// <summary>
      /// Add is checked before ColumnValue, and only the first null member is reported. For
      /// example, if both are null, the ArgumentNullException names "Add".
      /// </summary>
      [ExcludeFromCodeCoverage]
      static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @add, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlTableElement, Miberia.AnsiSql.AST.SqlComma> columnValue)
      {
         var memberNameOrNull = ((object)@add == null ? nameof(@Add) : ((object)columnValue == null ? nameof(@ColumnValue) : null));
         if (memberNameOrNull != null)
         {
            throw new ArgumentNullException(memberNameOrNull, "TdAlterOptionsAddColumnName must not contain null members.");
         }
         return true;
      }

      /// <summary>
      /// Fields are assigned as given, with no null check. The int parameter exists only to give
      /// this overload a different signature from the internal constructor.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected TdAlterOptionsAddColumnName(Miberia.AnsiSql.AST.SqlKeyword @add, Zenletia.Common.AST.Option<TdColumnRowSystemKeyword> keyword, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlTableElement, Miberia.AnsiSql.AST.SqlComma> columnValue, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Zenletia.Common.AST.Option<TdIntoOrAutoCompress> nodeValue, int __filler) : base(0)
      {
         this.@Add = @add;
         this.@Keyword = keyword;
         this.@Lpar = lpar;
         this.@ColumnValue = columnValue;
         this.@Rpar = rpar;
         this.@NodeValue = nodeValue;
      }

      /// <summary>
      /// This works like the first internal constructor but carries source location. The validation
      /// again runs before the location-based overload assigns the fields.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal TdAlterOptionsAddColumnName(Miberia.AnsiSql.AST.SqlKeyword @add, Zenletia.Common.AST.Option<TdColumnRowSystemKeyword> keyword, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlTableElement, Miberia.AnsiSql.AST.SqlComma> columnValue, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Zenletia.Common.AST.Option<TdIntoOrAutoCompress> nodeValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@add, columnValue) ? @add : null, keyword, lpar, columnValue, rpar, nodeValue)
      {
      }

      /// <summary>
      /// This passes false for the base isError flag, marking the node as a normal node built from
      /// real members.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected TdAlterOptionsAddColumnName(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @add, Zenletia.Common.AST.Option<TdColumnRowSystemKeyword> keyword, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlTableElement, Miberia.AnsiSql.AST.SqlComma> columnValue, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Zenletia.Common.AST.Option<TdIntoOrAutoCompress> nodeValue) : base(ref locationInfo, false)
      {
         this.@Add = @add;
         this.@Keyword = keyword;
         this.@Lpar = lpar;
         this.@ColumnValue = columnValue;
         this.@Rpar = rpar;
         this.@NodeValue = nodeValue;
      }

      /// <summary>
      /// Only the location and error flag are set. Every member field keeps its default value.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected TdAlterOptionsAddColumnName(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
      {
      }

      /// <summary>
      /// NodeFactory.CreateErrorNode(text) builds its error node through this constructor, so every
      /// member field stays at its default value.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal TdAlterOptionsAddColumnName(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
      {
      }

      /// <summary>
      /// This passes true for isError and sets no members. NodeFactory.CreateErrorNode(ref
      /// location) uses it for error nodes.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal TdAlterOptionsAddColumnName(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
      {
      }

      [ExcludeFromCodeCoverage]
      protected TdAlterOptionsAddColumnName(Zenletia.Common.AST.PlainAtom node) : base(node)
      {
      }

      /// <summary>
      /// This returns the same constant as Builder.TypeId, which ties the node and its builder to
      /// one type id.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override int AstType
      {
         get
         {
            return TdConstants.AlterOptionsAddColumnName;
         }
      }

      /// <summary>
      /// Children are numbered in source order: 0 Add, 1 Keyword, 2 Lpar, 3 ColumnValue, 4 Rpar, 5
      /// NodeValue. Add is passed to slot.Fill directly, while the Option and Sequence members fill
      /// the slot themselves. Any index outside 0 to 5 throws ArgumentException. For example, index
      /// 3 fills the slot from ColumnValue.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
      {
         switch (index)
         {
            case 0:
               return slot.Fill(this.@Add);
            case 1:
               return this.@Keyword.Fill(ref slot);
            case 2:
               return this.@Lpar.Fill(ref slot);
            case 3:
               return this.@ColumnValue.Fill(ref slot);
            case 4:
               return this.@Rpar.Fill(ref slot);
            case 5:
               return this.@NodeValue.Fill(ref slot);
            default:
               throw new ArgumentException("Index out of bounds");
         }
      }

      /// <summary>
      /// This count must stay equal to the number of cases GetSlot handles.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override int SlotCount
      {
         get
         {
            return 6;
         }
      }

      [ExcludeFromCodeCoverage]
      public static Zenletia.Common.AST.Factory<TdAlterOptionsAddColumnName, TdAlterOptionsAddColumnName.Builder> Factory
      {
         get
         {
            return factory ?? (factory = new NodeFactory());
         }
      }

      /// <summary>
      /// For each optional argument, null keeps the current member. For lpar and rpar, true inserts
      /// the standard Lpar or Rpar punctuator and false makes that member empty. Add is always
      /// carried over unchanged. For example, Copy(rpar: false) returns a node equal to this one
      /// but without a closing parenthesis.
      /// </summary>
      [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
      [ExcludeFromCodeCoverage]
      public TdAlterOptionsAddColumnName Copy(Zenletia.Common.AST.Option<TdColumnRowSystemKeyword>? keyword = null, bool? lpar = null, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlTableElement, Miberia.AnsiSql.AST.SqlComma> columnValue = default(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlTableElement, Miberia.AnsiSql.AST.SqlComma>), bool? rpar = null, Zenletia.Common.AST.Option<TdIntoOrAutoCompress>? nodeValue = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
      {
         var nchild = TdEmit.Instance.CreateAlterOptionsAddColumnName(@Add, keyword.HasValue ? keyword.Value : this.@Keyword, lpar.HasValue ? (lpar.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)(Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)Zenletia.Common.AST.Option.Empty) : this.@Lpar, columnValue ?? this.@ColumnValue, rpar.HasValue ? (rpar.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)(Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)Zenletia.Common.AST.Option.Empty) : this.@Rpar, nodeValue.HasValue ? nodeValue.Value : this.@NodeValue);
         // The copy is recorded against this node with the given token source before it is
         // returned.
         this.TrackCopy(nchild, trackerTokenSource);
         return nchild;
      }

      [ExcludeFromCodeCoverage]
      protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
      {
         // Every child, including Add, is passed through ctx.Apply in slot order, and the results
         // go to TdEmit to build the replacement node.
         return TdEmit.Instance.CreateAlterOptionsAddColumnName(ctx.Apply(@Add), ctx.Apply(@Keyword), ctx.Apply(@Lpar), ctx.Apply(@ColumnValue), ctx.Apply(@Rpar), ctx.Apply(@NodeValue));
      }

      /// <summary>
      /// This factory supplies error nodes for either a location or a run of plain text, and it
      /// creates builders seeded from an existing node.
      /// </summary>
      [ExcludeFromCodeCoverage]
      class NodeFactory : Zenletia.Common.AST.Factory<TdAlterOptionsAddColumnName, TdAlterOptionsAddColumnName.Builder>
      {
         protected override TdAlterOptionsAddColumnName CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
         {
            return new TdAlterOptionsAddColumnName(ref location);
         }

         protected override TdAlterOptionsAddColumnName CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
         {
            return new TdAlterOptionsAddColumnName(text);
         }

         public override TdAlterOptionsAddColumnName.Builder CreateBuilder(TdAlterOptionsAddColumnName node)
         {
            return new TdAlterOptionsAddColumnName.Builder(node);
         }
      }

      /// <summary>
      /// The Export attribute publishes this class as an ISerializerDelegate so that a composition
      /// container can find it.
      /// </summary>
      [ExcludeFromCodeCoverage]
      [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Generated code.")]
      [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
      internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdAlterOptionsAddColumnName>
      {
         public override long Key
         {
            get
            {
               return TdAlterOptionsAddColumnName.uniqueKey;
            }
         }

         /// <summary>
         /// The write order here must match the read order in CreateObject, or the members would be
         /// read into the wrong positions.
         /// </summary>
         protected override void WriteChildren(TdAlterOptionsAddColumnName node, Zenletia.Common.Serialization.SerializerContext ctx)
         {
            ctx.Write(node.@Add);
            node.@Keyword.Serialize(ctx);
            node.@Lpar.Serialize(ctx);
            ((Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlTableElement, Miberia.AnsiSql.AST.SqlComma>)node.@ColumnValue).Serialize(ctx);
            node.@Rpar.Serialize(ctx);
            node.@NodeValue.Serialize(ctx);
         }

         protected override TdAlterOptionsAddColumnName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
         {
            // This uses the protected overload with a filler argument, so the values read back go
            // through no null check.
            return new TdAlterOptionsAddColumnName((Miberia.AnsiSql.AST.SqlKeyword)(object)ctx.Read(), Zenletia.Common.AST.Option<TdColumnRowSystemKeyword>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlTableElement, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), Zenletia.Common.AST.Option<TdIntoOrAutoCompress>.Read(ctx), 0);
         }
      }

      /// <summary>
      /// This is a mutable counterpart of the node. Each member holds either a plain value or a
      /// nested builder, and BuildImpl turns that state into a node.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public class Builder : Zenletia.Common.AST.CompoundBuilder<TdAlterOptionsAddColumnName>
      {
         /// <summary>
         /// This holds either a plain value or a nested builder. BuildImpl prefers the builder's
         /// result when a builder is set.
         /// </summary>
         private Zenletia.Common.AST.BaseBuilder.Member<TdColumnRowSystemKeyword> keyword;
         /// <summary>
         /// A null value means unset, so a build from an origin keeps the origin's parenthesis.
         /// True and false have the same meaning as in Copy.
         /// </summary>
         private bool? lpar = null;
         private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlTableElement, Miberia.AnsiSql.AST.SqlComma> columnValue = default(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlTableElement, Miberia.AnsiSql.AST.SqlComma>);
         /// <summary>
         /// This is created lazily by ColumnValueBuilder. When it is present, its built sequence
         /// takes precedence over columnValue in BuildImpl.
         /// </summary>
         Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlTableElement, Miberia.AnsiSql.AST.SqlComma> columnValueBuilder;
         private bool? rpar = null;
         private Zenletia.Common.AST.BaseBuilder.Member<TdIntoOrAutoCompress> nodeValue;

         /// <summary>
         /// This seeds the builder from origin. Optional members are copied only when the origin
         /// has them, so absent members stay unset.
         /// </summary>
         public Builder(TdAlterOptionsAddColumnName origin = null) : base(origin)
         {
            if ((object)origin != null)
            {
               if (origin.@Keyword.HasValue)
               {
                  this.keyword.Value = origin.@Keyword.Value;
               }
               if (origin.@Lpar.HasValue)
               {
                  // This is always true here, because the branch is taken only when Lpar has a
                  // value. An origin without Lpar leaves lpar null.
                  this.lpar = new bool?(origin.@Lpar.HasValue);
               }
               this.columnValue = origin.@ColumnValue;
               if (origin.@Rpar.HasValue)
               {
                  this.rpar = new bool?(origin.@Rpar.HasValue);
               }
               if (origin.@NodeValue.HasValue)
               {
                  this.nodeValue.Value = origin.@NodeValue.Value;
               }
            }
         }

         public override int TypeId
         {
            get
            {
               return TdConstants.AlterOptionsAddColumnName;
            }
         }

         public TdColumnRowSystemKeyword Keyword
         {
            get
            {
               return this.@keyword.Value;
            }
            set
            {
               this.keyword.SetValue(value, this);
            }
         }

         /// <summary>
         /// This returns the nested builder for Keyword, using the factory to create one when
         /// needed, and stores it in the keyword member.
         /// </summary>
         public TBuilder GetKeywordBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdColumnRowSystemKeyword where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
         {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TdColumnRowSystemKeyword, TNode, TBuilder>(factory, ref this.keyword);
         }

         public void SetKeywordBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdColumnRowSystemKeyword
         {
            this.keyword.SetBuilder((Zenletia.Common.AST.IAstBuilder<TdColumnRowSystemKeyword>)builder, this);
         }

         public Zenletia.Common.AST.MemberProxy<TdColumnRowSystemKeyword> GetKeywordSlot()
         {
            // The proxy takes the field by reference, so changes made through it affect this
            // builder directly.
            return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<TdAlterOptionsAddColumnName.Builder, TdColumnRowSystemKeyword>(this, (TdAlterOptionsAddColumnName.Builder x) => ref x.@keyword);
         }

         public bool? Lpar
         {
            get
            {
               return this.@lpar;
            }
            set
            {
               this.@lpar = value;
               this.SetModified();
            }
         }

         public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlTableElement, Miberia.AnsiSql.AST.SqlComma> ColumnValueBuilder
         {
            get
            {
               // The builder starts from the current columnValue and is reused on later reads
               // until ColumnValue is assigned.
               return this.columnValueBuilder ?? (this.columnValueBuilder = CreateSequenceBuilder(this.columnValue));
            }
         }

         public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlTableElement, Miberia.AnsiSql.AST.SqlComma> ColumnValue
         {
            get
            {
               return this.columnValue;
            }
            set
            {
               this.columnValue = value;
               this.SetModified();
               // The cached sequence builder is dropped so that a stale builder cannot override
               // the sequence just assigned when BuildImpl runs.
               this.columnValueBuilder = null;
            }
         }

         public bool? Rpar
         {
            get
            {
               return this.@rpar;
            }
            set
            {
               this.@rpar = value;
               this.SetModified();
            }
         }

         public TdIntoOrAutoCompress NodeValue
         {
            get
            {
               return this.@nodeValue.Value;
            }
            set
            {
               this.nodeValue.SetValue(value, this);
            }
         }

         public TBuilder GetNodeValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdIntoOrAutoCompress where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
         {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TdIntoOrAutoCompress, TNode, TBuilder>(factory, ref this.nodeValue);
         }

         /// <summary>
         /// This uses TdIntoOrAutoCompress.Factory as the default builder factory.
         /// </summary>
         public TdIntoOrAutoCompress.Builder GetNodeValueBuilder()
         {
            return GetNodeValueBuilder<TdIntoOrAutoCompress, TdIntoOrAutoCompress.Builder>(TdIntoOrAutoCompress.Factory);
         }

         public void SetNodeValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdIntoOrAutoCompress
         {
            this.nodeValue.SetBuilder((Zenletia.Common.AST.IAstBuilder<TdIntoOrAutoCompress>)builder, this);
         }

         public Zenletia.Common.AST.MemberProxy<TdIntoOrAutoCompress> GetNodeValueSlot()
         {
            return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<TdAlterOptionsAddColumnName.Builder, TdIntoOrAutoCompress>(this, (TdAlterOptionsAddColumnName.Builder x) => ref x.@nodeValue);
         }

         /// <summary>
         /// With an origin, this goes through Copy, so unset members keep the origin's values and
         /// the copy is tracked with CopyTrackerToken. Without an origin, it calls TdEmit with
         /// Comments and passes no ADD keyword argument. Any ArgumentNullException raised there is
         /// rethrown through GetMissingMemberException.
         /// </summary>
         [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
         protected override TdAlterOptionsAddColumnName BuildImpl()
         {
            if ((object)this.Origin != null)
            {
               // For each member, the nested builder's result is used when a builder is set,
               // otherwise the stored value. Keyword and NodeValue are wrapped with Option.New to
               // fit Copy's parameters.
               return this.Origin.Copy(Zenletia.Common.AST.Option.New(((Zenletia.Common.AST.IBuilder<TdColumnRowSystemKeyword>)this.keyword.Builder)?.Build() ?? this.keyword.Value), this.lpar, this.columnValueBuilder?.Build() ?? this.columnValue, this.rpar, Zenletia.Common.AST.Option.New(((Zenletia.Common.AST.IBuilder<TdIntoOrAutoCompress>)this.nodeValue.Builder)?.Build() ?? this.nodeValue.Value), CopyTrackerToken);
            }
            try
            {
               return TdEmit.Instance.AlterOptionsAddColumnName(((Zenletia.Common.AST.IBuilder<TdColumnRowSystemKeyword>)this.keyword.Builder)?.Build() ?? this.keyword.Value, this.lpar, this.columnValueBuilder?.Build() ?? this.columnValue, this.rpar, ((Zenletia.Common.AST.IBuilder<TdIntoOrAutoCompress>)this.nodeValue.Builder)?.Build() ?? this.nodeValue.Value, Comments);
            }
            catch (ArgumentNullException e)
            {
               // This turns the null-argument failure into the builder's missing-member exception.
               throw GetMissingMemberException(e);
            }
         }
      }
   }
}
