/*
 * Holds a table element made of an OraKeyword, a SqlKeyword and a description that is either an
 * OraSupplementalLogGrpClause or an OraSupplementalIdKeyClause, carried in a Choice. The internal
 * constructors reject a missing member and pass the values to protected constructors that only
 * assign fields. The error, text and atom constructors leave the children unset. GetSlot, Replace
 * and the serializer walk the three children in the same order. Every constructor touches the
 * static InitToken, which the static constructor fills from OraLanguageServices. The nested
 * Builder edits only the description.
 */
namespace Miberia.Ora.Sql.Ast;

using Zenletia.Common;
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


public class OraSupplementalLoggingProps : Miberia.AnsiSql.AST.SqlTableElement
{
   public readonly OraKeyword Supplemental;
   public readonly SqlKeyword Log;
   /// <summary>
   /// Validation and the builder treat a Choice whose Value is null as missing, whichever
   /// alternative type it declares.
   /// </summary>
   public readonly Choice<OraSupplementalLogGrpClause, OraSupplementalIdKeyClause> SupplementalLogDescription;


   [ExcludeFromCodeCoverage]
   internal OraSupplementalLoggingProps(OraKeyword supplemental, SqlKeyword log, Choice<OraSupplementalLogGrpClause, OraSupplementalIdKeyClause> supplementalLogDescription)
      : this(MemberValidation(supplemental, log, supplementalLogDescription) ? supplemental : default, log, supplementalLogDescription, default)
   { }


   /// <summary>
   /// Checks Supplemental, then Log, then the Choice's Value, and names only the first missing
   /// member. For example, a null log together with an empty Choice reports Log.
   /// </summary>
   [ExcludeFromCodeCoverage]
   private static bool MemberValidation(OraKeyword supplemental, SqlKeyword log, Choice<OraSupplementalLogGrpClause, OraSupplementalIdKeyClause> supplementalLogDescription)
   {
      string paramName = supplemental == null ? nameof(Supplemental) : log == null ? nameof(Log) : supplementalLogDescription.Value == null ? nameof(SupplementalLogDescription) : null;
      if (paramName != null)
      {
         throw new ArgumentNullException(paramName, $"{nameof(OraSupplementalLoggingProps)} must not contain null members.");
      }
      return true;
   }

   /// <summary>
   /// Assigned only by the static constructor; the instance constructors read it and discard the
   /// value.
   /// </summary>
   private static readonly Nil InitToken;

   [ExcludeFromCodeCoverage]
   protected OraSupplementalLoggingProps(OraKeyword supplemental, SqlKeyword log, Choice<OraSupplementalLogGrpClause, OraSupplementalIdKeyClause> supplementalLogDescription, int __filler)
      : base(0)
   {
      // Reading the static field ties each construction to this type's static initialization, so
      // OraLanguageServices.InitToken has already been fetched before any node's members are
      // assigned.
      _ = InitToken;
      Supplemental = supplemental;
      Log = log;
      SupplementalLogDescription = supplementalLogDescription;
   }


   /// <summary>
   /// Applies the same validation as the plain internal constructor and also records the given
   /// source location.
   /// </summary>
   [ExcludeFromCodeCoverage]
   internal OraSupplementalLoggingProps(OraKeyword supplemental, SqlKeyword log, Choice<OraSupplementalLogGrpClause, OraSupplementalIdKeyClause> supplementalLogDescription, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(supplemental, log, supplementalLogDescription) ? supplemental : default, log, supplementalLogDescription)
   { }


   /// <summary>
   /// Passes false as the error flag, so this node is not marked as an error.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected OraSupplementalLoggingProps(ref LocationInfo locationInfo, OraKeyword supplemental, SqlKeyword log, Choice<OraSupplementalLogGrpClause, OraSupplementalIdKeyClause> supplementalLogDescription)
      : base(ref locationInfo, false)
   {
      _ = InitToken;
      Supplemental = supplemental;
      Log = log;
      SupplementalLogDescription = supplementalLogDescription;
   }


