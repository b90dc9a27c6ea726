/*
 * Represents a CROSS/OUTER APPLY join element as a syntax-tree node with readonly fields. It holds
 * a required SqlCrossOuterKeyword and Apply keyword, an optional table reference kept by the
 * SqlJoinElement base, and an optional right-hand expression. The public and internal constructors
 * null-check the two keywords and then chain to protected constructors that only assign fields.
 * GetSlot, Replace and the Serializer all visit the four children in one fixed order. Nodes are
 * never changed in place: Copy, Replace and the nested Builder each produce a new node through
 * SqlEmit.Instance.
 */
using System;
using System.Collections.Immutable;
using Miberia.Assessment.AssessmentMode;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.Testbed.Contracts;
using System.ComponentModel.Composition;
namespace Miberia.AnsiSql.AST
{
    public class SqlCrossOuterApplyClause : SqlJoinElement
    {
        /// <summary>
        /// Each attribute names the member the field follows, and this order matches slot indices
        /// 0, 1 and 3 in GetSlot, with the inherited TableReference2 at 2.
        /// </summary>
        [FirstAttribute]
        public readonly SqlCrossOuterKeyword CrossOuter;
        [AfterAttribute("CrossOuter")]
        public readonly SqlKeyword Apply;
        [AfterAttribute("TableReference2")]
        public readonly Option<SqlExpr> RightNode;
        public const string NodeName = "CrossOuterApplyClause";
        /// <summary>
        /// Left null until the Factory property first reads it.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// The Serializer returns this key, so changing it separates the type from data written
        /// under the old value.
        /// </summary>
        private const long uniqueKey = 639276723485827296L;
        /// <summary>
        /// The ternary makes MemberValidation run before the chained constructor. MemberValidation
        /// either throws or returns true, so crossOuter passes through unchanged. The trailing 0
        /// selects the protected __filler overload, which assigns without validating.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCrossOuterApplyClause(SqlCrossOuterKeyword crossOuter, SqlKeyword apply, Option<SqlTableReference> tableReference2, Option<SqlExpr> rightNode) : this(MemberValidation(crossOuter, apply) ? crossOuter : null, apply, tableReference2, rightNode, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlCrossOuterKeyword crossOuter, SqlKeyword apply)
        {
            // CrossOuter is tested first. When both arguments are null, the exception names
            // "CrossOuter", and Apply is reported only when CrossOuter is present.
            string emptyNodeName = crossOuter == null ? "CrossOuter" : apply == null ? "Apply" : null;
            if (emptyNodeName != null)
            {
                throw new System.ArgumentNullException(emptyNodeName, "SqlCrossOuterApplyClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// __filler only tells this signature apart from the internal one. Values are taken as
        /// given, which is why the Serializer's CreateObject calls this overload directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCrossOuterApplyClause(SqlCrossOuterKeyword crossOuter, SqlKeyword apply, Option<SqlTableReference> tableReference2, Option<SqlExpr> rightNode, int __filler) : base(tableReference2, 0)
        {
            this.CrossOuter = crossOuter;
            this.Apply = apply;
            this.RightNode = rightNode;
        }

        /// <summary>
        /// Runs the same null check as the other internal constructor before chaining to the
        /// location-based protected overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCrossOuterApplyClause(SqlCrossOuterKeyword crossOuter, SqlKeyword apply, Option<SqlTableReference> tableReference2, Option<SqlExpr> rightNode, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(crossOuter, apply) ? crossOuter : null, apply, tableReference2, rightNode)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCrossOuterApplyClause(ref LocationInfo locationInfo, SqlCrossOuterKeyword crossOuter, SqlKeyword apply, Option<SqlTableReference> tableReference2, Option<SqlExpr> rightNode) : base(ref locationInfo, tableReference2)
        {
            this.CrossOuter = crossOuter;
            this.Apply = apply;
            this.RightNode = rightNode;
        }

        /// <summary>
        /// Builds an error node. CrossOuter, Apply and RightNode keep their default values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCrossOuterApplyClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory for error nodes made from raw text, so all three fields stay
        /// unassigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCrossOuterApplyClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes isError as true to the base. NodeFactory calls this to create an error node at a
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCrossOuterApplyClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCrossOuterApplyClause(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.CrossOuterApplyClause;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 2 reads the base's TableReference2, and both optional members fill through
            // their Option. Any index outside 0–3 throws, so this switch and SlotCount must change
            // together.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.CrossOuter);
                case 1:
                    return slot.Fill(this.Apply);
                case 2:
                    return this.TableReference2.Fill(ref slot);
                case 3:
                    return this.RightNode.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<SqlCrossOuterApplyClause, Builder>
        {
            protected override SqlCrossOuterApplyClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCrossOuterApplyClause(ref location);
            }

            protected override SqlCrossOuterApplyClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCrossOuterApplyClause(text);
            }

            public override Builder CreateBuilder(SqlCrossOuterApplyClause node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlCrossOuterApplyClause, Builder> Factory
        {
            get
            {
                // Created on first access and reused on every later call.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Lets SqlJoinElement code swap only the table reference. The nulls for crossOuter and
        /// rightNode tell Copy to keep this node's values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlJoinElement CopyJoinElement(Option<SqlTableReference>? tableReference2, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(null, tableReference2, null, trackerTokenSource);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlCrossOuterApplyClause Copy(SqlCrossOuterKeyword crossOuter = null, Option<SqlTableReference>? tableReference2 = null, Option<SqlExpr>? rightNode = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current member. Because the Option parameters are
            // nullable, passing a present but empty Option clears that member instead of keeping
            // it. Apply has no parameter, so it always carries over from this node.
            var copy = SqlEmit.Instance.CreateCrossOuterApplyClause(crossOuter == null ? this.CrossOuter : crossOuter, this.Apply, tableReference2.HasValue ? tableReference2.Value : this.TableReference2, rightNode.HasValue ? rightNode.Value : this.RightNode);
            // The token source, null by default, goes to TrackCopy together with the new node.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from each child after ctx.Apply, in slot order.
            return SqlEmit.Instance.CreateCrossOuterApplyClause(ctx.Apply(this.CrossOuter), ctx.Apply(this.Apply), ctx.Apply(this.TableReference2), ctx.Apply(this.RightNode));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCrossOuterApplyClause>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order must stay identical to the read order in CreateObject, or children
            /// would be cast to the wrong types on reading.
            /// </summary>
            protected override void WriteChildren(SqlCrossOuterApplyClause node, SerializerContext ctx)
            {
                ctx.Write(node.CrossOuter);
                ctx.Write(node.Apply);
                node.TableReference2.Serialize(ctx);
                node.RightNode.Serialize(ctx);
            }

            protected override SqlCrossOuterApplyClause CreateObject(SerializerContext ctx)
            {
                // Reads the four children back in the written order and builds through the
                // __filler constructor, so no keyword null check happens here.
                return new SqlCrossOuterApplyClause((SqlCrossOuterKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlTableReference>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCrossOuterApplyClause>
        {
            /// <summary>
            /// Apply has no field here. BuildImpl takes it from Origin through Copy, and the fresh
            /// path never passes it.
            /// </summary>
            private SqlCrossOuterKeyword crossOuter;
            private BaseBuilder.Member<SqlTableReference> tableReference2;
            private BaseBuilder.Member<SqlExpr> rightNode;

            /// <summary>
            /// Optional members of origin that have no value leave the matching Member unset.
            /// </summary>
            public Builder(SqlCrossOuterApplyClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.crossOuter = origin.CrossOuter;
                    if (origin.TableReference2.HasValue)
                    {
                        this.tableReference2.Value = origin.TableReference2.Value;
                    }

                    if (origin.RightNode.HasValue)
                    {
                        this.rightNode.Value = origin.RightNode.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.CrossOuterApplyClause;
                }
            }

            public SqlCrossOuterKeyword CrossOuter
            {
                get
                {
                    return this.crossOuter;
                }

                set
                {
                    // Null is accepted when an Origin exists because BuildImpl hands crossOuter to
                    // Copy, where null keeps the origin's keyword. Without an origin, null is
                    // rejected at once.
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "CrossOuter value can't be null.");
                    }

                    this.crossOuter = value;
                    this.SetModified();
                }
            }

            public SqlTableReference TableReference2
            {
                get
                {
                    return this.tableReference2.Value;
                }

                set
                {
                    this.tableReference2.SetValue(value, this);
                }
            }

            /// <summary>
            /// Passes the member by ref so the returned child builder stays stored in
            /// tableReference2 and is used by BuildImpl.
            /// </summary>
            public TBuilder GetTableReference2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTableReference where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.tableReference2);
            }

            public void SetTableReference2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableReference
            {
                this.tableReference2.SetBuilder(builder, this);
            }

            public MemberProxy<SqlTableReference> GetTableReference2Slot()
            {
                // The ref-returning lambda gives the proxy direct access to the builder's own
                // tableReference2 field.
                return CreateMemberProxy<Builder, SqlTableReference>(this, x => ref x.tableReference2);
            }

            public SqlExpr RightNode
            {
                get
                {
                    return this.rightNode.Value;
                }

                set
                {
                    this.rightNode.SetValue(value, this);
                }
            }

            /// <summary>
            /// Works like GetTableReference2Builder, storing the child builder in rightNode.
            /// </summary>
            public TBuilder GetRightNodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.rightNode);
            }

            public void SetRightNodeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.rightNode.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives the proxy a ref to this builder's rightNode field.
            /// </summary>
            public MemberProxy<SqlExpr> GetRightNodeSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, x => ref x.rightNode);
            }

            protected override SqlCrossOuterApplyClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Each optional member prefers its child builder's Build result and otherwise
                    // uses the stored Value. Both are wrapped in a present Option, so the copy
                    // always takes the builder's state for these two members rather than keeping
                    // the origin's. For example, an unset rightNode produces a copy whose right
                    // node comes from the empty builder state.
                    return this.Origin.Copy(this.crossOuter, Option.New((this.tableReference2.Builder as IBuilder<SqlTableReference>)?.Build() ?? this.tableReference2.Value), Option.New((this.rightNode.Builder as IBuilder<SqlExpr>)?.Build() ?? this.rightNode.Value), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // The fresh path passes the builder's Comments along. An
                        // ArgumentNullException from a missing required member is turned into the
                        // builder's missing-member exception.
                        return SqlEmit.Instance.CrossOuterApplyClause(this.crossOuter, (this.tableReference2.Builder as IBuilder<SqlTableReference>)?.Build() ?? this.tableReference2.Value, (this.rightNode.Builder as IBuilder<SqlExpr>)?.Build() ?? this.rightNode.Value, this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
