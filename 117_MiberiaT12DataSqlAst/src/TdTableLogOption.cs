/*
 * Models the LOG / NO LOG option of a Create Table statement as an immutable AST node with an
 * optional NO keyword and a required LOG keyword. Nodes come from the internal constructors, which
 * reject a null Log, or from the serializer and the error factory. GetSlot exposes the two
 * children in the fixed order No then Log. Copy and Replace build new nodes through TdEmit rather
 * than changing this one. The nested Builder records only whether NO is present, and when it
 * starts from an existing node it builds by calling Copy on it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Sql.Ast
{
    [Category("DDL Content")]
    [GrammarElement("[Create Table] LOG NO LOG")]
    public class TdTableLogOption : TdTableOption
    {
        #region Token patterns

        /// <summary>
        /// Empty for plain LOG; holds the keyword when the source reads NO LOG.
        /// </summary>
        public readonly Option<SqlKeyword> No;
        public readonly SqlKeyword Log;
        #endregion

        public new const string NodeName = "TableLogOption";
        /// <summary>
        /// Returned as the Key of the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723624212792L;

        #region Constructors

        #region Validations

        /// <summary>
        /// Throws ArgumentNullException naming Log when log is null, otherwise returns true so the
        /// check can sit inside a chained constructor call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword log)
        {
            var missing = log == null? nameof(Log) : null;
            if (missing != null)
                throw new ArgumentNullException (missing, $"{nameof(TdTableLogOption)} must not contain null members.");
            return true;
        }
        /// <summary>
        /// The ternary always yields no, because MemberValidation either returns true or throws; it
        /// is there so the null check runs before the field-setting constructor is reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdTableLogOption(Option<SqlKeyword> no, SqlKeyword log) : this(MemberValidation(log) ? no : default, log, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdTableLogOption(Option<SqlKeyword> no, SqlKeyword log, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(log) ? no : default, log) { }

        /// <summary>
        /// Assigns both fields without validation; the serializer's CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTableLogOption(Option<SqlKeyword> no, SqlKeyword log, int __filler)
            : base(0)
        {
            this.No = no;
            Log = log;
        }
        #endregion
		/// <summary>
		/// Same as the filler constructor, but it records the source location and marks the node as
		/// not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected TdTableLogOption(ref LocationInfo locationInfo, Option<SqlKeyword> no, SqlKeyword log)
            : base(ref locationInfo, false)
        {
            this.No = no;
            Log = log;
        }

        // Error control constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableLogOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdTableLogOption(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Used by NodeFactory for error nodes at a location; no children are assigned, so No and
        /// Log keep their defaults.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdTableLogOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
		[ExcludeFromCodeCoverage]
        protected TdTableLogOption(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region Properties
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.TableLogOption;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must agree with SlotCount and with the serializer: 0 is No, 1 is Log. Any
            // other index throws ArgumentException.
            switch (index)
            {
                case 0: return No.Fill(ref slot);
                case 1: return slot.Fill(Log);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
		private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdTableLogOption, Builder> Factory
        {
            // The factory is created on the first read and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion
		
		#region Methods
		/// <summary>
		/// A null no keeps the current No; true puts in the NO keyword and false drops it. For
		/// example, Copy(false) on NO LOG yields plain LOG. Log is always carried over, and
		/// TrackCopy links the copy to the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public TdTableLogOption Copy(bool? no = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
                TdTableLogOption copy = TdEmit.Instance.CreateTableLogOption(no.HasValue ? (no.Value ? ((Option<SqlKeyword>)((SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.No)) : (Option<SqlKeyword>)Option.Empty) : No, Log);
                TrackCopy(copy, trackerTokenSource);
                return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over each child and builds a new node from the results, leaving
            // this node unchanged.
            return TdEmit.Instance.CreateTableLogOption(ctx.Apply(No), ctx.Apply(Log));
        }

        #endregion


        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdTableLogOption, Builder>
        {
            protected override TdTableLogOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdTableLogOption(ref location);
            }
			
			protected override TdTableLogOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdTableLogOption(text);
            }

            public override Builder CreateBuilder(TdTableLogOption node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer Delegate
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdTableLogOption>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdTableLogOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Children are written in the order No then Log, and CreateObject reads them back
                // in that same order.
                node.No.Serialize(ctx);
                ctx.Write(node.Log);
            }

            protected override TdTableLogOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the filler constructor, so a deserialized node skips
                // MemberValidation.
                return new TdTableLogOption(Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
            }
        }
        #endregion
		#region Builder
		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdTableLogOption>
        {
            private bool? no;

            public Builder(TdTableLogOption origin = null) : base(origin)
            {
                if ((origin != null))
                {
                    // Stores true when the origin has NO and null otherwise, so an untouched
                    // builder passes null to Copy and the origin's No is kept.
                    no = origin.No.HasValue ? origin.No.HasValue : null;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.TableLogOption; }
            }

            public bool? No
            {
                get { return this.no; }
                set
                {
                    this.no = value;
                    SetModified();
                }
            }
            #region BuildImpl
            /// <summary>
            /// With an origin, the build is a Copy of it. Without one, TdEmit makes the node from
            /// the flag and the comments, and an ArgumentNullException is rethrown as the exception
            /// GetMissingMemberException returns.
            /// </summary>
            protected override TdTableLogOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy( no, 
									CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.TableLogOption( no, 
															   Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
            #endregion
        }
		#endregion
    }
}
