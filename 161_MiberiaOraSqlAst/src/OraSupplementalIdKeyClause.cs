/*
 * Holds a parsed clause as an immutable compound AST node with five children: a Data keyword, a
 * left punctuator, a comma-separated sequence of OraAllPrimaryUniqueForeignItem entries, a right
 * punctuator and a Columns keyword. The internal constructors check that every child is present,
 * then pass them to protected constructors that only assign fields. The error and text
 * constructors build a node with no children. GetSlot, SlotCount and the serializer all walk the
 * children in the same order, so they must change together. New nodes come from OraEmit through
 * Copy and Replace, or through the nested Builder, which edits only the item sequence.
 */
namespace Miberia.Ora.Sql.Ast;

using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


public class OraSupplementalIdKeyClause : Miberia.Ora.Sql.Ast.OraCompound
{
   /// <summary>
   /// These five readonly children are set only by the member-taking constructors; the error, text
   /// and atom constructors leave all of them null.
   /// </summary>
   public readonly SqlKeyword Data;
   public readonly SqlPunctuator Lpar;
   public readonly Sequence<OraAllPrimaryUniqueForeignItem, SqlComma> SupplementalIdKey;
   public readonly SqlPunctuator Rpar;
   public readonly SqlKeyword Columns;


   /// <summary>
   /// MemberValidation runs inside the constructor initializer because no statement can come before
   /// a chained call. It either throws or returns true, so data always reaches the protected
   /// constructor unchanged.
   /// </summary>
   [ExcludeFromCodeCoverage]
   internal OraSupplementalIdKeyClause(SqlKeyword data, SqlPunctuator lpar, Sequence<OraAllPrimaryUniqueForeignItem, SqlComma> supplementalIdKey, SqlPunctuator rpar, SqlKeyword columns)
      : this(MemberValidation(data, lpar, supplementalIdKey, rpar, columns) ? data : default, lpar, supplementalIdKey, rpar, columns, default)
   { }


   /// <summary>
   /// Checks the members in slot order and names only the first null one. For example, with lpar
   /// and rpar both null, the exception names Lpar.
   /// </summary>
   [ExcludeFromCodeCoverage]
   private static bool MemberValidation(SqlKeyword data, SqlPunctuator lpar, Sequence<OraAllPrimaryUniqueForeignItem, SqlComma> supplementalIdKey, SqlPunctuator rpar, SqlKeyword columns)
   {
      string paramName = data == null ? nameof(Data) : lpar == null ? nameof(Lpar) : supplementalIdKey == null ? nameof(SupplementalIdKey) : rpar == null ? nameof(Rpar) : columns == null ? nameof(Columns) : null;
      if (paramName != null)
      {
         throw new ArgumentNullException(paramName, $"{nameof(OraSupplementalIdKeyClause)} must not contain null members.");
      }
      return true;
   }


   /// <summary>
   /// The int parameter only keeps this signature apart from the internal five-argument one. The
   /// serializer calls it directly, so deserialized nodes skip MemberValidation.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected OraSupplementalIdKeyClause(SqlKeyword data, SqlPunctuator lpar, Sequence<OraAllPrimaryUniqueForeignItem, SqlComma> supplementalIdKey, SqlPunctuator rpar, SqlKeyword columns, int __filler)
      : base(0)
   {
      Data = data;
      Lpar = lpar;
      SupplementalIdKey = supplementalIdKey;
      Rpar = rpar;
      Columns = columns;
   }


   [ExcludeFromCodeCoverage]
   internal OraSupplementalIdKeyClause(SqlKeyword data, SqlPunctuator lpar, Sequence<OraAllPrimaryUniqueForeignItem, SqlComma> supplementalIdKey, SqlPunctuator rpar, SqlKeyword columns, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(data, lpar, supplementalIdKey, rpar, columns) ? data : default, lpar, supplementalIdKey, rpar, columns)
   { }


   /// <summary>
   /// Passes false as the error flag, unlike the location-only constructor below, which passes
   /// true.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected OraSupplementalIdKeyClause(ref LocationInfo locationInfo, SqlKeyword data, SqlPunctuator lpar, Sequence<OraAllPrimaryUniqueForeignItem, SqlComma> supplementalIdKey, SqlPunctuator rpar, SqlKeyword columns)
      : base(ref locationInfo, false)
   {
      Data = data;
      Lpar = lpar;
      SupplementalIdKey = supplementalIdKey;
      Rpar = rpar;
      Columns = columns;
   }


