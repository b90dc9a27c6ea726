/*
 * Extends the ANSI AS clause node with an optional column name list after the name. The result is
 * an immutable syntax tree node with three children: an optional AS keyword, a required name, and
 * the optional list. Only the name is null-checked on construction. Tree walkers see the children
 * through GetSlot, and the nested Serializer writes and reads them in one fixed order. Copy,
 * Replace and the nested Builder produce new nodes through TdEmit, and Services ties the node to
 * TdLanguageServices.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdAsClause : SqlAsClause, IT12DataAst
    {
        /// <summary>
        /// Optional, so an absent list is an empty Option rather than null. It comes after Name in
        /// both the slot order and the serialized order.
        /// </summary>
        [AfterAttribute("Name")]
        public readonly Option<SqlColumnNameList> ColumnNameList;
        public new const string NodeName = "AsClause";

        /// <summary>
        /// Every constructor reads this field. That ensures the class's static initializer, which
        /// reads TdLanguageServices.InitToken, has run before any instance exists.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// Only Name is required; Aas and ColumnNameList are Options and may be empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation( SqlName name)
        {

            if (name == null) throw new System.ArgumentNullException("Name", "TdAsClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// The conditional always yields aas, because MemberValidation returns true or throws. It
        /// only forces the Name check to run ahead of the unvalidated constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAsClause(Option<SqlKeyword> aas, SqlName name, Option<SqlColumnNameList> columnNameList) : this(MemberValidation(name) ? aas : default, name, columnNameList, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAsClause(Option<SqlKeyword> aas, SqlName name, Option<SqlColumnNameList> columnNameList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? aas : default, name, columnNameList) { }

        /// <summary>
        /// Unvalidated constructor, reached after validation and directly from
        /// Serializer.CreateObject. The base stores Aas and Name; this class stores only
        /// ColumnNameList.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAsClause(Option<SqlKeyword> aas, SqlName name, Option<SqlColumnNameList> columnNameList, int __filler) : base(aas, name, 0)
        {
            _ = InitToken;
			ColumnNameList = columnNameList;
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAsClause(ref LocationInfo locationInfo, Option<SqlKeyword> aas, SqlName name, Option<SqlColumnNameList> columnNameList)
          : base(ref locationInfo, aas, name)
        {
            _ = InitToken;
			ColumnNameList = columnNameList;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAsClause(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            _ = InitToken;

        }


        /// <summary>
        /// Error-node constructors used by NodeFactory. ColumnNameList is left at its default
        /// Option value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdAsClause(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdAsClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAsClause(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override int AstType
            {
                get { return TdConstants.AsClause; }
            }

        /// <summary>
        /// Slot 0 is the optional AS keyword, slot 1 the name, and slot 2 the optional list. The
        /// two Option members fill the slot through their own Fill method, while Name goes through
        /// slot.Fill directly. SlotCount must match these three indexes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
                switch( index )
                {
					case 0: return Aas.Fill(ref slot);
                    case 1: return slot.Fill(Name);
                    case 2: return ColumnNameList.Fill(ref slot);
                    default: throw new ArgumentException("Index out of bounds");
                }
            }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdAsClause, Builder>
        {
			        protected override TdAsClause CreateErrorNode(ref LocationInfo location)
			        {
				            return new TdAsClause( ref location);
				        }

			        protected override TdAsClause CreateErrorNode(Sequence<PlainAtom> text)
			        {
				            return new TdAsClause(text);
				        }

			        public override Builder CreateBuilder(TdAsClause node)
			        {
				            return new Builder(node);
				        }
			    	}

        /// <summary>
        /// Hides the base factory with one that creates TdAsClause error nodes and builders. It is
        /// created on first access.
        /// </summary>
        static private NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<TdAsClause, Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAsClause>
        {
	        public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The order is Aas, Name, ColumnNameList, and the reads in CreateObject mirror it.
            /// Both Options serialize through their own Serialize and Read methods instead of
            /// ctx.Write and ctx.Read.
            /// </summary>
            protected override void WriteChildren(TdAsClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {

                node.Aas.Serialize(ctx);
                        ctx.Write(node.Name);
                        node.ColumnNameList.Serialize(ctx);
			            }

            protected override TdAsClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdAsClause(Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(), Option<SqlColumnNameList>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Key that Serializer.Key returns for this type, hiding the base class constant of the
        /// same name.
        /// </summary>
        private new const long uniqueKey = 639276723623932818L;


		        /// <summary>
		        /// aas has three states: null keeps the current keyword, true inserts the AS
		        /// keyword, and false removes it. columnNameList is a nullable Option, so null
		        /// keeps the current list while a supplied empty Option removes it. For example,
		        /// Copy(aas: false) returns a node with the same name and list but no AS keyword.
		        /// </summary>
		        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			        public TdAsClause Copy(
              bool? aas = default(bool?),
              SqlName name = default(SqlName),
              Option<SqlColumnNameList>? columnNameList = default(Option<SqlColumnNameList>?),
              ICopyTrackerTokenSource trackerTokenSource = default
              )
				        {
					            var instance = TdEmit.Instance.CreateAsClause(
				              aas.HasValue? aas.Value?(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas:Option.Empty : Aas,
              name ?? Name,
  columnNameList ?? ColumnNameList				              );
					            TrackCopy(instance, trackerTokenSource);
					            return instance;
					        }

		        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		        protected override Compound Replace(ReplacerContext ctx)
		        {
          return TdEmit.Instance.CreateAsClause(
          	ctx.Apply(Aas), 
ctx.Apply(Name), 
ctx.Apply(ColumnNameList));
		        }


		        /// <summary>
		        /// Overrides the base services so this node reports the T12Data language services.
		        /// </summary>
		        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdAsClause>
        {
			            /// <summary>
			            /// Holds true when the origin has the keyword and null otherwise, never
			            /// false from the constructor. A builder made from a node without AS
			            /// therefore starts at null, which Copy treats as keeping the current
			            /// value.
			            /// </summary>
			            private bool? aas;
			            private Member<SqlName> name;
			            private Member<SqlColumnNameList> columnNameList;

			            public Builder(TdAsClause origin = null) : base(origin)
			            {
				                if( origin != null )
				                {
					                    aas = origin.Aas.HasValue ? true : null;
					                    name.Value = origin.Name;
					                    if(origin.ColumnNameList.HasValue) columnNameList.Value = origin.ColumnNameList.Value;

				                }

				            }

            public override int TypeId
            {
                get { return TdConstants.AsClause; }
            }

			            public bool? Aas
			            {
				                get { return aas;}
				                set { aas = value; SetModified();}
				            }

			            public SqlName Name
			            {
				                get { return name.Value;}
				                set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);}
				            }

			            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			                where TNode : SqlName
			                where TBuilder : BaseBuilder, IAstBuilder<TNode>
			            {
			                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
			            }

			            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
			                where TNode : SqlName
			            {
			                name.SetBuilder(builder, this);
			            }

			            public MemberProxy<SqlName> GetNameSlot()
			            {
			                return CreateMemberProxy<Builder, SqlName>(this,
			                    new MemberAccessor<SqlName, Builder>(static (builder) => ref builder.name));
			            }

			            public SqlColumnNameList ColumnNameList
			            {
				                get { return columnNameList.Value;}
				                // Accepts null, since the column list is optional.
				                set { columnNameList.SetValue(value, this);}
				            }

			            public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			                where TNode : SqlColumnNameList
			                where TBuilder : BaseBuilder, IAstBuilder<TNode>
			            {
			                return ((IBaseBuilder)this).GetBuilder<SqlColumnNameList, TNode, TBuilder>(factory, ref columnNameList);
			            }
                    /// <summary>
                    /// Shortcut to the generic overload that uses the plain SqlColumnNameList
                    /// factory and builder types.
                    /// </summary>
                    public new SqlColumnNameList.Builder GetColumnNameListBuilder()
                    {
                        return GetColumnNameListBuilder<SqlColumnNameList, SqlColumnNameList.Builder>(SqlColumnNameList.Factory);
                    }
			            public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder)
			                where TNode : SqlColumnNameList
			            {
			                columnNameList.SetBuilder(builder, this);
			            }

			            public MemberProxy<SqlColumnNameList> GetColumnNameListSlot()
			            {
			                return CreateMemberProxy<Builder, SqlColumnNameList>(this,
			                    new MemberAccessor<SqlColumnNameList, Builder>(static (builder) => ref builder.columnNameList));
			            }

            /// <summary>
            /// A nested column-list builder, when one was set, takes precedence over the stored
            /// list value. With an origin, that result is always wrapped in an Option and passed to
            /// Copy, so the builder's list replaces the origin's instead of being kept. Without an
            /// origin, a fresh node is emitted with the name passed before aas, and an
            /// ArgumentNullException from a missing name is rethrown as a missing-member error.
            /// </summary>
            protected override TdAsClause BuildImpl()
            {
                if( Origin != null)
                {
                    return Origin.Copy(aas,
						name.GetValue(),
						Option.New(((IBuilder<SqlColumnNameList>)columnNameList.Builder)?.Build() ?? columnNameList.Value),
						CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.AsClause(
						                                              name.GetValue(),
						aas,
						((IBuilder<SqlColumnNameList>)columnNameList.Builder)?.Build() ?? columnNameList.Value,
						Comments);
                    }
				        catch(ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }

    }
}
