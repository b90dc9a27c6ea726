/*
 * Holds an immutable syntax-tree node with two optional children, a column list and include
 * columns, and one required statement child named Values, and exposes them to the tree framework
 * as three ordered slots. New nodes come from the Db2Emit emitter: directly, through Copy, through
 * Replace, or through the nested Builder, which collects members or child builders and then emits
 * a node. The nested Serializer writes the three children in slot order and reads them back in the
 * same order through an unvalidated constructor. The internal constructors check that Values is
 * not null before any field is set, while the error-node constructors leave all three members at
 * their defaults.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using ISqlStatement = Miberia.AnsiSql.AST.ISqlStatement;

namespace Miberia.DB2.Sql.Ast {
   public class Db2InsertIntoValues : SqlInsertIntoValues, IDb2Ast {
      /// <summary>
      /// Empty when the statement names no columns; the Builder copies it from an origin only when
      /// HasValue is true.
      /// </summary>
      public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlInsertColumnList> ColumnList;
      public readonly Zenletia.Common.AST.Option<Db2IncludeColumns> IncludeColumns;
      /// <summary>
      /// Required child, checked for null by the internal constructors and by Builder.Values, but
      /// left null by the error-node constructors.
      /// </summary>
      public readonly Miberia.AnsiSql.AST.ISqlStatement Values;

      public const string NodeName = "InsertIntoValues";

      /// <summary>
      /// Assigned in the static constructor from Db2LanguageServices.InitToken, which makes that
      /// type initialize its statics before any node of this class is built; the discard reads in
      /// the constructors only refer to this field.
      /// </summary>
      private static readonly Zenletia.Common.Nil InitToken;


      /// 
      /// Verify that the members needed to instantiate a Db2InsertIntoValues
      /// are valid.
      /// 
      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(ISqlStatement values) {
         // Returns true or throws, never false, so the ternaries in the internal constructors
         // always pass the given column list and their default branch is never taken; for example,
         // values null gives an ArgumentNullException whose parameter name is "Values".
         string missingMember =
            values == null ? "Values" : null;
         if (missingMember != null) {
            throw new ArgumentNullException(missingMember,
               "Db2InsertIntoValues must not contain null members.");
         }
         return true;
      }

      /// <summary>
      /// Calling MemberValidation inside the argument list runs the null check before the chained
      /// constructor and its base call execute.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal Db2InsertIntoValues(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlInsertColumnList> columnList, Zenletia.Common.AST.Option<Db2IncludeColumns> includeColumns, ISqlStatement values) : this(MemberValidation(values) ? columnList : default, includeColumns, values, 0) { }

      [ExcludeFromCodeCoverage]
      internal Db2InsertIntoValues(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlInsertColumnList> columnList, Zenletia.Common.AST.Option<Db2IncludeColumns> includeColumns, ISqlStatement values, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(values) ? columnList : default, includeColumns, values) { }

      /// <summary>
      /// The unused int parameter only separates this unvalidated overload from the internal one
      /// with the same first three parameters; the serializer calls it with 0, so reading does not
      /// repeat the null check.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected Db2InsertIntoValues(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlInsertColumnList> columnList,
            Zenletia.Common.AST.Option<Db2IncludeColumns> includeColumns, ISqlStatement values, int __filler)
         : base(0) {
         _ = InitToken;
         this.ColumnList = columnList;
         this.IncludeColumns = includeColumns;
         this.Values = values;
      }

      /// <summary>
      /// Same as the filler overload, but passes the source location to the base with the error
      /// flag false.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected Db2InsertIntoValues(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlInsertColumnList> columnList,
            Zenletia.Common.AST.Option<Db2IncludeColumns> includeColumns, ISqlStatement values)
         : base(ref locationInfo, false) {
         _ = InitToken;
         this.ColumnList = columnList;
         this.IncludeColumns = includeColumns;
         this.Values = values;
      }

      [ExcludeFromCodeCoverage]
      protected Db2InsertIntoValues(ref LocationInfo locationInfo, bool isError)
         : base(ref locationInfo, isError) {
         _ = InitToken;
      }

      [ExcludeFromCodeCoverage]
      protected internal Db2InsertIntoValues(Sequence<PlainAtom> text)
         : base(text) {
         _ = InitToken;
      }


      /// <summary>
      /// Passes isError true, so this is the location-only error form that NodeFactory creates.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal Db2InsertIntoValues(ref LocationInfo locationInfo)
         : base(ref locationInfo, true) {
         _ = InitToken;
      }

      [ExcludeFromCodeCoverage]
      protected Db2InsertIntoValues(PlainAtom node)
         : base(node) {
         _ = InitToken;
      }

      [ExcludeFromCodeCoverage]
      protected override int AstType {
         get { return Db2Constants.InsertIntoValues; }
      }

      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot) {
         switch (index) {
            case 0: return ColumnList.Fill(ref slot);
            case 1: return IncludeColumns.Fill(ref slot);
            case 2: return slot.Fill((ICompound)Values);
         }
         throw new ArgumentException("Index out of bounds");
      }

      [ExcludeFromCodeCoverage]
      protected override int SlotCount {
         get {
            return 3;
         }
      }

      [ExcludeFromCodeCoverage]
      private class NodeFactory : 
         Factory<Db2InsertIntoValues, Db2InsertIntoValues.Builder> {
         protected override Db2InsertIntoValues CreateErrorNode(ref LocationInfo location) {
            return new Db2InsertIntoValues(ref location);
         }

         protected override Db2InsertIntoValues CreateErrorNode(Sequence<PlainAtom> text) {
            return new Db2InsertIntoValues(text);
         }

         public override Db2InsertIntoValues.Builder CreateBuilder(
            Db2InsertIntoValues node) {
            return new Db2InsertIntoValues.Builder(node);
         }
      }

      private static NodeFactory factory;

      [ExcludeFromCodeCoverage]
      public static Factory<
         Db2InsertIntoValues, Db2InsertIntoValues.Builder> Factory {
         // Creates the NodeFactory on first access and returns that instance afterwards.
         get { return factory ?? (factory = new NodeFactory()); }
      }

      [ExcludeFromCodeCoverage]
      public Db2InsertIntoValues Copy(
         Option<SqlInsertColumnList>? columnList = null,
         Option<Db2IncludeColumns>? includeColumns = null,
         Miberia.AnsiSql.AST.ISqlStatement values = null,
         ICopyTrackerTokenSource trackerTokenSource = null) {
         // A null argument keeps the current member, so Copy(values: v) keeps both options and
         // replaces only Values. An Option passed explicitly, even an empty one, replaces the
         // option, and Values cannot be cleared this way. The copy is registered through TrackCopy
         // with the given token source.
         var node = Db2Emit.Instance.CreateInsertIntoValues(
            columnList != null ? columnList.Value : this.ColumnList,
               includeColumns != null ? includeColumns.Value : this.IncludeColumns,
               values ?? this.Values);
         this.TrackCopy(node, trackerTokenSource);
         return node;
      }

      [ExcludeFromCodeCoverage]
      protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
         // Runs the context on each of the three children and emits a new node from the results,
         // in the same child order as the slots.
         return Db2Emit.Instance.CreateInsertIntoValues(
            ctx.Apply(this.ColumnList),
            ctx.Apply(this.IncludeColumns),
            ctx.Apply(this.Values));
      }

      [ExcludeFromCodeCoverage]
      public override LanguageServices Services { 
         get { return Db2LanguageServices.Instance; }
      }

      static Db2InsertIntoValues() {
         InitToken = Db2LanguageServices.InitToken;
      }

      private const long uniqueKey = 639276723740656714L;

      [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<Db2InsertIntoValues> {
         public override long Key {
            get { return uniqueKey; }
         }

         protected override void WriteChildren(
            Db2InsertIntoValues node, SerializerContext ctx) {
            // The write order must match the read order in CreateObject: column list, include
            // columns, then values.
            node.ColumnList.Serialize(ctx);
            node.IncludeColumns.Serialize(ctx);
            ctx.Write(node.Values);
         }

         protected override Db2InsertIntoValues CreateObject(
            SerializerContext ctx) {
            // Reads the children in the order WriteChildren wrote them and uses the filler
            // constructor, which skips MemberValidation.
            return new Db2InsertIntoValues( 
            Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlInsertColumnList>.Read(ctx), 
            Zenletia.Common.AST.Option<Db2IncludeColumns>.Read(ctx), 
            (ISqlStatement)ctx.Read(), 0);
         }
      }

      [ExcludeFromCodeCoverage]
      public class Builder : CompoundBuilder<Db2InsertIntoValues> {
         private BaseBuilder.Member<SqlInsertColumnList> columnList;
         private BaseBuilder.Member<Db2IncludeColumns> includeColumns;
         private BaseBuilder.Member<ISqlStatement> values;
         /// <summary>
         /// Copies only the options that hold a value, so an empty option on the origin leaves the
         /// matching member unset; Values is copied as is.
         /// </summary>
         public Builder(Db2InsertIntoValues origin = null)
            : base(origin) {
            if (origin != null) {
               if (origin.ColumnList.HasValue) {
                  this.columnList.Value = origin.ColumnList.Value;
               }
               if (origin.IncludeColumns.HasValue) {
                  this.includeColumns.Value = origin.IncludeColumns.Value;
               }
               this.values.Value = origin.Values;
            }
         }

         public override int TypeId { get { return Db2Constants.InsertIntoValues; } }

        public Miberia.AnsiSql.AST.SqlInsertColumnList ColumnList {
            get { return this.columnList.Value; }
            set {
                this.columnList.SetValue(value, this);
            }
        }
        
        /// <summary>
        /// The child builder from the factory is held in the columnList member, and BuildImpl then
        /// builds it in place of a stored column list value.
        /// </summary>
        public TBuilder GetColumnListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : Miberia.AnsiSql.AST.SqlInsertColumnList
                        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return this.GetBuilder(factory, ref this.columnList);
        }

        public Miberia.AnsiSql.AST.SqlInsertColumnList.Builder GetColumnListBuilder() {
            return GetColumnListBuilder<Miberia.AnsiSql.AST.SqlInsertColumnList, 
                                    Miberia.AnsiSql.AST.SqlInsertColumnList.Builder>(
                                    Miberia.AnsiSql.AST.SqlInsertColumnList.Factory);
        }

        public void SetColumnListBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : Miberia.AnsiSql.AST.SqlInsertColumnList {
            this.columnList.SetBuilder(builder, this);
        }

        public MemberProxy<Miberia.AnsiSql.AST.SqlInsertColumnList> GetColumnListSlot() {
            // The proxy reaches the member through a ref-returning lambda, so writes through it
            // change this builder's field.
            return CreateMemberProxy(this, (b) => ref b.columnList);
        }
         public Db2IncludeColumns IncludeColumns {
            get { return this.includeColumns.Value; }
            set {
                this.includeColumns.SetValue(value, this);
            }
        }
        
        public TBuilder GetIncludeColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : Db2IncludeColumns
                        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return this.GetBuilder(factory, ref this.includeColumns);
        }

        public Db2IncludeColumns.Builder GetIncludeColumnsBuilder() {
            return GetIncludeColumnsBuilder<Db2IncludeColumns, 
                                    Db2IncludeColumns.Builder>(
                                    Db2IncludeColumns.Factory);
        }

        public void SetIncludeColumnsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : Db2IncludeColumns {
            this.includeColumns.SetBuilder(builder, this);
        }

        public MemberProxy<Db2IncludeColumns> GetIncludeColumnsSlot() {
            return CreateMemberProxy(this, (b) => ref b.includeColumns);
        }
         public Miberia.AnsiSql.AST.ISqlStatement Values {
            get { return this.values.Value; }
            set {
                // Null is rejected here before SetValue is called; the two optional setters have
                // no such check.
                this.values.SetValue(value ?? 
                    throw new ArgumentNullException("value", "Values value can't be null."), this);
            }
        }
        
        public TBuilder GetValuesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : class, Miberia.AnsiSql.AST.ISqlStatement
                        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return this.GetBuilder(factory, ref this.values);
        }

         
        public void SetValuesBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : class, Miberia.AnsiSql.AST.ISqlStatement {
            this.values.SetBuilder(builder, this);
        }

        public MemberProxy<Miberia.AnsiSql.AST.ISqlStatement> GetValuesSlot() {
            return CreateMemberProxy(this, (b) => ref b.values);
        }

         protected override Db2InsertIntoValues BuildImpl() {
            // With an origin, the node is built by copying it. Each option comes from its child
            // builder if one exists, else from its stored value, and is always passed as an
            // explicit Option, so it replaces the origin's option. A null from values.GetValue()
            // keeps the origin's Values, because Copy treats null as unchanged.
            if (this.Origin != null) {
                
                return this.Origin.Copy(
                    Option.New(this.columnList.Builder?.Build() ?? 
                        this.columnList.Value),
                    Option.New(this.includeColumns.Builder?.Build() ?? 
                        this.includeColumns.Value),
                    this.values.GetValue(),
                    this.CopyTrackerToken);
            }

            try {
               // Without an origin, the emitter takes Values first, unlike the node constructors.
               // An ArgumentNullException raised while emitting is turned into the builder's
               // missing-member exception by GetMissingMemberException.
               var node = Db2Emit.Instance.InsertIntoValues(
               this.values.GetValue(), 
               this.columnList.Builder?.Build() ?? this.columnList.Value, 
               this.includeColumns.Builder?.Build() ?? this.includeColumns.Value);
               return node;
            } catch (ArgumentNullException ex) {
               throw this.GetMissingMemberException(ex);
            }
         }
      }
   }
}
