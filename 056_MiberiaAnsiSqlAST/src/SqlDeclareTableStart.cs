/*
 * Concrete node for a table-creating statement that begins with a DECLARE keyword, which it adds
 * in front of the inherited members. The child order Declare, OrReplace, TableScope, Table,
 * IfNotExists is shared by GetSlot, by Replace's arguments, and by the serializer's write and read
 * order. The internal constructors reject a null Declare or Table. Copy and Replace create nodes
 * through SqlEmit, while the serializer uses the filler constructor directly. Builder gathers the
 * three optional members and either copies an origin node or calls SqlEmit.DeclareTableStart.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public class SqlDeclareTableStart : SqlCreateTableStartBase {
        /// <summary>
        /// Declare occupies slot 0 and is the first child the serializer writes.
        /// </summary>
        [FirstAttribute]
        public readonly SqlKeyword Declare;

        public const string NodeName = "DeclareTableStart";

        [ExcludeFromCodeCoverage]
        internal SqlDeclareTableStart(SqlKeyword declare, /*?*/Option<SqlOrReplace> orReplace, /*?*/Option<SqlTableScope> tableScope, SqlKeyword table, /*?*/Option<SqlIfNotExists> ifNotExists)
          : this(SqlDeclareTableStart.MemberValidation(declare, table) ? declare : (SqlKeyword) null, orReplace, tableScope, table, ifNotExists, 0) {

        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword declare, SqlKeyword table) {
            // Declare is checked before Table, so when both are null the exception names
            // "Declare"; only a null Table alone yields "Table".
            string parameterName = declare == null ? "Declare" : (table == null ? "Table" : (string) null);
            if (parameterName != null)
                throw new ArgumentNullException(parameterName, "SqlDeclareTableStart must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlDeclareTableStart(SqlKeyword declare, /*?*/Option<SqlOrReplace> orReplace, /*?*/Option<SqlTableScope> tableScope, SqlKeyword table, /*?*/Option<SqlIfNotExists> ifNotExists, int __filler)
          : base(orReplace, tableScope, table, ifNotExists, 0) {
            this.Declare = declare;
        }

        [ExcludeFromCodeCoverage]
        internal SqlDeclareTableStart(SqlKeyword declare, /*?*/Option<SqlOrReplace> orReplace, /*?*/Option<SqlTableScope> tableScope, SqlKeyword table, /*?*/Option<SqlIfNotExists> ifNotExists, ref LocationInfo locationInfo)
          : this(ref locationInfo, SqlDeclareTableStart.MemberValidation(declare, table) ? declare : (SqlKeyword) null, orReplace, tableScope, table, ifNotExists) {

        }

        [ExcludeFromCodeCoverage]
        protected SqlDeclareTableStart(ref LocationInfo locationInfo, SqlKeyword declare, /*?*/Option<SqlOrReplace> orReplace, /*?*/Option<SqlTableScope> tableScope, SqlKeyword table, /*?*/Option<SqlIfNotExists> ifNotExists)
          : base(ref locationInfo, orReplace, tableScope, table, ifNotExists) {
            this.Declare = declare;
        }

        [ExcludeFromCodeCoverage]
        protected SqlDeclareTableStart(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDeclareTableStart(Sequence<PlainAtom> text)
          : base(text) {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDeclareTableStart(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDeclareTableStart(PlainAtom node)
          : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                // Builder.TypeId returns the same constant, so the two must change together.
                return SqlConstants.DeclareTableStart;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill((Atom) this.Declare);
                case 1:
                    return this.OrReplace.Fill(ref slot);
                case 2:
                    return this.TableScope.Fill(ref slot);
                case 3:
                    return slot.Fill((Atom) this.Table);
                case 4:
                    return this.IfNotExists.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                // Must equal the number of cases handled in GetSlot.
                return 5;
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused for every later read.
        /// </summary>
        private static SqlDeclareTableStart.NodeFactory factory;
        /// <summary>
        /// Holds the same number that Serializer reports as its Key.
        /// </summary>
        private const long uniqueKey = 639276723485403573L;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDeclareTableStart, SqlDeclareTableStart.Builder> Factory {
            get {
                if (SqlDeclareTableStart.factory == null)
                    SqlDeclareTableStart.factory = new SqlDeclareTableStart.NodeFactory();
                return (Factory<SqlDeclareTableStart, SqlDeclareTableStart.Builder>) SqlDeclareTableStart.factory;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override SqlCreateTableStartBase CopyCreateTableStartBase(Option<SqlOrReplace>? orReplace, Option<SqlTableScope>? tableScope, Option<SqlIfNotExists>? ifNotExists, ICopyTrackerTokenSource trackerTokenSource) {
            // Forwards the base-class hook to the typed Copy and casts the result up, so callers
            // using the base type get a SqlDeclareTableStart.
            return (SqlCreateTableStartBase)this.Copy(orReplace, tableScope, ifNotExists, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SqlDeclareTableStart Copy(Option<SqlOrReplace>? orReplace = null, Option<SqlTableScope>? tableScope = null, Option<SqlIfNotExists>? ifNotExists = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // For each nullable argument, HasValue means the given Option is used, even an empty
            // one that drops the clause, while null keeps this node's value. For example,
            // Copy(ifNotExists: x) keeps OrReplace and TableScope and replaces IfNotExists.
            // Declare and Table are always carried over from this node.
            SqlDeclareTableStart copy = SqlEmit.Instance.CreateDeclareTableStart(this.Declare, orReplace.HasValue ? orReplace.Value : this.OrReplace, tableScope.HasValue ? tableScope.Value : this.TableScope, this.Table, ifNotExists.HasValue ? ifNotExists.Value : this.IfNotExists);
            // Links the new node to this one through the given token source, which may be null.
            this.TrackCopy((Compound)copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Runs every child through the context in slot order, including both keywords, and
            // rebuilds the node via SqlEmit.
            return (Compound)SqlEmit.Instance.CreateDeclareTableStart(ctx.Apply<SqlKeyword>(this.Declare), ctx.Apply<SqlOrReplace>(this.OrReplace), ctx.Apply<SqlTableScope>(this.TableScope), ctx.Apply<SqlKeyword>(this.Table), ctx.Apply<SqlIfNotExists>(this.IfNotExists));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDeclareTableStart, SqlDeclareTableStart.Builder> {
            protected override SqlDeclareTableStart CreateErrorNode(ref LocationInfo location) {
                return new SqlDeclareTableStart(ref location);
            }

            protected override SqlDeclareTableStart CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlDeclareTableStart(text);
            }

            public override SqlDeclareTableStart.Builder CreateBuilder(SqlDeclareTableStart node) {
                return new SqlDeclareTableStart.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDeclareTableStart> {
            public override long Key {
                get {
                    // The same number as uniqueKey.
                    return 639276723485403573L;
                }
            }

            protected override void WriteChildren(SqlDeclareTableStart node, SerializerContext ctx) {
                // The write order must match CreateObject's read order: Declare, OrReplace,
                // TableScope, Table, then IfNotExists.
                ctx.Write<SqlKeyword>(node.Declare);
                node.OrReplace.Serialize(ctx);
                node.TableScope.Serialize(ctx);
                ctx.Write<SqlKeyword>(node.Table);
                node.IfNotExists.Serialize(ctx);
            }

            protected override SqlDeclareTableStart CreateObject(SerializerContext ctx) {
                // C# evaluates arguments left to right, so the reads consume children in the order
                // they were written. The filler constructor bypasses the null check.
                return new SqlDeclareTableStart((SqlKeyword) ctx.Read(), Option<SqlOrReplace>.Read(ctx), Option<SqlTableScope>.Read(ctx), (SqlKeyword) ctx.Read(), Option<SqlIfNotExists>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDeclareTableStart> {
            private Member<SqlOrReplace> orReplace;
            private Member<SqlTableScope> tableScope;
            private Member<SqlIfNotExists> ifNotExists;

            public Builder(SqlDeclareTableStart origin = null)
              : base(origin) {
                // With no origin, all three members start unset.
                if (origin == null)
                    return;
                if (origin.OrReplace.HasValue)
                    this.orReplace.Value = origin.OrReplace.Value;
                if (origin.TableScope.HasValue)
                    this.tableScope.Value = origin.TableScope.Value;
                // Returning early when IfNotExists is absent has the same effect as guarding the
                // final assignment.
                if (!origin.IfNotExists.HasValue)
                    return;
                this.ifNotExists.Value = origin.IfNotExists.Value;
            }

            public override int TypeId {
                get {
                    return SqlConstants.DeclareTableStart;
                }
            }

            public SqlOrReplace OrReplace {
                get {
                    return this.orReplace.Value;
                }
                set {
                    this.orReplace.SetValue(value, (BaseBuilder) this);
                }
            }

            public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlOrReplace
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Stores a nested builder in the orReplace member by reference. At build time, a
                // nested builder's result takes precedence over a plain Value.
                return ((IBaseBuilder) this).GetBuilder<SqlOrReplace, TNode, TBuilder>(factory, ref this.orReplace);
            }

            public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlOrReplace {
                this.orReplace.SetBuilder((IAstBuilder<SqlOrReplace>) builder, (BaseBuilder) this);
            }

            public MemberProxy<SqlOrReplace> GetOrReplaceSlot() {
                // The ref accessor lets the proxy read and write this builder's own orReplace
                // storage rather than a copy.
                return BaseBuilder.CreateMemberProxy<SqlDeclareTableStart.Builder, SqlOrReplace>((SqlDeclareTableStart.Builder) this, (BaseBuilder.MemberAccessor<SqlOrReplace, SqlDeclareTableStart.Builder>) (builder => ref builder.orReplace));
            }

            public SqlTableScope TableScope {
                get {
                    return this.tableScope.Value;
                }
                set {
                    this.tableScope.SetValue(value, (BaseBuilder) this);
                }
            }

            public TBuilder GetTableScopeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlTableScope
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Works like GetOrReplaceBuilder: a nested builder stored here overrides a plain
                // TableScope value at build time.
                return ((IBaseBuilder) this).GetBuilder<SqlTableScope, TNode, TBuilder>(factory, ref this.tableScope);
            }

            public void SetTableScopeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlTableScope {
                this.tableScope.SetBuilder((IAstBuilder<SqlTableScope>) builder, (BaseBuilder) this);
            }

            public MemberProxy<SqlTableScope> GetTableScopeSlot() {
                return BaseBuilder.CreateMemberProxy<SqlDeclareTableStart.Builder, SqlTableScope>((SqlDeclareTableStart.Builder) this, (BaseBuilder.MemberAccessor<SqlTableScope, SqlDeclareTableStart.Builder>) (builder => ref builder.tableScope));
            }

            public SqlIfNotExists IfNotExists {
                get {
                    return this.ifNotExists.Value;
                }
                set {
                    this.ifNotExists.SetValue(value, (BaseBuilder) this);
                }
            }

            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Works like GetOrReplaceBuilder: a nested builder stored here overrides a plain
                // IfNotExists value at build time.
                return ((IBaseBuilder) this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifNotExists);
            }

            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists {
                this.ifNotExists.SetBuilder((IAstBuilder<SqlIfNotExists>) builder, (BaseBuilder) this);
            }

            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot() {
                return BaseBuilder.CreateMemberProxy<SqlDeclareTableStart.Builder, SqlIfNotExists>((SqlDeclareTableStart.Builder) this, (BaseBuilder.MemberAccessor<SqlIfNotExists, SqlDeclareTableStart.Builder>) (builder => ref builder.ifNotExists));
            }

            protected override SqlDeclareTableStart BuildImpl() {
                // Each member is taken from its nested builder's Build result when a builder is
                // set, or else from its stored Value. Because every argument is a non-null
                // Option?, Copy takes all three optional members from the builder instead of the
                // origin.
                if (this.Origin != null)
                    return this.Origin.Copy(new Option<SqlOrReplace>?(Option.New<SqlOrReplace>(((IBuilder<SqlOrReplace>) this.orReplace.Builder)?.Build() ?? this.orReplace.Value)), new Option<SqlTableScope>?(Option.New<SqlTableScope>(((IBuilder<SqlTableScope>) this.tableScope.Builder)?.Build() ?? this.tableScope.Value)), new Option<SqlIfNotExists>?(Option.New<SqlIfNotExists>(((IBuilder<SqlIfNotExists>) this.ifNotExists.Builder)?.Build() ?? this.ifNotExists.Value)), this.CopyTrackerToken);
                try {
                    // Without an origin, the three optional values and the collected comments are
                    // passed to SqlEmit.
                    SqlDeclareTableStart sqlDeclareTableStart = SqlEmit.Instance.DeclareTableStart(((IBuilder<SqlOrReplace>) this.orReplace.Builder)?.Build() ?? this.orReplace.Value, ((IBuilder<SqlTableScope>) this.tableScope.Builder)?.Build() ?? this.tableScope.Value, ((IBuilder<SqlIfNotExists>) this.ifNotExists.Builder)?.Build() ?? this.ifNotExists.Value, this.Comments);
                    return sqlDeclareTableStart;
                } catch (ArgumentNullException ex) {
                    // A null-member failure during creation is rethrown as the builder's
                    // missing-member exception, with the original exception passed in.
                    throw this.GetMissingMemberException((Exception) ex);
                }
            }
        }
    }

}