   [ExcludeFromCodeCoverage]
   protected OraSupplementalLoggingProps(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
   {
      _ = InitToken;
   }


   [ExcludeFromCodeCoverage]
   protected internal OraSupplementalLoggingProps(Sequence<PlainAtom> text)
      : base(text)
   {
      _ = InitToken;
   }


   /// <summary>
   /// Builds an error node at a location, with the flag set to true and no children assigned;
   /// NodeFactory uses it.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected internal OraSupplementalLoggingProps(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
   {
      _ = InitToken;
   }


   [ExcludeFromCodeCoverage]
   protected OraSupplementalLoggingProps(PlainAtom node)
    : base(node)
   {
      _ = InitToken;
   }


   [ExcludeFromCodeCoverage]
   protected override int AstType => OraConstants.SupplementalLoggingProps;


   /// <summary>
   /// Slot 2 hands the work to the Choice's own Fill. Any index other than 0, 1 or 2 throws
   /// ArgumentException.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected override int GetSlot(int index, ref Slot slot)
   {
      switch (index)
      {
         case 0:
            return slot.Fill(Supplemental);
         case 1:
            return slot.Fill(Log);
         case 2:
            return SupplementalLogDescription.Fill(ref slot);
      }
      throw new ArgumentException("Index out of bounds");
   }


   [ExcludeFromCodeCoverage]
   protected override int SlotCount => 3;


   [ExcludeFromCodeCoverage]
    public static new Factory<OraSupplementalLoggingProps, OraSupplementalLoggingProps.Builder> Factory => factory ?? (factory = new OraSupplementalLoggingProps.NodeFactory());


   /// <summary>
   /// A Choice whose Kind is 0 keeps the current SupplementalLogDescription; any other Kind
   /// replaces it. Both keywords are always reused, and the new node is registered through
   /// TrackCopy.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public OraSupplementalLoggingProps Copy(Choice<OraSupplementalLogGrpClause, OraSupplementalIdKeyClause> supplementalLogDescription = default, ICopyTrackerTokenSource trackerTokenSource = default)
   {
      var result = OraEmit.Instance.CreateSupplementalLoggingProps(Supplemental, Log, supplementalLogDescription.Kind == 0 ? SupplementalLogDescription : supplementalLogDescription);
      TrackCopy(result, trackerTokenSource);
      return result;
   }


   /// <summary>
   /// Runs each child through the replacer context, including the Choice through its two-type Apply
   /// overload, and emits a new node from the results.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected override Compound Replace(ReplacerContext ctx)
   {
      return OraEmit.Instance.CreateSupplementalLoggingProps(ctx.Apply<OraKeyword>(Supplemental), ctx.Apply<SqlKeyword>(Log), ctx.Apply<OraSupplementalLogGrpClause, OraSupplementalIdKeyClause>(SupplementalLogDescription));
   }


   /// <summary>
   /// Overrides the base services with OraLanguageServices.Instance.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public override LanguageServices Services => OraLanguageServices.Instance;


   /// <summary>
   /// Runs once, before the first instance is created or a static member is used. Reading
   /// OraLanguageServices.InitToken here also forces that type to initialize.
   /// </summary>
   static OraSupplementalLoggingProps()
   {
      InitToken = OraLanguageServices.InitToken;
   }

   [ExcludeFromCodeCoverage]
   private class NodeFactory :
       Factory<OraSupplementalLoggingProps, OraSupplementalLoggingProps.Builder>
   {
      protected override OraSupplementalLoggingProps CreateErrorNode(ref LocationInfo location)
      {
         return new OraSupplementalLoggingProps(ref location);
      }
      protected override OraSupplementalLoggingProps CreateErrorNode(Sequence<PlainAtom> text)
      {
         return new OraSupplementalLoggingProps(text);
      }
      public override OraSupplementalLoggingProps.Builder CreateBuilder(OraSupplementalLoggingProps node)
      {
         return new OraSupplementalLoggingProps.Builder(node);
      }
   }

   public const string NodeName = "SupplementalLoggingProps";
   private const long uniqueKey = 639276723778674142L;


   [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<OraSupplementalLoggingProps>
      {
         public override long Key { get { return uniqueKey; } }
         /// <summary>
         /// Writes the children in slot order, and the Choice serializes itself. CreateObject must
         /// read them back in exactly this order.
         /// </summary>
         protected override void WriteChildren(OraSupplementalLoggingProps node, SerializerContext ctx)
         {
            ctx.Write<OraKeyword>(node.Supplemental);
            ctx.Write<SqlKeyword>(node.Log);
            node.SupplementalLogDescription.Serialize(ctx);
         }
         protected override OraSupplementalLoggingProps CreateObject(SerializerContext ctx)
         {
            // Reads the children in the order they were written and uses the unvalidated
            // constructor, so a deserialized node is not checked by MemberValidation.
            return new OraSupplementalLoggingProps((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Choice<OraSupplementalLogGrpClause, OraSupplementalIdKeyClause>.Read(ctx), 0);
         }
      }

      private static OraSupplementalLoggingProps.NodeFactory factory;


[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Miberia.Ora.Sql.Ast.OraSupplementalLoggingProps>
        {
            /// <summary>
            /// The builder keeps only the description. A pending ChoiceBuilder, once created,
            /// supplies the value BuildImpl uses.
            /// </summary>
            private Choice<Miberia.Ora.Sql.Ast.OraSupplementalLogGrpClause, Miberia.Ora.Sql.Ast.OraSupplementalIdKeyClause> supplementalLogDescription;
            private ChoiceBuilder<OraSupplementalLogGrpClause, OraSupplementalIdKeyClause> supplementalLogDescriptionBuilder;

            public Builder(Miberia.Ora.Sql.Ast.OraSupplementalLoggingProps origin = default) : base(origin)
            {
                if (origin != null)
                {
                    supplementalLogDescription = origin.SupplementalLogDescription;
                }
            }
            public override int TypeId { get { return OraConstants.SupplementalLoggingProps; } }
            public ChoiceBuilder<OraSupplementalLogGrpClause, OraSupplementalIdKeyClause> SupplementalLogDescriptionBuilder => supplementalLogDescriptionBuilder ?? (supplementalLogDescriptionBuilder = CreateChoiceBuilder<OraSupplementalLogGrpClause, OraSupplementalIdKeyClause>(supplementalLogDescription));
            /// <summary>
            /// Without an origin, a Choice with a null Value is rejected at once; when editing an
            /// existing node, it is accepted and later passed to Copy. Each assignment discards any
            /// pending ChoiceBuilder.
            /// </summary>
            public Choice<OraSupplementalLogGrpClause, OraSupplementalIdKeyClause> SupplementalLogDescription { get { return supplementalLogDescription; } set { if (Origin == null && value.Value == null) { throw new ArgumentNullException(nameof(value), $"{nameof(SupplementalLogDescription)} value can't be null."); } supplementalLogDescription = value; SetModified(); supplementalLogDescriptionBuilder = null; } }
            /// <summary>
            /// When a ChoiceBuilder exists, its result is also stored back into the field, so a
            /// later read of SupplementalLogDescription returns the built value. With an origin,
            /// the node is copied; otherwise a new node is emitted with the comments, and an
            /// ArgumentNullException becomes the builder's missing-member exception.
            /// </summary>
            protected override OraSupplementalLoggingProps BuildImpl()
            {
                if (Origin != null)
                {
                    var result = Origin;
                    return result.Copy(supplementalLogDescriptionBuilder != null ? supplementalLogDescription = supplementalLogDescriptionBuilder.Build() : supplementalLogDescription, CopyTrackerToken);
                }
                try
                {
                    var result = OraEmit.Instance;
                    return result.SupplementalLoggingProps(supplementalLogDescriptionBuilder != null ? supplementalLogDescription = supplementalLogDescriptionBuilder.Build() : supplementalLogDescription, Comments);
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
}
