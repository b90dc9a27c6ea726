/*
 * Represents an ERROR_TABLE(name) reference as a name node made of four children in a fixed order:
 * the keyword, a left parenthesis, the inner name and a right parenthesis. The serializer, the
 * slot accessor and the public constructors all use that same order. Nodes are never changed in
 * place: Copy, Replace and the Builder each produce a new node through SfEmit.Instance. Only the
 * inner name can be changed through Copy or the Builder; the keyword and both parentheses are
 * reused from the existing node.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class SfErrorTableName : SqlName
    {
        #region Factory
        /// <summary>
        /// Builds error nodes either from a source location or from raw text, and creates builders
        /// that start from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfErrorTableName, Builder>
        {
            protected override SfErrorTableName CreateErrorNode(ref LocationInfo location)
            {
                return new SfErrorTableName(ref location);
            }

            protected override SfErrorTableName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfErrorTableName(text);
            }

            public override Builder CreateBuilder(SfErrorTableName node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The factory is created on first access and then cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfErrorTableName, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        private static NodeFactory factory;

        #endregion

        #region Serializer

        /// <summary>
        /// WriteChildren and CreateObject must use the same order, because CreateObject reads the
        /// children back in the sequence they were written.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfErrorTableName>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(SfErrorTableName node, SerializerContext ctx)
            {
                ctx.Write(node.ErrorTable);
                ctx.Write(node.Lpar);
                ctx.Write(node.Name);
                ctx.Write(node.Rpar);
            }

            protected override SfErrorTableName CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the constructor that does no null checks, so nulls read
                // from a stream are stored as they are.
                return new SfErrorTableName((SfKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// MemberValidation either throws or returns true, so errorTable is always passed on
        /// unchanged; calling it inside the chained call makes the checks run before the
        /// member-setting constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfErrorTableName(SfKeyword errorTable, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar)
            : this(MemberValidation(errorTable, lpar, name, rpar) ? errorTable : null, lpar, name, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfKeyword errorTable, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar)
        {
            // Only the first null member is reported, in child order: when both Lpar and Name are
            // null, the exception names "Lpar".
            var n = errorTable == null ? "ErrorTable"
                   : lpar == null ? "Lpar"
                   : name == null ? "Name"
                   : rpar == null ? "Rpar"
                    : null;

            if (n != null)
                throw new System.ArgumentNullException(n, null+"SfErrorTableName must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this unchecked constructor a signature distinct from
        /// the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfErrorTableName(SfKeyword errorTable, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, int __filler) : base(0)
        {
            // Reading InitToken makes sure the static constructor has run, and so has copied the
            // token from SfLanguageServices, before any instance is built.
            _ = InitToken;
            ErrorTable = errorTable;
            Lpar = lpar;
            Name = name;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal SfErrorTableName(SfKeyword errorTable, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(errorTable, lpar, name, rpar) ? errorTable : null, lpar, name, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfErrorTableName(ref LocationInfo locationInfo, SfKeyword errorTable, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar)
            : base(ref locationInfo, isError: false)
        {
            _ = InitToken;
            ErrorTable = errorTable;
            Lpar = lpar;
            Name = name;
            Rpar = rpar;
        }

        /// <summary>
        /// Keeps the location but sets none of the four children, so every member stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfErrorTableName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfErrorTableName(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error; the factory uses it for error nodes that have only a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfErrorTableName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfErrorTableName(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.ErrorTableName;

        public const string NodeName = "ErrorTableName";

        /// <summary>
        /// Always yields exactly one name, built from the inner name in SimpleQualified format.
        /// </summary>
        public override IEnumerable<string> Names
        {
            get { yield return "ERROR_TABLE(" + Name.GetName(NameFormat.SimpleQualified) + ")"; }
        }

        public override string GetName(NameFormat format)
        {
            // When the format lacks the Simple bit the result is an empty string. When the bit is
            // set and the inner name formats as "db.t", the result is "ERROR_TABLE(db.t)".
            if (((int)format & (int)NameFormat.Simple) == 0)
                return string.Empty;

            return "ERROR_TABLE(" + Name.GetName(format) + ")";
        }
        #endregion

        #region Members

        public readonly SfKeyword ErrorTable;

        public readonly SqlPunctuator Lpar;

        public readonly SqlName Name;

        public readonly SqlPunctuator Rpar;

        #endregion

        #region Slot Helpers

        /// <summary>
        /// Indices 0 to 3 follow the same order as the serializer, and SlotCount must stay at 4 to
        /// match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:  return slot.Fill(ErrorTable);
                case 1:  return slot.Fill(Lpar);
                case 2:  return slot.Fill(Name);
                case 3:  return slot.Fill(Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// When name is null, the current Name is kept, so Copy() with no arguments gives an
        /// equivalent new node that is recorded through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfErrorTableName Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tmp = SfEmit.Instance.CreateErrorTableName( ErrorTable, Lpar, name ?? Name, Rpar);
            TrackCopy(tmp, trackerTokenSource);
            return tmp;
        }

        /// <summary>
        /// Applies the context to each child in turn and rebuilds the node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateErrorTableName(ctx.Apply( ErrorTable), ctx.Apply( Lpar), ctx.Apply( Name), ctx.Apply( Rpar));
        }

        #endregion

        #region Misc

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;

        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Runs once, before the first instance is built or a static member is used.
        /// </summary>
        static SfErrorTableName()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        private const long uniqueKey = 639276724023009509L;

        #endregion

        #region Builder

        /// <summary>
        /// Only the inner name is editable. It can hold either a node or a nested builder, which is
        /// set through SetNameBuilder or created by GetNameBuilder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfErrorTableName>
        {
            private Member<SqlName> name;

            [ExcludeFromCodeCoverage]
            public Builder(SfErrorTableName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId => SfConstants.ErrorTableName;
            public SqlName Name
            {
                get { return name.Value; }
                // Null is rejected immediately, so an unset name can only come from never
                // assigning one.
                set { name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref name);

            [ExcludeFromCodeCoverage]
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => name.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetNameSlot() => CreateMemberProxy<Builder, SqlName>(this, obj => ref obj.name);

    #region Implementation Details

            /// <summary>
            /// With an origin, the origin is copied with the current name, and its keyword and
            /// parentheses are kept. Without an origin, a fresh node is emitted that carries the
            /// builder's comments.
            /// </summary>
            protected override SfErrorTableName BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);

                try
                {
                    return SfEmit.Instance.ErrorTableName(name.GetValue(), Comments);
                }
                catch (System.ArgumentNullException x)
                {
                    // A null member during emit is turned into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(x);
                }
            }
    #endregion

        }

        #endregion
    }
}
