/*
 * Holds a T-SQL option of a leading keyword, an equals operator and a name as an immutable tree
 * node whose only editable part is the name. The internal constructor rejects null members before
 * the protected one stores them. The location and text constructors make positioned nodes, or
 * error nodes whose children stay empty. GetSlot, Replace, serialization and the TSqlEmit calls
 * all use the order keyword, operator, name. The nested Builder holds the name either as a
 * finished node or through a nested builder, and rebuilds through Copy when it started from an
 * existing node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlDirectoryNameOption : TSqlCompound, ITSqlFilestreamOption
    {
        public readonly Miberia.Transact.Sql.Ast.TSqlKeyword Directory_name;
        public readonly Miberia.AnsiSql.AST.SqlOperator Equal;
        public readonly Miberia.AnsiSql.AST.SqlName DirectoryName;
        public const string NodeName = "DirectoryNameOption";

        /// <summary>
        /// MemberValidation runs in the this(...) argument list, before any field is set. It either
        /// throws or returns true, so the ternary always forwards directory_name and its null
        /// branch is never taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlDirectoryNameOption(Miberia.Transact.Sql.Ast.TSqlKeyword directory_name, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName directoryName) : this(MemberValidation(directory_name, equal, directoryName) ? directory_name : null, equal, directoryName, 0) { }

        /// <summary>
        /// Checks in declaration order and names only the first null member, so equal and
        /// directoryName both null reports Equal.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.Transact.Sql.Ast.TSqlKeyword directory_name, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName directoryName) { var nullMember = directory_name == null ? "Directory_name" : equal == null ? "Equal" : directoryName == null ? "DirectoryName" : null; if (nullMember != null) throw new System.ArgumentNullException(nullMember, "TSqlDirectoryNameOption must not contain null members."); return true; }
        /// <summary>
        /// The unused int parameter only separates this overload from the validating internal
        /// constructor. It stores the arguments with no null check, and the serializer's
        /// CreateObject calls it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDirectoryNameOption(Miberia.Transact.Sql.Ast.TSqlKeyword directory_name, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName directoryName, int __filler) : base(0)
        {
            this.Directory_name = directory_name;
            this.Equal = equal;
            this.DirectoryName = directoryName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDirectoryNameOption(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.Transact.Sql.Ast.TSqlKeyword directory_name, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName directoryName) : base(ref locationInfo, false)
        {
            this.Directory_name = directory_name;
            this.Equal = equal;
            this.DirectoryName = directoryName;
                }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDirectoryNameOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlDirectoryNameOption(Sequence<PlainAtom> text) : base(text) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlDirectoryNameOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDirectoryNameOption(Zenletia.Common.AST.PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.DirectoryNameOption; } }

        /// <summary>
        /// Slot 0 is the leading keyword, 1 the operator and 2 the name; any other index throws
        /// ArgumentException. SlotCount, Replace and the serializer rely on the same order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Directory_name);
                case 1: return slot.Fill(this.Equal);
                case 2: return slot.Fill(this.DirectoryName);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TSqlDirectoryNameOption, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        /// <summary>
        /// Uses ?? so a null directoryName keeps the current name. The keyword and operator are
        /// reused as they are, and the result goes to TrackCopy with trackerTokenSource.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlDirectoryNameOption Copy(Miberia.AnsiSql.AST.SqlName directoryName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateDirectoryNameOption(
                this.Directory_name,
                this.Equal,
                directoryName ?? this.DirectoryName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Unlike Copy, passes every child through the context, so the keyword and operator can be
        /// replaced too.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) { return TSqlEmit.Instance.CreateDirectoryNameOption(ctx.Apply(Directory_name), ctx.Apply(Equal), ctx.Apply(DirectoryName)); }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlDirectoryNameOption, Builder>
        {
            protected override TSqlDirectoryNameOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new TSqlDirectoryNameOption(ref location); }
            protected override TSqlDirectoryNameOption CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlDirectoryNameOption(text); }
            public override Builder CreateBuilder(TSqlDirectoryNameOption node) { return new Builder(node); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlDirectoryNameOption>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TSqlDirectoryNameOption node, SerializerContext ctx)
            {
                ctx.Write<TSqlKeyword>(node.Directory_name);
                ctx.Write<Miberia.AnsiSql.AST.SqlOperator>(node.Equal);
                ctx.Write<Miberia.AnsiSql.AST.SqlName>(node.DirectoryName);
            }
            protected override TSqlDirectoryNameOption CreateObject(SerializerContext ctx)
            {
                // The reads run left to right in the anonymous-type initializer and so match
                // WriteChildren's order of keyword, operator, name. The member names Expression
                // and OptSpec carry no meaning; only position matters.
                var children = new { Keyword = ctx.Read(), Expression = ctx.Read(), OptSpec = ctx.Read() };
                return new TSqlDirectoryNameOption((TSqlKeyword)children.Keyword, (Miberia.AnsiSql.AST.SqlOperator)children.Expression, (Miberia.AnsiSql.AST.SqlName)children.OptSpec, 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDirectoryNameOption>
        {
            /// <summary>
            /// Only the name is taken from the origin, written into the member's Value directly
            /// rather than through the DirectoryName property.
            /// </summary>
            public Builder(TSqlDirectoryNameOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    directoryName.Value = origin.DirectoryName;
                }
            }
            public override int TypeId { get { return TSqlConstants.DirectoryNameOption; } }
            /// <summary>
            /// Holds the name as a BaseBuilder.Member. GetDirectoryNameBuilder,
            /// SetDirectoryNameBuilder and GetDirectoryNameSlot reach this field by reference, so
            /// the member can be given a nested builder instead of a finished node.
            /// </summary>
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> directoryName;
            /// <summary>
            /// The setter refuses null whether or not there is an origin, so the name can be
            /// replaced but never cleared through this property.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlName DirectoryName { get { return this.directoryName.Value; } set { this.directoryName.SetValue(value ?? throw new System.ArgumentNullException("value", "DirectoryName value can't be null."), this); } }
            /// <summary>
            /// Returns a builder for the name obtained through the given factory, working on the
            /// member field by reference.
            /// </summary>
            public TBuilder GetDirectoryNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.directoryName);
            }
            public void SetDirectoryNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.directoryName.SetBuilder(builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetDirectoryNameSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.directoryName);
            }
            /// <summary>
            /// Both branches read the name through GetValue. With an origin, the result is a copy
            /// carrying that name, and a null there keeps the origin's name. Otherwise TSqlEmit
            /// builds a new node from the name and Comments, and an ArgumentNullException from it
            /// is rethrown as the exception GetMissingMemberException returns.
            /// </summary>
            protected override TSqlDirectoryNameOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(directoryName.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.DirectoryNameOption(directoryName.GetValue(), Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }


        private const long uniqueKey = 639276723841945010L;
    }
}
