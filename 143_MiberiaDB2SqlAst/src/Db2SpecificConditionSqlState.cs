/*
 * Holds an exception-condition syntax-tree node whose condition type is the literal "SQLSTATE" and
 * whose single child is a comma-separated sequence of error-state conditions, exposed to the tree
 * framework as one slot. Nodes are made by the Db2Emit emitter through Copy, Replace or the nested
 * Builder. The nested Serializer reads nodes back through a constructor that skips the null check.
 * The Builder keeps either a plain sequence or a lazily created sequence builder for the body and
 * builds from the builder whenever one exists.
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

namespace Miberia.DB2.Sql.Ast {
   public class Db2SpecificConditionSqlState : SqlExceptionCondition {
      /// <summary>
      /// Required; the internal constructors reject null, while the error-node constructors leave
      /// it null.
      /// </summary>
      public readonly Sequence<SqlErrorStateCondition, SqlComma> SqlStateBody;

      /// <summary>
      /// Always reports "SQLSTATE", whatever the body contains.
      /// </summary>
      public override string GetConditionType() {
         return "SQLSTATE";
      }

      public const string NodeName = "SpecificConditionSqlState";

      private static readonly Zenletia.Common.Nil InitToken;

      [ExcludeFromCodeCoverage]
      internal Db2SpecificConditionSqlState(Sequence<SqlErrorStateCondition, SqlComma> sqlStateBody)
         : this(MemberValidation(sqlStateBody) ? sqlStateBody : null, 0) {
      }

      /// 
      /// Verify that the members needed to instantiate a Db2SpecificConditionSqlState
      /// are valid.
      /// 
      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(Sequence<SqlErrorStateCondition, SqlComma> sqlStateBody) {
         // A null body throws ArgumentNullException with parameter name "SqlStateBody"; an empty
         // but non-null sequence passes.
         string missingMember =
            sqlStateBody == null ? "SqlStateBody" : null;
         if (missingMember != null) {
            throw new ArgumentNullException(missingMember,
               "Db2SpecificConditionSqlState must not contain null members.");
         }
         return true;
      }


      [ExcludeFromCodeCoverage]
      internal Db2SpecificConditionSqlState(Sequence<SqlErrorStateCondition, SqlComma> sqlStateBody, ref LocationInfo locationInfo)
         : this(ref locationInfo, MemberValidation(sqlStateBody) ? sqlStateBody : null) {
      }

      [ExcludeFromCodeCoverage]
      protected Db2SpecificConditionSqlState(Sequence<SqlErrorStateCondition, SqlComma> sqlStateBody, int __filler)
         : base(0) {
         _ = InitToken;
         SqlStateBody = sqlStateBody;
      }

      [ExcludeFromCodeCoverage]
      protected Db2SpecificConditionSqlState(ref LocationInfo locationInfo, Sequence<SqlErrorStateCondition, SqlComma> sqlStateBody)
         : base(ref locationInfo, false) {
         _ = InitToken;
         SqlStateBody = sqlStateBody;
      }

      [ExcludeFromCodeCoverage]
      protected Db2SpecificConditionSqlState(ref LocationInfo locationInfo, bool isError)
         : base(ref locationInfo, isError) {
         _ = InitToken;
      }

      [ExcludeFromCodeCoverage]
      protected internal Db2SpecificConditionSqlState(Sequence<PlainAtom> text)
         : base(text) {
         _ = InitToken;
      }

      /// <summary>
      /// Location-only error node created by NodeFactory, with isError true and no body set.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal Db2SpecificConditionSqlState(ref LocationInfo locationInfo)
         : base(ref locationInfo, true) {
         _ = InitToken;
      }

      [ExcludeFromCodeCoverage]
      protected Db2SpecificConditionSqlState(PlainAtom node)
         : base(node) {
         _ = InitToken;
      }

      [ExcludeFromCodeCoverage]
      protected override int AstType {
         get { return Db2Constants.SpecificConditionSqlState; }
      }

      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot) {
         // Only index 0 is valid, and it returns the body; any other index throws
         // ArgumentException, in line with SlotCount 1.
         switch (index) {
            case 0: return SqlStateBody.Fill(ref slot);
         }
         throw new ArgumentException("Index out of bounds");
      }

      [ExcludeFromCodeCoverage]
      protected override int SlotCount {
         get {
            return 1;
         }
      }

      [ExcludeFromCodeCoverage]
      private class NodeFactory : 
         Factory<Db2SpecificConditionSqlState, Db2SpecificConditionSqlState.Builder> {
         protected override Db2SpecificConditionSqlState CreateErrorNode(ref LocationInfo location) {
            return new Db2SpecificConditionSqlState(ref location);
         }

         protected override Db2SpecificConditionSqlState CreateErrorNode(Sequence<PlainAtom> text) {
            return new Db2SpecificConditionSqlState(text);
         }

         public override Db2SpecificConditionSqlState.Builder CreateBuilder(
            Db2SpecificConditionSqlState node) {
            return new Db2SpecificConditionSqlState.Builder(node);
         }
      }

      private static NodeFactory factory;

      [ExcludeFromCodeCoverage]
      public static Factory<
         Db2SpecificConditionSqlState, Db2SpecificConditionSqlState.Builder> Factory {
         // Creates the NodeFactory on first access and returns that instance afterwards.
         get { return factory ?? (factory = new NodeFactory()); }
      }

      [ExcludeFromCodeCoverage]
      public Db2SpecificConditionSqlState Copy(
         Sequence<SqlErrorStateCondition, SqlComma> sqlStateBody = null,
         ICopyTrackerTokenSource trackerTokenSource = null) {
         // A null argument keeps the current body, so Copy cannot produce a node without one; the
         // copy is registered through TrackCopy with the given token source.
         var node = Db2Emit.Instance.CreateSpecificConditionSqlState(
            sqlStateBody ?? this.SqlStateBody);
         this.TrackCopy(node, trackerTokenSource);
         return node;
      }

      [ExcludeFromCodeCoverage]
      protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
         // Applies the context to the body and emits a new node from the result.
         return Db2Emit.Instance.CreateSpecificConditionSqlState(
            ctx.Apply(this.SqlStateBody));
      }

      [ExcludeFromCodeCoverage]
      public override LanguageServices Services {
         get { return Db2LanguageServices.Instance; }
      }

      static Db2SpecificConditionSqlState() {
         InitToken = Db2LanguageServices.InitToken;
      }

      private const long uniqueKey = 639276723740655357L;

      [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<Db2SpecificConditionSqlState> {
         public override long Key {
            get { return uniqueKey; }
         }

         protected override void WriteChildren(
            Db2SpecificConditionSqlState node, SerializerContext ctx) {
            // Writes the single body sequence, which CreateObject reads back with Sequence.Read in
            // the same position.
            SequenceExt.Serialize(node.SqlStateBody, ctx);
         }

         protected override Db2SpecificConditionSqlState CreateObject(
            SerializerContext ctx) {
            // The filler constructor is used here, so a deserialized body does not go through
            // MemberValidation.
            return new Db2SpecificConditionSqlState( 
            Sequence<SqlErrorStateCondition, SqlComma>.Read(ctx), 0);
         }
      }

      [ExcludeFromCodeCoverage]
      public class Builder : CompoundBuilder<Db2SpecificConditionSqlState> {
         /// <summary>
         /// Holds the body as a plain sequence; once sqlStateBodyBuilder is created, it takes
         /// precedence over this field in BuildImpl.
         /// </summary>
         private Sequence<SqlErrorStateCondition, SqlComma> sqlStateBody;
         private SequenceBuilder<SqlErrorStateCondition, SqlComma> sqlStateBodyBuilder;
         public Builder(Db2SpecificConditionSqlState origin = null)
            : base(origin) {
            if (origin != null) {
               this.sqlStateBody = origin.SqlStateBody;
            }
         }

         public override int TypeId { get { return Db2Constants.SpecificConditionSqlState; } }

        public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlErrorStateCondition, Miberia.AnsiSql.AST.SqlComma> SqlStateBodyBuilder {
            get {
                // Created on first access from the current sqlStateBody, so edits start from that
                // sequence; later reads return the same builder until SqlStateBody is set.
                return this.sqlStateBodyBuilder ?? (this.sqlStateBodyBuilder = 
                    this.CreateSequenceBuilder(this.sqlStateBody));
            }
        }
        
        public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlErrorStateCondition, Miberia.AnsiSql.AST.SqlComma> SqlStateBody {
            get { return this.sqlStateBody; }
            set {
                // Setting a plain sequence marks the builder modified and discards any sequence
                // builder, so earlier edits made through the builder are dropped and BuildImpl
                // uses this value.
                this.sqlStateBody = value;
                this.SetModified();
                this.sqlStateBodyBuilder = null;
            }
        }
         protected override Db2SpecificConditionSqlState BuildImpl() {
            // With an origin, copies it with the built or stored body; a null body keeps the
            // origin's body, because Copy treats null as unchanged.
            if (this.Origin != null) {
                return this.Origin.Copy(
                    this.sqlStateBodyBuilder == null ? this.sqlStateBody : this.sqlStateBodyBuilder.Build(),
                    this.CopyTrackerToken);
            }

            try {
               // Without an origin, the emitter creates the node; an ArgumentNullException it
               // raises is rethrown as the builder's missing-member exception.
               var node = Db2Emit.Instance.SpecificConditionSqlState(
               this.sqlStateBodyBuilder == null ? this.sqlStateBody : this.sqlStateBodyBuilder.Build());
               return node;
            } catch (ArgumentNullException ex) {
               throw this.GetMissingMemberException(ex);
            }
         }
      }
   }
}
