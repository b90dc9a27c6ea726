/*
 * Defines a syntax-tree node made of an opening punctuator, a comma-separated sequence of
 * expressions and a closing punctuator. Public constructors null-check all three before storing
 * them, while the serializer's path skips the check. GetSlot and the serializer walk the children
 * in the same order: Lpar, ColumnList, Rpar. The nested Builder edits only the list, and the
 * punctuators come from the origin node via Copy or are left to SqlEmit.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
	#region SqlCompounds
    public class SqlInsertColumnList : SqlCompound
    {
        public readonly SqlPunctuator Lpar;
			
        public readonly Sequence<SqlExpr, SqlComma> ColumnList;
			
        public readonly SqlPunctuator Rpar;
			
        public new const string NodeName = "InsertColumnList";
        /// <summary>
        /// Returned as the serializer Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723485941062L;
        
        /// <summary>
        /// MemberValidation runs inside the initializer and either returns true, passing lpar
        /// through unchanged, or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlInsertColumnList(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> columnList, SqlPunctuator rpar)
            : this(MemberValidation(lpar, columnList, rpar) ? lpar : null, columnList, rpar, 0)
        {
        }
        
        /// <summary>
        /// Checks in parameter order and throws ArgumentNullException naming the first null member;
        /// with columnList and rpar both null, the exception names ColumnList.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> columnList, SqlPunctuator rpar)
        {
            string failedMember = lpar == null ? "Lpar"
			  : columnList == null ? "ColumnList"
			  : rpar == null ? "Rpar"
			  : null;

            if (failedMember != null)
            {
                throw new ArgumentNullException(failedMember, "SqlInsertColumnList must not contain null members.");
            }
            
            return true;
        }

        /// <summary>
        /// Non-validating constructor, chosen by the trailing int and used by the serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlInsertColumnList(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> columnList, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            this.Lpar = lpar;
            this.ColumnList = columnList;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the first constructor, plus the given source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlInsertColumnList(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> columnList, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, columnList, rpar) ? lpar : null, columnList, rpar)
        {
        }
        
        /// <summary>
        /// The false flag marks this as a regular, non-error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlInsertColumnList(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> columnList, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.ColumnList = columnList;
            this.Rpar = rpar;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlInsertColumnList(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlInsertColumnList(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Error node with only a location, always passing true as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlInsertColumnList(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlInsertColumnList(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.InsertColumnList;
            }
        }

        /// <summary>
        /// Index 0 is Lpar, 1 is the list and 2 is Rpar; the list fills the slot itself, and any
        /// other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                 case 0: return slot.Fill(Lpar);
				 case 1: return ColumnList.Fill(ref slot);
				 case 2: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot.
            get { return 3; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlInsertColumnList, Builder>
        {
            protected override SqlInsertColumnList CreateErrorNode(ref LocationInfo location)
            {
                return new SqlInsertColumnList(ref location);
            }

            protected override SqlInsertColumnList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlInsertColumnList(text);
            }
            
            public override Builder CreateBuilder(SqlInsertColumnList node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<SqlInsertColumnList, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// A null columnList keeps the current list, so Copy cannot clear it. Both punctuators
        /// always come from this node, and the result is registered through TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlInsertColumnList Copy(Sequence<SqlExpr, SqlComma> columnList = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlInsertColumnList result = SqlEmit.Instance.CreateInsertColumnList(this.Lpar, columnList ?? this.ColumnList, this.Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Runs all three children through the replacer context, separators included via the
        /// two-type Apply, and builds a new node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateInsertColumnList(ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlExpr, SqlComma>(this.ColumnList), ctx.Apply<SqlPunctuator>(this.Rpar));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlInsertColumnList>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// CreateObject must read the children back in this order.
            /// </summary>
            protected override void WriteChildren(SqlInsertColumnList node, SerializerContext ctx)
            {
                ctx.Write<SqlPunctuator>(node.Lpar);
                node.ColumnList.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            /// <summary>
            /// Uses the non-validating constructor, so deserialized nodes are not null-checked
            /// again.
            /// </summary>
            protected override SqlInsertColumnList CreateObject(SerializerContext ctx)
            {
                return new SqlInsertColumnList(
                    ctx.Read<SqlPunctuator>(),
					  Sequence<SqlExpr, SqlComma>.Read(ctx),
					  ctx.Read<SqlPunctuator>(),
                0);
            }
        }
        
        /// <summary>
        /// Holds only the list; the punctuators are not held in the builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlInsertColumnList>
        {
            
            
            private Sequence<SqlExpr, SqlComma> columnList;
			private SequenceBuilder<SqlExpr, SqlComma> columnListBuilder;
            
            public Builder(SqlInsertColumnList origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    columnList = origin.ColumnList;
				}
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.InsertColumnList;
                }
            }

            /// <summary>
            /// Created lazily from the current list. Once it exists, BuildImpl builds from it
            /// instead of the field.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> ColumnListBuilder
            {
                get
                {
                    return this.columnListBuilder ?? (this.columnListBuilder = CreateSequenceBuilder<SqlExpr, SqlComma>(this.columnList));
                }
            }

            public Sequence<SqlExpr, SqlComma> ColumnList
            {
                get
                {
                    return this.columnList;
                }
                set
                {
                    // Setting a list discards any existing ColumnListBuilder, so stale builder
                    // contents cannot override the new value.
                    this.columnList = value;
                    this.SetModified();
                    this.columnListBuilder = null;
                }
            }
            
            /// <summary>
            /// A list builder, if one was created, takes precedence over the stored list.
            /// </summary>
            protected override SqlInsertColumnList BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Rebuilds through Copy so the origin's punctuators are kept.
                    return this.Origin.Copy(this.columnListBuilder?.Build() ?? this.columnList, this.CopyTrackerToken);
                }
                
                try
                {
                    // Receives only the list and Comments; an ArgumentNullException from a missing
                    // member is converted below.
                    return SqlEmit.Instance.InsertColumnList(this.columnListBuilder?.Build() ?? this.columnList, Comments);
                }
                catch (ArgumentNullException missingMemberException)
                {
                    throw GetMissingMemberException(missingMemberException);
                }
            }
        }
    }
    #endregion
}
