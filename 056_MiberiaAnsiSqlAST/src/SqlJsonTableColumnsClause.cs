/*
 * Syntax-tree node holding four children: a keyword, an opening punctuator, a comma-separated
 * sequence of column definitions and a closing punctuator. Internal constructors null-check every
 * child before storing it, while protected ones store children as given or build error nodes from
 * a location, raw text or a plain atom. GetSlot and SlotCount expose the children in a fixed
 * order, which the nested Serializer also writes and reads back. Copy, Replace and the nested
 * Builder produce new nodes through SqlEmit.Instance instead of changing this one, since every
 * child field is readonly.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    [ExcludeFromCodeCoverage]
    public class SqlJsonTableColumnsClause : SqlCompound
    {
        /// <summary>
        /// Children in slot order 0 to 3; GetSlot, Replace and the Serializer all visit them in
        /// this same sequence.
        /// </summary>
        public readonly SqlKeyword Columns;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<SqlJsonTableColumnDefinition, SqlComma> ColumnsDefinition;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "JsonTableColumnsClause";

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Reported as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723485982538L; 

        /// <summary>
        /// MemberValidation runs while the chained call's arguments are evaluated, so a null child
        /// throws before any field or base state is set; on success columns passes through
        /// unchanged.
        /// </summary>
        internal SqlJsonTableColumnsClause(SqlKeyword columns, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlJsonTableColumnDefinition, SqlComma> columnsDefinition, SqlPunctuator rpar) 
			: this(MemberValidation(columns, lpar, columnsDefinition, rpar) ? columns : null, lpar, columnsDefinition, rpar, 0) 
		{
		}
        
        /// <summary>
        /// Throws ArgumentNullException naming the first null child in declaration order, so Lpar
        /// is named when both lpar and rpar are null; otherwise returns true so it fits the
        /// conditional in the constructor initializers.
        /// </summary>
        private static bool MemberValidation(SqlKeyword columns, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlJsonTableColumnDefinition, SqlComma> columnsDefinition, SqlPunctuator rpar)
        {
            var genericErrorMessage = "SqlJsonTableColumnsClause must not contain null members.";

            if (columns == null) 
				throw new ArgumentNullException("Columns", genericErrorMessage);
            if (lpar == null) 
				throw new ArgumentNullException("Lpar", genericErrorMessage);
            if (columnsDefinition == null) 
				throw new ArgumentNullException("ColumnsDefinition", genericErrorMessage);
            if (rpar == null) 
				throw new ArgumentNullException("Rpar", genericErrorMessage);
			return true;
        }

        /// <summary>
        /// Stores children without checks; the int parameter only separates this overload from the
        /// validating one with the same child types.
        /// </summary>
        protected SqlJsonTableColumnsClause(SqlKeyword columns, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlJsonTableColumnDefinition, SqlComma> columnsDefinition, SqlPunctuator rpar, int __filler) : base(0) 
        {
            Columns = columns;
            Lpar = lpar;
            ColumnsDefinition = columnsDefinition;
            Rpar = rpar;
        }

		/// <summary>
		/// Same validation as the other internal constructor, but also records a source location
		/// and marks the node as not an error.
		/// </summary>
		internal SqlJsonTableColumnsClause(SqlKeyword columns, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlJsonTableColumnDefinition, SqlComma> columnsDefinition, SqlPunctuator rpar, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(columns, lpar, columnsDefinition, rpar) ? columns : null, lpar, columnsDefinition, rpar) 
		{
		}

        protected SqlJsonTableColumnsClause(ref LocationInfo locationInfo, SqlKeyword columns, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlJsonTableColumnDefinition, SqlComma> columnsDefinition, SqlPunctuator rpar) : base(ref locationInfo, isError: false) 
        {
            Columns = columns;
            Lpar = lpar;
            ColumnsDefinition = columnsDefinition;
            Rpar = rpar;
        }

        protected SqlJsonTableColumnsClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
		}

        /// <summary>
        /// Node built from raw atoms through the base; its child fields stay null.
        /// </summary>
        protected internal SqlJsonTableColumnsClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location, with every child field left null.
        /// </summary>
        protected internal SqlJsonTableColumnsClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }
        protected SqlJsonTableColumnsClause(PlainAtom node) : base(node)
        {
        }

        protected override int AstType => SqlConstants.JsonTableColumnsClause;

        /// <summary>
        /// Maps indexes 0 to 3 onto the children; at index 2 the sequence fills the slot itself,
        /// and any other index, such as 4, throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Columns);
                case 1:
                    return slot.Fill(Lpar);
                case 2:
                    return ColumnsDefinition.Fill(ref slot);
                case 3:
                    return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 4;


        public static Zenletia.Common.AST.Factory<SqlJsonTableColumnsClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only the column definitions can be swapped; Columns, Lpar and Rpar are reused, and a
        /// null argument keeps the current sequence. TrackCopy is then handed the new node and the
        /// optional token source.
        /// </summary>
        public SqlJsonTableColumnsClause Copy(Zenletia.Common.AST.Sequence<SqlJsonTableColumnDefinition, SqlComma> columnsDefinition = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateJsonTableColumnsClause(Columns, Lpar, columnsDefinition ?? ColumnsDefinition, Rpar);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateJsonTableColumnsClause(ctx.Apply(Columns), ctx.Apply(Lpar), ctx.Apply(ColumnsDefinition), ctx.Apply(Rpar));
        }

        private class NodeFactory : Factory<SqlJsonTableColumnsClause, Builder>
        {
            protected override SqlJsonTableColumnsClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlJsonTableColumnsClause(ref location);
            }

            protected override SqlJsonTableColumnsClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlJsonTableColumnsClause(text);
            }

            public override Builder CreateBuilder(SqlJsonTableColumnsClause node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlJsonTableColumnsClause>
        {
            public override long Key
            {
                get { return SqlJsonTableColumnsClause.uniqueKey; }
            }

            protected override void WriteChildren(SqlJsonTableColumnsClause node, SerializerContext ctx)
            {
                ctx.Write(node.Columns);
                ctx.Write(node.Lpar);
                node.ColumnsDefinition.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads children in the exact order WriteChildren wrote them, so changing one method
            /// without the other misaligns every later read; the filler constructor stores them
            /// without null checks.
            /// </summary>
            protected override SqlJsonTableColumnsClause CreateObject(SerializerContext ctx)
            {
                return new SqlJsonTableColumnsClause((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Zenletia.Common.AST.Sequence<SqlJsonTableColumnDefinition, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlJsonTableColumnsClause>
        {
            /// <summary>
            /// Stored sequence value; once columnsDefinitionBuilder exists, its Build result takes
            /// precedence over this in BuildImpl.
            /// </summary>
            private Zenletia.Common.AST.Sequence<SqlJsonTableColumnDefinition, SqlComma> columnsDefinition;
            private SequenceBuilder<SqlJsonTableColumnDefinition, SqlComma> columnsDefinitionBuilder; 

			public Builder(SqlJsonTableColumnsClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					columnsDefinition = origin.ColumnsDefinition;
				}
			}

            public override int TypeId 
            {
                get { return SqlConstants.JsonTableColumnsClause; }
            }

			public SequenceBuilder<SqlJsonTableColumnDefinition, SqlComma> ColumnsDefinitionBuilder
            {
                // Created lazily from the current columnsDefinition and kept until the
                // ColumnsDefinition setter discards it.
                get { return columnsDefinitionBuilder ?? (columnsDefinitionBuilder = CreateSequenceBuilder<SqlJsonTableColumnDefinition, SqlComma>(columnsDefinition)); }
            } 
    
            public Zenletia.Common.AST.Sequence<SqlJsonTableColumnDefinition, SqlComma> ColumnsDefinition
            {
                set 
				{
                    // Clearing the builder afterwards makes a later ColumnsDefinitionBuilder read
                    // start from this new value, and stops older builder edits from overriding it.
                    columnsDefinition = value;
                    SetModified();
					columnsDefinitionBuilder = null;
                }
                get 
				{
                    return columnsDefinition;
                } 
            }

            /// <summary>
            /// With an origin, copies it so only the sequence can change; otherwise emits a fresh
            /// node carrying Comments, and an ArgumentNullException from a missing child is turned
            /// into the builder's missing-member exception.
            /// </summary>
            protected override SqlJsonTableColumnsClause BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						columnsDefinitionBuilder?.Build() ?? columnsDefinition, 
						CopyTrackerToken);
				}

				try
				{
					return SqlEmit.Instance.JsonTableColumnsClause(
						columnsDefinitionBuilder?.Build() ?? columnsDefinition, 
						Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
        }
    }
}