   [ExcludeFromCodeCoverage]
   protected OraSupplementalIdKeyClause(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
   { }


   /// <summary>
   /// Builds a node from raw atoms with no structured children. NodeFactory uses it for error nodes
   /// made from text.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected internal OraSupplementalIdKeyClause(Sequence<PlainAtom> text)
      : base(text)
   { }


   [ExcludeFromCodeCoverage]
   protected internal OraSupplementalIdKeyClause(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
   { }


   [ExcludeFromCodeCoverage]
   protected OraSupplementalIdKeyClause(PlainAtom node)
    : base(node)
   { }


   [ExcludeFromCodeCoverage]
   protected override int AstType => OraConstants.SupplementalIdKeyClause;


   /// <summary>
   /// Maps indexes 0 to 4 onto Data, Lpar, the item sequence, Rpar and Columns. Index 2 lets the
   /// sequence fill the slot itself, and any other index throws ArgumentException.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected override int GetSlot(int index, ref Slot slot)
   {
      switch (index)
      {
         case 0:
            return slot.Fill(Data);
         case 1:
            return slot.Fill(Lpar);
         case 2:
            return SupplementalIdKey.Fill(ref slot);
         case 3:
            return slot.Fill(Rpar);
         case 4:
            return slot.Fill(Columns);
      }
      throw new ArgumentException("Index out of bounds");
   }


   [ExcludeFromCodeCoverage]
   protected override int SlotCount => 5;


   /// <summary>
   /// The factory is created on first access and then reused from the static field.
   /// </summary>
   [ExcludeFromCodeCoverage]
    public static new Factory<OraSupplementalIdKeyClause, OraSupplementalIdKeyClause.Builder> Factory => factory ?? (factory = new OraSupplementalIdKeyClause.NodeFactory());


   /// <summary>
   /// Keeps every token and swaps only the item sequence. A null argument, which is the default,
   /// reuses the current SupplementalIdKey. The new node comes from OraEmit and is registered
   /// through TrackCopy with the optional token source.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public OraSupplementalIdKeyClause Copy(Sequence<OraAllPrimaryUniqueForeignItem, SqlComma> supplementalIdKey = default, ICopyTrackerTokenSource trackerTokenSource = default)
   {
      var result = OraEmit.Instance.CreateSupplementalIdKeyClause(Data, Lpar, supplementalIdKey ?? SupplementalIdKey, Rpar, Columns);
      TrackCopy(result, trackerTokenSource);
      return result;
   }


   /// <summary>
   /// Runs each child through the replacer context in slot order and emits a new node from the
   /// results; this node's readonly fields stay as they were.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected override Compound Replace(ReplacerContext ctx)
   {
      return OraEmit.Instance.CreateSupplementalIdKeyClause(ctx.Apply<SqlKeyword>(Data), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<OraAllPrimaryUniqueForeignItem, SqlComma>(SupplementalIdKey), ctx.Apply<SqlPunctuator>(Rpar), ctx.Apply<SqlKeyword>(Columns));
   }

   [ExcludeFromCodeCoverage]
   private class NodeFactory :
       Factory<OraSupplementalIdKeyClause, OraSupplementalIdKeyClause.Builder>
   {
      protected override OraSupplementalIdKeyClause CreateErrorNode(ref LocationInfo location)
      {
         return new OraSupplementalIdKeyClause(ref location);
      }
      protected override OraSupplementalIdKeyClause CreateErrorNode(Sequence<PlainAtom> text)
      {
         return new OraSupplementalIdKeyClause(text);
      }
      public override OraSupplementalIdKeyClause.Builder CreateBuilder(OraSupplementalIdKeyClause node)
      {
         return new OraSupplementalIdKeyClause.Builder(node);
      }
   }

   public const string NodeName = "SupplementalIdKeyClause";
   private const long uniqueKey = 639276723778672019L;


   [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<OraSupplementalIdKeyClause>
      {
         public override long Key { get { return uniqueKey; } }
         /// <summary>
         /// Writes the children in slot order. CreateObject reads them back in exactly this order,
         /// so the two methods must stay aligned.
         /// </summary>
         protected override void WriteChildren(OraSupplementalIdKeyClause node, SerializerContext ctx)
         {
            ctx.Write<SqlKeyword>(node.Data);
            ctx.Write<SqlPunctuator>(node.Lpar);
            node.SupplementalIdKey.Serialize(ctx);
            ctx.Write<SqlPunctuator>(node.Rpar);
            ctx.Write<SqlKeyword>(node.Columns);
         }
         protected override OraSupplementalIdKeyClause CreateObject(SerializerContext ctx)
         {
            // Reads the five children in the order WriteChildren wrote them and uses the
            // unvalidated constructor, so no null check runs here.
            return new OraSupplementalIdKeyClause((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<OraAllPrimaryUniqueForeignItem, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
         }
      }

      private static OraSupplementalIdKeyClause.NodeFactory factory;


[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Miberia.Ora.Sql.Ast.OraSupplementalIdKeyClause>
        {
            /// <summary>
            /// The builder stores only the item sequence. Once a SequenceBuilder has been created,
            /// its output takes priority over this field in BuildImpl.
            /// </summary>
            private Sequence<OraAllPrimaryUniqueForeignItem, SqlComma> supplementalIdKey;
            private SequenceBuilder<OraAllPrimaryUniqueForeignItem, SqlComma> supplementalIdKeyBuilder;

            public Builder(Miberia.Ora.Sql.Ast.OraSupplementalIdKeyClause origin = default) : base(origin)
            {
                if (origin != null)
                {
                    supplementalIdKey = origin.SupplementalIdKey;
                }
            }
            public override int TypeId { get { return OraConstants.SupplementalIdKeyClause; } }
            public SequenceBuilder<OraAllPrimaryUniqueForeignItem, SqlComma> SupplementalIdKeyBuilder => supplementalIdKeyBuilder ?? (supplementalIdKeyBuilder = CreateSequenceBuilder<OraAllPrimaryUniqueForeignItem, SqlComma>(supplementalIdKey));
            /// <summary>
            /// Assigning a whole sequence drops any pending sequence builder, so the assigned value
            /// is what BuildImpl uses.
            /// </summary>
            public Sequence<OraAllPrimaryUniqueForeignItem, SqlComma> SupplementalIdKey { get { return supplementalIdKey; } set { supplementalIdKey = value; SetModified(); supplementalIdKeyBuilder = null; } }
            /// <summary>
            /// With an origin, copies it with the chosen sequence. Otherwise it emits a fresh
            /// clause from the sequence and comments, and turns an ArgumentNullException for a
            /// missing member into the builder's missing-member exception.
            /// </summary>
            protected override OraSupplementalIdKeyClause BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(supplementalIdKeyBuilder?.Build() ?? supplementalIdKey, CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.SupplementalIdKeyClause(supplementalIdKeyBuilder?.Build() ?? supplementalIdKey, Comments);
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
}
