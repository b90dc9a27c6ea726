/*
 * Defines the syntax tree node for a FROM backup-device clause: a FROM keyword, an optional
 * device-option keyword, an optional equals operator and a required expression. The internal
 * constructors require From and Expr, while the two optional parts are Option values that may be
 * empty. GetSlot, Copy, Replace and the Serializer all visit the children in field order. The
 * nested Builder keeps the device option as a plain field, Equal as a nullable flag and Expr as a
 * member that can hold a nested builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlFromBackupDevice
    {
        public const string NodeName = "FromBackupDevice";

        /// <summary>
        /// Returned by Serializer.Key to match serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723842368658L;

        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation either throws or returns true, so from passes through unchanged; the
        /// trailing 0 picks the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlFromBackupDevice(SqlKeyword from, Option<TSqlBackupDeviceOptionKeyword> backupDeviceOption, Option<SqlOperator> equal, SqlExpr expr)
            : this(MemberValidation(from, expr) ? from : null, backupDeviceOption, equal, expr, 0)
        {
        }

        /// <summary>
        /// From is checked before Expr, so when both are null the exception names "From".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword from, SqlExpr expr)
        {
            var source = from == null ? "From" : expr == null ? "Expr" : null;
            if (source != null)
            {
                throw new System.ArgumentNullException(source, "TSqlFromBackupDevice must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without checks; used directly by Serializer.CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlFromBackupDevice(SqlKeyword from, Option<TSqlBackupDeviceOptionKeyword> backupDeviceOption, Option<SqlOperator> equal, SqlExpr expr, int __filler)
            : base(0)
        {
            From = from;
            BackupDeviceOption = backupDeviceOption;
            Equal = equal;
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlFromBackupDevice(SqlKeyword from, Option<TSqlBackupDeviceOptionKeyword> backupDeviceOption, Option<SqlOperator> equal, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(from, expr) ? from : null, backupDeviceOption, equal, expr)
        {
        }

        /// <summary>
        /// Passes false to the base, so a node built with location information is not flagged as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlFromBackupDevice(ref LocationInfo locationInfo, SqlKeyword from, Option<TSqlBackupDeviceOptionKeyword> backupDeviceOption, Option<SqlOperator> equal, SqlExpr expr)
            : base(ref locationInfo, false)
        {
            From = from;
            BackupDeviceOption = backupDeviceOption;
            Equal = equal;
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlFromBackupDevice(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlFromBackupDevice(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always an error node; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlFromBackupDevice(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlFromBackupDevice(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.FromBackupDevice;
            }
        }

        /// <summary>
        /// Slots 1 and 2 hold optional children and delegate to Option.Fill, which handles empty
        /// options; any index outside 0 to 3 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(From);
                case 1: return BackupDeviceOption.Fill(ref slot);
                case 2: return Equal.Fill(ref slot);
                case 3: return slot.Fill(Expr);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlFromBackupDevice, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// From is always reused. The equal argument is a flag, not a node: null keeps the current
        /// Equal, true creates a new Equal operator, and false gives an empty option. For example,
        /// Copy(equal: false) on a node written with "=" returns a copy without it. A null expr
        /// keeps the current Expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlFromBackupDevice Copy(Option<TSqlBackupDeviceOptionKeyword>? backupDeviceOption = default(Option<TSqlBackupDeviceOptionKeyword>?), bool? equal = default(bool?), SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateFromBackupDevice(From, backupDeviceOption.HasValue ? backupDeviceOption.Value : BackupDeviceOption, equal.HasValue ? equal.Value ? (Option<SqlOperator>)(SqlOperator)Miberia.AnsiSql.AST.Operator.Equal : (Option<SqlOperator>)Option.Empty : Equal, expr ?? Expr);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs every child through the replacer context and emits a new node from the results.
            return TSqlEmit.Instance.CreateFromBackupDevice(ctx.Apply(From), ctx.Apply(BackupDeviceOption), ctx.Apply(Equal), ctx.Apply(Expr));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlFromBackupDevice, Builder>
        {
            protected override TSqlFromBackupDevice CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlFromBackupDevice(ref location);
            }

            protected override TSqlFromBackupDevice CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlFromBackupDevice(text);
            }

            public override Builder CreateBuilder(TSqlFromBackupDevice node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlFromBackupDevice>
        {
            public override long Key
            {
                get
                {
                    return TSqlFromBackupDevice.uniqueKey;
                }
            }

            /// <summary>
            /// Write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TSqlFromBackupDevice node, SerializerContext ctx)
            {
                ctx.Write(node.From);
                node.BackupDeviceOption.Serialize(ctx);
                node.Equal.Serialize(ctx);
                ctx.Write(node.Expr);
            }

            protected override TSqlFromBackupDevice CreateObject(SerializerContext ctx)
            {
                return new TSqlFromBackupDevice((SqlKeyword)(object)ctx.Read(), Option<TSqlBackupDeviceOptionKeyword>.Read(ctx), Option<SqlOperator>.Read(ctx), (SqlExpr)(object)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Only Expr is a builder member; BackupDeviceOption and Equal are plain fields, so their
        /// setters call SetModified themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlFromBackupDevice>
        {
            private TSqlBackupDeviceOptionKeyword backupDeviceOption;

            private bool? equal;

            private Member<SqlExpr> expr;

            public Builder(TSqlFromBackupDevice origin = null)
                 : base(origin)
            {
                if (origin != null)
                {
                    if (origin.BackupDeviceOption.HasValue)
                    {
                        backupDeviceOption = origin.BackupDeviceOption.Value;
                    }

                    if (origin.Equal.HasValue)
                    {
                        // Inside this branch the flag is always true; when the origin has no
                        // Equal, the field stays null, and Copy then keeps the origin's empty
                        // Equal.
                        equal = origin.Equal.HasValue;
                    }

                    expr.Value = origin.Expr;
                }

            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.FromBackupDevice;
                }
            }

            /// <summary>
            /// A text/location tuple for the BackupDeviceOption member.
            /// </summary>
            public TSqlBackupDeviceOptionKeyword BackupDeviceOption
            {
                get
                {
                    return backupDeviceOption;
                }

                set
                {
                    backupDeviceOption = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Whether the optional member Equal is specified.
            /// </summary>
            public bool? Equal
            {
                get
                {
                    return equal;
                }

                // Null means keep the origin's value when building from an origin; true or false
                // turns the operator on or off.
                set
                {
                    equal = value;
                    SetModified();
                }
            }

            public SqlExpr Expr
            {
                get
                {
                    return expr.Value;
                }

                set
                {
                    // Rejects null, because Expr is required.
                    expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(Expr)} value can't be null."), this);
                }
            }

            /// <summary>An AST builder corresponding to the Expr parameter</summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expr);
            }

            /// <summary>Sets a builder for the Expr parameter.</summary>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                expr.SetBuilder(builder, this);
            }

            /// <summary>A getter method for Expr.</summary>
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, it => ref it.expr);
            }

            /// <summary>
            /// With an origin, the node is rebuilt through Copy so From and the other tokens are
            /// kept. Without one, TSqlEmit builds the node from the expression, option and flag
            /// together with the builder's comments, and a null-argument failure is reported as a
            /// missing member.
            /// </summary>
            protected override TSqlFromBackupDevice BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(backupDeviceOption, equal, expr.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.FromBackupDevice(expr.GetValue(), backupDeviceOption, equal, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

        }

    }

}
