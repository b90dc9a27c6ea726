/*
 * Holds a MODIFY DATABASE statement as a data-definition syntax-tree node made of a Modify
 * keyword, a Database keyword, a name, an Aas keyword and a comma-separated list of options.
 * Generic tree code reaches the children through five numbered slots, and the options list fills
 * its own slot. The nested Serializer writes and reads the children in slot order. Builder edits
 * the name and the options list and produces the node either by copying an origin node or through
 * TdEmit. Copy and Replace create their results through TdEmit.CreateModifyDatabase.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

[Category("DDL", true, false)]
[GrammarElement("MODIFY DATABASE", true, false)]
public class TdModifyDatabase : SqlDataDefinitionLanguage, IT12DataAst {
    public readonly SqlKeyword Modify;
    public readonly SqlKeyword Database;
    public readonly SqlName Name;
    public readonly SqlKeyword Aas;
    /// <summary>
    /// Options separated by comma tokens; validation requires the sequence object itself to be
    /// non-null.
    /// </summary>
    public readonly Sequence<TdOption, SqlComma> ModifyOptions;
    public const string NodeName = "ModifyDatabase";
    /// <summary>
    /// Read in every constructor and discarded; the static constructor fills it from
    /// TdLanguageServices.InitToken, so that type's static state is touched before any instance of
    /// this node exists.
    /// </summary>
    private static readonly Nil InitToken;
    /// <summary>
    /// Returned by Serializer.Key to identify this node type when nodes are serialized.
    /// </summary>
    private const long uniqueKey = 639276723623532815L;

    static TdModifyDatabase() {
        InitToken = TdLanguageServices.InitToken;
    }

    #region Node management
    /// <summary>
    /// Validation runs inside the initializer expression because an initializer cannot hold
    /// statements; it throws on a null member or returns true, so modify passes through.
    /// </summary>
    internal TdModifyDatabase(SqlKeyword modify, SqlKeyword database, SqlName name, SqlKeyword aas, Sequence<TdOption, SqlComma> modifyOptions)
        : this(MemberValidation(modify, database, name, aas, modifyOptions) ? modify : null, database, name, aas, modifyOptions, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword modify, SqlKeyword database, SqlName name, SqlKeyword aas, Sequence<TdOption, SqlComma> modifyOptions) {
        // Members are checked in declaration order and only the first null is named; with modify
        // set and aas and modifyOptions null, the exception names "Aas".
        var paramName = modify == null ? "Modify" : database == null ? "Database" : name == null ? "Name" : aas == null ? "Aas" : modifyOptions == null ? "ModifyOptions" : null;
        if (paramName != null) { throw new System.ArgumentNullException(paramName, "TdModifyDatabase must not contain null members."); }
        return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdModifyDatabase(SqlKeyword modify, SqlKeyword database, SqlName name, SqlKeyword aas, Sequence<TdOption, SqlComma> modifyOptions, int __filler) : base(0) {
        _ = InitToken;
        Modify = modify;
        Database = database;
        Name = name;
        Aas = aas;
        ModifyOptions = modifyOptions;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdModifyDatabase(SqlKeyword modify, SqlKeyword database, SqlName name, SqlKeyword aas, Sequence<TdOption, SqlComma> modifyOptions, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(modify, database, name, aas, modifyOptions) ? modify : null, database, name, aas, modifyOptions) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdModifyDatabase(ref LocationInfo locationInfo, SqlKeyword modify, SqlKeyword database, SqlName name, SqlKeyword aas, Sequence<TdOption, SqlComma> modifyOptions) : base(
        ref locationInfo, false) {
        _ = InitToken;
        Modify = modify;
        Database = database;
        Name = name;
        Aas = aas;
        ModifyOptions = modifyOptions;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdModifyDatabase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdModifyDatabase(Sequence<PlainAtom> text) : base(text) {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdModifyDatabase(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdModifyDatabase(PlainAtom node) : base(node) {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.ModifyDatabase; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            case 0: return slot.Fill((Atom) Modify);
            case 1: return slot.Fill((Atom) Database);
            case 2: return slot.Fill(Name);
            case 3: return slot.Fill((Atom) Aas);
            // The sequence fills the slot itself rather than being wrapped as a single atom like
            // the other members.
            case 4: return ModifyOptions.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 5; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdModifyDatabase, Builder> {
        protected override TdModifyDatabase CreateErrorNode(ref LocationInfo location) {
            return new TdModifyDatabase(ref location);
        }

        protected override TdModifyDatabase CreateErrorNode(Sequence<PlainAtom> text) {
            return new TdModifyDatabase(text);
        }

        public override Builder CreateBuilder(TdModifyDatabase node) {
            return new Builder(node);
        }
    }
    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdModifyDatabase, Builder> Factory {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdModifyDatabase> {
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// Write order must mirror CreateObject's read order; the options are written by the
        /// sequence's own Serialize and read back by Sequence.Read.
        /// </summary>
        protected override void WriteChildren(TdModifyDatabase node, SerializerContext ctx) {
            ctx.Write(node.Modify);
            ctx.Write(node.Database);
            ctx.Write(node.Name);
            ctx.Write(node.Aas);
            node.ModifyOptions.Serialize(ctx);
        }

        protected override TdModifyDatabase CreateObject(SerializerContext ctx) {
            return new TdModifyDatabase(
                (SqlKeyword) ctx.Read(),
                (SqlKeyword) ctx.Read(),
                (SqlName) ctx.Read(),
                (SqlKeyword) ctx.Read(),
                Sequence<TdOption, SqlComma>.Read(ctx),
                0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdModifyDatabase> {
        /// <summary>
        /// Name is tracked as a builder member that can hold either a value or a nested builder,
        /// while the options are kept as a plain sequence plus an optional sequence builder.
        /// </summary>
        private BaseBuilder.Member<SqlName> name;
        private Sequence<TdOption, SqlComma> modifyOptions;

        #region Constructors
        public Builder(TdModifyDatabase origin = null) : base(origin) {
            if (origin != null) {
                this.name.Value = origin.Name;
                this.modifyOptions = origin.ModifyOptions;
            }
        }
        #endregion

        public override int TypeId { get { return TdConstants.ModifyDatabase; } }

        public SqlName Name {
            get { return this.name.Value; }
            set { this.name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this); }
        }

        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlName
          where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.name);
        }

        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : SqlName {
            this.name.SetBuilder(builder, this);
        }

        public MemberProxy<SqlName> GetNameSlot() {
            return CreateMemberProxy(this, static builder => ref builder.name);
        }

        private SequenceBuilder<TdOption, SqlComma> modifyOptionsBuilder;
        /// <summary>
        /// Created on first access and seeded from the current options, so edits made through it
        /// start from the origin's list or the last assigned one.
        /// </summary>
        public SequenceBuilder<TdOption, SqlComma> ModifyOptionsBuilder {
            get { return this.modifyOptionsBuilder ?? (this.modifyOptionsBuilder = this.CreateSequenceBuilder(this.modifyOptions)); }
        }

        /// <summary>
        /// Assigning marks the builder modified and drops any sequence builder. For example, after
        /// ModifyOptions = X, touching ModifyOptionsBuilder, then ModifyOptions = Y, the built node
        /// uses Y and the edits made to X's builder are lost.
        /// </summary>
        public Sequence<TdOption, SqlComma> ModifyOptions {
            get { return this.modifyOptions; }
            set {
                this.modifyOptions = value;
                this.SetModified();
                this.modifyOptionsBuilder = null;
            }
        }

        #region Building Logic

        protected override TdModifyDatabase BuildImpl() {
            // With an origin, the node is copied. The options come from the sequence builder if
            // one was created, otherwise from the stored sequence.
            if (this.Origin != null) {
                return this.Origin.Copy(
                    name: this.name.GetValue(),
                    modifyOptions: (this.modifyOptionsBuilder?.Build()) ?? this.modifyOptions,
                    trackerTokenSource: this.CopyTrackerToken
                );
            }

            // Without an origin, only the name, options and comments are passed, so the keyword
            // members are left to TdEmit.ModifyDatabase.
            try {
                return TdEmit.Instance.ModifyDatabase(
                    name: this.name.GetValue(),
                    modifyOptions: (this.modifyOptionsBuilder?.Build()) ?? this.modifyOptions,
                    comments: this.Comments
                );
            }
            catch (System.ArgumentNullException e) {
                // A null-argument failure, for example when Name or the options were never set,
                // becomes the builder's missing-member exception.
                throw this.GetMissingMemberException(e);
            }
        }
        #endregion
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdModifyDatabase Copy(SqlName name = null, Sequence<TdOption, SqlComma> modifyOptions = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
        var copy = TdEmit.Instance.CreateModifyDatabase(
            this.Modify, this.Database, name ?? this.Name, this.Aas, modifyOptions ?? this.ModifyOptions);
        base.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
        return TdEmit.Instance.CreateModifyDatabase(
        ctx.Apply(this.Modify), ctx.Apply(this.Database), ctx.Apply(this.Name), ctx.Apply(this.Aas), ctx.Apply(this.ModifyOptions));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
    #endregion
}
