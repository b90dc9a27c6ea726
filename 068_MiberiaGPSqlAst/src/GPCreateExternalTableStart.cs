/*
 * Represents the opening clause of a Greenplum-style CREATE EXTERNAL TABLE statement as an
 * immutable syntax-tree node, adding an optional READABLE/WRITABLE keyword and an optional WEB
 * keyword to the ANSI base node. Public-facing constructors check that the Create, External and
 * Table keywords are present, then chain to protected overloads that store the members. The eight
 * members are exposed by slot index in source order. Edits go through Copy, Replace or the nested
 * Builder, which all produce new nodes through GPEmit. The nested Serializer writes the children
 * in slot order and rebuilds the node by reading them back in that same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using ComponentModel = System.ComponentModel;

namespace Miberia.GP.Sql.Ast
{
    public class GPCreateExternalTableStart : SqlCreateExternalTableStart
    {
        /// <summary>
        /// GetSlot places this optional keyword at index 2, between OrReplace and External, which
        /// is the position the attribute names.
        /// </summary>
        [After("OrReplace")]
		public readonly Option<GPReadableWritableKeyword> ReadableWritable;
        [After("External")]
		public readonly Option<GPKeyword> Web;
        public new const string NodeName = "CreateExternalTableStart";
        /// <summary>
        /// Assigned once by the static constructor from GPLanguageServices.InitToken; every
        /// instance constructor reads it and discards the value.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// MemberValidation runs inside the chained argument list, so a null required keyword
        /// throws before any base construction happens. On success it returns true and create
        /// passes through unchanged. The trailing 0 selects the protected overload that has the
        /// filler parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPCreateExternalTableStart(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<GPReadableWritableKeyword> readableWritable, SqlKeyword external, Option<GPKeyword> web, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists)
			:this(MemberValidation(create, external, table)? create : null, orReplace, readableWritable, external, web, tableScope, table, ifNotExists, 0)
		{
		}
        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, SqlKeyword external, SqlKeyword table)
		{
			// Checks run in the order Create, External, Table, and only the first null is
			// reported. For example, if both create and table are null, the exception's parameter
			// name is "Create".
			var missing = create == null? "Create" :
                          external == null? "External" :
                          table == null? "Table" :
                          null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "GPCreateExternalTableStart must not contain null members.");
			}
			return true;
		}
        /// <summary>
        /// Performs no null checks of its own; the serializer's CreateObject reaches this overload
        /// by passing 0. The filler value only distinguishes the signature and is not read.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected GPCreateExternalTableStart(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<GPReadableWritableKeyword> readableWritable, SqlKeyword external, Option<GPKeyword> web, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, int __filler)
			: base(create, orReplace, external, tableScope, table, ifNotExists, 0)
		{
			_ = InitToken;
            ReadableWritable = readableWritable;
            Web = web;
        }
        /// <summary>
        /// Same validation as the overload above, but it forwards the caller's location info by
        /// reference to the location-aware protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal GPCreateExternalTableStart(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<GPReadableWritableKeyword> readableWritable, SqlKeyword external, Option<GPKeyword> web, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, external, table)? create : null, orReplace, readableWritable, external, web, tableScope, table, ifNotExists)
		{
		}
        [ExcludeFromCodeCoverage]
		protected GPCreateExternalTableStart(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOrReplace> orReplace, Option<GPReadableWritableKeyword> readableWritable, SqlKeyword external, Option<GPKeyword> web, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists)
			: base(ref locationInfo, create, orReplace, external, tableScope, table, ifNotExists)
		{
			_ = InitToken;
            ReadableWritable = readableWritable;
            Web = web;
        }
        /// <summary>
        /// Builds an error node from location info alone, so ReadableWritable and Web keep their
        /// default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected GPCreateExternalTableStart(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
		{
			_ = InitToken;
        }
        [ExcludeFromCodeCoverage]
		protected internal GPCreateExternalTableStart(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
        }
        /// <summary>
        /// Always marks the node as an error by passing true for isError; the factory uses this for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal GPCreateExternalTableStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
        }
        [ExcludeFromCodeCoverage]
		protected GPCreateExternalTableStart(PlainAtom node) :base (node)
        {
			_ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
		{
			get
			{
				return GPConstants.CreateExternalTableStart;
			}
		}
        /// <summary>
        /// Slot indices follow source order from 0 (Create) to 7 (IfNotExists). Optional members
        /// fill the slot through their Option, and any other index throws. SlotCount must stay
        /// equal to the number of cases here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Create);
				case 1:
                    return OrReplace.Fill(ref slot);
				case 2:
                    return ReadableWritable.Fill(ref slot);
				case 3:
					return slot.Fill(External);
				case 4:
					return Web.Fill(ref slot);
				case 5:
                    return TableScope.Fill(ref slot);
				case 6:
					return slot.Fill(Table);
				case 7:
                    return IfNotExists.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
		{
			get
			{
				return 8;
			}
		}
        /// <summary>
        /// Created on first access of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public new static Factory<GPCreateExternalTableStart, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
        [ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<GPCreateExternalTableStart, Builder>
		{
			/// <summary>
			/// Both CreateErrorNode overloads build error nodes through the protected error
			/// constructors, while CreateBuilder starts a Builder from an existing node.
			/// </summary>
			protected override GPCreateExternalTableStart CreateErrorNode(ref LocationInfo location)
			{
				return new GPCreateExternalTableStart(ref location);
			}
			protected override GPCreateExternalTableStart CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPCreateExternalTableStart(text);
			}
			public override Builder CreateBuilder(GPCreateExternalTableStart node)
			{
				return new Builder(node);
			}
		}
        /// <summary>
        /// Copies requested through the base table-start API land in Copy, so ReadableWritable, Web
        /// and the three keywords are carried over from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlCreateTableStart CopyCreateTableStart(Nullable<Option<SqlOrReplace>> orReplace, Nullable<Option<SqlTableScope>> tableScope, Nullable<Option<SqlIfNotExists>> ifNotExists, ICopyTrackerTokenSource trackerTokenSource)
        {
            var __ret = Copy(
                    orReplace: orReplace,
					tableScope: tableScope,
					ifNotExists: ifNotExists,
                    trackerTokenSource: trackerTokenSource);
            return __ret;
        }
        [ExcludeFromCodeCoverage]
        protected override SqlCreateTableStartBase CopyCreateTableStartBase(Nullable<Option<SqlOrReplace>> orReplace, Nullable<Option<SqlTableScope>> tableScope, Nullable<Option<SqlIfNotExists>> ifNotExists, ICopyTrackerTokenSource trackerTokenSource)
        {
            var __ret = Copy(
                    orReplace: orReplace,
					tableScope: tableScope,
					ifNotExists: ifNotExists,
                    trackerTokenSource: trackerTokenSource);
            return __ret;
        }
        /// <summary>
        /// A null argument keeps the current member. The web flag turns into a keyword: true gives
        /// the Web keyword and false gives an empty option. For example, Copy(web: false) on a node
        /// with WEB returns a node without it and everything else unchanged. Create, External and
        /// Table are always taken from this node, and TrackCopy links the result to the token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public GPCreateExternalTableStart Copy(Nullable<Option<SqlOrReplace>> orReplace = default(Nullable<Option<SqlOrReplace>>), Nullable<Option<GPReadableWritableKeyword>> readableWritable = default(Nullable<Option<GPReadableWritableKeyword>>), Nullable<bool> web = default(Nullable<bool>), Nullable<Option<SqlTableScope>> tableScope = default(Nullable<Option<SqlTableScope>>), Nullable<Option<SqlIfNotExists>> ifNotExists = default(Nullable<Option<SqlIfNotExists>>), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			var __ret = GPEmit.Instance.CreateCreateExternalTableStart(
									Create,
									(orReplace.HasValue)? orReplace.Value : OrReplace,
									(readableWritable.HasValue)? readableWritable.Value : ReadableWritable,
									External,
									(web.HasValue)? ((web.Value)? (Option<GPKeyword>)(GPKeyword)Keyword.Web : (Option<GPKeyword>)Option.Empty) : Web,
									(tableScope.HasValue)? tableScope.Value : TableScope,
									Table,
									(ifNotExists.HasValue)? ifNotExists.Value : IfNotExists);
			TrackCopy(__ret, trackerTokenSource);
			return __ret;
		}
        /// <summary>
        /// Applies the replacer context to all eight members in slot order and rebuilds the node
        /// through GPEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return GPEmit.Instance.CreateCreateExternalTableStart(
                                    ctx.Apply(Create),
                                    ctx.Apply(OrReplace),
                                    ctx.Apply(ReadableWritable),
                                    ctx.Apply(External),
                                    ctx.Apply(Web),
                                    ctx.Apply(TableScope),
                                    ctx.Apply(Table),
                                    ctx.Apply(IfNotExists)
			);
		}
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
		{
			get
			{
                return GPLanguageServices.Instance;
			}
		}
        /// <summary>
        /// Runs before any instance is created, so InitToken is set by the time a constructor reads
        /// it.
        /// </summary>
        static GPCreateExternalTableStart()
		{
			InitToken = GPLanguageServices.InitToken;
		}
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<GPCreateExternalTableStart>
		{
			public Builder(GPCreateExternalTableStart origin = null) : base(origin)
			{
				// Starts from the origin's members; Create, External and Table stay the origin's.
				if (origin != null)
				{
					// Only options that hold a value are copied; an absent option leaves the
					// builder member at its default.
					if (origin.OrReplace.HasValue) orReplace.Value = origin.OrReplace.Value;
					if (origin.ReadableWritable.HasValue) readableWritable = origin.ReadableWritable.Value;
					if (origin.TableScope.HasValue) tableScope.Value = origin.TableScope.Value;
					if (origin.IfNotExists.HasValue) ifNotExists.Value = origin.IfNotExists.Value;
				}
			}
			public override int TypeId
			{
				get
				{
					return GPConstants.CreateExternalTableStart;
				}
			}
			/// <summary>
			/// A Member holds either a plain value or a nested builder. BuildImpl prefers the
			/// nested builder's output and falls back to the value.
			/// </summary>
			private BaseBuilder.Member<SqlOrReplace> orReplace;
			public SqlOrReplace OrReplace
			{
				get
				{
					return orReplace.Value;
				}
				set
				{
					orReplace.SetValue(value, this);
				}
			}
			/// <summary>
			/// Returns a nested builder for this member made by the given factory, so the child can
			/// be edited in place and is built only when the outer builder is built.
			/// </summary>
			public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlOrReplace
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref orReplace);
			}
			public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlOrReplace
			{
				orReplace.SetBuilder(builder, this);
			}
            /// <summary>
            /// The proxy reaches the member by reference through the lambda, so writes through the
            /// proxy change this builder's field directly.
            /// </summary>
            public MemberProxy<SqlOrReplace> GetOrReplaceSlot()
            {
                return CreateMemberProxy<Builder, SqlOrReplace>(this, m => ref m.orReplace);
            }
			/// <summary>
			/// Stored as a plain field rather than a Member, so the setter has to call SetModified
			/// itself.
			/// </summary>
			private GPReadableWritableKeyword readableWritable;
			public GPReadableWritableKeyword ReadableWritable
			{
				get
				{
					return readableWritable;
				}
				set
				{
					readableWritable = value;
					SetModified();
				}
			}
			/// <summary>
			/// A null value means the origin's Web is kept when building from an origin; true or
			/// false sets or clears the keyword through Copy.
			/// </summary>
			private Nullable<bool> web;
			public Nullable<bool> Web
			{
				get
				{
					return web;
				}
				set
				{
					web = value;
					SetModified();
				}
			}
			private BaseBuilder.Member<SqlTableScope> tableScope;
			public SqlTableScope TableScope
			{
				get
				{
					return tableScope.Value;
				}
				set
				{
					tableScope.SetValue(value, this);
				}
			}
			public TBuilder GetTableScopeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlTableScope
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref tableScope);
			}
			public void SetTableScopeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlTableScope
			{
				tableScope.SetBuilder(builder, this);
			}
            public MemberProxy<SqlTableScope> GetTableScopeSlot()
            {
                return CreateMemberProxy<Builder, SqlTableScope>(this, m => ref m.tableScope);
            }
			private BaseBuilder.Member<SqlIfNotExists> ifNotExists;
			public SqlIfNotExists IfNotExists
			{
				get
				{
					return ifNotExists.Value;
				}
				set
				{
					ifNotExists.SetValue(value, this);
				}
			}
			public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlIfNotExists
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref ifNotExists);
			}
			public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlIfNotExists
			{
				ifNotExists.SetBuilder(builder, this);
			}
            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
            {
                return CreateMemberProxy<Builder, SqlIfNotExists>(this, m => ref m.ifNotExists);
            }
			/// <summary>
			/// With an origin, this builds by copying it and passing CopyTrackerToken, so unchanged
			/// members are kept and the copy is tracked. Without an origin, it creates a fresh node
			/// that carries the builder's comments.
			/// </summary>
			protected override GPCreateExternalTableStart BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
                        orReplace: orReplace.Builder?.Build() ?? orReplace.Value,
                        readableWritable: readableWritable,
                        web: web,
                        tableScope: tableScope.Builder?.Build() ?? tableScope.Value,
                        ifNotExists: ifNotExists.Builder?.Build() ?? ifNotExists.Value,
                        trackerTokenSource: CopyTrackerToken
                    );
				}
				try
				{
					return
                    GPEmit.Instance.CreateExternalTableStart(
                        orReplace.Builder?.Build() ?? orReplace.Value,
                        readableWritable,
                        web,
                        tableScope.Builder?.Build() ?? tableScope.Value,
                        ifNotExists.Builder?.Build() ?? ifNotExists.Value,
                        comments: Comments
                    );
				}
				catch(ArgumentNullException ane)
				{
					// Turns a null-argument failure from node creation into the builder's
					// missing-member exception.
					throw GetMissingMemberException(ane);
				}
			}
		}
        [ExcludeFromCodeCoverage]
        [ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPCreateExternalTableStart>
        {
			/// <summary>
			/// Returns uniqueKey, which identifies this serializer.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(GPCreateExternalTableStart node, SerializerContext ctx)
			{
				// Written in the order CreateObject reads them back.
				ctx.Write(node.Create);
				// Optional members serialize through their Option, while the three required
				// keywords are written directly.
				node.OrReplace.Serialize(ctx);
				node.ReadableWritable.Serialize(ctx);
				ctx.Write(node.External);
				node.Web.Serialize(ctx);
				node.TableScope.Serialize(ctx);
				ctx.Write(node.Table);
				node.IfNotExists.Serialize(ctx);
			}
			/// <summary>
			/// Reads the children in the order WriteChildren wrote them. Passing 0 selects the
			/// protected overload, which skips MemberValidation.
			/// </summary>
			protected override GPCreateExternalTableStart CreateObject(SerializerContext ctx)
			{
				return new GPCreateExternalTableStart(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlOrReplace>.Read(ctx),
                    Option<GPReadableWritableKeyword>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    Option<GPKeyword>.Read(ctx),
                    Option<SqlTableScope>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlIfNotExists>.Read(ctx),
					0
				);
			}
		}
        /// <summary>
        /// Serializer key returned by Key.
        /// </summary>
        private const long uniqueKey = 639276723827945861L;
    }
}
