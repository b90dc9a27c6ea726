/*
 * Models a Greenplum DROP EXTERNAL [WEB] TABLE statement as an AST node that adds an External
 * keyword and an optional Web keyword to the inherited drop-table children. The internal
 * constructors check for null children and then chain to protected constructors, which pass the
 * shared members to the base class and set the two new fields. GetSlot, the Serializer and Replace
 * all visit the seven children in the same source order: Drop, External, Web, Table, IfNotExists,
 * TableNames, Options. Copy and the Builder produce changed nodes through GPEmit, so a node is
 * never edited in place.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Option = Zenletia.Common.AST.Option;

namespace Miberia.GP.Sql.Ast;

/// <summary>
/// Represents a Greenplum DROP EXTERNAL TABLE statement. This statement
/// extends the AnsiSql.SqlDropTableStatement to add the {Web} modifier and
/// EXTERNAL keyword.
/// <para/>
/// <formula>"DROP" "EXTERNAL" ["WEB"] "TABLE" [if_exists] table_name {"," table_name} {option}</formula>
/// </summary>
public class GPDropExternalTableStatement: SqlDropTableStatement, IGPAst {
    /// <summary>
    /// Reports DropExternalTable as the element kind, so consumers can tell this node apart from
    /// the inherited plain drop-table kind.
    /// </summary>
    public override ElementKind GetElementKind()
      => ElementKind.DropExternalTable;

    #region constructors
    [ExcludeFromCodeCoverage]
    internal GPDropExternalTableStatement(
      SqlKeyword drop,
      SqlKeyword external,
      Option<GPKeyword> web,
      SqlKeyword table,
      Option<SqlIfNotExists> ifNotExists,
      Sequence<SqlName, SqlComma> tableNames,
      Sequence<ISqlDropTableOption> options)
      : this(MemberValidation(drop, external, table, tableNames, options) ? drop : null,
          external, web, table, ifNotExists, tableNames, options, 0) { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
      SqlKeyword drop,
      SqlKeyword external,
      SqlKeyword table,
      Sequence<SqlName, SqlComma> tableNames,
      Sequence<ISqlDropTableOption> options)
    {
        // Only the first null member in this order is reported; for example, with both drop and
        // table null the exception names "Drop". Web and ifNotExists are Option values and are not
        // checked.
        string propName = drop == null ? "Drop"
          : external == null ? "External"
          : table == null ? "Table"
          : tableNames == null ? "TableNames"
          : options == null ? "Options"
          : null;
        if (propName != null)
            throw new System.ArgumentNullException(propName, "GPDropExternalTableStatement must not contain null members.");

        return true;
    }

    /// <summary>
    /// The int parameter only tells this overload apart from the internal one; it skips
    /// MemberValidation, so the deserializer's call does no null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected GPDropExternalTableStatement(
      SqlKeyword drop,
      SqlKeyword external,
      Option<GPKeyword> web,
      SqlKeyword table,
      Option<SqlIfNotExists> ifNotExists,
      Sequence<SqlName, SqlComma> tableNames,
      Sequence<ISqlDropTableOption> options,
      int __filler)
      : base(drop, table, ifNotExists, tableNames, options, 0) {
        // Reads the static InitToken, which the static constructor copies from
        // GPLanguageServices.InitToken; the discard keeps the value unused.
        _ = InitToken;
        External = external;
        Web = web;
    }

    [ExcludeFromCodeCoverage]
    internal GPDropExternalTableStatement(
      SqlKeyword drop,
      SqlKeyword external,
      Option<GPKeyword> web,
      SqlKeyword table,
      Option<SqlIfNotExists> ifNotExists,
      Sequence<SqlName, SqlComma> tableNames,
      Sequence<ISqlDropTableOption> options,
      ref LocationInfo locationInfo)
      : this(ref locationInfo,
          MemberValidation(drop, external, table, tableNames, options) ? drop : null,
          external, web, table, ifNotExists, tableNames, options) { }

    [ExcludeFromCodeCoverage]
    protected GPDropExternalTableStatement(
      ref LocationInfo locationInfo,
      SqlKeyword drop,
      SqlKeyword external,
      Option<GPKeyword> web,
      SqlKeyword table,
      Option<SqlIfNotExists> ifNotExists,
      Sequence<SqlName, SqlComma> tableNames,
      Sequence<ISqlDropTableOption> options)
      : base(ref locationInfo, drop, table, ifNotExists, tableNames, options) {
        _ = InitToken;
        External = external;
        Web = web;
    }

    [ExcludeFromCodeCoverage]
    protected GPDropExternalTableStatement(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { _ = InitToken; }

    /// <summary>
    /// Builds an error node from raw text; NodeFactory uses it when parsing produced text but no
    /// valid statement.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal GPDropExternalTableStatement(Sequence<PlainAtom> text)
      : base(text) { _ = InitToken; }

    /// <summary>
    /// Passes isError true to the base class, so a node made only from a location is always an
    /// error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal GPDropExternalTableStatement(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { _ = InitToken; }

    [ExcludeFromCodeCoverage]
    protected GPDropExternalTableStatement(PlainAtom node)
      : base(node) { _ = InitToken; }

    static GPDropExternalTableStatement() {
        InitToken = GPLanguageServices.InitToken;
    }
    #endregion

    #region children
    /// <summary>
    /// AfterAttribute places External right after the inherited Drop, and Web after External,
    /// matching the DROP EXTERNAL [WEB] TABLE order.
    /// </summary>
    [AfterAttribute(nameof(Drop))]
    public readonly SqlKeyword External;

    [AfterAttribute(nameof(External))]
    public readonly Option<GPKeyword> Web;
    #endregion

    public const string NodeName = "DropExternalTableStatement";

    /// <summary>
    /// Returned as the Serializer's Key, which ties serialized data to this node type.
    /// </summary>
    private const long uniqueKey = 639276723828069438;

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return GPConstants.DropExternalTableStatement; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        // Each index maps to one child in source order; indexes 0 through 6 match SlotCount, and
        // optional or sequence children fill the slot themselves.
        switch (index) {
            case 0:  return slot.Fill(Drop);
            case 1:  return slot.Fill(External);
            case 2:  return Web.Fill(ref slot);
            case 3:  return slot.Fill(Table);
            case 4:  { Option<SqlIfNotExists> _t = IfNotExists; return _t.Fill(ref slot); }
            case 5:  return TableNames.Fill(ref slot);
            case 6:  return Options.Fill(ref slot);
            // Any index outside 0 to 6 throws instead of returning a value.
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 7; } }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => GPLanguageServices.Instance;

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<GPDropExternalTableStatement, Builder> {
        protected override GPDropExternalTableStatement CreateErrorNode(
          ref LocationInfo location) {
            return new GPDropExternalTableStatement(ref location);
        }

        protected override GPDropExternalTableStatement CreateErrorNode(
          Sequence<PlainAtom> text) {
            return new GPDropExternalTableStatement(text);
        }

        public override Builder CreateBuilder(GPDropExternalTableStatement node)
          => new Builder(node);
    }   // NodeFactory

    /// <summary>
    /// The factory is created on first access and then reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<GPDropExternalTableStatement, Builder> Factory
      => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    public GPDropExternalTableStatement Copy(bool? web = default,
      Option<SqlIfNotExists>? ifNotExists = default,
      Sequence<SqlName, SqlComma> tableNames = null,
      Sequence<ISqlDropTableOption> options = null,
      ICopyTrackerTokenSource trackerTokenSource = null) {
        // A null or default argument keeps the current child. For web, true gives the Web keyword,
        // false gives an empty option, and null keeps Web; for example, Copy(web: false) drops WEB
        // and keeps everything else. Drop, External and Table are always carried over.
        var result = GPEmit.Instance.CreateDropExternalTableStatement(
          Drop, External,
          web.HasValue
            ? web.Value ? (Option<GPKeyword>)(GPKeyword)Keyword.Web : (Option<GPKeyword>)Option.Empty
            : Web,
          Table,
          ifNotExists.HasValue ? ifNotExists.Value : IfNotExists,
          tableNames ?? TableNames,
          options ?? Options);
        // Records the new node against the tracker token source, so later code can connect the
        // copy to this node.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Runs every child, including External and Web, through the replacer context and rebuilds the
    /// node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
      => GPEmit.Instance.CreateDropExternalTableStatement(
          ctx.Apply(Drop), ctx.Apply(External), ctx.Apply(Web),
          ctx.Apply(Table), ctx.Apply(IfNotExists),
          ctx.Apply(TableNames), ctx.Apply(Options));

    private static NodeFactory factory;
    private static readonly Nil InitToken;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<GPDropExternalTableStatement> {
        /// <summary>
        /// Lets the serialization framework match stored data to this serializer.
        /// </summary>
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(
          GPDropExternalTableStatement node,
          SerializerContext ctx) {
            // This write order must match the read order in CreateObject exactly, or children
            // would be read into the wrong parameters.
            ctx.Write(node.Drop);
            ctx.Write(node.External);
            node.Web.Serialize(ctx);
            ctx.Write(node.Table);
            Option<SqlIfNotExists> _t = node.IfNotExists;
            _t.Serialize(ctx);
            node.TableNames.Serialize(ctx);
            node.Options.Serialize(ctx);
        }

        protected override GPDropExternalTableStatement CreateObject(SerializerContext ctx) {
            // Reads children back in the order WriteChildren wrote them and uses the filler
            // overload, so no null validation runs during deserialization.
            return new GPDropExternalTableStatement(
              (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(),
              Option<GPKeyword>.Read(ctx),
              (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx),
              Sequence<SqlName, SqlComma>.Read(ctx),
              Sequence<ISqlDropTableOption>.Read(ctx), 0);
        }
    }   // Serializer

    /// <summary>An AST builder for
    /// <see cref="GPDropExternalTableStatement"/> nodes.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<GPDropExternalTableStatement> {
        public Builder(GPDropExternalTableStatement origin = null) : base(origin) {
            if (origin != null) {
                // When the origin has WEB, web becomes true; otherwise it stays null, so BuildImpl
                // leaves the origin's Web as it is.
                if (origin.Web.HasValue) { web = origin.Web.HasValue; }
                { Option<SqlIfNotExists> _t = origin.IfNotExists; if (_t.HasValue) { ifNotExists.Value = origin.IfNotExists.Value; } tableNames = origin.TableNames; options = origin.Options; }
            }
        }

        public override int TypeId
          => GPConstants.DropExternalTableStatement;

        #region children members
        /// <summary>
        /// A null web means no change is requested, which differs from false, which removes WEB.
        /// </summary>
        private bool? web;
        public bool? Web { get { return web; } set { web = value; SetModified(); } }

        /// <summary>
        /// Holds either a finished IfNotExists value or a nested builder; BuildImpl prefers the
        /// nested builder's result.
        /// </summary>
        private BaseBuilder.Member<SqlIfNotExists> ifNotExists;
        public SqlIfNotExists IfNotExists {
            get => ifNotExists.Value;
            set => ifNotExists.SetValue(value, this);
        }
        public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
          => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref ifNotExists);
        public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : SqlIfNotExists
          => ifNotExists.SetBuilder(builder, this);
        public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
          => CreateMemberProxy(this, static (Builder builder) => ref builder.ifNotExists);

        private SequenceBuilder<SqlName, SqlComma> tableNamesBuilder;
        /// <summary>
        /// Created on first use and seeded from the current tableNames, so edits made through it
        /// start from the existing list.
        /// </summary>
        public SequenceBuilder<SqlName, SqlComma> TableNamesBuilder
        { get { return tableNamesBuilder ?? (tableNamesBuilder = CreateSequenceBuilder(tableNames)); } }
        private Sequence<SqlName, SqlComma> tableNames;
        public Sequence<SqlName, SqlComma> TableNames {
            get { return tableNames; }
            // Assigning a whole sequence discards any pending sequence builder, so BuildImpl uses
            // the new value and not stale edits.
            set { tableNames = value; SetModified(); tableNamesBuilder = null; }
        }

        private SequenceBuilder<ISqlDropTableOption> optionsBuilder;
        public SequenceBuilder<ISqlDropTableOption> OptionsBuilder
        { get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)); } }
        private Sequence<ISqlDropTableOption> options;
        public Sequence<ISqlDropTableOption> Options {
            get { return options; }
            set { options = value; SetModified(); optionsBuilder = null; }
        }
        #endregion

        /// <summary>
        /// Nested builders take precedence over plain values for IfNotExists, TableNames and
        /// Options. With an origin, Copy keeps every child that was not changed; without one, the
        /// node is built from scratch and includes Comments.
        /// </summary>
        protected override GPDropExternalTableStatement BuildImpl() {
            if (Origin != null)
                return Origin.Copy(web, ifNotExists.Builder?.Build() ?? ifNotExists.Value,
                  tableNamesBuilder?.Build() ?? tableNames,
                  optionsBuilder?.Build() ?? options,
                  CopyTrackerToken);

            try {
                return GPEmit.Instance.DropExternalTableStatement(web,
                  ifNotExists.Builder?.Build() ?? ifNotExists.Value,
                  tableNamesBuilder?.Build() ?? tableNames,
                  optionsBuilder?.Build() ?? options,
                  Comments);
            } catch (System.ArgumentNullException ex) {
                // Turns a null-argument failure from GPEmit into the builder's missing-member
                // exception, so a caller learns which child was never set.
                throw GetMissingMemberException(ex);
            }
        }
    }   // Builder
}
