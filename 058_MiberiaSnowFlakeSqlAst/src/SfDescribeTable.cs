/*
 * Represents a parsed Snowflake DESCRIBE TABLE statement as an immutable AST node with two keyword
 * tokens and the table name. The internal constructors check all three children for null before
 * chaining to protected constructors that store them; the error constructors leave the children
 * unset. GetSlot and SlotCount expose the children in the fixed order Describe, Table, Name, and
 * the serializer writes and reads them in that same order. Copy, Replace and the Builder all
 * produce new nodes through SfEmit.Instance instead of changing this one, and the Builder lets
 * only the Name be changed.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    #region Nodes
    /// <summary>
    /// AST node for DescribeTable.
    /// </summary>
    /// <remarks>
    /// Grammar Production:
    /// <code>
    /// DescribeTable(describe: SqlKeyword, table: SqlKeyword, name: SqlName) {
    /// }
    /// </code>
    /// </remarks>
    [ExcludeFromCodeCoverage]
    public class SfDescribeTable : SqlDataDefinitionLanguage, ISfAst
    {
        /// <summary>
        /// MemberValidation runs while the chained argument list is evaluated, so a null child
        /// throws before any base constructor runs. Validation either returns true or throws, so
        /// describe is always passed through unchanged.
        /// </summary>
        internal SfDescribeTable(SqlKeyword describe, SqlKeyword table, SqlName name): 
            this(SfDescribeTable.MemberValidation(describe, table, name) ? describe : null, table, name, filler: 0)
        {
        }

        private static bool MemberValidation(SqlKeyword describe, SqlKeyword table, SqlName name)
        {
            // The checks run in declaration order, so when several children are null only the
            // first one is named in the exception. For example, if both Describe and Name are
            // null, only Describe is reported.
            string nullMember = describe == null ? nameof(Describe) 
                : table == null ? nameof(Table) 
                : name == null ? nameof(Name) 
                : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "SfDescribeTable must not contain null members.");
            }
            return true;
        }
        
        /// <summary>Constructor for SfDescribeTable where all members are required.</summary>
        protected SfDescribeTable(SqlKeyword describe, SqlKeyword table, SqlName name, int filler): base(0)
        {
            // Reading the static field ties construction to the static constructor. That
            // constructor copies SfLanguageServices.InitToken, which initializes that type before
            // the node is used. Every constructor in this class repeats this read.
            _ = InitToken;
            Describe = describe;
            Table = table;
            Name = name;
        }

        /// <summary>
        /// This is the location-aware variant of the validating constructor. It runs the same null
        /// checks before the location is handed on by reference.
        /// </summary>
        internal SfDescribeTable(SqlKeyword describe, SqlKeyword table, SqlName name, ref LocationInfo locationInfo): 
            this(ref locationInfo, SfDescribeTable.MemberValidation(describe, table, name) ? describe : null, table, name)
        {
        }
        
        /// <summary>
        /// Passes false to the base so a node built from real children is not flagged as erroneous.
        /// </summary>
        protected SfDescribeTable(ref LocationInfo locationInfo, SqlKeyword describe, SqlKeyword table, SqlName name): base(ref locationInfo, false)
        {
            _ = InitToken;
            Describe = describe;
            Table = table;
            Name = name;
        }

        /// <summary>Constructor for erroneous nodes.</summary>
        protected SfDescribeTable(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
            // This builds an error node, and its children stay null. Code that handles an
            // erroneous node must not assume that Describe, Table or Name are set.
            _ = InitToken;
        }

        protected internal SfDescribeTable(Sequence<PlainAtom> text): base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true to the base to mark the node as erroneous. NodeFactory uses this constructor
        /// for error recovery.
        /// </summary>
        protected internal SfDescribeTable(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected SfDescribeTable(PlainAtom node): base(node)
        {
            _ = InitToken;
        }

        protected override int AstType => SfConstants.DescribeTable;
        /// <summary>
        /// Maps slot indices to children in grammar order. Index 3, or any other value outside 0 to
        /// 2, throws, so this switch and SlotCount must change together when a member is added.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Describe);
                case 1:
                    return slot.Fill(Table);
                case 2:
                    return slot.Fill(Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 3;

        public const string NodeName = "DescribeTable";

        private static readonly Nil InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        public static Zenletia.Common.AST.Factory<SfDescribeTable, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The Serializer returns this constant as its Key to tag serialized nodes of this type.
        /// </summary>
        private const long uniqueKey = 639276724022822857L;

        /// <summary>
        /// Gets or sets the Describe.
        /// </summary>
        public readonly SqlKeyword Describe;

        /// <summary>
        /// Gets or sets the Table.
        /// </summary>
        public readonly SqlKeyword Table;

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public readonly SqlName Name;

        /// <summary>
        /// Gives the framework error nodes built from a location or from raw text. It also gives
        /// builders seeded from an existing node.
        /// </summary>
        private class NodeFactory: Zenletia.Common.AST.Factory<SfDescribeTable, Builder>
        {
            protected override SfDescribeTable CreateErrorNode(ref LocationInfo location)
            {
                return new SfDescribeTable(ref location);
            }

            protected override SfDescribeTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDescribeTable(text);
            }
            
            public override Builder CreateBuilder(SfDescribeTable node)
            {
                return new Builder(node);
            }
        }

        /// <summary>Copy method.</summary>
        public SfDescribeTable Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the name can be replaced. Describe and Table are reused from this node, and a
            // null argument keeps the current Name, so Copy() with no arguments yields an
            // equivalent node.
            var result = SfEmit.Instance.CreateDescribeTable(Describe, Table, name ?? Name);
            // Records the link between this node and its copy, using the given tracker token
            // source when one is provided.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with each child passed through the replacer context in slot order. A
        /// replacement anywhere inside a child therefore produces a new parent node.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateDescribeTable(
                ctx.Apply<SqlKeyword>(Describe),
                ctx.Apply<SqlKeyword>(Table),
                ctx.Apply<SqlName>(Name));
        }

        public override Zenletia.Common.AST.LanguageServices Services => SfLanguageServices.Instance;

        static SfDescribeTable()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        #region Serialization

        /// <summary>
        /// The Export attribute lets MEF composition discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal sealed class Serializer: CompoundSerializer<SfDescribeTable>
        {
            public override long Key => SfDescribeTable.uniqueKey;
            protected override void WriteChildren(SfDescribeTable node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Describe);
                ctx.Write<SqlKeyword>(node.Table);
                ctx.Write<SqlName>(node.Name);
            }
            protected override SfDescribeTable CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads consume Describe, Table
                // and Name in the order WriteChildren wrote them. The filler constructor stores
                // the values directly, without running MemberValidation.
                return new SfDescribeTable((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), filler: 0);
            }
        }
        #endregion
        #endregion
        
        #region Builder

        public class Builder : CompoundBuilder<SfDescribeTable>
        {
            /// <summary>
            /// Holds either a finished SqlName or a nested builder for it. It is the builder's only
            /// editable child.
            /// </summary>
            private Member<SqlName> name;

            public Builder(SfDescribeTable origin = null): base(origin)
            {
                if (origin != null)
                {
                    // Seeds the name from the origin so that a builder left unchanged rebuilds the
                    // same name.
                    name.Value = origin.Name;
                }
            }

            public override int TypeId => SfConstants.DescribeTable;
            
            #region Members
            /// <summary>Gets or sets the Name.</summary>
            public SqlName Name { 
                get { return name.Value; }
                // Null is rejected at assignment, so this setter cannot clear the name.
                set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }
            
            /// <summary>Gets the Name builder or creates a new one.</summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the existing nested builder for the name, or creates one with the given
                // factory and stores it in the name member by reference.
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }
            
            /// <summary>Sets the Name builder.</summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }
            
            /// <summary>Gets a proxy that allows accessing the builder (or node) of the SfDescribeTable.</summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                // The proxy reaches the name member by reference, so edits made through it change
                // this builder.
                return CreateMemberProxy(this, b => ref b.name);
            }
            #endregion

            protected override SfDescribeTable BuildImpl()
            {
                // With an origin, the result is a Copy that keeps the origin's keywords and takes
                // only the name, which may have changed.
                if (Origin != null)
                {
                    return Origin.Copy(name: name.GetValue(), trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the name and comments are supplied, and the keywords
                    // are left to SfEmit. A missing name shows up here as an
                    // ArgumentNullException.
                    return SfEmit.Instance.DescribeTable(name.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns the null-argument failure into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
