/*
 * Represents a parsed HELP VOLATILE TABLE statement as an immutable syntax node with four
 * children: the HELP, VOLATILE and TABLE keywords and the table name. The internal constructors
 * null-check all four members, then pass them to protected constructors that store them. The
 * serializer and the error-node factory use the protected constructors directly, so they skip that
 * check. GetSlot and SlotCount expose the children by position, in declaration order, for generic
 * tree walks. New nodes come from TdEmit, either directly through Copy and Replace or through the
 * nested Builder. The Builder lets only Name change and rebuilds by copying its origin when it has
 * one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// <para><tt>
    /// HelpVolatileTable ::== Help Volatile Table Ident
    /// Help Volatile Table 'MyVolatileTableName';
    /// </tt></para>
    /// </summary>
    public class TdHelpVolatileTable : Miberia.AnsiSql.AST.SqlStat, IT12DataAst
    {
        /// <summary>
        /// Children are readonly and set once in a constructor. Their order here matches GetSlot
        /// indices 0 to 3 and the order in which the serializer writes and reads them.
        /// </summary>
        public readonly global::Miberia.T12Data.Sql.Ast.TdKeyword Help;
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Volatile;
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Table;
        public readonly global::Miberia.AnsiSql.AST.SqlName Name;

        public const string NodeName = "HelpVolatileTable";

        #region LanguageDefinition

        /// <summary>
        /// Copied from TdLanguageServices.InitToken in the static constructor. Reading that static
        /// field makes the runtime initialize TdLanguageServices first. Every instance constructor
        /// touches this field through GC.KeepAlive.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Created by the Factory property on first access and reused after that.
        /// </summary>
        static global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable.NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized records to this node type.
        /// </summary>
        const long uniqueKey = 639276723624065936L;

        static TdHelpVolatileTable()
        {
            InitToken = global::Miberia.T12Data.Sql.Ast.TdLanguageServices.InitToken;
        }

        /// <summary>
        /// The validation call sits in the constructor initializer, so it runs, and can throw,
        /// before any field is assigned. MemberValidation never returns false, so the default
        /// branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdHelpVolatileTable(global::Miberia.T12Data.Sql.Ast.TdKeyword help, global::Miberia.AnsiSql.AST.SqlKeyword @volatile, global::Miberia.AnsiSql.AST.SqlKeyword table, global::Miberia.AnsiSql.AST.SqlName name)
          : this(MemberValidation(help, @volatile, table, name) ? help : default, @volatile, table, name, 0)
        {
        }

        /// <summary>
        /// The ?? chain yields the name of the first null member in declaration order and throws
        /// ArgumentNullException with that name as the parameter name. For example, a non-null help
        /// with a null volatile yields "Volatile" even when table and name are also null. Returns
        /// true when all four members are present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(global::Miberia.T12Data.Sql.Ast.TdKeyword help, global::Miberia.AnsiSql.AST.SqlKeyword @volatile, global::Miberia.AnsiSql.AST.SqlKeyword table, global::Miberia.AnsiSql.AST.SqlName name)
        {
            string memberNullError = null
              ?? (object.ReferenceEquals(help, null) ? "Help" : null)
              ?? (object.ReferenceEquals(@volatile, null) ? "Volatile" : null)
              ?? (object.ReferenceEquals(table, null) ? "Table" : null)
              ?? (object.ReferenceEquals(name, null) ? "Name" : null)
              ;
            if (memberNullError != null)
            {
                throw new System.ArgumentNullException(memberNullError, "TdHelpVolatileTable must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This storing constructor does no checking. The unused int parameter exists only to give
        /// it a signature distinct from the checked internal overload. base(0) is called without
        /// location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpVolatileTable(global::Miberia.T12Data.Sql.Ast.TdKeyword help, global::Miberia.AnsiSql.AST.SqlKeyword @volatile, global::Miberia.AnsiSql.AST.SqlKeyword table, global::Miberia.AnsiSql.AST.SqlName name, int __filler)
          : base(0)
        {
            global::System.GC.KeepAlive(InitToken);
            Help = help;
            Volatile = @volatile;
            Table = table;
            Name = name;
        }

        /// <summary>
        /// Takes the same checked path as the overload above but keeps the source location. The
        /// location goes first so the call reaches the protected overload that takes that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdHelpVolatileTable(global::Miberia.T12Data.Sql.Ast.TdKeyword help, global::Miberia.AnsiSql.AST.SqlKeyword @volatile, global::Miberia.AnsiSql.AST.SqlKeyword table, global::Miberia.AnsiSql.AST.SqlName name, ref Zenletia.Common.AST.LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(help, @volatile, table, name) ? help : default, @volatile, table, name)
        {
        }

        /// <summary>
        /// Stores the members with a location and passes false, so the base does not mark the node
        /// as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpVolatileTable(ref Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.T12Data.Sql.Ast.TdKeyword help, global::Miberia.AnsiSql.AST.SqlKeyword @volatile, global::Miberia.AnsiSql.AST.SqlKeyword table, global::Miberia.AnsiSql.AST.SqlName name)
          : base(ref locationInfo, false)
        {
            global::System.GC.KeepAlive(InitToken);
            Help = help;
            Volatile = @volatile;
            Table = table;
            Name = name;
        }

        /// <summary>
        /// Builds a node without children and lets the caller choose the error flag passed to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpVolatileTable(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            global::System.GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// NodeFactory uses this constructor to make an error node from raw text. The four child
        /// fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdHelpVolatileTable(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
          : base(text)
        {
            global::System.GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// NodeFactory uses this constructor to make an error node from a location. It passes true
        /// as the error flag and leaves the children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdHelpVolatileTable(ref Zenletia.Common.AST.LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            global::System.GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected TdHelpVolatileTable(Zenletia.Common.AST.PlainAtom node)
          : base(node)
        {
            global::System.GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => global::Miberia.T12Data.Sql.Ast.TdConstants.HelpVolatileTable;

        /// <summary>
        /// Maps positions 0 to 3 onto Help, Volatile, Table and Name, matching a SlotCount of 4.
        /// Any other index, including a negative one, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Help);
                case 1: return slot.Fill(Volatile);
                case 2: return slot.Fill(Table);
                case 3: return slot.Fill(Name);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        #endregion LanguageDefinition

        #region Construction

        /// <summary>
        /// Returns the node factory, which can be used to create new nodes or builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Rebuilds the node through TdEmit with the same three keywords. It uses the given name,
        /// or the current Name when name is null or omitted. It then registers the new node with
        /// the tracker token source through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable Copy(global::Miberia.AnsiSql.AST.SqlName name = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable result = global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateHelpVolatileTable(Help, Volatile, Table, name ?? Name);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to each of the four children and emits a new node from the
        /// results. This node is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateHelpVolatileTable(ctx.Apply(Help), ctx.Apply(Volatile), ctx.Apply(Table), ctx.Apply(Name));

        [ExcludeFromCodeCoverage]
        public override global::Zenletia.Common.AST.LanguageServices Services => global::Miberia.T12Data.Sql.Ast.TdLanguageServices.Instance;
        /// <summary>
        /// Creates error nodes through the location and raw-text constructors, and creates builders
        /// seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable, Builder>
        {
            protected override global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable(ref location);
            protected override global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable(text);
            public override Builder CreateBuilder(global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable node) => new Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in the same order CreateObject reads them. Reordering one side
            /// without the other would assign values to the wrong members.
            /// </summary>
            protected override void WriteChildren(global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<global::Miberia.T12Data.Sql.Ast.TdKeyword>(node.Help);
                ctx.Write<global::Miberia.AnsiSql.AST.SqlKeyword>(node.Volatile);
                ctx.Write<global::Miberia.AnsiSql.AST.SqlKeyword>(node.Table);
                ctx.Write<global::Miberia.AnsiSql.AST.SqlName>(node.Name);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the four Read calls consume values in write
            /// order. The trailing 0 selects the storing constructor, which does not null-check
            /// what was read.
            /// </summary>
            protected override global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable((global::Miberia.T12Data.Sql.Ast.TdKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
        }

        /// <summary>
        /// Only Name can be edited here; the builder does not hold the keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable>
        {
            /// <summary>
            /// Holds either the name value or a nested builder for it. It is seeded from the origin
            /// node when one is given.
            /// </summary>
            Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> name;
            public Builder(global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable origin = null)
              : base(origin)
            {
                if (!(origin is null))
                {
                    this.name.Value = origin.Name;
                }
            }

            public override int TypeId => global::Miberia.T12Data.Sql.Ast.TdConstants.HelpVolatileTable;
            public global::Miberia.AnsiSql.AST.SqlName Name
            {
                get => this.name.Value;
                // Null is rejected at once, with a message naming the Name member.
                set => this.name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested name builder created from the given factory. It is kept in the same
            /// name member that BuildImpl reads through GetValue.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
              where TNode : global::Miberia.AnsiSql.AST.SqlName
              where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<global::Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy bound by reference to the name member, so writes through the proxy
            /// reach this builder's field.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetNameSlot()
              => Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlName>(this, (Builder builder) => ref builder.name);
            /// <summary>
            /// With an origin, copies it, so the keywords are reused and only the name may differ.
            /// Without one, emits a new node from the name and the builder's comments. An
            /// ArgumentNullException from a missing name is turned into the base class's
            /// missing-member exception.
            /// </summary>
            protected override global::Miberia.T12Data.Sql.Ast.TdHelpVolatileTable BuildImpl()
            {
                if (Origin is object)
                {
                    return Origin.Copy(this.name.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.HelpVolatileTable(this.name.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion Construction
    }
}
