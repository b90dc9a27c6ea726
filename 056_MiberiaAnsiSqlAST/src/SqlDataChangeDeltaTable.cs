/*
 * Defines an SQL syntax-tree node with five children: a result option, a table keyword, an opening
 * punctuator, a data-change statement and a closing punctuator. The internal constructors check
 * for null children before chaining to the protected constructors that only assign fields, while
 * the remaining constructors make error nodes from a location or text. GetSlot, the serializer and
 * Replace all handle the five children in the same order as the field declarations. The nested
 * Builder can change only the result option and the statement, and it builds through Copy on an
 * existing node or through SqlEmit for a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    #region SqlDataChangeDeltaTable
    [SuppressMessage ("ReSharper", "PartialTypeWithSinglePart")]
    public partial class SqlDataChangeDeltaTable : SqlCompound
    {
        public const string NodeName = "DataChangeDeltaTable";

        /// <summary>
        /// These five fields map to slots 0 to 4 in declaration order, and the serializer and
        /// Replace rely on that same order.
        /// </summary>
        public readonly SqlResultOption ResultOption;
        public readonly SqlKeyword Table;
        public readonly SqlPunctuator Lpar;
        public readonly SqlDataChangeStatement Statement;
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// MemberValidation runs inside the argument list, so the null check happens before the
        /// protected constructor assigns anything. It either throws or returns true, so
        /// resultOption is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDataChangeDeltaTable
        (
            SqlResultOption resultOption,
            SqlKeyword table,
            SqlPunctuator lpar,
            SqlDataChangeStatement statement,
            SqlPunctuator rpar
        )
        : this
        (
            MemberValidation(resultOption, table, lpar, statement, rpar) ? resultOption : default(SqlResultOption),
            table,
            lpar,
            statement,
            rpar,
            0 /* filling value */
        )
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation
        (
            SqlResultOption resultOption,
            SqlKeyword table,
            SqlPunctuator lpar,
            SqlDataChangeStatement statement,
            SqlPunctuator rpar
        )
        {
            // Only the first null member in declaration order is reported. For example, if both
            // table and rpar are null, the exception names Table.
            var memberName =
                resultOption == null ? nameof(ResultOption) :
                table == null ? nameof(Table) :
                lpar == null ? nameof(Lpar) :
                statement == null ? nameof(Statement) :
                rpar == null ? nameof(Rpar) :
                default(string);

            if (memberName != default(string))
                throw new ArgumentNullException(memberName, nameof(SqlDataChangeDeltaTable) + " must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the children without any null check. The serializer's CreateObject calls this
        /// constructor directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDataChangeDeltaTable
        (
            SqlResultOption resultOption,
            SqlKeyword table,
            SqlPunctuator lpar,
            SqlDataChangeStatement statement,
            SqlPunctuator rpar,
            int __filler /* To avoid erasure with existing constructor pattern */
        )
        : base(0)
        {
            ResultOption = resultOption;            Table = table;            Lpar = lpar;            Statement = statement;            Rpar = rpar;        }

        /// <summary>
        /// Works like the validating constructor above, but passes the location on by reference so
        /// the node records where it came from.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDataChangeDeltaTable
        (
            SqlResultOption resultOption,
            SqlKeyword table,
            SqlPunctuator lpar,
            SqlDataChangeStatement statement,
            SqlPunctuator rpar,
            ref LocationInfo locationInfo
        )
        : this
        (
            ref locationInfo,
            MemberValidation(resultOption, table, lpar, statement, rpar) ? resultOption : default(SqlResultOption),
            table,
            lpar,

            statement,
            rpar
        )
        {
        }

        /// <summary>
        /// Passes false as the error flag to the base, because a node built here carries real
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDataChangeDeltaTable
        (
            ref LocationInfo locationInfo,
            SqlResultOption resultOption, SqlKeyword table, SqlPunctuator lpar,SqlDataChangeStatement statement, SqlPunctuator rpar
        )
        : base(ref locationInfo, false)
        {
            ResultOption = resultOption;            Table = table;            Lpar = lpar;            Statement = statement;            Rpar = rpar;        }

        // ReSharper disable once UnusedParameter.Local
        [ExcludeFromCodeCoverage]
        protected SqlDataChangeDeltaTable(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text, which NodeFactory uses; all five fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDataChangeDeltaTable(Sequence<PlainAtom> text)
        : base(text)
        {}

        /// <summary>
        /// Builds an error node at a location by passing true as the error flag; no children are
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDataChangeDeltaTable(ref LocationInfo locationInfo)
        : base(ref locationInfo,true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDataChangeDeltaTable(PlainAtom node)
        : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.DataChangeDeltaTable; } }

        /// <summary>
        /// Index 0 to 4 returns the children in field order, and any other index throws. SlotCount
        /// must stay at 5 to match this switch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ResultOption);
                case 1: return slot.Fill(Table);
                case 2: return slot.Fill(Lpar);
                case 3: return slot.Fill(Statement);
                case 4: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        [ExcludeFromCodeCoverage]
        #region Factory
        private class NodeFactory : Factory<SqlDataChangeDeltaTable, SqlDataChangeDeltaTable.Builder>
        {
            protected override SqlDataChangeDeltaTable CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDataChangeDeltaTable(ref location);
            }

            protected override SqlDataChangeDeltaTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDataChangeDeltaTable(text);
            }

            public override Builder CreateBuilder(SqlDataChangeDeltaTable node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDataChangeDeltaTable, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        #endregion //Factory

        #region Serializer

        private const long uniqueKey = 639276723485828739L;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlDataChangeDeltaTable>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject, because the reads are
            /// positional casts.
            /// </summary>
            protected override void WriteChildren(SqlDataChangeDeltaTable node, SerializerContext ctx)
            {
                ctx.Write(node.ResultOption);
                ctx.Write(node.Table);
                ctx.Write(node.Lpar);
                ctx.Write(node.Statement);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads the five children back in the order WriteChildren wrote them and uses the
            /// unchecked constructor, so a null child is not rejected here.
            /// </summary>
            protected override SqlDataChangeDeltaTable CreateObject(SerializerContext ctx)
            {
                return new SqlDataChangeDeltaTable(
                    (SqlResultOption)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlDataChangeStatement)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    0 /* filling value */
                );
            }
        }

        #endregion //Serializer

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDataChangeDeltaTable>
        {
            /// <summary>
            /// Only the result option, held as an enum value, and the statement are tracked. Table,
            /// Lpar and Rpar come from Origin on copy, or from SqlEmit for a new node.
            /// </summary>
            private ResultOption resultOption;
            private BaseBuilder.Member<SqlDataChangeStatement> statement;


            public Builder (SqlDataChangeDeltaTable origin = default(SqlDataChangeDeltaTable))
            : base(origin)
            {
                if(origin != null)
                {
                    // Turns the existing node's Kind into the ResultOption enum so it can be
                    // edited and passed back to Copy.
                    resultOption = (ResultOption)origin.ResultOption.Kind;
                    statement.Value = origin.Statement;
                }
            }

            public override int TypeId { get { return SqlConstants.DataChangeDeltaTable; } }


            public ResultOption ResultOption
            {
                 get
                 {
                    return resultOption;
                 }
                 set
                 {
                    _ = Origin;
                    resultOption = value;
                    SetModified();
                 }
            }

            public SqlDataChangeStatement Statement
            {
                 get
                 {
                    return statement.Value;
                 }
                 set
                 {
                    // The throw expression rejects null before SetValue runs, so a builder's
                    // statement can't be cleared this way.
                    statement.SetValue((value ?? throw new ArgumentNullException(nameof(value), nameof(Statement) + " value can't be null.")), this);
                 }
            }

            public TBuilder GetStatementBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataChangeStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands back a child builder for the statement, which GetBuilder creates through
                // the given factory and keeps in the statement member.
                return GetBuilder<SqlDataChangeStatement, TNode, TBuilder>(factory, ref statement);
            }

            public void SetStatementBuilder<TNode> (IAstBuilder<TNode> builder)
                where TNode : SqlDataChangeStatement
            {
                 statement.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDataChangeStatement> GetStatementSlot()
            {
                 return CreateMemberProxy(this, (bb) => ref bb.statement);
            }



            /// <summary>
            /// With an Origin, the node is copied so that its Table, Lpar and Rpar are kept and
            /// only the two editable members change. Without one, SqlEmit makes a fresh node that
            /// also carries the builder's comments.
            /// </summary>
            protected override SqlDataChangeDeltaTable BuildImpl ()
            {
                if (Origin != default(SqlDataChangeDeltaTable))
                    return Origin.Copy(resultOption: resultOption,statement: statement.GetValue(),trackerTokenSource: CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.DataChangeDeltaTable
                    (
                        resultOption,statement.GetValue(),
                        Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from SqlEmit is turned into the builder's
                    // missing-member exception, which is raised in its place.
                    throw GetMissingMemberException(e);
                }
            }

        }
        #endregion //Builder
    }
    #endregion //SqlDataChangeDeltaTable

    #region Copy
    // ReSharper disable once PartialTypeWithSinglePart
    public partial class SqlDataChangeDeltaTable
    {
        [ExcludeFromCodeCoverage]
        public SqlDataChangeDeltaTable Copy(
            ResultOption? resultOption = null,
            SqlDataChangeStatement statement = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // A null argument keeps the current child: Copy(statement: s) keeps ResultOption,
            // Table, Lpar and Rpar and swaps in s. A given resultOption is turned into a new node
            // through SqlEmit.ResultOption.
            var result = SqlEmit.Instance.CreateDataChangeDeltaTable(resultOption == null ? ResultOption : SqlEmit.Instance.ResultOption(resultOption.Value),Table,Lpar,statement ?? Statement,Rpar);
            // Records the new node as a copy of this one, using the given tracker token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node by passing each of the five children through the replacer context,
            // in slot order.
            return SqlEmit.Instance.CreateDataChangeDeltaTable(ctx.Apply(ResultOption),ctx.Apply(Table),ctx.Apply(Lpar),ctx.Apply(Statement),ctx.Apply(Rpar));
        }
    }
    #endregion //Copy
}
