/*
 * Holds a HELP DATABASE statement as a syntax-tree node made of a Help keyword, a database keyword
 * (kept by the base class) and a database name. Generic tree code reaches these three children
 * through numbered slots, and the nested Serializer writes and reads them in that same order. New
 * nodes come from the validating internal constructors. Edited nodes come from Builder, Copy or
 * Replace, all of which create the result through TdEmit. Error nodes made by NodeFactory carry a
 * location or raw text instead of children.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public class TdHelpDatabase : TdDataBaseNameBase {
    [Zenletia.Common.AST.Compound.First]
    public readonly TdKeyword Help;
    public const string NodeName = "HelpDatabase";
    /// <summary>
    /// Returned by Serializer.Key to identify this node type when nodes are serialized.
    /// </summary>
    private const long uniqueKey = 639276723623530224L;

    #region Node management
    /// <summary>
    /// A constructor initializer cannot run statements, so validation is folded into the argument
    /// expression: MemberValidation throws on any null member and otherwise returns true, so help
    /// passes through unchanged before the base constructor runs.
    /// </summary>
    internal TdHelpDatabase(TdKeyword help, SqlKeyword database, SqlName name)
        : this(MemberValidation(help, database, name) ? help : null, database, name, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdKeyword help, SqlKeyword database, SqlName name) {
        // Only the first null is reported, checked in member order; with help set and both
        // database and name null, the exception names "Database".
        var paramName = help == null ? "Help" : database == null ? "Database" : name == null ? "Name" : null;
        if (paramName != null) { throw new System.ArgumentNullException(paramName, "TdHelpDatabase must not contain null members."); }
        return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdHelpDatabase(TdKeyword help, SqlKeyword database, SqlName name, int __filler) : base(database, name, 0) {
        Help = help;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdHelpDatabase(TdKeyword help, SqlKeyword database, SqlName name, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(help, database, name) ? help : null, database, name) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdHelpDatabase(ref LocationInfo locationInfo, TdKeyword help, SqlKeyword database, SqlName name) : base(
        ref locationInfo, database, name) {
        Help = help;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdHelpDatabase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdHelpDatabase(Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Error node created from a location alone; it passes isError true, so all three members are
    /// left null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdHelpDatabase(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdHelpDatabase(PlainAtom node) : base(node) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.HelpDatabase; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            case 0: return slot.Fill((Atom) Help);
            case 1: return slot.Fill((Atom) Database);
            case 2: return slot.Fill(Name);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdHelpDatabase, Builder> {
        protected override TdHelpDatabase CreateErrorNode(ref LocationInfo location) {
            return new TdHelpDatabase(ref location);
        }

        protected override TdHelpDatabase CreateErrorNode(Sequence<PlainAtom> text) {
            return new TdHelpDatabase(text);
        }

        public override Builder CreateBuilder(TdHelpDatabase node) {
            return new Builder(node);
        }
    }
    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdHelpDatabase, Builder> Factory {
        // The factory is created on first access and reused afterwards.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdHelpDatabase> {
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// Children are written in slot order, and CreateObject must read them back in exactly this
        /// order and with these casts.
        /// </summary>
        protected override void WriteChildren(TdHelpDatabase node, SerializerContext ctx) {
            ctx.Write(node.Help);
            ctx.Write(node.Database);
            ctx.Write(node.Name);
        }

        protected override TdHelpDatabase CreateObject(SerializerContext ctx) {
            return new TdHelpDatabase(
                (TdKeyword) ctx.Read(),
                (SqlKeyword) ctx.Read(),
                (SqlName) ctx.Read(),
                0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdHelpDatabase> {
        /// <summary>
        /// The builder tracks only the name; Help and Database are taken from the origin node when
        /// copying and are not settable here.
        /// </summary>
        private BaseBuilder.Member<SqlName> name;

        #region Constructors
        public Builder(TdHelpDatabase origin = null) : base(origin) {
            if (origin != null) {
                this.name.Value = origin.Name;
            }
        }
        #endregion

        public override int TypeId { get { return TdConstants.HelpDatabase; } }

        public SqlName Name {
            get { return this.name.Value; }
            // Null is rejected here, so a name can be replaced but never cleared through the
            // builder.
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

        #region Building Logic

        protected override TdHelpDatabase BuildImpl() {
            // With an origin, the node is copied with the current name, and the copy is linked to
            // the origin through the builder's tracker token.
            if (this.Origin != null) {
                return this.Origin.Copy(
                    name: this.name.GetValue(),
                    trackerTokenSource: this.CopyTrackerToken
                );
            }

            // Without an origin, only the name and comments are passed, so the keyword members are
            // left to TdEmit.HelpDatabase.
            try {
                return TdEmit.Instance.HelpDatabase(
                    name: this.name.GetValue(),
                    comments: this.Comments
                );
            }
            catch (System.ArgumentNullException e) {
                throw this.GetMissingMemberException(e);
            }
        }
        #endregion
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override TdDataBaseNameBase CopyDataBaseNameBase(SqlName name, ICopyTrackerTokenSource trackerTokenSource) {
        return this.Copy(name, trackerTokenSource);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdHelpDatabase Copy(SqlName name = null,  Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
        var copy = TdEmit.Instance.CreateHelpDatabase(
            this.Help, this.Database, name ?? this.Name);
        base.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
        return TdEmit.Instance.CreateHelpDatabase(
        ctx.Apply(this.Help), ctx.Apply(this.Database), ctx.Apply(this.Name));
    }
    #endregion
}
