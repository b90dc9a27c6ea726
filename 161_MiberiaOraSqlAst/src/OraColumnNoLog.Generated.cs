/*
 * An immutable syntax-tree node for a column name optionally followed by the NO and LOG keywords.
 * Construction checks that ColumnName is not null, while the two keywords are optional values that
 * may be empty. The three children are exposed in slot order ColumnName, No, Log, and the same
 * order is used for serialization. Copy, Replace and the Builder all create new nodes through
 * OraEmit.Instance. The Builder keeps each keyword as a nullable bool, where true means present
 * and false means absent.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    ///<remarks>
    /// <para>
    ///  Syntax: 
    /// </para>
    ///<code lang="antlr4">  ColumnName No? Log?
    /// </code>
    ///</remarks>
    public class OraColumnNoLog : OraCompound
    {
        /// <summary>
        /// Required child, checked for null by the validating constructors.
        /// </summary>
        public readonly SqlName ColumnName;
        /// <summary>
        /// Empty when the NO keyword is not written after the column name.
        /// </summary>
        public readonly Option<SqlKeyword> No;
        public readonly Option<SqlKeyword> Log;
        public const string NodeName = "ColumnNoLog";
        /// <summary>
        /// Created on the first read of Factory and reused on every later read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serializer returns this as its Key, which identifies the node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723778630076L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null column name throws
        /// before any base constructor runs. The ternary always yields columnName, because
        /// validation either returns true or throws. The trailing int 0 only selects the protected
        /// overload that assigns the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraColumnNoLog( SqlName columnName, Option<SqlKeyword> no, Option<SqlKeyword> log )
            : this(MemberValidation(columnName) ? columnName : default(SqlName), no, log, (int)0)
        {
        }

        /// <summary>
        /// Returns bool only so it can be called inside constructor-initializer expressions. On
        /// null it throws ArgumentNullException with parameter name "ColumnName".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName columnName)
        {
            var message = columnName is null ? "ColumnName" : null;

            if (message != null)
            {
                throw new ArgumentNullException(message, "OraColumnNoLog must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the fields without any null check; the __filler argument exists only to tell
        /// this overload apart. Serializer.CreateObject uses it, so deserialized nodes skip
        /// validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraColumnNoLog( SqlName columnName, Option<SqlKeyword> no, Option<SqlKeyword> log, int __filler )
            : base(0)
        {
            ColumnName = columnName;
            No = no;
            Log = log;
        }
        /// <summary>
        /// Same validation as the plain constructor, but it also records source location through
        /// the location-aware overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraColumnNoLog( SqlName columnName, Option<SqlKeyword> no, Option<SqlKeyword> log, ref LocationInfo locationInfo )
                : this(locationInfo: ref locationInfo, columnName: MemberValidation(columnName) ? columnName : default(SqlName), no, log)
            {
            }
        /// <summary>
        /// Builds a non-error node at the given location and does not check its arguments itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraColumnNoLog( ref LocationInfo locationInfo, SqlName columnName, Option<SqlKeyword> no, Option<SqlKeyword> log )
            : base(ref locationInfo, isError: false)
        {
            ColumnName = columnName;
            No = no;
            Log = log;
        }

        /// <summary>
        /// Leaves all three fields at their defaults, so ColumnName is null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraColumnNoLog( ref LocationInfo locationInfo, bool isError )
            : base(locationInfo: ref locationInfo, isError: isError)
        {
        }
        /// <summary>
        /// Error node made from raw text; NodeFactory uses it for unparsable input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraColumnNoLog( Sequence<PlainAtom> text )
                : base(text: text)
            {
            }
        /// <summary>
        /// Always marks the node as an error; the fields stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraColumnNoLog( ref LocationInfo locationInfo )
                : base(locationInfo: ref locationInfo, isError: true)
            {
            }
        [ExcludeFromCodeCoverage]
        protected OraColumnNoLog(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ColumnNoLog; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 maps to ColumnName, 1 to No and 2 to Log, matching SlotCount 3. Any other
            // index throws ArgumentException.
            switch (index)
            {
                default:
                    throw new ArgumentException("Index out of bounds");
                case 0:
                    return slot.Fill(ColumnName);
                case 1:
                    return No.Fill(ref slot);
                case 2:
                    return Log.Fill(ref slot);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;


        ///<summary>
        /// Node factory.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraColumnNoLog, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument keeps the current child. For no and log, true stores the keyword, false
        /// stores an empty option, and null keeps the existing option. For example, Copy(no: false)
        /// on "c NO LOG" gives "c LOG". TrackCopy then relates the new node to this one through the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraColumnNoLog Copy(SqlName columnName = null, bool? no = null, bool? log = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var n = OraEmit.Instance.CreateColumnNoLog( columnName ?? this.ColumnName, no.HasValue ? no.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.No : Option.Empty : this.No, log.HasValue ? log.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Log : Option.Empty : this.Log );
            TrackCopy(n, trackerTokenSource);
            return n;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( ReplacerContext ctx )
        {
            // Each child passes through ctx.Apply, and a fresh node is emitted from the results.
            return OraEmit.Instance.CreateColumnNoLog(ctx.Apply(ColumnName), ctx.Apply(No), ctx.Apply(Log));
        }

        /// <summary>
        /// Supplies error nodes and builders to the shared Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraColumnNoLog, Builder>
        {
            protected override OraColumnNoLog CreateErrorNode( ref LocationInfo location )
            {
                return new OraColumnNoLog(locationInfo: ref location);
            }
            protected override OraColumnNoLog CreateErrorNode( Sequence<PlainAtom> text )
            {
                return new OraColumnNoLog(text: text);
            }

            public override Builder CreateBuilder(OraColumnNoLog node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate. WriteChildren and CreateObject must handle the
        /// children in the same order, or deserialization misreads them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraColumnNoLog>
        {
            public override long Key => OraColumnNoLog.uniqueKey;
            protected override void WriteChildren(OraColumnNoLog node, SerializerContext ctx)
            {
                ctx.Write((SqlName)node.ColumnName);
                node.No.Serialize(ctx);
                node.Log.Serialize(ctx);
            }
            /// <summary>
            /// Reads ColumnName, then No, then Log, mirroring WriteChildren. The __filler overload
            /// means no null check is made.
            /// </summary>
            protected override OraColumnNoLog CreateObject(SerializerContext ctx)
                 => new OraColumnNoLog((SqlName)ctx.Read(), (Option<SqlKeyword>)Option<SqlKeyword>.Read(ctx), (Option<SqlKeyword>)Option<SqlKeyword>.Read(ctx), __filler: 0);
        }
        ///<summary>
        /// Builder.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraColumnNoLog>
        {
            #region Members
            /// <summary>
            /// Holds either a value or a child builder for the column name.
            /// </summary>
            Member<SqlName> columnName;
            /// <summary>
            /// Nullable flags. Null leaves the choice to Copy, which keeps the origin's option, or
            /// to OraEmit when there is no origin.
            /// </summary>
            bool? no;
            bool? log;
            #endregion Members

            /// <summary>
            /// A keyword present on the origin sets its flag to true. An absent keyword leaves the
            /// flag null rather than false, so building without changes keeps the origin's options.
            /// </summary>
            public Builder(OraColumnNoLog origin = default(OraColumnNoLog)) : base(origin)
            {
                if (origin != null)
                {
                    columnName.Value = origin.ColumnName;
                    if (origin.No.HasValue) no = origin.No.HasValue;
                    if (origin.Log.HasValue) log = origin.Log.HasValue;
                }
            }
            public override int TypeId { get { return OraConstants.ColumnNoLog; } }
            /// <summary>
            /// The setter rejects null and registers the value with this builder.
            /// </summary>
            public SqlName ColumnName { get { return columnName.Value; } set { columnName.SetValue(value ?? throw new ArgumentNullException("value", "ColumnName value can't be null."), this); } }
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref columnName); }
            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { columnName.SetBuilder(builder, this); }
            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                // The proxy reaches the field by reference, so writes through it change this
                // builder's member.
                return CreateMemberProxy(this, static builder => ref builder.columnName);
            }
            /// <summary>
            /// Assigning any value, including null, marks the builder modified.
            /// </summary>
            public bool? No { get { return no; } set { no = value; SetModified(); } }

            public bool? Log { get { return log; } set { log = value; SetModified(); } }


            /// <summary>
            /// With an origin, the node is rebuilt through Copy, which keeps copy tracking.
            /// Otherwise it is emitted fresh along with the builder's comments. An
            /// ArgumentNullException from emission is turned into the builder's missing-member
            /// exception.
            /// </summary>
            protected override OraColumnNoLog BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(columnName.GetValue(), no, log, this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.ColumnNoLog( columnName.GetValue(), no, log, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
