/*
 * Builds and carries a syntax-tree node for a help-table statement: a Help keyword, a Table
 * keyword and a name. Nodes are immutable. The internal constructors validate the children, while
 * the protected constructors, used by the serializer and for error nodes, do not. Serialization
 * round-trips the three children in slot order. Copy can swap only the name, and the Builder
 * tracks only the name. Any rebuilt node comes from TdEmit.Instance, either copying an origin's
 * keywords or leaving them to the emitter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using TypedAst = Zenletia.Common.AST;
using Zenletia.Common.Tools;


namespace Miberia.T12Data.Sql.Ast
{
    using SnowFlake.Common.Script.Ast;
    
    public class TdHelpTable : SqlStat, ISqlTopLevelStatement, IT12DataAst
    {
        #region Inner Members
        /// <summary>
        /// Help is a TdKeyword, while Table is a SqlKeyword. The serializer casts must follow these
        /// types. After a validating constructor, all three children are non-null.
        /// </summary>
        public readonly TdKeyword Help;
        public readonly SqlKeyword Table;
        public readonly SqlName Name;
        #endregion

        #region Node
        
        public const string NodeName = "HelpTable";

        static readonly Nil InitToken;

        static TdHelpTable()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// The MemberValidation call sits in the initializer argument, so it throws before any base
        /// construction. On success, help is forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdHelpTable(TdKeyword help, SqlKeyword table, SqlName name)
        :
            this(MemberValidation(help, table, name) ? help : null, table, name, 0)
        {
        }
        
        /// <summary>
        /// Members are checked in order Help, Table, Name, and only the first null is reported. For
        /// example, table null and name null yields parameter name "Table".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword help, SqlKeyword table, SqlName name)
        {
            var memberName =
                null == help ? "Help" :
                null == table ? "Table" :
                null == name ? "Name" :
                 null;
            if (null != memberName)
            {
                throw new ArgumentNullException(memberName, "TdHelpTable must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing int distinguishes this non-validating constructor from the internal one.
        /// Serializer.CreateObject passes 0, so children are taken as read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpTable(TdKeyword help, SqlKeyword table, SqlName name, int __filler)
        :
            base(0)
        {
            _ = InitToken;
            this.Help = help;
            this.Table = table;
            this.Name = name;
        }        

        [ExcludeFromCodeCoverage]
        internal TdHelpTable(TdKeyword help, SqlKeyword table, SqlName name, ref LocationInfo locationInfo)
        :
            this(ref locationInfo, MemberValidation(help, table, name) ? help : null, table, name)
        {
        }

        /// <summary>
        /// Passes false as the error flag, producing a normal node tied to the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpTable(ref LocationInfo locationInfo, TdKeyword help, SqlKeyword table, SqlName name)
        :
            base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Help = help;
            this.Table = table;
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected TdHelpTable(ref LocationInfo locationInfo, bool isError)
        :
            base(ref locationInfo, isError)
        {
            _ = InitToken;
        }        

        [ExcludeFromCodeCoverage]
        protected internal TdHelpTable(Sequence<PlainAtom> text)
        :
            base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as the error flag. This is the location-based error node from NodeFactory,
        /// and its children are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdHelpTable(ref LocationInfo locationInfo)
        :
            base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdHelpTable(PlainAtom node)
        :
            base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.HelpTable; } }

        /// <summary>
        /// Slot 0 is Help, 1 is Table and 2 is Name, consistent with SlotCount of 3 and the
        /// serializer order. Out-of-range indices throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Help);
                case 1: return slot.Fill(this.Table);
                case 2: return slot.Fill(this.Name);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion /Node

        #region Factory
        
        /// <summary>
        /// Error nodes from either overload carry null children. CreateBuilder wraps an existing
        /// node as the builder's origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdHelpTable, Builder>
        {
            protected override TdHelpTable CreateErrorNode(ref LocationInfo location)
            {
                return new TdHelpTable(ref location);
            }

            protected override TdHelpTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdHelpTable(text);
            }
            
            public override Builder CreateBuilder(TdHelpTable node)
            {
                return new Builder(node);
            }
        }
        
        static TdHelpTable.NodeFactory factory;

        /// <summary>
        /// The factory is instantiated on the first read and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static TypedAst.Factory<TdHelpTable, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        #endregion

        #region Serializer
        
        /// <summary>
        /// Exported as an ISerializerDelegate under uniqueKey. CreateObject casts each value it
        /// reads in the order WriteChildren wrote them, so both methods must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<TdHelpTable>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdHelpTable node, SerializerContext ctx)
            {
                ctx.Write(node.Help);
                ctx.Write(node.Table);
                ctx.Write(node.Name);
            }

            protected override TdHelpTable CreateObject(SerializerContext ctx)
            {
                return new TdHelpTable(
                            (TdKeyword)ctx.Read(),
                            (SqlKeyword)ctx.Read(),
                            (SqlName)ctx.Read(),
                            0);
            }
        }        
        #endregion

        /// <summary>
        /// Serializer.Key returns this value, which is distinct from the keys of the other two node
        /// types here.
        /// </summary>
        const long uniqueKey = 639276723624064211L;

        #region Emition Methods

        /// <summary>
        /// A null name keeps the current one, and Help and Table are always reused. Passing a new
        /// SqlName therefore changes only the third slot. The copy is passed to TrackCopy before it
        /// is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdHelpTable Copy(
                                SqlName name = null,
                                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copyRes = TdEmit.Instance.CreateHelpTable(
                                                            this.Help,
                                                            this.Table,
                                                            name?? this.Name);
            this.TrackCopy(copyRes, trackerTokenSource);
            return copyRes;
        }

        /// <summary>
        /// Every child, keywords included, is run through ctx.Apply before the node is rebuilt.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
           return TdEmit.Instance.CreateHelpTable(
                                                    ctx.Apply(this.Help),
                                                    ctx.Apply(this.Table),
                                                    ctx.Apply(this.Name));
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        #region Builder
        
        /// <summary>
        /// Only the name is tracked. With no origin, TdEmit.Instance.HelpTable receives just the
        /// name and the comments, so the keywords are not set through this builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdHelpTable>
        {
            private BaseBuilder.Member<SqlName> name;

            /// <summary>
            /// Seeding from the origin makes a builder from CreateBuilder start out with the node's
            /// current name.
            /// </summary>
            public Builder(TdHelpTable origin = null) : base(origin)
            {
                if(origin != null)
                {
                	this.name.Value = origin.Name;
                }
            }

            public override int TypeId { get { return TdConstants.HelpTable; } }
            
            public SqlName Name
            {
            	get { return this.name.Value; }
            	// A null value throws, so the name cannot be cleared through this property.
            	set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }
            
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The field is passed by reference so the base GetBuilder can store the child
                // builder it creates in it.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                            where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetNameSlot()
            {
                // Returning the field by reference lets the proxy read and write this builder's
                // own member.
                return CreateMemberProxy(this, static builder => ref builder.name);
            }

            /// <summary>
            /// With an origin, the result is a copy that keeps the origin's keywords and may change
            /// the name. Otherwise the emitter builds the node, and an ArgumentNullException from
            /// it is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TdHelpTable BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.name.GetValue(),
                                            this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.HelpTable(
                                                    this.name.GetValue(),
                                                    this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
