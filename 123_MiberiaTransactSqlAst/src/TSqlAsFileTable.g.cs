namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents the TSqlAsFileTable language construct.
    /// </summary>
    public class TSqlAsFileTable : TSqlCompound,
      ISqlCreateTableProperty,
      ISqlDdlOption
    {
      public readonly SqlKeyword Aas;
      public readonly TSqlKeyword Filetable;

      public const string NodeName = "AsFileTable";

      #region Node Factory

      private static NodeFactory? factory;

      private const long uniqueKey = 639276723842230990L;

      [ExcludeFromCodeCoverage]
      internal TSqlAsFileTable(SqlKeyword aas, TSqlKeyword filetable)
        : this(MemberValidation(aas, filetable) ? aas : null, filetable, 0)
      {
      }

      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(SqlKeyword aas, TSqlKeyword filetable)
      {
          var memberName =
              aas is null
                  ? nameof(Aas) :
              filetable is null
                  ? nameof(Filetable) : null;

      if (memberName is not null)
      {
          throw new ArgumentNullException(memberName, "TSqlAsFileTable must not contain null members.");
      }
      
          return true;
      }

      [ExcludeFromCodeCoverage]
		  protected TSqlAsFileTable(SqlKeyword aas, TSqlKeyword filetable, int __filler)
          : base(
            
            0
          )
      {
          this.Aas = aas;
          this.Filetable = filetable;
      }

			[ExcludeFromCodeCoverage]
			internal TSqlAsFileTable(SqlKeyword aas, TSqlKeyword filetable, ref LocationInfo locationInfo)
			  : this(ref locationInfo, MemberValidation(aas, filetable) ? aas : null, filetable)
			{
			}

			[ExcludeFromCodeCoverage]
			protected TSqlAsFileTable(ref LocationInfo locationInfo, SqlKeyword aas, TSqlKeyword filetable)
          : base(
            ref locationInfo,
            false
          )
      {
          this.Aas = aas;
          this.Filetable = filetable;
      }

			[ExcludeFromCodeCoverage]
			protected TSqlAsFileTable(ref LocationInfo locationInfo, bool isError)
          : base(
            ref locationInfo,
            isError
          )
      {
      }

			[ExcludeFromCodeCoverage]
			protected internal TSqlAsFileTable(Sequence<PlainAtom> text)
          : base(
            text
          )
      {
      }

			[ExcludeFromCodeCoverage]
			protected internal TSqlAsFileTable(ref LocationInfo locationInfo)
          : base(
            ref locationInfo,
            isError: true
          )
      {
      }

			[ExcludeFromCodeCoverage]
			protected TSqlAsFileTable(PlainAtom node)
          : base(node)
      {
      }

      [ExcludeFromCodeCoverage]
      protected override int AstType =>
        (int)TSqlConstants.AsFileTable;

      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
        switch (index)
        {
          case 0: return slot.Fill(this.Aas);
          case 1: return slot.Fill(this.Filetable);
          default: throw new System.ArgumentException("Index out of bounds");
        }
      }
      
      [ExcludeFromCodeCoverage]
      protected override int SlotCount =>
        2;

      [ExcludeFromCodeCoverage]
      public static Factory<TSqlAsFileTable, Builder> Factory =>
          factory ?? (factory = new NodeFactory());

      [ExcludeFromCodeCoverage]
      public TSqlAsFileTable Copy(ICopyTrackerTokenSource? trackerTokenSource = default)
      {
          var copy = TSqlEmit.Instance.CreateAsFileTable(this.Aas, this.Filetable);
          this.TrackCopy(copy, trackerTokenSource);
          return copy;
      }

      [ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx) =>
          TSqlEmit.Instance.CreateAsFileTable(ctx.Apply(this.Aas), ctx.Apply(this.Filetable));

      [ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<TSqlAsFileTable, Builder>
      {
          protected override TSqlAsFileTable? CreateErrorNode(ref LocationInfo location) =>
            new TSqlAsFileTable(ref location);

          protected override TSqlAsFileTable? CreateErrorNode(Sequence<PlainAtom> text) =>
            new TSqlAsFileTable(text);

          public override Builder CreateBuilder(TSqlAsFileTable node) =>
            new Builder(node);
      }

      [ExcludeFromCodeCoverage]
      [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<TSqlAsFileTable>
      {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(TSqlAsFileTable node, SerializerContext ctx)
        {
			ctx.Write(node.Aas);
			ctx.Write(node.Filetable);
        }

        protected override TSqlAsFileTable CreateObject(SerializerContext ctx) =>
          new TSqlAsFileTable((SqlKeyword)ctx.Read()!, (TSqlKeyword)ctx.Read()!,0);
      }

      #endregion

      #region Producer Builder

      [ExcludeFromCodeCoverage]
      public new class Builder : CompoundBuilder<TSqlAsFileTable>
      {

      public Builder(TSqlAsFileTable? origin = null) : base(origin)
      {
      }

      public override int TypeId =>
        (int)TSqlConstants.AsFileTable;

          protected override TSqlAsFileTable BuildImpl()
          {
            if (this.Origin != null) {
              return this.Origin.Copy(
                trackerTokenSource: this.CopyTrackerToken
              );
            }
            try {
              return TSqlEmit.Instance.AsFileTable(
                  this.Comments
              );
            }
            catch (ArgumentNullException ex) {
              throw this.GetMissingMemberException(ex);
            }
          }
      }

      #endregion
    }
}
